using System;
using System.Data;
using CalvaTia.Data;
using System.Data.SqlClient;
using LanraRel.Config;

namespace LanraRel.Records.MasterParts
{
    /// <summary>
    /// This class takes care of logging part quantity usage over a period of time
    /// </summary>
    public class Usage
    {
        /// <summary>Empty public constructor</summary>
        public Usage()
        {
        }

        /// <summary>
        /// Figure out the part usage
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="PartNumber">The part number</param>
        /// <param name="LocationID">The location ID</param>
        /// <returns>Returns the usage</returns>
        public static double GetUsage(string ConnectionString, string PartNumber, string LocationID)
        {
            // Delegates to the full overload with the date range turned off, so the empty start
            // and end dates are never checked and the all-time procedure runs.
            return GetUsage(ConnectionString, PartNumber, LocationID, false, "", "");
        }

        /// <summary>
        /// Figure out the part usage
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="PartNumber">The part number</param>
        /// <param name="LocationID">The location ID</param>
        /// <param name="UseDateRange">Base this on a date range</param>
        /// <param name="StartDate">The start date</param>
        /// <param name="EndDate">The end date</param>
        /// <returns>Returns the usage</returns>
        public static double GetUsage(string ConnectionString, string PartNumber, string LocationID, bool UseDateRange, string StartDate, string EndDate)
        {
            string sp = "MParts_Usage_GetUsage";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters["@loc_id"].Value = LocationID;

            // The range procedure is only chosen when the flag is set and both strings pass the
            // date check; if either date fails, the call quietly falls back to all-time usage
            // instead of raising an error.
            if (UseDateRange && CalvaTia.Text.TextFuncs.IsDate(StartDate) && CalvaTia.Text.TextFuncs.IsDate(EndDate))
            {
                // These two parameters carry the date strings as given, without an explicit type,
                // unlike the part and location parameters above.
                cmd.Parameters.Add("@start_date", StartDate);
                cmd.Parameters.Add("@end_date", EndDate);
                sp = "MParts_Usage_GetUsage_Range";
            }

            // The command is handed over with parameters only; the procedure name is passed
            // separately and the connection comes from the connection string.
            double ret = AccessSP.Double_SP(ConnectionString, sp, cmd);
            cmd.Dispose();
            cmd = null;

            return ret;
        }

        /// <summary>
        /// Get the usage list by year
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="PartNumber">Part number</param>
        /// <param name="LocationID">Location ID</param>
        /// <returns>Returns a table of usage by year</returns>
        public static DataTable GetUsage_ByYear(string ConnectionString, string PartNumber, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            // Part number and location are sent as VarChar of length 50, matching the single-value
            // usage query.
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_Usage_GetUsage_ByYear", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Add a usage log to the history
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="PartNumber">Part number to log</param>
        /// <param name="LocationID">Location ID</param>
        /// <param name="CustomerID">Customer ID</param>
        /// <param name="t">The usage type</param>
        /// <param name="ForeignTableID">The foreign table ID</param>
        /// <param name="TypeInfo">String info depending on the type</param>
        /// <param name="Item">Integer info depending on the type</param>
        /// <param name="Qty">The quantity</param>
        /// <param name="UserName">The user adding this usage</param>
        public static void AddUsage(string ConnectionString, string PartNumber, string LocationID,
            string CustomerID, UsageType t, long ForeignTableID, string TypeInfo, long Item, double Qty, string UserName)
        {
            // Every failure, including a database error, is swallowed here, so a usage log that
            // does not get written never reaches the caller.
            try
            {
                // The enum is translated to the stored type code: OTC is 2, RepairOrder is 3,
                // LineService is 4, Archived is 99, and any other value is 1.
                int i = 0;
                if (t == UsageType.OTC)
                {
                    i = 2;
                }
                else if (t == UsageType.RepairOrder)
                {
                    i = 3;
                }
                else if (t == UsageType.LineService)
                {
                    i = 4;
                }
                else if (t == UsageType.Archived)
                {
                    i = 99;
                }
                else
                {
                    i = 1;
                }

                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@part_number", PartNumber);
                cmd.Parameters.Add("@loc_id", LocationID);
                cmd.Parameters.Add("@cust_id", CustomerID);
                // The numeric code is stored rather than the enum value, so changing the mapping
                // above changes how existing history rows are read.
                cmd.Parameters.Add("@type", i);
                cmd.Parameters.Add("@fid", ForeignTableID);
                cmd.Parameters.Add("@type_info", TypeInfo);
                cmd.Parameters.Add("@item", Item);
                cmd.Parameters.Add("@qty", Qty);
                cmd.Parameters.Add("@username", UserName);
                AccessSP.NonQuery(ConnectionString, "MParts_Usage_Insert", cmd);
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get a list of usage
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="LocationID">The location ID</param>
        /// <param name="PartNumber">The part number</param>
        public static DataTable ListUsage(string ConnectionString, string LocationID, string PartNumber)
        {
            SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            // Parameters here are untyped, unlike GetUsage, so their SQL types are inferred from
            // the string values.
            cmd.Parameters.Add("@part_number", PartNumber);
            cmd.Parameters.Add("@loc_id", LocationID);
            DataTable ret = AccessSP.Table_SP(ConnectionString, "MParts_Usage_List", cmd);
            cmd.Dispose(); cmd = null;
            return ret;
        }
    }
}
