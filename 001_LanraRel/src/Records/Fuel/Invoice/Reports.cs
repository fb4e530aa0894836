/*
 * Builds fuel report tables by filling a SqlCommand's parameters and passing it, with a stored
 * procedure name and the connection string, to AccessSP.Table_SP. Every method follows the same
 * order: declare typed parameters, assign the filter values, turn an empty start or end date into
 * DBNull, run the procedure, dispose the command and return the DataTable. Invoice totals,
 * per-user fuel totals, overall fuel totals and the inventory snapshot each use their own
 * procedure. No state is shared between calls.
 */
using System;
using System.Data;
using CalvaTia;
using CalvaTia.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.Fuel.Invoice
{
    public class Reports
    {
        /// <summary>
        /// Every method is static, so callers need no instance, and the constructor sets up
        /// nothing.
        /// </summary>
        public Reports()
        {
        }

        /*
         * Params:
         * string ConnectionString = database connection string
         * string LocationID = location to report
         * string RegNumber = aircraft's registration number 
         * string CustomerName = customer's name to report
         * string StartDate, EndDate = report's date range
         * bool TaxInfoOnly = indicates whether to only return tax summary information
         */

        public static DataTable Totals_MultipleInvoices(string ConnectionString, string LocationID, string RegNumber,
            string CustomerName, string StartDate, string EndDate, Boolean TaxInfoOnly)
        {
            // Only parameters are put on this command. The procedure name and connection string go
            // to Table_SP as separate arguments, so CommandText and Connection are never set here.
            SqlCommand cmd = new SqlCommand();

            // Each VarChar parameter is declared with size 50, so a longer string value is cut to
            // 50 characters when it is sent.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customer_name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@taxSummaryOnly", SqlDbType.Bit);

            // Unlike the dates, these filters are passed as given, so an empty location,
            // registration or customer reaches the procedure as an empty string rather than NULL.
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@nnumber"].Value = RegNumber;
            cmd.Parameters["@customer_name"].Value = CustomerName;
            // The bool goes out through the Bit parameter: true is sent as 1 and false as 0.
            cmd.Parameters["@taxSummaryOnly"].Value = TaxInfoOnly;

            // An empty date becomes DBNull, so the procedure receives NULL for that bound. Any
            // other string is sent as text and must convert to DateTime when the procedure runs. A
            // null argument is not equal to "", so it takes the else branch.
            if (StartDate == "") cmd.Parameters["@start_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@start_date"].Value = StartDate;

            if (EndDate == "") cmd.Parameters["@end_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@end_date"].Value = EndDate;

            // The procedure returns invoice totals, or only the tax summary when TaxInfoOnly is
            // true.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Calc005", cmd);
            // The command is disposed only after Table_SP has returned the table.
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /*
         * Params:
         * string ConnectionString = database connection string
         * string LocationID = location to report for
         * string Username = username that fueled
         * string ItemName = fuel item to report
         * string StartDate, EndDate = report's date range
         */

        public static DataTable Totals_Fuel_ForUser(string ConnectionString, string LocationID, string Username,
            string ItemName, string StartDate, string EndDate)
        {
            SqlCommand cmd = new SqlCommand();

            // Same steps as the invoice totals, but the filters are the user name and fuel item
            // instead of registration, customer and the tax flag.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@item", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@username"].Value = Username;
            cmd.Parameters["@item"].Value = ItemName;

            if (StartDate == "") cmd.Parameters["@start_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@start_date"].Value = StartDate;

            if (EndDate == "") cmd.Parameters["@end_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@end_date"].Value = EndDate;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Calc006", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /*
         * Params:
         * string ConnectionString = database connection string
         * string LocationID = location to report
         * string ItemName = fuel item to report
         * string StartDate, EndDate = report's date range
         */

        public static DataTable Totals_Fuel(string ConnectionString, string LocationID, string ItemName, string StartDate, string EndDate)
        {
            SqlCommand cmd = new SqlCommand();

            // Same steps with only location and fuel item as filters, so the totals are not
            // narrowed to one user.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@item", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@item"].Value = ItemName;

            if (StartDate == "") cmd.Parameters["@start_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@start_date"].Value = StartDate;

            if (EndDate == "") cmd.Parameters["@end_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@end_date"].Value = EndDate;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Calc007", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /*
         * Params:
         * string ConnectionString = database connection string
         * string StartDate, EndDate = report's date range
         * SnapshopLogType LogType = whether report is about the detail, summary, or raw logs
         */

        public static DataTable Snapshot_FuelInventory(string ConnectionString, string StartDate, string EndDate, SnapshopLogType LogType)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@log_type", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // The enum is sent as lowercase text: Detail becomes "detail", Summary becomes
            // "summary" and Raw becomes "raw".
            if (LogType == SnapshopLogType.Detail) cmd.Parameters["@log_type"].Value = "detail";
            else if (LogType == SnapshopLogType.Summary) cmd.Parameters["@log_type"].Value = "summary";
            else if (LogType == SnapshopLogType.Raw) cmd.Parameters["@log_type"].Value = "raw";

            if (StartDate == "") cmd.Parameters["@start_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@start_date"].Value = StartDate;

            if (EndDate == "") cmd.Parameters["@end_date"].Value = System.DBNull.Value;
            else cmd.Parameters["@end_date"].Value = EndDate;

            // This report takes no location or item filter, only the log type and the date range.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Snapshot_Export", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }
    }
}
