/*
 * Reads per-location configuration switches from the database for work orders, repair orders,
 * purchase orders, logbooks, invoices and part labels. Every method builds a SqlCommand that
 * carries only parameters and passes it, with a stored procedure name, to CalvaTia.Data.AccessSP.
 * The parameter is a VarChar(50) @loc_id, or a BigInt @id in the four overloads keyed by PO
 * overview ID. Single flags come from Boolean_SP. Four methods copy the first row of a Table_SP
 * result over defaults, and one maps a String_SP code to an enum. The methods are static and share
 * no state, so any call order works, but each call is its own database round trip with no caching
 * here.
 */
using System;

namespace LanraRel.Config
{
    public partial class Options
    {
        /// <summary>
        /// If true, selecting an aircraft and customer in WO create will only show work orders for those tied together.
        /// </summary>
        public static bool AC__CustomerRecord_LimitWOHistory(string ConnectionString, string LocationID)
        {
            // The command only carries parameters; the procedure name travels as a separate
            // argument, so no CommandText or connection is set on it. Because the size is fixed at
            // 50, a LocationID longer than 50 characters is cut to that length when sent, not
            // rejected.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            // A null LocationID leaves Value as null rather than DBNull.Value, which ADO.NET
            // treats as no value supplied, so either the procedure's own default for @loc_id
            // applies or the call fails.
            Sql.Parameters["@loc_id"].Value = LocationID;

            
            // The result is returned exactly as Boolean_SP produces it; what a location with no
            // options row or a NULL column yields is decided inside that helper, since this method
            // adds no default of its own.
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ACCustRec_LimitWOHist", Sql);

        }//end of function

        public static bool RO__No_RepairStations_on_8130s(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_No_RSNs_8130s", Sql);
        }

        public static bool PO__Parts_CheckIn_ShippingIsCost(string ConnectionString, string LocationID)
        {
            // Each call makes its own database round trip and nothing is cached, so a value
            // changed in the options data shows up on the next call, and a caller checking this
            // inside a loop over check-in lines repeats the query every time.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PO_CheckIn_ShipIsCost", Sql);

        }

        public static bool PO__ShowApprovalonPrintout(string ConnectionString, string LocationID)
        {
            // The method speaks of a printout while the procedure name says invoice; both names
            // belong to this one flag, and the procedure is found only by this literal, so a
            // rename in the database must be matched here.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POShowApprovalInvoice", Sql);
        }//end of function

        public static bool Cores__CreateRecordsForCheckedInItems_OnCloseCheckIn(string ConnectionString, string LocationID)
        {
            // Only reads the setting; creating any core records when a check-in closes is left to
            // the caller that acts on a true result.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_CreateCores_CheckInClose", Sql);
        }//end of function

        public static bool WO__AskForSignOffDate(string ConnectionString, string LocationID)
        {
            // The procedure carries a WORO prefix although the method sits under WO__; the method
            // returns whatever that procedure gives for the location.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORO_EnterSignoffDate", Sql);
        }//end of function

        public static bool WO__EstimateInvoice_NoDates(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOEstInv_NoDates", Sql);
        }//end of function

        public static bool WO__Rpt_DiscrepancyList_ShowSignoffInfo(string ConnectionString, string LocationID)
        {
            // Report settings are read one procedure per flag, so a report that checks the
            // discrepancy and maintenance printout flags makes a separate query for each.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORptDiscrepList_ShowSignoffs", Sql);
        }

        public static bool WO__Rpt_MaintPrintout_AskForDate(string ConnectionString, string LocationID)
        {
            // Returns the flag only; this method shows no prompt itself.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORptMaintPrintout_AskDate", Sql);
        }

        public static bool WO__Rpt_MaintPrintout_ShowRSN(string ConnectionString, string LocationID)
        {
            // Shares the Options_WORptMaintPrintout_ prefix with the previous lookup, but the two
            // flags are stored and read independently.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORptMaintPrintout_ShowRSN", Sql);
        }

        public static bool[] LogBook_AdditionalOptions(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // Six related settings come back together as one row of a DataTable, so this uses
            // Table_SP instead of Boolean_SP.
            System.Data.DataTable DT = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_LBook_AddOpts", Sql);
            // The command is released once the table is filled; only the DataTable is used below.
            Sql.Dispose();
            Sql = null;

            //[0] = IA is license
            //[1] = add discrepancies (corrections) to logbook
            //[2] = Show tsmoh if 0
            //[3] = Techs above disclaimer on logbook
            //[4] = Show tspoh if 0
            //[5] = Hide WO number on logbook
            bool[] Out = new bool[6];
            // All six start false, so a location with no options row yields six false flags
            // instead of an error.
            Out[0] = false;
            Out[1] = false;
            Out[2] = false;
            Out[3] = false;
            Out[4] = false;
            Out[5] = false;


            // Only the first row is read; any further rows the procedure returns are ignored.
            if (DT.Rows.Count > 0)
            {
                // Columns are read by name, so the procedure may return them in any order, but
                // each must exist. A missing column throws ArgumentException, and a NULL cell
                // makes Convert.ToBoolean throw InvalidCastException instead of falling back to
                // false. Example: lbook_ia_is_license = 1 and hide_wo_num_lbook = 1 with the rest
                // 0 gives {true, false, false, false, false, true}.
                Out[0] = Convert.ToBoolean(DT.Rows[0]["lbook_ia_is_license"]);
                Out[1] = Convert.ToBoolean(DT.Rows[0]["lbook_show_discrep_also"]);
                Out[2] = Convert.ToBoolean(DT.Rows[0]["lbook_showtsmoh_if0"]);
                Out[3] = Convert.ToBoolean(DT.Rows[0]["wo_lb_show_techs_above_disclaimer"]);
                // Slot 4 takes lbook_showtspoh_if0 while slot 3 takes
                // wo_lb_show_techs_above_disclaimer; callers read by position, so the slot order
                // must not change.
                Out[4] = Convert.ToBoolean(DT.Rows[0]["lbook_showtspoh_if0"]);
                Out[5] = Convert.ToBoolean(DT.Rows[0]["hide_wo_num_lbook"]);
            }
            // The table is disposed after the values are copied, since the returned array holds
            // plain bools and does not refer to it.
            DT.Dispose();
            DT = null;


            return Out;
        }//end of function

        public static bool Deposits__AreDepositsAndCredits(string ConnectionString, string LocationID)
        {
            // This procedure is named under WO_Invoice_ rather than the Options_ prefix most
            // lookups here use, so look for it among the invoice procedures in the database.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Invoice_IsDepositsAndCredits", Sql);
        }//end of function

        public static bool WO__Invoice_AskIfHideOvertime(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvoice_AskIfHideOvertime", Sql);
        }//end of function

        public static bool WO__Invoice_AskIfDraft(string ConnectionString, string LocationID)
        {
            // Read fresh on each call; nothing here remembers a previous answer, so asking this
            // per invoice costs one query per invoice.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvoice_AskIfDraft", Sql);
        }//end of function

        public static bool WO__Invoice_AlwaysHideAddCharges(string ConnectionString, string LocationID)
        {
            // Like the deposits lookup, this procedure carries the WO_Invoice_ prefix instead of
            // Options_.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Invoice_AlwaysHideAddCharges", Sql);
        }//end of function

        public static bool ShowLogBookCategories__Austrailia(string ConnectionString, string LocationID)
        {
            // The spelling Austrailia is part of both the method and the procedure name and must
            // be kept exactly as written, since the procedure is found by this literal.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOLogBookAustrailia", Sql);
        }//end of function

        public static bool WO__LogBook_ShowPageNumAtTop(string ConnectionString, string LocationID)
        {
            // This and the page-break flag below are separate procedures that can be set in any
            // combination; nothing here ties one to the other.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_LBPageNumAtTop", Sql);
        }//end of function

        public static bool WO__LogBook_SupportPageBreaks(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_LBSupportPageBreaks", Sql);
        }//end of function

        /// <summary>
        /// Print nudges for the WO logbook.
        /// </summary>
        public static float[] WO_LogBook_Nudges(string ConnectionString, string LocID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocID;

            // The three values come back as one row and are read by column position, not name, so
            // the procedure's column order decides which value lands in which slot.
            System.Data.DataTable DT = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_LOGBOOK_NUDGES", Sql);
            Sql.Dispose();
            Sql  =null;

            // Zero means no extra blanks, which is what the caller gets when the row is missing.
            float[] Out = new float[3];
            //[0] = blanks above text
            //[1] = blanks below text
            //[2] = blanks to print below text
            Out[0] = 0f;
            Out[1] = 0f;
            Out[2] = 0f;
            
            // Unlike LogBook_AdditionalOptions, this demands exactly one row: with none, or with
            // two or more, all three values stay 0.
            if (DT.Rows.Count == 1)
            {
                // Convert.ToSingle accepts the usual numeric column types, so a decimal 1.5
                // becomes 1.5f; a NULL cell throws InvalidCastException instead of leaving 0.
                Out[0] = Convert.ToSingle(DT.Rows[0][0]);
                Out[1] = Convert.ToSingle(DT.Rows[0][1]);
                Out[2] = Convert.ToSingle(DT.Rows[0][2]);
            }

            // A new array is built per call, so a caller may change its contents without affecting
            // other callers.
            return Out;

        }//end of function

        /// <summary>
        /// Whether to show the preferred vendor, on the MParts screen, when ordering for stock.
        /// </summary>
        public static bool MParts__ShowPreferredVendorOnOrderForStock(string ConnectionString, string LocationID)
        {
            // Keyed by location only; no vendor is looked up here, only whether to show one.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_ShowPrefVendorOrderStk", Sql);
        }

        public static bool WO__LogBook_HidePage1of1(string ConnectionString, string LocationID)
        {
            // The procedure name begins with Get, unlike its Options_ neighbours, but it is still
            // read through Boolean_SP, so it must return something that helper reads as a flag.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_GetLBook1of1", Sql);
        }//end of function

        /// <summary>
        /// True if the inspections are done individually - primary/supp.
        /// It is false if they are part of one combined section.
        /// </summary>
        public static bool IsIndividualInspection(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // The result is held in a local so the command can be disposed before returning; the
            // methods below repeat this shape.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_IsIndivInspection", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// Whether to update parts' retail and list values when the cost is changed on an incoming PO.
        /// </summary>
        public static bool PO__Parts_UpdateRetail_AndList(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // One procedure and one flag cover both retail and list values, so the two cannot be
            // switched separately through this method.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POUpdateMPartsRetailAlsoList", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool WO__LogBook_AlwaysAskTimes(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOLB_AlwaysAskTimes", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// Whether to show the customer ID next to the names for multi customer invoices.
        /// </summary>
        public static bool WO__Invoice_ShowCustomerIDForMultiCustomerInvoice(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvMultCustShowID", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function
        public static bool WO__DoNotIncludeShippingInProfitTotals(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_WOTotals_NoShipProfit", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static CAMP_Preferences Get_Camp_Preferences(string ConnectionString, string LocationID)
        {
            // Every field gets a value first, so a location without a row still returns blank
            // credentials and, after the checks below, the default URLs.
            CAMP_Preferences CP = new CAMP_Preferences();
            CP.Import_ATACodes = false;
            CP.Import_ATACodes_LimitToNNumber = false;
            CP.Password = "";
            CP.URL_Aircraft = "";
            CP.URL_WO = "";
            CP.Username = "";

            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            System.Data.DataTable DT = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_CampInfo", Sql);
            Sql.Dispose();
            Sql = null;

            // Exactly one row is required; zero or several rows leave the blank defaults in place.
            if (DT.Rows.Count == 1)
            {
                // ToString on a NULL column goes through DBNull and gives an empty string, so
                // missing text values end up blank rather than throwing.
                CP.Username = DT.Rows[0]["camp_username"].ToString();
                CP.Password = DT.Rows[0]["camp_password"].ToString();
                CP.URL_Aircraft = DT.Rows[0]["camp_url_ac"].ToString();
                CP.URL_WO = DT.Rows[0]["camp_url_wo"].ToString();
                // The flags go through ToString first, so Convert.ToBoolean parses text: a bit
                // column prints as True or False and parses back, but a NULL cell becomes an empty
                // string and throws FormatException.
                CP.Import_ATACodes = Convert.ToBoolean(DT.Rows[0]["camp_import_ata"].ToString());
                CP.Import_ATACodes_LimitToNNumber = Convert.ToBoolean(DT.Rows[0]["camp_import_ata_limitnnum"].ToString());
            }

            // A blank aircraft URL, whether from the row or because no row was found, is replaced
            // by a built-in default endpoint; the username and password get no such fallback.
            if (CP.URL_Aircraft == "")
            {
                CP.URL_Aircraft = "http://mtx.campsystems.com/campintegration/2_0_0/campintegrationgen.asmx";
            }
            // The work-order URL is defaulted on its own, so a row may override one URL and keep
            // the default for the other.
            if (CP.URL_WO == "")
            {
                CP.URL_WO = "http://mtx.campsystems.com/campintegration/2_0_0/campintegrationwrk.asmx";
            }
            // A new object is built on every call and holds the password as read, so callers
            // decide how long to keep it.
            return CP;
        }//end of function

        /// <summary>
        /// PO__OnlyCurrentUserCanInspectItemOnArrival
        /// if true, the parts inspect button will be disabled, unless the user entered the PO
        /// (anyone with mgr access can override)
        /// </summary>
        public static bool PO__OnlyCurrentUserCanInspectItemOnArrival(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // Returns just the flag; disabling the button and the manager override described above
            // are left to the caller.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_CurrentUserOnlyInspectPO", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// PO__Parts_ShowACSerialOnPrintouts
        /// </summary>
        public static bool PO__Parts_ShowACSerialOnPrintouts(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // This overload keys on location. The Int64 overload below reads the same setting
            // through a procedure taking a PO overview ID, and the compiler picks between them by
            // the type of the second argument.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POParts_ShowACSerial", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// PO__Parts_ShowACSerialOnPrintouts
        /// </summary>
        public static bool PO__Parts_ShowACSerialOnPrintouts(string ConnectionString, Int64 PO_Overview_ID)
        {
            // The ID is sent as a BigInt @id, and size 8 matches the 8-byte BigInt. Passing a
            // string instead selects the location overload above, so a caller holding the ID as
            // text reaches the other procedure.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            Sql.Parameters["@id"].Value = PO_Overview_ID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POParts_ShowACSerial_FromPOID", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// PO__Parts_ShowACMakeModelOnPrintouts
        /// </summary>
        public static bool PO__Parts_ShowACMakeModelOnPrintouts(string ConnectionString, Int64 PO_Overview_ID)
        {
            // Works from a PO overview ID rather than from the location, so the caller needs the
            // PO's ID before it can ask.
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            Sql.Parameters["@id"].Value = PO_Overview_ID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POParts_ShowACMakeModel_FromPOID", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// PO__Parts_ShowACNNumberOnPrintouts
        /// </summary>
        public static bool PO__Parts_ShowACNNumberOnPrintouts(string ConnectionString, Int64 PO_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            Sql.Parameters["@id"].Value = PO_Overview_ID;

            // The procedure name says NNumber without the AC that the method name carries; the
            // literal is what the database must have.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POParts_ShowNNumber_FromPOID", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// PO__Service_ShowACNNumberOnPrintouts
        /// </summary>
        public static bool PO__Service_ShowACNNumberOnPrintouts(string ConnectionString, Int64 PO_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            Sql.Parameters["@id"].Value = PO_Overview_ID;

            // Same shape as the parts N-number lookup but against a Service procedure, so parts
            // and service POs are configured separately.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POService_ShowNNumber_FromPOID", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// Use_FingerPrintReader
        /// </summary>
        public static bool Use_FingerPrintReader(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_UseFingerPrintReader", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// WO__Invoice_AlwaysHideParts
        /// </summary>
        public static bool WO__Invoice_AlwaysHideParts(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // This flag and the one below are read independently, and both can be true; no
            // precedence between them is applied here.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOInvoice_AlwaysHideParts", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool WO__Invoice_HidePartsOnAuthNoItems(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // The procedure carries a WORO prefix, while this method is under WO__.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WORO_HidePartsOnNoItems", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

    
        /// <summary>
        /// true/true = always/ok show
        /// false/false = always hide
        /// true/false = ask first then show
        /// false/true = ask first then hide (not used)
        /// </summary>
        public static bool[] WO__Invoice_HideDiscrepancy(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // Two values come back in one row and are read by position, so column order in the
            // procedure matters.
            System.Data.DataTable DT = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_WO_Inv_HideDiscrep", Sql);
            Sql.Dispose();
            Sql = null;

            // Both start false, which under the table above means always hide when no options row
            // exists.
            bool[] Out = new bool[2];
            Out[0] = false;
            Out[1] = false;

            // Any row count above zero is enough; only the first row is read.
            if (DT.Rows.Count > 0)
            {
                // Example: a row of (1, 0) gives {true, false}, ask first then show; (1, 1) gives
                // {true, true}, always show.
                Out[0] = Convert.ToBoolean(DT.Rows[0][0]);
                Out[1] = Convert.ToBoolean(DT.Rows[0][1]);
            }

            return Out;

        }//end of function

        public static bool WO__CheckForPartOnItemWhenAdding(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_CheckForPartOnItem", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool Pick__LogBookItems_ToShow(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PickLBItems", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// returns T if using SBA - asks to mark as no-charge.
        /// </summary>
        public static bool Accounting__UsingSBA(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // Returns only whether the SBA option is set; the no-charge question named in the
            // summary is asked by the caller.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_UsingSBA", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// true = check if an estimate is modified
        /// </summary>
        public static bool WO__Estimate_CheckIfModified(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WO_CheckIfModified", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// Show the owner's name on the estimate/invoice where it says "Authorized By"
        /// </summary>
        public static bool WO__Estimate_ShowOwnerAuthorization(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_WOEstimate_ShowOwnerAuth", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool WO_DoNotShowTimes_BeforeLogBookInvoice(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // The method name speaks of times before the logbook and invoice, while the procedure
            // name says tach times for WOLB; both name this one flag.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_DontShowTachTimes_WOLB", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// CannotMarkFinished_WithNoPrimarySignoff
        /// </summary>
        public static bool WO__CannotMarkFinished_WithNoPrimarySignoff(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // This and the next three methods each read one completion rule on its own; a caller
            // enforcing several must call each, since nothing here combines them.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NoFinishedItemWithoutPSignoff", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool WO__CannotMarkContinued_WithNoPrimarySignoff(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NoContinuedItemWithoutPSignoff", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// WO__CannotMarkFinished_WithOutstandingParts
        /// </summary>
        public static bool WO__CannotMarkFinished_WithOutstandingParts(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NoFinish_OutstandParts", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool WO__CannotMarkCompleted_WithBlankPrimarySignoffs(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // The procedure name speaks of open signoffs while the method says blank primary
            // signoffs; the literal is what must match the database.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_NoCloseOpenSignoffs", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool PO_Service__ShowPartsDescription(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "PO_Service_ShowPartDescrip", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool PO_Service__AskForDepartmentOnWOCreate(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // Service and parts POs have separate department flags; the parts one below uses this
            // procedure name with _Parts appended.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "PO_AskDepartment_OnWOCreate", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool PO_Parts__AskForDepartmentOnWOCreate(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "PO_AskDepartment_OnWOCreate_Parts", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        public static bool PO__CheckIn_UseInvoiceNumberInLotField(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_POCheckIn_UseInvoiceNoInLot", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function

        /// <summary>
        /// True = dymo30256 printing labels without barcodes.
        /// False = dymo30256 printing barcodes on labels
        /// </summary>
        public static bool Parts_Labels_Dymo30256_NoBarCodes(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // This flag is read separately from the label choice returned by
            // Parts_Labels_WhichDymoLabel; nothing here links the two.
            bool Result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_Labels_Dymo30256_NoBarCodes", Sql);
            Sql.Dispose();
            Sql = null;

            return Result;
        }//end of function


        /// <summary>
        /// Which dymo label is used for parts labels.
        /// </summary>
        public static DymoLabel_WhichOne Parts_Labels_WhichDymoLabel(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand Sql = new System.Data.SqlClient.SqlCommand();
            Sql.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            Sql.Parameters["@loc_id"].Value = LocationID;

            // The chosen label is stored as a short text code and read with String_SP rather than
            // as a flag.
            string Results = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_DymoLabel_WhichOne", Sql);
            Sql.Dispose();
            Sql = null;

            DymoLabel_WhichOne Out = DymoLabel_WhichOne.Dymo_30336_2p125x1;

            // Any code not matched below leaves NoneSelected as the result.
            Out = DymoLabel_WhichOne.NoneSelected;
            // Matching uses C# string equality, which is exact and case-sensitive: "30252BC" or
            // "30252 " fall through to NoneSelected, "30252" and "30252bc" are distinct codes, and
            // a null result also ends up NoneSelected.
            if (Results == "2p125x1")
            {
                Out = DymoLabel_WhichOne.Dymo_30336_2p125x1;
            }
            else if (Results == "30252")
            {
                Out = DymoLabel_WhichOne.Dymo_30252_Address;
            }
            else if (Results == "30252bc")
            {
                Out = DymoLabel_WhichOne.Dymo_30252_Address_Barcode;
            }
            else if (Results == "30256")
            {
                Out = DymoLabel_WhichOne.Dymo_30256_NoBarcodes;
            }
            
            return Out;
        }//end of function

    }//end of class
}//end of namespace
