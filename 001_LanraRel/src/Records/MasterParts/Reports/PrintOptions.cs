/*
 * Saves, deletes, lists and reloads named filter presets for master-parts reports, keyed by report
 * name plus description or by a numeric ID. Each method puts parameters on a new SqlCommand and
 * hands it, with the connection string and a stored procedure name, to AccessSP to run. Both
 * lookup overloads share one helper that turns the first returned row into a FilterOptions, so
 * they treat a missing preset the same way.
 */
using System;
using System.Data;
using CalvaTia.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts.Reports
{
	/// <summary>
	/// Holds no state; the work is done by the static methods, so the constructor is never needed
	/// to call them.
	/// </summary>
	public class PrintOptions
	{
		public PrintOptions()
		{
		}
		/// <summary>
		/// Function used to store new filter settings
		/// </summary>
		/// <param name="ConnectionString">SQL Connection string</param>
		/// <param name="ReportName">Name of Report</param>
		/// <param name="Description">filter description</param>
		/// <param name="o">filter settings</param>
		public static void Add_PrintOption(string ConnectionString, string ReportName, string Description, FilterOptions o )
		{
			// No usage flag is sent to the procedure, so a usage filter is saved as a stock filter
			// with the usage quantity as its threshold. For example, UsageQty 5 is stored as
			// use_stock true and stock_qty 5, and it reloads that way. These two assignments
			// change the FilterOptions value held in o.
			if (o.UseUsageFilter)
			{
				o.UseStockFilter=true;
				o.StockQty = o.UsageQty;
			}
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@report_name",ReportName);
			comm.Parameters.Add("@descrip",Description);
			// Every occurrence of the exact text "WHERE" is removed and the rest trimmed, so
			// "WHERE qty > 0" is stored as "qty > 0".
			comm.Parameters.Add("@advanced_filter",o.AdvancedFilter.Replace("WHERE","").Trim());
			comm.Parameters.Add("@advanced_sort",o.AdvancedSort.Trim());
			comm.Parameters.Add("@use_stock",o.UseStockFilter);
			comm.Parameters.Add("@use_type",o.UsePartType);
			comm.Parameters.Add("@use_location",o.UseLocation);
			comm.Parameters.Add("@use_part",o.UsePartNumber);
			comm.Parameters.Add("@use_sort",o.UseSort);
			comm.Parameters.Add("@use_supplier",o.UseSupplier);
			comm.Parameters.Add("@use_allowners",o.ShowAllOwners);
			comm.Parameters.Add("@stock_qty",o.StockQty);
			comm.Parameters.Add("@part_type",o.PartType);
			comm.Parameters.Add("@location_from",o.Location_From);
			comm.Parameters.Add("@location_to",o.Location_To);
			comm.Parameters.Add("@part_from",o.PartNumber_From);
			comm.Parameters.Add("@part_to",o.PartNumber_To);
			comm.Parameters.Add("@supplier",o.Supplier);
			comm.Parameters.Add("@sort_field",o.SortOrder);
			AccessSP.NonQuery(ConnectionString,"MParts_Reports_Options_Insert",comm);
		}

		/// <summary>
		/// Function to delete a printer option
		/// </summary>
		public static void Delete_PrintOption(string ConnectionString, string ReportName, string Description)
		{
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@report_name",ReportName);
			comm.Parameters.Add("@descrip",Description);
			AccessSP.NonQuery(ConnectionString,"MParts_Reports_Options_Delete",comm);
		}
		/// <summary>
		/// Function to delete a printer option by its ID
		/// </summary>
		public static void Delete_PrintOption(string ConnectionString, long ID)
		{
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@id",ID);
			AccessSP.NonQuery(ConnectionString,"MParts_Reports_Options_Delete_ID",comm);
		}
		/// <summary>
		/// Function to return a table of report options
		/// </summary>
		public static DataTable List_PrintOptions(string ConnectionString, string ReportName)
		{
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@report_name",ReportName);
			return AccessSP.Table_SP(ConnectionString,"MParts_Reports_Options_List",comm);
		}
		/// <summary>
		/// Builds the FilterOptions for a preset from the table returned by a select procedure;
		/// both GetFilter_PrintOptions overloads end here.
		/// </summary>
		static FilterOptions ActualGetFilter_PrintOptions(string ConnectionString, DataTable dt)
		{
			FilterOptions ret = new FilterOptions();
			// Fields are cleared first, so any field not read from the row below keeps its cleared
			// value.
			Reports.ClearFilterOptions(ref ret);

			// An empty table means no preset matched; the caller gets cleared options with Cancel
			// set rather than an exception.
			if (dt.Rows.Count==0)
				ret.Cancel=true;
			else
			{
				// there should be only 1 row - taking the first one
				DataRow dr = dt.Rows[0];
				ret.Location_From = dr["location_from"].ToString();
				ret.Location_To = dr["location_to"].ToString();
				ret.PartNumber_From = dr["part_from"].ToString();
				ret.PartNumber_To = dr["part_to"].ToString();
				ret.PartType = dr["part_type"].ToString();
			
				ret.ShowAllOwners = Convert.ToBoolean(dr["use_allowners"]);
				ret.SortOrder = dr["sort_field"].ToString();
				ret.StockQty = Convert.ToDouble(dr["stock_qty"]);
				ret.Supplier = dr["supplier"].ToString();
				ret.UseLocation = Convert.ToBoolean(dr["use_location"]);
				ret.UsePartNumber = Convert.ToBoolean(dr["use_part"]);
				ret.UsePartType = Convert.ToBoolean(dr["use_type"]);
				ret.UseSort = Convert.ToBoolean(dr["use_sort"]);
				ret.UseStockFilter = Convert.ToBoolean(dr["use_stock"]);
				ret.UseSupplier = Convert.ToBoolean(dr["use_supplier"]);
				// Comes back without the WHERE keyword that Add_PrintOption removed before saving.
				ret.AdvancedFilter = dr["advanced_filter"].ToString();
				ret.AdvancedSort = dr["advanced_sort"].ToString();

			}

			return ret;
		}
		/// <summary>
		/// Function to return the filter settings of the designated Report Options Preference
		/// </summary>
		public static FilterOptions GetFilter_PrintOptions(string ConnectionString, long ID)
		{
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@id",ID);
			// The ID lookup is expected to return at most one row; the helper reads only row 0.
			DataTable dt = AccessSP.Table_SP(ConnectionString,"MParts_Reports_Options_Select_ID",comm);
			return ActualGetFilter_PrintOptions(ConnectionString,dt);
		}
		/// <summary>
		/// Function to return the filter settings of the designated Report Options Preference
		/// </summary>
		public static FilterOptions GetFilter_PrintOptions(string ConnectionString, string ReportName, string Description)
		{
			SqlCommand comm = new SqlCommand();
			comm.Parameters.Add("@report_name",ReportName);
			comm.Parameters.Add("@descrip",Description);
			DataTable dt = AccessSP.Table_SP(ConnectionString,"MParts_Reports_Options_Select",comm);
			return ActualGetFilter_PrintOptions(ConnectionString, dt);
		}
	}

}
