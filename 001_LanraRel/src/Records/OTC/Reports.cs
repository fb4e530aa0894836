using System;
using System.Data;

namespace LanraRel.Records.OTC
{
    /// <summary>
    /// Read-only report queries for over-the-counter tickets. Each method fills a DataTable from
    /// one stored procedure and disposes the command once the table has been returned.
    /// </summary>
    public class Reports
    {
        public static DataTable PullTicket(string ConnectionString, Int64 OTC_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@fid", OTC_Overview_ID);

            DataTable MyTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "OTC_Printout_PullTicket", m_cmd);

            m_cmd.Dispose();

            return MyTable;
        }

        public static DataTable PackingSlip(string ConnectionString, Int64 OTC_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@fid", OTC_Overview_ID);

            DataTable MyTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "OTC_Printout_PSlipTrace", m_cmd);

            m_cmd.Dispose();

            return MyTable;
        }

        public static DataTable Traceability(string ConnectionString, Int64 OTC_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@fid", OTC_Overview_ID);

            DataTable MyTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "OTC_Printout_Traceability", m_cmd);

            m_cmd.Dispose();

            return MyTable;
        }

        /// <summary>
        /// Returns a Quick Cash (Snapshot) report as a Data Table, filtered based on the
        /// location and company name you pass in.
        /// </summary>
        /// <param name="LocationID">The Location ID to filter on.</param>
        /// <param name="CompanyName">The Company Name to filter on.</param>
        /// <returns>Returns a Datatable object containing all rows that match the Search
        /// parameters you passed in.</returns>
        public static DataTable QuickCashSnapshot(string ConnectionString, string LocationID, string CompanyName)
        {
            // The parameters are declared as VarChar with explicit sizes of 50 and 100. A longer
            // value is cut to that size when it is sent, not rejected.
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            m_cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);

            m_cmd.Parameters["@loc_id"].Value = LocationID;
            m_cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable MyTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "OTC_QUICKCASHSNAPSHOT", m_cmd);

            m_cmd.Dispose();

            return MyTable;

        }


    }
}
