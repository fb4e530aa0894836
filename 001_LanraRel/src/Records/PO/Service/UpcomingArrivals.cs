/*
 * Returns the upcoming-arrivals table from one stored procedure call for a location, a company and
 * a number of days ahead, with each parameter's SQL type inferred from its value.
 */
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.PO.Service
{
	public class UpcomingArrivals
	{
		public UpcomingArrivals()
		{
		}

		public static DataTable ListUpcomingArrivals(string ConnectionString, string LocationID, string CompanyName, int DaysAhead)
		{
			SqlCommand sqlcmd = new SqlCommand();
			sqlcmd.Parameters.Add("@loc_id", LocationID);
			sqlcmd.Parameters.Add("@company_name", CompanyName);
			sqlcmd.Parameters.Add("@days_ahead", DaysAhead);

			return AccessSP.Table_SP(ConnectionString, "PO_Service_ListUpcomingArrivals", sqlcmd);
		}
	}
}
