using System;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using CalvaTia;
using CalvaTia.Data;

namespace LanraRel.Records.OTC
{
    /// <summary>
    /// This class is used to retrieve Totals for a batch of OTC Invoices.
    /// </summary>
    public class Totals_MultipleInvoices
    {
        private GeneralDelegate_UpdateProgress UpdateProgress_Event;

        /// <summary>
        /// User Interface for displaying the progress of batch retrieval
        /// </summary>
        public event GeneralDelegate_UpdateProgress UpdateProgress
        {
            // The add and remove accessors are synchronized so concurrent subscribers do not lose
            // each other's handlers. This matters because the delegate combine is a read, modify
            // and write on UpdateProgress_Event.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                UpdateProgress_Event += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                UpdateProgress_Event -= value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Totals_MultipleInvoices()
        {
        }

        /// <summary>
        /// Returns a Table filled with ID's that will then be used to retrieve the totals.
        /// This returned table contains all OTC's created within the date range, and meet all criteria
        /// setup in the OTC_Totals_Parameters Class which is passed in.
        /// </summary>
        /// <param name="ConnectionString">ConnectionString for the Database</param>
        /// <param name="LocationID">The Location in which to run Totals for</param>
        /// <param name="CompanyName">The Company in which to run Totals for</param>
        /// <param name="objI">OTC Input Class that Declares parameters to filter results with</param>
        /// <returns>View Containing the totals</returns>
        public static System.Data.DataView GetTotalsTableWithData(string ConnectionString, string LocationID, string CompanyName, OTCTotals_Parameters objI)
        {
            // The adapter opens and closes its own connection during Fill. The command starts
            // empty and is configured on the following lines.
            System.Data.SqlClient.SqlDataAdapter objA = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);
            objA.SelectCommand.CommandText = "OTC_ListForTotals_SingleLoc";
            objA.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            objA.SelectCommand.Parameters.Add("@loc_id", LocationID);
            objA.SelectCommand.Parameters.Add("@company_name", CompanyName);
            DataTable dtMain = new DataTable("Customers_Totals_OTC");
            // All rows for the location and company are loaded here. Seller and date filtering
            // happen afterwards in memory through the DataView.
            objA.Fill(dtMain);

            DataView dvTots = new DataView(dtMain);

            // With all sellers and no date range, no RowFilter is set and every row the procedure
            // returned is visible.
            if (objI.DoAllSellers == true)
            {
                // The date bounds are concatenated into the filter as text, so DataView parses
                // them in the invariant culture. A StartDate or EndDate whose string form uses
                // another culture's layout can fail to parse or match the wrong rows.
                if (objI.UseDateRange == true) dvTots.RowFilter = "date_processed >= '" + objI.StartDate + "' AND date_processed <= '" + objI.EndDate + "'";
            }
            else
            {
                // Single quotes in the seller name are doubled so the name stays one string
                // literal inside the RowFilter expression. A name such as O'Neil becomes
                // 'O''Neil'.
                dvTots.RowFilter = "sold_by = '" + objI.IndividualSellerName.Replace("'", "''") + "'";
                // The date clause is appended with AND so the seller filter set on the line above
                // still applies.
                if (objI.UseDateRange == true) dvTots.RowFilter += " AND date_processed >= '" + objI.StartDate + "' AND date_processed <= '" + objI.EndDate + "'";
            }
            return dvTots;
        }

        /// <summary>
        /// Returns a table specific to Parts Percentage
        /// </summary>
        public static System.Data.DataTable ReturnPartsPercentageTable()
        {
            DataTable dt = new DataTable("OTC_PartsPercentage");
            dt.Columns.Add("ID", System.Type.GetType("System.Int64"));
            dt.Columns.Add("OTCNumber", System.Type.GetType("System.String"));
            dt.Columns.Add("CustomerID", System.Type.GetType("System.String"));
            dt.Columns.Add("CustomerName", System.Type.GetType("System.String"));
            dt.Columns.Add("DateProcessed", System.Type.GetType("System.DateTime"));
            dt.Columns.Add("SoldBy", System.Type.GetType("System.String"));
            dt.Columns.Add("TotalCost", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalRetail", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalMarkup", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalProfit", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalAmountOfInvoice", System.Type.GetType("System.Double"));
            return dt;
        }

        /// <summary>
        /// Returns a Table containing the Parts Percentange, filterable by Date Range, 
        /// and Seller.  Date Processed is used to filter by Date Range.
        /// </summary>
        /// <param name="ConnectionString">Connection String</param>
        /// <param name="LocationID">LocationID for the Company</param>
        /// <param name="CompanyName">The Company for which to retrieve totals</param>
        /// <param name="o">OTC_TotalsParameters Class containing the parameters to filter the results with</param>
        public static DataTable Totals_PartsPercentage(string ConnectionString, string LocationID, string CompanyName, OTCTotals_Parameters o)
        {
            bool Posted = false;
            string strDisplayColumn = "";

            System.Data.DataView dvMain = new DataView();
            dvMain = Totals_MultipleInvoices.GetTotalsTableWithData(ConnectionString, LocationID, CompanyName, o);
            DataTable dtTotsReport = Totals_MultipleInvoices.ReturnPartsPercentageTable();
            for (int x = 0; x < dvMain.Count; x++)
            {
                // One report row is produced for each row visible through the filtered view.
                // dvMain[x] follows the view order, not the underlying table order.
                DataRow drNew = dtTotsReport.NewRow();
                // The loop walks the source columns and maps only the known names into the report
                // table, so extra source columns are ignored. A report column with no matching
                // source column stays DBNull.
                for (int i = 0; i < dvMain.Table.Columns.Count; i++)
                {
                    strDisplayColumn = dvMain.Table.Columns[i].ColumnName;
                    switch (strDisplayColumn)
                    {
                        default:
                            break;
                        case "otc_id":
                            drNew["ID"] = dvMain[x][strDisplayColumn];
                            break;
                        case "num":
                            drNew["OTCNumber"] = dvMain[x][strDisplayColumn];
                            break;
                        case "cust_id":
                            drNew["CustomerID"] = dvMain[x][strDisplayColumn];
                            break;
                        case "name":
                            drNew["CustomerName"] = dvMain[x][strDisplayColumn];
                            break;
                        case "date_processed":
                            drNew["DateProcessed"] = dvMain[x][strDisplayColumn];
                            break;
                        case "sold_by":
                            drNew["SoldBy"] = dvMain[x][strDisplayColumn];
                            break;
                        case "total_cost":
                            drNew["TotalCost"] = dvMain[x][strDisplayColumn];
                            break;
                        case "total_parts":
                            drNew["TotalRetail"] = dvMain[x][strDisplayColumn];
                            break;
                        case "total_markup":
                            drNew["TotalMarkup"] = dvMain[x][strDisplayColumn];
                            break;
                        case "total_profit":
                            drNew["TotalProfit"] = dvMain[x][strDisplayColumn];
                            break;
                        case "otc_return":
                            // Posted is declared outside the row loop and is only assigned when an
                            // "otc_return" column exists. A row without that column therefore
                            // keeps the value from the previous row.
                            Posted = System.Convert.ToBoolean(dvMain[x][strDisplayColumn]);
                            break;
                        case "total_amount":
                            drNew["TotalAmountOfInvoice"] = dvMain[x][strDisplayColumn];
                            break;
                    }
                }

                // A return row whose cost is still zero or positive has its cost negated, and
                // profit and markup are then recomputed from the new cost. A row already holding a
                // negative cost is left alone, so the sign is flipped only once. Example: retail
                // 100, cost 60 becomes cost -60, profit 160 and markup 1 - (-60 / 100) = 1.6.
                if (Posted == true && System.Convert.ToDouble(drNew["TotalCost"]) >= 0)
                {
                    drNew["TotalCost"] = -1 * System.Convert.ToDouble(drNew["TotalCost"]);
                    drNew["TotalProfit"] = System.Convert.ToDouble(drNew["TotalRetail"]) - System.Convert.ToDouble(drNew["TotalCost"]);
                    // Markup is skipped when retail is zero, which avoids division by zero. In
                    // that case the row keeps the markup value that came from the source row.
                    if (System.Convert.ToDouble(drNew["TotalRetail"]) != 0)
                        drNew["TotalMarkup"] = 1 - (System.Convert.ToDouble(drNew["TotalCost"]) / System.Convert.ToDouble(drNew["TotalRetail"]));
                }

                dtTotsReport.Rows.Add(drNew);
            }
            // AcceptChanges marks the built rows as unchanged, so the returned table carries no
            // pending Added states.
            dtTotsReport.AcceptChanges();
            return dtTotsReport;
        }

        /// <summary>
        /// Returns a Table ('OTC_Vert_Info') containing the detailed breakdown of each invoice within the stated date range.
        /// This table is setup for vertical information display for Excel or Word
        /// </summary>
        /// <param name="ConnectionString">Connection String</param>
        /// <param name="LocationID">LocationID for the Company</param>
        /// <param name="CompanyName">The Company for which to retrieve totals</param>
        /// <param name="o">OTC_TotalsParameters Class containing the parameters to filter the results with</param>
        public static System.Data.DataTable Totals_InvoiceBreakdown(string ConnectionString, string LocationID, string CompanyName, OTCTotals_Parameters o)
        {
            return Totals_InvoiceBreakdown(ConnectionString, LocationID, CompanyName, o, false);
        }

        /// <summary>
        /// Returns a Table ('OTC_Vert_Info') containing the detailed breakdown of each invoice within the stated date range.
        /// This table is setup for vertical information display for Excel or Word.
        /// This version of the Breakdown will allow the ability to remove carriage returns from the returned text,
        /// which is used when displaying only fully posted invoices (eg “Processed”) on the Report, 
        /// but fully breaking out remaining invoices that are "OPEN" or have "PARTS" as the Service Center.
        /// </summary>
        /// <param name="ConnectionString">Connection String</param>
        /// <param name="LocationID">LocationID for the Company</param>
        /// <param name="CompanyName">The Company for which to retrieve totals</param>
        /// <param name="o">OTC_TotalsParameters Class containing the parameters to filter the results with</param>
        /// <param name="RemoveCarriageReturns">Bool to Remove Carriage Returns flag</param>
        public static System.Data.DataTable Totals_InvoiceBreakdown(string ConnectionString, string LocationID, string CompanyName, OTCTotals_Parameters o, bool RemoveCarriageReturns)
        {
            DataTable dtResult = new DataTable();
            dtResult = LanraRel.Records.OTC.Totals_SingleInvoice.ReturnVerticalTotalsTable();

            System.Data.DataView dvMain = new DataView();
            dvMain = GetTotalsTableWithData(ConnectionString, LocationID, CompanyName, o);

            for (int x = 0; x < dvMain.Count; x++)
            {
                DataRow drNew = dtResult.NewRow();
                for (int i = 0; i < dvMain.Table.Columns.Count; i++)
                {
                    // Source column names are copied as they are into the vertical table by the
                    // default branch. Every source column not handled by a case must therefore
                    // exist in ReturnVerticalTotalsTable, or the assignment throws.
                    switch (dvMain.Table.Columns[i].ColumnName)
                    {
                        // "export_date" is dropped explicitly so it never reaches the default
                        // branch.
                        case "export_date":
                            break;
                        case "tax_items":
                            // When RemoveCarriageReturns is false, the tax text columns are
                            // copied as they are, line breaks included.
                            if (RemoveCarriageReturns == true)
                                drNew["tax_items"] = dvMain[x][i].ToString().Replace("\r", "").Replace("\n", "");
                            else
                                drNew["tax_items"] = dvMain[x][i];
                            break;
                        case "tax_breakdown":
                            if (RemoveCarriageReturns == true)
                                drNew["tax_breakdown"] = dvMain[x][i].ToString().Replace("\r", "").Replace("\n", "");
                            else
                                drNew["tax_breakdown"] = dvMain[x][i];
                            break;
                        // Renamed columns: "otc_id" maps to "id" and "po_num" maps to
                        // "customer_po" in the vertical layout.
                        case "otc_id":
                            drNew["id"] = dvMain[x][i];
                            break;
                        case "po_num":
                            drNew["customer_po"] = dvMain[x][i];
                            break;
                        default:
                            drNew[dvMain.Table.Columns[i].ColumnName] = dvMain[x][i];
                            break;
                    }
                }
                dtResult.Rows.Add(drNew);
            }
            dtResult.AcceptChanges();
            return dtResult;
        }

        /// <summary>
        /// This method is specifically used with the OpenOrWaiting For Parts totals calculation.
        /// It retrieves all invoice ID's that are part pulls, or Open Estimates within the specified Location and Company.
        /// ID's are used in order to loop through and retrieve each invoice one at a time.
        /// This method is private, because only a single procedure needs to call this.
        /// </summary>
        /// <param name="ConnectionString">Connection String to use</param>
        /// <param name="LocationID">LocationIDto specify records from</param>
        /// <param name="CompanyName">Company to specify records from</param>
        /// <returns>Table of ID's</returns>
        private static DataTable GetListOfOTCsOpenOrWaiting(string ConnectionString, string LocationID, string CompanyName)
        {
            SqlCommand cmdSearch = new SqlCommand();
            cmdSearch.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmdSearch.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            cmdSearch.Parameters["@loc_id"].Value = LocationID;
            cmdSearch.Parameters["@company_name"].Value = CompanyName;
            // Only the parameters are set on this command. The stored procedure name and the
            // connection are passed to AccessSP.Table_SP.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "OTC_GetOpenOrWaitingInvoicesIDs", cmdSearch);
            cmdSearch.Dispose();
            cmdSearch = null;
            return dt;
        }

        /// <summary>
        /// This is a breakdown of "OpenOrWaiting For Parts" OTC Invoices designed to be displayed on a Report.
        /// It shows the Status, Customer PO number and DateCreated to better differentiate between Open Estimates and Part Pulls in Progress.
        /// Columns are set up to display totals in Vertical mode, designed to be used with Word or Excel Reports.
        /// </summary>
        /// <param name="ConnectionString">Connection String to be used to retrieve data</param>
        /// <param name="LocationID">LocationID that defines which Location data is retrieved from</param>
        /// <param name="CompanyName">Company Name used to defines which Company data is retrieved from</param>
        /// <returns>Result Table</returns>
        public DataTable OpenOrWaitingForParts_Breakdown(string ConnectionString, string LocationID, string CompanyName)
        {
            DataTable dtResult = new DataTable();
            //Result columns
            dtResult.Columns.Add("id", System.Type.GetType("System.Int64"));
            dtResult.Columns.Add("otc_num", System.Type.GetType("System.String"));
            dtResult.Columns.Add("status", System.Type.GetType("System.String"));
            dtResult.Columns.Add("is_return", System.Type.GetType("System.Boolean"));
            dtResult.Columns.Add("customer_name", System.Type.GetType("System.String"));
            dtResult.Columns.Add("customer_id", System.Type.GetType("System.String"));
            dtResult.Columns.Add("customer_po", System.Type.GetType("System.String"));
            dtResult.Columns.Add("date_created", System.Type.GetType("System.DateTime"));
            dtResult.Columns.Add("sold_by", System.Type.GetType("System.String"));
            dtResult.Columns.Add("tax_county", System.Type.GetType("System.String"));
            dtResult.Columns.Add("total_cost", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_parts", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_parts_taxable", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_profit", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_markup", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_aog", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_dropship", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_hazard", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_misc", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_shipin", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_shipout", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_shipping", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_allothercharges", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("num_extra_charges", System.Type.GetType("System.Int32"));
            dtResult.Columns.Add("total_restock", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_tax", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_amount", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_deposit", System.Type.GetType("System.Double"));
            dtResult.Columns.Add("total_balance", System.Type.GetType("System.Double"));
            Totals_SingleInvoice.ReturnVerticalTotalsTable();

            DataRow drOTCNew;
            DataTable dtIDList = GetListOfOTCsOpenOrWaiting(ConnectionString, LocationID, CompanyName);
            for (int i = 0; i < dtIDList.Rows.Count; i++)
            {
                // UpdateProgress_Event is checked before each call because it is null when nothing has subscribed.
                // Progress is reported as the current index, the total count and the invoice
                // number being fetched.
                if (UpdateProgress_Event != null)
                    UpdateProgress_Event(i, dtIDList.Rows.Count, "Retrieving Totals for: " + dtIDList.Rows[i]["num"].ToString());
                DataRow drNew = dtResult.NewRow();

                // The first column of the ID list is taken as the invoice ID. GetOTCTotals is
                // called once per invoice, so run time grows with the number of open or waiting
                // invoices. Only the first row of "OTC_Vert_Info" is used.
                drOTCNew = Totals_SingleInvoice.GetOTCTotals(ConnectionString, Convert.ToInt64(dtIDList.Rows[i][0]), false, false, false, true).Tables["OTC_Vert_Info"].Rows[0];

                drNew["id"] = drOTCNew["id"];
                drNew["otc_num"] = drOTCNew["num"];
                // Status and date created come from the ID list rather than from the invoice
                // totals.
                drNew["status"] = dtIDList.Rows[i]["status"];
                drNew["is_return"] = drOTCNew["otc_return"];
                drNew["customer_name"] = drOTCNew["name"];
                drNew["customer_id"] = drOTCNew["cust_id"];
                // ToString turns a DBNull purchase order into an empty string in the result.
                drNew["customer_po"] = drOTCNew["customer_po"].ToString();
                drNew["date_created"] = dtIDList.Rows[i]["date_created"];
                drNew["sold_by"] = drOTCNew["sold_by"];
                drNew["tax_county"] = drOTCNew["tax_county"];
                drNew["total_cost"] = drOTCNew["total_cost"];
                drNew["total_parts"] = drOTCNew["total_parts"];
                drNew["total_parts_taxable"] = drOTCNew["total_parts_taxable"];
                drNew["total_profit"] = drOTCNew["total_profit"];
                drNew["total_markup"] = drOTCNew["total_markup"];
                drNew["total_aog"] = drOTCNew["total_aog"];
                drNew["total_dropship"] = drOTCNew["total_dropship"];
                drNew["total_hazard"] = drOTCNew["total_hazard"];
                drNew["total_misc"] = drOTCNew["total_misc"];
                drNew["total_shipin"] = drOTCNew["total_shipin"];
                drNew["total_shipout"] = drOTCNew["total_shipout"];
                drNew["total_shipping"] = drOTCNew["total_shipping"];
                drNew["total_allothercharges"] = drOTCNew["total_allothercharges"];
                drNew["num_extra_charges"] = drOTCNew["num_extra_charges"];
                drNew["total_restock"] = drOTCNew["total_restock"];
                drNew["total_tax"] = drOTCNew["total_tax"];
                drNew["total_amount"] = drOTCNew["total_amount"];
                drNew["total_deposit"] = drOTCNew["total_deposit"];
                drNew["total_balance"] = drOTCNew["total_balance"];

                dtResult.Rows.Add(drNew);
            }
            // A final call with -1, -1 and an empty message tells the subscriber that retrieval
            // has finished.
            if (UpdateProgress_Event != null)
                UpdateProgress_Event(-1, -1, "");
            return dtResult;
        }
    }
}
