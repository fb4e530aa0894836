/*
 * Static wrappers around the work-order item status stored procedures. Categories lists the
 * statuses, while Categories_Rates lists, reads, inserts, renames, re-rates and deletes rates per
 * company and location. Each method builds a new SqlCommand with its parameters and passes it with
 * a procedure name to AccessSP.
 */
using System.Data;
using System.Data.SqlClient;
using LanraRel.Records;
using CalvaTia.Data;

namespace LanraRel.Records.WO
{
	public class Categories
	{
		public Categories()
			: base()
		{ 
		}

		public static DataTable ListCategories(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();

			// Takes no parameters.
			return AccessSP.Table_SP( ConnectionString, "WO_Item_Status_Select", cmd );
		}
	}

	public class Categories_Rates 
	{
		public Categories_Rates()
			: base()
		{ 
		}

		public static DataTable ListItems(string ConnectionString, string CompanyName, string LocationName)
		{
			SqlCommand cmd = new SqlCommand();
			// The @loc_id parameter receives the LocationName argument; parameter types are
			// inferred from the values passed.
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			DataTable dt = AccessSP.Table_SP( ConnectionString, "WO_Item_Status_Rate_List", cmd );
			cmd.Dispose();
			cmd = null;
			return dt;
		}

		public static DataTable ListItems_WithNoSpecialRate(string ConnectionString, string CompanyName, string LocationName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			// Same parameters as ListItems, but a different procedure.
			DataTable dt = AccessSP.Table_SP( ConnectionString, "WO_Item_Status_List_NoSpecialRate", cmd );
			cmd.Dispose();
			cmd = null;
			return dt;
		}

		public static double GetUniqueRateForCategory(string ConnectionString, string CompanyName, string LocationName, string StatusName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@status", StatusName);
			double retVal = 0.0;
			// Returns whatever Double_SP yields for this company, location and status.
			retVal = AccessSP.Double_SP( ConnectionString, "WO_Item_Status_Rate_SelectRate", cmd );
			cmd.Dispose();
			cmd = null;
			return retVal;
		}

		public static void UpdateCategory(string ConnectionString, string CompanyName, string LocationName, string OldStatusName, string NewStatusName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			// Renames a status from the old name to the new one within a single company and
			// location.
			cmd.Parameters.Add("@old_status", OldStatusName);
			cmd.Parameters.Add("@new_status", NewStatusName);
			AccessSP.NonQuery( ConnectionString, "WO_Item_Status_Rate_UpdateStatus", cmd );
			cmd.Dispose();
			cmd = null;
		}

		public static void UpdateRate(string ConnectionString, string CompanyName, string LocationName, string StatusName, double Rate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@status", StatusName);
			// A double value, so the parameter is sent as a SQL float.
			cmd.Parameters.Add("@rate", Rate);
			AccessSP.NonQuery( ConnectionString, "WO_Item_Status_Rate_UpdateRate", cmd );
			cmd.Dispose();
			cmd = null;
		}

		public static void DeleteItem(string ConnectionString, string CompanyName, string LocationName, string StatusName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@status", StatusName);
			// Deletes the rate row for one status at a single company and location.
			AccessSP.NonQuery( ConnectionString, "WO_Item_Status_Rate_Delete", cmd );
			cmd.Dispose();
			cmd = null;
		}
		
		public static void InsertItem(string ConnectionString, string CompanyName, string LocationName, string StatusName, double Rate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationName);
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@status", StatusName);
			cmd.Parameters.Add("@rate", Rate);
			AccessSP.NonQuery( ConnectionString, "WO_Item_Status_Rate_Insert", cmd );
			cmd.Dispose();
			cmd = null;
		}
	}
}
