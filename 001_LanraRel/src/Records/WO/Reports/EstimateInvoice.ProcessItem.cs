/*
 * Turns one source item row into a line on the estimate or invoice, prices its labor, parts and
 * shipping, and adds the results to the document's running totals. Process_Item reads the row at
 * onRow of dsTemp's first table and fills a new row for dsFinal's first table. It then calls
 * Process_OSR and Process_Service and adjusts labor for kit set prices, added or estimated hours,
 * warranty, currency and discount. After that it calls Process_Parts and writes or merges a
 * subtotal row in dsFinal's second table. A run of consecutive items that share one labor kit can
 * be merged: their amounts are added to the display row at intLastRowHeader and to the last
 * subtotal row instead of creating new rows. Many amounts live in class fields shared with the
 * helper calls, and the kit logic compares against strPrevItem_KitName, written only at the very
 * end, so each call depends on the state left by the one before.
 */
using System;
using System.Data;
using CalvaTia.Math;
using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
    public partial class EstimateInvoice
    {
        /// <summary>
        /// onRow indexes the source row in dsTemp.Tables[0], and it also looks one row ahead when
        /// deciding a kit header. onID identifies the item for the kit lookups, the helper calls
        /// and the subtotal row's wo_estimate_id.
        /// </summary>
        private void Process_Item(int onRow, long onID)
        {
            // bNoCharge later zeroes shop labor, OSR labor and OSR parts, while bFlat zeroes only
            // shop labor. blnCounts decides whether this item's hours reach totLaborShop_Hours.
            // The branches that set the first two flags are mutually exclusive, so at most one of
            // them is ever true.
            bool bNoCharge = false;
            bool bFlat = false;
            string tmpKitName = "";
            string tmpWarranty = "";
            double dblFlatQty = 0;
            bool blnCounts = true;

            // These shipping amounts are class fields, so they are cleared per item before this
            // row's inbound shipping is added. Apart from this reset, the out and OSR shipping
            // fields are only zeroed or converted in this method, so any non-zero value they have
            // later comes from the helper calls made in between.
            dblShipIn = 0;
            dblShipIn_Taxable = 0;
            dblShipOut = 0;
            dblShipOut_Taxable = 0;
            dblShipInOSR = 0;
            dblShipInOSR_Taxable = 0;
            dblShipOutOSR = 0;
            dblShipOutOSR_Taxable = 0;

            // dr is not added to the display table until the not-combining branch near the end; a
            // merged kit item never adds it.
            DataRow dr = dsFinal.Tables[0].NewRow();
            DataRow dr2 = dsTemp.Tables[0].Rows[onRow];
            int i;

            // Gives every column of the new row the value myBlank supplies, so columns this method
            // never assigns still hold something, and checks such as the warranty_name test in the
            // header see that value.
            for (i = 0; i < dr.Table.Columns.Count; i++)
            {
                myBlank.SetField(dsFinal, dr, i);
            }

            //Overrides for Autherized column
            if (IsEstimate == false && dr2["owner_auth"].ToString() != "Yes")
            {
                // The first matching branch wins. On invoices, any authorization other than "Yes",
                // including blank, makes the item no charge; on estimates only an explicit "No"
                // does. For example, an estimate row with blank authorization and billing "No
                // Charge" falls through to the last branch and gets bFlat.
                bNoCharge = true;
                bFlat = false;
            }
            else if (IsEstimate == false && dr2["billing_method"].ToString() == "No Charge")
            {
                // Billing method "No Charge" sets bFlat, not bNoCharge, so shop labor is dropped
                // but OSR labor and parts stay priced.
                bNoCharge = false;
                bFlat = true;
            }
            else if (IsEstimate == true && dr2["owner_auth"].ToString() == "No")
            {
                bNoCharge = true;
                bFlat = false;
            }
            else if (IsEstimate == true && dr2["billing_method"].ToString() == "No Charge")
            {
                bNoCharge = false;
                bFlat = true;
            }

            dr["wo_estimate_id"] = dr2["id"];
            dr["avconnect_id"] = dr2["avc_squawk_id"];
            dr["item_num"] = dr2["item_num"];
            // Reports progress for each item while the document is built.
            FireUpdate_PrintingStatus("Processing Item #" + dr2["item_num"].ToString());

            dr["category"] = dr2["status"];
            dr["department"] = dr2["depart"];
            dr["labor_kit"] = dr2["labor_kit"];
            dr["grouping"] = dr2["grouping"];
            dr["labor_kit"] = dr2["labor_kit"];
            dr["billing_type"] = dr2["billing_method"];

            // hours_actual is overwritten later with the billed hours (dblShopHrs), while
            // hours_raw keeps the worked hours exactly as recorded on the row.
            dr["hours_actual"] = dr2["hours_worked"];
            dr["hours_raw"] = dr2["hours_worked"];
            dr["hours_estimated"] = dr2["est_hours"];

            // warranty_name is filled only when the row uses its warranty; otherwise it keeps the
            // blank value, which the header logic relies on.
            if (Convert.ToBoolean(dr2["warranty_use"]))
            {
                dr["warranty_name"] = dr2["warranty"].ToString();
            }

            dr["customer_name"] = dr2["bill_to"].ToString();
            dr["owner_auth"] = dr2["owner_auth"].ToString();
            dr["ata_code"] = dr2["ata_code"].ToString();

            try
            {
                // If created_on cannot be parsed, the row falls back to 2000-01-01, so the column
                // always holds a date.
                dr["date_created"] = DateTime.Parse(dr2["created_on"].ToString());
            }
            catch (Exception excpErr1)
            {
                dr["date_created"] = DateTime.Parse("2000-01-01");
            }

            dblShipIn = dblShipIn + Convert.ToDouble(dr2["shipping_in"]);
            // Inbound shipping counts as taxable only when the work order's Tax_ShipIn option is
            // set.
            if (myOv.Tax_ShipIn == true) dblShipIn_Taxable = dblShipIn_Taxable + dblShipIn;

            tmpWarranty = dr2["warranty"].ToString();
            // The warranty is loaded into myWarr only on non-warranty invoices. On a warranty
            // invoice this load is skipped, so the myWarr values read later are the ones already
            // held in it.
            if (IsWarrantyInvoice == false && tmpWarranty != "")
            {
                myWarr.Load(myOv.PrimaryKey, tmpWarranty);
            }
            tmpKitName = dr2["labor_kit"].ToString();

            int intSimpleKitPref = GetKitDisplayPreference(tmpKitName);
            //Simple - 0, Combined - 1, Item Numbers - 2

            if (AlsoBreakDownByDepartment == true)
            {
                // Combining is decided here. It happens only when departments are not broken out,
                // this item continues the same non-empty kit as the previous item, bOrderStatus is
                // false and the invoice is not part-only. Example: items 3 and 4 both in kit "A"
                // with preference 1 makes item 4 merge into item 3's rows. With preference 0, item
                // 4 merges only if the global combine option is also on.
                bInCombineKitMode = false;
            }
            else if (tmpKitName == strPrevItem_KitName && tmpKitName != "" && bOrderStatus == false && IsPartOnlyInvoiceMode == false)
            {
                if ((myOptions.WO_Invoice_Show_CombineLaborKits && intSimpleKitPref == 0) || intSimpleKitPref == 1)
                {
                    bInCombineKitMode = true;
                    // Records that at least one kit merge took place during this document.
                    lkit_is_at_least_one = true;
                }
                else
                {
                    bInCombineKitMode = false;
                }
            }
            else
            {
                bInCombineKitMode = false;
            }

            if (NEVER_GROUP_KITS)
            {
                // This switch turns kit grouping off entirely. It clears the kit on the source row
                // itself and in tmpKitName, so every later kit branch is skipped, and it switches
                // the global combine option off for the rest of the run. intSimpleKitPref was
                // already computed from the original kit name.
                myOptions.WO_Invoice_Show_CombineLaborKits = false;
                myOptions.IsDirty = false;
                bInCombineKitMode = false;
                dr2["labor_kit"] = "";
                tmpKitName = "";
            }

            if (dsFinal.Tables[1].Rows.Count == 0)
            {
                // With no subtotal row yet there is nothing to merge into, so the item must start
                // its own display and subtotal rows.
                bInCombineKitMode = false;
            }

            dr["is_simple_laborkit"] = false;

            // The first row of a kit shown as one combined line uses the kit description instead
            // of the item's discrepancy. The description is taken from the row, then from the
            // labor kit records. If both are empty, placeholder text says whether the kit lacks a
            // description or does not exist.
            if (tmpKitName != "" && bInCombineKitMode == false && ((myOptions.WO_Invoice_Show_CombineLaborKits && intSimpleKitPref == 0) || intSimpleKitPref == 1))
            {
                string strKitDesc = "";
                strKitDesc = dr2["lkit_descrip"].ToString();
                if (strKitDesc == "")
                {
                    strKitDesc = LanraRel.Records.Kits.LaborKits.GetKitDescription(dbString, tmpKitName);
                }
                if (strKitDesc == "")
                {
                    if (LanraRel.Records.Kits.LaborKits.DoesKitExist(dbString, tmpKitName) == true)
                    {
                        dr["discrep"] = "(Labor Kit \"" + tmpKitName + "\" does not have a description.)";
                    }
                    else
                    {
                        dr["discrep"] = "(Labor Kit \"" + tmpKitName + "\" does not exist in the Labor Kits database.)";
                    }
                }
                else
                {
                    dr["discrep"] = strKitDesc;
                }
                dr["is_simple_laborkit"] = true;
                dr["caction"] = dr2["caction"].ToString();
            }
            else
            {
                dr["discrep"] = dr2["discrep"].ToString();
                dr["caction"] = dr2["caction"].ToString();
            }

            // The raw columns keep the untouched text before claim numbers, ATA codes, notes and
            // technician times are appended below.
            dr["discrep_raw"] = dr2["discrep"].ToString();
            dr["caction_raw"] = dr2["caction"].ToString();

            if (tmpKitName != strPrevItem_KitName)
            {
                // When the kit changes, the kit-level set prices from the previous kit are
                // cleared. Within the same kit they carry over, so later items can see the set
                // labor price recorded on the kit's first item.
                lkit_setlabor = 0;
                lkit_setlabor_use = false;

                lkit_setparts = 0;
                lkit_setparts_use = false;
            }

            if (IsWarrantyInvoice && dr2["warranty_claim"].ToString() != "")
            {
                // AddLineToString appends the claim number as a new line of the corrective action.
                dr["caction"] = Formatting.AddLineToString(dr["caction"].ToString(), "*Claim Number: " + dr2["warranty_claim"].ToString());
            }

            if (bShowATACodes == true && dr2["ata_code"].ToString() != "")
            {
                dr["caction"] = Formatting.AddLineToString(dr["caction"].ToString(), "*ATA Code: " + dr2["ata_code"].ToString());
            }

            if (myOptions.WO_Estimate_ShowCorrectiveAction == true && IsEstimate == true)
            {
                // On estimates with this option, the corrective action, including any claim or ATA
                // lines just added, is placed under the discrepancy after a blank line.
                dr["discrep"] = dr["discrep"].ToString() + "\r\n\r\n" + dr["caction"].ToString();
            }

            // The labor, hours and OSR fields read after these two calls are not reset anywhere in
            // this method, so their values come from these calls or from earlier state. The
            // combine flag is passed through to both calls.
            Process_OSR(dr2, dr, onID, bInCombineKitMode);

            Process_Service(dr2, dr, onID, bInCombineKitMode);

            // Notes appear when the global option is on outside part-only mode, or whenever the
            // row sets show_notes. Estimates put them under the discrepancy, and invoices put them
            // under the corrective action.
            if ((bShowItemNotes == true && IsPartOnlyInvoiceMode == false) || Convert.ToBoolean(dr2["show_notes"]) == true)
            {
                if (dr2["item_notes"].ToString() != "")
                {
                    if (IsEstimate == true)
                    {
                        dr["discrep"] = Formatting.AddLineToString(dr["discrep"].ToString(), "---\r\nNotes:\r\n" + dr2["item_notes"].ToString());
                    }
                    else
                    {
                        dr["caction"] = Formatting.AddLineToString(dr["caction"].ToString(), "---\r\nNotes:\r\n" + dr2["item_notes"].ToString());
                    }
                }
            }

            // Removes "<br>" tags and then trims a leading carriage return, which can appear when
            // the first appended line went onto empty text.
            dr["discrep"] = Formatting.TrimTopCarriageReturn(dr["discrep"].ToString().Replace("<br>", ""));
            dr["caction"] = Formatting.TrimTopCarriageReturn(dr["caction"].ToString().Replace("<br>", ""));

            // Flat billing replaces shop labor with flat_rate times quantity, and a quantity of
            // zero or less counts as 1. For example, rate 150 with quantity 0 gives 150, and with
            // quantity 2 gives 300. The taxable amount is cleared here and set again further down
            // if the item is taxable.
            if (dr2["billing_method"].ToString() == "Flat")
            {
                dblShopLabor = 0;
                dblShopLabor_Taxable = 0;

                dblFlatQty = Convert.ToDouble(dr2["flat_rate_qty"]);
                if (dblFlatQty <= 0)
                {
                    dblFlatQty = 1;
                }
                dblShopLabor = Convert.ToDouble(dr2["flat_rate"]) * dblFlatQty;

            }

            // Snapshot of labor before the labor discount; later zeroing steps clear this value
            // too, but the discount itself never does.
            dblShopLabor_BeforeDiscount = dblShopLabor;

            // Whether this item is the first of its kit is asked of the database per item rather
            // than taken from strPrevItem_KitName.
            bool bIsFirst = Estimate.LaborKit_IsItemFirstInKit(dbString, onID);

            if (tmpKitName != "")
            {
                // A kit with a set labor price charges the whole price on its first item and zero
                // on the others. For example, a set price of 500 over three items gives 500, 0 and
                // 0. The price is remembered in lkit_setlabor for the rest of the kit.
                if (Convert.ToBoolean(dr2["lkit_labor_price_use"]) == true)
                {
                    if (bIsFirst == true)
                    {
                        dblShopLabor = Convert.ToDouble(dr2["lkit_labor_price"]);
                        dblShopLabor_BeforeDiscount = dblShopLabor;
                        lkit_setlabor = dblShopLabor;
                        lkit_setlabor_use = true;
                    }
                    else
                    {
                        dblShopLabor = 0;
                        dblShopLabor_BeforeDiscount = 0;
                        dblShopLabor_Taxable = 0;
                    }
                }

                if (Convert.ToBoolean(dr2["lkit_parts_price_use"]) == true)
                {
                    // A set parts price is added once to the before-discount parts totals on the
                    // kit's first item. The final before-discount step skips this kit's own parts
                    // for that reason.
                    if (bIsFirst == true)
                    {
                        lkit_setparts = Convert.ToDouble(dr2["lkit_parts_price"]);
                        lkit_setparts_use = Convert.ToBoolean(dr2["lkit_parts_price_use"]);
                        if (lkit_setparts_use == true)
                        {
                            dblShopParts_Retail_BeforeDiscount += lkit_setparts;
                            totPartsShop_BeforeDiscount += lkit_setparts;
                        }
                    }
                }
            }

            // lkit_onfirstiteminkit is true only when this item starts a non-empty kit that
            // differs from the previous item. When the kit continues and a set labor price was
            // recorded, this item's labor is zeroed again whatever bIsFirst said.
            lkit_onfirstiteminkit = false;
            if (tmpKitName == strPrevItem_KitName)
            {
                if (lkit_setlabor_use == true)
                {
                    dblShopLabor = 0;
                    dblShopLabor_BeforeDiscount = 0;
                }
            }
            else if (tmpKitName != "")
            {
                lkit_onfirstiteminkit = true;
            }

            // Taxable labor mirrors labor only for taxable items, and it is recomputed after each
            // later change to labor.
            if (Convert.ToBoolean(dr2["item_taxable"]) == true)
            {
                dblShopLabor_Taxable = dblShopLabor;
            }

            // No-charge clears all labor and OSR parts; shop parts are handled separately by
            // Process_Parts, which is told about no-charge below.
            if (bNoCharge == true)
            {
                dblShopLabor = 0;
                dblShopLabor_BeforeDiscount = 0;
                dblShopLabor_Taxable = 0;

                dblOSR_Labor = 0;
                dblOSR_Labor_Taxable = 0;
                dblOSR_Parts = 0;
                dblOSR_Parts_Taxable = 0;
            }
            else if (bFlat == true)
            {
                dblShopLabor = 0;
                dblShopLabor_BeforeDiscount = 0;
                dblShopLabor_Taxable = 0;
            }

            //Begin Addition Hours

            double dblAddedWorkHours = 0;
            double dblAddedHrRateUsed = 0;
            double dblAddedLaborCost = 0;

            // Inspection hours from the work order are added to hourly, authorized items for which
            // has_final is positive. The rate is the item's special rate if it is used and
            // positive, else the estimated technician rate under "Technician Rates", else the
            // standard billing rate. Example: 1.5 added hours at 90 adds 135.00 to labor and 1.5
            // to the hours.
            if (myOv.WO_AddedHours_Inspection > 0 && Convert.ToInt32(dr2["has_final"]) > 0 && dr2["billing_method"].ToString() == "Hourly" && dr2["owner_auth"].ToString() == "Yes")
            {
                dblAddedWorkHours = System.Math.Round(myOv.WO_AddedHours_Inspection, 2);
                dblAddedHrRateUsed = 0;
                dblAddedLaborCost = 0;

                if (Convert.ToBoolean(dr2["special_hr_rate_use"]) == true && Convert.ToDouble(dr2["special_hr_rate"]) > 0)
                {
                    dblAddedHrRateUsed = Convert.ToDouble(dr2["special_hr_rate"]);
                }
                else if (myOv.Billing_Rate_Method == "Technician Rates")
                {
                    dblAddedHrRateUsed = myOv.TechRate_Estimated_BillingRate;
                }
                else
                {
                    dblAddedHrRateUsed = myOv.Billing_Rate;
                }

                dblAddedLaborCost = System.Math.Round(dblAddedWorkHours * dblAddedHrRateUsed, 2);

                dblShopHrs = System.Math.Round(myOv.WO_AddedHours_Inspection + dblShopHrs, 2);
                dblShopLabor += dblAddedLaborCost;
                if (Convert.ToBoolean(dr2["item_taxable"]) == true)
                {
                    dblShopLabor_Taxable = dblShopLabor;
                }
            }

            //End Addition Hours

            //Begin Bill Estimated Hours
            if (bBillEstHrsIfMoreThanHrsWorked == true && dblShopHrs < Convert.ToDouble(dr2["est_hours"]) && dr2["billing_method"].ToString() == "Hourly" && dr2["owner_auth"].ToString() == "Yes")
            {
                // If the billed hours are still below est_hours, the shortfall is billed at the
                // same choice of rate and the hours are raised to the estimate. Because this runs
                // after the inspection hours, those hours count toward the estimate. Example:
                // estimate 4, worked 2.5, inspection 1 leaves a shortfall of 0.5, which adds 50.00
                // at a rate of 100.
                dblAddedWorkHours = System.Math.Round(Convert.ToDouble(dr2["est_hours"]) - dblShopHrs, 2);

                dblAddedHrRateUsed = 0;
                dblAddedLaborCost = 0;

                if (Convert.ToBoolean(dr2["special_hr_rate_use"]) == true && Convert.ToDouble(dr2["special_hr_rate"]) > 0)
                {
                    dblAddedHrRateUsed = Convert.ToDouble(dr2["special_hr_rate"]);
                }
                else if (myOv.Billing_Rate_Method == "Technician Rates")
                {
                    dblAddedHrRateUsed = myOv.TechRate_Estimated_BillingRate;
                }
                else
                {
                    dblAddedHrRateUsed = myOv.Billing_Rate;
                }

                dblAddedLaborCost = System.Math.Round(dblAddedWorkHours * dblAddedHrRateUsed, 2);

                // The billed hours become exactly est_hours, so hours_actual and the subtotal show
                // the estimate.
                dblShopHrs = Convert.ToDouble(dr2["est_hours"]);
                dblShopLabor += dblAddedLaborCost;
                if (Convert.ToBoolean(dr2["item_taxable"]) == true)
                {
                    dblShopLabor_Taxable = dblShopLabor;
                }
            }
            //End Bill Estimated if More than hours worked

            if (Convert.ToBoolean(dr2["warranty_use"]) == true && dr2["warranty"].ToString() != "" && IsPartOnlyInvoiceMode == false)
            {
                // On a warranty invoice, each category the warranty does not pay is cleared, so
                // only what the warranty covers remains on it.
                if (IsWarrantyInvoice == true)
                {
                    //Show all that pays in the warranty invoice!
                    if (myWarr.Pays_Labor == false)
                    {
                        dblShopLabor = 0;
                        dblShopLabor_BeforeDiscount = 0;
                        dblShopLabor_Taxable = 0;

                        dblOSR_Labor = 0;
                        dblOSR_Labor_Taxable = 0;
                        dblOSR_Labor_Cost = 0;

                        lkit_setlabor_use = false;
                        lkit_setlabor = 0;
                    }
                    if (myWarr.Pays_Ship == false)
                    {
                        dblShipIn = 0;
                        dblShipIn_Taxable = 0;
                        dblShipOut = 0;
                        dblShipOut_Taxable = 0;
                        dblShipInOSR = 0;
                        dblShipInOSR_Taxable = 0;
                        dblShipOutOSR = 0;
                        dblShipOutOSR_Taxable = 0;
                    }
                    if (myWarr.Pays_Parts == false)
                    {
                        dblOSR_Parts = 0;
                        dblOSR_Parts_Cost = 0;
                        dblOSR_Parts_Taxable = 0;

                        lkit_setparts = 0;
                        lkit_setparts_use = false;
                    }
                }
                else if (IsWarrantyInvoice == false)
                {
                    // On a normal invoice, or on an estimate with OnEstimate_DoNotAddWarrTotals, a
                    // category is cleared when the warranty pays it. It is also cleared when the
                    // row's bill_to differs from BreakDown_CustomerName. So an amount survives
                    // only if the warranty does not pay it and the item bills to that customer.
                    if (IsEstimate == false || (IsEstimate == true && OnEstimate_DoNotAddWarrTotals == true))
                    {
                        //Warranty Pays
                        if (myWarr.Pays_Labor == true || (myWarr.Pays_Labor == false && dr2["bill_to"].ToString() != BreakDown_CustomerName))
                        {
                            dblShopLabor = 0;
                            dblShopLabor_BeforeDiscount = 0;
                            dblShopLabor_Taxable = 0;

                            dblOSR_Labor = 0;
                            dblOSR_Labor_Taxable = 0;
                            dblOSR_Labor_Cost = 0;

                            lkit_setlabor_use = false;
                            lkit_setlabor = 0;
                        }

                        if (myWarr.Pays_Ship == true || (myWarr.Pays_Ship == false && dr2["bill_to"].ToString() != BreakDown_CustomerName))
                        {
                            dblShipIn = 0;
                            dblShipIn_Taxable = 0;
                            dblShipOut = 0;
                            dblShipOut_Taxable = 0;
                            dblShipInOSR = 0;
                            dblShipInOSR_Taxable = 0;
                            dblShipOutOSR = 0;
                            dblShipOutOSR_Taxable = 0;
                        }

                        if (myWarr.Pays_Parts == true || (myWarr.Pays_Parts == false && dr2["bill_to"].ToString() != BreakDown_CustomerName))
                        {
                            dblOSR_Parts = 0;
                            dblOSR_Parts_Cost = 0;
                            dblOSR_Parts_Taxable = 0;

                            lkit_setparts = 0;
                            lkit_setparts_use = false;
                        }
                    }
                }

                //Convert to Primary Currency
                if (IsWarrantyInvoice == false && IsPrimaryCustomer == true)
                {
                    // For the primary customer on non-warranty invoices, each category the
                    // warranty does not pay is converted with ConvertCurrency when the warranty's
                    // currency differs from the document currency.
                    if (myWarr.Pays_Labor == false && currency_Name != myWarr.Currency)
                    {
                        dblShopLabor = ConvertCurrency(dblShopLabor);
                        dblShopLabor_BeforeDiscount = ConvertCurrency(dblShopLabor_BeforeDiscount);
                        dblShopLabor_Taxable = ConvertCurrency(dblShopLabor_Taxable);

                        dblOSR_Labor = ConvertCurrency(dblOSR_Labor);
                        dblOSR_Labor_Taxable = ConvertCurrency(dblOSR_Labor_Taxable);
                        dblOSR_Labor_Cost = ConvertCurrency(dblOSR_Labor_Cost);
                    }

                    if (myWarr.Pays_Ship == false && currency_Name != myWarr.Currency)
                    {
                        dblShipIn = ConvertCurrency(dblShipIn);
                        dblShipIn_Taxable = ConvertCurrency(dblShipIn_Taxable);
                        dblShipOut = ConvertCurrency(dblShipOut);
                        dblShipOut_Taxable = ConvertCurrency(dblShipOut_Taxable);
                        dblShipInOSR = ConvertCurrency(dblShipInOSR);
                        dblShipInOSR_Taxable = ConvertCurrency(dblShipInOSR_Taxable);
                        dblShipOutOSR = ConvertCurrency(dblShipOutOSR);
                        dblShipOutOSR_Taxable = ConvertCurrency(dblShipOutOSR_Taxable);
                    }

                    if (myWarr.Pays_Parts == false && currency_Name != myWarr.Currency)
                    {
                        dblOSR_Parts = ConvertCurrency(dblOSR_Parts);
                        dblOSR_Parts_Cost = ConvertCurrency(dblOSR_Parts_Cost);
                        dblOSR_Parts_Taxable = ConvertCurrency(dblOSR_Parts_Taxable);
                    }
                }
            }

            if (IsPartOnlyInvoiceMode == true && Convert.ToBoolean(dr2["warranty_use"]) == true && dr2["warranty"].ToString() != "")
            {
                // In part-only mode the item takes the warranty's currency when the warranty has
                // one that differs from the document's; otherwise it takes the document currency.
                if (myWarr.Currency != currency_Name && myWarr.Currency != "")
                {
                    dr["currency_name"] = myWarr.Currency;
                    dr["currency_lcid"] = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString, myWarr.Currency);
                }
                else
                {
                    dr["currency_name"] = currency_Name;
                    dr["currency_lcid"] = currency_ID;
                }
            }
            else if (IsPartOnlyInvoiceMode == true)
            {
                dr["currency_name"] = currency_Name;
                dr["currency_lcid"] = currency_ID;
            }

            // The item currency fields are read from the row's currency columns, which only the
            // part-only branches above assign in this method.
            item_CurrencyName = dr["currency_name"].ToString();
            item_CurrencyID = Convert.ToInt32(dr["currency_lcid"]);

            // The labor discount applies only to shop labor, after every other adjustment, and
            // never on warranty invoices. The before-discount value keeps the amount from before
            // this step.
            if (myOv.Labor_Discount_Use && !IsWarrantyInvoice)
            {
                dblShopLabor = CalvaTia.Math.PricingCalcs.RetailAfterDiscountOff(dblShopLabor, true, myOv.Labor_Discount);
                if (Convert.ToBoolean(dr2["item_taxable"]) == true)
                {
                    dblShopLabor_Taxable = dblShopLabor;
                }
            }

            // Labor amounts are rounded to cents before they are stored and summed.
            dblShopLabor = System.Math.Round(dblShopLabor, 2);
            dblShopLabor_Taxable = System.Math.Round(dblShopLabor_Taxable, 2);

            dblOSR_Labor = System.Math.Round(dblOSR_Labor, 2);
            dblOSR_Labor_Taxable = System.Math.Round(dblOSR_Labor_Taxable, 2);

            // Replaces the recorded hours with the billed hours, including any inspection or
            // estimated-hours additions.
            dr["hours_actual"] = dblShopHrs;

            bool bShowHoursAllowed = true;

            // Hours are hidden according to the document type's own hide-all-hours option.
            if ((IsEstimate == true && myOptions.WO_Estimate_HideAllHours == true) || (IsEstimate == false && myOptions.WO_Invoice_HideAllHours == true))
            {
                bShowHoursAllowed = false;
            }

            // Unauthorized invoice items show "Rejected" and their hours are kept out of the hours
            // total. No-charge and flat items show a label, with hours added only when their
            // options allow. Flat items can show estimated hours instead. All numbers use the "n"
            // format.
            if (dr2["owner_auth"].ToString() != "Yes" && IsEstimate == false)
            {
                blnCounts = false;
                dr["hours_display"] = "Rejected";
            }
            else if (dr2["billing_method"].ToString() == "No Charge")
            {
                if (myOptions.WO_Invoice_Show_Hours_Flat && bShowHoursAllowed == true)
                {
                    dr["hours_display"] = "N/C - " + dblShopHrs.ToString("n");
                }
                else
                {
                    dr["hours_display"] = "N/C";
                }
            }
            else if (dr2["billing_method"].ToString() == "Flat")
            {
                if (myOptions.WO_Invoice_ShowEstimatedHours_ForFlatRate && bShowHoursAllowed == true)
                {
                    dr["hours_display"] = Convert.ToDouble(dr2["est_hours"]).ToString("n");
                }
                else if (myOptions.WO_Invoice_Show_Hours_Flat && bShowHoursAllowed == true)
                {
                    dr["hours_display"] = "Flat - " + dblShopHrs.ToString("n");
                }
                else
                {
                    dr["hours_display"] = "Flat";
                }
            }
            else if (bShowHoursAllowed)
            {
                //Normal
                dr["hours_display"] = dblShopHrs.ToString("n");
            }
            else
            {
                dr["hours_display"] = "";
            }

            // The header builds up in steps, for example "Item: 5 - Open (Warranty: W) (Grouping:
            // G)", then the item status on drafts.
            dr["item_header"] = "Item: " + dr2["item_num"].ToString();
            if (dr2["status"].ToString() != "")
            {
                dr["item_header"] = dr["item_header"].ToString() + " - " + dr2["status"].ToString();
            }
            // The warranty appears in the header only for items without a kit and outside warranty
            // invoices. bHideWarrantyWords drops the "Warranty:" label and keeps the name in
            // parentheses.
            if (dr["warranty_name"].ToString() != "" && dr2["labor_kit"].ToString() == "" && IsWarrantyInvoice == false)
            {
                if (bHideWarrantyWords == true)
                {
                    dr["item_header"] = dr["item_header"].ToString() + " (" + dr["warranty_name"].ToString() + ")";
                }
                else
                {
                    dr["item_header"] = dr["item_header"].ToString() + " (Warranty: " + dr["warranty_name"].ToString() + ")";
                }
            }
            if (dr2["grouping"].ToString() != "" && bNoGrouping == false)
            {
                dr["item_header"] = dr["item_header"].ToString() + " (Grouping: " + dr2["grouping"].ToString() + ")";
            }

            if (IsDraft == true && myOptions.WO_Invoice_IfDraftShowItemStatus == true)
            {
                dr["item_header"] = dr["item_header"].ToString() + " - " + dr2["item_status"].ToString();
            }

            // When combining is on and this item starts a kit row, the header is replaced by
            // "Item: n - Labor Kit: name" if the next source row belongs to another kit, that is,
            // the kit has just this item. On the last source row the look-ahead throws, and the
            // catch sets the same header. The replacement drops the status and grouping text.
            if (tmpKitName != "" && bInCombineKitMode == false && myOptions.WO_Invoice_Show_CombineLaborKits == true)
            {
                try
                {
                    if (dsTemp.Tables[0].Rows[onRow + 1]["labor_kit"].ToString() != tmpKitName)
                    {
                        dr["item_header"] = "Item: " + dr2["item_num"].ToString() + " - Labor Kit: " + tmpKitName;
                    }
                }
                catch (Exception excpErr)
                {
                    try
                    {
                        dr["item_header"] = "Item: " + dr2["item_num"].ToString() + " - Labor Kit: " + tmpKitName;
                    }
                    catch (Exception ex2)
                    {

                    }
                }

                try
                {
                    // The warranty name is appended after the kit header, so both show together.
                    if (dr2["warranty"].ToString() != "" && IsWarrantyInvoice == false)
                    {
                        dr["item_header"] = dr["item_header"] + " (Warranty: " + dr2["warranty"].ToString() + ")";
                    }
                }
                catch (Exception excpErr) { }
            }

            // labor_total combines shop and OSR labor; the two parts are also kept separately.
            dr["labor_total"] = dblShopLabor + dblOSR_Labor;
            dr["labor_justshop"] = dblShopLabor;
            dr["labor_justosr"] = dblOSR_Labor;

            if (bInCombineKitMode == false)
            {
                // For kit items starting a new display row, technician times are gathered across
                // the kit's item range. The range runs from this item number to the kit's last
                // item number, or covers just this item under preference 2. Hours are hidden when
                // the hide-all-hours or names-only option applies.
                if (dr2["labor_kit"].ToString() != "" && NEVER_GROUP_KITS == false)
                {
                    int intFirst = Convert.ToInt32(dr2["item_num"]);
                    int intLast = Estimate.LaborKit_GetLastItemNumber(dbString, myOv.PrimaryKey, intFirst, dr2["labor_kit"].ToString());

                    bool hideHours = false;
                    if ((IsEstimate == true && myOptions.WO_Estimate_HideAllHours == true) || (IsEstimate == false && myOptions.WO_Invoice_HideAllHours == true) || myOptions.WO_Invoice_Show_Technician_NamesOnly == true)
                    {
                        hideHours = true;
                    }

                    string strTimes = "";

                    if (myOptions.WO_Invoice_Show_CombineLaborKits && intSimpleKitPref == 0 || intSimpleKitPref == 1)
                    {
                        strTimes = Service.GetTechnicianTimeInfo(dbString, myOv.PrimaryKey, intFirst, intLast, hideHours);
                    }
                    else if (intSimpleKitPref == 2)
                    {
                        strTimes = Service.GetTechnicianTimeInfo(dbString, myOv.PrimaryKey, Convert.ToInt32(dr2["item_num"]), Convert.ToInt32(dr2["item_num"]), hideHours);
                    }
                    else
                    {
                        strTimes = "";
                    }

                    string strTimeAndCaction = dr["caction"].ToString();

                    // The technician times are appended to the corrective action only when the
                    // option to show them is on and the invoice is not part-only.
                    if (strTimes != "" && IsPartOnlyInvoiceMode == false && myOptions.WO_Invoice_Show_TechnicianTimes == true)
                    {
                        strTimeAndCaction = Formatting.AddLineToString(strTimeAndCaction, "---\r\n" + strTimes);
                        dr["caction"] = strTimeAndCaction;
                    }
                }

                // Each new display row gets the next sequential number. Its index is kept in
                // intLastRowHeader, so later items merged into the same kit can update this row.
                horiz_item_counter++;
                dr["auto_number"] = horiz_item_counter;

                dsFinal.Tables[0].Rows.Add(dr);
                intLastRowHeader = dsFinal.Tables[0].Rows.Count - 1;

                // Reset for each new display row.
                bDoneFirstPartForItem = false;
            }

            // Only no-charge items tell Process_Parts to drop charges; flat and normal items pass
            // false.
            if (bFlat == true)
            {
                Process_Parts(dr2, onID, false);
            }
            else
            {
                if (bNoCharge == true)
                {
                    Process_Parts(dr2, onID, true);
                }
                else
                {
                    Process_Parts(dr2, onID, false);
                }
            }

            // The work order's do-not-charge-shipping option clears every shipping amount after
            // parts processing, except on warranty invoices.
            if (IsWarrantyInvoice == false && myOv.Shipping_DoNotCharge == true)
            {
                dblShipIn = 0;
                dblShipInOSR = 0;
                dblShipOut = 0;
                dblShipOutOSR = 0;
                dblShipIn_Taxable = 0;
                dblShipInOSR_Taxable = 0;
                dblShipOut_Taxable = 0;
                dblShipOutOSR_Taxable = 0;
            }

            // The item total sums all labor, parts and shipping as they stand after every
            // adjustment. For example, labor 200, parts 80 and shipping in 15 give 295.
            dblTotal_Item = dblShopLabor + dblOSR_Labor + dblShopParts_Retail + dblOSR_Parts + dblShipIn + dblShipOut + dblShipInOSR + dblShipOutOSR;

            if (bShowDepartmentSubtotals == true)
            {
                // Department subtotals receive shipping in and out with their OSR shares already
                // combined.
                AddToDepartSum(dr2["depart"].ToString(), dblShopLabor, dblOSR_Labor, dblShopParts_Retail, dblOSR_Parts, dblShipIn + dblShipInOSR, dblShipOut + dblShipOutOSR);
            }

            // A new subtotal row is written when the item is not merged into a kit.
            // intFirstItem_Kit is remembered for the "Item: 3 to 5" kit header.
            if (bInCombineKitMode == false || dsFinal.Tables[1].Rows.Count == 0)
            {
                intFirstItem_Kit = Convert.ToInt32(dr2["item_num"]);
                lngPrevItem = onID;

                DataRow newrw = dsFinal.Tables["Horiz_ItemSubtotals"].NewRow();
                newrw["wo_estimate_id"] = onID;
                newrw["item_num"] = dr2["item_num"];
                newrw["department"] = dr2["depart"].ToString();
                newrw["labor"] = dblShopLabor + dblOSR_Labor;
                newrw["labor_justshop"] = dblShopLabor;
                newrw["labor_justosr"] = dblOSR_Labor;
                newrw["parts"] = dblShopParts_Retail + dblOSR_Parts;
                newrw["parts_justshop"] = dblShopParts_Retail;
                newrw["parts_justosr"] = dblOSR_Parts;
                newrw["hours_billed"] = dblShopHrs;
                newrw["shipping_in"] = dblShipIn + dblShipInOSR;
                newrw["shipping_out"] = dblShipOut + dblShipOutOSR;
                newrw["item_subtotal"] = dblTotal_Item;

                // When the row's warranty pays labor, the subtotal is attributed to the warranty
                // instead of the bill-to customer.
                if (Convert.ToBoolean(dr2["warranty_use"]) == true && dr2["warranty"].ToString() != "" && DoesWarrantyPayLabor(dr2["warranty"].ToString()) == true)
                {
                    newrw["customer_name"] = "";
                    newrw["warranty_name"] = dr2["warranty"].ToString();
                }
                else
                {
                    newrw["customer_name"] = dr2["bill_to"].ToString();
                    newrw["warranty_name"] = "";
                }

                newrw["taxable_labor"] = dblShopLabor_Taxable + dblOSR_Labor_Taxable;
                newrw["taxable_parts"] = dblOSR_Parts_Taxable + dblShopParts_Retail_Taxable;
                newrw["taxable_shipin"] = dblShipIn_Taxable + dblShipInOSR_Taxable;
                newrw["taxable_shipout"] = dblShipOut_Taxable + dblShipOutOSR_Taxable;

                newrw["labor_justosr_cost"] = dblOSR_Labor_Cost;
                newrw["parts_justosr_cost"] = dblOSR_Parts_Cost;
                newrw["parts_justshop_cost"] = dblShopParts_Cost;

                // Grouping columns start empty and zero on each new subtotal row.
                newrw["grouping"] = "";
                newrw["grouping_showtotals"] = false;
                newrw["grouping_labor"] = 0;
                newrw["grouping_parts"] = 0;
                newrw["grouping_shipping"] = 0;
                newrw["grouping_total"] = 0;
                newrw["grouping_num_items"] = 0;

                dsFinal.Tables[1].Rows.Add(newrw);
            }
            else
            {
                //Sum it up
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justshop"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justshop"]) + dblShopLabor;
                // When merging into a kit, every amount is added to the last subtotal row. The
                // labor and parts totals are recomputed from their just-updated shop and OSR
                // columns rather than added separately.
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justosr"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justosr"]) + dblOSR_Labor;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justshop"]) + Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justosr"]);

                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justshop"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justshop"]) + dblShopParts_Retail;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justosr"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justosr"]) + dblOSR_Parts;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justshop"]) + Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justosr"]);

                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["shipping_in"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["shipping_in"]) + dblShipIn + dblShipInOSR;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["shipping_out"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["shipping_out"]) + dblShipOut + dblShipOutOSR;

                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["item_subtotal"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["item_subtotal"]) + dblTotal_Item;


                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_labor"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_labor"]) + dblShopLabor_Taxable + dblOSR_Labor_Taxable;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_parts"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_parts"]) + dblOSR_Parts_Taxable + dblShopParts_Retail_Taxable;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_shipin"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_shipin"]) + dblShipIn_Taxable + dblShipInOSR_Taxable;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_shipout"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["taxable_shipout"]) + dblShipOut_Taxable + dblShipOutOSR_Taxable;

                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justosr_cost"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["labor_justosr_cost"]) + dblOSR_Labor_Cost;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justosr_cost"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justosr_cost"]) + dblOSR_Parts_Cost;
                dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justshop_cost"] = Convert.ToDouble(dsFinal.Tables[1].Rows[dsFinal.Tables[1].Rows.Count - 1]["parts_justshop_cost"]) + dblShopParts_Cost;

                // The kit's first display row is given a range header, for example "Item: 3 to 5 -
                // Labor Kit: A". It is rebuilt from scratch on every merged item, so the warranty
                // text is appended only once.
                dsFinal.Tables[0].Rows[intLastRowHeader]["item_header"] = "Item: " + intFirstItem_Kit + " to " + dr2["item_num"] + " - Labor Kit: " + tmpKitName;

                if (dr2["warranty"].ToString() != "" && IsWarrantyInvoice == false)
                {
                    dsFinal.Tables[0].Rows[intLastRowHeader]["item_header"] = dsFinal.Tables[0].Rows[intLastRowHeader]["item_header"] + " (Warranty: " + dr2["warranty"].ToString() + ")";
                }

                // Hours and labor accumulate on the kit's first display row. Its hours cell shows
                // "Kit: " with the total when flat hours are shown and hours are not hidden, and
                // "(Kit)" otherwise.
                dsFinal.Tables[0].Rows[intLastRowHeader]["hours_actual"] = Convert.ToDouble(dsFinal.Tables[0].Rows[intLastRowHeader]["hours_actual"]) + dblShopHrs;
                dsFinal.Tables[0].Rows[intLastRowHeader]["labor_total"] = Convert.ToDouble(dsFinal.Tables[0].Rows[intLastRowHeader]["labor_total"]) + dblShopLabor + dblOSR_Labor;
                dsFinal.Tables[0].Rows[intLastRowHeader]["labor_justshop"] = Convert.ToDouble(dsFinal.Tables[0].Rows[intLastRowHeader]["labor_justshop"]) + dblShopLabor;

                if (myOptions.WO_Invoice_Show_Hours_Flat)
                {
                    if ((IsEstimate == false && myOptions.WO_Invoice_HideAllHours == false) || (IsEstimate == true && myOptions.WO_Estimate_HideAllHours == false))
                    {
                        dsFinal.Tables[0].Rows[intLastRowHeader]["hours_display"] = "Kit: " + Convert.ToDouble(dsFinal.Tables[0].Rows[intLastRowHeader]["hours_actual"]).ToString("n");
                    }
                    else
                    {
                        dsFinal.Tables[0].Rows[intLastRowHeader]["hours_display"] = "(Kit)";
                    }
                }
                else
                {
                    dsFinal.Tables[0].Rows[intLastRowHeader]["hours_display"] = "(Kit)";
                }
            }

            // Running document totals. Hours are added only when blnCounts is still true, which
            // excludes unauthorized invoice items.
            totLaborOSR += dblOSR_Labor;
            totLaborOSR_Cost += dblOSR_Labor_Cost;
            totLaborShop += dblShopLabor;
            if (blnCounts == true) totLaborShop_Hours += dblShopHrs;
            totPartsOSR += dblOSR_Parts;
            totPartsOSR_Cost += dblOSR_Parts_Cost;
            totPartsShop += dblShopParts_Retail;
            totPartsShop_Cost += dblShopParts_Cost;
            totShipIn += dblShipIn + dblShipInOSR;
            totShipOut += dblShipOut + dblShipOutOSR;

            totTaxLabor += dblShopLabor_Taxable;
            totTaxLabor_OSR += dblOSR_Labor_Taxable;
            totTaxParts += dblShopParts_Retail_Taxable;
            totTaxParts_OSR += dblOSR_Parts_Taxable;
            totTaxShipIn += dblShipIn_Taxable + dblShipInOSR_Taxable;
            totTaxShipOut += dblShipOut_Taxable + dblShipOutOSR_Taxable;

            // Before-discount parts are added here only for items outside a kit, or in a kit
            // without a set parts price. A set parts price was already added once on the kit's
            // first item.
            totLaborShop_BeforeDiscount += dblShopLabor_BeforeDiscount;

            if (tmpKitName == "" || lkit_setparts_use == false)
            {
                totPartsShop_BeforeDiscount += dblShopParts_Retail_BeforeDiscount;
            }

            // Written last so the next call compares its kit against this item's kit; after
            // NEVER_GROUP_KITS this value is always empty.
            strPrevItem_KitName = tmpKitName;
        }
    }
}
