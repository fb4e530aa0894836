/*
 * Builds, saves and removes the money totals for one over-the-counter sale. GetOTCTotals does the
 * main work. It loads the sale header, prices every part line, expands kits into component rows
 * and gathers per-line charges. It then builds one summary row with parts, charges, tax, usage
 * tax, restock fee, deposits, balance, wording, accounting codes and addresses, and returns both
 * tables in a DataSet. UpdateOTCTotals reads that summary row, converts it to the sale's currency
 * when needed and saves it through a stored procedure. GetProfitInfo and GetPartsPercentage
 * compute cost, retail and markup from their own queries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using LanraRel.Config.Accounting;

using LanraRel.Records;
using LanraRel.Records.Kits;
using LanraRel.Records.Customers;
using LanraRel.Records.PO;
using LanraRel.Records.Deposits;

using LanraRel.Config;
using CalvaTia.Data;
using CalvaTia.Text;
using CalvaTia.Formatting;

namespace LanraRel.Records.OTC
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state except what they read from
    /// and write to the database.
    /// </summary>
    public class Totals_SingleInvoice
    {
        public Totals_SingleInvoice()
        {
        }



        /// <summary>
        /// Recomputes the totals for one sale from the database and stores them. It reads the
        /// sale's customer, number and currency, runs GetOTCTotals without PO or lot text, and
        /// passes every column of the summary row to the full overload. That overload converts
        /// amounts when needed and writes them with Customers_Totals_OTC_AddUpdate.
        /// </summary>
        public static void UpdateOTCTotals(string ConnectionString, long OTCMainID)
        {
            SqlCommand myc = new SqlCommand();
            myc.Parameters.Add("@id", OTCMainID);

            // The header row supplies the values the summary row doesn't carry (customer id and
            // number as stored, currency id and conversion rate).
            DataTable dt = AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT cust_id, num, currency_lcid, currency_conv_rate FROM OTC_Overview WHERE id = @id", myc).Tables[0];
            string _CustomerID = "";
            string _OTCNumber = "";
            double ConversionRate = 0;
            int CurrencyID = 0;
            // When no header row matches, the customer id and number stay empty and the rate and
            // currency stay 0. A rate of 0 keeps ConvertCurrency false below.
            if (dt.Rows.Count > 0)
            {
                _CustomerID = dt.Rows[0]["cust_id"].ToString();
                _OTCNumber = dt.Rows[0]["num"].ToString();
                ConversionRate = Convert.ToDouble(dt.Rows[0]["currency_conv_rate"]);
                CurrencyID = Convert.ToInt32(dt.Rows[0]["currency_lcid"]);
            }

            // Table 1 of the result is the single-row vertical totals table; GetOTCTotals always
            // adds exactly one row to it, so Rows[0] exists whenever that call returns.
            DataSet dstotals = GetOTCTotals(ConnectionString, OTCMainID, false, false);
            DataTable dt_Vert = dstotals.Tables[1];

            DataRow row = dt_Vert.Rows[0];
            double UseConversionRate = ConversionRate;
            bool ConvertCurrency = false;
            // Conversion only happens when a rate is stored and the sale's currency differs from
            // the location default. For example, rate 1.25 with a currency id different from
            // GetDefault_LCID converts. A sale in the default currency keeps its amounts even if a
            // rate is stored.
            if (ConversionRate != 0 && CurrencyID != LanraRel.Config.Currency_Default.GetDefault_LCID(ConnectionString))
            {
                ConvertCurrency = true;
            }

            // The rate is passed through even when ConvertCurrency is false, so the stored
            // conv_rate records the header rate either way. Markup is passed unchanged because it
            // is a ratio and has no currency.
            UpdateOTCTotals(ConnectionString, OTCMainID, _CustomerID, _OTCNumber,
                row["name"].ToString(),
                row["date_processed"].ToString(),
                Convert.ToDouble(row["total_cost"]),
                Convert.ToDouble(row["total_parts"]),
                Convert.ToDouble(row["total_parts_taxable"]),
                Convert.ToDouble(row["total_profit"]),
                Convert.ToDouble(row["total_markup"]),
                Convert.ToDouble(row["total_aog"]),
                Convert.ToDouble(row["total_dropship"]),
                Convert.ToDouble(row["total_hazard"]),
                Convert.ToDouble(row["total_misc"]),
                Convert.ToDouble(row["total_shipin"]),
                Convert.ToDouble(row["total_shipout"]),
                Convert.ToDouble(row["total_shipping"]),
                Convert.ToDouble(row["total_allothercharges"]),
                row["tax_items"].ToString(),
                row["tax_breakdown"].ToString(),
                Convert.ToDouble(row["total_tax"]),
                Convert.ToDouble(row["total_amount"]),
                Convert.ToDouble(row["total_deposit"]),
                Convert.ToDouble(row["total_balance"]),
                ConvertCurrency,
                UseConversionRate,
                Convert.ToDouble(row["total_restock"]),
                Convert.ToDouble(row["usage_tax"]),
                row["currency_override"].ToString());
        }
        /// <summary>
        /// Convenience overload for callers that already have the figures and want no currency
        /// conversion. It forwards with ConvertCurrency false and a rate of 0, so conv_rate is
        /// saved as 0.
        /// </summary>
        public static void UpdateOTCTotals(string ConnectionString, long OTCMainID, string CustomerID, string OTCNumber, string CustomerName, string DateProcessed, double Cost, double Parts, double PartsTaxable, double Profit, double Markup, double AOG, double DropShip, double Hazard, double Misc, double ShipIn, double ShipOut, double TotalShipping, double TotalAllOtherCharges, string TaxedItems, string TaxBreakdown, double TotalTax, double TotalAmount, double TotalDeposit, double TotalBalance, double RestockFee, double UsageTax, string CurrencyOverride)
        {
            UpdateOTCTotals(ConnectionString, OTCMainID, CustomerID, OTCNumber, CustomerName, DateProcessed, Cost, Parts, PartsTaxable, Profit, Markup, AOG, DropShip, Hazard, Misc, ShipIn, ShipOut, TotalShipping, TotalAllOtherCharges, TaxedItems, TaxBreakdown, TotalTax, TotalAmount, TotalDeposit, TotalBalance, false, 0, RestockFee, UsageTax, CurrencyOverride);
        }
        /// <summary>
        /// Writes one totals record for the sale. The amounts can be scaled by ConversionRate
        /// before they are saved, and every value is passed as a named parameter to the add/update
        /// stored procedure.
        /// </summary>
        public static void UpdateOTCTotals(string ConnectionString, long OTCMainID, string CustomerID, string OTCNumber, string CustomerName, string DateProcessed, double Cost, double Parts, double PartsTaxable, double Profit, double Markup, double AOG, double DropShip, double Hazard, double Misc, double ShipIn, double ShipOut, double TotalShipping, double TotalAllOtherCharges, string TaxedItems, string TaxBreakdown, double TotalTax, double TotalAmount, double TotalDeposit, double TotalBalance, bool ConvertCurrency, double ConversionRate, double RestockFee, double UsageTax, string CurrencyOverride)
        {
            // Normalizes the date text to month/day/year before saving. DateTime.Parse uses the
            // current culture, and if the text doesn't parse it throws, so nothing is written.
            DateProcessed = DateTime.Parse(DateProcessed).ToString("MM/dd/yyyy");

            //725;Figure out Conversion of Currency in the Totals Table for a Single Invoice if Needed
            if (ConvertCurrency)
            {
                // Each converted amount is rounded to cents on its own. Example: a cost of 10.00
                // at rate 1.25 becomes 12.50, and parts of 33.33 become 41.6625, rounded to 41.66.
                Cost = Math.Round(Cost * ConversionRate, 2);
                Parts = Math.Round(Parts * ConversionRate, 2);
                PartsTaxable = Math.Round(PartsTaxable * ConversionRate, 2);
                Profit = Math.Round(Profit * ConversionRate, 2);
                AOG = Math.Round(AOG * ConversionRate, 2);
                DropShip = Math.Round(DropShip * ConversionRate, 2);
                Hazard = Math.Round(Hazard * ConversionRate, 2);
                Misc = Math.Round(Misc * ConversionRate, 2);
                ShipIn = Math.Round(ShipIn * ConversionRate, 2);
                ShipOut = Math.Round(ShipOut * ConversionRate, 2);
                // The two subtotals are rebuilt from the already rounded parts rather than
                // converted directly, so they always equal the sum of the stored components.
                // ShipIn 12.50 plus ShipOut 5.00 gives 17.50 even if converting the original
                // subtotal would round differently.
                TotalShipping = ShipIn + ShipOut;
                TotalAllOtherCharges = AOG + DropShip + Hazard + Misc;
                TotalTax = Math.Round(TotalTax * ConversionRate, 2);
                TotalAmount = Math.Round(TotalAmount * ConversionRate, 2);
                TotalDeposit = Math.Round(TotalDeposit * ConversionRate, 2);
                TotalBalance = Math.Round(TotalBalance * ConversionRate, 2);
                RestockFee = Math.Round(RestockFee * ConversionRate, 2);
                UsageTax = Math.Round(UsageTax * ConversionRate, 2);
            }

            // Parameter names mirror the summary-row column names, which lets the first overload
            // pass row fields straight through. conv_rate carries the rate as given, whether or
            // not conversion ran.
            SqlCommand myc = new SqlCommand();
            myc.Parameters.Add("@otc_id", OTCMainID);
            myc.Parameters.Add("@cust_id", CustomerID);
            myc.Parameters.Add("@num", OTCNumber);
            myc.Parameters.Add("@name", CustomerName);
            myc.Parameters.Add("@date_processed", DateProcessed);
            myc.Parameters.Add("@total_cost", Cost);
            myc.Parameters.Add("@total_parts", Parts);
            myc.Parameters.Add("@total_parts_taxable", PartsTaxable);
            myc.Parameters.Add("@total_profit", Profit);
            myc.Parameters.Add("@total_markup", Markup);
            myc.Parameters.Add("@total_aog", AOG);
            myc.Parameters.Add("@total_dropship", DropShip);
            myc.Parameters.Add("@total_hazard", Hazard);
            myc.Parameters.Add("@total_misc", Misc);
            myc.Parameters.Add("@total_shipin", ShipIn);
            myc.Parameters.Add("@total_shipout", ShipOut);
            myc.Parameters.Add("@total_shipping", TotalShipping);
            myc.Parameters.Add("@total_allothercharges", TotalAllOtherCharges);
            myc.Parameters.Add("@tax_items", TaxedItems);
            myc.Parameters.Add("@tax_breakdown", TaxBreakdown);
            myc.Parameters.Add("@total_tax", TotalTax);
            myc.Parameters.Add("@total_amount", TotalAmount);
            myc.Parameters.Add("@total_deposit", TotalDeposit);
            myc.Parameters.Add("@total_balance", TotalBalance);
            myc.Parameters.Add("@conv_rate", ConversionRate);
            myc.Parameters.Add("@restock_fee", RestockFee);
            myc.Parameters.Add("@usage_tax", UsageTax);
            myc.Parameters.Add("@currency_override", CurrencyOverride);

            // The stored procedure is responsible for inserting or updating the row keyed by
            // @otc_id, so calling this repeatedly for one sale replaces its totals rather than
            // adding more.
            AccessSP.NonQuery(ConnectionString, "Customers_Totals_OTC_AddUpdate", myc);
        }

        /// <summary>
        /// Removes the saved totals row for one sale through its own stored procedure. Nothing is
        /// recomputed, and the sale itself is untouched.
        /// </summary>
        public static void DeleteOTCTotals(string ConnectionString, long OTCMainID)
        {
            SqlCommand myc = new SqlCommand();
            myc.Parameters.Add("@otc_id", OTCMainID);
            AccessSP.NonQuery(ConnectionString, "Customers_Totals_OTC_Delete", myc);
        }

        // Returns the profit info for the entire invoice on a single Over the Counter Sale
        // doesn't include Cores or Other Charges
        public static OTCProfitInfo GetProfitInfo(string ConnectionString, long OTCMainID, bool EstimateProfitIfNeeded)
        {
            // All totals start at zero and IsEstimate starts false. If the sale has no part rows,
            // this zeroed object is returned as is.
            OTCProfitInfo myProf;
            myProf = new OTCProfitInfo();
            myProf.TotalCost = 0;
            myProf.TotalMarkup = 0;
            myProf.TotalProfit = 0;
            myProf.TotalRetail = 0;
            myProf.IsEstimate = false;

            bool OTC_DiscountParts_Use = false;
            bool OTC_DiscountParts_IsOverCost = false;
            double OTC_DiscountParts_Value = 0;
            bool OTC_DoNotUseMarkupFormula = false;

            double QtyToUse = 0;
            double CostToUse = 0;
            double PriceToUse = 0;

            // The stored procedure returns two result sets. Table 0 holds the sale's discount
            // settings and table 1 holds its part lines. The adapter opens and closes the
            // connection itself during Fill.
            SqlDataAdapter myda = new SqlDataAdapter("", ConnectionString);
            myda.SelectCommand.CommandType = CommandType.StoredProcedure;
            myda.SelectCommand.CommandText = "OTC_GetAllInfoForProfitInfo";
            myda.SelectCommand.Parameters.Add("@id", OTCMainID);
            DataSet ds = new DataSet();
            myda.Fill(ds);
            //0 = OTC_DiscountParts_Use
            //1 = OTC_DiscountParts_Value
            //2 = OTC_DiscountParts_IsOverCost
            //3 = OTC_DoNotUseMarkupFormula
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Settings are read by column position in the order listed above. Without a
                // settings row, no invoice discount applies and the markup formula stays in use.
                OTC_DiscountParts_Use = Convert.ToBoolean(ds.Tables[0].Rows[0][0]);
                OTC_DiscountParts_Value = Convert.ToDouble(ds.Tables[0].Rows[0][1]);
                OTC_DiscountParts_IsOverCost = Convert.ToBoolean(ds.Tables[0].Rows[0][2]);
                OTC_DoNotUseMarkupFormula = Convert.ToBoolean(ds.Tables[0].Rows[0][3]);
            }

            //Bring in Parts and figure out CostPer
            if (ds.Tables[1].Rows.Count > 0)
            {
                //now loop though all rows
                for (int RowNum = 0; RowNum < ds.Tables[1].Rows.Count; RowNum++)
                {
                    //set qty
                    QtyToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["qty_ship"]);
                    // When estimating, the quantity falls back to qty_need whenever it exceeds
                    // qty_ship. For example, shipped 2 and needed 5 uses 5. Any such substitution
                    // marks the whole result as an estimate.
                    if (EstimateProfitIfNeeded && QtyToUse == 0 && Convert.ToDouble(ds.Tables[1].Rows[RowNum]["qty_need"]) > 0)
                    {
                        QtyToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["qty_need"]);
                        myProf.IsEstimate = true;
                    }
                    else if (EstimateProfitIfNeeded && QtyToUse < Convert.ToDouble(ds.Tables[1].Rows[RowNum]["qty_need"]))
                    {
                        QtyToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["qty_need"]);
                        myProf.IsEstimate = true;
                    }

                    //now figure out cost
                    CostToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["cost_ea"]);
                    // A zero line cost is replaced by mp_cost when estimating and mp_cost is
                    // positive. The cost is rounded to cents before pricing so the over-cost
                    // formulas start from the same value that is later extended.
                    if (EstimateProfitIfNeeded && CostToUse == 0 && Convert.ToDouble(ds.Tables[1].Rows[RowNum]["mp_cost"]) > 0)
                    {
                        CostToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["mp_cost"]);
                        myProf.IsEstimate = true;
                    }
                    CostToUse = Math.Round(CostToUse, 2);

                    //now figure out price
                    PriceToUse = Convert.ToDouble(ds.Tables[1].Rows[RowNum]["price_ea"]);

                    // Over-cost pricing ignores the line's price_ea and discounts entirely. The
                    // price is rebuilt from cost alone, and this branch is taken whenever the flag
                    // is set, without checking OTC_DiscountParts_Use.
                    if (OTC_DiscountParts_IsOverCost)
                    {
                        if (OTC_DoNotUseMarkupFormula)
                        {
                            // Markup over cost: cost 75 with a value of 0.25 gives 75 + 18.75 =
                            // 93.75.
                            PriceToUse = Math.Round(CostToUse + (CostToUse * OTC_DiscountParts_Value), 2);
                        }
                        else
                        {
                            if (OTC_DiscountParts_Value != 1)
                            {
                                // Margin formula: cost 75 with a value of 0.25 gives 75 / 0.75 =
                                // 100, so the 0.25 is the share of the price that is profit. A
                                // value of exactly 1 would divide by zero, so that case prices at
                                // cost instead.
                                PriceToUse = Math.Round(CostToUse / (1 - OTC_DiscountParts_Value), 2);
                            }
                            else
                            {
                                PriceToUse = CostToUse;
                            }
                        }
                    }
                    else
                    {
                        // The line's own discount and the sale-wide discount stack, each rounded
                        // to cents. Example: price 100 with a line discount of 0.10 gives 90, and
                        // a sale discount of 0.05 on top gives 85.50.
                        if (Convert.ToBoolean(ds.Tables[1].Rows[RowNum]["use_discount"]))
                        {
                            PriceToUse = Math.Round(PriceToUse - (Convert.ToDouble(ds.Tables[1].Rows[RowNum]["discount_percent"]) * PriceToUse), 2);
                        }

                        if (OTC_DiscountParts_Use)
                        {
                            PriceToUse = Math.Round(PriceToUse - (PriceToUse * OTC_DiscountParts_Value), 2);
                        }
                    }

                    PriceToUse = Math.Round(PriceToUse, 2);


                    // Cost and price are per-unit until here. From now on they hold line totals,
                    // which are added into the running sums.
                    CostToUse = CostToUse * QtyToUse;
                    PriceToUse = PriceToUse * QtyToUse;

                    myProf.TotalCost = myProf.TotalCost + CostToUse;
                    myProf.TotalRetail = myProf.TotalRetail + PriceToUse;
                }
                // Average margin for the whole sale, rounded to four places. For example, total
                // cost 60 and total retail 100 give 0.4. When retail is zero it stays 0, which
                // avoids dividing by zero.
                if (myProf.TotalRetail != 0)
                {
                    //Calc Average Markup = 1 - Totalcost / Total Retail
                    myProf.TotalMarkup = Math.Round(1.0 - (myProf.TotalCost / myProf.TotalRetail), 4);
                }
                // Profit is taken from the summed line totals without further rounding.
                myProf.TotalProfit = myProf.TotalRetail - myProf.TotalCost;
            }

            return myProf;
        }

        /// <summary>
        /// Builds a per-line and whole-sale view of parts cost, discounted retail and markup,
        /// including kit lines. It returns a DataSet holding the enriched part table named
        /// Horiz_Info and a one-row Vert_Info table of totals. The sale header supplies the
        /// discount settings and the markup style.
        /// </summary>
        public static DataSet GetPartsPercentage(string ConnectionString, long OTC_Main_ID)
        {
            double Parts_HorizCost = 0;
            double Parts_HorizWithDiscount = 0;
            double Parts_HorizMarkup = 0;
            double Parts_TotalCost = 0;
            double Parts_TotalRetail = 0;

            OTC_Overview myOv = new OTC_Overview(ConnectionString, "");
            myOv.LoadFromID(OTC_Main_ID);

            SqlCommand myc = new SqlCommand();
            myc.Parameters.Add("@fid", OTC_Main_ID);
            // The table is copied so that columns can be added and values written without touching
            // the table returned by AccessSP. The four added columns receive the computed per-line
            // values.
            DataTable myTab = AccessSP.Table_SP(ConnectionString, "OTC_Printout_GetAllParts_WithPKits", myc).Copy();
            myTab.TableName = "Horiz_Info";
            myTab.Columns.Add("price_ea_alldiscounts", Type.GetType("System.Double"));
            myTab.Columns.Add("cost_total", Type.GetType("System.Double"));
            myTab.Columns.Add("retail_total", Type.GetType("System.Double"));
            myTab.Columns.Add("markup", Type.GetType("System.Double"));

            //get part and kit info
            for (int o = 0; o < myTab.Rows.Count; o++)
            {
                DataRow r = myTab.Rows[o];

                // A kit's own line (one that is not inside another kit) takes its cost from
                // Parts_Kit.GetCostForKit. Every other line uses its stored cost_ea.
                if (Convert.ToBoolean(r["kit_is"]) && !Convert.ToBoolean(r["PartOfKit"]))
                {
                    Parts_HorizCost = Parts_Kit.GetCostForKit(ConnectionString, Convert.ToInt64(r["id"]));
                }
                else
                {
                    Parts_HorizCost = Convert.ToDouble(r["cost_ea"]);
                }

                double Part_Qty = Convert.ToDouble(r["qty_ship"]);

                //for Markup first figure out the actual discount
                Parts_HorizWithDiscount = Convert.ToDouble(r["price_ea"]);

                // Same pricing rules as GetProfitInfo: over-cost rebuilds the price from cost, and
                // otherwise the line discount and the sale discount stack. The settings here come
                // from the loaded header rather than a query.
                if (myOv.Discount_Parts_IsOverCost)
                {
                    if (myOv.DoNotUseMarkupFormula)
                    {
                        Parts_HorizWithDiscount = Math.Round(Parts_HorizCost + (myOv.Discount_Parts * Parts_HorizCost), 2);
                    }
                    else
                    {
                        if (myOv.Discount_Parts != 1)
                        {
                            Parts_HorizWithDiscount = Math.Round(Parts_HorizCost / (1 - myOv.Discount_Parts), 2); //1='100%' bc percentage = .##
                        }
                        else
                        {
                            Parts_HorizWithDiscount = Parts_HorizCost;
                        }
                    }
                }
                else
                {
                    if (Convert.ToBoolean(r["use_discount"]))
                    {
                        Parts_HorizWithDiscount = Math.Round(Parts_HorizWithDiscount - (Convert.ToDouble(r["discount_percent"]) * Parts_HorizWithDiscount), 2);
                    }
                    if (myOv.Discount_Parts_Use)
                    {
                        Parts_HorizWithDiscount = Math.Round(Parts_HorizWithDiscount - (Parts_HorizWithDiscount * myOv.Discount_Parts), 2);
                    }
                }

                // Only non-kit lines and kit components have their cost multiplied by the shipped
                // quantity. A top-level kit line keeps the value returned by GetCostForKit as its
                // cost_total.
                if (!Convert.ToBoolean(r["kit_is"]) || Convert.ToBoolean(r["PartOfKit"]))
                {
                    Parts_HorizCost = Parts_HorizCost * Part_Qty;
                }

                //now figure out with all discounts
                Parts_HorizWithDiscount = Math.Round(Parts_HorizWithDiscount, 2);
                myTab.Rows[o]["price_ea_alldiscounts"] = Parts_HorizWithDiscount;

                myTab.Rows[o]["cost_total"] = Parts_HorizCost;
                Parts_HorizWithDiscount = Parts_HorizWithDiscount * Part_Qty;
                myTab.Rows[o]["retail_total"] = Parts_HorizWithDiscount;

                //figure out how much markup there is
                if (Parts_HorizWithDiscount == 0 || Parts_HorizCost == 0)
                {
                    Parts_HorizMarkup = 0;
                }
                else
                {
                    // The markup style follows the header. For cost 80 and retail 100, the
                    // markup-over-cost form gives 100/80 - 1 = 0.25 and the margin form gives 1 -
                    // 80/100 = 0.2. A zero on either side yields 0 instead of dividing.
                    if (myOv.DoNotUseMarkupFormula)
                        Parts_HorizMarkup = Math.Round((Parts_HorizWithDiscount / Parts_HorizCost) - 1, 4);
                    else
                        Parts_HorizMarkup = Math.Round(1 - (Parts_HorizCost / Parts_HorizWithDiscount), 4);
                }
                myTab.Rows[o]["markup"] = Parts_HorizMarkup;

                // Rows that belong to a kit are left out of the sale totals, so only top-level
                // lines (kits counted by their own line) add to total cost and retail.
                if (!Convert.ToBoolean(r["PartOfKit"]))
                {
                    Parts_TotalCost = Parts_TotalCost + Parts_HorizCost;
                    Parts_TotalRetail = Parts_TotalRetail + Parts_HorizWithDiscount;
                }
            }
            myTab.AcceptChanges();



            //Vertical
            DataTable Parts_Vert = new DataTable("Vert_Info");
            Parts_Vert.Columns.Add("total_cost", Type.GetType("System.Double"));
            Parts_Vert.Columns.Add("total_retail", Type.GetType("System.Double"));
            Parts_Vert.Columns.Add("total_profit", Type.GetType("System.Double"));
            Parts_Vert.Columns.Add("average_markup", Type.GetType("System.Double"));
            Parts_Vert.Columns.Add("currency_lcid", Type.GetType("System.Int32"));
            DataRow PartsRow = Parts_Vert.NewRow();

            //now everything is figured, add any properties to Vertical Parts Info
            Parts_TotalCost = Math.Round(Parts_TotalCost, 2);
            Parts_TotalRetail = Math.Round(Parts_TotalRetail, 2);
            PartsRow["total_cost"] = Parts_TotalCost;
            PartsRow["total_retail"] = Parts_TotalRetail;
            double TotalProfit = Parts_TotalRetail - Parts_TotalCost;
            PartsRow["total_profit"] = Math.Round(TotalProfit, 2);

            double MarkupValue_Final = 0;
            // The sale-wide markup uses the same style choice as the per-line markup, applied to
            // the rounded totals, and is 0 when either total is zero.
            if (Parts_TotalRetail != 0 && Parts_TotalCost != 0)
            {
                if (myOv.DoNotUseMarkupFormula)
                    MarkupValue_Final = Math.Round((Parts_TotalRetail / Parts_TotalCost) - 1, 4);
                else
                    MarkupValue_Final = Math.Round(1 - (Parts_TotalCost / Parts_TotalRetail), 4);
            }

            PartsRow["average_markup"] = MarkupValue_Final;
            // No currency is resolved here; the column is always filled with 0.
            PartsRow["currency_lcid"] = 0;

            Parts_Vert.Rows.Add(PartsRow);
            Parts_Vert.AcceptChanges();

            //setup dataset
            DataSet OTC_Parts_Dataset = new DataSet();
            // Tables[0] is the per-line Horiz_Info and Tables[1] is the totals Vert_Info, matching
            // the order that GetOTCTotals callers rely on for its own result.
            OTC_Parts_Dataset.Tables.Add(myTab);
            OTC_Parts_Dataset.Tables.Add(Parts_Vert);

            //cleanup
            myOv.DisposeEverything();
            myOv = null;

            myc.Dispose();
            myc = null;

            return OTC_Parts_Dataset;
        }

        /// <summary>
        /// Shorthand that turns off the integration and open-or-waiting-report behaviour.
        /// </summary>
        public static DataSet GetOTCTotals(string ConnectionString, long OTCMainID, bool ShowPOs, bool ShowLotNumbers)
        {
            return GetOTCTotals(ConnectionString, OTCMainID, ShowPOs, ShowLotNumbers, false, false);
        }
        /// <summary>
        /// Shorthand that leaves the open-or-waiting-report behaviour off.
        /// </summary>
        public static DataSet GetOTCTotals(string ConnectionString, long OTCMainID, bool ShowPOs, bool ShowLotNumbers, bool IsForIntegration)
        {
            return GetOTCTotals(ConnectionString, OTCMainID, ShowPOs, ShowLotNumbers, IsForIntegration, false);
        }

        /// <summary>
        /// Produces the printable and storable totals for one sale. Table 0 is the part table:
        /// every line is priced and annotated, and kit components are inserted beneath their kit.
        /// Table 1 is a single summary row that adds the header's shipping, tax, usage tax, restock
        /// fee, deposits, wording, accounting codes and addresses. ShowPOs and ShowLotNumbers only
        /// add text. IsForIntegration forces kit expansion without indentation.
        /// ForOpenOrWaitingReport prices unshipped quantities.
        /// </summary>
        public static DataSet GetOTCTotals(string ConnectionString, long OTCMainID, bool ShowPOs, bool ShowLotNumbers, bool IsForIntegration, bool ForOpenOrWaitingReport)
        {
            int i = 0;
            //variables for part
            bool Part_HorizTaxable = false;
            bool Part_HorizUseDisc = false;
            double Part_HorizCost = 0;
            double Part_HorizPrice = 0;
            double Part_HorizWithDiscount = 0;
            double Part_HorizDiscountPercent = 0;
            double Part_TotalRetail = 0;
            double Part_Qty_Need = 0;
            double Part_Qty_Ship = 0;
            string Part_NoWithPO = "";
            string Part_Dept = "";
            string Part_NoExtended = "";
            string Part_DescripExtended = "";
            int Part_Charges_Num = 0;
            double Vert_Total_Cost = 0;
            double Vert_Total_Parts = 0;
            double Vert_Total_Parts_Taxable = 0;
            double Vert_Charges_ShipIn = 0;
            double Vert_Charges_ShipOut = 0;
            double Vert_Charges_AOG = 0;
            double Vert_Charges_DropShip = 0;
            double Vert_Charges_Hazard = 0;
            double Vert_Charges_Misc = 0;
            double Vert_Charges_AllOther = 0;
            double MarkupValue = 0;
            double FinalTotalAmount = 0;
            bool ExpandPartsKits = false;

            //variables for Usage Tax            
            double Vert_Usage_Tax = 0;
            string Vert_Usage_Tax_BreakdownLine = "";
            string Vert_Usage_Tax_BreakdownLine_Rename = "";

            DataTable mySubKitList = null;


            OTC_Overview myOv = new OTC_Overview(ConnectionString, "");
            myOv.LoadFromID(OTCMainID);

            // The location option decides whether kit components are listed. Integration output
            // always expands them.
            ExpandPartsKits = LanraRel.Config.Options.OTC_Invoice_ExpandPartsKit(ConnectionString, myOv.LocationID);
            if (IsForIntegration)
            {
                ExpandPartsKits = true;
            }

            //HORIZONTAL
            SqlDataAdapter myAdapter = new SqlDataAdapter("", ConnectionString);
            myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            myAdapter.SelectCommand.CommandText = "OTC_Printout_GetAllParts";
            myAdapter.SelectCommand.Parameters.Add("@fid", OTCMainID);
            DataTable myTab = new DataTable("Horiz_Info");
            myAdapter.Fill(myTab);
            // The working table is a copy, so new columns can be added and rows inserted while the
            // filled table is disposed at the end.
            DataTable MyTab = new DataTable();
            MyTab = myTab.Copy();

            MyTab.Columns.Add("is_pk_pn_with_subkit", Type.GetType("System.String"));
            MyTab.Columns.Add("hide_on_invoice", Type.GetType("System.Boolean"));

            MyTab.Columns.Add("part_number_extended", Type.GetType("System.String"));
            MyTab.Columns.Add("descrip_extended", Type.GetType("System.String"));
            MyTab.Columns.Add("your_price", Type.GetType("System.Double"));
            MyTab.Columns.Add("total_retail", Type.GetType("System.Double"));
            MyTab.Columns.Add("markup", Type.GetType("System.Double"));
            MyTab.Columns.Add("department", Type.GetType("System.String"));

            //HORIZONTAL LOOPING
            //Go through and Calculate Inivdual Parts here
            //HORIZOTNAL INFO IS BEGINING HERE, first part
            for (i = 0; i <= MyTab.Rows.Count - 1; i++)
            {
                // Defaults for the two flag columns on the rows read from the database. Component
                // rows inserted later set these columns themselves.
                MyTab.Rows[i]["is_pk_pn_with_subkit"] = "";
                MyTab.Rows[i]["hide_on_invoice"] = false;
            }

            // The loop condition re-reads Rows.Count on every pass. Kit components inserted right
            // after the current row are therefore visited in turn and go through the same per-row
            // steps.
            for (i = 0; i < MyTab.Rows.Count; i++)
            {
                DataRow dr = MyTab.Rows[i];

                Part_NoWithPO = dr["part_number"].ToString();
                Part_HorizPrice = Convert.ToDouble(dr["price_ea"]);
                Part_HorizDiscountPercent = Convert.ToDouble(dr["discount_percent"]);
                Part_NoExtended = dr["part_number"].ToString();
                Part_DescripExtended = dr["descrip"].ToString();
                Part_Qty_Need = Convert.ToDouble(dr["qty_need"]);

                // For the open-or-waiting report, an unshipped shortfall is treated as if the
                // needed quantity had shipped. Shipped 1 of 4 uses 4, so cost and totals reflect
                // the whole order.
                if (Convert.ToDouble(dr["qty_ship"]) < Convert.ToDouble(dr["qty_need"]) && ForOpenOrWaitingReport != false)
                {
                    Part_Qty_Ship = Convert.ToDouble(dr["qty_need"]);
                }
                else
                {
                    Part_Qty_Ship = Convert.ToDouble(dr["qty_ship"]);
                }                
                
                Part_HorizCost = Convert.ToDouble(dr["cost_ea"]);
                Part_HorizTaxable = Convert.ToBoolean(dr["taxable"]);
                Part_HorizUseDisc = Convert.ToBoolean(dr["use_discount"]);

                // The line's own discount is applied to the price here. Sale-level discounts are
                // layered on later by CalculateTotalDiscount.
                if (Part_HorizUseDisc)
                {
                    Part_HorizPrice = Part_HorizPrice - (Part_HorizPrice * Part_HorizDiscountPercent);
                }

                //Figure out department
                Part_Dept = LanraRel.Records.PO.PO_Overview.Get_Department(ConnectionString, dr["inspect_po"].ToString(), myOv.LocationID, myOv.CompanyName);

                //Figure out ForOpenOrWaitingReport
                if (ForOpenOrWaitingReport && Convert.ToDouble(dr["qty_need"]) > Convert.ToDouble(dr["qty_ship"]))
                {                    
                    // Lines still awaiting quantity on the report take their cost from
                    // GetCostOfPartFromPOOrMParts instead of the stored cost_ea.
                    Part_HorizCost = Parts.GetCostOfPartFromPOOrMParts(ConnectionString, OTCMainID, Part_NoExtended);
                }

                // A kit line's cost starts at zero. It only gets a value from its components in
                // the kit branch below, which runs for invoices that are not returns, so kits on
                // other documents carry no cost.
                if (Convert.ToBoolean(dr["kit_is"]))
                {
                    Part_HorizCost = 0;
                }

                //line the below line up with the one below for consistency wiht the number of spaces
                if (Part_Qty_Need > Part_Qty_Ship && myOv.IsInvoice)
                {
                    // An invoice line with less shipped than needed gets a back-order marker on a
                    // second line of its part number text.
                    Part_NoExtended = Part_NoExtended + "\r\n  (On BackOrder)";
                }                

                // Detail text and per-line charges are only used when something shipped, the sale
                // is a return, or it is not an invoice. Charges on an invoice line with nothing
                // shipped are therefore left out of the vertical totals as well as the
                // description.
                if (Part_Qty_Ship > 0 || myOv.IsReturn || !myOv.IsInvoice)
                {
                    if (dr["serial"].ToString() != "")
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Serial: " + dr["serial"].ToString();
                    }

                    if (dr["condition"].ToString() != "")
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Condition: " + dr["condition"].ToString();
                    }

                    if (Convert.ToDouble(dr["ship_in"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Ship In Charge: " + string.Format("{0:N}", Convert.ToDouble(dr["ship_in"]));
                        // Each non-zero charge is both shown under the description, formatted with
                        // "N", and added to its running total, so the summary charges are the sum
                        // of the lines that passed the condition above.
                        Vert_Charges_ShipIn = Vert_Charges_ShipIn + Convert.ToDouble(dr["ship_in"]);
                    }
                    if (Convert.ToDouble(dr["ship_out"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Ship Out Charge: " + string.Format("{0:N}", Convert.ToDouble(dr["ship_out"]));
                        Vert_Charges_ShipOut = Vert_Charges_ShipOut + Convert.ToDouble(dr["ship_out"]);
                    }
                    if (Convert.ToDouble(dr["aog"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    AOG Charge: " + string.Format("{0:N}", Convert.ToDouble(dr["aog"]));
                        Vert_Charges_AOG = Vert_Charges_AOG + Convert.ToDouble(dr["aog"]);
                    }
                    if (Convert.ToDouble(dr["dropship"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Drop Ship Charge: " + string.Format("{0:N}", Convert.ToDouble(dr["dropship"]));
                        Vert_Charges_DropShip = Vert_Charges_DropShip + Convert.ToDouble(dr["dropship"]);
                    }
                    if (Convert.ToDouble(dr["hazard"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Hazardous Charge: " + string.Format("{0:N}", Convert.ToDouble(dr["hazard"]));
                        Vert_Charges_Hazard = Vert_Charges_Hazard + Convert.ToDouble(dr["hazard"]);
                    }
                    if (Convert.ToDouble(dr["misc"]) != 0)
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Misc. Charges: " + string.Format("{0:N}", Convert.ToDouble(dr["misc"]));
                        Vert_Charges_Misc = Vert_Charges_Misc + Convert.ToDouble(dr["misc"]);
                    }

                    // PO and lot numbers are added only when the caller asks for them and the line
                    // has a value.
                    if (ShowPOs && dr["inspect_po"].ToString() != "")
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    P/O #: " + dr["inspect_po"].ToString();
                    }

                    if (ShowLotNumbers && dr["inspect_lot"].ToString() != "")
                    {
                        Part_DescripExtended = Part_DescripExtended + "\r\n    Lot #: " + dr["inspect_lot"].ToString();
                    }
                }
                
                //Pull Out PARTS KIT SUB Parts Here
                //Inserting new rows to MyTab
                //Basically bring down the parts
                if (Convert.ToBoolean(dr["kit_is"]) && myOv.IsInvoice && !myOv.IsReturn)
                {
                    // Kit expansion runs only for invoices that are not returns. KitPartsCost
                    // collects the cost of every component, and that sum later replaces the kit
                    // line's cost.
                    double KitPartsCost = 0;

                    DataTable LI = Parts_Kit.ListInKit_AllFields(ConnectionString, Convert.ToInt64(dr["id"]));
                    bool HasSubKits = Parts_Kit.DoesOTCPartHaveSubKits(ConnectionString, Convert.ToInt64(dr["id"]));
                    int RowsAddedToKit_Additor = 0;
                    // The hide setting is looked up by the kit's part number and copied onto every
                    // row inserted for this kit, both components and sub-kit headers.
                    bool DoNotExpandOnOTCInvoice = LanraRel.Records.Kits.PartsKits.DoNotExpandOnOTCInvoice(ConnectionString, Part_NoWithPO);
                    

                    if (HasSubKits)
                    {
                        //Need to Get SubKit Information List
                        if (mySubKitList != null)
                        {
                            mySubKitList.Dispose();
                            mySubKitList = null;
                        }
                        // The sub-kit list is copied because its qty_processed column is changed
                        // while components are matched. It is rebuilt for each kit that has
                        // sub-kits and cleared for kits that don't, so counts never carry over
                        // between kits.
                        mySubKitList = Parts_Kit.ListMainPartsInKitAndSubKitNames(ConnectionString, Convert.ToInt64(dr["id"])).Copy();
                    }
                    else
                    {
                        mySubKitList = null;
                    }
                    
                    // Builds one candidate row per component. Whether it is inserted depends on
                    // the expansion setting and sub-kit matching below, but its cost is counted
                    // into KitPartsCost either way.
                    for (int o = 0; o < LI.Rows.Count; o++)
                    {
                        DataRow newrow = MyTab.NewRow();
                        DataRow inrow = LI.Rows[o];

                        //put in here the proper data assingments
                        newrow["id"] = 0;
                        newrow["fid"] = myOv.PrimaryKey;
                        if (!IsForIntegration)
                        {
                            // Components are indented with four spaces on printouts. Integration
                            // output keeps the plain part number.
                            newrow["part_number"] = "    " + inrow["part_number"].ToString();
                        }
                        else
                        {
                            newrow["part_number"] = inrow["part_number"].ToString();
                        }
                        newrow["part_number_extended"] = newrow["part_number"].ToString();
                        newrow["descrip"] = inrow["descrip"].ToString();

                        if (ShowPOs && inrow["inspect_po"].ToString() != "")
                        {
                            newrow["descrip_extended"] = newrow["descrip"].ToString() + "\r\n    P/O #: " + inrow["inspect_po"].ToString();
                        }
                        else
                        {
                            newrow["descrip_extended"] = newrow["descrip"].ToString();
                        }

                        newrow["serial"] = inrow["serial"].ToString();
                        newrow["condition"] = inrow["condition"].ToString();
                        newrow["qty_need"] = inrow["qty_need"];
                        // A component's shipped quantity comes from the kit's qty_used. For the
                        // open-or-waiting report, qty_need and the looked-up cost replace it in
                        // the cost sum when more is needed than was used.
                        newrow["qty_ship"] = inrow["qty_used"];

                        
                        newrow["cost_ea"] = inrow["cost_ea"];

                        double QtyUsed = Convert.ToDouble(inrow["qty_used"]);
                        double ActualCost = Convert.ToDouble(inrow["cost_ea"]);
                        if (ForOpenOrWaitingReport && Convert.ToDouble(inrow["qty_need"]) > Convert.ToDouble(inrow["qty_used"]))
                        {
                            QtyUsed = Convert.ToDouble(inrow["qty_need"]);
                            ActualCost = Parts.GetCostOfPartFromPOOrMParts(ConnectionString, OTCMainID, inrow["part_number"].ToString());
                        }


                        KitPartsCost = KitPartsCost + (ActualCost * QtyUsed);

                        // Components carry no price, discount, tax or charges, so when the outer
                        // loop reaches them they add nothing to retail or charge totals.
                        newrow["price_ea"] = 0;
                        newrow["discount_percent"] = 0;
                        newrow["use_discount"] = 0;
                        newrow["total_part"] = 0;
                        newrow["taxable"] = false;
                        newrow["aog"] = 0;
                        newrow["dropship"] = 0;
                        newrow["dropship_use"] = false;
                        newrow["hazard"] = 0;
                        newrow["misc"] = 0;
                        newrow["ship_in"] = 0;
                        newrow["ship_out"] = 0;
                        newrow["inspect_date"] = inrow["inspect_date"];
                        newrow["inspect_vendor"] = inrow["inspect_vendor"].ToString();
                        newrow["inspect_po"] = inrow["inspect_po"].ToString();
                        newrow["inspect_lot"] = inrow["lot"].ToString();
                        newrow["inspect_invoice"] = inrow["inspect_invoice"].ToString();
                        newrow["inspect_approved"] = inrow["inspect_approved"].ToString();
                        newrow["inspect_initials"] = inrow["inspect_initials"].ToString();
                        newrow["inspect_shelf_life"] = inrow["shelf_life"];
                        newrow["part_location"] = inrow["location"].ToString();
                        newrow["show_net"] = false;
                        newrow["backordered_part_id"] = 0;
                        newrow["unit_measure"] = inrow["unitmeasure"].ToString();
                        newrow["original_retail"] = inrow["original_retail"];
                        newrow["original_cost"] = inrow["original_cost"];
                        newrow["kit_is"] = false;
                        newrow["your_price"] = System.DBNull.Value;
                        newrow["total_retail"] = System.DBNull.Value;
                        newrow["markup"] = System.DBNull.Value;
                        newrow["department"] = LanraRel.Records.PO.PO_Overview.Get_Department(ConnectionString, inrow["inspect_po"].ToString(), myOv.LocationID, myOv.CompanyName);
                        newrow["hide_on_invoice"] = DoNotExpandOnOTCInvoice;

                        //add in the new row after figuring out if it is supposed to be a subkit or not
                        if (ExpandPartsKits && !HasSubKits)
                        {
                            newrow["is_pk_pn_with_subkit"] = "";
                            // Inserting at the kit index plus the number of rows already added
                            // keeps components in list order right under their kit. For a kit at
                            // index 3, the components land at 4, 5, 6 and so on.
                            MyTab.Rows.InsertAt(newrow, i + RowsAddedToKit_Additor + 1);
                            RowsAddedToKit_Additor++;
                        }
                        else
                        {
                            //if a subkit is defined, we need to hide and show where appropriate the parts
                            //first find out if the name is a subkit info
                            if (mySubKitList != null)
                            {
                                // Stops the scan at the first sub-kit entry that takes this
                                // component. A component that matches no entry, or only partly
                                // fills one, is not inserted.
                                bool FoundInSubKitInfo = false;

                                for (int fsk = 0; fsk < mySubKitList.Rows.Count && FoundInSubKitInfo == false; fsk++)
                                {
                                    double RemainQty = 0;
                                    double PartUsedQty = 0;

                                    // A component matches a non-kit entry with the same part
                                    // number whose qty_processed is still below qty. Each entry
                                    // therefore absorbs components until its quantity is used up.
                                    if (Convert.ToBoolean(mySubKitList.Rows[fsk]["is_kit"]) == false && inrow["part_number"].ToString() == mySubKitList.Rows[fsk]["part_number"].ToString() && Convert.ToDouble(mySubKitList.Rows[fsk]["qty_processed"]) < Convert.ToDouble(mySubKitList.Rows[fsk]["qty"]))
                                    {
                                        //figure out remaining qty
                                        RemainQty = Convert.ToDouble(mySubKitList.Rows[fsk]["qty"]) - Convert.ToDouble(mySubKitList.Rows[fsk]["qty_processed"]);
                                        // Serialized entries take one component at a time.
                                        // Otherwise, if this component covers the remainder, the
                                        // row is inserted with the entry's full quantity and the
                                        // entry is closed. Example: an entry of qty 4 and a
                                        // component using 3 sets processed to 3 without inserting.
                                        // A second component using 2 then covers the remaining 1,
                                        // so a row with qty 4 is inserted and processed becomes 4.
                                        PartUsedQty = Convert.ToDouble(inrow["qty_used"]);

                                        if (Convert.ToBoolean(mySubKitList.Rows[fsk]["is_sn"]))
                                        {
                                            if (RemainQty > 0)
                                            {
                                                //increment qty by 1
                                                mySubKitList.Rows[fsk]["qty_processed"] = Convert.ToDouble(mySubKitList.Rows[fsk]["qty_processed"]) + 1;
                                                
                                                //add to list
                                                newrow["is_pk_pn_with_subkit"] = "hide";
                                                MyTab.Rows.InsertAt(newrow, i + RowsAddedToKit_Additor + 1);
                                                RowsAddedToKit_Additor++;
                                                FoundInSubKitInfo = true;
                                            }
                                        }
                                        else if (PartUsedQty >= RemainQty)//the part used is greater than or the same as the qty remaining in the kit
                                        {
                                            //update qty in newrow
                                            newrow["qty_ship"] = mySubKitList.Rows[fsk]["qty"];
                                            newrow["qty_need"] = mySubKitList.Rows[fsk]["qty"];
                                            //update number used in MySubKit list
                                            mySubKitList.Rows[fsk]["qty_processed"] = Convert.ToDouble(mySubKitList.Rows[fsk]["qty"]);

                                            //add to list
                                            newrow["is_pk_pn_with_subkit"] = "hide";
                                            MyTab.Rows.InsertAt(newrow, i + RowsAddedToKit_Additor + 1);
                                            RowsAddedToKit_Additor++;
                                            FoundInSubKitInfo = true;
                                        }
                                        else
                                        {
                                            //update number used in MySubKit list
                                            mySubKitList.Rows[fsk]["qty_processed"] = Convert.ToDouble(mySubKitList.Rows[fsk]["qty_processed"]) + PartUsedQty;

                                            //update qty in newrow
                                            newrow["qty_ship"] = Convert.ToDouble(mySubKitList.Rows[fsk]["qty_processed"]);
                                        }
                                    }
                                }
                            }
                        }
                  }
                    // With expansion on and sub-kits present, one header row per sub-kit entry is
                    // added after the components. Each header has kit_is true, zero cost and
                    // price, and "(Kit)" as its unit. Because kit_is is true, the outer loop later
                    // sends these rows through the kit branch too.
                    if (ExpandPartsKits)
                    {
                        if (HasSubKits)
                        {
                            //Data is stored in mySubKitList because a subkits exist
                            for (int ni = 0; ni < mySubKitList.Rows.Count; ni++)
                            {
                                if (Convert.ToBoolean(mySubKitList.Rows[ni]["is_kit"]))
                                {
                                    DataRow newrow = MyTab.NewRow();

                                    //put in here the proper data assingments
                                    newrow["id"] = 0;
                                    newrow["fid"] = myOv.PrimaryKey;
                                    newrow["part_number"] = "    " + mySubKitList.Rows[ni]["part_number"].ToString();
                                    newrow["part_number_extended"] = mySubKitList.Rows[ni]["part_number"].ToString();
                                    newrow["descrip"] = LanraRel.Records.Kits.PartsKits.Description_Simple(ConnectionString,mySubKitList.Rows[ni]["part_number"].ToString());
                                    newrow["descrip_extended"] = newrow["descrip"].ToString();
                                    newrow["serial"] = "";
                                    newrow["condition"] = "";
                                    newrow["qty_need"] = mySubKitList.Rows[ni]["qty"];
                                    newrow["qty_ship"] = mySubKitList.Rows[ni]["qty"];
                                    newrow["cost_ea"] = 0;

                                    newrow["price_ea"] = 0;
                                    newrow["discount_percent"] = 0;
                                    newrow["use_discount"] = 0;
                                    newrow["total_part"] = 0;
                                    newrow["taxable"] = false;
                                    newrow["aog"] = 0;
                                    newrow["dropship"] = 0;
                                    newrow["dropship_use"] = false;
                                    newrow["hazard"] = 0;
                                    newrow["misc"] = 0;
                                    newrow["ship_in"] = 0;
                                    newrow["ship_out"] = 0;
                                    newrow["inspect_date"] = System.DBNull.Value;
                                    newrow["inspect_vendor"] = "";
                                    newrow["inspect_po"] = "";
                                    newrow["inspect_lot"] = "";
                                    newrow["inspect_invoice"] = "";
                                    newrow["inspect_approved"] = "";
                                    newrow["inspect_initials"] = "";
                                    newrow["inspect_shelf_life"] = System.DBNull.Value;
                                    newrow["part_location"] = "";
                                    newrow["show_net"] = false;
                                    newrow["backordered_part_id"] = 0;
                                    newrow["unit_measure"] = "(Kit)";
                                    newrow["original_retail"] = 0;
                                    newrow["original_cost"] = 0;
                                    newrow["kit_is"] = true;
                                    newrow["your_price"] = System.DBNull.Value;
                                    newrow["total_retail"] = System.DBNull.Value;
                                    newrow["markup"] = System.DBNull.Value;
                                    newrow["department"] = "";

                                    // Rows placed by sub-kit handling, both matched components and
                                    // sub-kit headers, are tagged "hide" in is_pk_pn_with_subkit.
                                    // Rows from plain expansion get an empty tag.
                                    newrow["is_pk_pn_with_subkit"] = "hide";

                                    newrow["hide_on_invoice"] = DoNotExpandOnOTCInvoice;

                                    MyTab.Rows.InsertAt(newrow, i + RowsAddedToKit_Additor + 1);
                                    RowsAddedToKit_Additor++;
                                }
                            }
                        }
                    }

                    // The kit line's cost becomes its components' total taken per kit, so the
                    // multiply by the kit's shipped quantity below gives back that total.
                    Part_HorizCost = KitPartsCost;
                    // When nothing shipped, dividing by zero is avoided and the full component
                    // cost stays as the per-unit cost. Multiplying by a shipped quantity of 0
                    // later still gives a line cost of 0.
                    if (Part_Qty_Ship != 0)
                    {
                        Part_HorizCost = KitPartsCost / Part_Qty_Ship;
                    }

                    //end of find subparts or items portion-------------------------
                }

                // The sale-level discount is applied to the already line-discounted price, or the
                // price is replaced with a cost-based one, before rounding to cents for the "your
                // price" column.
                Part_HorizWithDiscount = CalculateTotalDiscount(myOv, Part_HorizPrice, Part_HorizCost);



                //"your price" part cost------------------
                Part_HorizWithDiscount = Math.Round(Part_HorizWithDiscount, 2);

                //line total
                if (!myOv.IsInvoice)
                {
                    // Documents that are not invoices total on the quantity needed; invoices total
                    // on what shipped. Cost below is always extended by the shipped quantity.
                    Part_TotalRetail = Part_HorizWithDiscount * Part_Qty_Need;
                }
                else
                {
                    Part_TotalRetail = Part_HorizWithDiscount * Part_Qty_Ship;
                }
                //Handle Return here too
                if (myOv.IsReturn)
                {
                    // Returns turn each line's retail negative, while cost stays positive until
                    // the summary step.
                    Part_TotalRetail = -Part_TotalRetail;
                }



                //get markup----------------------------------
                MarkupValue = 0;
                // Per-line margin from unit cost and unit price. Cost 30 and price 50 give 0.4. A
                // zero line total leaves 0, which also avoids dividing by a zero price.
                if (Part_TotalRetail != 0)
                {                    
                    MarkupValue = Math.Round(1 - (Part_HorizCost / Part_HorizWithDiscount), 4);
                }


                //Final Part Cost Modification
                Part_HorizCost = Part_HorizCost * Part_Qty_Ship;

                // Taxable retail is summed separately; it is the base passed to the sales tax
                // calculation.
                Vert_Total_Cost = Vert_Total_Cost + Part_HorizCost;
                Vert_Total_Parts = Vert_Total_Parts + Part_TotalRetail;
                if (Part_HorizTaxable)
                {
                    Vert_Total_Parts_Taxable = Vert_Total_Parts_Taxable + Part_TotalRetail;
                }



                dr["part_number_extended"] = Part_NoExtended;
                dr["descrip_extended"] = Part_DescripExtended;
                dr["your_price"] = Part_HorizWithDiscount;
                dr["total_retail"] = Part_TotalRetail;
                dr["markup"] = MarkupValue;
                dr["department"] = Part_Dept;
            }

            MyTab.AcceptChanges();

            // The summary table starts empty with a fixed set of columns and receives exactly one
            // row.
            DataTable Vert_Info = ReturnVerticalTotalsTable();

            //Need to apply shipping parts here since I use them to calculate tax right now
            Vert_Charges_ShipIn = Vert_Charges_ShipIn + myOv.ShipIn_Cost;
            // The header's own shipping costs are added on top of the per-line ship charges before
            // tax, because FigureOutTax receives these totals.
            Vert_Charges_ShipOut = Vert_Charges_ShipOut + myOv.ShipOut_Cost;

            //Add up the final total
            Vert_Charges_AllOther = Vert_Charges_AOG + Vert_Charges_DropShip + Vert_Charges_Hazard + Vert_Charges_Misc;


            //Figure out Vertical Markup for the whole invoice
            MarkupValue = 0;
            // Invoice-wide margin from the summed cost and retail, rounded to four places, and 0
            // when retail is zero.
            if (Vert_Total_Parts != 0)
            {
                //this is the correct way for markup
                MarkupValue = Math.Round(1 - (Vert_Total_Cost / Vert_Total_Parts), 4);
            }


            //Start insert into DataTable
            DataRow Vert_row = Vert_Info.NewRow();
            Vert_row["id"] = myOv.PrimaryKey;
            Vert_row["num"] = myOv.OTCNumber;
            Vert_row["cust_id"] = myOv.CustomerID;
            // The customer name is looked up separately. It is also used later to load the
            // customer record for addresses.
            Vert_row["name"] = LanraRel.Records.Customers.Customer.GetCustomerName_FromOTCId(ConnectionString, myOv.CustomerID);
            Vert_row["date_processed"] = myOv.DateProcessed;
            //insert date in USA format
            try
            {
                // date_processed_usa is only filled when the stored date converts. Any failure
                // leaves the column null instead of stopping the build.
                if (myOv.DateProcessed != "")
                {
                    Vert_row["date_processed_usa"] = TextFuncs.Format_ShortDate_USAFormat(Convert.ToDateTime(myOv.GetActualDataTable().Rows[0]["date_proc"].ToString()).ToString("yyyy-MM-dd"));
                }
            }
            catch (Exception) { }
            Vert_row["otc_return"] = myOv.IsReturn;
            Vert_row["export_date"] = myOv.ExportDate;
            Vert_row["sold_by"] = myOv.SoldBy;
            Vert_row["otc_type"] = myOv.OTC_Type;
            Vert_row["loc_id"] = myOv.LocationID;
            Vert_row["company_name"] = myOv.CompanyName;
            Vert_row["accounting_type"] = myOv.OTC_Type;
            // A tax county is recorded only when the location uses individual tax rates.
            if (LanraRel.Config.Tax.UsingIndividualTaxRates(ConnectionString, myOv.LocationID))
            {
                Vert_row["tax_county"] = LanraRel.Records.Customers.OverTheCounter.GetCountyForCustomer(ConnectionString, myOv.CustomerID);
            }
            else
            {
                Vert_row["tax_county"] = "";
            }

            //make sure amount is returned and saved as a negative amount
            if (myOv.IsReturn && Vert_Total_Cost >= 0)
            {
                // On a return, retail is already negative but cost is not, which inflates the
                // markup. Example: cost 60 and parts -100 give 1 - (60 / -100) = 1.6. Negating
                // cost gives 1 - (-60 / -100) = 0.4, unrounded here.
                Vert_Total_Cost = -1 * Vert_Total_Cost;

                if (Vert_Total_Parts != 0)
                    MarkupValue = 1 - (Vert_Total_Cost / Vert_Total_Parts);
            }

            Options myOpts = new Options(ConnectionString, myOv.LocationID);
            myOpts.LoadInfo();
            //make sure negative if returned
            if (myOv.IsReturn)
            {
                // Forces return totals negative whatever their sign was, so the saved figures
                // always read as credits.
                Vert_Total_Cost = -1 * Math.Abs(Vert_Total_Cost);
                Vert_Total_Parts = -1 * Math.Abs(Vert_Total_Parts);
                Vert_Total_Parts_Taxable = -1 * Math.Round(Math.Abs(Vert_Total_Parts_Taxable), 2);
            }

            Vert_row["total_cost"] = Vert_Total_Cost;
            Vert_row["total_parts"] = Vert_Total_Parts;
            Vert_row["total_parts_taxable"] = Vert_Total_Parts_Taxable;
            // Profit is parts minus cost, so on a return both negative values give a negative
            // profit.
            Vert_row["total_profit"] = Vert_Total_Parts - Vert_Total_Cost;
            Vert_row["total_markup"] = MarkupValue;

            //make sure totals are negative for return
            if (myOv.IsReturn)
            {
                // Same sign rule for return charges, applied to each category and to their
                // combined total.
                Vert_Charges_AOG = -1 * Math.Abs(Vert_Charges_AOG);
                Vert_Charges_DropShip = -1 * Math.Abs(Vert_Charges_DropShip);
                Vert_Charges_Hazard = -1 * Math.Abs(Vert_Charges_Hazard);
                Vert_Charges_Misc = -1 * Math.Abs(Vert_Charges_Misc);
                Vert_Charges_ShipIn = -1 * Math.Abs(Vert_Charges_ShipIn);
                Vert_Charges_ShipOut = -1 * Math.Abs(Vert_Charges_ShipOut);
                Vert_Charges_AOG = -1 * Math.Abs(Vert_Charges_AOG);
                Vert_Charges_AllOther = -1 * Math.Abs(Vert_Charges_AllOther);
            }

            // The restock fee is a positive share of the parts total and only applies to returns.
            // Parts of -200 at a 0.15 rate give 30, which is added to the otherwise negative total
            // and lowers the refund. Other sales store 0.
            double Restock_Fee = Math.Abs(Math.Round(Vert_Total_Parts * myOv.RestockingFee, 2));
            if (myOv.IsReturn)
            {
                Restock_Fee = Math.Abs(Restock_Fee);

                Vert_row["total_restock"] = Restock_Fee;
                if (Restock_Fee != 0)
                    Part_Charges_Num++;
            }
            else
            {
                Vert_row["total_restock"] = 0;
                Restock_Fee = 0;
            }

            Vert_row["total_aog"] = Vert_Charges_AOG;
            Vert_row["total_dropship"] = Vert_Charges_DropShip;
            Vert_row["total_hazard"] = Vert_Charges_Hazard;
            Vert_row["total_misc"] = Vert_Charges_Misc;
            Vert_row["total_shipin"] = Vert_Charges_ShipIn;
            Vert_row["total_shipout"] = Vert_Charges_ShipOut;
            Vert_row["total_shipping"] = Vert_Charges_ShipIn + Vert_Charges_ShipOut;
            Vert_row["total_allothercharges"] = Vert_Charges_AllOther;

            // The counter is reset here, so num_extra_charges counts only the six charge totals
            // that are non-zero.
            Part_Charges_Num = 0;
            if (Vert_Charges_AOG != 0)
                Part_Charges_Num++;
            if (Vert_Charges_DropShip != 0)
                Part_Charges_Num++;
            if (Vert_Charges_Hazard != 0)
                Part_Charges_Num++;
            if (Vert_Charges_Misc != 0)
                Part_Charges_Num++;
            if (Vert_Charges_ShipIn != 0)
                Part_Charges_Num++;
            if (Vert_Charges_ShipOut != 0)
                Part_Charges_Num++;
            
            //here we find the tax info of the entire invoice
            OTCTaxInfo myTaxInfo;
            myTaxInfo = new OTCTaxInfo();
            // Sales tax is computed from taxable parts and the charge totals, which are already
            // negative on returns, plus the restock fee. FinalTotalAmount holds the tax figure
            // from here on, not the invoice total.
            myTaxInfo = CalcTax.FigureOutTax(myOv, Vert_Total_Parts_Taxable, Vert_Charges_ShipIn, Vert_Charges_ShipOut, Vert_Charges_AOG, Vert_Charges_Hazard, Vert_Charges_DropShip, Vert_Charges_Misc, 0, 0, Restock_Fee);
            
            FinalTotalAmount = myTaxInfo.TotalTax;

            if (myOv.IsReturn)
            {
                // Return tax is forced negative and rounded to cents.
                FinalTotalAmount = -1 * Math.Round(Math.Abs(FinalTotalAmount), 2);
            }

            //here we will include Usage Tax            
            Vert_row["usage_tax"] = 0;
            Vert_row["tax_breakdown_final"] = "";
            Vert_Usage_Tax_BreakdownLine = "";
            // The location can rename the usage tax line; an empty value falls back to "Usage Tax"
            // below.
            Vert_Usage_Tax_BreakdownLine_Rename = LanraRel.Config.Options.OTC__UsageTaxRename(ConnectionString, myOv.LocationID);

            OTC_UsageTax myUsetax = new OTC_UsageTax(ConnectionString);
            myUsetax.Load(myOv.LocationID);
            // Usage tax applies only when the location has a usage tax record. Its base is all
            // parts, taxable or not, plus the charges.
            if (myUsetax.Get_FoundRecord)
            {
                OTCTaxInfo OTC_Part_TaxInfo = new OTCTaxInfo();                
                OTC_Part_TaxInfo = CalcTax.FigureOutTax_Usage(myUsetax, Vert_Total_Parts, Vert_Charges_ShipIn, Vert_Charges_ShipOut, Vert_Charges_AOG, Vert_Charges_Hazard, Vert_Charges_DropShip, Vert_Charges_Misc);

                Vert_Usage_Tax = OTC_Part_TaxInfo.TotalTax;
                if (myOv.IsReturn)
                {
                    Vert_Usage_Tax = -1 * Math.Abs(Vert_Usage_Tax);
                }

                // The usage tax figure returned by FigureOutTax_Usage is added to the tax total.
                // The sign-adjusted value is what is stored in usage_tax.
                FinalTotalAmount = FinalTotalAmount + OTC_Part_TaxInfo.TotalTax;
                Vert_row["usage_tax"] = Vert_Usage_Tax;
                if (myUsetax.Tax_Percentage != 0)
                {
                    // With a non-zero usage rate, a two-line breakdown is built. The first line
                    // shows the sales tax and the second the usage tax, each with its optional
                    // renamed label and optional percentage.
                    Vert_Usage_Tax_BreakdownLine = (myOpts.Rename_Tax != "" ? myOpts.Rename_Tax : "Tax") + (myOpts.Invoices_ShowTaxPercentage ? " (" + Convert.ToDouble(myOv.TaxRate).ToString("p2") + ")" : "") + ": " + myTaxInfo.TotalTax.ToString("n2");
                    Vert_Usage_Tax_BreakdownLine = Vert_Usage_Tax_BreakdownLine + "\r\n" + (Vert_Usage_Tax_BreakdownLine_Rename != "" ? Vert_Usage_Tax_BreakdownLine_Rename : "Usage Tax") + (myOpts.Invoices_ShowTaxPercentage ? " (" + Convert.ToDouble(myUsetax.Tax_Percentage).ToString("p2") + ")" : "") + ": " + Vert_Usage_Tax.ToString("n2");
                    Vert_row["tax_breakdown_final"] = Vert_Usage_Tax_BreakdownLine;
                }
            }




            // Invoice total is parts plus all charges plus all tax plus restock fee. Example:
            // parts 100, shipping 10, tax 8.25 and no other charges give 118.25.
            double dTotalAmount = Vert_Total_Parts + Vert_Charges_AllOther + Vert_Charges_ShipIn + Vert_Charges_ShipOut + FinalTotalAmount + Restock_Fee;

            double dTotalDeposit = 0;
            //if it is a return we do not deduct the deposit already received
            if (!myOv.IsReturn)
            {
                // Returns never deduct deposits. For other sales, the balance is the total minus
                // deposits recorded for this sale.
                dTotalDeposit = LanraRel.Records.Deposits.Deposits.GetTotalAmount(ConnectionString, LanraRel.Records.Deposits.Deposit_Section.OTC, OTCMainID);
            }

            double dTotalBalance = dTotalAmount - dTotalDeposit;

            // Chooses the label for the tax total. A renamed tax shows its name, with the rate
            // (plain "p" format or the special format) only when percentages are shown, the sale
            // is taxable and no usage tax is in effect. Without a rename, "Total Tax (rate)" is
            // used under the same conditions and an empty label otherwise.
            if (myOpts.Rename_Tax != "" && myOpts.Invoices_ShowTaxPercentage && myOv.Taxable)
            {
                string usageTaxFormatted_I = "";

                if (myUsetax.Get_FoundRecord && myUsetax.Tax_Percentage != 0)
                {
                    Vert_row["tax_wording"] = "Total " + myOpts.Rename_Tax;
                }
                else
                {
                    usageTaxFormatted_I = myOv.TaxRate.ToString("p");
                    if (myOpts.TaxPercent_SpecialFormat)
                    {
                        usageTaxFormatted_I = LanraRel.Config.Tax.FormatTaxAsPercentage(myOv.TaxRate);
                    }
                    Vert_row["tax_wording"] = "Total " + myOpts.Rename_Tax + " (" + usageTaxFormatted_I + ")";
                }
            }
            else
            {
                if (myOpts.Rename_Tax != "")
                {
                    Vert_row["tax_wording"] = "Total " + myOpts.Rename_Tax;
                }
                else
                {
                    if (myOpts.Invoices_ShowTaxPercentage && myOv.Taxable)
                    {
                        if (!myUsetax.Get_FoundRecord || myUsetax.Tax_Percentage == 0)
                        {
                            string usageTaxFormatted = myOv.TaxRate.ToString("p");
                            if (myOpts.TaxPercent_SpecialFormat)
                            {
                                usageTaxFormatted = LanraRel.Config.Tax.FormatTaxAsPercentage(myOv.TaxRate);
                            }
                            Vert_row["tax_wording"] = "Total Tax (" + usageTaxFormatted + ")";
                        }
                        else
                        {
                            Vert_row["tax_wording"] = "";
                        }
                    }
                    else
                    {
                        Vert_row["tax_wording"] = "";
                    }
                }
            }

            Vert_row["tax_items"] = myTaxInfo.ItemsTaxed;
            Vert_row["tax_breakdown"] = myTaxInfo.TaxableAmountBreakdown;

            // Only a positive usage tax adds an "amount charged" line to the tax breakdown, so
            // return usage tax, being negative, is not listed there.
            if (Vert_Usage_Tax > 0)
            {
                Vert_Usage_Tax_BreakdownLine_Rename = Vert_Usage_Tax_BreakdownLine_Rename == "" ? "Usage Tax (amount charged) = " : Vert_Usage_Tax_BreakdownLine_Rename + " (amount charged) = ";
                Vert_row["tax_breakdown"] = CalvaTia.Formatting.Formatting.AddLineToString(Vert_row["tax_breakdown"].ToString(), Vert_Usage_Tax_BreakdownLine_Rename + Vert_Usage_Tax.ToString("n"));
            }

            Vert_row["num_extra_charges"] = Part_Charges_Num;
            Vert_row["total_tax"] = FinalTotalAmount;
            Vert_row["total_amount"] = dTotalAmount;
            // The pre-tax amount is the total minus the combined sales and usage tax.
            Vert_row["total_amount_before_tax"] = dTotalAmount - FinalTotalAmount;
            Vert_row["total_deposit"] = dTotalDeposit;
            Vert_row["total_balance"] = dTotalBalance;

            Vert_row["customer_po"] = myOv.PONumber;
            Vert_row["tax_parts"] = myOv.Tax_Parts;
            Vert_row["tax_shipout"] = myOv.Tax_ShipOut;
            Vert_row["tax_shipin"] = myOv.Tax_ShipIn;
            Vert_row["tax_dropship"] = myOv.Tax_DropShip;
            Vert_row["tax_misc"] = myOv.Tax_MiscCharges;
            Vert_row["tax_haz"] = myOv.Tax_Hazardous;
            Vert_row["tax_aog"] = myOv.Tax_AOG;
            Vert_row["tax_cores"] = myOv.Tax_Cores;
            Vert_row["tax_cores_credit"] = myOv.Tax_Cores_CreditInvoice;
            
            //Get Accounting Info
            LanraRel.Config.Accounting.OTC myOTCA = new LanraRel.Config.Accounting.OTC(ConnectionString);
            // Account codes come from the accounting setup for the sale's type and location and
            // are copied column by column for export.
            myOTCA.Load(myOv.OTC_Type, myOv.LocationID);
            Vert_row["acct_parts"] = myOTCA.Parts;
            Vert_row["acct_shipin"] = myOTCA.ShipIn;
            Vert_row["acct_shipout"] = myOTCA.ShipOut;
            Vert_row["acct_misc"] = myOTCA.MiscCharges;
            Vert_row["acct_aog"] = myOTCA.AOG;
            Vert_row["acct_dropship"] = myOTCA.DropShipping;
            Vert_row["acct_hazardous"] = myOTCA.Hazardous;
            Vert_row["acct_tax_account"] = myOTCA.TaxAccount;
            Vert_row["acct_non_tax_account"] = myOTCA.NonTaxAccount;
            Vert_row["acct_restock"] = myOTCA.RestockAccount;
            Vert_row["acct_qb_parts_db"] = myOTCA.QB_Parts_DB;
            Vert_row["acct_qb_parts_cr"] = myOTCA.QB_Parts_CR;
            Vert_row["acct_qb_usenum"] = myOTCA.QB_UseEBisNumbers;
            Vert_row["acct_qb_county_before_items"] = myOTCA.QB_UseCountyBeforeItems;
            Vert_row["acct_qb_county_taxitem"] = myOTCA.QB_County_TaxItem;

            //Now Handle Ship to, Bill to
            Vert_row["ship_billto"] = "";
            Vert_row["ship_shipto"] = "";
            string BillTo = "";
            string ShipTo = "";
            string ShipTo1 = "";
            Customer myCustomer = new Customer(ConnectionString, "");
            // The customer record is loaded by name, not id, using the name looked up above.
            myCustomer.Load(Vert_row["name"].ToString());

            //do bill to
            if (myOv.Payment_Method == "Credit Card")
            {
                // Card sales bill to the card address only when it has both a street and a city;
                // otherwise the customer's own address is used.
                if (myOv.Payment_CreditCard_Address == "" || myOv.Payment_CreditCard_City == "")
                {
                    BillTo = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(myCustomer.Name, myCustomer.Address, myCustomer.Address2, "", myCustomer.City, myCustomer.State, myCustomer.Zip, myCustomer.Country, myCustomer.Use_country);
                }
                else
                {
                    BillTo = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(myCustomer.Name, myOv.Payment_CreditCard_Address, myOv.Payment_CreditCard_Address2, "", myOv.Payment_CreditCard_City, myOv.Payment_CreditCard_State, myOv.Payment_CreditCard_Zipcode, myOv.Payment_CreditCard_Country, myOv.Payment_CreditCard_CountryShow);
                }
                // ShipTo1 captures the bare address before phone, fax and payment lines are
                // appended, so a ship-to of "Billing Address" gets only the address.
                ShipTo1 = BillTo;
                if (myCustomer.Get_OnePhoneNumber != "")
                {
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Phone: " + myCustomer.Get_OnePhoneNumber);
                }
                if (myCustomer.Phn_fax != "")
                {
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Fax: " + myCustomer.Phn_fax);
                }
                // Unless the location forbids it, card type, cardholder name, the number from
                // Payment_CreditCard_Number_HideAllBut4 and the expiry are appended after a blank
                // line.
                if (!LanraRel.Config.Options.OTC__NeverShowCreditCardOnPrintout(ConnectionString, myOv.LocationID))
                {
                    BillTo = BillTo + "\r\n";
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "\r\nCredit Card Type: " + myOv.Payment_CreditCard_Type);
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Name on C/C: " + myOv.Payment_CreditCard_Name);
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "C/C Num: " + myOv.Payment_CreditCard_Number_HideAllBut4);
                    BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Expiration: " + myOv.Payment_CreditCard_Expiration);
                }
            }
            else
            {
                // Other payment methods bill to the customer's address only when the record was
                // found. Otherwise BillTo and ShipTo1 stay empty, and only resale and tax id lines
                // can be added.
                if (myCustomer.DidFindRecord)
                {
                    BillTo = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(myCustomer.Name, myCustomer.Address, myCustomer.Address2, "", myCustomer.City, myCustomer.State, myCustomer.Zip, myCustomer.Country, myCustomer.Use_country);
                    ShipTo1 = BillTo;
                    if (myCustomer.Get_OnePhoneNumber != "")
                    {
                        BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Phone: " + myCustomer.Get_OnePhoneNumber);
                    }
                    if (myCustomer.Phn_fax != "")
                    {
                        BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "Fax: " + myCustomer.Phn_fax);
                    }
                    if (myOv.Payment_Method == "Account")
                    {
                        BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "\r\nName on Account: " + myOv.Payment_CreditCard_Name);
                    }
                    else if (myOv.Payment_Method == "Cash")
                    {
                        BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "\r\nPayment Method: Cash");
                    }
                    else if (myOv.Payment_Method == "COD")
                    {
                        BillTo = CalvaTia.Formatting.Formatting.AddLineToString(BillTo, "\r\nCOD Bill to Name: " + myOv.Payment_CreditCard_Name);
                    }
                }
            }
            //do resale number if there is one            
            OverTheCounter myOTC_forResale = new OverTheCounter(ConnectionString, "");
            // A resale number is added whenever the customer's over-the-counter record has one,
            // whatever the payment method.
            myOTC_forResale.Load(myCustomer.Name);
            if (myOTC_forResale.DidFindRecord && myOTC_forResale.ResaleNumber != "")
            {
                BillTo +=  "\r\nResale No.: " + myOTC_forResale.ResaleNumber;
            }
            myOTC_forResale.DisposeEverything();
            myOTC_forResale = null;            

            //do ship to
            if (myOv.ShipTo == "Billing Address" || myOv.ShipTo == "")
            {
                // Ship-to is the billing address for "Billing Address" or an empty choice, the
                // customer's shipping fields for "Shipping Address", and the sale's free-text
                // other address for any other value.
                ShipTo = ShipTo1;
            }
            else if (myOv.ShipTo == "Shipping Address")
            {
                ShipTo = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(myCustomer.Name, myCustomer.Ship_address, myCustomer.Ship_address2, "", myCustomer.Ship_city, myCustomer.Ship_state, myCustomer.Ship_zip, myCustomer.Ship_country, myCustomer.Ship_use_country);
            }
            else
            {
                ShipTo = myOv.Ship_OtherAddress;
            }

            //add tax id if there is one
            if (myCustomer.TaxID != "")
            {
                // The tax id line uses the renamed tax label when one is set.
                if (myOpts.Rename_Tax != "")
                {
                    BillTo = BillTo + "\r\n" + myOpts.Rename_Tax + " ID: " + myCustomer.TaxID;
                }
                else
                {
                    BillTo = BillTo + "\r\nTax ID: " + myCustomer.TaxID;
                }
            }
            Vert_row["tax_id"] = myCustomer.TaxID;
            
            Vert_row["ship_billto"] = BillTo;
            Vert_row["ship_shipto"] = ShipTo;

            Vert_row["currency_override"] = myOv.CurrencyOverride;

            Vert_row["translate_to"] = LanraRel.Records.Customers.Customer.GetTranslateTo(myCustomer.ConnString, myCustomer.Name);
            Vert_row["backorder_text"] = "";
            if (Vert_row["translate_to"].ToString() != "")
            {
                // When the customer has a translation language, a translated "On BackOrder" phrase
                // is supplied; the marker added to part numbers earlier stays in English.
                Vert_row["backorder_text"] = LanraRel.Reports.Translate.ConvertTextToLanguage(myCustomer.ConnString, Vert_row["translate_to"].ToString(), "On BackOrder");
            }
            //End Insert
            Vert_Info.Rows.Add(Vert_row);
            Vert_Info.AcceptChanges();

            //combine dataset
            DataSet OTC_Whole_Invoice_Dataset = new DataSet("EBis3");
            // Tables[0] is the part lines and Tables[1] is the summary, the order UpdateOTCTotals
            // relies on when it reads Tables[1].
            OTC_Whole_Invoice_Dataset.Tables.Add(MyTab);
            OTC_Whole_Invoice_Dataset.Tables.Add(Vert_Info);

            //clean up classes
            myCustomer.DisposeEverything();
            myCustomer = null;
            myAdapter.Dispose();
            // Disposing the filled table doesn't affect the result, because MyTab was created from
            // it with Copy.
            myTab.Dispose();
            myOv.DisposeEverything();
            myOv = null;
            myOpts.DisposeEverything();
            myOpts = null;

            return OTC_Whole_Invoice_Dataset;

        }

        /// <summary>
        /// Applies the sale-level parts discount to one unit price. Nothing changes unless
        /// Discount_Parts_Use is set. Then the over-cost setting rebuilds the price from cost
        /// (markup over cost, or margin with a guard against a value of 1), and otherwise it takes
        /// a percentage off the given price. The result is not rounded here.
        /// </summary>
        public static double CalculateTotalDiscount(OTC_Overview myOv, double Part_HorizWithDiscount, double Part_HorizCost)
        {
            double Part_HorizWithDiscount_Calculated = Part_HorizWithDiscount;

            if (myOv.Discount_Parts_Use)
            {
                if (myOv.Discount_Parts_IsOverCost)
                {
                    if (myOv.DoNotUseMarkupFormula)
                    {
                        // Cost 40 with a value of 0.5 gives 60 with the markup formula off. With
                        // it on, the next branch gives 40 / 0.5 = 80.
                        Part_HorizWithDiscount_Calculated = Part_HorizCost + (myOv.Discount_Parts * Part_HorizCost);
                    }
                    else
                    {
                        if (myOv.Discount_Parts != 1)
                        {
                            Part_HorizWithDiscount_Calculated = Part_HorizCost / (1 - myOv.Discount_Parts);
                        }
                        else
                        {
                            Part_HorizWithDiscount_Calculated = Part_HorizCost;
                        }
                    }
                }
                else
                {
                    Part_HorizWithDiscount_Calculated = Part_HorizWithDiscount_Calculated - (Part_HorizWithDiscount_Calculated * myOv.Discount_Parts);
                }
            }

            return Part_HorizWithDiscount_Calculated;
        }

        /// <summary>
        /// Defines the columns of the one-row totals table. GetOTCTotals fills it, and
        /// UpdateOTCTotals reads it by these column names, so a rename must match in both.
        /// </summary>
        public static DataTable ReturnVerticalTotalsTable()
        {
            DataTable Vert_Info = new DataTable("OTC_Vert_Info");
            Vert_Info.Columns.Add("id", Type.GetType("System.Int64"));
            Vert_Info.Columns.Add("num", Type.GetType("System.String"));
            Vert_Info.Columns.Add("name", Type.GetType("System.String"));
            Vert_Info.Columns.Add("otc_return", Type.GetType("System.Boolean"));
            Vert_Info.Columns.Add("cust_id", Type.GetType("System.String"));
            Vert_Info.Columns.Add("export_date", Type.GetType("System.String"));
            Vert_Info.Columns.Add("date_processed", Type.GetType("System.String"));
            Vert_Info.Columns.Add("date_processed_usa", Type.GetType("System.String"));
            Vert_Info.Columns.Add("sold_by", Type.GetType("System.String"));
            Vert_Info.Columns.Add("otc_type", Type.GetType("System.String"));
            Vert_Info.Columns.Add("loc_id", Type.GetType("System.String"));
            Vert_Info.Columns.Add("company_name", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_county", Type.GetType("System.String"));
            Vert_Info.Columns.Add("ship_billto", Type.GetType("System.String"));
            Vert_Info.Columns.Add("ship_shipto", Type.GetType("System.String"));
            Vert_Info.Columns.Add("total_cost", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_parts", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_parts_taxable", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_profit", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_markup", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_aog", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_dropship", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_hazard", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_misc", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_shipin", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_shipout", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_shipping", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_allothercharges", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("num_extra_charges", Type.GetType("System.Int32"));
            Vert_Info.Columns.Add("total_restock", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("tax_items", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_breakdown", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_breakdown_final", Type.GetType("System.String"));
            Vert_Info.Columns.Add("total_tax", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_amount", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_deposit", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("total_balance", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("acct_parts", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_shipin", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_shipout", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_misc", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_aog", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_dropship", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_hazardous", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_tax_account", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_non_tax_account", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_restock", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_qb_parts_db", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_qb_parts_cr", Type.GetType("System.String"));
            Vert_Info.Columns.Add("acct_qb_usenum", Type.GetType("System.Boolean"));
            Vert_Info.Columns.Add("acct_qb_county_before_items", Type.GetType("System.Boolean"));
            Vert_Info.Columns.Add("acct_qb_county_taxitem", Type.GetType("System.String"));
            Vert_Info.Columns.Add("customer_po", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_parts", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_shipout", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_shipin", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_dropship", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_misc", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_haz", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_aog", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_cores", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_cores_credit", Type.GetType("System.String"));
            Vert_Info.Columns.Add("tax_wording", Type.GetType("System.String"));
            Vert_Info.Columns.Add("usage_tax", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("conv_rate", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("accounting_type", Type.GetType("System.String"));            

            //new columns
            Vert_Info.Columns.Add("total_amount_before_tax", Type.GetType("System.Double"));
            Vert_Info.Columns.Add("tax_id", Type.GetType("System.String"));
            Vert_Info.Columns.Add("currency_override", Type.GetType("System.String"));
            Vert_Info.Columns.Add("translate_to", Type.GetType("System.String"));
            Vert_Info.Columns.Add("backorder_text", Type.GetType("System.String"));

            return Vert_Info;
        }
        /// <summary>
        /// Returns the combined ship-in and ship-out total by running a full GetOTCTotals, so it
        /// costs as much as building the whole invoice.
        /// </summary>
        public static double GetShippingTotal(string ConnectionString, long OTC_Overview_ID)
        {
            double a = 0;
            DataSet ds = GetOTCTotals(ConnectionString, OTC_Overview_ID, false, false);
            try
            {
                // If the table or row isn't present, or the value doesn't convert, the error is
                // swallowed and 0 is returned.
                a = Convert.ToDouble(ds.Tables["OTC_Vert_Info"].Rows[0]["total_shipping"]);
            }
            catch (Exception) { }
            ds.Dispose();
            ds = null;
            return a;
        }
    }
}
