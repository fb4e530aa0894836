/*
 * Calculates work-order invoice totals for each invoice customer and each warranty name through
 * one reused EstimateInvoice calculator, and either logs them through stored procedures or returns
 * them as DataTables for export. The customer and warranty names come from the two tables that
 * List_VariationsOfInvoice returns. LogWorkOrderTotals writes one main totals record per name, and
 * writes the per-item, item-subtotal and department rows only when ShouldWriteExtraTotalsRecords
 * allows it. It also keeps each calculated DataSet in dsLastTotals. Progress text passes through
 * strForWOTotalsEvent and FireUpdating_CustomerTotals, and the invoice's own status events are
 * relayed with that prefix. Static helpers set, clear and list export dates, and count untaxed
 * items per category.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

using LanraRel.Records;
using LanraRel.Records.WO;

namespace LanraRel.Records.WO
{
	public partial class Overview : EBisGeneral_Record
	{
		#region Totals
        #region Totals: Customer
        /// <summary>
        /// The department breakdowns logged with the totals, one string each for shop labor,
        /// shop parts, OSR labor, OSR parts, shipping in and shipping out. Each holds a
        /// "department: amount" line (amount as "n2") for every department whose amount is not 0.
        /// </summary>
        private string[] Get_DepartmentTotals(DataTable dt)
        {
            // The column order sets the order of the returned array: [0] shop labor, [1] shop
            // parts, [2] OSR labor, [3] OSR parts, [4] ship in, [5] ship out. Callers pass the
            // elements positionally to Actual_LogTables in that same order.
            string[] columns = { "labor_justshop", "parts_justshop", "labor_justosr", "parts_justosr", "shipping_in", "shipping_out" };
            string[] totals = new string[columns.Length];
            for (int c = 0; c < columns.Length; c++)
            {
                // The string for one column starts empty and stays empty when the table has no
                // rows or every department's amount is 0 or null.
                string lines = "";
                foreach (DataRow row in dt.Rows)
                {
                    double amount = row[columns[c]] == DBNull.Value ? 0 : Convert.ToDouble(row[columns[c]]);
                    // Only nonzero amounts are listed, so negative amounts are kept as well. A
                    // department with 0 in one column can still appear in another column's string.
                    if (amount != 0)
                        lines = CalvaTia.Formatting.Formatting.AddLineToString(lines, row["department"].ToString() + ": " + amount.ToString("n2"));
                }
                totals[c] = lines;
            }
            return totals;
        }

        /// <summary>
        /// Writes one CUSTTOTALS004 record per department-subtotal row, tagging each with the work
        /// order id, the invoice or warranty name and the warranty flag the caller passes in. The
        /// caller uses the same table for the logged department breakdown strings.
        /// </summary>
        private void WriteTotals_Departments(long WOID, string Invoice_Customer, bool IsWarranty, DataTable dt)
        {
            RemoveNulls(dt);

            // A single command is built once, with every parameter declared up front with its SQL
            // type and size. Inside the loop only the values are overwritten, so the same
            // parameter set is reused for each row's call.
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);

            myCommand.Parameters.Add("@invoice_customer", SqlDbType.VarChar, 50);
            myCommand.Parameters.Add("@is_warranty", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@primary_customer_name", SqlDbType.VarChar, 50);
            myCommand.Parameters.Add("@department", SqlDbType.VarChar, 50);

            myCommand.Parameters.Add("@number_items", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@wo_date_created", SqlDbType.VarChar, 50);
            myCommand.Parameters.Add("@wo_aging", SqlDbType.Int, 4);

            myCommand.Parameters.Add("@labor", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@labor_justshop", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@labor_justosr", SqlDbType.Float, 8);

            myCommand.Parameters.Add("@parts", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@parts_justshop", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@parts_justosr", SqlDbType.Float, 8);

            myCommand.Parameters.Add("@shipping_in", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@shipping_out", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@shipping_total", SqlDbType.Float, 8);

            myCommand.Parameters.Add("@labor_justshop_cost", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@labor_justosr_cost", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@parts_justosr_cost", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@parts_justshop_cost", SqlDbType.Float, 8);

            myCommand.Parameters.Add("@currency_name", SqlDbType.VarChar, 50);

            myCommand.Parameters.Add("@total_revenue", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@total_cost", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@total_profit", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@pilot", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@tire", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@epa", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@oil", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@shop", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@fuel", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@misc", SqlDbType.Float, 8);

            myCommand.Parameters.Add("@total_hrs_actual", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@total_hrs_billed", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@labor_lostperc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@labor_profitperc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@osr_profitperc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@parts_profitperc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@osrparts_profitperc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@total_profit_perc", SqlDbType.Float, 8);
            myCommand.Parameters.Add("@total", SqlDbType.Float, 8);

            // An empty table writes nothing. WOID, Invoice_Customer and IsWarranty are the same
            // for every row, and only the row-specific columns change.
            for (int tablerows = 0; tablerows < dt.Rows.Count; tablerows++)
            {
                DataRow dr = dt.Rows[tablerows];

                myCommand.Parameters["@wo_id"].Value = WOID;

                myCommand.Parameters["@invoice_customer"].Value = Invoice_Customer;
                myCommand.Parameters["@is_warranty"].Value = IsWarranty;
                myCommand.Parameters["@primary_customer_name"].Value = dr["primary_customer_name"].ToString();
                myCommand.Parameters["@department"].Value = dr["department"].ToString();

                myCommand.Parameters["@number_items"].Value = Convert.ToInt32(dr["number_items"]);
                // The creation date goes across as its ToString text into a VarChar(50) parameter,
                // not as a date type, so its format follows the current culture.
                myCommand.Parameters["@wo_date_created"].Value = dr["wo_date_created"].ToString();
                myCommand.Parameters["@wo_aging"].Value = Convert.ToInt32(dr["wo_aging"]);

                myCommand.Parameters["@labor"].Value = Convert.ToDouble(dr["labor"]);
                myCommand.Parameters["@labor_justshop"].Value = Convert.ToDouble(dr["labor_justshop"]);
                myCommand.Parameters["@labor_justosr"].Value = Convert.ToDouble(dr["labor_justosr"]);

                myCommand.Parameters["@parts"].Value = Convert.ToDouble(dr["parts"]);
                myCommand.Parameters["@parts_justshop"].Value = Convert.ToDouble(dr["parts_justshop"]);
                myCommand.Parameters["@parts_justosr"].Value = Convert.ToDouble(dr["parts_justosr"]);

                myCommand.Parameters["@shipping_in"].Value = Convert.ToDouble(dr["shipping_in"]);
                myCommand.Parameters["@shipping_out"].Value = Convert.ToDouble(dr["shipping_out"]);
                myCommand.Parameters["@shipping_total"].Value = Convert.ToDouble(dr["shipping_total"]);

                myCommand.Parameters["@labor_justshop_cost"].Value = Convert.ToDouble(dr["labor_justshop_cost"]);
                myCommand.Parameters["@labor_justosr_cost"].Value = Convert.ToDouble(dr["labor_justosr_cost"]);
                myCommand.Parameters["@parts_justosr_cost"].Value = Convert.ToDouble(dr["parts_justosr_cost"]);
                myCommand.Parameters["@parts_justshop_cost"].Value = Convert.ToDouble(dr["parts_justshop_cost"]);

                myCommand.Parameters["@currency_name"].Value = dr["currency_name"].ToString();

                myCommand.Parameters["@total_revenue"].Value = Convert.ToDouble(dr["total_revenue"]);
                myCommand.Parameters["@total_cost"].Value = Convert.ToDouble(dr["total_cost"]);
                myCommand.Parameters["@total_profit"].Value = Convert.ToDouble(dr["total_profit"]);
                myCommand.Parameters["@pilot"].Value = Convert.ToDouble(dr["pilot"]);
                myCommand.Parameters["@tire"].Value = Convert.ToDouble(dr["tire"]);
                myCommand.Parameters["@epa"].Value = Convert.ToDouble(dr["epa"]);
                myCommand.Parameters["@oil"].Value = Convert.ToDouble(dr["oil"]);
                myCommand.Parameters["@shop"].Value = Convert.ToDouble(dr["shop"]);
                myCommand.Parameters["@fuel"].Value = Convert.ToDouble(dr["fuel"]);
                myCommand.Parameters["@misc"].Value = Convert.ToDouble(dr["misc"]);

                myCommand.Parameters["@total_hrs_actual"].Value = Convert.ToDouble(dr["total_hrs_actual"]);
                myCommand.Parameters["@total_hrs_billed"].Value = Convert.ToDouble(dr["total_hrs_billed"]);
                myCommand.Parameters["@labor_lostperc"].Value = Convert.ToDouble(dr["labor_lostperc"]);
                myCommand.Parameters["@labor_profitperc"].Value = Convert.ToDouble(dr["labor_profitperc"]);
                myCommand.Parameters["@osr_profitperc"].Value = Convert.ToDouble(dr["osr_profitperc"]);
                myCommand.Parameters["@parts_profitperc"].Value = Convert.ToDouble(dr["parts_profitperc"]);
                myCommand.Parameters["@osrparts_profitperc"].Value = Convert.ToDouble(dr["osrparts_profitperc"]);
                myCommand.Parameters["@total_profit_perc"].Value = Convert.ToDouble(dr["total_profit_perc"]);
                myCommand.Parameters["@total"].Value = Convert.ToDouble(dr["total"]);

                // One stored procedure call per row. There is no try/catch here, so an exception
                // thrown for one row ends the loop, and the remaining rows are not written.
                CalvaTia.Data.AccessSP.NonQuery(dbString, "CUSTTOTALS004", myCommand);
            }

            myCommand.Dispose();
            myCommand = null;
        }
        /// <summary>
        /// Recalculates and logs the totals for every invoice customer, then for every warranty
        /// name. Each logged record's result is tracked, and if any of them fails, an
        /// ApplicationException is thrown once both loops have finished. UseDivisions makes the
        /// invoice use CompanyName_ForReports as its company.
        /// </summary>
        public void LogWorkOrderTotals(bool UseDivisions, string CompanyName_ForReports)
        {
            FireUpdating_CustomerTotals("Initializing Customer Totals");

            // newID serves as a failure flag. It becomes -1 when any Actual_LogTables call returns
            // -1, and it is checked only after both loops.
            long newID = 0;
            int curindex = 0;

            // Tables[0] lists the invoice customer names and Tables[1] the warranty names, each
            // taken from column 0. The first set is passed to CalculateInvoice as the invoice
            // customer, the second as the warranty name.
            DataSet dsTotalVariations = List_VariationsOfInvoice(dbString, PrimaryKey);
            DataRow dr;
            DataSet dsTempSet;
            string[] strComplex = new string[6];

            //should we do the departments?
            bool DoTotalsBreakdownExtra = ShouldWriteExtraTotalsRecords();

            // One calculator instance serves every name. Its Update_PrintingStatus events are
            // routed to inv_Update_PrintingStatus, which prefixes them with strForWOTotalsEvent.
            LanraRel.Records.WO.Reports.EstimateInvoice inv = 
                new LanraRel.Records.WO.Reports.EstimateInvoice(dbString, this.strUserName, 0);
            inv.Update_PrintingStatus += new LanraRel.Records.WO.Reports.UpdatePrintingStatus(inv_Update_PrintingStatus);

            if (UseDivisions)
                inv.ForceCompanyOverride(CompanyName_ForReports);

            int totalslogindex = 0;
            // One slot per customer and warranty name. Customer results fill the first slots and
            // warranty results follow. For example, 2 customers and 1 warranty give slots 0 and 1
            // for customers and slot 2 for the warranty.
            dsLastTotals = new DataSet[dsTotalVariations.Tables[0].Rows.Count + dsTotalVariations.Tables[1].Rows.Count];

            // Runs once, before any WriteTotals_ call in either loop.
            DeleteTotals_ExtraLogs(PrimaryKey);

            //General Totals
            for (curindex = 0; curindex < dsTotalVariations.Tables[0].Rows.Count; curindex++)
            {
                // Kept in the field so that status events raised inside CalculateInvoice can be
                // shown with this prefix by inv_Update_PrintingStatus.
                strForWOTotalsEvent = "Updating Customer Totals for: " + dsTotalVariations.Tables[0].Rows[curindex][0].ToString();
                FireUpdating_CustomerTotals("Updating Customer Totals for: " + dsTotalVariations.Tables[0].Rows[curindex][0].ToString());

                inv.AlsoBreakDownByDepartment = true;
                // An empty warranty argument asks for the customer's general invoice.
                // AlsoBreakDownByDepartment is set so that Horiz_DepartmentSubtotals is filled for
                // the breakdown strings and department rows.
                dsTempSet = inv.CalculateInvoice(PrimaryKey, dsTotalVariations.Tables[0].Rows[curindex][0].ToString(), "");
                dsLastTotals[totalslogindex] = dsTempSet;
                totalslogindex++;

                //The other tables...
                if (DoTotalsBreakdownExtra)
                {
                    this.WriteTotals_Indiv(PrimaryKey, dsTotalVariations.Tables[0].Rows[curindex][0].ToString(),
                        false, dsTempSet.Tables["Horiz_IndivItems"]);
                    this.WriteTotals_ItemSubtotals(PrimaryKey, dsTotalVariations.Tables[0].Rows[curindex][0].ToString(),
                        false, dsTempSet.Tables["Horiz_ItemSubtotals"]);
                    this.WriteTotals_Departments(PrimaryKey, dsTotalVariations.Tables[0].Rows[curindex][0].ToString(),
                        false, dsTempSet.Tables["Horiz_DepartmentSubtotals"]);
                }

                // The first Vert_Totals row is taken as the invoice's totals row. An empty table
                // would throw IndexOutOfRangeException here.
                dr = dsTempSet.Tables["Vert_Totals"].Rows[0];

                // The six strings map by index onto Actual_LogTables' Shop, Parts, OSRLabor,
                // OSRParts, ShipIn and ShipOut arguments.
                strComplex = this.Get_DepartmentTotals(dsTempSet.Tables["Horiz_DepartmentSubtotals"]);

                // A failed log only sets the flag. The loop continues, so the remaining names are
                // still logged before the exception is raised.
                if (this.Actual_LogTables(dr, 
                    strComplex[0], strComplex[1], strComplex[2],
                    strComplex[3], strComplex[4], strComplex[5]) == -1)
                    newID = -1;
            }

            //Warranty Totals
            FireUpdating_CustomerTotals("Initializing Warranty Totals");
            for (curindex = 0; curindex < dsTotalVariations.Tables[1].Rows.Count; curindex++)
            {
                FireUpdating_CustomerTotals("Updating Warranty Totals for: " + dsTotalVariations.Tables[1].Rows[curindex][0].ToString());

                inv.AlsoBreakDownByDepartment = true;
                inv.BreakDownByDepartment_OnlyForSpecInvoice = true;
                // Here the customer argument is empty and the warranty name is passed, the reverse
                // of the general loop.
                dsTempSet = inv.CalculateInvoice(PrimaryKey, "", dsTotalVariations.Tables[1].Rows[curindex][0].ToString());
                dr = dsTempSet.Tables["Vert_Totals"].Rows[0];

                strComplex = this.Get_DepartmentTotals(dsTempSet.Tables["Horiz_DepartmentSubtotals"]);

                //The other tables...
                if (DoTotalsBreakdownExtra)
                {
                    this.WriteTotals_Indiv(PrimaryKey, dsTotalVariations.Tables[1].Rows[curindex][0].ToString(),
                        true, dsTempSet.Tables["Horiz_IndivItems"]);
                    this.WriteTotals_ItemSubtotals(PrimaryKey, dsTotalVariations.Tables[1].Rows[curindex][0].ToString(),
                        true, dsTempSet.Tables["Horiz_ItemSubtotals"]);
                    this.WriteTotals_Departments(PrimaryKey, dsTotalVariations.Tables[1].Rows[curindex][0].ToString(),
                        true, dsTempSet.Tables["Horiz_DepartmentSubtotals"]);
                }

                if (this.Actual_LogTables(dr, 
                    strComplex[0], strComplex[1], strComplex[2],
                    strComplex[3], strComplex[4], strComplex[5]) == -1)
                    newID = -1;

                // In this loop the DataSet is stored after logging. It still goes to the slot
                // after the last customer slot.
                dsLastTotals[totalslogindex] = dsTempSet;
                totalslogindex++;
            }

            //Cleanup
            dsTotalVariations.Dispose();
            // Progress is cleared with an empty message before any exception is thrown, so the
            // status display is reset even when logging failed.
            dsTotalVariations = null;

            FireUpdating_CustomerTotals("");

            if (newID == -1)
            {
                throw new System.ApplicationException(
                    "An error occurred when logging the customer totals.  Please try again.");
            }
        }
        #endregion

		/// <summary>
		/// Used for Work Order Totals, for reporting purposes
		/// </summary>
		private void inv_Update_PrintingStatus(string Description)
		{
			// For example, a prefix "Updating Customer Totals for: ACME" and a description
			// "Calculating" produce "Updating Customer Totals for: ACME - Calculating".
			FireUpdating_CustomerTotals(strForWOTotalsEvent + " - " + Description);
		}
		/// <summary>
		/// An empty string is passed at the end of each run to clear the progress message.
		/// </summary>
		private void FireUpdating_CustomerTotals(string val)
		{
			try
			{
				// Any exception from Updating_CustomerTotals is swallowed, so a progress message can never stop totals
				// from being logged or calculated.
				Updating_CustomerTotals(val);
			}
			catch(Exception)
			{}
		}
		/// <summary>
		/// Adds totals to customer totals and to archived customer totals
		/// </summary>
		private long Actual_LogTables(DataRow drTotals
            ,string DepartmentTotals_Shop
            ,string DepartmentTotals_Parts
            ,string DepartmentTotals_OSRLabor
            ,string DepartmentTotals_OSRParts
            ,string DepartmentTotals_ShipIn
            ,string DepartmentTotals_ShipOut)
		{
            // Values are added with Add(name, value), so each parameter's SQL type is inferred
            // from the .NET type of the value: double values become Float and string values become
            // NVarChar.
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@wo_overview_id", PrimaryKey);

            myCommand.Parameters.Add("@work_order", drTotals["number"].ToString());
            // These two are passed as the raw cell objects, without conversion. A DBNull.Value
            // cell goes to the procedure as SQL NULL instead of throwing.
            myCommand.Parameters.Add("@is_ro", drTotals["is_ro"]);
            myCommand.Parameters.Add("@is_warranty", drTotals["is_warranty"]);
            myCommand.Parameters.Add("@work_order_warranty_num", drTotals["number_warranty"].ToString());

            // This row's customer_name is the invoice customer or the warranty customer, depending
            // on which CalculateInvoice call produced drTotals.
            string InovoiceOrWarranty_Customer = drTotals["customer_name"].ToString();
            myCommand.Parameters.Add("@customer_name", InovoiceOrWarranty_Customer);

            myCommand.Parameters.Add("@reg_number", drTotals["reg_number"].ToString());

            myCommand.Parameters.Add("@currency_name", drTotals["currency_name"].ToString());
            myCommand.Parameters.Add("@labor", Convert.ToDouble(drTotals["labor"]));
            myCommand.Parameters.Add("@labor_justshop", Convert.ToDouble(drTotals["labor_justshop"]));
            myCommand.Parameters.Add("@labor_justosr", Convert.ToDouble(drTotals["labor_justosr"]));
            myCommand.Parameters.Add("@labor_justosr_cost", Convert.ToDouble(drTotals["labor_justosr_cost"]));

            myCommand.Parameters.Add("@parts", Convert.ToDouble(drTotals["parts"]));
            myCommand.Parameters.Add("@parts_justshop", Convert.ToDouble(drTotals["parts_justshop"]));
            myCommand.Parameters.Add("@parts_justshop_cost", Convert.ToDouble(drTotals["parts_justshop_cost"]));
            myCommand.Parameters.Add("@parts_justosr", Convert.ToDouble(drTotals["parts_justosr"]));
            myCommand.Parameters.Add("@parts_justosr_cost", Convert.ToDouble(drTotals["parts_justosr_cost"]));

            myCommand.Parameters.Add("@ship_in", Convert.ToDouble(drTotals["ship_in"]));
            myCommand.Parameters.Add("@ship_out", Convert.ToDouble(drTotals["ship_out"]));
            myCommand.Parameters.Add("@ship_total", Convert.ToDouble(drTotals["ship_total"]));

            myCommand.Parameters.Add("@pilot", Convert.ToDouble(drTotals["pilot"]));
            myCommand.Parameters.Add("@tire", Convert.ToDouble(drTotals["tire"]));
            myCommand.Parameters.Add("@epa", Convert.ToDouble(drTotals["epa"]));
            myCommand.Parameters.Add("@oil_analysis", Convert.ToDouble(drTotals["oil_analysis"]));
            myCommand.Parameters.Add("@supplies", Convert.ToDouble(drTotals["supplies"]));
            myCommand.Parameters.Add("@fuel", Convert.ToDouble(drTotals["fuel"]));
            myCommand.Parameters.Add("@misc", Convert.ToDouble(drTotals["misc"]));

            myCommand.Parameters.Add("@add_charges_total", Convert.ToDouble(drTotals["add_charges_total"]));
            myCommand.Parameters.Add("@deposit", Convert.ToDouble(drTotals["deposit"]));
            myCommand.Parameters.Add("@tax", Convert.ToDouble(drTotals["tax"]));

            myCommand.Parameters.Add("@tax_breakdown", drTotals["taxed_breakdown"].ToString());

            myCommand.Parameters.Add("@total_hours_worked", Convert.ToDouble(drTotals["total_hours_worked"]));

            myCommand.Parameters.Add("@estimate_amount", Convert.ToDouble(drTotals["estimate_amount"]));
            myCommand.Parameters.Add("@amount_due_before_deposit", Convert.ToDouble(drTotals["amount_due_before_deposit"]));
            myCommand.Parameters.Add("@amount_due_after_deposit", Convert.ToDouble(drTotals["amount_due_after_deposit"]));

            // The value is set separately because Add("@conv_rate", 0) would bind to the
            // Add(string, SqlDbType) overload, since a literal 0 converts to any enum. The rate
            // logged here is always 0.
            myCommand.Parameters.Add("@conv_rate", SqlDbType.Float, 8);
            myCommand.Parameters["@conv_rate"].Value = 0;

            // Parameter names and argument order differ: @departs_break takes shop labor,
            // @departs_break_osr takes OSR labor, and @departs_break_parts takes shop parts.
            myCommand.Parameters.Add("@departs_break", DepartmentTotals_Shop);
            myCommand.Parameters.Add("@departs_break_osr", DepartmentTotals_OSRLabor);
            myCommand.Parameters.Add("@departs_break_parts", DepartmentTotals_Parts);
            myCommand.Parameters.Add("@departs_break_parts_osr", DepartmentTotals_OSRParts);
            myCommand.Parameters.Add("@departs_break_shipin", DepartmentTotals_ShipIn);
            myCommand.Parameters.Add("@departs_break_shipout", DepartmentTotals_ShipOut);
			long newID = 0;
			try
			{
                // On success this returns the identity the procedure reports. Any exception is
                // caught and turned into -1, which LogWorkOrderTotals treats as a failure. An
                // identity of 0 is not treated as one.
                newID = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentity(dbString, "Customers_Totals_WORO_AddUpdate", myCommand);
			}
			catch(Exception)
			{
				newID = -1;
			}
			myCommand.Dispose();
			myCommand = null;

			return newID;
		}
		/// <summary>
		/// Does what it says...
		/// </summary>
		private void RemoveAllWorkOrderTotals()
		{
			// Deletes the main totals rows for this work order first, then the extra per-item,
			// subtotal and department logs, with progress messages before and after.
			FireUpdating_CustomerTotals("Removing All Customer Totals");
			
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@wo_overview_id", PrimaryKey);
            CalvaTia.Data.AccessSP.NonQuery(dbString, "Customers_Totals_WORO_Delete", myCommand);
			myCommand.Dispose();
			myCommand = null;

            DeleteTotals_ExtraLogs(PrimaryKey);

			FireUpdating_CustomerTotals("");
		}
		#endregion


		#region Totals: Calcluate
		/// <summary>
		/// Calculates all customer totals, not to be logged, just for exporting.
		/// </summary>
		public DataTable WOTotals_CalculateAllTotals(bool IncludeWarrantyTotals,
			bool OnlyWarrantyTotals, bool DoAllWarrantyTotals, string IndividualWarrantyName)
		{
			// Returns one Vert_Totals row per selected invoice customer and warranty name, without
			// logging anything. OnlyWarrantyTotals skips the customers, and DoAllWarrantyTotals or
			// IndividualWarrantyName chooses which warranty rows are included.
			FireUpdating_CustomerTotals("Initializing Customer Totals for " + Wording_WO_or_RO_Abbrev + ": " + WorkOrderNumber);

			string eventbase = Wording_WO_or_RO_Abbrev + ": " + WorkOrderNumber;
			int curindex = 0;
			DataSet dsTotalVariations = List_VariationsOfInvoice(dbString, PrimaryKey);
			LanraRel.Records.WO.Reports.EstimateInvoice inv = 
				new LanraRel.Records.WO.Reports.EstimateInvoice(dbString, this.strUserName, 0);
			inv.IsExport = true;
			inv.Update_PrintingStatus +=
				new LanraRel.Records.WO.Reports.UpdatePrintingStatus(inv_Update_PrintingStatus);

			// The empty result copies the calculator's Vert_Totals table, so the rows imported
			// later land in a table with matching columns.
			DataTable dtResult = inv.MakeDataTables().Tables["Vert_Totals"].Copy();
			
			//General Totals
			if (!OnlyWarrantyTotals)
			{
				for (curindex = 0; curindex < dsTotalVariations.Tables[0].Rows.Count; curindex ++)
				{
					string strMyInvoice = dsTotalVariations.Tables[0].Rows[curindex][0].ToString();
					strForWOTotalsEvent = eventbase + " - Updating Customer Totals for: " + dsTotalVariations.Tables[0].Rows[curindex][0].ToString();
					FireUpdating_CustomerTotals(strForWOTotalsEvent);
					// ImportRow copies the single totals row into dtResult, and the calculated
					// DataSet itself is not kept.
					dtResult.ImportRow(inv.CalculateInvoice(PrimaryKey, strMyInvoice, "").Tables["Vert_Totals"].Rows[0]);
				}
			}

			//Warranty Totals
			FireUpdating_CustomerTotals("Initializing Warranty Totals");
			// With IncludeWarrantyTotals false and OnlyWarrantyTotals false, no warranty rows are
			// added. With OnlyWarrantyTotals true, warranty rows are added even if
			// IncludeWarrantyTotals is false. The "Initializing Warranty Totals" message is sent
			// either way.
			if (IncludeWarrantyTotals || OnlyWarrantyTotals)
			{
				for (curindex = 0; curindex < dsTotalVariations.Tables[1].Rows.Count; curindex ++)
				{
					// This reduces to DoAllWarrantyTotals OR name == IndividualWarrantyName, an
					// exact, case-sensitive match. For example, with DoAll false and
					// IndividualWarrantyName "Fleet", only the "Fleet" row is calculated, and
					// "fleet" would be skipped.
					if ((!DoAllWarrantyTotals &&
						dsTotalVariations.Tables[1].Rows[curindex][0].ToString() == IndividualWarrantyName)
						|| DoAllWarrantyTotals)
					{
						strForWOTotalsEvent = eventbase + " - Updating Warranty Totals for: " + dsTotalVariations.Tables[1].Rows[curindex][0].ToString();
						FireUpdating_CustomerTotals(strForWOTotalsEvent);
						dtResult.ImportRow(
							inv.CalculateInvoice(PrimaryKey, "",
							dsTotalVariations.Tables[1].Rows[curindex][0].ToString()).Tables["Vert_Totals"].Rows[0]);
					}
				}
			}

			//Cleanup
			dsTotalVariations.Dispose();
			dsTotalVariations = null;

			// The empty message clears progress before the table is returned.
			FireUpdating_CustomerTotals("");
			return dtResult;
		}

		/// <summary>
		/// Does the same as WOTotals_CalculateAllTotals, but only for Department Totals
		/// </summary>
		public DataTable WOTotals_DepartmentTotals(bool IncludeWarrantyTotals,
			bool OnlyWarrantyTotals, bool
			DoAllWarrantyTotals, string IndividualWarrantyName)
		{
			FireUpdating_CustomerTotals("Initializing Customer Totals for " + Wording_WO_or_RO_Abbrev + ": " + WorkOrderNumber);

			string eventbase = Wording_WO_or_RO_Abbrev + ": " + WorkOrderNumber;
			int curindex = 0;
			DataSet dsTotalVariations = List_VariationsOfInvoice(dbString, PrimaryKey);
			LanraRel.Records.WO.Reports.EstimateInvoice inv = 
				new LanraRel.Records.WO.Reports.EstimateInvoice(dbString, this.strUserName, 0);
			inv.Update_PrintingStatus +=
				new LanraRel.Records.WO.Reports.UpdatePrintingStatus(inv_Update_PrintingStatus);
			// Department breakdown has to be switched on before the first CalculateInvoice call,
			// so that each result has Horiz_DepartmentSubtotals rows to import.
			inv.AlsoBreakDownByDepartment = true;
			inv.IsExport = true;

			// The empty result copies the calculator's Horiz_DepartmentSubtotals table, so each
			// department row can be imported with matching columns.
			DataTable dtResult = inv.MakeDataTables().Tables["Horiz_DepartmentSubtotals"].Copy();
			
			//General Totals
			if (!OnlyWarrantyTotals)
			{
				for (curindex = 0; curindex < dsTotalVariations.Tables[0].Rows.Count; curindex ++)
				{
					strForWOTotalsEvent = eventbase + " - Updating Customer Totals for: " + dsTotalVariations.Tables[0].Rows[curindex][0].ToString();
					FireUpdating_CustomerTotals(strForWOTotalsEvent);
					DataSet dsTemp = inv.CalculateInvoice(PrimaryKey,
						dsTotalVariations.Tables[0].Rows[curindex][0].ToString(), "");

					DataTable dt = dsTemp.Tables["Horiz_DepartmentSubtotals"];

					foreach(DataRow curitem in dt.Rows)
					{
						// Each department row is stamped with its invoice's currency from the
						// Vert_Totals row before import, so the combined table records per row
						// which currency each amount uses. The change is made in dsTemp's row,
						// which is discarded afterwards.
						curitem["currency_name"] = dsTemp.Tables["Vert_Totals"].Rows[0]["currency_name"].ToString();
						dtResult.ImportRow(curitem);
					}
				}
			}

			//Warranty Totals
			FireUpdating_CustomerTotals("Initializing Warranty Totals");
			if (IncludeWarrantyTotals || OnlyWarrantyTotals)
			{
				for (curindex = 0; curindex < dsTotalVariations.Tables[1].Rows.Count; curindex ++)
				{
					if ((!DoAllWarrantyTotals &&
						dsTotalVariations.Tables[1].Rows[curindex][0].ToString() == IndividualWarrantyName)
						|| DoAllWarrantyTotals)
					{
						strForWOTotalsEvent = eventbase + " - Updating Warranty Totals for: " + dsTotalVariations.Tables[1].Rows[curindex][0].ToString();
						FireUpdating_CustomerTotals(strForWOTotalsEvent);
						string wName = dsTotalVariations.Tables[1].Rows[curindex][0].ToString();

						// The warranty name goes in the second argument with an empty customer, as
						// in the other warranty loops.
						DataSet dsTemp = inv.CalculateInvoice(PrimaryKey, "", wName);

						DataTable dt = dsTemp.Tables["Horiz_DepartmentSubtotals"];

						foreach(DataRow curitem in dt.Rows)
						{
							curitem["currency_name"] = dsTemp.Tables["Vert_Totals"].Rows[0]["currency_name"].ToString();
							dtResult.ImportRow(curitem);
						}
					}
				}
			}

			//Cleanup
			dsTotalVariations.Dispose();
			dsTotalVariations = null;

			FireUpdating_CustomerTotals("");
			return dtResult;
		}

		internal void AddTaxBreakdownColumns(DataTable dt)
		{
			// These are equivalent to typeof(string) and typeof(double). Adding them to a table
			// that already has these column names throws DuplicateNameException.
			dt.Columns.Add("tax_name", Type.GetType("System.String"));
			dt.Columns.Add("tax_amount", Type.GetType("System.Double"));
		}
		
		/// <summary>
		/// Returns the table that calls the customer totals, but in addition,
		/// breaks down the taxes.  Columns used: tax_amount and tax_name.
		/// DataValue and Tax_Amount will only be valid if tax_name is not null or empty.
		/// </summary>
		public DataTable WOTotals_TaxBreakdown(string TaxName,
			bool IncludeWarrantyTotals,
			bool OnlyWarrantyTotals, bool
			DoAllWarrantyTotals, string IndividualWarrantyName)
		{
			int curindex = 0;
			string strXML = "";
			double myValue = 0;
			bool foundmatch=false;
			// The rows come from WOTotals_CalculateAllTotals with the same warranty selection
			// flags, so this method adds only the tax columns.
			DataTable dt = this.WOTotals_CalculateAllTotals(IncludeWarrantyTotals,
				OnlyWarrantyTotals, DoAllWarrantyTotals, IndividualWarrantyName);

			// Both new columns start as DBNull in every row, and they stay that way for any row
			// whose XML fails to process.
			AddTaxBreakdownColumns(dt);

			for (curindex = 0; curindex < dt.Rows.Count; curindex++)
			{
				// Any exception, such as empty or invalid XML, a missing column or a null TaxName,
				// is swallowed for that row alone. Its tax columns stay DBNull and the loop moves
				// to the next row.
				try
				{
					// Carriage returns and line feeds are stripped before the text is read as XML.
					strXML = dt.Rows[curindex]["taxed_info_xml"].ToString().Replace("\r", "").Replace("\n", "");
					StringReader st = new StringReader(strXML);
					DataSet dsTax = new DataSet();
					// ReadXml infers the tables from the XML. Tables[0] is expected to have "name"
					// and "amount" columns, one row per tax.
					dsTax.ReadXml(st);

					foundmatch = false;
					// There is no break, so if two tax entries match the name, the amount from the
					// last one is kept.
					for (int i = 0; i < dsTax.Tables[0].Rows.Count; i++)
					{
						// The comparison is case-insensitive through ToLower. For example, TaxName
						// "GST" matches an entry "gst" with amount 12.5, setting tax_name "GST"
						// and tax_amount 12.5.
						if (dsTax.Tables[0].Rows[i]["name"].ToString().ToLower() == TaxName.ToLower())
						{
							myValue = Convert.ToDouble(dsTax.Tables[0].Rows[i]["amount"]);
							dt.Rows[curindex]["tax_name"] = TaxName;
							dt.Rows[curindex]["tax_amount"] = myValue;
							foundmatch = true;
						}
					}

					// A readable XML with no matching tax records the requested name with amount
					// 0, which is different from a row left at DBNull by an exception.
					if (!foundmatch)
					{
						dt.Rows[curindex]["tax_name"] = TaxName;
						dt.Rows[curindex]["tax_amount"] = 0;
					}

					dsTax.Dispose();
					dsTax = null;
				}
				catch(Exception)
				{}
			}

			return dt;
		}
		#endregion

        #region Easily exporting work orders
        /// <summary>
        /// Logs that a work order has already been exported
        /// </summary>
        public static void Log_ExportDate(string ConnectionString,
            string WorkOrderNumber, string LocID,
            string CompanyName, bool IsWarranty)
        {
            // Parameters are passed by name, with the work order identified by number, location
            // and company.
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@work_order", WorkOrderNumber);
            myCommand.Parameters.Add("@loc_id", LocID);
            myCommand.Parameters.Add("@company_name", CompanyName);
            // IsWarranty chooses which procedure records the export, the warranty one or the
            // general one. The other export date is left to the other procedure.
            if (IsWarranty)
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_SetWarrantyExportDate", myCommand); }
            else
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_SetGeneralExportDate", myCommand); }
            myCommand.Dispose();
            myCommand = null;
        }
        /// <summary>
        /// Clears only the specified work order number
        /// </summary>
        public static void Clear_ExportDates_Individual(string ConnectionString,
            string WorkOrderNumber, string LocID,
            string CompanyName, bool IsWarranty)
        {
            // The same three values as Log_ExportDate, sent to the clear procedure for the general
            // or warranty export, as IsWarranty chooses.
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@loc_id", LocID);
            myCommand.Parameters.Add("@company_name", CompanyName);
            myCommand.Parameters.Add("@work_order", WorkOrderNumber);
            if (IsWarranty)
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_ClearExport_Warranty", myCommand); }
            else
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_ClearExport_General", myCommand); }
            myCommand.Dispose();
            myCommand = null;
        }
        /// <summary>
        /// Clears the export flag for the work orders
        /// </summary>
        public static void Clear_AllExportDates(string ConnectionString,
            string LocID, string CompanyName, bool IsWarranty)
        {
            // Without a work order number, the clear applies to the location and company given,
            // using the warranty or general procedure as IsWarranty chooses.
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@loc_id", LocID);
            myCommand.Parameters.Add("@company_name", CompanyName);
            if (IsWarranty)
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_ClearAllExport_Warranty", myCommand); }
            else
            { CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_ClearAllExport_General", myCommand); }
            myCommand.Dispose();
            myCommand = null;
        }
        /// <summary>
        /// Lists only the work orders that have been exported.
        /// WOOverview_ID, work_order, is_ro, year_id, wo_date_created, wo_num_warranty,
        /// primary_customer_name, is_warranty, odometer
        /// </summary>
        public static DataTable List_ExportedWOROs(string ConnectionString,
            string LocID, string CompanyName)
        {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@loc_id", LocID);
            myCommand.Parameters.Add("@company_name", CompanyName);
            // The table from the stored procedure is returned as is. Its columns are those listed
            // in the summary above.
            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_ListJustExported", myCommand);
            myCommand.Dispose();
            myCommand = null;
            return dt;
        }

        /// <summary>
        /// Checks for misplaced tax
        /// </summary>
        public static structTaxInfo_IfAccurate TaxInfo_LooksAccurate(string ConnectionString, long WO_Overview_ID)
        {
            // Every category starts as a pair of first item and count, filled from the result sets
            // below.
            structTaxInfo_IfAccurate cur = new structTaxInfo_IfAccurate();
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            myCommand.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            // Eight result sets are read in pairs. Tables 0 and 1 are for shop labor, 2 and 3 for
            // OSR labor, 4 and 5 for shop parts, and 6 and 7 for OSR parts.
            DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "WO_GetWhatIsNotTaxed", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // An empty first table of a pair sets both values to 0, and the count table is not
            // read. When it has rows, the count table is expected to have a row too.
            if (ds.Tables[0].Rows.Count == 0)
            {
                cur.ShopLabor_Untaxed_FirstItem = 0;
                cur.ShopLabor_Untaxed_Count = 0;
            }
            else
            {
                // The (int) cast unboxes the cell, so the column has to come back as SQL int. A
                // bigint or decimal value would throw InvalidCastException.
                cur.ShopLabor_Untaxed_FirstItem = (int)ds.Tables[0].Rows[0][0];
                cur.ShopLabor_Untaxed_Count = (int)ds.Tables[1].Rows[0][0];
            }

            if (ds.Tables[2].Rows.Count == 0)
            {
                cur.OSRLabor_Untaxed_FirstItem = 0;
                cur.OSRLabor_Untaxed_Count = 0;
            }
            else
            {
                cur.OSRLabor_Untaxed_FirstItem = (int)ds.Tables[2].Rows[0][0];
                cur.OSRLabor_Untaxed_Count = (int)ds.Tables[3].Rows[0][0];
            }

            if (ds.Tables[4].Rows.Count == 0)
            {
                cur.ShopParts_Untaxed_FirstItem = 0;
                cur.ShopParts_Untaxed_Count = 0;
            }
            else
            {
                cur.ShopParts_Untaxed_FirstItem = (int)ds.Tables[4].Rows[0][0];
                cur.ShopParts_Untaxed_Count = (int)ds.Tables[5].Rows[0][0];
            }

            if (ds.Tables[6].Rows.Count == 0)
            {
                cur.OSRParts_Untaxed_FirstItem = 0;
                cur.OSRParts_Untaxed_Count = 0;
            }
            else
            {
                cur.OSRParts_Untaxed_FirstItem = (int)ds.Tables[6].Rows[0][0];
                cur.OSRParts_Untaxed_Count = (int)ds.Tables[7].Rows[0][0];
            }

            ds.Dispose();
            ds = null;

            // A result with every field at 0 means that none of the four categories reported an
            // untaxed item.
            return cur;
        }

        #endregion
	} 
}
