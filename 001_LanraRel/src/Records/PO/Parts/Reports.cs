/*
 * Reads purchase-order parts reports. Outstanding parts at a location come back as a table or as a
 * view sorted by part, destination or vendor. Consumables are read for a date range.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.PO.Parts
{
	public class Reports
	{
		public Reports()
		{
		}

		public static DataTable OutstandingParts(string ConnectionString, string LocationID)
		{
  			DataTable dt;
			SqlCommand sqlc = new SqlCommand();

			sqlc.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);

			sqlc.Parameters["@loc_id"].Value = LocationID;

			dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Reports_PO_PartsOutstanding", sqlc);
			return dt;
		}

		/// <summary>
		/// Each sorted view runs the query again. The sort columns must exist in the procedure's
		/// result, or setting Sort throws.
		/// </summary>
		public static DataView OutstandingParts_ByPartNumber(string ConnectionString, string LocationID)
		{
			DataView ds;
			ds = new DataView(OutstandingParts(ConnectionString, LocationID));
			ds.Sort = "part_number ASC, dest ASC, dest_num ASC";
  			return ds;
		}

		public static DataView OutstandingParts_ByDestination(string ConnectionString, string LocationID)
		{
			DataView ds;
			ds = new DataView(OutstandingParts(ConnectionString, LocationID));
			ds.Sort = "dest_num ASC, dest_item ASC, part_number ASC";
  			return ds;
		}

		public static DataView OutstandingParts_ByVendor(string ConnectionString, string LocationID)
		{
			DataView ds;
			ds = new DataView(OutstandingParts(ConnectionString, LocationID));
			ds.Sort = "vendor ASC, po ASC, part_number ASC";
  			return ds;
		}

		public static DataTable PartPOs_Consumables(string ConnectionString, string LocationID, string StartDate, string EndDate)
		{
			SqlCommand sq = new SqlCommand();
			sq.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			sq.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
			sq.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
			sq.Parameters["@loc_id"].Value = LocationID;
			// The date strings are converted when the command runs, so they must be parseable.
			// Unlike the transfer report, there is no DBNull fallback.
			sq.Parameters["@start_date"].Value = StartDate;
			sq.Parameters["@end_date"].Value = EndDate;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_PARTS_CONSUMABLES_RPT", sq);
			sq.Dispose();
			sq = null;
			return dt;
		}
	}
}
