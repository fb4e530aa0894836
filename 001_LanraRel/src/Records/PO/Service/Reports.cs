/*
 * Fetches the outstanding-service rows for one location from a stored procedure, then offers three
 * sorted views of them: by destination, by part number or by vendor. Each sorted method runs the
 * query again and does not share a table, so every call is a fresh database round trip.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.PO.Service
{
	public class Reports
	{
		public Reports()
		{
		}


		public static DataTable OutstandingService(string ConnectionString, string LocationID)
		{
			SqlCommand sqlcmd = new SqlCommand();

			// The command only carries the location as a VarChar(50) parameter. AccessSP receives
			// the connection string and procedure name separately.
			sqlcmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			sqlcmd.Parameters["@loc_id"].Value = LocationID;

			DataTable retVal = AccessSP.Table_SP(ConnectionString, "MParts_Reports_PO_ServiceOutstanding", sqlcmd);
			sqlcmd.Dispose();
			sqlcmd = null;
			return retVal;
		}

		public static DataView OutstandingService_ByDestination(string ConnectionString, string LocationID)
		{
			DataTable dt = OutstandingService(ConnectionString, LocationID);
			DataView dv = new DataView(dt);
			dv.Sort = "all_dest ASC, part_number ASC";
			return dv;
		}

		public static DataView OutstandingService_PartNumber(string ConnectionString, string LocationID)
		{
			DataTable dt = OutstandingService(ConnectionString, LocationID);
			DataView dv = new DataView(dt);
			dv.Sort = "part_number ASC, all_dest ASC";
			return dv;
		}

		public static DataView OutstandingService_ByVendor(string ConnectionString, string LocationID)
		{
			DataTable dt = OutstandingService(ConnectionString, LocationID);
			DataView dv = new DataView(dt);
			dv.Sort = "vendor ASC, po ASC, part_number ASC";
			return dv;
		}

	}
}
