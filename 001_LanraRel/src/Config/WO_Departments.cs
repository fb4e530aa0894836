/*
 * Static wrappers that pass location and department names to stored procedures through the
 * AccessSP helper: one lists a location's departments, one reads a department's rate, and two
 * carry a department rename or a new department from one location to the others. Each call builds
 * its own SqlCommand holding only parameters, hands it to AccessSP with the procedure name and
 * connection string, and disposes it afterwards, so no state is shared between calls.
 */
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for WO_Departments.
	/// </summary>
	public class WO_Departments
	{
		public WO_Departments()
		{
		}
		/// <summary>
		/// Returns the table produced by the list procedure for one location. The name is sent as
		/// VarChar(50), so a longer name is cut to 50 characters before it reaches the server.
		/// </summary>
		public static DataTable ListDepartments(string ConnectionString, string LocationName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationName;

			DataTable tbl = AccessSP.Table_SP(ConnectionString, "Options_Departs_WORO_List", cmd) ;

			cmd.Dispose();
			cmd = null;

			return tbl;
		}
		/// <summary>
		/// Reads one double from the rate procedure for a location and department pair. What comes
		/// back for an unknown pair depends on AccessSP.Double_SP and the procedure.
		/// </summary>
		public static double GetRate(string ConnectionString, string LocationName, string DepartmentName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationName;

			cmd.Parameters.Add("@department", SqlDbType.VarChar, 50); 
			cmd.Parameters["@department"].Value = DepartmentName;

			double ret = AccessSP.Double_SP(ConnectionString, "Options_Departs_WORO_GetRate", cmd) ;

			cmd.Dispose();
			cmd = null;
			
			return ret;
		}
		/// <summary>
		/// Sends the current location with the old and new names so the procedure can apply the
		/// rename elsewhere; nothing is returned. All three values are limited to 50 characters by
		/// their parameter size.
		/// </summary>
		public static void UpdateDepartmentNameInAllOtherLocations(string ConnectionString, string CurrentLocationID, string Old_Department, string New_Department)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@current_loc_id", System.Data.SqlDbType.VarChar, 50); 
			cmd.Parameters["@current_loc_id"].Value = CurrentLocationID; 

			cmd.Parameters.Add("@old_depart", System.Data.SqlDbType.VarChar, 50); 
			cmd.Parameters["@old_depart"].Value = Old_Department; 

			cmd.Parameters.Add("@new_depart", System.Data.SqlDbType.VarChar, 50); 
			cmd.Parameters["@new_depart"].Value = New_Department; 

			AccessSP.NonQuery(ConnectionString, "Options_Departs_WORO_UpdatedDepartmentName", cmd); 

			cmd.Dispose();
			cmd = null;
		}
		public static void InsertDepartmentNameInAllOtherLocations(string ConnectionString, string CurrentLocationID, string Department)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@current_loc_id", System.Data.SqlDbType.VarChar, 50); 
			cmd.Parameters["@current_loc_id"].Value = CurrentLocationID; 
			cmd.Parameters.Add("@depart", System.Data.SqlDbType.VarChar, 50); 
			cmd.Parameters["@depart"].Value = Department; 

			AccessSP.NonQuery(ConnectionString, "Options_Departs_WORO_InsertAllOtherLocations", cmd); 

			cmd.Dispose();
			cmd = null;

		}
	}
}
