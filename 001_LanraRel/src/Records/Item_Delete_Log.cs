/*
 * Writes item-deletion entries to the database and reads them back, using two stored procedures
 * called through AccessSP. Each call builds its own SqlCommand and disposes it afterwards; AddLog
 * swallows every exception, while ViewLog lets errors reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Text;

namespace LanraRel.Records
{
    public class Item_Delete_Log
    {
        public Item_Delete_Log()
        {
        }

        public static void AddLog(string ConnectionString,
            string Username, Item_Delete_Type type, string info)
        {
            try
            {
                // Text of 250 or more characters is cut to its first 249, so 300 characters become
                // 249 and fit the 250-wide @info parameter.
                if (info.Length >= 250)
                {
                    info = TextFuncs.Left(info, 249);
                }
                SqlCommand xCmd = new SqlCommand();

                xCmd.Parameters.Add("@type", SqlDbType.SmallInt, 2);
                xCmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
                xCmd.Parameters.Add("@info", SqlDbType.VarChar, 250);

                // The enum value goes in as its integer, sent as a SmallInt.
                xCmd.Parameters["@type"].Value = (int)type;
                xCmd.Parameters["@username"].Value = Username;
                xCmd.Parameters["@info"].Value = info;
                AccessSP.NonQuery(ConnectionString, "Item_Delete_Log001", xCmd);
                xCmd.Dispose();
                xCmd = null;
            }
            catch (Exception)
            {
            }
        }

        public static DataTable ViewLog(string ConnectionString)
        {
            SqlCommand xCmd = new SqlCommand();
            // With no try block here, a failed query propagates.
            DataTable xTB = AccessSP.Table_SP(ConnectionString,
                "Item_Delete_Log002", xCmd);
            xCmd.Dispose();
            xCmd = null;
            return xTB;
        }
    }
}
