/*
 * Builds work-order totals tables and runs date-range totals queries through stored procedures.
 * Each of the three instance methods takes a list of work-order identifiers and copies an empty
 * predefined table from EstimateInvoice. It then loads each identifier in turn into one reused
 * Overview and imports the rows of that order's result into the copy. While the loop runs, the
 * shared statusOnItem prefix is placed before every status message the Overview raises, and the
 * message is forwarded through Updated_Status. The two static methods fill in parameters and
 * return the DataSet that their stored procedure produces.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using LanraRel.Records.Customers;
using CalvaTia.Data;
using CalvaTia.Text;
using CalvaTia.Records;

namespace LanraRel.Records.WO.Reports
{
	public class WO_Totals
	{
		#region Core Variables

			/// <summary>
			/// The connection string always ends up carrying the zero-timeout suffix that the
			/// constructor adds.
			/// </summary>
			private string dbString; 
			private string strLocID;
			private string strCompName;

			#region Status Event
				public event GeneralDelegate_String Updated_Status;
				/// <summary>
				/// Holds the progress prefix of the item being processed, such as "(3/10) ". Each
				/// loop sets it per item and clears it when done, and FireUpdated_Status reads it.
				/// </summary>
				private string statusOnItem = "";
			#endregion

		#endregion

		public WO_Totals(string ConnectionString, string LocationID, string CompanyName)
		{
			// The check matches only this exact substring. "Server=x;Database=y" becomes
			// "Server=x;Database=y;Connection Timeout=0;", and a string with a different timeout
			// setting still gets the suffix. In SqlClient a timeout of zero means wait without
			// limit. A null connection string throws here.
			if (ConnectionString.IndexOf(";Connection Timeout=0") == -1) {
				ConnectionString += ";Connection Timeout=0;";
			}
			dbString = ConnectionString;
			strLocID = LocationID;
			strCompName = CompanyName;
		}


		#region Calculate WO Department Totals
			/// <param name="wos">An "Estimate/Invoice Arraylist" of WO's needing Dept. Totals, which is typically the Addendums array with an ArrayList for Cust/WO Fields (At the end of the Addendums Arraylist.)</param>
			public DataTable Calculate_DepartmentTotals(ArrayList wos, bool IncludeWarrantyTotals, bool OnlyWarrantyTotals, bool DoAllWarrantyTotals, string IndividualWarrantyName) {
				int w = 0;
				#region Make a Horizontal Structure for Totals
				EstimateInvoice Estimate = new EstimateInvoice(this.dbString, "", 0);
				// Copy gives this call its own empty table with the same schema. ImportRow then
				// fills only the columns whose names match the per-order rows.
				DataTable dt_Horiz = Estimate.MakeDataTables().Tables["Horiz_DepartmentSubtotals"].Copy();
				#endregion
				// A single Overview serves every item. Each Load replaces the record the previous
				// item loaded.
				Overview work = new Overview(this.dbString, "");
				// Status messages raised by the Overview come back through FireUpdated_Status, so
				// the current item's prefix is added to them.
				work.Updating_CustomerTotals += new GeneralDelegate_String(FireUpdated_Status);
				for (int i = 0; i < wos.Count; i++) {
					w++;
					// w always equals i + 1, so for the third of ten orders the prefix is "(3/10)
					// ".
					statusOnItem = "(" + w.ToString() + "/" + wos.Count + ") ";
					work.Load(wos[i].ToString(), this.strLocID, this.strCompName, false);
					// Identifiers that match no record add no rows, but they still count toward
					// the progress numbers.
					if (work.DidFindRecord) {
						DataTable this_dt = work.WOTotals_DepartmentTotals(IncludeWarrantyTotals, OnlyWarrantyTotals, DoAllWarrantyTotals, IndividualWarrantyName);
						for (int x = 0; x < this_dt.Rows.Count; x++) {
							dt_Horiz.ImportRow(this_dt.Rows[x]);
						}
					}
				}
				// The prefix is cleared first, so the final empty message reaches listeners as an
				// empty status.
				statusOnItem = "";
				this.FireUpdated_Status("");
				return dt_Horiz;
			}
			#endregion

		#region Calculate ALL WO Dept & NonDept + Total

			public DataTable Calculate_AllTotals(ArrayList wos, bool IncludeWarrantyTotals, bool OnlyWarrantyTotals, bool DoAllWarrantyTotals, string IndividualWarrantyName) {
				int w = 0;
				#region Add Columns for Department Column Names
				// Get the PreDefined Vertical Structure for Breakout
				EstimateInvoice Estimate = new EstimateInvoice(this.dbString, "", 0);
				DataTable dt_Vert = Estimate.MakeDataTables().Tables["Vert_Totals"].Copy();
				#endregion


				Overview work = new Overview(this.dbString, "");
				work.Updating_CustomerTotals += new GeneralDelegate_String(FireUpdated_Status);
				for (int i = 0; i < wos.Count; i++) {
					w++;
					statusOnItem = "(" + w.ToString() + "/" + wos.Count + ") ";
					work.Load(wos[i].ToString(), this.strLocID, this.strCompName, false);
					if (work.DidFindRecord) {
						DataTable this_dt = work.WOTotals_CalculateAllTotals(IncludeWarrantyTotals, OnlyWarrantyTotals, DoAllWarrantyTotals, IndividualWarrantyName);
						for (int x = 0; x < this_dt.Rows.Count; x++) {
							// Only CRLF pairs are replaced: "Line one\r\nLine two" becomes "Line
							// one...Line two", while a lone "\n" is left as it is. The Overview's
							// returned table is changed as well.
							this_dt.Rows[x]["disclaimer"] = this_dt.Rows[x]["disclaimer"].ToString().Replace("\r\n", "...");
							dt_Vert.ImportRow(this_dt.Rows[x]);
						}
					}
				}
				statusOnItem = "";
				this.FireUpdated_Status("");
				return dt_Vert;
			}
			#endregion

		#region Calculate Tax Breakdown

			public DataTable Calculate_TaxBreakdown(ArrayList wos, string TaxName, bool IncludeWarrantyTotals, bool OnlyWarrantyTotals, bool DoAllWarrantyTotals, string IndividualWarrantyName) {
				int w = 0;
				#region Add Columns for Department Column Names
				// Get the PreDefined Vertical Structure for Breakout
				EstimateInvoice Estimate = new EstimateInvoice(this.dbString, "", 0);
				DataTable dt_Vert = Estimate.MakeDataTables().Tables["Vert_Totals"].Copy();
				#endregion


				Overview work = new Overview(this.dbString, "");
				work.Updating_CustomerTotals += new GeneralDelegate_String(FireUpdated_Status);
				// The tax columns must exist on dt_Vert before any import, because ImportRow drops
				// values for columns the target lacks.
				work.AddTaxBreakdownColumns(dt_Vert);
				for (int i = 0; i < wos.Count; i++) {
					w++;
					statusOnItem = "(" + w.ToString() + "/" + wos.Count + ") ";
					work.Load(wos[i].ToString(), this.strLocID, this.strCompName, false);
					if (work.DidFindRecord) {
						DataTable this_dt = work.WOTotals_TaxBreakdown(TaxName, IncludeWarrantyTotals, OnlyWarrantyTotals, DoAllWarrantyTotals, IndividualWarrantyName);
						for (int x = 0; x < this_dt.Rows.Count; x++) {
							dt_Vert.ImportRow(this_dt.Rows[x]);
						}
					}
				}
				statusOnItem = "";
				this.FireUpdated_Status("");
				return dt_Vert;
			}
			#endregion




		#region FireUpdated_Status
			private void FireUpdated_Status(string val) {
				try {
					// With no subscribers, Updated_Status is null and invoking it throws. The
					// empty catch turns that case, and any exception a handler throws, into a
					// silent no-op.
					Updated_Status(statusOnItem + val);
				} catch (Exception) {
				}
			}
		#endregion

		#region WO_Totals_DateBreakdown_SupportLists
			public static DataSet WO_Totals_DateBreakdown_SupportLists(string dbString, string LocID) {
				
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);

				cmd.Parameters["@loc_id"].Value = LocID;

				DataSet ds = AccessSP.DataSet_SP(dbString, "WORO_TOTALS_SUPPORTLISTS", cmd);
				cmd.Dispose(); cmd = null;
				return ds;
			}
			#endregion

		#region WO_Totals_DateBreakdown
			public static DataSet WO_Totals_DateBreakdown(string dbString, string LocID, string CompanyName, string Date_From, string Date_To, string AC_Make, string AC_Model, string Category, string Department, bool IncludeDetailedInfo) {
				
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@date_from", SqlDbType.DateTime, 8);
				cmd.Parameters.Add("@date_to", SqlDbType.DateTime, 8);
				cmd.Parameters.Add("@ac_make", SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@ac_model", SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@department", SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@category", SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
				cmd.Parameters.Add("@also_include_detailed_info", SqlDbType.Bit, 1);

				// An empty or unparsable date is sent as DBNull rather than failing.
				if (Date_From == "" || !TextFuncs.IsDate(Date_From)) { 
					cmd.Parameters["@date_from"].Value = System.DBNull.Value;
				} else {
					// The parsed date is sent as a DateTime with any time part dropped. For
					// example "3/5/2020 14:30" is sent as 3/5/2020 at midnight.
					cmd.Parameters["@date_from"].Value = DateTime.Parse(Date_From).Date;
				}
				if (Date_To == "" || !TextFuncs.IsDate(Date_To)) { 
					cmd.Parameters["@date_to"].Value = System.DBNull.Value;
				} else {
					cmd.Parameters["@date_to"].Value = DateTime.Parse(Date_To).Date;
				}
				// These filters are passed as given, so an empty string is sent as an empty value
				// and not as null.
				cmd.Parameters["@ac_make"].Value = AC_Make;
				cmd.Parameters["@ac_model"].Value = AC_Model;
				cmd.Parameters["@department"].Value = Department;
				cmd.Parameters["@category"].Value = Category;
				cmd.Parameters["@also_include_detailed_info"].Value = IncludeDetailedInfo;
				cmd.Parameters["@loc_id"].Value = LocID;
				cmd.Parameters["@company_name"].Value = CompanyName;

				DataSet ds = AccessSP.DataSet_SP(dbString, "WORO_TOTALS_DATEBREAK", cmd);
				cmd.Dispose(); cmd = null;
				return ds;
			}
			#endregion

	}
}
