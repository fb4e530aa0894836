/*
 * Builds an open work-order or repair-order status table: it loads orders from a stored procedure,
 * then for each order calculates invoice totals per bill-to name and per warranty vendor, and
 * folds them into one row per order and currency. GetReport drives the process and reports
 * progress through UpdateProgress. AddOrUpdateToTable merges each invoice result into the running
 * table. FinalizeData then sorts by currency and order and numbers the rows. The currency flag is
 * reset at the start of each GetReport call and set during merging, so HasMultipleCurrencies is
 * only meaningful after GetReport returns.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace LanraRel.Records.WO.Reports
{
    public class OpenStatusReport
    {
        string dbString = "";
        public event dlgUpdateProgress UpdateProgress;

        bool hasMultipleCurrencies = false;

        string onCurrency = "";

        public OpenStatusReport(string ConnectionString)
        {
            dbString = ConnectionString;
        }

        /// <summary>
        /// Holds a value only after GetReport has run; before that it is false.
        /// </summary>
        public bool HasMultipleCurrencies
        {
            get { return hasMultipleCurrencies; }
        }
        #region Main Methods

        public System.Data.DataTable GetReport(string Username, int LocType, string LocID, string Companyname, bool IsRO)
        {
            hasMultipleCurrencies = false;
            // Copying the event to a local means the null check and every call below use the same
            // delegate list.
            dlgUpdateProgress dj = UpdateProgress;

            if (dj != null)
            {
                dj("Retrieving Data", 0, 0);
            }
            DataTable dt = OpenWOStatusReport(dbString, LocID, Companyname, IsRO);

            // An empty result is returned as is, without looking up the default currency or
            // creating the invoice calculator.
            if (dt.Rows.Count > 0)
            {
                string order_type = IsRO ? "R/O" : "W/O";
                string order_num = "";

                string default_currency = LanraRel.Config.Currency_Default.GetDefault(dbString);

                LanraRel.Records.WO.Reports.EstimateInvoice ei = new EstimateInvoice(dbString, Username, LocType);

                if (dj != null)
                {
                    dj("Initializing Processing", 0, 0);
                }

                // Copy then Clear keeps the stored procedure's column schema with no rows, so its
                // result must already contain the total and row_num columns that the merge writes.
                DataTable dtFinal = dt.Copy();
                dtFinal.Rows.Clear();

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    order_num = dt.Rows[i]["work_order"].ToString();

                    if (dj != null)
                    {
                        // For i = 2 of 10 repair orders this reports "(3/10) R/O: " followed by
                        // the order number, with 2 and 10 as position and count.
                        dj("(" + (i + 1).ToString() + "/" + dt.Rows.Count.ToString() + ") " + order_type + ": " + order_num, i, dt.Rows.Count);
                    }
                    
                    //CALCULATE ESTIMATE/INVOICE FOR LIST OF BILL TOS
                    DataTable dt_bills = Estimate.ListBillToNames(dbString, System.Convert.ToInt64(dt.Rows[i]["id"]));
                    // Each bill-to gets its own invoice calculation, and results in the same
                    // currency add into one output row.
                    for (int b = 0; b < dt_bills.Rows.Count; b++)
                    {
                        // Passes the bill-to name with an empty warranty name; only the
                        // Vert_Totals table of the result is used.
                        DataTable dt_invoice = ei.CalculateInvoice(System.Convert.ToInt64(dt.Rows[i]["id"]), dt_bills.Rows[b][0].ToString(), "").Tables["Vert_Totals"];
                        // Reassigned because AddOrUpdateToTable returns a new table built by
                        // ToTable, not the one passed in.
                        dtFinal = AddOrUpdateToTable(dtFinal, dt_invoice, dt.Rows[i], default_currency);
                    }

                    //CALCULATE ESTIMATE/INVOICE FOR LIST OF WARRANTY VENDORS
                    DataTable dt_warrs = Estimate.ListWarrantyNames(dbString, System.Convert.ToInt64(dt.Rows[i]["id"]));
                    for (int w = 0; w < dt_warrs.Rows.Count; w++)
                    {
                        // Passes an empty bill-to name with the warranty vendor name.
                        DataTable dt_invoice = ei.CalculateInvoice(System.Convert.ToInt64(dt.Rows[i]["id"]), "", dt_warrs.Rows[w][0].ToString()).Tables["Vert_Totals"];
                        dtFinal = AddOrUpdateToTable(dtFinal, dt_invoice, dt.Rows[i], default_currency);
                    }
                }

                if (dj != null)
                {
                    dj("Finalizing Data, Please Wait...", 0, 0);
                }
                dtFinal = FinalizeData(dtFinal);

                if (dj != null)
                {
                    dj("", 0, 0);
                }

                return dtFinal;
            }
            else
            {
                if (dj != null)
                {
                    dj("", 0, 0);
                }
                return dt;
            }
        }

        static DataTable OpenWOStatusReport(string ConnectionString,
            string LocID, string CompanyName, bool IsRO)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@loc_id"].Value = LocID;
            cmd.Parameters["@company_name"].Value = CompanyName;
            cmd.Parameters["@is_ro"].Value = IsRO;

            // The command carries only the three parameters; the helper runs the stored procedure
            // against the connection string and returns its table.
            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_RPT_OPENWOSTATUS", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        private DataTable AddOrUpdateToTable(DataTable dtFinal, DataTable dtTotals, DataRow drOrigData, string default_currency)
        {
            // Only the first totals row is read, so an empty totals table throws here.
            string currency_name = dtTotals.Rows[0]["currency_name"].ToString();
            // With no default currency configured the currency is blanked, so the filter matches
            // on id alone and all totals for an order go into one row.
            if (default_currency == "")
            {
                currency_name = "";
            }
            DataView dv = new DataView(dtFinal);

            //create filter variable
            dv.RowFilter = "id = " + System.Convert.ToInt64(drOrigData["id"]).ToString() + (currency_name == "" ? "" : " AND currency_name = '" + currency_name.Replace("'", "''") + "'");

            DataRow drTotals = dtTotals.Rows[0];

            // A blank currency never sets the flag, so it stays false when no default currency
            // exists.
            if (currency_name !="" &&  currency_name != default_currency)
            {
                hasMultipleCurrencies = true;
            }

            // No match means this is the first total seen for this order and currency.
            if (dv.Count == 0) //new row
            {
                DataRowView newRow = dv.AddNew();

                //POPULATE ORIGINAL DATA HERE
                newRow.BeginEdit();

                // Placeholder; FinalizeData replaces it after sorting.
                newRow["row_num"] = 0;
                newRow["id"] = System.Convert.ToInt64(drOrigData["id"]);
                newRow["work_order"] = drOrigData["work_order"].ToString();
                newRow["is_repair_order"] = System.Convert.ToBoolean(drOrigData["is_repair_order"]);
                newRow["date_created"] = drOrigData["date_created"];
                newRow["primary_customer"] = drOrigData["primary_customer"].ToString();
                newRow["nnumber"] = drOrigData["nnumber"].ToString();
                newRow["ac_make"] = drOrigData["ac_make"].ToString();
                newRow["ac_model"] = drOrigData["ac_model"].ToString();
                newRow["ac_year"] = drOrigData["ac_year"].ToString();
                newRow["ac_info"] = drOrigData["ac_info"].ToString();
                newRow["status"] = drOrigData["status"].ToString();
                newRow["last_worked"] = drOrigData["last_worked"];
                newRow["due_date"] = drOrigData["due_date"];
                newRow["status_notes"] = drOrigData["status_notes"].ToString();
                newRow["sales_person"] = drOrigData["sales_person"].ToString();
                newRow["sales_person_initials"] = drOrigData["sales_person_initials"].ToString();
                newRow["lead_tech"] = drOrigData["lead_tech"].ToString();
                newRow["lead_tech_initials"] = drOrigData["lead_tech_initials"].ToString();
                newRow["open_items"] = System.Convert.ToDouble(drOrigData["open_items"]);
                newRow["total_items"] = System.Convert.ToDouble(drOrigData["total_items"]);
                newRow["parts_outstanding"] = System.Convert.ToInt32(drOrigData["parts_outstanding"]);
                newRow["warranty_vendors"] = System.Convert.ToInt32(drOrigData["warranty_vendors"]);
                newRow["bill_tos"] = System.Convert.ToInt32(drOrigData["bill_tos"]);

                //POPULATE TOTALS HERE

                newRow["currency_name"] = currency_name;
                // Totals start at zero so AddTotalsToDataRowView can add the first invoice's
                // amounts the same way it adds later ones.
                newRow["total_amount_due"] = 0;
                newRow["total_deposits"] = 0;
                newRow["total_balance_due"] = 0;

                newRow.EndEdit();
                AddTotalsToDataRowView(newRow, drTotals, true);
            }
            else //existing row - update totals only
            {
                // The filter on id and currency can match at most one row, because a new row is
                // only added when none matches.
                AddTotalsToDataRowView(dv[0], drTotals, false);
            }

            // The filter is cleared first so ToTable copies every row, not only the matched one.
            dv.RowFilter = "";
            return dv.ToTable();
        }

        /// <summary>
        /// Adds the invoice's before-deposit amount, deposit and after-deposit amount to the row's
        /// running totals; for example, 100 already due plus 250 gives 350.
        /// </summary>
        private void AddTotalsToDataRowView(DataRowView v, DataRow r, bool IsNewRow)
        {
            v.BeginEdit();

            v["total_amount_due"] = System.Convert.ToDouble(v["total_amount_due"]) + System.Convert.ToDouble(r["amount_due_before_deposit"]);
            v["total_deposits"] = System.Convert.ToDouble(v["total_deposits"]) + System.Convert.ToDouble(r["deposit"]);
            v["total_balance_due"] = System.Convert.ToDouble(v["total_balance_due"]) + System.Convert.ToDouble(r["amount_due_after_deposit"]);

            v.EndEdit();
        }

        /// <summary>
        /// Numbers rows 1 to n in currency, then work order, order; for example, CAD/W100, CAD/W200
        /// and USD/W050 get 1, 2 and 3.
        /// </summary>
        private DataTable FinalizeData(DataTable dt)
        {
            DataView dv = new DataView(dt);

            //sort by currency and work order
            dv.Sort = "currency_name ASC, work_order ASC";

            for (int i = 0; i < dv.Count; i++)
            {
                dv[i].BeginEdit();
                dv[i]["row_num"] = i + 1;
                dv[i].EndEdit();
            }

            // ToTable on the sorted view writes rows in sort order, so the row_num sequence
            // matches the row order of the returned table.
            return dv.ToTable();
        }
        #endregion
    }
}
