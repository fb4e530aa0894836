/*
 * Represents one fuel truck for one location, held as row 0 of the base record's table, and reads
 * and writes its columns through the base class's typed read and write helpers. The constructor
 * stores the connection, location and user, loads permission flags and hooks this class's handlers
 * onto base events for navigation, insert, save, load, reload, update and delete. AddNew stores
 * the name in a field that the Before_Insert handler later copies into the new row. Save and
 * Delete call stored procedures and then raise this class's own events. Static helpers run stored
 * procedures for truck lists, name and id lookups and assigning a user to a truck.
 */
using System;
using LanraRel;
using LanraRel.Config;
using LanraRel.Records;
using CalvaTia.Data;
using CalvaTia.Records;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.Fuel
{
    /// <summary>
    /// Single-truck record whose properties map columns of dt.Rows[0], so any read or write needs a
    /// loaded or newly inserted row.
    /// </summary>
    public class Truck : BaseRecord
    {
        long user_id = 0;
        /// <summary>
        /// Holds the name given to AddNew until Truck_Before_Insert copies it into the new row.
        /// </summary>
        string temp_forNew_1 = "";
        /// <summary>
        /// Location this instance is scoped to: it filters navigation and becomes loc_id on
        /// inserted rows.
        /// </summary>
        string strLocID = "";

        /// <summary>
        /// Raised from Save only when the update procedure reports at least one affected row.
        /// </summary>
        public event GeneralDelegate After_Save_OBJ;

        public event GeneralDelegate Updated_Record_OBJ;

        public event GeneralDelegate After_Delete_OBJ;

        /// <summary>
        /// Receives the id that was captured before the delete ran, because the row may be cleared
        /// by then.
        /// </summary>
        public event GeneralDelegate_Int Deleted_Record_OBJ;

        public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;

        public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;

        /// <summary>
        /// Raised from Delete when the delete procedure returns -1, with the id of the truck that
        /// was kept.
        /// </summary>
        public event GeneralDelegate_Int MarkedItemInactive;

        /// <summary>
        /// Fuel-specific permissions beyond create, edit and delete, taken from indexes 3 to 5 of
        /// the security array.
        /// </summary>
        private bool bSec_View;
        private bool bSec_Move;
        private bool bSec_BatchUpdate;

        public Truck(string ConnectionString, string UserName, string LocationID)
        {
            base.Set_ConnectionString(ConnectionString);
            strLocID = LocationID;
            base.Set_UserName(UserName);
            // Looks up the numeric id of the user once, so later saves do not need the name again.
            user_id = Users.GetID(ConnectionString, UserName);

            // GET SECURITY
            bool[] aryPermissionInfo = Security_Get_Info(ConnectionString, "Users", "username", UserName,
                "fuel_setup_create",
                "fuel_setup_edit",
                "fuel_setup_delete",
                "fuel_setup_view",
                "fuel_move",
                "fuel_batchretailupdate");
            // The array follows the order of the permission names above, so indexes 0 to 2 are
            // create, edit and delete and go to the base class.
            base.Security_Set_Vars(aryPermissionInfo[0], aryPermissionInfo[1], aryPermissionInfo[2]);
            bSec_View = aryPermissionInfo[3];
            bSec_Move = aryPermissionInfo[4];
            bSec_BatchUpdate = aryPermissionInfo[5];
            // END SECURITY

            base.Set_ForNavigation("Fuel_Truck", "name", NavigationFieldType.String);
            // Limits navigation to this location; single quotes are doubled so that a location id
            // like A'B becomes 'A''B' inside the SQL literal.
            base.Set_ForNavigation_ExtraWhere("loc_id = '" + strLocID.Replace("'", "''") + "'");
            base.Navigate_ToRecord += new GeneralDelegate_Int(Event_Navigate_ToRecord);
            base.Before_Insert += new GeneralDelegate(Truck_Before_Insert);
            base.Before_Save += new GeneralDelegate(Event_Before_Save);
            base.Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
            base.Reload_Record += new GeneralDelegate(Reload);
            // Routes external updates to Save, and Override_Update is set next to it; the delete
            // pair below follows the same pattern.
            base.Do_External_Update += new GeneralDelegate(Save);
            Override_Update = true;
            base.Do_External_Delete += new GeneralDelegate(Delete);
            Override_Delete = true;
            base.After_AnyTypeOfUpdate_ImportantField += new GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            base.After_AnyTypeOfUpdate += new GeneralDelegate(Event_After_AnyTypeOfUpdate);
            // current_user_id is left out of automatic setting because Save writes it itself,
            // sending 0 as DBNull.
            base.AddColumnName_NoAutoSet("current_user_id");
        }

        /// <summary>
        /// Counts the records that navigation can reach by turning the base class's single-row
        /// navigation query into a count query.
        /// </summary>
        public int Navigation_GetNumberOfLoadedRecords()
        {
            string strSQL = base.Get_ForNavigation_FinalSQLStatement(1);

            string tempCount = strSQL;
            // When the statement does not contain "TOP 1 id", it is run unchanged and its integer
            // result is returned.
            if (strSQL.IndexOf("TOP 1 id") != -1)
            {
                // The text before "TOP 1 id" is kept, count(id) is put in its place, and the
                // character right after the marker is skipped. For example, "SELECT TOP 1 id FROM
                // Fuel_Truck WHERE x" becomes "SELECT count(id) FROM Fuel_Truck WHERE x".
                tempCount = strSQL.Substring(0, strSQL.IndexOf("TOP 1 id")) + "count(id) " + strSQL.Substring(strSQL.IndexOf("TOP 1 id") + "TOP 1 id".Length + 1);
                // SQL Server rejects ORDER BY on a column that is neither aggregated nor grouped,
                // so the ordering is removed from the count query.
                tempCount = tempCount.Replace(" ORDER BY id ASC", "");
                strSQL = tempCount;
            }

            return AccessSP.Manual_Query_Int(base.Get_ConnectionString, strSQL, null);
        }

        #region SECURITY - Additional Checks

        /// <summary>
        /// Numeric user id looked up in the constructor; it is zero only if that lookup returned
        /// zero.
        /// </summary>
        public long Get_UserID
        {
            get { return user_id; }
        }

        /// <summary>
        /// Checks to see if user can view record.
        /// </summary>
        public bool Security_CanView
        {
            get { return bSec_View; }
        }

        /// <summary>
        /// Checks to see if user can move fuel.
        /// </summary>
        public bool Security_CanMoveFuel
        {
            get { return bSec_Move; }
        }

        /// <summary>
        /// Checks to see if user can batch update retails.
        /// </summary>
        public bool Security_CanBatchUpdateRetails
        {
            get { return bSec_BatchUpdate; }
        }

        #endregion

        #region EVENTS

        // ********************************
        //   CUSTOM SIGNGLE RECORD EVENTS
        // ********************************
        #region CUSTOM EVENTS - Single Record

        private void Event_Before_Save()
        {
            // SET THE LAST MODIFIED INFO
            base.Set_LastModifiedInfo(user_id);
        }

        /// <summary>
        /// Fills in the row that AddNew creates; it depends on AddNew having already stored the
        /// name in temp_forNew_1.
        /// </summary>
        private void Truck_Before_Insert()
        {
            // Name and location are written straight into the row, so the length check in the Name
            // setter does not run for them.
            dt.Rows[0]["name"] = temp_forNew_1; // name
            dt.Rows[0]["loc_id"] = strLocID; // loc_id

            // SET MODIFIED INFO
            base.Set_LastModifiedInfo(user_id);
        }

        /// <summary>
        /// Forwards the base class's important-field event to subscribers of this class, if there
        /// are any.
        /// </summary>
        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
            {
                After_AnyTypeOfUpdate_ImportantField_OBJ();
            }
        }

        private void Event_After_AnyTypeOfUpdate()
        {
            if (After_AnyTypeOfUpdate_OBJ != null)
            {
                After_AnyTypeOfUpdate_OBJ();
            }
        }

        /// <summary>
        /// Records the loaded id so Reload can fetch it again, and sets the record's name as the
        /// current navigation value.
        /// </summary>
        private void Event_Loaded_Record()
        {
            Loaded_ID = PrimaryKey;
            nav_CurrentFieldValue1 = Name;
        }

        #endregion

        #region NAV_EVENTS

        // **************************************
        //    CUSTOM SIGNGLE RECORD NAV EVENTS
        // **************************************
        #region CUSTOM EVENTS - Single Record - Navigation

        private void Event_Navigate_ToRecord(int val)
        {
            // Navigation hands over a record id, and that record is loaded with the same path as a
            // direct Load call.
            Load(val);
        }

        #endregion

        #endregion

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Adds a new record for insertion into the database.
        /// </summary>
        /// <param name="Name"></param>
        public void AddNew(string Name)
        {
            // The create permission is checked first, so without it nothing is stored and no
            // insert is attempted.
            if (!Security_CanAdd)
            {
                throw new ApplicationException("ebis:This user account does not have access to add an item.");
            }

            // Stored here and not passed to the insert, because the Before_Insert handler reads it
            // from this field.
            temp_forNew_1 = Name;

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            // An id of 0 is passed for a new record, whose id is not yet known.
            cmd.Parameters["@id"].Value = 0;

            base.Actual_InsertInfo(true, "Fuel_Truck001", cmd);
        }

        /// <summary>
        /// Loads the truck with the given id through the Fuel_Truck001 procedure into the base
        /// table.
        /// </summary>
        public void Load(int ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = ID;

            base.Actual_LoadInfo(true, "Fuel_Truck001", cmd, false);
        }

        public void Reload()
        {
            // Zero means no record has been loaded yet, so Reload does nothing in that case.
            if (Loaded_ID != 0)
            {
                Load(Loaded_ID);
            }
        }

        /// <summary>
        /// Writes the current row through Fuel_Truck008, but only when the record is dirty;
        /// otherwise the call does nothing.
        /// </summary>
        public void Save()
        {
            try
            {
                if (Get_IsDirty)
                {
                    // Checked before the update and before AcceptChanges, while the row still
                    // holds the pending edits that this flag describes.
                    bool bannyTypeOfUpdate_ImportantField = CheckImportantFields_HasAnyChanged();

                    SqlCommand cmd = new SqlCommand();
                    cmd.Parameters.Add("@id", SqlDbType.Int, 4);
                    cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@descrip", SqlDbType.VarChar, 255);
                    cmd.Parameters.Add("@make", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@model", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@yr", SqlDbType.VarChar, 5);
                    cmd.Parameters.Add("@license", SqlDbType.VarChar, 10);
                    cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@last_user", SqlDbType.BigInt, 8);
                    cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
                    cmd.Parameters.Add("@two_meters", SqlDbType.Bit, 1);
                    cmd.Parameters.Add("@capacity", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@current_user_id", SqlDbType.BigInt, 8);

                    DataRow dr = dt.Rows[0];
                    string strRead = "";

                    cmd.Parameters["@id"].Value = dr["id"];
                    cmd.Parameters["@name"].Value = dr["name"];
                    cmd.Parameters["@descrip"].Value = dr["descrip"];
                    cmd.Parameters["@make"].Value = dr["make"];
                    cmd.Parameters["@model"].Value = dr["model"];
                    cmd.Parameters["@yr"].Value = dr["yr"];
                    cmd.Parameters["@license"].Value = dr["license"];
                    cmd.Parameters["@loc_id"].Value = dr["loc_id"];
                    // The last user is this instance's user id, not the value stored in the row.
                    cmd.Parameters["@last_user"].Value = user_id;
                    cmd.Parameters["@inactive"].Value = dr["inactive"];
                    cmd.Parameters["@two_meters"].Value = dr["two_meters"];
                    cmd.Parameters["@capacity"].Value = dr["capacity"];

                    // A stored "0" means no current user and is sent as DBNull. A DBNull column
                    // gives "" here, so it takes the else branch and is still sent as DBNull.
                    strRead = dr["current_user_id"].ToString();
                    if (strRead == "0")
                    {
                        cmd.Parameters["@current_user_id"].Value = System.DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters["@current_user_id"].Value = dr["current_user_id"];
                    }

                    // ******************
                    //  DO THE CHANGES
                    // ******************
                    int count = 0;

                    // Save opens its own connection and runs the procedure directly, so it can
                    // read the affected-row count.
                    SqlConnection con = new SqlConnection(base.Get_ConnectionString);
                    con.Open();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "Fuel_Truck008";

                    count = cmd.ExecuteNonQuery();

                    con.Close();
                    con.Dispose();
                    con = null;
                    cmd.Dispose();
                    cmd = null;

                    // FLAG UPDATE EVENT
                    if (count > 0)
                    {
                        if (After_Save_OBJ != null) { After_Save_OBJ(); }
                        if (Updated_Record_OBJ != null) { Updated_Record_OBJ(); }
                        Event_After_AnyTypeOfUpdate();
                        if (bannyTypeOfUpdate_ImportantField && After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                        {
                            After_AnyTypeOfUpdate_ImportantField_OBJ();
                        }
                    }

                    // ACCEPT CHANGES
                    dt.AcceptChanges();
                    // TURN OFF THE DIRTY FLAG
                    base.Set_IsDirty(false);
                }
            }
            catch (Exception er)
            {
                // Any failure is rethrown as ApplicationException carrying the original message
                // and its inner exception, not the original exception itself.
                throw new ApplicationException(er.Message, er.InnerException);
            }
        }

        public void Delete()
        {
            // Without delete permission this throws the code sec101 before any database call.
            if (!Security_CanDelete)
            {
                throw new ApplicationException("sec101");
            }
            // The id is read before deleting because PrimaryKey reads from the row, which may be
            // cleared below.
            int ID = PrimaryKey;

            int result = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = ID;

            result = AccessSP.Int_SP(base.Get_ConnectionString, "Fuel_Truck002", cmd);

            cmd.Dispose();
            cmd = null;

            // A result of -1 means the truck is in use and was kept, which is reported through
            // MarkedItemInactive. A result of 1 clears the row locally. Any other value leaves the
            // row as it is.
            if (result == -1)
            {
                // Cant delete because it is being used in other parts of the program
                // EVENT - CANT DELETE BECAUSE IT IS IN USE
                if (MarkedItemInactive != null) { MarkedItemInactive(ID); }
            }
            else if (result == 1)
            {
                dt.Rows.Clear();
                dt.AcceptChanges();
            }

            // FLAG DELETE EVENT
            if (After_Delete_OBJ != null) { After_Delete_OBJ(); }
            // The delete events fire whatever the procedure returned, including -1 and unexpected
            // values.
            if (Deleted_Record_OBJ != null) { Deleted_Record_OBJ(ID); }
            Event_After_AnyTypeOfUpdate();
            // Unlike Save, Delete raises the important-field event without checking which fields
            // changed.
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
            {
                After_AnyTypeOfUpdate_ImportantField_OBJ();
            }

            // TURN OFF THE DIRTY FLAG
            base.Set_IsDirty(false);
        }

        #endregion

        #region SQL_Properties

        /// <summary>
        /// Read from the id column of the current row; it is the value Delete and
        /// Event_Loaded_Record use.
        /// </summary>
        public int PrimaryKey
        {
            get
            {
                return Int_Read("id");
            }
        }

        public string Location_ID
        {
            get
            {
                return String_Read("loc_id");
            }
        }

        public string Name
        {
            get
            {
                return String_Read("name");
            }
            set
            {
                // The 50-character limit matches the @name parameter size used in Save.
                try { String_Write("name", value, 50); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public string Description
        {
            get
            {
                return String_Read("descrip");
            }
            set
            {
                // The 255-character limit matches the @descrip parameter size used in Save.
                try { String_Write("descrip", value, 255); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public string Make
        {
            get
            {
                return String_Read("make");
            }
            set
            {
                try { String_Write("make", value, 50); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public string Model
        {
            get
            {
                return String_Read("model");
            }
            set
            {
                try { String_Write("model", value, 50); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public string Year
        {
            get
            {
                return String_Read("yr");
            }
            set
            {
                // The year is stored as text of up to 5 characters, to match the @yr parameter.
                try { String_Write("yr", value, 5); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public string License
        {
            get
            {
                return String_Read("license");
            }
            set
            {
                // The 10-character limit matches the @license parameter size used in Save.
                try { String_Write("license", value, 10); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public bool Inactive
        {
            get
            {
                return Boolean_Read("inactive");
            }
            set
            {
                // Inactive is also the state reported through MarkedItemInactive when a delete
                // returns -1.
                try { Boolean_Write("inactive", value); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public bool HasTwoMeters
        {
            get
            {
                return Boolean_Read("two_meters");
            }
            set
            {
                try { Boolean_Write("two_meters", value); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        public double Capacity
        {
            get
            {
                return Double_Read("capacity");
            }
            set
            {
                // Stored as a double and sent to Save as a SQL float parameter.
                try { Double_Write("capacity", value); }
                catch (Exception er) { throw new ApplicationException(er.Message, er.InnerException); }
            }
        }

        #endregion
        #region SQL_Functions

        /// <summary>
        /// Returns the table from Fuel_Truck004 for one location; the command is disposed before
        /// returning.
        /// </summary>
        public static DataTable List_Trucks(string ConnectionString, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Truck004", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        // Gets a list of trucks not being used.
        public static DataTable List_Trucks_NotUsed(string ConnectionString, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            // Same parameters as List_Trucks, but it calls Fuel_Truck007.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Truck007", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Adds a user to the current truck if the truck is not in use by someone else.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="LocationID"></param>
        /// <param name="UserName"></param>
        /// <param name="TruckName"></param>
        /// <returns>
        /// [0] == RESULT<br />
        /// [1] == TRUCK ID</returns>
        public static string[] AddUser_ToTruck(string ConnectionString, string LocationID, string UserName, string TruckName)
        {
            // Both entries stay null if their output value cannot be read.
            string[] strResults = new string[2];

            // CREATE PARAMS
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@truck_name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@truck_name"].Value = TruckName;

            // The result text and the truck id come back as output parameters of Fuel_Truck009.
            SqlParameter LName = cmd.Parameters.Add("@result", SqlDbType.VarChar, 200);
            LName.Direction = ParameterDirection.Output;

            SqlParameter ID = cmd.Parameters.Add("@truck_id", SqlDbType.Int, 4);
            ID.Direction = ParameterDirection.Output;

            // CREATE CNN
            SqlConnection con = new SqlConnection(ConnectionString);
            con.Open();
            cmd.Connection = con;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "Fuel_Truck009";

            // DO COMMAND
            try
            {
                // Errors from the procedure are swallowed, so the caller learns about failure only
                // through the returned strings.
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }

            // If the call failed, a null Value throws inside ToString and the entry stays null,
            // while DBNull turns into an empty string.
            try { strResults[0] = cmd.Parameters["@result"].Value.ToString(); }
            catch (Exception) { }
            // Convert.ToInt32 throws on DBNull, so a missing truck id leaves entry 1 null and not
            // "0".
            try { strResults[1] = Convert.ToInt32(cmd.Parameters["@truck_id"].Value).ToString(); }
            catch (Exception) { }

            cmd.Dispose();
            cmd = null;
            con.Close();
            con.Dispose();
            con = null;

            return strResults;
        }


        /// <summary>
        /// Only an id above zero counts as existing, so zero or a negative result from the lookup
        /// means false.
        /// </summary>
        public static bool DoesNameExist(string ConnectionString, string LocationID, string Name)
        {
            int b = GetID_ForName(ConnectionString, LocationID, Name);
            if (b > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds a truck id by location and name with Fuel_Truck003 and returns the procedure's
        /// integer as it is.
        /// </summary>
        public static int GetID_ForName(string ConnectionString, string LocationID, string Name)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@name"].Value = Name;

            int ID = AccessSP.Int_SP(ConnectionString, "Fuel_Truck003", cmd);
            cmd.Dispose();
            cmd = null;

            return ID;
        }

        public static string GetName_FromID(string ConnectionString, int ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.VarChar, 50);
            cmd.Parameters["@id"].Value = ID;

            // Returns the truck name for the id through Fuel_Truck006 as a string.
            string strTruckName = AccessSP.String_SP(ConnectionString, "Fuel_Truck006", cmd);
            cmd.Dispose();
            cmd = null;

            return strTruckName;
        }

        /// <summary>
        /// True when Fuel_Truck005 returns a positive id for the truck; zero or a negative value
        /// means it is on no item.
        /// </summary>
        public static bool IsTruck_OnItem(string ConnectionString, int TruckID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = TruckID;

            int Truck_ID = AccessSP.Int_SP(ConnectionString, "Fuel_Truck005", cmd);
            cmd.Dispose();
            cmd = null;

            if (Truck_ID > 0)
            {
                // Its on an item.
                return true;
            }
            // not on any item
            return false;
        }

        #endregion
    }
}
