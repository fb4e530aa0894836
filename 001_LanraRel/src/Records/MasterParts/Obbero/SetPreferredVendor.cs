/*
 * Sets a preferred vendor for part values read from a text file by sending them to the
 * MParts_UpdatePrefVendor_Batch procedure ten at a time. RunUpdate reads the whole file into a
 * buffer, takes the first column of each line with the ReadLine helpers, and stores it in the
 * shared parts array. After ten lines, or when the buffer runs out, it sends the vendor and all
 * ten slots, clears the array and raises Update_BatchStatus with the lines read so far and the
 * file's line count.
 */
using System.Data;
using CalvaTia.Data;
using System.Data.SqlClient;
using CalvaTia;
using CalvaTia.FileIO;

namespace LanraRel.Records.MasterParts.Obbero
{
    public class SetPreferredVendor
    {
        private string dbString, vendor;
        private string[] parts;
        public event UpdateBatchStatus Update_BatchStatus;

        public SetPreferredVendor(string ConnectionString, string Vendor)
        {
            dbString = ConnectionString;
            vendor = Vendor;
            // There are ten slots, one for each of @p1 to @p10. Filling them with "" means unused
            // slots are sent as empty strings, not null.
            parts = new string[10];
            ClearPartsVar();

        }

        private void ClearPartsVar()
        {
            for (int i = 0; i < 10; i++)
            {
                parts[i] = "";
            }
        }

        public void RunUpdate(string FullFilePath)
        {
            // One command is reused for every batch, and only the parameter values change between
            // calls.
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);

            cmd.Parameters.Add("@p1", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p2", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p3", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p4", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p5", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p6", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p7", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p8", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p9", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@p10", SqlDbType.VarChar, 50);

            string tempLine = "", column = "";
            string buffer = ReadLine.ReadToEnd_FromFile(FullFilePath);

            int count = 0;
            int totalLines = 0;
            int readLine = 0;

            totalLines = ReadLine.NumberOfLines(FullFilePath);

            // If the buffer is empty the loop is skipped, so no procedure call is made and no
            // status event is raised.
            while (buffer != "")
            {
                tempLine = ReadLine.ReadFullLine(ref buffer);
                column = ReadLine.ReadColumnFromLine(ref tempLine);

                // A line with an empty column leaves its slot at the cleared "" but still counts
                // toward the ten, so blank lines take up batch slots.
                if (column != "")
                {
                    parts[count] = column;
                }

                count++;
                readLine++;

                // A batch is sent at ten entries or at the end of the buffer. For example, 23
                // lines give three calls, with readLine at 10, 20 and 23, and the last call
                // carries three values plus seven "".
                if (count > 9 || buffer == "")
                {
                    cmd.Parameters["@vendor"].Value = vendor;
                    cmd.Parameters["@p1"].Value = parts[0];
                    cmd.Parameters["@p2"].Value = parts[1];
                    cmd.Parameters["@p3"].Value = parts[2];
                    cmd.Parameters["@p4"].Value = parts[3];
                    cmd.Parameters["@p5"].Value = parts[4];
                    cmd.Parameters["@p6"].Value = parts[5];
                    cmd.Parameters["@p7"].Value = parts[6];
                    cmd.Parameters["@p8"].Value = parts[7];
                    cmd.Parameters["@p9"].Value = parts[8];
                    cmd.Parameters["@p10"].Value = parts[9];

                    AccessSP.NonQuery(dbString, "MParts_UpdatePrefVendor_Batch", cmd);
                    // Clearing matters for a short final batch, because otherwise that batch would
                    // resend values left over from the previous one.
                    ClearPartsVar();

                    count = 0;

                    if (Update_BatchStatus != null)
                    {
                        Update_BatchStatus(readLine, totalLines);
                    }
                }
            }

            cmd.Dispose();
            cmd = null;
        }
    }
}
