/*
 * Reads receiving history for a printout. It picks the all-locations or single-location stored
 * procedure and adds a date-only column and a formatted destination column to each row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.PO.Parts
{
	public class ReceivingHistory
	{
		public ReceivingHistory()
		{
		}

		public static DataTable GetReceivingHistory_Printout(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, 
			string StartDate, string EndDate, string FilterType, string IndivFilter, string Vendor)
		{
			try
			{
				string StoredProc = "PO_Parts_ArriveHistory_ForPrintout_AllLoc";
				SqlCommand sq = new SqlCommand();
				sq.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
				sq.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
				sq.Parameters.Add("@filter", SqlDbType.VarChar, 50);
				sq.Parameters.Add("@indiv", SqlDbType.VarChar, 50);
				sq.Parameters.Add("@vendor", SqlDbType.VarChar, 50);

				// DateTime.Parse throws on empty or unparseable start or end dates; the catch
				// below wraps that error.
				DateTime tmpDate = DateTime.Parse(StartDate); 
				sq.Parameters["@start_date"].Value = tmpDate.Date;

				tmpDate = DateTime.Parse(EndDate); 
				sq.Parameters["@end_date"].Value = tmpDate.Date;

				sq.Parameters["@filter"].Value = FilterType;
				sq.Parameters["@indiv"].Value = IndivFilter;
				sq.Parameters["@vendor"].Value = Vendor;

				// Only the single-location procedure gets @loc_id and @company_name.
				if (! ShowAllLocations)
				{
					sq.Parameters.Add("@loc_id", LocationID);
					sq.Parameters.Add("@company_name", CompanyName);
					StoredProc = "PO_Parts_ArriveHistory_ForPrintout_SingleLoc";
				}

				// Copy gives a table of its own to which the two derived columns are added.
				DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, StoredProc, sq).Copy();
				dt.Columns.Add("date_log_justdate", System.Type.GetType("System.DateTime"));
				dt.Columns.Add("dest_fullinfo", System.Type.GetType("System.String"));

				for (int i = 0;i < dt.Rows.Count;i++)
				{
					// The short date string is converted back into the DateTime column, leaving
					// the date at midnight.
					dt.Rows[i]["date_log_justdate"] = DateTime.Parse(dt.Rows[i]["date_log"].ToString()).ToShortDateString();
					dt.Rows[i]["dest_fullinfo"] = Parts.MakeFullDestinationWording(dt.Rows[i]["dest_type"].ToString(), dt.Rows[i]["dest_num"].ToString(), Convert.ToInt32(dt.Rows[i]["dest_item"]));
				}
				dt.AcceptChanges();

				return dt; 
			}
			catch (System.Exception ex)
			{
				// The new exception keeps the message and the original's InnerException, not the
				// original exception itself.
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}
	}
}
