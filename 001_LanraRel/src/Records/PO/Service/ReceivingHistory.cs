/*
 * Builds a receiving-history table for a printout from one of two stored procedures, one covering
 * all locations and one covering a single location, then adds a date-only column for report
 * grouping.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Records;
using CalvaTia;
using CalvaTia.Data;

namespace LanraRel.Records.PO.Service
{
	public class ReceivingHistory
	{
		public ReceivingHistory()
			: base()
		{ 
		}


		public static DataTable GetReceivingHistory_Printout(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string StartDate, string EndDate, string FilterType, string IndivFilter, string Vendor)
		{
			try 
			{
				string commandString = @"PO_Service_ArriveHistory_ForPrintout_AllLoc";

				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
				cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
				cmd.Parameters.Add("@filter",	 SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@indiv",	 SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@vendor",	 SqlDbType.VarChar, 50);

				// Reads the dates, dropping the time part.
				DateTime start = DateTime.Parse(StartDate).Date;
				DateTime end = DateTime.Parse(EndDate).Date;

				cmd.Parameters["@start_date"].Value = start;
				cmd.Parameters["@end_date"].Value = end;
				cmd.Parameters["@filter"].Value = FilterType;
				cmd.Parameters["@indiv"].Value = IndivFilter;
				cmd.Parameters["@vendor"].Value = Vendor;
				// Only the single-location procedure gets the location and company; when all
				// locations are shown, those arguments are not used.
				if (!(ShowAllLocations)) 
				{
					cmd.Parameters.Add("@loc_id", LocationID);
					cmd.Parameters.Add("@company_name", CompanyName);
					commandString = @"PO_Service_ArriveHistory_ForPrintout_SingleLoc";
				}

				// Copy gives a separate table, so the added column changes only the returned copy.
				DataTable dt = AccessSP.Table_SP( ConnectionString, commandString, cmd ).Copy();
				
				/*This table needs a calculated date field that is just the date (no time, so that the report can group better).
				 */

				dt.Columns.Add("date_log_justdate", Type.GetType("System.DateTime"));

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// A log time of 3:45 PM on a day is stored as midnight of that day, converted
					// back from the short date string.
					dt.Rows[i]["date_log_justdate"] = DateTime.Parse(dt.Rows[i]["date_log"].ToString()).ToShortDateString();
				}

				// Marks the filled column as unchanged.
				dt.AcceptChanges();
				return dt;
			}
			catch (Exception ex)
			{
				// The new exception keeps the original message, but its inner exception is the
				// original's inner exception rather than the original itself.
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}
	}
}
