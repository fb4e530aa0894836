using System;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Records.WO;
using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
    public partial class EstimateInvoice
    {
        /// <summary>
        /// This will return other kit information pertinent to this work order, such as whether
        /// or not to display the kit name on the invoice
        /// </summary>
        /// <param name="kitname">The name of the kit to be examined for more info</param>
        /// <returns>0 or 1, depending whether kits should be posted, 1 meaning hidden, and
        /// 0 being the opposite</returns>
        private int GetKitDisplayPreference(string kitname)
        {
            // An empty kit name never matches a kit, so it gets the default 0 without searching.
            if (kitname == "")
            {
                return 0;
            }

            int ksp = 0;

            // FIND THE SPECIFIED KIT INFO IN THE DATABASE
            if (dtKitDisplayInfo.Rows.Count != 0)
            {
                for (int count = 0; count < dtKitDisplayInfo.Rows.Count; count++)
                {
                    // ONCE WE'VE FOUND A MATCH, RETURN THE DISPLAY PREFERENCE
                    if (dtKitDisplayInfo.Rows[count]["labor_kit"].ToString() == kitname)
                    {
                        // Only the first matching row counts; later duplicates of the same kit
                        // name are ignored.
                        ksp = Convert.ToInt32(dtKitDisplayInfo.Rows[count]["display_option"]);
                        break;
                    }
                }
            }
            // A kit not found in the table keeps the default 0, meaning it is shown.
            return ksp;
        }

        /// <summary>
        /// This will convert the specified value from one currency type into another
        /// </summary>
        /// <param name="val">Value in original currency</param>
        /// <param name="FromCurrency">Original currency's name</param>
        /// <param name="ToCurrency">Currency's name to convert into</param>
        /// <returns>Conversion rate given the two types of currency</returns>
        double ConvertCurrency(double val, string FromCurrency, string ToCurrency)
        {
            // THIS WILL CONVERT THE VALUE FROM ONE CURRENCY INTO ANOTHER BASED ON THE DATE THIS
            // WORK ORDER WAS COMPLETED... AND THEN WILL RETURN THAT CONVERSION AS A VALUE IN THE 
            // NEW CURRENCY TYPE
            if (FromCurrency != ToCurrency)
            {
                string tempDate = "";
                // A work order not yet completed is converted at today's rate; a completed one
                // uses the rate on its completion date.
                if (myOv.Date_Completed == "")
                {
                    tempDate = DateTime.Now.ToShortDateString();
                }
                else
                {
                    tempDate = myOv.Date_Completed;
                }
                // Identical currency names skip the rate lookup and return the value as it is.
                return Config.Currency_RatePerDay.Convert_Rate(dbString, val, FromCurrency, ToCurrency, tempDate);
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Converts from the warranty record's currency into the invoice currency, dated the same
        /// way as the other overload.
        /// </summary>
        double ConvertCurrency(double val)
        {
            if (currency_Name != myWarr.Currency)
            {
                string tempDate = "";
                if (myOv.Date_Completed == "")
                {
                    tempDate = DateTime.Now.ToShortDateString();
                }
                else
                {
                    tempDate = myOv.Date_Completed;
                }
                return LanraRel.Config.Currency_RatePerDay.Convert_Rate(dbString, val, myWarr.Currency, currency_Name, tempDate);
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// This will process the labor services performed as listed/detailed by techs
        /// </summary>
        /// <param name="drTemp">Label temp records</param>
        /// <param name="drFinal">Labor final records</param>
        /// <param name="onID">Work order id ##</param>
        private void Process_Service(DataRow drTemp, DataRow drFinal, long onID, bool InCombineKitMode)
        {
            string tempInfo = drFinal["caction"].ToString();

            string strInspection = "";
            string techname = "";
            double repair_hrs = 0.0d, overtime_hrs = 0.0d;
            double dblTempRate = 0.0d;
            string billingStyle = "";
            string theInfo = "";
            double tempLabor = 0.0d;
            double MinHrs = 0.0d;
            double tempHrs = 0.0d;
            bool bShowingRateForSpecialRateKit = false;

            // These totals are reset for every item, so they hold only this item's labour when the
            // method returns.
            dblShopLabor = 0.0d;
            dblShopLabor_Taxable = 0.0d;
            dblShopHrs = 0.0d;
            
            if (IsEstimate == true)
            {
                // IF WE'RE LOOKING AT THIS FROM AN ESTIMATE'S POINT OF VIEW, THEN 
                // WE MUST CALCULATE BY SIMPLY ASSUMING BY THE ESTIMATE HOURS AND
                // THE ESTIMATE RATE
                dblShopHrs = (double)drTemp["est_hours"];

                if (IsWarrantyInvoice == true)
                {
                    if (myWarr.DidFindRecord == true)
                    {
                        if (myWarr.Labor_Specific_Rate_Use == true)
                        {
                            // A warranty with its own labour rate overrides both the kit rate and
                            // the estimate rate, and returns before either is looked at.
                            dblShopLabor = myWarr.Labor_Specific_Rate * dblShopHrs;
                            return;
                        }
                    }
                }

                // IF THIS RATE SHOULD BE BASED OFF OF A SPECIFIC RATE KIT, THEN SHOW THIS RATE INSTEAD
                // OF THE STANDARD SHOP RATE
                if ((bool)drTemp["special_hr_rate_use"] == true)
                {
                    dblShopLabor = Convert.ToDouble(drTemp["special_hr_rate"]) * dblShopHrs;
                }
                else
                {
                    dblShopLabor = Convert.ToDouble(drTemp["est_rate"]) * dblShopHrs;
                }

                return;
            }


            // IF THIS IS NOT AN ESTIMATE, BUT ACTUALLY AN INVOICE... WE MUST DO A LITTLE MORE WORK, AS TECHNICIAN SERVICES
            // MUST BE CALCULATED

            DataView dv = new DataView(dsTemp.Tables[1]);
            // Only time entries of this item are summed; onID is a long, so the filter text is
            // always numeric.
            dv.RowFilter = "wo_estimate_id = " + onID;
            for (int count = 0; count < dv.Count; count++)
            {
                bShowingRateForSpecialRateKit = false;
                techname = dv[count]["tech"].ToString();
                // Override hours are added to the recorded hours before rounding, so a negative
                // override lowers the billed time.
                repair_hrs = Convert.ToDouble(dv[count]["time_hours"]) + Convert.ToDouble(dv[count]["time_hours_override"]);
                overtime_hrs = Convert.ToDouble(dv[count]["time_hours_overtime"]);
                billingStyle = dv[count]["billing_style"].ToString();


                // Hours are rounded to two places before billing and before summing, so the
                // displayed hours and the total agree.
                repair_hrs = Math.Round(repair_hrs,2);
                overtime_hrs = Math.Round(overtime_hrs, 2);

                totTotalHrs_Overtime = totTotalHrs_Overtime + overtime_hrs;
                // tempHrs gathers only this item's overtime, for the overtime note; the total
                // overtime field keeps growing across items.
                tempHrs = tempHrs + overtime_hrs;

                dblTempRate = Convert.ToDouble(dv[count]["rate"]);
                if ((bool)drTemp["special_hr_rate_use"] == true)
                {
                    if (billingStyle == "Standard Rate")
                    {
                        // The kit's special rate replaces only entries billed at "Standard Rate";
                        // other billing styles keep their own rate.
                        dblTempRate = (double)drTemp["special_hr_rate"];
                        bShowingRateForSpecialRateKit = true;
                    }
                }

                // BILL AT COST
                if (myOv.Internal_BillAtCost == true)
                {
                    // Billing at cost wins over a special kit rate, and the special rate line is
                    // then not shown.
                    dblTempRate = Convert.ToDouble(dv[count]["cost_per_hr"]);
                    bShowingRateForSpecialRateKit = false;
                }

                dblTempRate = Math.Round(dblTempRate, 2);

                if (myOptions.WO_Invoice_Show_Technician_NamesOnly == true || myOptions.WO_Invoice_HideAllHours == true)
                {
                    theInfo = Formatting.AddLineToString(theInfo, techname);
                }
                else
                {
                    theInfo = Formatting.AddLineToString(theInfo, techname + ": " + repair_hrs.ToString("n"));
                }

                tempLabor = tempLabor + CalculateAmountForTechnician(billingStyle, dblTempRate, repair_hrs, overtime_hrs, bShowingRateForSpecialRateKit);

                dblShopHrs = dblShopHrs + Math.Round(repair_hrs,2);
            }

            // The final sign-off line is added only for hourly, owner-authorised items with a
            // final inspection and added inspection hours, and only when full technician times are
            // shown.
            if (finalSignoffName != "" && myOptions.WO_Invoice_Show_TechnicianTimes == true && 
                myOptions.WO_Invoice_Show_Technician_NamesOnly == false && myOptions.WO_Invoice_HideAllHours == false &&
                myOv.WO_AddedHours_Inspection > 0 && Convert.ToInt32(drTemp["has_final"]) > 0 && drTemp["billing_method"].ToString() == "Hourly" &&
                drTemp["owner_auth"].ToString() == "Yes")
            {
                theInfo = Formatting.AddLineToString(theInfo, finalSignoffName + ": " + myOv.WO_AddedHours_Inspection.ToString("n"));
            }

            #region Min Hrs

            // GO THROUGH THIS IF MINIMUM HOURS FOUND
            if (dblShopHrs < myOv.Min_Hours && myOv.Min_Hours > 0)
            {
                DataView dvInvPages = new DataView(dsTemp.Tables[2]);
                dvInvPages.RowFilter = "wo_estimate_id = " + onID;
                // Items with outside repairs are not raised to the minimum unless always charging
                // the minimum is set.
                if (dvInvPages.Count == 0 || bAlwaysChargeMinHrs == true)
                {
                    MinHrs = myOv.Min_Hours;

                    // IF THIS KIT DISPLAYS A SPECIAL RATE, THEN SHOW THIS RATE INSTEAD
                    // OF THE STANDARD SHOP RATE
                    if (Convert.ToBoolean(drTemp["special_hr_rate_use"]) == true)
                    {
                        // The minimum replaces, rather than adds to, the labour summed from
                        // technicians, e.g. 1.5 hours worked with a 2 hour minimum at 80 bills
                        // 160.
                        tempLabor = MinHrs * Convert.ToDouble(drTemp["special_hr_rate"]);
                    }
                    else
                    {
                        if (myOv.Billing_Rate_Method == "Technician Rates")
                        {
                            tempLabor = MinHrs * dEstTechRate;
                        }
                        else
                        {
                            tempLabor = myOv.Billing_Rate * MinHrs;
                        }
                    }
                    // used to calculate shop hrs for minimum calculation, so that adjustments handled correctly
                    dblShopHrs = myOv.Min_Hours;
                }
            }

            #endregion

            #region Adjustments

            // ADJUSTMENTS
            double adjHrs;
            double adjRate;
            double checkHrs;
            double tempAmt;
            double adjMath;

            // A missing or non-numeric adjustment column throws and leaves labour without any
            // adjustment.
            try
            {
                // ADJUSTMENT HOURS TO BE USED
                adjHrs = Convert.ToDouble(drTemp["adjust_hrs"]);

                // ADJUSTMENT RATE
                adjRate = Convert.ToDouble(drTemp["adjust_rate"]);

                // CHECK TO SEE IF THE ADJUSTMENT DROPS THE HOURS BELOW THE MINIMUM
                checkHrs = Math.Round(dblShopHrs + adjHrs, 4);
                tempAmt = 0;
                if (adjHrs != 0)
                {
                    if (checkHrs < myOv.Min_Hours)
                    {
                        // An adjustment that would fall under the minimum is billed only for the
                        // gap from the minimum, e.g. minimum 2, 1.5 hours plus 0.25 gives 0.25 at
                        // the adjust rate.
                        adjMath = myOv.Min_Hours - checkHrs;
                        tempAmt = Math.Round(adjRate * adjMath, 2);

                        // IF WE ARE ADJUSTING NEGATIVE HOURS, THEN WE NEED TO SUBTRACT THE AMOUNT
                        if (adjHrs < 0.00)
                        {
                            // For a negative adjustment the gap is subtracted, and hours are
                            // clamped to the minimum.
                            tempAmt = tempAmt * -1;
                        }

                        dblShopHrs = myOv.Min_Hours;
                        tempLabor = tempLabor + tempAmt;
                    }
                    else
                    {
                        dblShopHrs = dblShopHrs + adjHrs;
                        tempAmt = Math.Round(adjRate * adjHrs, 2);
                        tempLabor = tempLabor + tempAmt;
                    }
                }
            }
            catch (Exception)
            {
                // NO ADJUSTMENTS FOUND
            }

            #endregion

            // dblShopLabor is left at zero for an estimate only if the estimate branch returned;
            // here it takes the invoice total.
            dblShopLabor = tempLabor;

            dvInspection.RowFilter = "fid = " + onID;
            DataRowView myDRView;
            if (dvInspection.Count == 0)
            {
                strInspection = "";

            }
            else
            {
                myDRView = dvInspection[0];
                strInspection = myDRView["info"].ToString();
            }


            // In combine kit mode only the totals are updated; the item's action text is left
            // unchanged.
            if (InCombineKitMode == false)
            {
                if (IsPartOnlyInvoiceMode == false)
                {
                    if (strInspection != "")
                    {
                        tempInfo = Formatting.AddLineToString(tempInfo, "\r\nInspection Information:" + strInspection);
                    }

                    if (tempHrs > 0 && HideOvertime != true)
                    {
                        // With "always hide overtime for flat rate" on, the overtime note is shown
                        // only for items not billed flat.
                        if (myOptions.WO_Invoice_AlwaysHideOvertime_FlatRate == false ||
                            (myOptions.WO_Invoice_AlwaysHideOvertime_FlatRate == true && drTemp["billing_method"].ToString() != "Flat"))
                        {
                            tempInfo = Formatting.AddLineToString(tempInfo, "\r\n*** This item includes " + tempHrs.ToString("n") + " hours of overtime ***");
                        }
                    }

                    if (myOptions.WO_Invoice_Show_TechnicianTimes == true)
                    {
                        if (theInfo != "" && bHideTimes == false)
                        {
                            // USEFUL FOR NOT DISPLAYING THIS INFORMATION IN THE INVOICE OR ESTIMATE TABLE IF THE ITEM SHOULD BE HIDDEN
                            if (drTemp["labor_kit"].ToString() == "" || (drTemp["labor_kit"].ToString() != "" && myOptions.WO_Invoice_Show_CombineLaborKits == false))
                            {
                                tempInfo = Formatting.AddLineToString(tempInfo, "---\r\n" + theInfo);
                            }
                        }
                    }

                    if (IsEstimate == false)
                    {

                        // IF THIS RATE SHOULD BE BASED OFF OF A SPECIFIC RATE KIT, THEN SHOW THIS RATE INSTEAD
                        // OF THE STANDARD SHOP RATE
                        if (bShowingRateForSpecialRateKit == true && myOptions.WO_Invoice_ShowSpecialHrRate == true)
                        {
                            if (bDoNotShowMoney == false)
                            {
                                // The hourly rate shown is the last technician's rate, and appears
                                // only when that entry used the kit's special rate.
                                tempInfo = Formatting.AddLineToString(tempInfo, "---\r\nHourly rate: " + dblTempRate.ToString("c"));
                            }
                        }
                    }
                }

                drFinal["caction"] = tempInfo;
            }
        }

        private void AddToOSROnlyTable(DataRowView dr, int ItemNum)
        {
            // Any failure to read or add a row is ignored, so an outside repair may be missing
            // from the export table without notice.
            try
            {
                DataRowCollection dsTableRows = dsFinal.Tables["OSR"].Rows;
                object[] NewRow = new object[17];

                NewRow[0] = ItemNum;
                NewRow[1] = dr["vendor"].ToString();
                NewRow[2] = dr["descrip"].ToString();
                NewRow[3] = dr["part_number"].ToString();
                NewRow[4] = dr["old_sn"].ToString();
                NewRow[5] = dr["new_sn"].ToString();
                NewRow[6] = dr["condition"].ToString();
                NewRow[7] = dr["invoice"].ToString();
                NewRow[8] = dr["po_num"].ToString();
                NewRow[9] = Convert.ToDouble(dr["labor_cost"]);
                NewRow[10] = Convert.ToDouble(dr["parts_cost"]);
                NewRow[11] = Convert.ToDouble(dr["labor_charge"]);
                NewRow[12] = Convert.ToDouble(dr["parts_charge"]);
                NewRow[13] = Convert.ToDouble(dr["ship_in"]);
                NewRow[14] = Convert.ToDouble(dr["ship_out"]);
                NewRow[15] = Convert.ToBoolean(dr["tax_labor"]);
                NewRow[16] = Convert.ToBoolean(dr["tax_parts"]);

                dsTableRows.Add(NewRow);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// This will process the outside services that are listed in the work order ##
        /// </summary>
        /// <param name="drTemp">Labor temp items</param>
        /// <param name="drFinal">Labor final items</param>
        /// <param name="onID">Work order id ##</param>
        private void Process_OSR(DataRow drTemp, DataRow drFinal, long onID, bool InCombineKitMode)
        {
            string tempInfo = drFinal["caction"].ToString();

            string strOSR = "";
            string vendor = "";
            string invoice;
            string strOSRNone = "";
            double labor;
            double parts;
            double labor_cost;
            double parts_cost;
            double ship_in;
            double ship_out;
            string osr_pnumber = "";
            string osr_newsn = "";
            string osr_summarize_vendor = "";

            double osr_worktotal = 0.0d;
            double osr_parttotal = 0.0d;
            double osr_shiptotal = 0.0d;

            // INITIALIZE LOCAL VARIABLES FOR CALCULATION PURPOSES
            dblOSR_Labor = 0.0d;
            dblOSR_Labor_Taxable = 0.0d;
            dblOSR_Parts = 0.0d;
            dblOSR_Parts_Taxable = 0.0d;
            dblOSR_Labor_Cost = 0.0d;
            dblOSR_Parts_Cost = 0.0d;


            DataView dvOSR = new DataView(dsTemp.Tables[2]);
            dvOSR.RowFilter = "wo_estimate_id = " + onID;
            // Sorting by vendor keeps each vendor's rows together, which the per-vendor subtotals
            // below depend on.
            dvOSR.Sort = "vendor ASC";
            for (int count = 0; count < dvOSR.Count; count++)
            {
                vendor = dvOSR[count]["vendor"].ToString();
                if (vendor == "")
                {
                    vendor = "(no name given)";
                }

                // HIDE THE VENDOR NAME?
                if (bHideOSRVendor == true)
                {
                    // With vendors hidden every row has an empty vendor name, so all rows merge
                    // into one subtotal group.
                    vendor = "";
                }

                invoice = dvOSR[count]["invoice"].ToString();
                labor = Convert.ToDouble(dvOSR[count]["labor_charge"]);
                parts = Convert.ToDouble(dvOSR[count]["parts_charge"]);
                labor_cost = Convert.ToDouble(dvOSR[count]["labor_cost"]);
                parts_cost = Convert.ToDouble(dvOSR[count]["parts_cost"]);
                ship_in = Convert.ToDouble(dvOSR[count]["ship_in"]);
                ship_out = Convert.ToDouble(dvOSR[count]["ship_out"]);
                osr_pnumber = dvOSR[count]["part_number"].ToString();
                osr_newsn = dvOSR[count]["new_sn"].ToString();

                if (IsExport == true)
                {
                    AddToOSROnlyTable(dvOSR[count], Convert.ToInt32(drTemp["item_num"]));
                }

                if (bSummarizeOSRByItemVendor == true)
                {
                    // On the last row the pending group is written out, and then the current row,
                    // either as its own group or added to the running group.
                    if (dvOSR.Count == (count + 1))
                    {
                        if (osr_summarize_vendor != vendor)
                        {
                            if (osr_summarize_vendor != "")
                            {
                                strOSR = SetOSRInfoToDisplay(strOSR, osr_summarize_vendor, osr_worktotal, osr_parttotal, osr_shiptotal, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, "");
                            }

                            osr_worktotal = 0;
                            osr_parttotal = 0;
                            osr_shiptotal = 0;
                            osr_summarize_vendor = vendor;

                            // The last row is added here and then again at the bottom of the loop;
                            // the loop ends right after, so the running totals are not used again.
                            osr_worktotal += labor;
                            osr_parttotal += parts;
                            osr_shiptotal += ship_in + ship_out;

                            strOSR = SetOSRInfoToDisplay(strOSR, osr_summarize_vendor, osr_worktotal, osr_parttotal, osr_shiptotal, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, "");
                        }
                        else
                        {
                            osr_worktotal += labor;
                            osr_parttotal += parts;
                            osr_shiptotal += ship_in + ship_out;

                            strOSR = SetOSRInfoToDisplay(strOSR, osr_summarize_vendor, osr_worktotal, osr_parttotal, osr_shiptotal, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, "");
                        }
                    }
                    else
                    {
                        // On a vendor change the finished group is written out before the totals
                        // restart for the new vendor.
                        if (osr_summarize_vendor != vendor)
                        {
                            if (osr_summarize_vendor != "")
                            {
                                strOSR = SetOSRInfoToDisplay(strOSR, osr_summarize_vendor, osr_worktotal, osr_parttotal, osr_shiptotal, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, "", osr_pnumber, osr_newsn);
                            }

                            // The current row is not added here; it is added at the bottom of the
                            // loop with every row.
                            osr_worktotal = 0;
                            osr_parttotal = 0;
                            osr_shiptotal = 0;
                            osr_summarize_vendor = vendor;
                        }
                    }
                }

                if (myOptions.WO_Invoice_Hide_InvoiceNumForOSR == true)
                {
                    strOSRNone = SetOSRInfoToDisplay(strOSRNone, vendor, labor, parts, ship_in + ship_out, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, "", osr_pnumber, osr_newsn);
                }
                else
                {
                    strOSRNone = SetOSRInfoToDisplay(strOSRNone, vendor, labor, parts, ship_in + ship_out, bSummarizeOSRSubtotals, bShowOSRShipping, bDoNotShowMoney, invoice, osr_pnumber, osr_newsn);
                }

                // INDICATES THAT WE SHOULD SHOW A DESCRIPTION
                if (myOptions.WO_Invoice_Show_OSRWorkDescription == true)
                {
                    if (dvOSR[count]["descrip"].ToString() != "")
                    {
                        strOSRNone = strOSRNone + "\r\n   (" + dvOSR[count]["descrip"].ToString() + ")";
                    }
                }

                dblOSR_Labor = dblOSR_Labor + labor;
                dblOSR_Parts = dblOSR_Parts + parts;

                dblOSR_Labor_Cost = dblOSR_Labor_Cost + labor_cost;
                dblOSR_Parts_Cost = dblOSR_Parts_Cost + parts_cost;

                if (Convert.ToBoolean(dvOSR[count]["tax_labor"]) == true)
                {
                    dblOSR_Labor_Taxable = dblOSR_Labor_Taxable + labor;
                }

                if (Convert.ToBoolean(dvOSR[count]["tax_parts"]) == true)
                {
                    dblOSR_Parts_Taxable = dblOSR_Parts_Taxable + parts;
                }


                // These running totals feed the per-vendor subtotals; the dbl totals above are the
                // item totals.
                osr_worktotal = osr_worktotal + labor;
                osr_parttotal = osr_parttotal + parts;
                osr_shiptotal = osr_shiptotal + ship_in + ship_out;

                // Shipping is added to totals that are not reset here, so they build up over every
                // item.
                dblShipInOSR = dblShipInOSR + Convert.ToDouble(dvOSR[count]["ship_in"]);

                if (myOv.Tax_ShipIn_OSR == true)
                {
                    dblShipInOSR_Taxable = dblShipInOSR_Taxable + Convert.ToDouble(dvOSR[count]["ship_in"]);
                }

                dblShipOutOSR = dblShipOutOSR + Convert.ToDouble(dvOSR[count]["ship_out"]);

                if (myOv.Tax_ShipOut_OSR == true)
                {
                    dblShipOutOSR_Taxable = dblShipOutOSR_Taxable + Convert.ToDouble(dvOSR[count]["ship_out"]);
                }
            }

            // IF WE'RE TO SUMMARIZE THIS OSR LIST, THEN WE MUST CLEAR THE NONE-SUMMARIZED 
            // OSR LIST TO BE USED AFTER WE DISPLAYED THE LAST VENDOR NAME SUBTOTALS
            if (bSummarizeOSRByItemVendor == true)
            {
                // In summary mode the per-vendor text replaces the per-row list that was built
                // anyway.
                strOSRNone = strOSR;
            }

            if (strOSRNone != "")
            {
                if (myOptions.WO_Invoice_Show_CombineLaborKits == false || drTemp["labor_kit"].ToString() == "")
                {
                    if (bDoNotShowOSR == false && IsPartOnlyInvoiceMode == false)
                    {
                        if (myOptions.WO_Invoice_Hide_OSRIfAuthNo == false || (myOptions.WO_Invoice_Hide_OSRIfAuthNo == true && drTemp["owner_auth"].ToString() != "No"))
                        {
                            if (IsEstimate == false)
                            {
                                // On invoices the outside repairs go into the action text; on
                                // estimates into the discrepancy text.
                                drFinal["caction"] = Formatting.AddLineToString(tempInfo, "Outside Repair:\r\n" + strOSRNone);
                            }
                            else
                            {
                                drFinal["discrep"] = Formatting.AddLineToString(drFinal["discrep"].ToString(), "Outside Repair:\r\n" + strOSRNone);
                            }
                        }
                    }
                }
            }
        }

        // THIS WILL SET THE INFORMATION FOR OSR DISPLAY - BY INVOICE 
        private string SetOSRInfoToDisplay(string ExistingOSRInfo, string VendorName, double Labor, double Parts, double ShipInOut, bool SummarizeOSRSubtotals, bool ShowShipping, bool DoNotShowMoney, string InvoiceNumber, string PartNumber, string Serial)
        {
            // IF NO INVOICE NUMBER IS SET, THEN JUST USE GENERAL SETTINGS
            if (InvoiceNumber != "" && VendorName == "")
            {
                // With no vendor name, as when vendors are hidden, the invoice number stands
                // alone.
                VendorName = InvoiceNumber;
            }
            else if (InvoiceNumber != "" && VendorName != "")
            {
                VendorName = VendorName + " - Invoice #" + InvoiceNumber;
            }

            string TheInfo = "";
            if (DoNotShowMoney == true)
            {
                TheInfo = VendorName;
            }
            else
            {
                // Subtotal mode shows a single amount; shipping is included unless ShowShipping is
                // false.
                if (SummarizeOSRSubtotals == true && ShowShipping != false)
                {
                    TheInfo = VendorName + ", Amount: " + (Labor + Parts + ShipInOut).ToString("n");
                }
                else if (SummarizeOSRSubtotals == true && ShowShipping == false)
                {
                    TheInfo = VendorName + ", Amount: " + (Labor + Parts).ToString("n");
                }
                else if (ShowShipping == true)
                {
                    TheInfo = VendorName + ", Labor: " + Labor.ToString("n") + ", Parts: " +
                                    Parts.ToString("n") + ", Shipping: " + ShipInOut.ToString("n");
                }
                else
                {
                    TheInfo = VendorName + ", Labor: " + Labor.ToString("n") + ", Parts: " +
                                    Parts.ToString("n");
                }
            }

            // SHOW THE PART NUMBER OF THIS ITEM WITHIN THE OSR LIST? (PER CLIENTS REQUESTS)
            if (bShowOSR_PNAndSerial == true)
            {
                if (PartNumber != "" || Serial != "")
                {
                    TheInfo = TheInfo + (PartNumber == "" ? "" : ", Part No.:" + PartNumber) + (Serial == "" ? "" : ", Serial No.:" + Serial);
                }
            }

            // REMOVE A LEADING ", "
            if (TheInfo.Length > 2 && TheInfo.Substring(0, 2) == ", ")
            {
                TheInfo = TheInfo.Substring(2);
            }

            // An empty line leaves the existing text as it is.
            if (TheInfo != "")
            {
                TheInfo = Formatting.AddLineToString(ExistingOSRInfo, TheInfo);
            }
            else
            {
                TheInfo = ExistingOSRInfo;
            }
            return TheInfo;
        }

        /// <summary>
        /// Overload for callers with no part number or serial; both are passed as empty.
        /// </summary>
        private string SetOSRInfoToDisplay(string ExistingOSRInfo, string VendorName, double Labor, double Parts, double ShipInOut, bool SummarizeOSRSubtotals, bool ShowShipping, bool DoNotShowMoney, string InvoiceNumber)
        {
            string PartNumber = "";
            string Serial = "";
            return SetOSRInfoToDisplay(ExistingOSRInfo, VendorName, Labor, Parts, ShipInOut, SummarizeOSRSubtotals, ShowShipping, DoNotShowMoney, InvoiceNumber, PartNumber, Serial);
        }

        /// <summary>
        /// This will process the parts that are given as part of the job ##
        /// </summary>
        /// <param name="drTemp">Label temp items</param>
        /// <param name="onID">Work orde id #</param>
        /// <param name="ItemIsNoCharge">Whether this item is not charged</param>
        private void Process_Parts(DataRow drTemp, long onID, bool ItemIsNoCharge)
        {
            dblShopParts_Cost = 0.0d;
            dblShopParts_Retail = 0.0d;
            dblShopParts_Retail_BeforeDiscount = 0.0d;
            dblShopParts_Retail_Taxable = 0.0d;

            DataView dvParts = new DataView(dsTemp.Tables[3]);
            // Loose parts are written before kits, so the first part of an item is always a loose
            // part when the item has one.
            dvParts.RowFilter = "fid = " + onID;

            // PROCESS INDIVIDUAL PARTS
            ActuallyProcessParts(onID, dvParts, drTemp, ItemIsNoCharge);

            // PROCESS PARTS KITS AND SET PARTS (IF PRESENT)
            StartProcessPartsKits(onID, drTemp, ItemIsNoCharge);
        }

        /// <summary>
        /// Will start processing the pats kits given in the work order id #
        /// </summary>
        /// <param name="onID">Work order id #</param>
        private void StartProcessPartsKits(long onID, DataRow drTemp, bool ItemIsNoCharge)
        {
            // VARIABLES USED IN THIS SUB
            string kit = "";
            string kSummaryRow;
            bool bHidePartsFromKitSp;

            // SELECT ALL PARTS THAT APPLY TO THIS WORK ORDER, FROM THE KIT
            DataView dvKits = new DataView(dsTemp.Tables[4]);
            dvKits.RowFilter = "fid = " + onID;
            dvKits.Sort = "part_number ASC";


            DataView dvKitsInside;
            double[] kitPricingInfo;
            double kpn_cost = 0.0d;
            double kpn_cost_rate = 0.0d;
            double kpn_cost_rate_plain = 0.0d;
            double kpn_retail_taxable = 0.0d;
            double kit_shippingIn = 0.0d;
            double kit_shippingOut = 0.0d;
            double kpn_retail_before_discount = 0.0d;
            double quantity_needed = 0.0d;
            double kit_quantitySub = 0.0d;
            bool bDoCalcProfitMargin = false;

            // IF THIS ITEM SHOULD NOT BE DISPLAYED (BASED ON HIDE VS COMBINE KITS IN INVOICE DISPLAY)
            if (drTemp["labor_kit"].ToString() != "" && myOptions.WO_Invoice_Show_PartsOnLaborKits == false &&
                AlsoBreakDownByDepartment == false)
            {
                // Parts of a labour kit are hidden unless the options show them or a department
                // breakdown needs each row.
                bHidePartsFromKitSp = true;
            }
            else
            {
                bHidePartsFromKitSp = false;
            }

            // NEVER SHOW THIS WITH INVISIBLE PARTS FOR ACCOUNTING
            if (IsForAccounting == true)
            {
                // Accounting output always needs every part row, so hiding is switched off
                // whatever the display options say.
                bHidePartsFromKitSp = false;
            }

            // NOW THAT WE'VE GOT ALL THE PARTS THAT APPLY TO THIS WORK ORDER, CALCULATE, AND DISPLAY
            for (int count = 0; count < dvKits.Count; count++)
            {
                // GET THE PART NUMBER
                kit = dvKits[count]["part_number"].ToString();

                // GET THE PART NUMBER REFERENCE INFO
                dvKitsInside = new DataView(dsTemp.Tables[5]);
                // Picks only the parts inside this kit row, not the kit overview rows themselves.
                dvKitsInside.RowFilter = "kit_ov_is = 0 AND kit_part_is = 1 AND kit_part_ov_id = " + dvKits[count]["id"].ToString();
                dvKitsInside.Sort = "part_number ASC";

                // SHOW SPECIAL PRICING ONLY HERE - NO OTHER ASPECTS OF THIS REPORT
                kitPricingInfo = CalculateCostRetailForPartsKit(drTemp, dvKitsInside, ItemIsNoCharge);
                kit_shippingIn = kitPricingInfo[4];
                kit_shippingOut = kitPricingInfo[5];
                kpn_retail_before_discount = kitPricingInfo[6];

                // ONCE WE'VE GOT THIS INFO, LOOP THROUGH THIS DATAVIEW AND ACTUALLY DISPLAY THESE PARTS -- FIRST
                // THE KITS THEMSELVES, THEN IF REQUESTED, THE INDIVIDUAL PARTS OR THE KITS AS WELL
                if (Convert.ToBoolean(dvKits[count]["kit_ov_price_use"]) == true)
                {
                    // THE VARIABLE TO INDICATE THE QUANTITY TO BE USED FOR CALCULATION PURPOSES HERE
                    if (IsEstimate == true)
                    {
                        quantity_needed = (double)dvKits[count]["qty_needed"];
                    }
                    else
                    {
                        quantity_needed = (double)dvKits[count]["qty_used"];
                    }

                    // IF WE'RE CALCULATING MARGIN, THEN WE SHOULD CALCULATE MARGIN BASED ON PARTS COST
                    // THAT IS SOMETIMES DIFFERENT FROM PARTS COST SET AT THE OVERVIEW LEVEL -- WE INDICATE
                    // THIS BY SETTING THE BCALCPROFITMARGIN VARIABLE TO FALSE - AND RECALCING THE MARGIN ON
                    // THIS PARTICULAR CALCULATED KIT

                    // CALCULATE THE DISCOUNT HERE, IF NECESSARY
                    if (myOv.Parts_Discount_Use == true && myOv.Parts_Discount_IsOverCost == true)
                    {
                        // Discount over cost prices the kit from the cost summed from its inside
                        // parts rather than the kit's own cost column; that summed cost is not
                        // added to the parts cost total on this path.
                        kitPricingInfo = CalculatePartsPricing(drTemp, quantity_needed, Convert.ToDouble(kitPricingInfo[0]),
                            Convert.ToDouble(dvKits[count]["retail_price"]), Convert.ToBoolean(dvKits[count]["taxable"]),
                            Convert.ToDouble(dvKits[count]["discount"]), Convert.ToBoolean(dvKits[count]["discount_use"]),
                            kit_shippingIn, kit_shippingOut, ItemIsNoCharge);
                    }
                    else
                    {
                        // Without a discount over cost, the kit is priced from its own cost
                        // column, and kpn_cost is added to the parts cost total after the loop.
                        kitPricingInfo = CalculatePartsPricing(drTemp, quantity_needed, Convert.ToDouble(dvKits[count]["cost"]),
                            Convert.ToDouble(dvKits[count]["retail_price"]), Convert.ToBoolean(dvKits[count]["taxable"]),
                            Convert.ToDouble(dvKits[count]["discount"]), Convert.ToBoolean(dvKits[count]["discount_use"]),
                            kit_shippingIn, kit_shippingOut, ItemIsNoCharge);
                    }

                    // IF THIS IS AN ESTIMATE, THEN RECALCULATE FROM THE DEFAULT PART PRICING FOR THIS KIT TO ACCOUNT FOR
                    // UPDATED PRICING INFO
                    if (IsEstimate == true)
                    {
                        // For estimates the cost is replaced by the kit's current general unit
                        // cost times the needed quantity, so the estimate follows present pricing.
                        kitPricingInfo[0] = LanraRel.Records.Kits.PartsKits.GeneralPricingInfo(dbString, dvKits[count]["part_number"].ToString())[0];
                        kitPricingInfo[0] = kitPricingInfo[0] * quantity_needed;
                    }

                    kpn_cost = kitPricingInfo[0];
                    kpn_cost_rate = kitPricingInfo[1];
                    kpn_cost_rate_plain = kitPricingInfo[2];
                    kpn_retail_taxable = kitPricingInfo[3];
                    kit_shippingIn = kitPricingInfo[4];
                    kit_shippingOut = kitPricingInfo[5];
                    kpn_retail_before_discount = kitPricingInfo[6];
                }
                else
                {
                    kpn_cost = kitPricingInfo[0];
                    // Without an overridden kit price the summed retail (slot 2) is used both as
                    // the rate and as the plain rate.
                    kpn_cost_rate = kitPricingInfo[2];
                    kpn_cost_rate_plain = kitPricingInfo[2];
                    kpn_retail_taxable = kitPricingInfo[3];
                }

                // CREATE PART'S ACTUAL RECORD
                if (bHidePartsFromKitSp == false)
                {
                    // KEEP TRACK OF OUR ITEMS' KIT DETAILS
                    if (myOptions.WO_Invoice_Show_ExpandPartsKits == true)
                    {
                        kSummaryRow = "(parts kit)";
                    }
                    else
                    {
                        kSummaryRow = dvKits[count]["descrip"].ToString();
                    }

                    // THE VARIABLE TO INDICATE THE QUANTITY TO BE USED FOR CALCULATION PURPOSES HERE
                    if (IsEstimate == true)
                    {
                        quantity_needed = (double)dvKits[count]["qty_needed"];
                    }
                    else
                    {
                        quantity_needed = (double)dvKits[count]["qty_used"];
                    }

                    // HANDLE ITEMS THAT DID NOT HAVE ANY QUANTITY - NEEDED ENTERED
                    try
                    { 
                        // Uses the needed quantity even on invoices; a value that cannot be cast
                        // to double falls back to 0.
                        kit_quantitySub = (double)dvKits[count]["qty_needed"];
                    }
                    catch(Exception)
                    {
                        // NOT VERY IMPORTANT HERE
                        kit_quantitySub = 0;
                    }

                    // INDICATES WE SHOULD NOT SHOW THE PART LIST IF SET
                    if (lkit_setparts_use == true)
                    {
                        // With set parts in use the kit row is written with zero price, so the
                        // parts are not charged a second time through this row.
                        kpn_cost_rate = 0.0d;
                        kpn_cost_rate_plain = 0.0d;
                    }

                    if (Convert.ToBoolean(dvKits[count]["kit_ov_price_use"]) == true)
                    {
                        CreatePartsRecord(onID, Convert.ToInt32(drTemp["item_num"]), kit_quantitySub, quantity_needed, "", kit,
                            true, false, kSummaryRow, kSummaryRow, Convert.ToBoolean(dvKits[count]["taxable"]), "", kpn_cost_rate,
                            kpn_cost_rate_plain, kit_shippingIn, kit_shippingOut, 0.0d, Convert.ToBoolean(dvKits[count]["kit_ov_price_use"]),
                            dvKits[count]["inspect_po"].ToString(), dvKits[count]["date_added"].ToString());
                    }
                    else
                    {
                        CreatePartsRecord(onID, Convert.ToInt32(drTemp["item_num"]), kit_quantitySub, quantity_needed, "", kit,
                            true, false, kSummaryRow, kSummaryRow, Convert.ToBoolean(dvKits[count]["taxable"]), "", kpn_cost_rate,
                            kpn_cost_rate_plain, kit_shippingIn, kit_shippingOut, kpn_cost, Convert.ToBoolean(dvKits[count]["kit_ov_price_use"]),
                            dvKits[count]["inspect_po"].ToString(), dvKits[count]["date_added"].ToString());
                    }


                    // LOOP THROUGH THIS DATABVIEW FOR THIS SPECIFIC WORK ORDER PART KIT RECORD, FOR FULL KIT BREAKDOWN DISPLAY
                    if (myOptions.WO_Invoice_Show_ExpandPartsKits == true || IsForAccounting == true)
                    {
                        for (int count2 = 0; count2 < dvKitsInside.Count; count2++)
                        {
                            // SAME AS ABOVE
                            if (IsEstimate == true)
                            {
                                quantity_needed = (double)dvKitsInside[count2]["qty_needed"];
                            }
                            else
                            {
                                quantity_needed = (double)dvKitsInside[count2]["qty_used"];
                            }

                            // SHOW COST INFO HERE?
                            if (Convert.ToBoolean(dvKits[count]["kit_ov_price_use"]) == true)
                            {
                                // Inside parts of an overridden-price kit carry no margin of their
                                // own, because the kit price, not their retail, is what is
                                // charged.
                                bDoCalcProfitMargin = false;
                            }
                            else
                            {
                                bDoCalcProfitMargin = true;
                            }

                            // HANDLE ITEMS THAT DID NOT HAVE ANY QUANTITY - NEEDED ENTERED
                            try
                            { 
                                kit_quantitySub = (double)dvKits[count]["qty_needed"];
                            }
                            catch(Exception)
                            {
                                // NOT VERY IMPORTANT HERE
                                kit_quantitySub = 0;
                            }
                            
                            // Inside parts are written with unit price 0 and no shipping; their
                            // subtotal and cost are the quantity times the unit retail and cost.
                            CreatePartsRecord(onID, Convert.ToInt32(drTemp["item_num"]), kit_quantitySub, quantity_needed,
                                dvKitsInside[count2]["unit_measure"].ToString(), dvKitsInside[count2]["part_number"].ToString(),
                                false, true, dvKitsInside[count2]["descrip"].ToString(),
                                dvKitsInside[count2]["descrip"].ToString(), Convert.ToBoolean(dvKitsInside[count2]["taxable"]),
                                dvKitsInside[count2]["new_sn"].ToString(), 0.0d, quantity_needed * Convert.ToDouble(dvKitsInside[count2]["retail_price"]),
                                0.0d, 0.0d, quantity_needed * Convert.ToDouble(dvKitsInside[count2]["cost"]), bDoCalcProfitMargin,
                                dvKitsInside[count2]["inspect_po"].ToString(), dvKitsInside[count2]["date_added"].ToString());
                        }
                    }
                }


                dblShopParts_Cost = dblShopParts_Cost + kpn_cost;
                dblShopParts_Retail = dblShopParts_Retail + kpn_cost_rate_plain;

                // KEEP TRACK OF OUR PARTS TAXABLE TRACKERS
                dblShopParts_Retail_Taxable = dblShopParts_Retail_Taxable + kpn_retail_taxable;

                dblShopParts_Retail_BeforeDiscount += kpn_retail_before_discount;

                // KEEP TRACK OF OUR SHIPPING CHARGES
                dblShipIn = dblShipIn + kit_shippingIn;
                if (myOv.Tax_ShipIn == true)
                {
                    dblShipIn_Taxable = dblShipIn_Taxable + kit_shippingIn;
                }

                dblShipOut = dblShipOut + kit_shippingOut;
                if (myOv.Tax_ShipOut == true)
                {
                    dblShipOut_Taxable = dblShipOut_Taxable + kit_shippingOut;
                }
            }
        }

        /// <summary>
        /// Creates a new record item for parts within an estimate or invoice
        /// </summary>
        /// <param name="onID">ID ## for work order</param>
        /// <param name="ItemNumber">The number of the item within this work order</param>
        /// <param name="QtyNeeded">The number of this part needed</param>
        /// <param name="Qty">The number of this part actually used</param>
        /// <param name="UnitMeasure">Unit measurement</param>
        /// <param name="PartNumber">The part number of item being processed, if one is given</param>
        /// <param name="IsKitOverview">Whether this part is of a kit overview type</param>
        /// <param name="IsPartInKit">Whether this individual item is part of a kit</param>
        /// <param name="Description">Verbose description of this item</param>
        /// <param name="Description_Simple">Shortened description of parts</param>
        /// <param name="IsTaxed">Whether this item was to be taxed or not</param>
        /// <param name="UnitPrice">The unit price for this item</param>
        /// <param name="Subtotal">Total cost - subtotal for parts</param>
        /// <param name="ShipIn">Ship in charge</param>
        /// <param name="ShipOut">Ship out charge</param>
        /// <param name="PartCost">Contextual part cost, for profit margin customizations</param>
        /// <param name="CalculateProfitMargin">Whether we should recalculate profit margin for this item</param>
        private void CreatePartsRecord(long onID, int ItemNumber, double QtyNeeded, double Qty, string UnitMeasure, string PartNumber, bool IsKitOverview, bool IsPartInKit, string Description, string Description_Simple, bool IsTaxed, string SerialNumber, double UnitPrice, double Subtotal, double ShipIn, double ShipOut, double PartCost, bool CalculateProfitMargin, string PurchaseOrder, string DateAdded)
        {
            bool bNewRowBool = true;
            DataRow drFinalPart;

            if (bDoneFirstPartForItem == false)
            {
                // The first part of an item reuses the row already at the end of the final table,
                // the item's own line, instead of adding a row; every later part of the same item
                // gets a new row.
                drFinalPart = dsFinal.Tables[0].Rows[dsFinal.Tables[0].Rows.Count - 1];
                bNewRowBool = false;
                bDoneFirstPartForItem = true;
            }
            else
            {
                drFinalPart = dsFinal.Tables[0].NewRow();

                // FORCE THIS ITEM INTO THE CORRECT KEY FIELD IF IN COMBINE KIT MODE
                if (bInCombineKitMode == true)
                {
                    // In combine kit mode parts are keyed to the previous item's id, so they land
                    // under the kit line they are combined into rather than under their own item.
                    drFinalPart["wo_estimate_id"] = lngPrevItem;
                }
                else
                {
                    drFinalPart["wo_estimate_id"] = onID;
                }
            }

            // THIS WILL KEEP ALL OF OUR KIT'S INDIVIDUAL PARTS INFORMATION NICE AND VISUALLY NEAT, 3 SPACES INDENTED
            // BETWEEN THE PART NUMBERS WITHIN A KIT (ONLY IF READING HORIZONTALLY)
            PartNumber = PartNumber.Trim();
            if (IsPartInKit == true && IsKitOverview == false)
            {
                // Only parts inside a kit are indented; the kit overview row itself and loose
                // parts keep the trimmed number.
                PartNumber = "   " + PartNumber;
            }

            // UPDATE THE REST OF THIS PART INFORMATION NOW
            drFinalPart["item_num"] = ItemNumber;
            drFinalPart["part_number"] = PartNumber;
            drFinalPart["part_qty"] = Qty;
            drFinalPart["part_qty_needed"] = QtyNeeded;
            drFinalPart["part_is_kit"] = IsKitOverview;
            drFinalPart["part_is_partofkit"] = IsPartInKit;
            drFinalPart["part_description"] = Description;
            drFinalPart["part_description_simple"] = Description_Simple;
            drFinalPart["part_unit_measure"] = UnitMeasure;
            drFinalPart["part_serial_number"] = SerialNumber;
            drFinalPart["part_taxed"] = IsTaxed;
            drFinalPart["part_price_unit"] = UnitPrice;
            drFinalPart["part_cost"] = PartCost;
            drFinalPart["part_price_subtotal"] = Subtotal;
            drFinalPart["part_shipping_in"] = ShipIn;
            drFinalPart["part_shipping_out"] = ShipOut;
            drFinalPart["part_shipping_total"] = ShipIn + ShipOut;

            // ALSO FROM THE CLIENT -- BREAK DOWN THIS REPORT'S INFORMATION BY DEPARTMENTS FOR
            // ACCOUNTING PURPOSES
            if (PurchaseOrder != "" && AlsoBreakDownByDepartment == true)
            {
                // Departments are looked up only when a purchase order is given and the department
                // breakdown is on; otherwise the column is left empty.
                drFinalPart["part_department"] = LanraRel.Records.PO.PO_Overview.Get_Department(dbString, PurchaseOrder, myOv.LocationID, myOv.CompanyName);
            }
            else
            {
                drFinalPart["part_department"] = "";
            }

            drFinalPart["part_added"] = DateAdded;


            // CALCULATE PROFIT MARGIN %
            if (CalculateProfitMargin == true)
            {
                // A zero subtotal or zero cost yields a margin of 0 instead of dividing by zero or
                // reporting a full 100% margin.
                if (Subtotal == 0 || PartCost == 0)
                {
                    drFinalPart["part_profit_margin"] = 0;
                }
                else if (myOv.No_Markup_Formula == true)
                {
                    // Markup = (Revenue / COGS) - 1
                    drFinalPart["part_profit_margin"] = Convert.ToDouble((Subtotal / PartCost) - 1);
                }
                else
                {
                    // Profit Margin = 1 - (COGS / Revenue)
                    drFinalPart["part_profit_margin"] = Convert.ToDouble(1 - (PartCost / Subtotal));
                }
            }
            else
            {
                drFinalPart["part_profit_margin"] = 0;
            }

            // INCREMENT INDICATING WE'VE IMPORTED THIS NUMBER OF PARTS
            number_of_parts++;

            // UPDATE HORIZONTAL VERTICAL DISPLAY, IF THIS IS A NEW ROW
            if (bNewRowBool == true)
            {
                // The counter advances only for rows added here, so a reused first row keeps the
                // number it already had.
                horiz_item_counter++;
                drFinalPart["auto_number"] = horiz_item_counter;
                drFinalPart["currency_name"] = item_CurrencyName;
                drFinalPart["currency_lcid"] = item_CurrencyID;
                dsFinal.Tables[0].Rows.Add(drFinalPart);
            }
        }
    }
}
