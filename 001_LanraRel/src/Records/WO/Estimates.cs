/*
 * Holds part of the work order Estimate record: a bulk import of CAMP rows as new items, many
 * static lookups and updates that each wrap one stored procedure, and instance methods that fill,
 * save and move between items of one work order. Every database call follows the same pattern:
 * build a SqlCommand that carries only parameters, pass it with the connection string and
 * procedure name to AccessSP, then dispose it. The instance members use state from the base
 * record: dbString, PrimaryKey, ForeignID, ItemNumber and the loaded dataset. SetInfo and the
 * import both set properties before calling SaveInfo, so any sign-off rows and returned keys refer
 * to the item just written.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel;
using LanraRel.Config;
using LanraRel.Records;
using LanraRel.Records.Customers;
using LanraRel.Records.WO;

/// <summary>
/// Contains the WO Estimate class, and its related items
/// </summary>

namespace LanraRel.Records.WO
{
	public partial class Estimate : EBisGeneral_Record
	{
        /// <summary>
        /// Creates one new item per row of dt under the work order that was current on entry, and
        /// returns the primary key of the first item created. It returns 0 when dt has no rows.
        /// Columns ata_code, est_hours, discrep and caction must exist; a missing column throws and
        /// stops the import, but items already saved remain.
        /// </summary>
        public long Import_CAMPItems(DataTable dt, string LocationID, string RegNumber)
        {
            // Each row is added, filled and then saved, so both rights are needed. The check runs
            // before any row is written.
            if (!CanCreate || !CanEdit) { throw new ApplicationException("The user must have add and edit access to W/O items."); }
            long FirstItemID=0;
            bool Import_ATACodes=false, LimitToSameRegNumber=false;

            // Camp Preferences...
            CAMP_Preferences prefs = LanraRel.Config.Options.Get_Camp_Preferences(dbString, LocationID);
            // The location's CAMP preferences decide whether each row also updates the ATA code
            // table, and whether that update is tied to this registration number.
            Import_ATACodes = prefs.Import_ATACodes;
            LimitToSameRegNumber = prefs.Import_ATACodes_LimitToNNumber;
            // When the ATA update is not limited to the same registration, RegNumber is blanked.
            // The ATA update then receives "" instead of the aircraft's number.
            if (LimitToSameRegNumber == false) 
            {
                RegNumber = "";
            }

            // The work order ID is read once, before any item is added, so every row goes under
            // the same work order.
            long WO_Overview_ID = ForeignID;
            int j=0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // j is the 1-based count shown in progress messages. With 3 rows the messages read
                // "1 of 3", "2 of 3" and "3 of 3".
                j = i + 1;

                // CALLBACK
                if (Import_StatusChanged_Event != null) 
                {
                    Import_StatusChanged_Event("Importing CAMP Item: " + j + " of " + dt.Rows.Count.ToString()); 
                }

                // Starts a new item on this instance. The property assignments and SaveInfo that
                // follow write to that item, so the add, set, save order must be kept for each
                // row.
                AddNewItem(WO_Overview_ID);
                ATA_Code = dt.Rows[i]["ata_code"].ToString();
                // A value that cannot be converted to a double, such as DBNull or text, is
                // ignored. Estimate_Hours is then not assigned from this row.
                try { Estimate_Hours = Convert.ToDouble(dt.Rows[i]["est_hours"]); }
                catch (Exception) { }
                Discrepancy = dt.Rows[i]["discrep"].ToString();
                CorrectiveAction = dt.Rows[i]["caction"].ToString();
                // The row is saved before PrimaryKey is read below, so the first item's key is
                // only available after this save.
                SaveInfo();

                if (i == 0) { FirstItemID = PrimaryKey; }

                // Add ATA Code if needed...
                if (Import_ATACodes == true)
                {
                    // Uses the values just assigned on the instance, so the ATA entry gets this
                    // row's code, discrepancy, corrective action and hours.
                    ATACodes.AddUpdate_ATACode_FromCAMP(dbString, ATA_Code, RegNumber, Discrepancy, CorrectiveAction, Estimate_Hours);
                }
            }

            // CALLBACK
            if (Import_StatusChanged_Event != null) 
            {
                // An empty status message after the loop marks the end of the import for any
                // listener.
                Import_StatusChanged_Event(""); 
            }

            return FirstItemID;
        }

        // AVAILABILITY
        public static bool ShouldItemBeLocked(string ConnectionString, long WO_Estimate_ID)
        {
            // Returns the boolean from WO_Estimate_ShouldItemBeLocked for one estimate ID. The
            // command has no connection or text of its own; AccessSP supplies both.
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            bool Results = AccessSP.Boolean_SP(ConnectionString, "WO_Estimate_ShouldItemBeLocked", comm);

            comm.Dispose();
            comm = null;
            return Results;
        }
        /// <summary>
        /// Returns the string result of WO_IsItemSignedOff for the item.
        /// </summary>
        public static string GetMainSignoff_ByWho(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            string Results = AccessSP.String_SP(ConnectionString, "WO_IsItemSignedOff", comm);

            comm.Dispose();
            comm = null;
            return Results;
        }
        /// <summary>
        /// Sends the estimate ID and the new RII flag as a bit, and returns the string that the
        /// procedure reports back.
        /// </summary>
        public static string RII_Changed(string ConnectionString, long WO_Estimate_ID, bool Value)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@id", SqlDbType.BigInt, 8);
            comm.Parameters.Add("@val", SqlDbType.Bit, 8);
            comm.Parameters["@id"].Value = WO_Estimate_ID;
            comm.Parameters["@val"].Value = Value;
            string Results = AccessSP.NonQuery_ReturnStringResult(ConnectionString, "WO_Estimate_RIIChange", comm);

            comm.Dispose();
            comm = null;
            return Results;
        }
        /// <summary>
        /// Two round trips: the estimate ID is mapped to its work order ID, and the lock decision
        /// is then made by Overview for the whole work order.
        /// </summary>
        public static bool ShouldWorkOrderBeLocked(string ConnectionString, long WO_Estimate_ID)
        {
            long WO_Overview_ID = GetWorkOrderID(ConnectionString, WO_Estimate_ID);
            return Overview.ShouldWorkOrderBeLocked(ConnectionString, WO_Overview_ID);
        }
        /// <summary>
        /// Resolves the item number to an estimate ID first. Whatever ID that lookup returns,
        /// including one for an item that does not exist, is passed straight on to the lock check.
        /// </summary>
        public static bool ShouldItemBeLocked(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            return ShouldItemBeLocked(ConnectionString, GetEstimateID_FromItemNumber(ConnectionString, WO_Overview_ID, ItemNumber));
        }

        // ACCESS HISTORY
        public static DataSet AccessHistory_Get(string ConnectionString, long UserID, long EstID)
        {
            // Returns the access history dataset for one user and one estimate.
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            comm.Parameters.Add("@wo_est", SqlDbType.BigInt, 8);
            comm.Parameters["@user_id"].Value = UserID;
            comm.Parameters["@wo_est"].Value = EstID;
            DataSet ds = AccessSP.DataSet_SP(ConnectionString, "WO_Estimate_AccessHist_Get", comm);

            comm.Dispose();
            comm = null;
            return ds;
        }
        /// <summary>
        /// Builds a "More Information" block from the first row of
        /// WO_Estimate_AccessHist_NoChgsFound, and returns "" when that table has no rows.
        /// </summary>
        public static string AccessHistory_NoChgsFound_MoreInfo(string ConnectionString, long UserID, long EstID, string Username)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            comm.Parameters.Add("@wo_est", SqlDbType.BigInt, 8);
            comm.Parameters["@user_id"].Value = UserID;
            comm.Parameters["@wo_est"].Value = EstID;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Estimate_AccessHist_NoChgsFound", comm);
            comm.Dispose();
            comm = null;

            string rslts = "";
            try
            {
                if (dt.Rows.Count > 0)
                {
                    // Dates are printed as short date plus short time in the current culture. A
                    // DBNull date or a missing column throws, and the catch below replaces the
                    // whole text with an error line.
                    rslts = "\r\n\r\nMore Information:" + 
                            "\r\nCurrent UserID: " + UserID.ToString() +
                            "\r\nCurrent Username: " + Username +
                            "\r\nCurrent Item: " + EstID.ToString() +
                            "\r\nCurrent User Started Accessing Item: " + Convert.ToDateTime(dt.Rows[0]["current_user_last_access"]).ToShortDateString() + 
                                " " + Convert.ToDateTime(dt.Rows[0]["current_user_last_access"]).ToShortTimeString() +
                            "\r\nLast Modified: " + Convert.ToDateTime(dt.Rows[0]["last_modified"]).ToShortDateString() +
                                " " + Convert.ToDateTime(dt.Rows[0]["last_modified"]).ToShortTimeString() +
                            "\r\nLast UserID: " + dt.Rows[0]["last_user"].ToString() +
                            "\r\nLast Username: " + dt.Rows[0]["last_username"].ToString();
                }
            }
            catch (Exception ex) { rslts = "Error retrieving information:\r\n" + ex.Message; }
            // A failure while disposing the table is ignored. This includes a null table, which
            // would already have produced the error text above.
            try { 
                dt.Dispose();
                dt = null;
            }
            catch (Exception) { }
            return rslts;
        }
        public static void AccessHistory_LeaveItem(string ConnectionString, long UserID, long EstID)
        {
            // Clears assigned access history to an item when user manually leaves item..

            SqlCommand comm = new SqlCommand();
            // Clears the access history between this user and item when the user leaves the item.
            // Nothing is returned.
            comm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            comm.Parameters.Add("@wo_est", SqlDbType.BigInt, 8);
            comm.Parameters["@user_id"].Value = UserID;
            comm.Parameters["@wo_est"].Value = EstID;
            AccessSP.NonQuery(ConnectionString, "WO_Estimate_AccessHist_ExitItem", comm);
            comm.Dispose();
            comm = null;

        }

        /// <summary>
        /// Returns the work order number, as a string, that owns the item.
        /// </summary>
        public static string GetWorkOrderNumber(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            string num = AccessSP.String_SP(ConnectionString, "WO_Estimate_GetWONum", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Maps an estimate ID to its work order ID. ShouldWorkOrderBeLocked uses this mapping.
        /// </summary>
        public static long GetWorkOrderID(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            long num = AccessSP.Long_SP(ConnectionString, "WO_Estimate_GetWOID", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Asks for a count of items on the work order in relation to a new special hourly rate. It
        /// takes the same two parameters as UpdateAllSpecialRates, which applies the rate.
        /// </summary>
        public static int NumberOfItems_OldSpecialRateHr(string ConnectionString, long WO_Overview_ID, double NewSpecialRateHr)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            comm.Parameters.Add("@new_special_rate", SqlDbType.Float, 8);
            comm.Parameters["@new_special_rate"].Value = NewSpecialRateHr;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_NumberOfOldSpecialRates", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        public static int NumberOfItemsInWO(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@woid", SqlDbType.BigInt, 8);
            comm.Parameters["@woid"].Value = WO_Overview_ID;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetNumOfItems", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Reads three result sets, each holding one value in the first cell: the yes, no and open
        /// authorization counts, in that order.
        /// </summary>
        public static Estimate_AuthorizationInfo OwnerAuthorizationInfo(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataSet ds = AccessSP.DataSet_SP(ConnectionString, "WO_Estimate_AuthorizationInfo", comm);
            comm.Dispose();
            comm = null;

            Estimate_AuthorizationInfo r = new Estimate_AuthorizationInfo();
            // All counts start at 0, so the result is never left unset.
            r.Number_No = 0;
            r.Number_Open = 0;
            r.Number_Yes = 0;
            if (ds.Tables.Count > 0)
            {
                // Assignments stop at the first missing table or empty row, and the error is
                // swallowed. For example, with only two tables, Yes and No are filled and Open
                // stays 0.
                try
                {
                    r.Number_Yes = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    r.Number_No = Convert.ToInt32(ds.Tables[1].Rows[0][0]);
                    r.Number_Open = Convert.ToInt32(ds.Tables[2].Rows[0][0]);
                }
                catch(Exception){}
            }
            return r;
        }
        /// <summary>
        /// Writes the new special hourly rate through WO_Estimate_UpdateAllSpecialRates for the
        /// whole work order.
        /// </summary>
        public static void UpdateAllSpecialRates(string ConnectionString, long WO_Overview_ID, double NewSpecialRateHr)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            comm.Parameters.Add("@new_special_rate", SqlDbType.Float, 8);
            comm.Parameters["@new_special_rate"].Value = NewSpecialRateHr;
            AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateAllSpecialRates", comm);
            comm.Dispose();
            comm = null;
        }
        public static void LogConcurrencyIssue(string ConnectionString, long Item_id, long User_id, int Action, string Discrep_Now, string Caction_Now, string Notes_Now)
        {
            // Every failure, from building parameters to running the procedure, is swallowed.
            // Logging a concurrency case therefore never interrupts the caller.
            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Parameters.Add("@item_id", SqlDbType.BigInt, 8);
                comm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
                // Action is sent as TinyInt, so only values 0 to 255 fit. Anything else fails when
                // the command runs and is swallowed by the catch.
                comm.Parameters.Add("@action", SqlDbType.TinyInt, 1);
                comm.Parameters.Add("@discrep_now", SqlDbType.VarChar, 2000);
                comm.Parameters.Add("@caction_now", SqlDbType.VarChar, 2000);
                comm.Parameters.Add("@notes_now", SqlDbType.VarChar, 2000);
                comm.Parameters["@item_id"].Value = Item_id;
                comm.Parameters["@user_id"].Value = User_id;
                comm.Parameters["@action"].Value = Action;
                comm.Parameters["@discrep_now"].Value = Discrep_Now;
                comm.Parameters["@caction_now"].Value = Caction_Now;
                comm.Parameters["@notes_now"].Value = Notes_Now;
                AccessSP.NonQuery(ConnectionString, "WO_Concurrency_Log", comm);
                comm.Dispose();
                comm = null;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns the item number for an estimate ID. This is the reverse of
        /// GetEstimateID_FromItemNumber below.
        /// </summary>
        public static int GetItemNumber(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetItemNum", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Finds the estimate ID for an item number on a work order. Navigation with an item number
        /// override and the item-number overload of ShouldItemBeLocked both use it.
        /// </summary>
        public static long GetEstimateID_FromItemNumber(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            comm.Parameters.Add("@item_num", SqlDbType.Int, 4);
            comm.Parameters["@item_num"].Value = ItemNumber;
            long num = AccessSP.Long_SP(ConnectionString, "WO_Estimate_GetEstIDFromItemNum", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Returns the integer currency identifier that the procedure stores for the item's
        /// currency.
        /// </summary>
        public static int GetCurrencyLCID(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetCurrencyLCID", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        public static string[] GetCurrencyInfoForItem(string ConnectionString, long WO_Estimate_ID)
        {
            // These defaults are returned unchanged when the procedure finds no row for the item.
            string[] arr = { "", "1033" };
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_est_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_est_id"].Value = WO_Estimate_ID;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Estimate_CurrencyInfoForItem", comm);
            if (dt.Rows.Count > 0)
            {
                // Takes the first two columns of the first row, as strings, in place of the
                // defaults.
                arr[0] = dt.Rows[0][0].ToString();
                arr[1] = dt.Rows[0][1].ToString();
            }
            comm.Dispose();
            comm = null;
            dt.Dispose();
            dt = null;
            return arr;
        }
        public static string GetLocationForItem(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            // Returns the location of the item as a string.
            string num = AccessSP.String_SP(ConnectionString, "WO_Estimate_GetLocation", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Asks the database for the next item number to use on the work order.
        /// </summary>
        public static int GetNextItemNumber(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetNextItemNumber", comm);
            comm.Dispose();
            comm = null;
            return num;
        }
        /// <summary>
        /// Returns the item number to show after ItemNumberDeleted has been removed from the work
        /// order.
        /// </summary>
        public static int GetGotoItemNumberAfterDeletingItem(string ConnectionString, long WO_Overview_ID, int ItemNumberDeleted)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            comm.Parameters.Add("@item_num", SqlDbType.Int, 4);
            comm.Parameters["@item_num"].Value = ItemNumberDeleted;
            int num = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetPreviousItemAfterDelete", comm);
            comm.Dispose();
            comm = null;
            return num;
        }

        /// <summary>
        /// Inserts the sign-off rows for one item. SetInfo calls it right after saving, with the
        /// new PrimaryKey.
        /// </summary>
        public static void AddSignoffItems(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            AccessSP.NonQuery(ConnectionString, "WO_Signoffs_InsertForItemNumber", comm);
            comm.Dispose();
            comm = null;
        }

        /// <summary>
        /// Returns the grouping list for the work order as a table.
        /// </summary>
        public static System.Data.DataTable ListGroupingForWO(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListGrouping", comm);

            comm.Dispose();
            comm = null;
            return dt;
        }
        /// <summary>
        /// The warranty flags and vendor are passed straight to the export procedure. Any filtering
        /// by them happens in the database.
        /// </summary>
        public static DataTable ListItems_ForPhotosExport(string ConnectionString, long WO_Overview_ID, bool WarrantyOnly, string WarrantyVendor, bool NonWarrantyOnly)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_ov", SqlDbType.BigInt, 8);
            comm.Parameters.Add("@warr", SqlDbType.Bit, 1);
            comm.Parameters.Add("@non_warr", SqlDbType.Bit, 1);
            comm.Parameters.Add("@warr_vendor", SqlDbType.VarChar, 50);
            comm.Parameters["@wo_ov"].Value = WO_Overview_ID;
            comm.Parameters["@warr"].Value = WarrantyOnly;
            comm.Parameters["@non_warr"].Value = NonWarrantyOnly;
            comm.Parameters["@warr_vendor"].Value = WarrantyVendor;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Files_ListItemsForExport", comm);

            comm.Dispose();
            comm = null;
            return dt;
        }

        // NON STATIC
        public void SetInfo(LanraRel.Records.WO.GeneralEstimateInfo i)
        {
            // Runs only when the loaded record's first table has rows; otherwise the call does
            // nothing and saves nothing. Properties are assigned in a fixed order, and the saved
            // item, its sign-off rows and the callback come last.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Holds the label of the section being assigned, so a failure can name where it
                // happened.
                string strField = "";
                try
                {
                    strField = "discrepancy";
                    Discrepancy = i.Discrepancy;

                    strField = "department";
                    Department = i.Department;

                    strField = "corrective action";
                    CorrectiveAction = i.CorrectiveAction;

                    strField = "log book category";
                    LogBook_Category = i.LogBook_Category;
                    LogBook_DoNotUse = i.LogBook_DoNotUse;

                    strField = "grouping";
                    Grouping = i.Grouping;

                    strField = "ata code";
                    ATA_Code = i.ATA_Code;

                    strField = "labor kit name";
                    LaborKit_Name = i.LaborKit_Name;

                    strField = "billing method";
                    BillingMethod = i.Billing_Method;

                    // Hours and quantity are assigned while the label is still "billing method",
                    // so errors here report that section.
                    Estimate_Hours = i.Estimate_Hours;
                    FlatRate_Qty = i.FlatRate_Qty;
                    
                    strField = "warranty";
                    Warranty = i.Warranty;
                    Warranty_Use = i.Warranty_Use;

                    // A rate of zero or below leaves the current Estimate_Rate unchanged.
                    if (i.Estimate_Rate > 0)
                    {
                        Estimate_Rate = i.Estimate_Rate;
                    }
                    FlatRate = i.FlatRate;
                    Shipping_In = i.Shipping_In;
               
                    // Category, RII and the contract and special rate steps run while the label
                    // still reads "warranty".
                    Category = "";
                    Category = i.Category;

                    RII_Use = i.RequiresRII;

                    // Contract rates...
                    if (this.bUseContractRates && i.Department != "" && LanraRel.Records.Customers.Aircraft.IsContractRates_Department(dbString, strLoadedRegNum, i.Department))
                    {
                        // A contract rate for the department replaces the input's special rate. It
                        // is written back into i, so the caller's object is changed as well.
                        i.SpecialHour_Rate = LanraRel.Records.Customers.Aircraft_Contracts.GetRate(dbString, strLoadedRegNum, i.Department);
                        i.SpecialHour_Rate_Use = true;
                    }

                    // Applies the special rate only when its flag is set. A zero special rate
                    // still sets the flag but keeps the current Estimate_Rate, so a rate of 85
                    // would stay 85.
                    if (i.SpecialHour_Rate_Use)
                    {
                        SpecialHourRate = i.SpecialHour_Rate;
                        SpecialHourRate_Use = i.SpecialHour_Rate_Use;
                        if (i.SpecialHour_Rate != 0)
                        {
                            Estimate_Rate = i.SpecialHour_Rate;
                        }
                    }

                    // This label covers the bill-to and owner authorization steps below.
                    strField = "category";

                    // An empty bill-to customer falls back to the record's own bill-to name, and
                    // that name is also written back into i.
                    if (i.BillToCustomer == "" && BillTo_CustomerName != "")
                    {
                        i.BillToCustomer = BillTo_CustomerName;
                    }
                    // A customer that always requires authorization forces "Open", even over an
                    // existing "Yes". Otherwise the value is only raised to "Yes" when the
                    // location option allows it, and never lowered.
                    if (Customer.AlwaysRequire_OwnerAuthorization(dbString, 0, i.BillToCustomer))
                    {
                        OwnerAuthorization = "Open";
                    }
                    else
                    {
                        if ((OwnerAuthorization != "Yes") && LanraRel.Config.Options.WO__ItemAuthorizationDefaultsToYes(dbString, strLocID, lngUserID, bIsRO))
                        {
                            OwnerAuthorization = "Yes";
                        }
                    }

                    // The item must be saved before its sign-off rows are added, because
                    // AddSignoffItems uses the PrimaryKey set by this save.
                    SaveInfo();

                    // Add Tech Logs
                    AddSignoffItems(dbString, PrimaryKey);

                    // CALLBACK
                    try
                    {
                        // Added_SignoffItems_Event is called without a null check. Any exception, including the one from
                        // a null delegate, is swallowed, so a failing callback never undoes the
                        // save and the sign-off rows already written.
                        Added_SignoffItems_Event();
                    }
                    catch (Exception) { }
                }
                catch (Exception ex)
                {
                    // The message gets the section label appended, so a failure at the ATA code
                    // reads "...(ata code)". The inner exception passed on is ex.InnerException,
                    // not ex.
                    throw new ApplicationException(ex.Message + "(" + strField + ")", ex.InnerException);
                }
            }
        }
        public void Navigate_Item(long WO_Overview_ID, int MovementType)
        {
            // An override of 0 means no item number override, so the movement type decides.
            Navigate_Item(WO_Overview_ID, MovementType, 0);
        }
        
        /// <summary>
        /// Navigates to an item on the work order; only WO_Items_Estimates table will be used as a
        /// result of calling this method, but will determine the estimate ID using logic...
        /// </summary>
        /// <param name="WO_Overview_ID">Work Order Overview ID to work with</param>
        /// <param name="MovementType">LanraRel.Records.WO.NavigateMovement</param>
        public void Navigate_Item(long WO_Overview_ID, int MovementType, int ItemNumber_Override)
        {
            // Clears the stop flag before loading, so the Load calls below run.
            bStopLoad = false;
            // Loads the target item. If no record is found, the method falls back as follows. With
            // no items on the work order, a new item is added. After MoveNext or MoveFirst it
            // loads the last item. After any other movement it loads the first item. For example,
            // asking for the next item past the end of the work order lands back on the last one.
            long newEstimateID = Navigate_Item_GetID(WO_Overview_ID, MovementType, ItemNumber_Override);
            Load(newEstimateID);
            if (DidFindRecord == false)
            {
                if (GetNumberofItemsOnWO(WO_Overview_ID) == 0) { AddNewItem(WO_Overview_ID); }
                else
                {
                    if ((MovementType == LanraRel.Records.WO.NavigateMovement.MoveNext) || (MovementType == LanraRel.Records.WO.NavigateMovement.MoveFirst))
                    {
                        newEstimateID = Navigate_Item_GetID(WO_Overview_ID, LanraRel.Records.WO.NavigateMovement.MoveLast, 0);
                    }
                    else { newEstimateID = Navigate_Item_GetID(WO_Overview_ID, LanraRel.Records.WO.NavigateMovement.MoveFirst, 0); }
                    Load(newEstimateID);
                }
            }
        }
        /// <summary>
        /// A nonzero override skips the movement logic and looks the item up by number. Otherwise
        /// the current item number is read before any load, so previous and next are relative to
        /// the item shown when the call began.
        /// </summary>
        private long Navigate_Item_GetID(long WO_Overview_ID, int MovementType, int ItemNumber_Override)
        {
            int ItemNumber = this.ItemNumber;
            if (ItemNumber_Override != 0) { return GetEstimateID_FromItemNumber(dbString, WO_Overview_ID, ItemNumber_Override); }
            long newEstimateID = 0;
            SqlCommand comm = new SqlCommand();
            // Parameters are added by name and value, so their SQL types are inferred from the
            // .NET types.
            comm.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            switch (MovementType)
            {
                case NavigateMovement.MovePrevious:
                    comm.Parameters.Add("@current_itemnum", ItemNumber);
                    newEstimateID = AccessSP.Long_SP(dbString, "WO_Estimate_MovePrevious", comm);
                    break;
                case NavigateMovement.MoveNext:
                    comm.Parameters.Add("@current_itemnum", ItemNumber);
                    newEstimateID = AccessSP.Long_SP(dbString, "WO_Estimate_MoveNext", comm);
                    break;
                case NavigateMovement.MoveLast:
                    newEstimateID = AccessSP.Long_SP(dbString, "WO_Estimate_MoveLast", comm);
                    break;
                // MoveFirst and any unrecognized movement value both go to the first item.
                default:
                    newEstimateID = AccessSP.Long_SP(dbString, "WO_Estimate_MoveFirst", comm);
                    break;
            }
            comm.Dispose();
            comm = null;
            return newEstimateID;
        }
        public string InspectionInfo
        {
            get
            {
                // Gets a count array and the inspection date for this item from
                // Estimate_ListForSignoff. The branches below read positions 0 to 3 of that array,
                // so those that test index 3 need four entries.
                InspectionInfoForItem obj = Estimate_ListForSignoff.NumberNotInspected_ForItem(dbString, PrimaryKey);
                int[] info = obj.NumberInfo;
                string info2 = "";
                // The date suffix is added only when an inspection date exists.
                if (obj.DateInspected != "") 
                {
                    info2 = " (" + obj.DateInspected + ")";
                }
                string info3 = "";

                // The first branch that matches wins, so the order matters. For example, {1,0,1,1}
                // matches the RII branch before the ">= 2" branch is tested.
                if (info[0] == 0)
                {
                    // No numbers at all..
                    info3 = "All sign-offs have been completed";
                }
                else if ((info[0] == 2) && (info[1] == 1) && (info[2] == 1) && (info[3] == 1))
                {
                    info3 = "The primary && RII sign-offs are incomplete";
                }
                else if ((info[0] == 1) && (info[1] == 1) && (info[2] == 0))
                {
                    info3 = "The primary sign-off is incomplete";
                }
                else if ((info[0] == 1) && (info[1] == 0) && (info[2] == 1) && (info[3] == 1))
                {
                    info3 = "The RII sign-off is incomplete";
                }
                else if ((info[0] >= 2) && (info[1] == 0) && (info[2] == 1) && (info[3] == 1))
                {
                    // only do this if it found some in the tech tables and the signoff RII
                    if ((info[0]-1) == 1) { info3 = "The primary sign-off is complete" + info2 + ", but the RII and 1 sign-off is incomplete"; }
                    else { info3 = "The primary sign-off is complete" + info2 + ", but the RII and " + (info[0] - 1).ToString() + " sign-offs are incomplete"; }
                }
                else if ((info[0] >= 1) && (info[1] == 0) && (info[2] == 1) && (info[3] == 0)) // only do this if it found some in the tech tables and the signoff RII
                {
                    // For info = {3,0,1,0}, the count shown is info[0] - 1, which gives "... but 2
                    // sign-offs are incomplete".
                    if ((info[0]) == 1) { info3 = "The primary sign-off && RII are complete" + info2 + ", but 1 sign-off is incomplete"; }
                    else { info3 = "The primary sign-off && RII are complete" + info2 + ", but " + (info[0] - 1).ToString() + " sign-offs are incomplete"; }
                }
                else if ((info[2] == 0) && (info[0] > 1) && (info[1] == 0))
                {
                    if (info[0] == 1) { info3 = "The primary sign-off is complete" + info2 + ", but 1 sign-off is incomplete"; }
                    else { info3 = "The primary sign-off is complete" + info2 + ", but " + (info[0]).ToString() + " sign-offs are incomplete"; }
                }
                else
                {
                    // Any pattern not matched above reports only the raw count in position 0.
                    info3 = info[0].ToString() + " sign-offs are incomplete";
                }

                return info3;
            }
        }
        /// <summary>
        /// Counts the items on a work order. Navigate_Item uses it to decide whether to add a first
        /// item when nothing could be loaded.
        /// </summary>
        private int GetNumberofItemsOnWO(long WO_Overview_ID)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            int num = AccessSP.Int_SP(dbString, "WO_Estimate_CountForWO", comm);
            comm.Dispose();
            comm = null;
            return num;
        }

        /// <summary>
        /// Finds an estimate ID by item number through WO_Estimate_GotoItemNumber.
        /// </summary>
        public static long GotoItem_GetEstimate_ID(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            comm.Parameters.Add("@item_num", ItemNumber);
            long newEstimateID = AccessSP.Long_SP(ConnectionString, "WO_Estimate_GotoItemNumber", comm);
            comm.Dispose();
            comm = null;
            return newEstimateID;
        }

        public static long GotoItem_GetEstimate_ID(string ConnectionString, string LocationID, string CompanyName, string WorkOrderNumber, bool IsRepairOrder, int ItemNumber)
        {
            // Resolves the work order from its location, company, number and repair-order flag. It
            // returns 0 without a second query when no work order matches.
            long WO_Overview_id = Overview.GetID_FromNumber(ConnectionString, LocationID, CompanyName, WorkOrderNumber, IsRepairOrder);
            if (WO_Overview_id == 0) { return 0; }
            return GotoItem_GetEstimate_ID(ConnectionString, WO_Overview_id, ItemNumber);
        }

        /// <summary>
        /// Uses the current PrimaryKey, so an item must already be loaded for the list to refer to
        /// it.
        /// </summary>
        public DataTable ListTechsNotOnItem()
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = PrimaryKey;
            DataTable dt = AccessSP.Table_SP(dbString, "WO_Estimate_ListTechsNotOnItem", comm);
            comm.Dispose();
            comm = null;
            return dt;
        }

        /// <summary>
        /// Pushes a new item number for an estimate to the tech log records through
        /// WO_TechLogs_UpdateItemNumber.
        /// </summary>
        private static void UpdateTechLogs_ChangedItemNumber(string ConnectionString, long WO_Estimate_ID, int NewItemNumber)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            comm.Parameters.Add("@item_num_new", SqlDbType.Int, 4);
            comm.Parameters["@item_num_new"].Value = NewItemNumber;
            AccessSP.NonQuery(ConnectionString, "WO_TechLogs_UpdateItemNumber", comm);
            comm.Dispose();
            comm = null;
        }
        /// <summary>
        /// Pushes a new item number for an estimate to purchase order destinations through
        /// PO_UpdateWOItemNumberAfterChange.
        /// </summary>
        private static void UpdatePODestinations_ChangedItemNumber(string ConnectionString, long WO_Estimate_ID, int NewItemNumber)
        {
            SqlCommand comm = new SqlCommand();
            comm.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            comm.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            comm.Parameters.Add("@item_num_new", SqlDbType.Int, 4);
            comm.Parameters["@item_num_new"].Value = NewItemNumber;
            AccessSP.NonQuery(ConnectionString, "PO_UpdateWOItemNumberAfterChange", comm);
            comm.Dispose();
            comm = null;
        }
	}
}
