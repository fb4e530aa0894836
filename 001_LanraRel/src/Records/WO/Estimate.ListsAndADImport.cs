using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;
using LanraRel;

namespace LanraRel.Records.WO
{
    /// <summary>
    /// Class records for everything having to do with the WO_Estimate table.
    /// </summary>
    public partial class Estimate : EBisGeneral_Record
    {
        // ------------------------------------------------------------------------------------
        // ---------------------------------PUBLIC FUNCTIONS-----------------------------------
        // ------------------------------------------------------------------------------------

        public DataTable ListItemAdjustReasons()
        {
            SqlCommand cmd = new SqlCommand();
            // This is a plain query with no parameters that uses the instance's connection string.
            // Reasons come back in alphabetical order.
            DataTable tbl = AccessSP.Manual_Query_DataSet(dbString, "SELECT name FROM WO_ItemAdjustReasons ORDER BY name ASC", cmd).Tables[0];
            cmd.Dispose();
            cmd = null;

            return tbl;
        }


        // ------------------------------------------------------------------------------------
        // -----------------------------STATIC LIST FUNCTIONS----------------------------------
        // ------------------------------------------------------------------------------------

        /// <summary>
        /// Returns a DataTable with the Estimates IDs and Item Numbers for an entire Work Order.
        /// Only used for the Work Order "sort manually" screen.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static DataTable List_ForManualResort(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListForManResort", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns the number of instances where the passed item number is found in a Workorder.
        /// This should be 0 or 1.
        /// </summary>
        /// <param name="ConnectionString">Database connectionstring.</param>
        /// <param name="WO_Overview_ID">Primary key of WO_Overview table (or rather, foreign key of WO_Estimate table).</param>
        /// <param name="ItemNumber">Item number to search for.</param>
        /// <returns>Number of instances a passed item number exists in a particular workorder.</returns>
        public static int InstancesOfItemNumber(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters.Add("@item_num", SqlDbType.Int, 4);
            cmd.Parameters["@item_num"].Value = ItemNumber;
            // Callers treat 0 as "not on this work order" and 1 as "present once". A value above 1
            // means the item number is duplicated.
            int i = AccessSP.Int_SP(ConnectionString, "WO_Estimate_InstancesOfItemNumber", cmd);
            cmd.Dispose();
            cmd = null;

            return i;
        }

        /// <summary>
        /// Returns boolean value - true if the item number exists for the passed wo_overview ID, false if not.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        /// <param name="ItemNumber">The Item number in question.</param>
        public static bool DoesItemNumberExist(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters.Add("@item_num", SqlDbType.Int, 4);
            cmd.Parameters["@item_num"].Value = ItemNumber;
            bool b = AccessSP.Boolean_SP(ConnectionString, "WO_Estimate_DoesItemNumExist", cmd);
            cmd.Dispose();
            cmd = null;

            return b;
        }

        /// <summary>
        /// Returns boolean value - true if the Estimate ID exists on the WO_Estimate.id field.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Estimate_ID">PrimaryKey from the WO_Estimate table.</param>
        public static bool DoesItemNumberExist(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Estimate_ID;
            // This overload checks a WO_Estimate id, not an item number. Calls with one long
            // argument reach this check, and calls with a long and an int reach the item-number
            // check.
            bool b = AccessSP.Manual_Query_Boolean(ConnectionString, "SELECT count(id) FROM WO_Estimate WHERE id = @id", cmd);
            cmd.Dispose();
            cmd = null;

            return b;
        }

        /// <summary>
        /// Returns the lowest item number in a Workorder. Normally this is 1.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <returns>Lowest item number in a Workorder.</returns>
        public static int GetMinItemNumber(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            int i = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetMinItemNum", cmd);
            cmd.Dispose();
            cmd = null;
            return i;
        }

        /// <summary>
        /// Returns the lowest item number in a Workorder. Normally this is 1.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <returns>Lowest item number in a Workorder.</returns>
        private static long GetMinItemNumber_EstimateID(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            // The value returned is a WO_Estimate id, not an item number, although the name and
            // notes speak of the lowest item number.
            long l = AccessSP.Long_SP(ConnectionString, "WO_Estimate_MoveFirst", cmd);
            cmd.Dispose();
            cmd = null;

            return l;
        }

        /// <summary>
        /// Returns the next greatest number less than passed variable number. For example if passed is 5, and a WO has items 1,2,3,4,7,8.
        /// 5 is not a valid number, so it will return 4. If passed is 7 it will return 7, because 8 is greater than 7.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        /// <param name="CurrentItemNumber">A valid item_num, or invalid in case of estimate deletion. If invalid, say 5, but item numbers are 1-4,7-8, then it will return 4.</param>
        /// <returns>EstimateID (foreign key to WO_Est table).</returns>
        private static long GetRelativeMinItemNumber_EstimateID(string ConnectionString, long WO_Overview_ID, int CurrentItemNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters.Add("@current_itemnum", SqlDbType.Int, 4);
            cmd.Parameters["@current_itemnum"].Value = CurrentItemNumber;
            long l = AccessSP.Long_SP(ConnectionString, "WO_Estimate_MoveNext", cmd);
            cmd.Dispose();
            cmd = null;

            return l;
        }

        /// <summary>
        /// Changes all occurances of the passed Old_WarrantyName to be the passed New_WarrantyName.
        /// The passed OldName and NewName must be proper names which exists in the WO_CompSettings table.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="OldName">Old warranty name which exists in the WO_CompSettings table, and WO_Estimate table.</param>
        /// <param name="NewName">New warranty name which exists in the WO_CompSettings table.</param>
        public static void ChangeWarrantyName(string ConnectionString, string OldName, string NewName)
        {
            SqlCommand cmd = new SqlCommand();
            // Both names are sent as VarChar(50). Every item carrying OldName is changed in one
            // call to the procedure.
            cmd.Parameters.Add("@old_name", SqlDbType.VarChar, 50);
            cmd.Parameters["@old_name"].Value = OldName;
            cmd.Parameters.Add("@new_name", SqlDbType.VarChar, 50);
            cmd.Parameters["@new_name"].Value = NewName;
            AccessSP.NonQuery(ConnectionString, "WO_Estimate_ChangeWarrantyName", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Sets the given WO_Est.item_status_n to the converted ItemStatus as an integer. Does not trigger any events.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Estimate_ID">Primary key of the WO_Estimate table.</param>
        /// <param name="ItemStatus">The actual string of item status.</param>
        public static void UpdateItemNumberStatusNum(string ConnectionString, long WO_Estimate_ID, string ItemStatus)
        {
            // The status text is converted to its number before the command is built. The stored
            // value is always the number from GetItemStatusNumber, never the text.
            int i = GetItemStatusNumber(ItemStatus);
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            cmd.Parameters.Add("@item_status_n", SqlDbType.Int, 4);
            cmd.Parameters["@item_status_n"].Value = i;
            AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateItemStatusNumber", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Changes all department names "Old_Department" items to "New_Department"
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="Old_Department">The Old name of the deparment which will be replaced if found.</param>
        /// <param name="New_Department">The 'new' name of the department which will replace the 'old' one.</param>
        public static void UpdateDepartments(string ConnectionString, string Old_Department, string New_Department)
        {
            SqlCommand cmd = new SqlCommand();
            // Every item in the old department is moved in one call. Both names are sent as
            // VarChar(50).
            cmd.Parameters.Add("@old_department", SqlDbType.VarChar, 50);
            cmd.Parameters["@old_department"].Value = Old_Department;
            cmd.Parameters.Add("@new_department", SqlDbType.VarChar, 50);
            cmd.Parameters["@new_department"].Value = New_Department;
            AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateDepartments", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Returns a dataset with all the items for a given work order.
        /// Columns include "item_num", and "foreign_id" (WO_Estimate.id field), and "loc_id" (WO_Overview.loc_id).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">overview id for the item list.</param>
        /// <returns>Simple list datatable.</returns>
        public static DataTable ListAllItems(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListItemsForWO", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Returns a dataset with all the items for a given work order.
        /// Columns include "item_num", and "foreign_id" (WO_Estimate.id field), and "loc_id" (WO_Overview.loc_id).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">overview id for the item list.</param>
        /// <param name="DepartmentOnly">Blank if don't care; the name of the department only desired.</param>
        /// <returns>Simple list datatable.</returns>
        public static DataTable ListAllItems(string ConnectionString, long WO_Overview_ID, string DepartmentOnly, string WildcardFind)
        {
            // This uses the same procedure as the shorter overload. This overload also sends the
            // department and find filters, and a blank department means no department filter.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@department", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@find", SqlDbType.VarChar, 100);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters["@department"].Value = DepartmentOnly;
            cmd.Parameters["@find"].Value = WildcardFind;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListItemsForWO", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Returns a dataset with all the items exceeding the esthrs field in WO_Estimate for a given work order.
        /// Columns include "item_num", "adj_esthrs", "Hrs (from wo_tech)", "foreign_id" (WO_Estimate.id field), and "loc_id" (WO_Overview.loc_id).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="LocID">Which location ID.</param>
        /// <param name="CompanyName">Which company ID.</param>
        /// <param name="DoNotShowExceeded">False usually, unless you only want the RECENT ADJUSTED hrs rather than exceeded. (RecentHrs)</param>
        /// <param name="OnlyExceededHrs">True if you want ONLY exceeded items, NOT recent; i.e. recent is false.</param>
        /// <param name="IncludeEstHrs0">True if you want items where total hrs for tech/techhrs tables is 0 hrs </param>
        /// <param name="SortField">The field to sort the list by.</param>
        /// <param name="IsDescending">True if you want the sorting descending rather than ascending.</param>
        public static DataTable ListAllItems_ExceedingHours(string ConnectionString, string LocID, string CompanyName, bool DoNotShowExceeded, bool OnlyExceededHrs, bool IncludeEstHrs0, string SortField, bool IsDescending)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
            cmd.Parameters.Add("@item_id", SqlDbType.BigInt, 8);
            // The three bit flags choose which hours rows come back. Their combined meaning is in
            // the parameter notes above.
            cmd.Parameters.Add("@no_exceeded", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@only_exceeded", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@include_esthrs0", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@sort", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@sortdesc", SqlDbType.Bit, 1);
            cmd.Parameters["@loc_id"].Value = LocID;
            cmd.Parameters["@company"].Value = CompanyName;
            // From here @item_id is always sent as 0.
            cmd.Parameters["@item_id"].Value = 0;
            cmd.Parameters["@no_exceeded"].Value = DoNotShowExceeded;
            cmd.Parameters["@include_esthrs0"].Value = IncludeEstHrs0;
            cmd.Parameters["@only_exceeded"].Value = OnlyExceededHrs;
            cmd.Parameters["@sort"].Value = SortField;
            cmd.Parameters["@sortdesc"].Value = IsDescending;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_EXCEEDINGHOURS", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns a dataset with all the items missing needed mechanic signoffs (either A&amp;P or Mech with Repairman Certificate).
        /// Columns include "item_num", "adj_esthrs", "(complete sum of hrs)", "foreign_id" (WO_Estimate.id field), and "loc_id" (WO_Overview.loc_id).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="LocID">Which location ID.</param>
        /// <param name="CompanyName">Which company ID.</param>
        /// <param name="SortField">The field to sort the list by.</param>
        /// <param name="IsDescending">True if you want the sorting descending rather than ascending.</param>
        public static DataTable ListAllItems_MissingSignoff(string ConnectionString, string LocID, string CompanyName, string SortField, bool IsDescending)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
            cmd.Parameters.Add("@sort", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@sortdesc", SqlDbType.Bit, 1);
            cmd.Parameters["@loc_id"].Value = LocID;
            cmd.Parameters["@company"].Value = CompanyName;
            cmd.Parameters["@sort"].Value = SortField;
            cmd.Parameters["@sortdesc"].Value = IsDescending;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_OPEN_MISSINGSIGNOFFS", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns a simple dimensional table with all the items for a work order.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">Primary key of WO_Overview table.</param>
        /// <param name="SortBy">Field to sort by.</param>
        /// <param name="IsDescending">SQL True or False. Default False.</param>
        /// <returns>A simple dimensional table.</returns>
        public static DataTable ListAllItems_Overview_Workflow(string ConnectionString, long WO_Overview_ID, string SortBy, bool IsDescending, string WildcardFind)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@sort", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@sortdesc", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@find", SqlDbType.VarChar, 100);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;
            cmd.Parameters["@sort"].Value = SortBy;
            cmd.Parameters["@sortdesc"].Value = IsDescending;
            cmd.Parameters["@find"].Value = WildcardFind;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_ITEMLIST_NEW", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns a datatable with the workorder abbreviated, customername, sales person, and lead tech.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">Primary key of WO_Overview table.</param>
        public static DataTable ListAllItems_Overview_Workflow_HeaderInfo(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_ITEMLIST_NEW_RPTHDR", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns a dataset, first table is workorder statuses, second is lead techs, and third is sales people.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="LocID">LocId to find workorders in.</param>
        /// <returns>Dataset with: Workorder Statuses, Lead Techs, and Sales People.</returns>
        public static DataSet ListAllItems_Batch_SupportLists(string ConnectionString, string LocID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocID;
            DataSet ds = AccessSP.DataSet_SP(ConnectionString, "WO_ITEMLIST_BATCH_SUPPORTLISTS", cmd);
            cmd.Dispose();
            cmd = null;
            return ds;
        }

        /// <summary>
        /// Returns a table with workorder abrevs.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="LocID">Location ID.</param>
        /// <param name="LeadTech">If blank, this parameter is irrelevent.</param>
        /// <param name="SalesPerson">If blank, this parameter is irrelevent.</param>
        /// <param name="XML_WOStatus">Necessary parameter, of an XML string describing the selected work order statuses i.e. '&lt;ROOT&gt;&lt;row status="Open" /&gt;&lt;/ROOT&gt;'.</param>
        /// <returns>Table of Work Order IDs (WO_Overview ID) for a batch, using passed criteria.</returns>
        public static DataTable ListAllItems_Batch_GetIDs(string ConnectionString, string LocID, string LeadTech, string SalesPerson, string XML_WOStatus)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@lead_tech", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@sales_person", SqlDbType.VarChar, 50);
            // A size of -1 sends the XML without a length limit. The status list must be in the
            // ROOT/row form shown above.
            cmd.Parameters.Add("@wo_status", SqlDbType.Xml, -1);
            cmd.Parameters["@loc_id"].Value = LocID;
            cmd.Parameters["@lead_tech"].Value = LeadTech;
            cmd.Parameters["@sales_person"].Value = SalesPerson;
            cmd.Parameters["@wo_status"].Value = XML_WOStatus;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_ITEMLIST_BATCH_GETWOS", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Returns a dataset with all the items for a given work order.
        /// Columns include "item_num", and "foreign_id" (WO_Estimate.id field).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">overview id for the item list.</param>
        /// <returns>Simple list datatable.</returns>
        public static DataTable ListAllItems_ForMarkItems(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_List_MarkItems", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        // ------------------------------------------------------------------------------------
        // -----------------------------STATIC GET FUNCTIONS-----------------------------------
        // ------------------------------------------------------------------------------------

        /// <summary>
        /// Returns the discrepancy using the passed WO_Estimate_ID
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Estimate_ID">Primary key of WO_Estimate.</param>
        /// <returns>String Description</returns>
        public static string GetDiscrepancy(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
            string s = AccessSP.String_SP(ConnectionString, "WO_Estimate_GetDiscrepancy", cmd);
            cmd.Dispose();
            cmd = null;
            return s;
        }

        /// <summary>
        /// Returns the discrepancy using the passed WO_Info.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="LocationID">LOC_ID from WO_Overview table.</param>
        /// <param name="CompanyName">Shop_Abbrev from WO_Overview table.</param>
        /// <param name="WorkOrderNumber">WorkOrd_num from WO_Overview table.</param>
        /// <param name="IsRepairOrder">Boolean: is Repair Order.</param>
        /// <param name="ItemNumber">Item Number in Work Order.</param>
        /// <returns>String Description</returns>
        public static string GetDiscrepancy(string ConnectionString, string LocationID, string CompanyName, string WorkOrderNumber, bool IsRepairOrder, int ItemNumber)
        {
            // The estimate id is looked up from the work-order keys first, and the discrepancy is
            // then read by that id.
            long l = GotoItem_GetEstimate_ID(ConnectionString, LocationID, CompanyName, WorkOrderNumber, IsRepairOrder, ItemNumber);
            return GetDiscrepancy(ConnectionString, l);
        }

        // ------------------------------------------------------------------------------------
        // ---------------------------NON STATIC PUBLIC FUNCTIONS------------------------------
        // ------------------------------------------------------------------------------------

        public bool IsCurrentItemBlank
        {
            get
            {
                int i = Service.NumberOfTechsForItem(dbString, PrimaryKey);
                // An item is blank only when no techs are assigned, all four text fields are empty
                // strings, and the item is not locked. A null text field compares unequal to "",
                // so it makes the item count as not blank.
                if ((i == 0) && (Discrepancy == "") && (CorrectiveAction == "") && (LaborKit_Name == "") && (ATA_Code == "") && (Get_ItemIsLocked == false))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the last item number in a Labor Kit, assuming the passed Item Number (main_item_num) Labor Kit is continous (1,2,3,4 etc) and not gabbed (1,2,3,6,7, where 5 would need a labor kit too).
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">Primary Key of WO_Overview.</param>
        /// <param name="StartItemNumber">Item number passed as beginning of kit.</param>
        /// <param name="LaborKit">Name of Labor Kit.</param>
        /// <returns>Returns last item number in a Labor Kit, assuming item numbers are continous, and not gabbed.</returns>
        public static int LaborKit_GetLastItemNumber(string ConnectionString, long WO_Overview_ID, int StartItemNumber, string LaborKit)
        {
            ArrayList al = LaborKit_WO_Estimate_IDs(ConnectionString, WO_Overview_ID, StartItemNumber, LaborKit);
            // The ids come back as strings from LaborKit_WO_Estimate_IDs. The last one is the end
            // of the unbroken run, so kit items 3,4,5,8 return item 5. An empty list, or an id
            // that is not above zero, returns 0 instead of an item number.
            long l = al.Count > 0 ? Convert.ToInt64(al[al.Count - 1]) : 0;
            if (l > 0)
                return GetItemNumber(ConnectionString, l);
            return 0;
        }

        /// <summary>
        /// Returns true if the passed item id is the first Item  in its Labor Kit. If not, returns false.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Estimate_ID">Primary key of WO_Estimate table.</param>
        public static bool LaborKit_IsItemFirstInKit(string ConnectionString, long WO_Estimate_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Estimate_ID;
            bool b = AccessSP.Boolean_SP(ConnectionString, "WO_Estimate_IsFirstItemInLKit", cmd);
            cmd.Dispose();
            cmd = null;

            return b;
        }

        /// <summary>
        /// Returns true if the Labor Kit exists on the Work Order, false if not.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">Primary key of WO_Overview table.</param>
        /// <param name="KitName">Kit Name to search for.</param>
        public static bool LaborKit_ExistsOnWorkOrder(string ConnectionString, long WO_Overview_ID, string KitName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters.Add("@labor_kit", SqlDbType.VarChar, 50);
            cmd.Parameters["@labor_kit"].Value = KitName;
            int i = AccessSP.Int_SP(ConnectionString, "WO_Estimate_IsKitOnWO", cmd);
            cmd.Dispose();
            cmd = null;

            // Any count above zero means the kit is on the work order.
            if (i > 0) return true;
            return false;
        }

        /// <summary>
        /// Returns a DataTable with the distinct bill to names from the WorkOrder. Different aircraft interior 
        /// exchange company abbreviations are included.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static DataTable ListBillToNames(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_DistinctBillTo", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Returns a DataTable with the distinct bill to names from the WorkOrder. Different aircraft interior 
        /// exchange company abbreviations are included. Also listed is "(Show All Items)"
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static DataTable ListBillToNames_EstimatePrintout(string ConnectionString, long WO_Overview_ID)
        {
            // The list is copied before the extra row is inserted, so the table from
            // ListBillToNames is left unchanged.
            DataTable tbl = ListBillToNames(ConnectionString, WO_Overview_ID).Copy();
            DataRow dr = tbl.NewRow();
            dr[0] = "(Show All Items)";
            // The row is inserted at index 0 so that "(Show All Items)" is always the first entry,
            // ahead of the real bill-to names.
            tbl.Rows.InsertAt(dr, 0);

            return tbl;
        }

        /// <summary>
        /// Returns a DataTable with the distinct warranty names from the WorkOrder.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static DataTable ListWarrantyNames(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_DistinctWarrantyNames", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Returns a DataTable with the distinct invalid bill to names from the WorkOrder.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static DataTable ListInvalid_BillTo_Names(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListInvalidBillToNames", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Returns a vbnewline delimited string with the distinct invalid bill to names from the WorkOrder.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
        public static string ListInvalid_BillTo_Names_String(string ConnectionString, long WO_Overview_ID)
        {
            string s = "";
            DataTable tbl = ListInvalid_BillTo_Names(ConnectionString, WO_Overview_ID);
            int i;
            // Each name goes on its own line through AddLineToString. An empty table returns an
            // empty string.
            for (i = 0; i <= tbl.Rows.Count - 1; i++)
            {
                s = CalvaTia.Formatting.Formatting.AddLineToString(s, tbl.Rows[i][0].ToString());
            }
            tbl.Dispose();
            tbl = null;
            return s;
        }

        /// <summary>
        /// Returns a DataTable with the distinct Log Book categories from the WorkOrder.
        /// </summary>
        /// <param name="ConnectionString">database ConnectionString.</param>
        /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
         public static DataTable ListDistinctLogBookCategories(string ConnectionString, long WO_Overview_ID)
         {
             SqlCommand cmd = new SqlCommand();
             cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
             cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
             // The table is copied before the combined row is added, so the table returned by
             // Table_SP is left unchanged.
             DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_DistinctLogBookCategories", cmd).Copy();
             bool bIsSB = false; bool bIsAD = false;
             for (int i = 0; i < tbl.Rows.Count; i++)
             {
                 if (tbl.Rows[i][0].ToString() == "SB") { bIsSB = true; }
                 else if (tbl.Rows[i][0].ToString() == "AD") { bIsAD = true; }
             }
             // "AD & SB" is appended at the end only when both "SB" and "AD" occur as categories.
             // With only one of them, the table comes back as the procedure returned it.
             if (bIsSB)
                 if (bIsAD)
                     tbl.Rows.Add("AD & SB");
             cmd.Dispose();
             cmd = null;

             return tbl;
         }

         /// <summary>
         /// Returns the number of items that contain the passed Log Book category intwork order.
         /// </summary>
         /// <param name="ConnectionString">database ConnectionString.</param>
         /// <param name="WO_Overview_ID">PrimaryKey from the WO_Overview table.</param>
         /// <param name="LB_Category">Corresponds to WO_Estimate.lb_category column.</param>
        public static int NumberOfItems_ForLogBookCategory(string ConnectionString, long WO_Overview_ID, string LB_Category)
        {
            SqlCommand cmd = new SqlCommand();
            // @id carries the WO_Overview id here, not a WO_Estimate id.
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@lb_category", SqlDbType.VarChar, 50);
            cmd.Parameters["@id"].Value = WO_Overview_ID;
            cmd.Parameters["@lb_category"].Value = LB_Category;
            int i = AccessSP.Int_SP(ConnectionString, "WO_Estimate_GetNumOfItems_LBook", cmd);
            cmd.Dispose();
            cmd = null;

            return i;
        }

        /// <summary>
        /// Returns arraylist of Work Order Estimate IDs for a given Labor Kit. Initializes with the smallest 
        /// WO_Estimate.id field, and stops retrieving IDs once a gapped between the item numbers is observed.
        /// For example, if a WO had item numbers, 1,4,6,7, then the arraylist would contain the ID for 1 and 4 only.
        /// </summary>
        /// <param name="ConnectionString">Database ConnectionString.</param>
        /// <param name="WO_Overview_ID">Primary Key of WO_Overview.</param>
        /// <param name="StartItemNumber">Item Number to search for the inital IDs of Work Order Estimate.</param>
        /// <param name="LaborKit">Name of Labor Kit as a string.</param>
        public static ArrayList LaborKit_WO_Estimate_IDs(string ConnectionString, long WO_Overview_ID, int StartItemNumber, string LaborKit)
        {
            int i1 = 0;
            int i = 0;
            bool b = false;
            ArrayList al = new ArrayList();
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            cmd.Parameters.Add("@labor_kit", SqlDbType.VarChar, 50);
            cmd.Parameters["@labor_kit"].Value = LaborKit;
            cmd.Parameters.Add("@start_item_num", SqlDbType.Int, 4);
            cmd.Parameters["@start_item_num"].Value = StartItemNumber;
            DataTable tbl = AccessSP.Table_SP(ConnectionString, "WO_Estimate_GetWOEstIDInLaborKit", cmd);
            if (tbl.Rows.Count > 0)
            {
                // Column 1 holds the item number and column 0 the WO_Estimate id. The loop expects
                // rows in ascending item-number order. The first row is always taken, and each
                // later row is taken only while its item number is exactly one more than the
                // previous one. For example, item numbers 3,4,5,8 give the ids for 3, 4 and 5.
                // Item numbers 3,3,4 stop after the first row, because a duplicate counts as a
                // gap.
                i1 = Convert.ToInt32(tbl.Rows[0][1]);
                for (int x = 0; x < tbl.Rows.Count; x++)
                {
                    if (b == false)
                    {
                        i = Convert.ToInt32(tbl.Rows[x][1]);
                        if (x <= 0)
                        {
                            al.Add(tbl.Rows[x][0].ToString());
                        }
                        else
                        {
                            if ((i - 1) == i1)
                            {
                                al.Add(tbl.Rows[x][0].ToString());
                            }
                            else
                            {
                                // Once a gap is found, b stays true and the remaining rows are
                                // skipped. The loop still runs to the end but adds nothing, so the
                                // result is always one unbroken run starting at the first row. An
                                // empty table gives an empty list.
                                b = true;
                            }
                        }
                        i1 = i;
                    }
                }
            }
            tbl.Dispose();
            tbl = null;
            cmd.Dispose();
            cmd = null;

            return al;
        }

        /// <summary>
        /// Returns the AvtrakID of a record as an integer.
        /// </summary>
        /// <returns>Long I.D. field</returns>
        public long Get_AvtrakID
        {
            get
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
                cmd.Parameters["@id"].Value = PrimaryKey;
                // The value is read from the database on every access and is not cached.
                long l = AccessSP.Long_SP(dbString, "WO_Estimate_Get_Avtrak_ID", cmd);
                cmd.Dispose();
                cmd = null;
                return l;
            }
        }

        /// <summary>
        /// Sets informatio to object. If the object is blank, just sets information. If its not blank, adds a new item and 
        /// sets the information.
        /// </summary>
        /// <param name="i">Information structure.</param>
        public void SetInfo_AddNewIfNotBlank(GeneralEstimateInfo i)
        {
            // A blank current item is reused instead of leaving an empty item on the work order.
            // Otherwise a new item is added to the same work order.
            if (IsCurrentItemBlank == true)
            {
                string sLoc = Overview.GetLocationID(dbString, ForeignID);
                // This applies only on the reuse branch. OwnerAuthorization is set to "Open"
                // before SetInfo runs, when the location's option says item authorization does not
                // default to yes.
                if (LanraRel.Config.Options.WO__ItemAuthorizationDefaultsToYes(dbString, sLoc, lngUserID, bIsRO) == false) OwnerAuthorization = "Open";
                SetInfo(i);
            }
            else
                AddNewItem(ForeignID, i);
        }

        /// <summary>
        /// Adds a new outside repair to the current item with passed paramaters if the vendor field is not blank.
        /// </summary>
        /// <param name="i">Outside repair information structure.</param>
        public void AddOutsideRepair(GeneralOutsideRepairInfo i)
        {
            try
            {
                // An empty vendor means there is no outside repair, so nothing is added and no
                // error is raised.
                if (i.Vendor != "")
                {
                    OSR osr = new OSR(dbString, objSec.UserName, bIsRO);
                    // AddNew ties the new outside repair to this item's primary key. It has to
                    // come before the field assignments and SaveInfo.
                    osr.AddNew(PrimaryKey);
                    osr.Vendor = i.Vendor;
                    osr.Invoice = i.Invoice;
                    osr.PartNumber = i.PartNumber;
                    osr.Description = i.WorkDescription;
                    osr.Tax_Labor = i.Tax_Labor;
                    osr.Tax_Parts = i.Tax_Parts;
                    osr.Labor_Charge = i.Labor_Charge;
                    osr.Labor_Cost = i.Labor_Cost;
                    osr.Ship_In = i.Ship_In;
                    osr.Ship_Out = i.Ship_Out;
                    osr.Parts_Charge = i.Parts_Charge;
                    osr.Parts_Cost = i.Parts_Cost;
                    osr.SaveInfo();
                    osr.DisposeEverything();
                    osr = null;
                }
            }
            catch (Exception ex)
            {
                // Every failure reaches the caller as an ApplicationException that carries the
                // original message.
                throw new ApplicationException(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Imports a file sent by Avtrak for Avantext
        /// </summary>
        /// <param name="FullPath">full path and file name.</param>
        public void ImportADs_FromFile(string FullPath)
        {
            // The whole file is read into memory and closed before any item is created. The import
            // then works only on the string.
            System.IO.StreamReader sr = new System.IO.StreamReader(FullPath);
            string s = sr.ReadToEnd();
            sr.Close();
            sr = null;
            // An empty file creates no items, and ImportADs is not called at all.
            if (s != "")
            {
                EnumADImportFormat format = new EnumADImportFormat();
                // The format is chosen by whether ".csv" appears anywhere in the lowercased path,
                // not only at the end. For example, "ads.csv.txt" is also imported as CSV. Every
                // other file uses the line-by-line format.
                if ((FullPath.ToLower()).IndexOf(".csv") != -1)
                {
                    format = EnumADImportFormat.ATP;
                }
                else
                {
                    format = EnumADImportFormat.Avantext;
                }
                ImportADs(s, format);
            }
        }

        public void ImportADs(string FullFileString, EnumADImportFormat f)
        {
            try
            {
                // Any exception thrown here is swallowed, so it never stops the import that
                // follows.
                AD_ImportStarted_Event();
            }
            catch (Exception) { }
            string s = "";
            // This is reset on every import so that NewItem_FromADInfo records the item number of
            // the first item this import fills or creates. That number is then passed to AD_ImportFinished_Event once
            // all lines are done.
            intADFirstCreatedItem = 0;
            if (f == EnumADImportFormat.Avantext)
            {
                // The options are loaded once per import rather than once per line. Every line is
                // mapped with the same AD category settings.
                Config.Options_All o = new Config.Options_All(dbString);
                o.LoadInfo();
                ADInfo ai = new ADInfo();
                // ReadFullLine takes the string by ref and removes the line it returns. The loop
                // ends only once the whole file text has been consumed. Each line read here fills
                // or creates one item.
                while (FullFileString != "")
                {
                    s = CalvaTia.FileIO.ReadLine.ReadFullLine(ref FullFileString);
                    ai = MakeADStructFromLine(s);
                    NewItem_FromADInfo(ai, o, f);
                }
                o.DisposeEverything();
                o = null;
            }
            else
            {
                StartATPImport(FullFileString);
            }
            try
            {
                // Any exception thrown here is swallowed too. The items are already saved by this
                // point, so a failure here does not undo them.
                AD_ImportFinished_Event(intADFirstCreatedItem);
            }
            catch (Exception) { }
        }

        private void NewItem_FromADInfo(ADInfo a, Config.Options_All info, EnumADImportFormat f)
        {
            // The first AD fills the current item when that item is still blank. Every later AD,
            // or any AD arriving while the current item is not blank, adds a new item on the same
            // work order first.
            if (IsCurrentItemBlank == false)
                AddNewItem(ForeignID);
            // Only the first item of the import is recorded. This relies on item numbers never
            // being 0, since 0 means "not yet set".
            if (intADFirstCreatedItem == 0) { intADFirstCreatedItem = ItemNumber; }
            Discrepancy = CreateDiscrepancy_ForAD(a);
            CorrectiveAction = a.Description;
            Notes = a.Notes;
            // Only the non-CSV format gets a category and logbook category mapped through the
            // options. CSV imports keep the category exactly as it was in the file, and the
            // logbook category gets a marker text that has to be changed by hand later.
            if (f == EnumADImportFormat.Avantext)
            {
                string[] sa = GetProperCategories_ForAD(a.Category, info);
                Category = sa[0];
                LogBook_Category = sa[1];
            }
            else
            {
                LogBook_Category = "(need to set)";
                Category = a.Category;
            }
            // The item is saved before AD_ImportUpdate_Event is called, so AD_ImportUpdate_Event sees the stored category and item
            // number. Exceptions from AD_ImportUpdate_Event are swallowed and do not undo the save.
            SaveInfo();
            try {
                AD_ImportUpdate_Event(Category, ItemNumber);
            } catch (Exception) { }
        }

        private string[] GetProperCategories_ForAD(string ADCategory, LanraRel.Config.Options_All info)
        {
            string[] sa = new string[2];
            // Matching ignores case and surrounding spaces, so " Engine " matches "engine".
            // Element 0 is the shop category taken from the options, and element 1 is the logbook
            // category. Appliances and unknown categories both get "Unknown" as the logbook
            // category. Unknown categories also get the fixed shop category "Airworthy Airframe"
            // rather than one from the options.
            switch (ADCategory.ToLower().Trim())
            {
                case "airframe":
                    sa[0] = info.AD_Airframe;
                    sa[1] = "Airframe";
                    break;
                case "engine":
                    sa[0] = info.AD_Engine;
                    sa[1] = "Engine";
                    break;
                case "propeller":
                    sa[0] = info.AD_Prop;
                    sa[1] = "Prop";
                    break;
                case "appliance":
                    sa[0] = info.AD_Appliance;
                    sa[1] = "Unknown";
                    break;
                default:
                    sa[0] = "Airworthy Airframe";
                    sa[1] = "Unknown";
                    break;
            }
            return sa;
        }

        private string CreateDiscrepancy_ForAD(ADInfo a)
        {
            try
            {
                string s = "";
                // Lines are built in a fixed order: effective date, then next compliance date,
                // then AD number. The date lines appear only when the date is not empty. For
                // example, amendment "B" with no dates gives the single line "AD No.: <number>,
                // Amendment No.: B".
                if (a.Effective_Date != "")
                    s = CalvaTia.Formatting.Formatting.AddLineToString(s, "Effective date: " + a.Effective_Date);
                if (a.Next_Compliance != "")
                    s = CalvaTia.Formatting.Formatting.AddLineToString(s, "Next Compliance date: " + a.Next_Compliance);
                s = CalvaTia.Formatting.Formatting.AddLineToString(s, "AD No.: " + a.AD_Number);
                if (a.Amendment != "")
                    s = CalvaTia.Formatting.Formatting.AddToLine(s, ", Amendment No.: " + a.Amendment);
                return s;
            }
            catch (Exception) { return ""; }
        }

        private ADInfo MakeADStructFromLine(string LineString)
        {
            ADInfo ai = new ADInfo();
            ClearStructs.ClearADInfo(ref ai);
            string s = "";
            int i = 0;
            while (LineString != "")
            {
                // ReadColumnFromLine removes the column it returns from LineString, which is what
                // ends the loop.
                s = CalvaTia.FileIO.ReadLine.ReadColumnFromLine(ref LineString);
                // Columns are mapped by position: category, AD number, amendment, effective date,
                // description, next compliance, notes. Columns after the seventh are read and
                // dropped. Columns missing at the end of a line leave those fields as ClearADInfo
                // set them.
                switch (i)
                {
                    case 0:
                        ai.Category = s; break;
                    case 1:
                        ai.AD_Number = s; break;
                    case 2:
                        ai.Amendment = s; break;
                    case 3:
                        ai.Effective_Date = s; break;
                    case 4:
                        ai.Description = s; break;
                    case 5:
                        ai.Next_Compliance = s; break;
                    case 6:
                        ai.Notes = s; break;
                }
                i += 1;
            }
            return ai;
        }
    }
}
