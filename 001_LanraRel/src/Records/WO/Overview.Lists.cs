/*
 * Runs work-order overview queries against the database: each static method fills a new SqlCommand
 * with parameters, passes it with a connection string and a procedure name to an AccessSP helper
 * that returns a DataTable, DataSet, double or string, and then disposes the command. The list and
 * search methods return the helper's table unchanged. The "Get Info" methods reshape the first
 * row, or several result tables, into scalars, a two-flag array, or BlankInfoWhenPrinting and
 * QuickOverviewInfo objects, and fall back to defaults when rows or columns are missing. The
 * methods keep no shared state, so callers may use them in any order; only
 * CheckForBlanksBeforePrinting also loads location Options to decide which of its checks count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CalvaTia;
using CalvaTia.Data;
using LanraRel;
using System.Data.SqlClient;
using LanraRel.Config;

namespace LanraRel.Records.WO {
    public partial class Overview : EBisGeneral_Record {

        #region "List"

        /// <summary>
        /// Sends the location and company as typed VarChar parameters sized 50 and 100, so a longer
        /// input string is cut to the declared size before it is sent. The returned table is not
        /// disposed here, so the caller owns it.
        /// </summary>
        public static DataTable List_All_RepairOrders_JustNumbers(string ConnectionString, string LocationID, string CompanyName) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            // The command carries only parameters; the connection string and procedure name travel
            // separately to AccessSP, and the command is disposed once the table has come back.
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_ListAllRO_JustNumber", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of DataTable: List_All_RepairOrders_JustNumbers

        /// <summary>
        /// Same two parameters and sizes as the repair-order list above; only the procedure name
        /// differs, so any change to the filters should be made in both methods.
        /// </summary>
        public static DataTable List_All_RepairOrderQuotes_JustNumbers(string ConnectionString, string LocationID, string CompanyName) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_ListAllROQuote_JustNumber", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of DataTable: List_All_RepairOrderQuotes_JustNumbers

        /// <summary>
        /// Filters on the registration number alone, with no location or company parameter, so the
        /// result is not limited to one location.
        /// </summary>
        public static DataTable HistoryForAircraft(string ConnectionString, string RegNumber) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            Write.Parameters["@nnumber"].Value = RegNumber;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_HistoryForAC", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of DataTable: HistoryForAircraft

        #endregion

        #region "Get Info"

        /// <summary>
        /// This overload narrows the deposit to one customer on the work order; the double comes
        /// straight from Double_SP with no default applied here.
        /// </summary>
        public static double GetDepositAmount(string ConnectionString, long WO_Overview_ID, string CustomerName) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            Write.Parameters.Add("@customer_name", SqlDbType.VarChar, 50);
            Write.Parameters["@customer_name"].Value = CustomerName;
            double Read = AccessSP.Double_SP(ConnectionString, "Deposits_GetForWOCustomer", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of double: GetDepositAmount

        /// <summary>
        /// Same lookup without the customer filter, so it asks a different procedure for the
        /// deposit of the whole work order.
        /// </summary>
        public static double GetDepositAmount(string ConnectionString, long WO_Overview_ID) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            double Read = AccessSP.Double_SP(ConnectionString, "Deposits_GetForWO", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of double: GetDepositAmount

        /// <summary>
        /// Reads a flag from column 0 and a rate from column 1 of the first row and returns the
        /// rate only when the flag converts to true. Example: a row (true, 85.5) returns 85.5;
        /// (false, 85.5) returns 0; no rows returns 0. Conversion errors from either column reach
        /// the caller, because nothing here catches them.
        /// </summary>
        public static double GetSpecialRate(string ConnectionString, long WO_Overview_ID) {
            double Read = 0;

            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@id", SqlDbType.BigInt, 8);
            Write.Parameters["@id"].Value = WO_Overview_ID;
            DataTable Table = AccessSP.Table_SP(ConnectionString, "WO_Overview_GetSpecialRateInfo", Write);
            Write.Dispose(); Write = null;

            if (Table.Rows.Count > 0) {
                if (Convert.ToBoolean(Table.Rows[0][0]) == true) {
                    Read = Convert.ToDouble(Table.Rows[0][1]);
                }//End of if (Convert.ToBoolean(Table.Rows[0][0]) == true)
            }//End of if (Table.Rows.Count > 0)

            // The rate has already been copied into Read, so the table can be released before
            // returning.
            Table.Dispose(); Table = null;

            return Read;
        }//End of double: GetSpecialRate

        /// <summary>
        /// Returns the hours total exactly as Double_SP produces it for the work-order ID.
        /// </summary>
        public static double TotalHoursWorked(string ConnectionString, long WO_Overview_ID) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            double Read = AccessSP.Double_SP(ConnectionString, "WO_Service_GetTotalHoursWorked", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of double: TotalHoursWorked

        /// <summary>
        /// Both flags start false, so a work order with no row yields {false, false}. When a row
        /// exists, element 0 comes from column 0 and element 1 from column 1 through direct (bool)
        /// unboxing, which needs real boolean values; a DBNull cell throws instead of falling back
        /// to false.
        /// </summary>
        public static bool[] GetOSRTaxInfo(string ConnectionString, long WO_Overview_ID) {
            bool[] Read = new bool[2];
            Read[0] = false;
            Read[1] = false;

            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable Read_Table = AccessSP.Table_SP(ConnectionString, "WO_Overview_GetTaxOSRInfo", Write);
            if (Read_Table.Rows.Count > 0) {
                Read[0] = (bool)Read_Table.Rows[0][0];
                Read[1] = (bool)Read_Table.Rows[0][1];
            }//End of if (Read_Table.Rows.Count > 0)

            // The command is disposed only after the table has been read here; neither object is
            // used again, so the order of the two disposals has no effect.
            Write.Dispose(); Write = null;
            Read_Table.Dispose(); Read_Table = null;

            return Read;
        }//End of bool[]: GetOSRTaxInfo

        /// <summary>
        /// The empty initial value is always replaced by whatever String_SP returns for the
        /// work-order ID.
        /// </summary>
        public static string CheckForBlankBillToOnItems(string ConnectionString, long WO_Overview_ID) {
            string Read = "";
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@woid", SqlDbType.BigInt, 8);
            Write.Parameters["@woid"].Value = WO_Overview_ID;
            Read = AccessSP.String_SP(ConnectionString, "WO_Invoice_ValidateBillToCustomer", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of string: CheckForBlankBillToOnItems

        /// <summary>
        /// Passes the estimate flag as a Bit and the warranty vendor as VarChar 50 together with
        /// the work-order ID; the table of items comes back undisposed for the caller.
        /// </summary>
        public static DataTable ValidateHiddenItems(string ConnectionString, long WO_Overview_ID, bool IsEstimate, string WarrantyVendor) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            Write.Parameters.Add("@is_estimate", SqlDbType.Bit, 1);
            Write.Parameters.Add("@warranty_vendor", SqlDbType.VarChar, 50);
            Write.Parameters["@wo_id"].Value = WO_Overview_ID;
            Write.Parameters["@is_estimate"].Value = IsEstimate;
            Write.Parameters["@warranty_vendor"].Value = WarrantyVendor;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_EstInv_ValidateHiddenItems", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of DataTable: ValidateHiddenItems

        /// <summary>
        /// Combines one DataSet of result tables with location options into a
        /// BlankInfoWhenPrinting. The code reads tables 0 through 5 by index without a guard, table
        /// 6 inside a try, and table 7 only if it exists. For the bill-to check, an empty table 4
        /// gives NumberOfBillToCustomers a value of 1; otherwise the value is the first cell
        /// unboxed as int. Options must be constructed and LoadInfo called first, because the
        /// corrective-action, quantity and no-price checks read its flags.
        /// </summary>
        public static BlankInfoWhenPrinting CheckForBlanksBeforePrinting(string ConnectionString, string LocationID, long WO_Overview_ID) {
            Options Read_Opt = new Options(ConnectionString, LocationID);
            Read_Opt.LoadInfo();

            BlankInfoWhenPrinting Read = new BlankInfoWhenPrinting();
            DataSet Read_DataSet;

            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            Read_DataSet = AccessSP.DataSet_SP(ConnectionString, "WO_Invoice_CheckForBlankInfo", Write);

            //Check for unavaliable owner authorizations
            if (Read_DataSet.Tables[0].Rows.Count == 0) {
                // Any row in table 0 sets the owner-authorization flag and takes the first row's
                // first cell as its ID through a (long) unbox. This check ignores the options.
                Read.OpenOwnerAuthorizations = false;
                Read.OpenOwnerAuthorizations_ID = 0;
            }
            else {
                Read.OpenOwnerAuthorizations = true;
                Read.OpenOwnerAuthorizations_ID = (long)Read_DataSet.Tables[0].Rows[0][0];
            }

            //Check for blank corrective actions
            if (Read_DataSet.Tables[1].Rows.Count == 0 || Read_Opt.WO_Invoice_Check_BlankCorrectiveActions == false) {
                // Reported only when table 1 has rows and the corrective-action option is on; if
                // either condition fails, the flag is cleared and the ID becomes 0.
                Read.BlankCorrectiveActions = false;
                Read.BlankCorrectiveActions_ID = 0;
            }
            else {
                Read.BlankCorrectiveActions = true;
                Read.BlankCorrectiveActions_ID = (long)Read_DataSet.Tables[1].Rows[0][0];
            }

            //Check for part needing more /NOT estimated
            if (Read_DataSet.Tables[2].Rows.Count == 0 || Read_Opt.WO_Invoice_Check_Parts_NeedMoreThanUsed == false) {
                // Only the first row of table 2 is used. Its column 1 is the estimate ID and
                // column 0 is the part ID, in reverse of the field order, so keep that mapping if
                // the query changes.
                Read.MoreQtyNeeded = false;
                Read.MoreQtyNeeded_EstID = 0;
                Read.MoreQtyNeeded_PartID = 0;
            }
            else {
                Read.MoreQtyNeeded = true;
                Read.MoreQtyNeeded_EstID = (long)Read_DataSet.Tables[2].Rows[0][1];
                Read.MoreQtyNeeded_PartID = (long)Read_DataSet.Tables[2].Rows[0][0];
            }

            //Check For Parts No Value
            if (Read_DataSet.Tables[3].Rows.Count == 0 || Read_Opt.WO_Invoice_Check_NoPriceParts == false) {
                // When the check is off or table 3 is empty, each array is given one element
                // holding 0 rather than being left empty, so callers that read index 0 still get
                // 0.
                Read.ZeroDollarParts = false;
                Read.ZeroDollarParts_EstID = new long[1];
                Read.ZeroDollarParts_EstID[0] = 0;
                Read.ZeroDollarParts_PartID = new long[1];
                Read.ZeroDollarParts_PartID[0] = 0;
            }
            else {
                // Builds two parallel arrays with one entry per row. Column 1 supplies estimate
                // IDs and column 0 supplies part IDs; for example, three rows give two arrays of
                // length 3 whose matching indexes describe the same part.
                Read.ZeroDollarParts = true;
                Read.ZeroDollarParts_EstID = new long[Read_DataSet.Tables[3].Rows.Count];
                Read.ZeroDollarParts_PartID = new long[Read_DataSet.Tables[3].Rows.Count];
                for (int i = 0; i < Read_DataSet.Tables[3].Rows.Count; i++) {
                    Read.ZeroDollarParts_EstID[i] = (long)Read_DataSet.Tables[3].Rows[i][1];
                    Read.ZeroDollarParts_PartID[i] = (long)Read_DataSet.Tables[3].Rows[i][0];
                }//End of for (int i = 0; i < Read_DataSet.Tables[3].Rows.Count; i++)
            }//End of else for if (Read_DataSet.Tables[3].Rows.Count == 0)

            //Check For Bill To Vendor NOT FOR PNS AND OSRS
            if (Read_DataSet.Tables[4].Rows.Count == 0) { Read.NumberOfBillToCustomers = 1; }
            else { Read.NumberOfBillToCustomers = (int)Read_DataSet.Tables[4].Rows[0][0]; }

            //Check for BLANK O/S/R's 
            if ((Read_DataSet.Tables[5].Rows.Count == 1 && Read_DataSet.Tables[5].Columns[0].ColumnName == "num_blank_osrs")
                || Read_DataSet.Tables[5].Rows.Count == 0) {
                // Table 5 counts as empty either when it has no rows or when it holds a single row
                // whose first column is named num_blank_osrs, which is a count-shaped result
                // rather than an ID list. Both cases give one-element arrays holding 0, and no
                // flag is set for this check.
                Read.ZeroDollarOSR_OSRID = new long[1];
                Read.ZeroDollarOSR_OSRID[0] = 0;
                Read.ZeroDollarOSR_EstID = new long[1];
                Read.ZeroDollarOSR_EstID[0] = 0;
            }
            else {
                // Here column 0 is the OSR ID and column 1 the estimate ID, the opposite of the
                // column order used for the parts tables above.
                Read.ZeroDollarOSR_OSRID = new long[Read_DataSet.Tables[5].Rows.Count];
                Read.ZeroDollarOSR_EstID = new long[Read_DataSet.Tables[5].Rows.Count];
                for (int i = 0; i < Read_DataSet.Tables[5].Rows.Count; i++) {
                    Read.ZeroDollarOSR_OSRID[i] = (long)Read_DataSet.Tables[5].Rows[i][0];
                    Read.ZeroDollarOSR_EstID[i] = (long)Read_DataSet.Tables[5].Rows[i][1];
                }//End of for (int i = 0; i < Read_DataSet.Tables[5].Rows.Count; i++)
            }//End of else for if (Read_DataSet.Tables[5].Rows.Count == 1)

            //Check for parts not at the max price
            try {
                // The try covers a missing table 6, an empty table and an unconvertible or DBNull
                // cell, and each of these gives 0.
                Read.NumberOfPartsWithNonMaxPrice = Convert.ToInt32(Read_DataSet.Tables[6].Rows[0][0]);
            }
            catch (Exception) { Read.NumberOfPartsWithNonMaxPrice = 0; }

            // The carriage-return fields are reset first, so they keep these defaults when table 7
            // is absent, empty or fails to convert.
            Read.CarriageReturns_ID = 0;
            Read.CarriageReturns_IsCAction = false;
            Read.CarriageReturns_Item = 0;
            // Table 7 is optional, and the count guard prevents an index error on shorter results.
            // Inside the try, a failure after the ID is assigned leaves that ID set while the item
            // number and flag stay at their defaults.
            if (Read_DataSet.Tables.Count > 7) {
                try {
                    if (Read_DataSet.Tables[7].Rows.Count != 0) {
                        Read.CarriageReturns_ID = Convert.ToInt64(Read_DataSet.Tables[7].Rows[0]["id"]);
                        Read.CarriageReturns_Item = Convert.ToInt32(Read_DataSet.Tables[7].Rows[0]["item_num"]);
                        // A num_discrep above zero marks the hit as not a corrective action; zero
                        // or a negative count marks it as one. For example, 2 gives false and 0
                        // gives true.
                        if (Convert.ToInt32(Read_DataSet.Tables[7].Rows[0]["num_discrep"]) > 0) {
                            Read.CarriageReturns_IsCAction = false;
                        }
                        else { Read.CarriageReturns_IsCAction = true; }
                    }
                }
                catch (Exception) { }

            }//End of if

            //Get rid of Read_Opt
            Read_Opt.DisposeEverything(); Read_Opt = null;

            return Read;
        }//End of BlankInfoWhenPrinting: CheckForBlanksBeforePrinting

        /// <summary>
        /// Presets every field except OpenItems to an empty string, false or 0, so a missing row or
        /// a failed field still leaves a usable object; OpenItems keeps whatever QuickOverviewInfo
        /// sets on construction.
        /// </summary>
        public static QuickOverviewInfo GetQuickOverviewInfo(string ConnectionString, long WO_Overview_ID) {
            QuickOverviewInfo Read = new QuickOverviewInfo();
            //Empty Strings
            Read.Discrepancy = "";
            Read.IsQuote = false;
            Read.IsRepairOrder = false;
            Read.Items = 0;
            Read.RO_PartNumber = "";
            Read.RO_Type = "";
            Read.RO_DatePromised = "";
            Read.RO_Unit = "";
            Read.WorkOrderNumber = "";
            Read.RO_Make = "";
            Read.RO_Model = "";

            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            Write.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable Table = AccessSP.Table_SP(ConnectionString, "WO_Overview_QuickInfo", Write);
            Write.Dispose(); Write = null;

            // Each field is filled in its own try, so a missing column or bad value leaves only
            // that field at its default and the remaining fields are still read.
            if (Table.Rows.Count != 0) {
                #region "Try Catch for each object"
                try {
                    // The first three fields are read by column position (0 to 2), while the ones
                    // below use column names, so the procedure's leading column order must not
                    // change.
                    Read.WorkOrderNumber = Table.Rows[0][0].ToString();
                }
                catch (Exception) { }

                try {
                    Read.IsRepairOrder = Convert.ToBoolean(Table.Rows[0][1]);
                }
                catch (Exception) { }

                try {
                    Read.RO_Type = Table.Rows[0][2].ToString();
                }
                catch (Exception) { }

                try {
                    // RO_Type chooses which columns to read through exact, case-sensitive matches.
                    // Accessory reads unit and part number from positions 3 and 4 and the model
                    // from a_model; Cylinder, Engine and Propeller read their own make and model
                    // columns; any other type leaves make and model empty. Because these share one
                    // try, an Accessory row missing a_model keeps the unit and part number already
                    // assigned.
                    if (Read.RO_Type == "Accessory") {
                        Read.RO_Unit = Table.Rows[0][3].ToString();
                        Read.RO_PartNumber = Table.Rows[0][4].ToString();
                        Read.RO_Model = Table.Rows[0]["a_model"].ToString();
                    }
                    else {
                        Read.RO_Unit = "";
                        Read.RO_PartNumber = "";
                    }
                    if (Read.RO_Type == "Cylinder") {
                        Read.RO_Make = Table.Rows[0]["cyl_make"].ToString();
                        Read.RO_Model = Table.Rows[0]["cyl_model"].ToString();
                    }
                    else if (Read.RO_Type == "Engine") {
                        Read.RO_Make = Table.Rows[0]["eng_make"].ToString();
                        Read.RO_Model = Table.Rows[0]["eng_model"].ToString();
                    }
                    else if (Read.RO_Type == "Propeller") {
                        Read.RO_Make = Table.Rows[0]["prop_make"].ToString();
                        Read.RO_Model = Table.Rows[0]["blade_model"].ToString();
                    }
                }
                catch (Exception) { }

                try {
                    // A direct (int) unbox needs an int column; any other numeric type throws, and
                    // the catch leaves Items at 0.
                    Read.Items = (int)Table.Rows[0]["items"];
                }
                catch (Exception) { }

                try {
                    Read.Discrepancy = Table.Rows[0]["discrep"].ToString();
                }
                catch (Exception) { }

                try {
                    Read.IsQuote = Convert.ToBoolean(Table.Rows[0]["is_quote"]);
                }
                catch (Exception) { }

                try {
                    // Depends on IsRepairOrder being set earlier in this method, so this block
                    // must stay after that one; non-repair-orders always get an empty promised
                    // date.
                    if (Read.IsRepairOrder) {
                        Read.RO_DatePromised = LoadSaveDate.GetDate(Table.Rows[0], "date_promise");
                    }
                    else { Read.RO_DatePromised = ""; }
                }
                catch (Exception) { }

                try {
                    // Convert.ToInt32 accepts any convertible numeric type here, unlike the strict
                    // unbox used for Items.
                    Read.OpenItems = Convert.ToInt32(Table.Rows[0]["Open_Items"]);
                }
                catch (Exception) { }
                #endregion

            }//End of if (Table.Rows.Count != 0)

            // All values have been copied into Read, so the table is released before returning.
            Table.Dispose(); Table = null;

            return Read;
        }//End of QuickOverviewInfo: GetQuickOverviewInfo

        /// <summary>
        /// Adds a Bit show-all switch to the usual location and company filters and returns the
        /// procedure's table unchanged.
        /// </summary>
        public static DataTable ListJustSubROs_JustNumbers(string ConnectionString, string LocationID, string CompanyName, bool ShowAll) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            Write.Parameters.Add("@show_all", SqlDbType.Bit, 1);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            Write.Parameters["@show_all"].Value = ShowAll;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_ListJustOpen_SubRO_Main", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of DataTable: ListJustSubROs_JustNumbers

        /// <summary>
        /// Takes the connection string as dbString and returns the string result of String_SP for
        /// the user and the list-all bit.
        /// </summary>
        public static string List_Count_UserStatusesShown(string dbString, long UserID, bool IsListAll) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            Write.Parameters.Add("@status_all", SqlDbType.Bit, 1);
            Write.Parameters["@user_id"].Value = UserID;
            Write.Parameters["@status_all"].Value = IsListAll;
            string Read = AccessSP.String_SP(dbString, "Users_WO_Status004", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of string: List_Count_UserStatusesShown

        #endregion

        #region "List All"
        /// <summary>
        /// Read all current WOs
        /// </summary>
        /// <returns></returns>
        public static DataTable List_Open(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, bool DepartmentOnly, string DepartmentName, bool Override_ShowListOptions, long UserID, string WOStatusOnly, string PrimaryCustomerOnly) {
            // Forwards every argument to the full overload and adds a PrintView of 0.
            return List_Open(ConnectionString, LocationID, CompanyName, IsRepairOrders, IsQuotes, ShowAllLocations,
                DepartmentOnly, DepartmentName, Override_ShowListOptions, UserID, WOStatusOnly, PrimaryCustomerOnly, 0);
        }//End of collection: List_Open 

        /// <summary>
        /// Most flags are declared as VarChar parameters even though bool values are passed, so
        /// they reach the server as text rather than as bits; the company name is sized 50 in this
        /// method. UserID, status, customer and print view are added after the first group and
        /// valued immediately.
        /// </summary>
        public static DataTable List_Open(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, bool DepartmentOnly, string DepartmentName, bool Override_ShowListOptions, long UserID, string WOStatusOnly, string PrimaryCustomerOnly,
            int PrintView
        ) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@is_ro", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@is_quote", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@show_all", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@use_depart", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@department", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@ovr_do_options", SqlDbType.Bit, 1);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            Write.Parameters["@is_ro"].Value = IsRepairOrders;
            Write.Parameters["@is_quote"].Value = IsQuotes;
            Write.Parameters["@show_all"].Value = ShowAllLocations;
            Write.Parameters["@use_depart"].Value = DepartmentOnly;
            Write.Parameters["@department"].Value = DepartmentName;
            Write.Parameters["@ovr_do_options"].Value = Override_ShowListOptions;
            Write.Parameters.Add("@status_only", SqlDbType.VarChar, 50);
            Write.Parameters["@status_only"].Value = WOStatusOnly;
            Write.Parameters.Add("@primary_customer", SqlDbType.VarChar, 50);
            Write.Parameters["@primary_customer"].Value = PrimaryCustomerOnly;
            Write.Parameters.Add("@print_view", SqlDbType.Int, 4);
            Write.Parameters["@print_view"].Value = PrintView;
            Write.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            Write.Parameters["@user_id"].Value = UserID;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_Open", Write);
            // The command is disposed after the table is returned from AccessSP, and the table
            // itself goes to the caller.
            Write.Dispose();

            Write = null;
            return Read;
        }//End of overload: List_Open

        /// <summary>
        /// Read all current WOs without filters for department and status
        /// </summary>
        /// <returns></returns>
        public static DataTable List_Open(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, bool DepartmentOnly, string DepartmentName, long UserID) {
            // Chains through the 12-argument overload with the override false and empty strings
            // for status and customer, which then adds PrintView 0, so all three overloads end in
            // the same procedure call.
            return List_Open(ConnectionString, LocationID, CompanyName, IsRepairOrders, IsQuotes, ShowAllLocations,
                DepartmentOnly, DepartmentName, false, UserID, "", "");
        }//End of overload: List_Open()

        /// <summary>
        /// Read all current WOs and WOs closed
        /// </summary>
        /// <returns></returns>
        public static DataTable List_All(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, long UserID, string WOStatusOnly, string PrimaryCustomerOnly) {
            // Parameters.Add(name, value) infers each type from its value: strings become NVarChar
            // sized to their length and bools become Bit, unlike the VarChar flags in List_Open.
            // Only the user, status and customer are typed explicitly.
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@is_quote", IsQuotes);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            Write.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            Write.Parameters["@user_id"].Value = UserID;
            Write.Parameters.Add("@status_only", SqlDbType.VarChar, 50);
            Write.Parameters["@status_only"].Value = WOStatusOnly;
            Write.Parameters.Add("@primary_customer", SqlDbType.VarChar, 50);
            Write.Parameters["@primary_customer"].Value = PrimaryCustomerOnly;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_All", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_All

        /// <summary>
        /// Uses the same inferred-type parameters as List_All but has no status or customer filter.
        /// </summary>
        public static DataTable List_WarrantyClaims_Open(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, long UserID) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@is_quote", IsQuotes);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            Write.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            Write.Parameters["@user_id"].Value = UserID;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_WarrClaims_Open", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_WarrantyClaims_Open

        /// <summary>
        /// Identical parameters to the open warranty-claim list; only the procedure name differs.
        /// </summary>
        public static DataTable List_WarrantyClaims_All(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool IsQuotes, bool ShowAllLocations, long UserID) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@is_quote", IsQuotes);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            Write.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            Write.Parameters["@user_id"].Value = UserID;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_WarrClaims_All", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_WarrantyClaims_All

        /// <summary>
        /// Searches by registration number with inferred parameter types; unlike the open and all
        /// lists, it sends no user ID.
        /// </summary>
        public static DataTable List_ForRegistrationNumber(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string RegNumber) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@nnumber", RegNumber);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindRegNumber", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_ForRegistrationNumber

        /// <summary>
        /// All three filters are typed VarChar, with the company sized 100 and the customer sized
        /// 50.
        /// </summary>
        public static DataTable ListROs_ForCustomerHistory(string ConnectionString, string LocationID, string CompanyName, string CustomerName) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            Write.Parameters.Add("@primary_customer", SqlDbType.VarChar, 50);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            Write.Parameters["@primary_customer"].Value = CustomerName;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_ListROsForHistory", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: ListROs_ForCustomerHistory

        public static DataTable List_ForSerialNumber(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string SerialNumber) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@serial", SerialNumber);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindACSerial", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_ForSerialNumber

        public static DataTable List_ForCustomer(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string CustomerName) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@name", CustomerName);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindCustomerName", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_ForCustomer

        public static DataTable List_ForCustomerPO(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string CustomerPO) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@po", CustomerPO);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindCustomerPO", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_ForCustomerPO

        public static DataTable List_Discrepancy(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string Discrepancy) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", LocationID);
            Write.Parameters.Add("@company_name", CompanyName);
            Write.Parameters.Add("@discrep", Discrepancy);
            Write.Parameters.Add("@is_ro", IsRepairOrders);
            Write.Parameters.Add("@show_all", ShowAllLocations);
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindDiscrep", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_Discrepancy

        /// <summary>
        /// Discrepancy and corrective-action text are sized 200 and the other filters 50 or 100, so
        /// longer search text is cut before it is sent.
        /// </summary>
        public static DataTable List_AdvancedFind(string ConnectionString, string LocationID, string CompanyName,
            string RegNumber, string Discrepancy, string CorrectiveAction
        ) {
            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            Write.Parameters.Add("@reg_number", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@discrep", SqlDbType.VarChar, 200);
            Write.Parameters.Add("@caction", SqlDbType.VarChar, 200);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@company_name"].Value = CompanyName;
            Write.Parameters["@reg_number"].Value = RegNumber;
            Write.Parameters["@discrep"].Value = Discrepancy;
            Write.Parameters["@caction"].Value = CorrectiveAction;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WO_List_AdvancedFind", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_AdvancedFind

        /// <summary>
        /// The parts search sends no company name, and every filter is a VarChar sized 50; the
        /// table comes back undisposed for the caller.
        /// </summary>
        public static DataTable List_AdvancedFind_Parts(string ConnectionString, string LocationID,
            string PartNumber, string Description, string OldSerial, string NewSerial,
            string Supplier) {

            SqlCommand Write = new SqlCommand();
            Write.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@pn", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@descrip", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@old_sn", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@new_sn", SqlDbType.VarChar, 50);
            Write.Parameters.Add("@supplier", SqlDbType.VarChar, 50);
            Write.Parameters["@loc_id"].Value = LocationID;
            Write.Parameters["@pn"].Value = PartNumber;
            Write.Parameters["@descrip"].Value = Description;
            Write.Parameters["@old_sn"].Value = OldSerial;
            Write.Parameters["@new_sn"].Value = NewSerial;
            Write.Parameters["@supplier"].Value = Supplier;
            DataTable Read = AccessSP.Table_SP(ConnectionString, "WORO_Parts_Search", Write);
            Write.Dispose(); Write = null;
            return Read;
        }//End of collection: List_AdvancedFind_Parts

        #endregion

    }//End of class: Overview
}//End of namespace: LanraRel.Records.WO
