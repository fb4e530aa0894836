/*
 * Wraps the vendor report stored procedures, turning filter options into typed SQL parameters and
 * returning the DataTable from AccessSP.Table_SP. The three list methods differ only in the
 * approved-only flag and the class filter they pass to one private helper. The approval report
 * builds its own parameters, including an optional expiry date.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Formatting;

namespace LanraRel.Records.Vendors.Reports
{
    public class Reports
    {
        public Reports() { }

        private static DataTable ListAllVendors_Actual(string ConnectionString, bool ApprovedOnly, string ClassOnly)
        {
            // Sends approved_only as a bit and class as varchar(50). An empty class filter is
            // passed through as ''.
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@approved_only", SqlDbType.Bit, 1);
            mysql.Parameters.Add("@class", SqlDbType.VarChar, 50);
            mysql.Parameters["@approved_only"].Value = ApprovedOnly;
            mysql.Parameters["@class"].Value = ClassOnly;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Vendors_Print_List_v2", mysql);
            mysql.Dispose();
            mysql = null;

            return dt;
        }

        public static DataTable ListAllVendors(string ConnectionString)
        {
            // Passes no approval filter and an empty class.
            return ListAllVendors_Actual(ConnectionString, false, "");
        }

        public static DataTable ListAllVendors_Class(string ConnectionString, string OnlyOneClass)
        {
            return ListAllVendors_Actual(ConnectionString, false, OnlyOneClass);
        }

        public static DataTable ListAllVendors_Approved(string ConnectionString)
        {
            return ListAllVendors_Actual(ConnectionString, true, "");
        }

        public static DataTable ListAllVendors_VariousApprovals(string ConnectionString, strVendorApprovedReport s)
        {
            // Each flag in s fills one bit parameter of Vendors_ApprovedRpt; for example, Approved
            // true and NotApproved false send 1 and 0.
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@osr", SqlDbType.Bit, 1);
            mysql.Parameters.Add("@approved", SqlDbType.Bit, 1);
            mysql.Parameters.Add("@not_approved", SqlDbType.Bit, 1);
            mysql.Parameters.Add("@tools", SqlDbType.Bit, 1);
            mysql.Parameters.Add("@approval_expires", SqlDbType.DateTime, 8);
            mysql.Parameters["@osr"].Value = s.OSR;
            mysql.Parameters["@approved"].Value = s.Approved;
            mysql.Parameters["@tools"].Value = s.Tools;
            mysql.Parameters["@not_approved"].Value = s.NotApproved;
            // An empty expiry date becomes NULL. Otherwise the date is parsed with the current
            // culture and sent as a DateTime value. An unparseable value throws FormatException,
            // and the caller's struct copy is changed only locally.
            if (s.ApprovalExpires == "")
            {
                mysql.Parameters["@approval_expires"].Value = System.DBNull.Value;
            }
            else
            {
                //StoredProc is set up for Vb Dates, so the parsed date is passed as a DateTime.
                System.DateTime expires = System.DateTime.Parse(s.ApprovalExpires);
                s.ApprovalExpires = expires.ToString("MM/dd/yyyy");
                // .Date drops the time of day, so a parsed value that carries a time is sent as
                // midnight of the same day.
                mysql.Parameters["@approval_expires"].Value = expires.Date;
            }

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Vendors_ApprovedRpt", mysql);
            mysql.Dispose();
            mysql = null;

            return dt;
        }
    }
}
