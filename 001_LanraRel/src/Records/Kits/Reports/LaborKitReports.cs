/*
 * Fetches labor kit report tables through AccessSP.Table_SP, either for every kit or for the one
 * kit whose name is passed as @kit_name.
 */
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.Kits.Reports
{
	/// <summary>
	/// Summary description for KitReports.
	/// </summary>
	public class LaborKitReports
	{
		public LaborKitReports()
		{

		}

		public static DataTable ListAllKits(string ConnectionString)
		{
			// The command gets no parameters; it only carries the Kits_Labor_Reports_ListAll call.
			SqlCommand myCommand = new SqlCommand();
			
			return AccessSP.Table_SP(ConnectionString, "Kits_Labor_Reports_ListAll", myCommand);
		}

		public static DataTable ListInfo_ForKit(string ConnectionString, string KitName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@kit_name", KitName);
	
			return AccessSP.Table_SP(ConnectionString, "Kits_Labor_Reports_ListForKit", myCommand);
		}
	}
}
