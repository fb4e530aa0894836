/*
 * Loads tool report data through stored procedures and narrows the full tool list for one location
 * in memory. ListAllTools feeds CertifiedTools and ReferenceOnlyTools, which wrap its table in a
 * DataView and set RowFilter and Sort rather than querying again. The CertifiedTools overloads
 * pass defaults down to the six-argument version. The remaining methods each pass their arguments
 * as parameters to one stored procedure and return its table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Security;

namespace LanraRel.Records.Tools.Reports{


public class Reports
{
	public Reports()
	{
	}
	
	
	/* Stored Procedure */
	public static DataTable ListAllTools(string ConnectionString, string LocationID)
	{
	
		SqlCommand cmd = new SqlCommand();
		// Parameter type is inferred from the string value.
		cmd.Parameters.Add("@loc_id", LocationID);

		return AccessSP.Table_SP(ConnectionString, "Tools_SelectAll_OneLoc", cmd);
	}
	
	
	
	public static DataTable CostReport(string ConnectionString, string LocationID, bool SortByLocation)
	{
		SqlCommand cmd = new SqlCommand();
		
		cmd.Parameters.AddWithValue("@loc_id", LocationID);
		// Passed as a bit parameter; the procedure decides the ordering.
		cmd.Parameters.AddWithValue("@sort_location", SortByLocation);
		
		return AccessSP.Table_SP(ConnectionString, "Tools_CostReport", cmd);
	}
	
	
	
	public static DataView CertifiedTools(string ConnectionString, string LocationID)
	{
		// No due-date cutoff, no calibration status filter, no vendor grouping.
		return CertifiedTools(ConnectionString, LocationID, false, 0);
	}
	
	
	public static DataView CertifiedTools(string ConnectionString, string LocationID, bool UseDateDue, int DaysAhead)
	{
		return CertifiedTools(ConnectionString, LocationID, UseDateDue, DaysAhead, "", false);
	}
	
	
	/// <summary>
	/// Builds one filter string and one sort string, then applies the filter last. Sort precedence:
	/// a due-date sort is replaced by a calibration-status sort when a status is given, and vendor
	/// is put in front of whatever sort remains.
	/// </summary>
	public static DataView CertifiedTools(string ConnectionString, string LocationID, bool UseDateDue, int DaysAhead, string CalibrationStatusOnly, bool ByVendor)
	{
		/* From the Stored Procedure, get all Tools */
		DataTable dt = ListAllTools(ConnectionString, LocationID);
		
		DataView dv = new DataView(dt);
		string Where = "";
		
		//Get Certified
		CalvaTia.Data.MakeWhere.AddToWhereStatement(ref Where, "certification = 'Certified'");
		
		//We need to Overide Sort and ...add it if you need a Because of DATA VIEW
		if (UseDateDue)
		{
			// The cutoff is today plus DaysAhead as a short date string in the current culture;
			// for example, with DaysAhead 30 only tools due within the next 30 days pass, and
			// inactive tools are dropped.
			string dateX = DateTime.Now.AddDays(DaysAhead).ToShortDateString();
			CalvaTia.Data.MakeWhere.AddToWhereStatement(ref Where, "inactive = 0 AND due_date_sort <= '" + dateX + "'");
			
			//Do the Override Sort
			dv.Sort = "due_date_sort ASC, tool_name ASC";
		}
		
		//Calibration Status
		if (CalibrationStatusOnly != "")
		{
			// "All" adds no status condition but still switches the sort to calibration status
			// first.
			if (CalibrationStatusOnly != "All")
			{
				// Single quotes are doubled so a status such as O'Hare stays one literal inside
				// the filter expression.
				CalvaTia.Data.MakeWhere.AddToWhereStatement(ref Where, "inactive = 0 AND calibration_status = '" + (CalibrationStatusOnly ?? "").Replace("'", "''") + "'");
			}
			if (UseDateDue)
			{
				dv.Sort = "calibration_status ASC, due_date_sort ASC, tool_name ASC";
			}
			else
			{
				dv.Sort = "calibration_status ASC, tool_name ASC";
			}
		}
		
		if (ByVendor)
		{
			// For example, "calibration_status ASC, tool_name ASC" becomes "vendor ASC,
			// calibration_status ASC, tool_name ASC".
			if (dv.Sort != "")
			{
				dv.Sort = "vendor ASC, " + dv.Sort;
			}
			else
			{
				dv.Sort = "vendor ASC";
			}
		}
		
		
		//Finalize, Save RowFilter...Be Sure to Save behind any ...of the ...added ie: CalvaTia.Data.MakeWhere.AddToWhereStatement						
		dv.RowFilter = Where;


		
		return dv;
		
	}
	
	
	public static DataView ReferenceOnlyTools(string ConnectionString, string LocationID)
	{
		/* From the Stored Procedure, get all Tools */
		DataTable dt = ListAllTools(ConnectionString, LocationID);
		
		DataView dv = new DataView(dt);
		// Unlike CertifiedTools, this adds no inactive or date conditions.
		string Filter = "certification = 'Reference Only'";
		
		//Add It
		dv.RowFilter = Filter;
		
		return dv;		
	}
//-----	

	public static DataTable IndividualTool(string ConnectionString, long ID)
	{
		//Set
		SqlCommand cmd = new SqlCommand();
		cmd.Parameters.Add("@id", ID);

		//Get
		return AccessSP.Table_SP(ConnectionString, "Tools_Select_ID", cmd);
	}

//-----

	public static DataTable CalibrationHistory(string ConnectionString, string LocationID)
	{
		//Set
		SqlCommand cmd = new SqlCommand();
		// Sized as varchar(50) instead of being inferred from the value.
		cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
		cmd.Parameters["@loc_id"].Value = LocationID;
		
		//Get
		DataTable dtResult = AccessSP.Table_SP(ConnectionString, "Tools_Report_CalibHistory", cmd);
		
		cmd.Dispose();
		cmd = null;
		
		return dtResult;
	}
	
	public static DataTable LabelInfo(string ConnectionString, string LocationID, long ToolID, string Location, string ToolName, string Model)
	{
		//Set
		SqlCommand cmd = new SqlCommand();
		cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
		// The size argument has no effect on a fixed-size BigInt.
		cmd.Parameters.Add("@tool_id", SqlDbType.BigInt, 8);
		cmd.Parameters.Add("@location", SqlDbType.VarChar, 50);
		cmd.Parameters.Add("@tool_name", SqlDbType.VarChar, 50);
		cmd.Parameters.Add("@model", SqlDbType.VarChar, 50);
		cmd.Parameters["@loc_id"].Value = LocationID;
		cmd.Parameters["@tool_id"].Value = ToolID;
		cmd.Parameters["@location"].Value = Location;
		cmd.Parameters["@tool_name"].Value = ToolName;
		cmd.Parameters["@model"].Value = Model;
		
		//Get
		DataTable dtResult = AccessSP.Table_SP(ConnectionString, "Tools_GetLabels", cmd);
		
		cmd.Dispose();
		cmd = null;
		
		return dtResult;
	}
}	

}//end namespace
