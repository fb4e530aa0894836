/*
 * Downloads a notice text file, takes an optional numeric ID from its first line, and hides the
 * notice from users who already have a read record for that ID. Get_Message needs the instance
 * fields set before it is called, and it uses the private HasUserReadMessage check.
 * MarkMessageAsRead is the static call that writes the read record, after which Get_Message
 * returns an empty result for that ID.
 */
using System;
using System.IO;
using System.Data.SqlClient;

using CalvaTia;
using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Web;

namespace LanraRel.Records.GARRITIX_Messages
{
    public class GARRITIX_Messages
    {
        /// <summary>
        /// Get_Message reads all three fields: ApplicationPath is the download folder, and dbString
        /// and UserID feed the read check. The constructor sets none of them.
        /// </summary>
        public string dbString;
        public string ApplicationPath;
        public long UserID;

        public GARRITIX_Messages() { }

        #region Functions

        /// <summary>
        /// Boolean function - has user read the given message
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="UserID">User ID</param>
        /// <param name="MsgID">Message ID</param>
        /// <returns>Whether this message has been viewed by user or not</returns>
        private static bool HasUserReadMessage(string ConnectionString, long UserID, int MsgID)
        {
            SqlCommand sqlcmd1 = new SqlCommand();
            sqlcmd1.Parameters.Add("@user_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd1.Parameters.Add("@msg_id", System.Data.SqlDbType.Int, 4);

            sqlcmd1.Parameters["@user_id"].Value = UserID;
            sqlcmd1.Parameters["@msg_id"].Value = MsgID;

            Int32 resultInt = AccessSP.Int_SP(ConnectionString, "Users_GARRITIX_Msg_Get", sqlcmd1);

            sqlcmd1.Dispose();
            sqlcmd1 = null;

            // Any positive value from Users_GARRITIX_Msg_Get counts as read; zero or a negative
            // value means unread.
            if (resultInt > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Performs record detailing that the given user has read the message
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="UserID">User ID</param>
        /// <param name="MsgID">Message ID</param>
        public static void MarkMessageAsRead(string ConnectionString, long UserID, int MsgID)
        {
            SqlCommand sqlcmd1 = new SqlCommand();
            sqlcmd1.Parameters.Add("@user_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd1.Parameters.Add("@msg_id", System.Data.SqlDbType.Int, 4);

            sqlcmd1.Parameters["@user_id"].Value = UserID;
            sqlcmd1.Parameters["@msg_id"].Value = MsgID;

            AccessSP.NonQuery(ConnectionString, "Users_GARRITIX_Msg_Mark", sqlcmd1);

            sqlcmd1.Dispose();
            sqlcmd1 = null;
        }

        /// <summary>
        /// Gets the database touch-base message, via web
        /// </summary>
        /// <returns>Message structure</returns>
        public Message Get_Message()
        {
            // The result starts as "no message" (empty Text, ID 0), and that is what callers get
            // when any step below throws before a value is assigned.
            Message ret = default(Message);
            ret.Text = "";
            ret.MessageID = 0;

            try
            {
                DownloadFile dl = new DownloadFile();
                dl.PathToDownloadTo = ApplicationPath;
                dl.FileURL = "http://www.notices-vendor.example/ebis_msg/garritix_msg.txt";
                dl.Download();
                dl = null;

                if (File.Exists(ApplicationPath + "\\garritix_msg.txt"))
                {
                    string FileText = "";
                    string ReadLine = "";

                    FileText = ReadTextFile.ReadFile(ApplicationPath + "\\garritix_msg.txt");

                    if (FileText != "")
                    {
                        ReadLine = CalvaTia.FileIO.ReadLine.ReadFullLine(ref FileText);
                        if (ReadLine != "")
                        {
                            // A first line such as "ID:42" gives MessageID 42. Any other first
                            // line leaves the ID at 0, so the read check below is skipped and the
                            // text is returned whatever the read records say. A first line without
                            // the colon, such as "ID42", fails conversion and ends in the catch.
                            if (ReadLine.Substring(0, 2) == "ID")
                            {
                                ret.MessageID = Convert.ToInt32(ReadLine.Replace("ID:", ""));
                            }
                        }

                        ret.Text = FileText;
                    }
                }

                // The database lookup runs only for a positive ID, and a match blanks both parts
                // of the result.
                if ((ret.MessageID > 0) && HasUserReadMessage(dbString, UserID, ret.MessageID))
                {
                    ret.MessageID = 0;
                    ret.Text = "";
                }
            }
            catch (Exception) { }
            finally
            {
                // The downloaded copy is deleted even after a failure, so a later call whose
                // download fails cannot reread this file. An error during the delete is ignored.
                try
                {
                    File.Delete(ApplicationPath + "\\garritix_msg.txt");
                }
                catch (Exception) { }
            }

            return ret;
        }

        #endregion
    }
}
