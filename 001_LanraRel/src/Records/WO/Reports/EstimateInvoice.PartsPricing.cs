/*
 * Prices the parts on an estimate or invoice and adds them to the running shop-parts and shipping
 * totals held in shared fields. ActuallyProcessParts walks the part rows of one item, asks
 * CalculatePartsPricing for each row's extended cost, retail, shipping and pre-discount amount,
 * writes a parts record through CreatePartsRecord and accumulates the totals. A labor kit with a
 * set parts price is charged once, on its first item, and its parts then carry zero retail.
 * CalculateCostRetailForPartsKit sums the same pricing over a whole row set without writing
 * records, and CalculateAmountForTechnician prices a technician's labor line.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using CalvaTia.Math;
using LanraRel.Records.WO;
using LanraRel.Config;

namespace LanraRel.Records.WO.Reports
{
    public partial class EstimateInvoice
    {
        /// <summary>
        /// Builds the parts lines for one work-order item and adds them to the shared totals. It
        /// relies on fields set before the call: the kit flags, lkit_setparts, the override (myOv),
        /// the options and the estimate, warranty and customer mode flags. Each row of dv is read,
        /// priced through CalculatePartsPricing, decorated with optional description suffixes,
        /// recorded when the item's kit settings allow it, and then added to the cost, retail,
        /// taxable and shipping sums.
        /// </summary>
        private void ActuallyProcessParts(long onID, DataView dv, DataRow drTemp, bool ItemIsNoCharge)
        {
            int i;
            double Part_Cost = 0d;
            double Part_Retail = 0d;
            double Part_Discount = 0d;
            double Part_ShipIn = 0d;
            double Part_ShipOut = 0d;
            double Part_Shipping = 0d;
            double part_QtyUsed = 0d;
            double part_general_qty = 0d;
            bool Part_DiscountUse = false;
            bool PartIsTaxable = false;
            bool PartSetOnKit = false;
            string NewSN = "";
            string Units = "";
            string PartNum = "";
            string PartDescrip_ForQBItem = "";
            string PartDescrip = "";
            string PartPONum = "";
            string PartDate = "";

            double[] ReturnArr;

            double AmountBeforeDiscount;
            double AmountBeforeDiscount_OneEach;

            double newCost;
            double newRetail;

            AmountBeforeDiscount = 0d;
            AmountBeforeDiscount_OneEach = 0d;

            // The set kit price is charged once, on the kit's first item, so it is not added again
            // for the kit's other items.
            if (lkit_onfirstiteminkit)
            {
                if (lkit_setparts_use)
                {
                    AmountBeforeDiscount = lkit_setparts;
                    // The override parts discount applies to the set price only on a non-warranty
                    // invoice and only when the discount is not treated as a markup over cost.
                    // AmountBeforeDiscount keeps the undiscounted set price for the
                    // before-discount total.
                    if (myOv.Parts_Discount_Use && !IsWarrantyInvoice && !myOv.Parts_Discount_IsOverCost)
                    {
                        AmountBeforeDiscount = lkit_setparts;
                        lkit_setparts = PricingCalcs.RetailAfterDiscountOff(lkit_setparts, true, myOv.Parts_Discount);
                    }
                    if (myOptions.WO_Invoice_Show_PartsOnLaborKits || AlsoBreakDownByDepartment)
                    {
                        CreatePartsRecord(onID, int.Parse(drTemp["item_num"].ToString()), 1d, 1d, "KIT", "Parts for Kit", false, false, "Set parts price for labor kit", "Set parts price for labor kit", false, "", lkit_setparts, lkit_setparts, 0, 0, 0, false, "", "");
                    }
                    dblShopParts_Retail = dblShopParts_Retail + lkit_setparts;
                    // Whether the set price is taxable comes from the override's Tax_Parts flag,
                    // not from any single part's taxable flag.
                    if (myOv.Tax_Parts == true) { dblShopParts_Retail_Taxable = dblShopParts_Retail_Taxable + lkit_setparts; }

                    dblShopParts_Retail_BeforeDiscount = dblShopParts_Retail_BeforeDiscount + AmountBeforeDiscount;
                    // This local only suppresses the per-row before-discount sum further down, so
                    // the set price is not counted twice in that total.
                    PartSetOnKit = true;
                }
            }

            for (i = 0; i < dv.Count; i++)
            {
                if (IsEstimate)
                {
                    // Estimates price parts at general_cost and qty_needed, while invoices use the
                    // actual cost and qty_used.
                    Part_Cost = Convert.ToDouble(dv[i]["general_cost"]);
                }
                else
                {
                    Part_Cost = Convert.ToDouble(dv[i]["cost"]);
                }

                Part_Retail = Convert.ToDouble(dv[i]["retail_price"]);
                Part_Discount = Convert.ToDouble(dv[i]["discount"]);
                Part_ShipIn = Convert.ToDouble(dv[i]["ship_in"]);
                Part_ShipOut = Convert.ToDouble(dv[i]["ship_out"]);
                Part_Shipping = Part_ShipIn + Part_ShipOut;

                if (IsEstimate)
                {
                    part_QtyUsed = Convert.ToDouble(dv[i]["qty_needed"]);
                }
                else
                {
                    part_QtyUsed = Convert.ToDouble(dv[i]["qty_used"]);
                }
                try
                {
                    // qty_needed is read in both modes and goes to the record as the general
                    // quantity. A value that will not convert, such as a database null, makes it 0
                    // rather than stopping the invoice.
                    part_general_qty = Convert.ToDouble(dv[i]["qty_needed"]);
                }
                catch (Exception ex)
                {
                    part_general_qty = 0;
                }
                
                try
                {
                    PartDate = dv[i]["date_added"].ToString();
                }
                catch (Exception ex)
                {
                    PartDate = "";
                }

                Part_DiscountUse = Convert.ToBoolean(dv[i]["discount_use"]);
                PartIsTaxable = Convert.ToBoolean(dv[i]["taxable"]);
                NewSN = dv[i]["new_sn"].ToString();
                PartNum = dv[i]["part_number"].ToString();
                PartDescrip_ForQBItem = dv[i]["descrip"].ToString();
                PartDescrip = PartDescrip_ForQBItem;
                // Each optional suffix is appended in this order, so a part can read "Filter (P/O:
                // 123) (Lot: A7) (Ship: 4.00)". Empty PO, lot and invoice fields add nothing.
                if (myOptions.WO_Invoice_Show_PONumbersForParts == true && dv[i]["inspect_po"].ToString() != "")
                {
                    PartDescrip = PartDescrip + " (P/O: " + dv[i]["inspect_po"].ToString() + ")";
                }
                if (myOptions.Invoices_ShowLotNumber == true && dv[i]["inspect_lot"].ToString() != "")
                {
                    PartDescrip = PartDescrip + " (Lot: " + dv[i]["inspect_lot"].ToString() + ")";
                }

                if (myOptions.WO_Invoice_Parts_ShowShipping && Part_Shipping != 0d)
                {
                    PartDescrip = PartDescrip + " (Ship: " + Part_Shipping.ToString("n") + ")";
                }
                if (IsWarrantyInvoice && myOptions.WO_Invoice_Show_InvoiceNumOnWarranty && dv[i]["inspect_invoice"].ToString() != "")
                {
                    PartDescrip = PartDescrip + " (Invoice: " + dv[i]["inspect_invoice"].ToString() + ")";
                }
                // The " (Taxed)" marker is left off parts whose kit_ov_is flag is set.
                if (myOptions.WO_Invoice_Show_Taxed_Parts && Convert.ToBoolean(dv[i]["taxable"]) && !Convert.ToBoolean(dv[i]["kit_ov_is"]))
                {
                    PartDescrip = PartDescrip + " (Taxed)";
                }
                PartPONum = dv[i]["inspect_po"].ToString();
                dv[i]["inspect_vendor"].ToString();
                Units = dv[i]["unit_measure"].ToString();

                // Pricing returns seven values by position: extended cost, unit retail, extended
                // retail, taxable amount, ship-in, ship-out and the amount before the override
                // discount.
                ReturnArr = CalculatePartsPricing(drTemp, part_QtyUsed, Part_Cost, Part_Retail, PartIsTaxable, Part_Discount, Part_DiscountUse, Part_ShipIn, Part_ShipOut, ItemIsNoCharge);

                //Trim the decimals to 2 again.
                ReturnArr[2] = System.Math.Round(ReturnArr[2], 2);
                ReturnArr[6] = System.Math.Round(ReturnArr[6], 2);
                // Part_Cost now holds the extended cost (quantity times cost), not the unit cost
                // read from the row.
                Part_Cost = ReturnArr[0];
                newCost = ReturnArr[1];
                newRetail = ReturnArr[2];
                Part_ShipIn = ReturnArr[4];
               Part_ShipOut = ReturnArr[5];
               AmountBeforeDiscount = ReturnArr[6];

                // newCost holds the rounded unit retail from slot 1 here. The list retail is shown
                // only when pricing changed it and the list retail is positive.
                if (bShowRetailIfDiscounted && newCost != Part_Retail && Part_Retail > 0)
                {
                   PartDescrip = PartDescrip + "\r\n(Retail Price: " + Part_Retail.ToString("n2") + ")";
                }
                if (myOptions.WO_Invoice_Show_CustomerDiscountAmount == true)
                {
                   if (Part_DiscountUse == true && Part_Discount > 0)
                   {
                       PartDescrip = PartDescrip + "\r\n(" + Part_Discount.ToString("p") + " discount)";
                   }
                }

                //new parts kit stuff
                if (lkit_setparts_use)
                {
                    newCost = 0;
                    newRetail = 0;
                }

                // A part of an ordinary item always gets a record. A part of a labor kit gets one
                // only when kit parts are shown or the invoice is broken down by department. The
                // totals below are added in either case.
                if ((drTemp["labor_kit"].ToString() != "" && (myOptions.WO_Invoice_Show_PartsOnLaborKits || AlsoBreakDownByDepartment)) || drTemp["labor_kit"].ToString() == "")
                {
                    CreatePartsRecord(onID, System.Convert.ToInt32(drTemp["item_num"]), part_general_qty, part_QtyUsed, Units, PartNum, false, false, PartDescrip, PartDescrip_ForQBItem, PartIsTaxable, NewSN, newCost, newRetail, Part_ShipIn, Part_ShipOut, Part_Cost, true, PartPONum, PartDate);
                }

                dblShopParts_Cost = dblShopParts_Cost + Part_Cost;
                dblShopParts_Retail = dblShopParts_Retail + newRetail;
                if (PartIsTaxable == true)
                {
                    dblShopParts_Retail_Taxable = dblShopParts_Retail_Taxable + newRetail;
                }


                // The before-discount total skips parts whose kit has a set price, because that
                // price was already added once at the top.
                if (PartSetOnKit == false && lkit_setparts_use == false)
                {
                     dblShopParts_Retail_BeforeDiscount = dblShopParts_Retail_BeforeDiscount + AmountBeforeDiscount;
                }

               dblShipIn = dblShipIn + Part_ShipIn;
                // Shipping in and out are always summed, and their taxable sums follow the
                // override's Tax_ShipIn and Tax_ShipOut flags, not the part's taxable flag.
                if (myOv.Tax_ShipIn == true)
                {
                   dblShipIn_Taxable = dblShipIn_Taxable + Part_ShipIn;
                }

               dblShipOut = dblShipOut + Part_ShipOut;
                if (myOv.Tax_ShipOut == true)
                {
                   dblShipOut_Taxable = dblShipOut_Taxable + Part_ShipOut;
                }
            }
        }

        /// <summary>
        /// Prices one part line and returns seven values, each rounded to two places. Slot 6 is
        /// captured right after the item-level discount, before the override or warranty pricing,
        /// and is the "before discount" amount. The later steps replace the unit retail with
        /// override or warranty pricing, zero out what the warranty or customer does not pay, and
        /// may convert currency. Slot 0 is extended cost, 1 unit retail, 2 extended retail (0 when
        /// the item is no-charge), 3 the taxable share of slot 2, and 4 and 5 shipping.
        /// </summary>
        private double[] CalculatePartsPricing(DataRow drTemp, double QtyUsed, double Part_Cost, double Part_Retail, bool PartIsTaxable, double Part_Discount, bool Part_DiscountUse, double Part_ShipIn, double Part_ShipOut, bool ItemIsNoCharge)
        {
            double[] ReturnArr = new double[7];
            double newRetail = 0;

            double newCost = Part_Cost;
            double newShipIn = Part_ShipIn;
            double newShipOut = Part_ShipOut;


            //Calculate the retail
            newRetail = PricingCalcs.RetailAfterDiscountOff(Part_Retail, Part_DiscountUse, Part_Discount);
            ReturnArr[6] = newRetail * QtyUsed;

            
            if (IsWarrantyInvoice == false)
            {
                // When the override discount is a markup over cost, it replaces the discounted
                // retail entirely. With No_Markup_Formula the rate is added on top of cost: cost
                // 60 at 0.25 gives 75. Otherwise it is treated as a margin: 60 / (1 - 0.25) = 80.
                if (myOv.Parts_Discount_IsOverCost == true)
                {
                    if (myOv.No_Markup_Formula == true)
                    {
                        newRetail = Part_Cost + (myOv.Parts_Discount * Part_Cost);
                    }
                    else
                    {
                        // A rate of exactly 1 would divide by zero in the margin formula, so that
                        // case falls back to cost. A zero quantity also gives a zero unit retail
                        // in this branch.
                        if (myOv.Parts_Discount != 1)
                        {
                            if (QtyUsed != 0)
                            {
                                newRetail = System.Math.Round(Part_Cost / (1 - myOv.Parts_Discount), 2);
                            }
                            else
                                newRetail = 0;
                        }
                        else
                            newRetail = Part_Cost;
                    }
                }
                else
                {
                    if (myOv.Parts_Discount_Use == true)
                    {
                        // Without over-cost mode the override discount is taken off the already
                        // item-discounted retail, so both discounts compound.
                        newRetail = System.Math.Round(PricingCalcs.RetailAfterDiscountOff(newRetail, true, myOv.Parts_Discount), 2);
                    }
                }
            }
            else
            {
                // Warranty invoices ignore the override and price from the warranty's scheme. Cost
                // gives plain cost, and Percent_OverCost uses the same add-on or margin formulas
                // with the warranty's percentage. Any other scheme keeps the item-discounted
                // retail.
                if (myWarr.Part_Pricing_Scheme == Warranty_PartPriceScheme.Cost)
                {
                    newRetail = Part_Cost;
                }
                else if (myWarr.Part_Pricing_Scheme == Warranty_PartPriceScheme.Percent_OverCost)
                {
                    if (myOv.No_Markup_Formula == true)
                    {
                        newRetail = System.Math.Round(Part_Cost + (myWarr.Part_OverCostPercent * Part_Cost), 2);
                    }
                    else
                    {
                        if (myWarr.Part_OverCostPercent != 1)
                        {
                            newRetail = System.Math.Round(Part_Cost / (1 - myWarr.Part_OverCostPercent), 2);
                        }
                        else
                            newRetail = Part_Cost;
                    }
                }
            }

            // Warranty splitting applies only when the item names a warranty, has warranty_use set
            // and the invoice is not in parts-only mode.
            if (drTemp["warranty"].ToString() != "" && Convert.ToBoolean(drTemp["warranty_use"]) && IsPartOnlyInvoiceMode == false)
            {
                if (IsWarrantyInvoice == true)
                {
                    // On the warranty's own invoice, anything the warranty does not pay is zeroed,
                    // and parts-exchange parts are always free.
                    if (myWarr.Pays_Parts == false)
                    {
                        newCost = 0;
                        newRetail = 0;
                    }
                    if (myWarr.Pays_Ship == false)
                    {
                        newShipIn = 0;
                        newShipOut = 0;
                    }
                    if (myWarr.Part_Pricing_Scheme == Warranty_PartPriceScheme.PartsExchange)
                    {
                        newCost = 0;
                        newRetail = 0;
                    }
                }
                else if (IsWarrantyInvoice == false)
                {
                    // On the customer's invoice the reverse holds: parts or shipping the warranty
                    // pays are zeroed. For a non-primary customer both are zeroed whatever the
                    // warranty pays.
                    if (myWarr.Pays_Parts == true || IsPrimaryCustomer == false)
                    {
                        newCost = 0;
                        newRetail = 0;
                    }
                    if (myWarr.Pays_Ship == true || IsPrimaryCustomer == false)
                    {
                        newShipIn = 0;
                        newShipOut = 0;
                    }
                    if (myWarr.Part_Pricing_Scheme == Warranty_PartPriceScheme.PartsExchange)
                    {
                        newCost = 0;
                        newRetail = 0;
                    }
                    // Amounts left to the primary customer are converted through ConvertCurrency
                    // when the warranty's currency differs from the invoice currency.
                    if (IsWarrantyInvoice == false && IsPrimaryCustomer == true)
                    {
                        if (myWarr.Pays_Ship == false && currency_Name != myWarr.Currency)
                        {
                            newShipIn = ConvertCurrency(newShipIn);
                            newShipOut = ConvertCurrency(newShipOut);
                        }
                        if (myWarr.Pays_Parts == false && currency_Name != myWarr.Currency)
                        {
                            newCost = ConvertCurrency(newCost);
                            newRetail = ConvertCurrency(newRetail);
                        }
                    }
                }
            }

            // Cost is extended by quantity before rounding. Unit retail is rounded separately, so
            // slot 2 is computed from the unrounded unit retail: 3 at 10.005 gives 30.015, which
            // rounds to 30.02, not 3 × 10.01.
            ReturnArr[0] = newCost * QtyUsed;
            ReturnArr[1] = newRetail;
            if (ItemIsNoCharge)
            {
                ReturnArr[2] = 0;
            }
            else
            {
                ReturnArr[2] = QtyUsed * newRetail;
            }
            if (PartIsTaxable)
            {
                ReturnArr[3] = ReturnArr[2];
            }
            else
            {
                ReturnArr[3] = 0;
            }
            ReturnArr[4] = newShipIn;
            ReturnArr[5] = newShipOut;

            //Round the values
            ReturnArr[0] = System.Math.Round(ReturnArr[0], 2);
            ReturnArr[1] = System.Math.Round(ReturnArr[1], 2);
            ReturnArr[2] = System.Math.Round(ReturnArr[2], 2);
            ReturnArr[3] = System.Math.Round(ReturnArr[3], 2);
            ReturnArr[4] = System.Math.Round(ReturnArr[4], 2);
            ReturnArr[5] = System.Math.Round(ReturnArr[5], 2);
            ReturnArr[6] = System.Math.Round(ReturnArr[6], 2);

            return ReturnArr;
        }

        /// <summary>
        /// Totals the pricing of every part row in dv without writing records, returning sums in
        /// the same seven slot positions CalculatePartsPricing uses. TRetail sums slot 1, the unit
        /// retail, and TNetProfit sums slot 2, the extended retail. Quantity and cost follow the
        /// same estimate and invoice rules as ActuallyProcessParts.
        /// </summary>
        private double[] CalculateCostRetailForPartsKit(DataRow drTemp, DataView dv, bool ItemIsNoCharge)
        {
            int i;

            double TCost = 0d;
            double TRetail = 0d;
            double TNetProfit = 0d;
            double TTaxable = 0d;
            double TShipIn = 0d;
            double TShipOut = 0d;
            double TCostTotal = 0d;

            double[] ReturnVals = new double[7];
            double[] SubReturn;

            double Part_Cost;
            double QtyUsed;

            for (i = 0; i < dv.Count; i++)
            {
                if (IsEstimate)
                {
                    QtyUsed = (double)dv[i]["qty_needed"];
                    Part_Cost = Convert.ToDouble(dv[i]["general_cost"]);
                }
                else
                {
                    QtyUsed = (double)dv[i]["qty_used"];
                    Part_Cost = Convert.ToDouble(dv[i]["cost"]);
                }
                SubReturn = CalculatePartsPricing(drTemp, QtyUsed, Part_Cost, Convert.ToDouble(dv[i]["retail_price"]), Convert.ToBoolean(dv[i]["taxable"]), Convert.ToDouble(dv[i]["discount"]), Convert.ToBoolean(dv[i]["discount_use"]), Convert.ToDouble(dv[i]["ship_in"]), Convert.ToDouble(dv[i]["ship_out"]), ItemIsNoCharge);
                TCost = TCost + SubReturn[0];
                TRetail = TRetail + SubReturn[1];
                TNetProfit = TNetProfit + SubReturn[2];
                TTaxable = TTaxable + SubReturn[3];
                TShipIn = TShipIn + SubReturn[4];
                TShipOut = TShipOut + SubReturn[5];
                TCostTotal = TCostTotal + SubReturn[6];
            }

            ReturnVals[0] = TCost;
            ReturnVals[1] = TRetail;
            ReturnVals[2] = TNetProfit;
            ReturnVals[3] = TTaxable;
            ReturnVals[4] = TShipIn;
            ReturnVals[5] = TShipOut;
            ReturnVals[6] = TCostTotal;
            return ReturnVals;
        }


        /// <summary>
        /// Returns a technician's labor amount rounded to two places. A flat amount is returned as
        /// is, regardless of hours. Otherwise the hourly rate comes, in order of precedence, from
        /// an override rate, a warranty-specific rate on warranty invoices, the technician's own
        /// rate (when billing uses technician rates or UseActualRate is set) or the override's
        /// billing rate.
        /// </summary>
        private double CalculateAmountForTechnician(string BillingStyle, double Rate, double HoursWorked, double OvertimeHours, bool UseActualRate)
        {

            double ReturnInt = 0;
            double REALrate = 0;
            double HoursWorkedAfterOT = 0;
            double OvertimeHoursNewRate = 0;

            if (BillingStyle == "Flat Technician Amount")
            {
                ReturnInt = Rate;
            }
            else
            {
                if (BillingStyle == "Override Rate an Hour")
                {
                    REALrate = Rate;
                }
                else if (IsWarrantyInvoice && myWarr.Labor_Specific_Rate_Use)
                {
                    REALrate = myWarr.Labor_Specific_Rate;
                }
                else if (myOv.Billing_Rate_Method == "Technician Rates" || UseActualRate == true)
                {
                    REALrate = Rate;
                }
                else
                {
                    REALrate = myOv.Billing_Rate;
                }
                // HoursWorked includes the overtime hours, so the regular hours are the total
                // minus the overtime.
                HoursWorkedAfterOT = HoursWorked;
                OvertimeHoursNewRate = OvertimeHours;

                HoursWorkedAfterOT = HoursWorkedAfterOT - OvertimeHoursNewRate;
                double OT_PercentOver = myOv.Overtime_PercentOver;

                HoursWorkedAfterOT = System.Math.Round(HoursWorkedAfterOT, 2);
                OvertimeHoursNewRate = System.Math.Round(OvertimeHoursNewRate, 2);

                // Overtime hours are billed at the rate times Overtime_PercentOver, rounded to
                // cents first. Example: 10 hours with 2 overtime at rate 50 and factor 1.5 gives 8
                // × 50 + 75 × 2 = 550.
                ReturnInt = System.Math.Round(HoursWorkedAfterOT * REALrate + System.Math.Round(REALrate * OT_PercentOver, 2) * OvertimeHoursNewRate, 2);
            }
            return ReturnInt;
        }
    }
}
