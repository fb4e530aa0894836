/*
 * Reads per-location settings from the database, one stored procedure per setting, each keyed by
 * the location ID sent as @loc_id. Every method builds a new SqlCommand that holds only that
 * parameter and passes it, with the connection string and a procedure name, to the
 * CalvaTia.Data.AccessSP helper that matches the wanted type: Boolean_SP, String_SP, Double_SP or
 * Table_SP. The methods share no state and cache nothing, so they can be called in any order and a
 * repeated call repeats the lookup. Two methods reshape the result: one turns a text code into a
 * ZebraLabel_WhichOne value, and one unpacks two flags from a table row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LanraRel.Config
{
    public partial class Options
    {
        /// <summary>
        /// Asks the Options_ZebraLabel_WhichOne procedure for a text size code and maps it to an
        /// enum value, with Zebra_2p25x4 for any code it does not recognise.
        /// </summary>
        public static ZebraLabel_WhichOne Parts_Labels_WhichZebraLabel(string ConnectionString, string LocationID)
        {
            // The command only carries the parameter. No connection or command text is set on it
            // here, because the helper gets the procedure name and connection string as separate
            // arguments.
            SqlCommand Cmd = new SqlCommand();
            // With a VarChar size of 50, ADO.NET sends at most the first 50 characters of the
            // location ID, so IDs must fit that width to match.
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Cmd.Parameters["@loc_id"].Value = LocationID;

            // The raw code comes back as text and is compared below; it is not trimmed or
            // normalised first.
            string Result = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_ZebraLabel_WhichOne", Cmd);
            // The command is disposed as soon as the helper returns, because nothing after this
            // point uses it.
            Cmd.Dispose();
            Cmd = null;

            ZebraLabel_WhichOne Result2 = ZebraLabel_WhichOne.Zebra_1x2;
            // This second assignment sets the value that applies when neither test below matches.
            // The Zebra_1x2 value above is replaced before anything reads it.
            Result2 = ZebraLabel_WhichOne.Zebra_2p25x4;

            // The == test is exact and case-sensitive: "2x3" gives Zebra_2x3, but "2X3", " 2x3" or
            // a null result match nothing and keep Zebra_2p25x4.
            if (Result == "2x3")
            {
                Result2 = ZebraLabel_WhichOne.Zebra_2x3;
            }
            else if (Result == "1x2") 
            {
                // Only the exact text "1x2" reaches this branch. For example, "4x6" or an empty
                // string skips both branches and returns Zebra_2p25x4.
                Result2 = ZebraLabel_WhichOne.Zebra_1x2;
            }

            return Result2;
        }
        /// <summary>
        /// Returns the Options_PO_CheckIn_IfOpen flag for the location, which tells the caller
        /// whether check-in is permitted while the PO status is open.
        /// </summary>
        public static bool PO__AllowCheckIn_IfStatusOpen(string ConnectionString, string LocationID)
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            // Boolean_SP turns the procedure's answer into a bool; how it treats a missing row is
            // decided by that helper, not here.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PO_CheckIn_IfOpen", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }

        /// <summary>
        /// Returns two flags read from one row of Options_WO_NoHrsInfo, in column order: index 0 is
        /// the row's first column and index 1 its second. Callers must read both positions in that
        /// order.
        /// </summary>
        public static bool[] WO__ShowNoHoursOnEstimateInvoice(string ConnectionString, string LocationID) 
        {
            // Both flags start false, so a location with no row returns [false, false] instead of
            // failing.
            bool[] ResultArray = new bool[2];
            ResultArray[0] = false;
            ResultArray[1] = false;

            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            // Unlike the flag lookups, this needs a whole table, because the two settings come
            // back as columns of one row.
            DataTable Results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_WO_NoHrsInfo", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            // Only the first row is read; any further rows are ignored.
            if (Results.Rows.Count>0) 
            {
                // Convert.ToBoolean takes bit or number values (non-zero gives true) and the
                // strings "True" or "False", but throws InvalidCastException on DBNull. For
                // example, a row (1, 0) gives [true, false].
                ResultArray[0] = Convert.ToBoolean(Results.Rows[0][0]);
                // Index 1 requires the procedure to return at least two columns; a one-column row
                // throws here.
                ResultArray[1] = Convert.ToBoolean(Results.Rows[0][1]);
            }
        
            // The table is disposed only after both values have been copied into the array, which
            // holds plain bools and does not depend on the table.
            Results.Dispose();
            Results = null;
        
            return ResultArray;
        }


        /// <summary>
        /// Reads the Options_ShowEstHrsForFlatRateItems flag, which decides whether estimated hours
        /// are printed for flat-rate items on work order invoices.
        /// </summary>
        public static bool WO__Invoice_ShowEstimatedHours_ForFlatRate(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ShowEstHrsForFlatRateItems", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_TechLog_ShowNoAmntGenerated flag. A true result means tech logs should
        /// leave out the amount generated.
        /// </summary>
        public static bool TechLogs__DoNotShowAmountGenerated(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_TechLog_ShowNoAmntGenerated", Cmd);
            Cmd.Dispose();
            Cmd = null;

            return Result;
        }
        /// <summary>
        /// Gets the Options_OTC_Inv_HidePONumber flag and returns the helper's value directly, with
        /// no local variable in between.
        /// </summary>
        public static bool OTC_Invoice_HidePONumbers(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTC_Inv_HidePONumber", Cmd);
        }


        /// <summary>
        /// Gets the Options_ShowLotNumber flag for invoices and returns it directly, in the same
        /// way as the method above.
        /// </summary>
        public static bool Invoice__ShowLotNumbers(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ShowLotNumber", Cmd);
        }


        /// <summary>
        /// Reads the Options_ComplianceRptsBottom flag, which decides whether compliance reports
        /// are placed at the bottom.
        /// </summary>
        public static bool Compliance__Reports_AtBottom(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ComplianceRptsBottom", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTCQuoteByDateCreated flag. It follows the same pattern as the invoice
        /// and parts PO sort-by-date lookups, but it is a separate setting with its own procedure.
        /// </summary>
        public static bool OTC_Quote_SortByDateCreate(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTCQuoteByDateCreated", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTC_NeverShowCCard flag; true means the credit card should be kept off
        /// the printout.
        /// </summary>
        public static bool OTC__NeverShowCreditCardOnPrintout(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTC_NeverShowCCard", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTCInvoiceByDateCreated flag. It is kept apart from the quote sort
        /// setting above, so the two can differ for one location.
        /// </summary>
        public static bool OTC_Invoice_SortByDateCreate(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTCInvoiceByDateCreated", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_DontAskTachTimes_WO flag, which the work order creation step can check
        /// to decide whether to skip its prompt.
        /// </summary>
        public static bool WO_DontAskTachTimes_OnCreate(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_DontAskTachTimes_WO", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_AllowOTJSignoffsByLimitedInspectors flag for the location.
        /// </summary>
        public static bool WO__AllowOTJSignoffs_LimitedInspectors(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_AllowOTJSignoffsByLimitedInspectors", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WO_NoAsk_Progressive flag; true means the work order should not ask
        /// whether the invoice is progressive.
        /// </summary>
        public static bool WO_DontAskIf_ProgressiveInvoice(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_NoAsk_Progressive", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_MParts_PhysInv_ShowCost flag, which decides whether cost is shown
        /// during physical inventory.
        /// </summary>
        public static bool MParts_PhysicalInventory_ShowCost(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_MParts_PhysInv_ShowCost", Cmd);
            Cmd.Dispose();
            Cmd = null;
            return Result;
        }

        /// <summary>
        /// Reads the Options_UseTwoWindowEnvelope flag, which picks between the two-window envelope
        /// layout and the other layout.
        /// </summary>
        public static bool Envelope__UseTwoWindows(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_UseTwoWindowEnvelope", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_LBook_NoTachOnJet flag for log book output.
        /// </summary>
        public static bool LogBook_DoNotShowTach_Jet(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_LBook_NoTachOnJet", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_LineInv_EnterGall flag; true means a gallon number is entered when
        /// line services are added to an invoice.
        /// </summary>
        public static bool LineServices__AddToInvoice_EnterGallonNumber(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_LineInv_EnterGall", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_PartsPOByDateCreated flag. This is the third sort-by-date setting,
        /// separate from the OTC quote and invoice ones.
        /// </summary>
        public static bool PO_Parts_SortByDateCreate(string ConnectionString, string LocationID)
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PartsPOByDateCreated", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }
        /// <summary>
        /// Reads the Options_MPartsUseManufNum flag, which decides whether parts use the
        /// manufacturer part number.
        /// </summary>
        public static bool Parts_UseManufacturerPartNum(string ConnectionString, string LocationID)
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_MPartsUseManufNum", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_MPartsAskForReasonQtyDel flag; true means a reason is requested when a
        /// quantity is deleted.
        /// </summary>
        public static bool Parts_AskForReason_MPQtyDelete(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_MPartsAskForReasonQtyDel", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_PartsLabelsShelfLife flag, which decides whether parts labels use
        /// shelf life.
        /// </summary>
        public static bool PartsLabels__UseShelfLife(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PartsLabelsShelfLife", Cmd);
            Cmd.Dispose();
            Cmd = null;
            
            return Result;
        }


        /// <summary>
        /// Returns the restock fee as a double straight from Double_SP. No scale, rounding or
        /// bounds are applied here, so callers get the number exactly as the procedure gives it.
        /// </summary>
        public static double OTC_Restock_Fee(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Options_OTCRestockFee", Cmd);
        }


        /// <summary>
        /// Returns the printer name text from Options_PO_LabelPrinter as given. Unlike the Zebra
        /// label lookup, this text is not mapped or checked here.
        /// </summary>
        public static string PO__DefaultLabelPrinter(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_PO_LabelPrinter", Cmd);
        }


        /// <summary>
        /// Returns the replacement label text from Options_OTC_UsageTaxRename unchanged, for
        /// callers to use wherever the usage tax name is shown.
        /// </summary>
        public static string OTC__UsageTaxRename(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_OTC_UsageTaxRename", Cmd);
        }


        /// <summary>
        /// Returns the Obbero ship code text from Options_Obbero_ShipCode unchanged.
        /// </summary>
        public static string Obbero__ShipCode(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_Obbero_ShipCode", Cmd);
        }


        /// <summary>
        /// Reads the Options_NonIndInspParts_NoNewRecords flag; true means no duplicate instances
        /// are added for parts that are not individually inspected.
        /// </summary>
        public static bool Parts_NonIndivInspect_DoNotAddDuplicateInstances(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NonIndInspParts_NoNewRecords", Cmd);
            Cmd.Dispose();
            
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTC_ShowShipTo_OnQuote flag, which decides whether the ship-to is
        /// shown on quotes.
        /// </summary>
        public static bool OTC__ShowShipTo_OnQuote(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTC_ShowShipTo_OnQuote", Cmd);
            Cmd.Dispose();
            
            return Result;
        }

        /// <summary>
        /// Reads the Options_NoAdvancedTaxChecking_WO flag; true means work orders skip the
        /// advanced tax checking.
        /// </summary>
        public static bool WO_NoAdvanceTaxChecking(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NoAdvancedTaxChecking_WO", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOMaintUpdateTimes_NoWOs flag used when maintenance times are updated.
        /// </summary>
        public static bool WO__Maint_UpdateTimes_CheckNoWos(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOMaintUpdateTimes_NoWOs", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_Online_UseMatrix flag, which decides whether online parts use the
        /// matrix.
        /// </summary>
        public static bool Parts_Online_UseMatrix(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_Online_UseMatrix", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_Parts_UpdateIndivRetailPriceUpdate flag, which decides whether an
        /// external price update also updates individual parts.
        /// </summary>
        public static bool Parts_ExternalPriceUpdate_DoIndividualParts(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_Parts_UpdateIndivRetailPriceUpdate", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_PO_Service_NoAskSerial flag; true means a service PO does not ask for
        /// a serial number.
        /// </summary>
        public static bool PO_Service_DoNotAsk_SerialNumber(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PO_Service_NoAskSerial", Cmd);
            Cmd.Dispose();
            
            return Result;
        }
        /// <summary>
        /// Reads the Options_PO_NoComplete flag; true means a PO cannot be completed while it still
        /// has open items.
        /// </summary>
        public static bool PO__DoNotAllowCompleteIfOpenItems(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PO_NoComplete", Cmd);
            Cmd.Dispose();
            return Result;
        }

        /// <summary>
        /// Reads the Options_UseShipToOnPO flag, which decides whether POs start with the ship-to
        /// filled in.
        /// </summary>
        public static bool PO__UseShipToByDefault(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_UseShipToOnPO", Cmd);
            Cmd.Dispose();
            return Result;
        }


        /// <summary>
        /// Reads the Options_MustApproveBeforeStatusChange flag; true means a PO needs approval
        /// before its status can change.
        /// </summary>
        public static bool PO__MustBeApprovedToChangeStatus(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_MustApproveBeforeStatusChange", Cmd);
            Cmd.Dispose();
            
            return Result;
        }
        /// <summary>
        /// Reads the Options_OTC_Inv_ExpandPKit flag, which decides whether parts kits are expanded
        /// on OTC invoices.
        /// </summary>
        public static bool OTC_Invoice_ExpandPartsKit(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTC_Inv_ExpandPKit", Cmd);
            Cmd.Dispose();
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTCCreate_UseCustomerName flag, which decides whether the customer
        /// name is shown during OTC creation.
        /// </summary>
        public static bool OTC_Create_ShowCustomerName(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTCCreate_UseCustomerName", Cmd);
            Cmd.Dispose();
            return Result;
        }

        /// <summary>
        /// Reads the Options_WO_NoInsertLKitName flag; true means the labor kit name is not
        /// inserted into the work order.
        /// </summary>
        public static bool WO_NoInsertLaborKitName(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_NoInsertLKitName", Cmd);
            Cmd.Dispose();
            
            return Result;
        }


        /// <summary>
        /// Reads the Options_WO_CustEst_NoCCards flag; true means credit cards are kept off work
        /// order estimates.
        /// </summary>
        public static bool WO_Estimate_DoNotShowCCards(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_CustEst_NoCCards", Cmd);
            Cmd.Dispose();
            
            return Result;
        }

        /// <summary>
        /// Reads the Options_WoDepartmentsUseRates flag, which decides whether work order
        /// departments use their own hourly rate.
        /// </summary>
        public static bool WO_Departments_UseRateHr(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WoDepartmentsUseRates", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOEst_DoNotTotalWarranty flag; true means warranty amounts are left
        /// out of estimate totals.
        /// </summary>
        public static bool WO_Estimate_DoNotTotalWarranty(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOEst_DoNotTotalWarranty", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOEstInv_BreakoutOSRAsItem flag, which decides whether OSR is listed
        /// as its own item on estimates and invoices.
        /// </summary>
        public static bool WO__EstimateInvoice_BreakoutOSR(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOEstInv_BreakoutOSRAsItem", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_AllowSignOff_NoCA flag; true means sign-offs are allowed when there is
        /// no Caction.
        /// </summary>
        public static bool WO__Allow_SignoffsIfNoCaction(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_AllowSignOff_NoCA", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }

        /// <summary>
        /// Reads the Options_WORO_NoStatusChangeAmongOpen flag; true means the status cannot change
        /// while open items remain.
        /// </summary>
        public static bool WORO_DoNotAllowStatusChange_AmongOpenItems(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORO_NoStatusChangeAmongOpen", Cmd);
            Cmd.Dispose();
            Cmd = null;
            
            return Result;
        }


        /// <summary>
        /// Reads the Options_ToWOContinuedAsOpen flag, which decides whether a status change to WO
        /// results in an open status.
        /// </summary>
        public static bool WORO__ChangeStatus_ToWO_ToOpen(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ToWOContinuedAsOpen", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_SignoffScreen_ShowTime flag, which decides whether the sign-offs
        /// screen shows the time.
        /// </summary>
        public static bool WO__SignoffsScreen_ShowTime(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_SignoffScreen_ShowTime", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WORO_NoEditStatus_WhenContinued flag; true means the status stays as
        /// it is after a continued item is added.
        /// </summary>
        public static bool WORO_DoNotChangeStatus_AfterAddingContinuedItem(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORO_NoEditStatus_WhenContinued", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOROWarrantyNoChangeAuthToYes flag; true means marking an item as
        /// warranty does not switch owner authorization to yes.
        /// </summary>
        public static bool WORO__OwnerAuthNoChangeToYesWhenMarkWarranty(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOROWarrantyNoChangeAuthToYes", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WO_AskForDateCompleted flag for work orders. The OTC method below
        /// reads a separate procedure, so the two settings can differ.
        /// </summary>
        public static bool WO__AskForDateCompleted(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_AskForDateCompleted", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_OTC_AskForDateCompleted flag, which is kept separate from the work
        /// order version above.
        /// </summary>
        public static bool OTC__AskForDateCompleted(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_OTC_AskForDateCompleted", Cmd);
            Cmd.Dispose();
            Cmd = null;
            return Result;
        }
        /// <summary>
        /// Reads the Options_WO_Invoice_ItemTotals_Right flag, which decides whether item totals
        /// are right-justified on work order invoices.
        /// </summary>
        public static bool WO_Invoice_RightJustifyItemTotals(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_Invoice_ItemTotals_Right", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOInvoice_EnvelopeHeader flag, which decides whether the work order
        /// invoice uses an envelope header.
        /// </summary>
        public static bool WO_Invoice_EnvelopeHeader(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvoice_EnvelopeHeader", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOInv_KeepItemTogether flag. The result is declared first and assigned
        /// on a separate line, but it behaves the same as the one-line form used elsewhere.
        /// </summary>
        public static bool WO_Invoice_KeepItem_Together(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result;
            Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInv_KeepItemTogether", Cmd);
            
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_HideOSRVendor_EstInv flag; true means the OSR vendor is hidden on
        /// estimates and invoices.
        /// </summary>
        public static bool WO__Invoice_Hide_OSRVendor(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_HideOSRVendor_EstInv", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOInvShopLaborOnlySub flag, which decides whether the subtotal field
        /// shows shop labor only.
        /// </summary>
        public static bool WO_Invoice_ShowShopLaborOnly_SubtotalField(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvShopLaborOnlySub", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WOInvoiceShowSpecRate flag, which decides whether the special hourly
        /// rate is shown on work order invoices.
        /// </summary>
        public static bool WO_Invoice_ShowSpecialHourRate(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvoiceShowSpecRate", Cmd);
            Cmd.Dispose();
            Cmd = null;
        
            return Result;
        }


        /// <summary>
        /// Reads the Options_WO_Inv_AdvancedSort flag, which decides whether work order invoices
        /// use advanced sorting.
        /// </summary>
        public static bool WO_Invoice_UseAdvancedSorting(string ConnectionString, string LocationID) 
        {
            SqlCommand Cmd = new SqlCommand();
            Cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            Cmd.Parameters["@loc_id"].Value = LocationID;
        
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_Inv_AdvancedSort", Cmd);
            Cmd.Dispose();
            return Result;
        }
    }
}
