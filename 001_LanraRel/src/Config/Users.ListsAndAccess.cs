/*
 * Answers user lookups and permission checks by calling stored procedures by name. Each static
 * method builds a fresh SqlCommand that only carries named parameters, copies its arguments into
 * them, and hands it with a procedure name to the AccessSP helper that matches the wanted result:
 * Long_SP, String_SP, Boolean_SP, Table_SP or NonQuery. The methods share no state, and the caller
 * passes the connection string on every call, so they can be called in any order. A few reshape
 * the result afterwards: they pick one column, drop the ID column, or fall back to defaults on
 * empty or failing reads. One builds its own SELECT text rather than naming a procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia;
using CalvaTia.Data;
using System.Web.Services;
using System.Windows.Forms;

namespace LanraRel.Config
{
	//Users TABLE CLASS
	public partial class Users: LanraRel.Records.EBisGeneral_Record
	{
		#region " Static Methods "

        /// <summary>
        /// Sends the name as a VarChar parameter of size 50, so a longer name is cut to 50
        /// characters before it reaches the procedure. The command is disposed after the call
        /// because the result has already been copied into rval.
        /// </summary>
        public static long GetID(string ConnectionString, string UserName)
        // GET THE USER ID FROM A USERNAME
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            long rval = AccessSP.Long_SP(ConnectionString, "Users_GetID", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        /// <summary>
        /// Unlike GetID, this returns the helper's result directly and does not dispose the command
        /// first.
        /// </summary>
        public static string GetUserName(string ConnectionString, long ID)
        {
            // GET THE USERNAME FROM A USER ID
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            scmd.Parameters["@id"].Value = ID;
            return AccessSP.String_SP(ConnectionString, "Users_GetUsername", scmd);
        }

        public static string GetInspectorUserName(string ConnectionString, long ID)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            scmd.Parameters["@id"].Value = ID;
            return AccessSP.String_SP(ConnectionString, "Users_GetUsername", scmd);
        }

        public static string GetDefaultCompanyName(string ConnectionString, string UserName) 
        {
            // GET THE NAME OF THE PERSON'S DEFAULT COMPANY
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.String_SP(ConnectionString, "Users_GetDefaultCompany", scmd);
        }

        public static bool CanUserViewWORO(string ConnectionString, string UserName, bool IsRO)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            if (IsRO)
                return AccessSP.Boolean_SP(ConnectionString, "Users_Security_ViewRO", scmd);
            else
                return AccessSP.Boolean_SP(ConnectionString, "Users_Security_ViewWO", scmd);
        }

        public static bool CanUserEditWOROParts(string ConnectionString, string UserName, bool IsRO)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters.Add("@is_ro", SqlDbType.Bit, 1);
            scmd.Parameters["@username"].Value = UserName;
            scmd.Parameters["@is_ro"].Value = IsRO;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_Security_EditWOROParts", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        public static bool CanUserEditOwnerAuth_WORO(string ConnectionString, string UserName, bool IsRO)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters.Add("@is_ro", SqlDbType.Bit, 1);
            scmd.Parameters["@username"].Value = UserName;
            scmd.Parameters["@is_ro"].Value = IsRO;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_WO_Owner_Access", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }


        public static bool View_ActiveTimeClocks(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CanView_TimeClockActive", scmd);
        }

        /// <summary>
        /// Resets the caller's TechnicianAccess in place through ref. Flags become false, text
        /// fields become empty strings and RateAnHour becomes zero. It touches no database.
        /// </summary>
        public static void ClearTechnicianAccess(ref TechnicianAccess t)
        {
            t.AdminMenu = false;
            t.AllowTimeOverrides = false;
            t.ChangeOtherTechs = false;
            t.Initials = "";
            t.InspectPassword = "";
            t.IsTechnician = false;
            t.RateAnHour = 0;
            t.UserName = "";
        }

        /// <summary>
        /// Boolean result of a location-wide check. Its answer is what callers pass as
        /// ViewAllLocations to the list methods below.
        /// </summary>
        public static bool CanAccessAllLocations(string ConnectionString, string UserName)
        // CAN THIS USER EDIT ALL LOCATIONS - GLOBAL ADMIN
        {

            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CanViewAllLocations", scmd);
        }


        /// <summary>
        /// The location goes as a VarChar of size 50. The procedure decides which distinct groups
        /// come back for it.
        /// </summary>
        public static DataTable List_Grouping(string ConnectionString, string LocationID)
        // GET A LIST GOF ALL THE GROUPS USED BY THE USERS
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;
            return AccessSP.Table_SP(ConnectionString, "Users_GetDistinctGrouping", scmd);
        }

        /// <summary>
        /// Convenience overload that calls the four-argument version with ShowDisabledAccounts set
        /// to false, so disabled accounts stay out of this list.
        /// </summary>
        public static DataTable List_Technicians(string ConnectionString, string LocationID, bool ViewAllLocations)
        // GET A LIST OF ALL TECHNICIANS
        {
            return List_Technicians(ConnectionString, LocationID, ViewAllLocations, false);
        }

        public static DataTable List_ROReceiving(string ConnectionString, string LocationID)
        // GET A LIST OF RO RECEIVING USERS
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;

            return AccessSP.Table_SP(ConnectionString, "Users_List_ROReceiving", scmd);
        }


        public static DataTable List_Technicians(string ConnectionString, string LocationID, bool ViewAllLocations, bool ShowDisabledAccounts)
        // GET A LIST OF ALL TECHNICIANS
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;
            scmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
            scmd.Parameters["@view_all"].Value = ViewAllLocations;
            scmd.Parameters.Add("@show_disabled", SqlDbType.Bit, 1);
            scmd.Parameters["@show_disabled"].Value = ShowDisabledAccounts;

            return AccessSP.Table_SP(ConnectionString, "Users_List_Technicians", scmd);
        }

        /// <summary>
        /// Takes no filters. The command has no parameters and is created only because the helper
        /// expects one.
        /// </summary>
        public static DataTable List_Technicians_All(string ConnectionString)
        {
            SqlCommand scmd = new SqlCommand();

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Users_List_Techs_All", scmd);
            scmd.Dispose();
            scmd = null;
            return dt;
        }

        /// <summary>
        /// Returns the time-clock user list. The first column can be removed when the caller does
        /// not want it shown.
        /// </summary>
        public static DataTable List_TimeClockUsers(string ConnectionString, string LocationID,
            bool ViewAllLocations, bool AlsoShowID)
        // GET A LIST OF USERS
        {//users that can show up for time clock
            // An empty location means no filter, so view_all is forced to true. A null LocationID
            // does not match "" and is sent as it is.
            if (LocationID == "")
                ViewAllLocations = true;

            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;
            scmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
            scmd.Parameters["@view_all"].Value = ViewAllLocations;

            DataTable dt =  AccessSP.Table_SP(ConnectionString, "Users_List_ForTimeClock", scmd);
            // When AlsoShowID is false, column index 0 is removed from the returned table. For
            // example, a result of (id, name, ...) becomes (name, ...). This assumes the procedure
            // puts the ID first.
            if (!AlsoShowID)
            {
                dt.Columns.RemoveAt(0);
            }
            return dt;
        }


        /// <summary>
        /// Same location rule and parameters as List_TimeClockUsers, but it calls the
        /// overtime-hours procedure and always keeps every column.
        /// </summary>
        public static DataTable List_TimeClockUsers_WithOTHrs(string ConnectionString, string LocationID,
            bool ViewAllLocations)
        // GET A LIST OF USERS
        {//users that can show up for time clock
            if (LocationID == "")
                ViewAllLocations = true;
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;
            scmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
            scmd.Parameters["@view_all"].Value = ViewAllLocations;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Users_List_ForTimeClock_WithOTHrs", scmd);
            scmd.Dispose();
            scmd = null;
            return dt;
        }

        /// <summary>
        /// Sends the same location and view-all pair as the technician list, with no empty-location
        /// override.
        /// </summary>
        public static DataTable List_LaborInspectors(string ConnectionString, string LocationID,
            bool ViewAllLocations)
        // GET A LIST OF LABOR INSPECTORS
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            scmd.Parameters["@loc_id"].Value = LocationID;
            scmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
            scmd.Parameters["@view_all"].Value = ViewAllLocations;

            return AccessSP.Table_SP(ConnectionString, "Users_List_LaborInspectors", scmd);
        }


        #region " Access Stuff "

        /// <summary>
        /// Calls the three-argument overload with IsRO false, so it reads the work-order column.
        /// </summary>
        public static bool CanCreateWorkOrder(string ConnectionString, string UserName)
        // AN ADMIN CAN CREATE WORKORDERS
        {
            return CanCreateWorkOrder(ConnectionString, UserName, false);
        }

        /// <summary>
        /// Calls the same three-argument overload with IsRO true, so it reads the repair-order
        /// column of the same row.
        /// </summary>
        public static bool CanCreateRepairOrder(string ConnectionString, string UserName)
        // AN ADMIN CAN CREATE REPAIRORDERS
        {
            return CanCreateWorkOrder(ConnectionString, UserName, true);
        }
        
        /// <summary>
        /// One Boolean procedure decides import access for both order kinds, based only on the
        /// username.
        /// </summary>
        public static bool HasProperVariousAccessToImportWORO(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_ProperAccessForImportWO", scmd);
        }

        public static bool WORO_PictureAccess(string ConnectionString, string UserName)
        // CAN THIS USER VIEW PICTURES - WORKORDER OR REPAIR ORDER
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_HasPicAccess", scmd);
        }


        public static bool UpdateAircraftTimesOnly(string ConnectionString, string UserName)
        // A WORKORDER TIME RECORD CAN UPDATE ONLY AIRCRAFT TIMES
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_ACTimesOnly", scmd);
        }

        public static bool UsingBlueLinks(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_IsBlueLink", scmd);
        }

        /// <summary>
        /// Reads both permissions from a single row and picks one. Column 0 is the work-order flag
        /// and column 1 is the repair-order flag. If no row is returned, the result stays false.
        /// </summary>
        public static bool CanCreateWorkOrder(string ConnectionString, string UserName, bool IsRO)
        // AN ADMIN CAN CREATE WORKORDERS
        {
            bool rval = false;
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Users_CanCreateWORO", scmd);
            if (dt.Rows.Count != 0)
            {
                // Example: a row (true, false) gives true for a work order and false for a repair
                // order. Convert.ToBoolean also accepts numeric values such as 0 or 1.
                if (IsRO)
                    rval = Convert.ToBoolean(dt.Rows[0][1]);
                else
                    rval = Convert.ToBoolean(dt.Rows[0][0]);
            }
            scmd.Dispose();
            scmd = null;
            return rval;
        }



        public static bool CanEditFuelDiscounts(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval =  AccessSP.Boolean_SP(ConnectionString, "Users_CanFuel_EditDiscounts", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        public static bool IsUserLoggedIn(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_IPs_IsLoggedIn", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }


        public static bool WO__DoNotPrintLogBooksIfWONotCompleted(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_Security_PrintLBifNotCompleted", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }
        
        /// <summary>
        /// Stores the user's sort column and sort direction for the work-order list.
        /// Get_ViewSettings_WorkOrderList reads them back in the same order.
        /// </summary>
        public static void Set_ViewSettings_WorkOrderList(string ConnectionString, string UserName, 
            int SortCol, bool SortDesc)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            scmd.Parameters.Add("@list_wo_sort_col", SqlDbType.Int, 4);
            scmd.Parameters["@list_wo_sort_col"].Value = SortCol;
            scmd.Parameters.Add("@list_wo_sort_desc", SqlDbType.Bit, 1);
            scmd.Parameters["@list_wo_sort_desc"].Value = SortDesc;
            // NonQuery returns nothing here, so the caller gets no signal whether a row was
            // written.
            AccessSP.NonQuery(ConnectionString, "Users_Windows_SetWOSortList", scmd);
        }



        /// <summary>
        /// Returns the users whose inspector code matches the given one. The username goes along
        /// with the code to the procedure.
        /// </summary>
        public static DataTable ListUsersWithSameInspectorCode(string ConnectionString, string UserName, string InspectPassword) 
        {
            //ENCRYPT PASSWORD
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                // When the encrypted-passwords option is on, the code is encrypted with a fixed
                // key before it is sent. The procedure then receives the encrypted form instead of
                // the plain text. When the option is off, the plain code is sent. The parameter is
                // 400 characters wide to leave room for the longer encrypted text.
                InspectPassword = LanraRel.Security.EBisEncryption.DoActualWork(
                    true, InspectPassword, "INSPECT_CODE_KEY_PLACEHOLDER");
            }
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            scmd.Parameters.Add("@inspect_code", SqlDbType.VarChar, 400);
            scmd.Parameters["@inspect_code"].Value = InspectPassword;
            return AccessSP.Table_SP(ConnectionString, "Users_ListUsersWithInspectCode", scmd);
        }
        
        
        /// <summary>
        /// Both ref arguments are overwritten on every path, so values the caller passes in are
        /// always lost.
        /// </summary>
        public static void Get_ViewSettings_WorkOrderList(string ConnectionString, string UserName,
            ref int SortCol, ref bool SortDesc)
        {
            // Any exception, including a failed query or a cast that does not fit, is caught, and
            // the result falls back to column 0 and ascending order.
            try
            {
                SqlCommand scmd = new SqlCommand();
                scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
                scmd.Parameters["@username"].Value = UserName;
                DataTable dt = AccessSP.Table_SP(ConnectionString, "Users_Windows_GetWOSortList", scmd);
                // A user with no saved settings gets the same defaults as a failure: column 0, not
                // descending.
                if (dt.Rows.Count == 0)
                {
                    SortCol = 0;
                    SortDesc = false;
                }
                else
                {
                    // Direct unboxing casts require column 0 to hold an int and column 1 a bit.
                    // Any other type, or a database NULL, throws and lands in the catch.
                    SortCol = (int)dt.Rows[0][0];
                    SortDesc = (bool)dt.Rows[0][1];
                }
            }
            catch (Exception)
            {
                SortCol = 0;
                SortDesc = false;
            }
        }

        #endregion

        /// <summary>
        /// Boolean setting for work orders: whether parts are deducted when they are added.
        /// </summary>
        public static bool WO_AllowDeductParts_WhenAddingPart(string ConnectionString, string UserName) 
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_WO_AllowDeduction_OnAdd", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        public static bool WO__DoNotView_TimeReportCost(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_NoViewTimeReportCost", scmd);
            scmd.Dispose();
            scmd = null;
            return rval; 
        }

        public static bool WO__HideEstimatedHours(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            // The procedure name refers to hiding rates in reports, while the method name refers
            // to estimated hours. Callers get whatever Boolean that procedure returns.
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_GetHideAllRatesRpts", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        /// <summary>
        /// Returns two flags read from the Users row with the given id. Index 0 is the "Pics"
        /// column and index 1 is the "Files" column, both named from BaseFieldName.
        /// </summary>
        public static bool[] Has_Photo_File_Acccess(string ConnectionString, long UserID, string BaseFieldName)
        {
            // A null base name becomes "", and each "]" is doubled so the text stays inside the
            // bracketed column name. For example, "WO" gives the columns [WOPics] and [WOFiles],
            // and null gives [Pics] and [Files].
            string fieldBase = (BaseFieldName ?? "").Replace("]", "]]");
            // The user ID is numeric, so ToString adds only digits to the WHERE clause.
            string sql = "SELECT [" + fieldBase + "Pics], [" +
                fieldBase + "Files] FROM Users WHERE id = " +
                UserID.ToString();
            DataTable dt = AccessSP.Manual_Query_DataSet(ConnectionString, sql, null).Tables[0];
            // If no user row matches, both flags stay false.
            bool[] rval = new bool[2] { false, false};
            if (dt.Rows.Count > 0)
            {
                // Unboxing casts expect both columns to hold bit values.
                rval[0] = (bool)dt.Rows[0][0];
                rval[1] = (bool)dt.Rows[0][1];
            }
            // The DataTable is disposed before returning because the flags have already been
            // copied into the array.
            dt.Dispose();
            dt = null;

            return rval;
        }


        /// <summary>
        /// Setting for over-the-counter sales: whether parts are deducted when added. The matching
        /// setting for edits is in the next method.
        /// </summary>
        public static bool OTC_AllowDeductParts_WhenAddingPart(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_OTCAllowPartsDeductionOnAdd", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        /// <summary>
        /// Setting for deducting parts when editing an over-the-counter part. It is read from its
        /// own procedure, separate from the add case.
        /// </summary>
        public static bool OTC_AllowDeductParts_WhenEditingPart(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_OTCAllowPartsDeductionOnEdit", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }

        /// <summary>
        /// Boolean user preference: whether part entry defaults to the manufacturer number.
        /// </summary>
        public static bool Part_DefaultToManufacturerNumber(string ConnectionString, string UserName)
        {
            SqlCommand scmd = new SqlCommand();
            scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            scmd.Parameters["@username"].Value = UserName;
            bool rval = AccessSP.Boolean_SP(ConnectionString, "Users_DefaultToManufNumber", scmd);
            scmd.Dispose();
            scmd = null;
            return rval;
        }
		#endregion
	}
}
