/*
 * Wraps one row of the Compliance_Insp table as an editable record on top of BaseRecord, and adds
 * static helpers that call the related stored procedures directly. The constructor wires up
 * navigation: Event_Before_Move builds a keyset query that BaseRecord receives as an override
 * statement, and Event_Loaded_Record copies the loaded row's id, name and aircraft into the
 * navigation state. AddNew, Load, Save and Delete each build a SqlCommand and hand it to AccessSP,
 * Actual_LoadInfo or an open connection. After each write the row is reloaded or cleared, and the
 * public events fire only when the procedure reports affected rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;
using LanraRel.Config;

namespace LanraRel.Records.Customers.Compliance
{
    /// <summary>
    /// Field values live in BaseRecord's table `dt`, whose first row is the current record; the
    /// properties below read and write that row by column name.
    /// </summary>
    public class Inspection : BaseRecord
    {
        /// <summary>
        /// Resolved once in the constructor from the user name and not changed afterwards;
        /// Get_UserID exposes it.
        /// </summary>
        private long user_id;

        /// <summary>
        /// Each of these events is raised from Save or Delete only when the stored procedure
        /// reports at least one affected row.
        /// </summary>
        public event GeneralDelegate After_Save_OBJ;
        public event GeneralDelegate Updated_Record_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
        public event GeneralDelegate After_Delete_OBJ;
        /// <summary>
        /// The only event with an argument: Delete passes it the id of the record that was removed.
        /// </summary>
        public event GeneralDelegate_Int Deleted_Record_OBJ;

        /// <summary>
        /// Aircraft whose inspections the navigation queries are limited to; it is set by
        /// Set_AircraftID and by each record load.
        /// </summary>
        private long forNav_OnACID;

        //Constructor
        public Inspection(string ConnectionString, string UserName)
        {
            Set_ConnectionString(ConnectionString);
            Set_UserName(UserName);
            // Three flags come back for the same column name and are passed by position to
            // Security_Set_Vars; AddNew later checks Security_CanAdd.
            bool[] Results = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "edit_ac", "edit_ac", "edit_ac" });
            Security_Set_Vars(Results[0], Results[1], Results[2]);

            // Stored so the user id is still available after the record changes or is reloaded.
            user_id = Users.GetID(ConnectionString, UserName);

            //wire up events - important for navigation
            this.Before_Move += new GeneralDelegate_Int(Event_Before_Move);
            // Before_Move lets this class supply the SQL that picks the target id, and
            // Navigate_ToRecord then loads that id through Load(int).
            this.Navigate_ToRecord += new GeneralDelegate_Int(Event_Navigate_ToRecord);

            //set up columns to track for important fields
            AddColumnName_Important("id");
            // Save compares only these columns to decide whether
            // After_AnyTypeOfUpdate_ImportantField_OBJ fires, so a change to notes or intervals
            // alone does not raise it.
            AddColumnName_Important("name");

            //wire up events for Nav
            this.Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
        }

        /// <summary>
        /// Clears the current record and points navigation at another aircraft, so the next
        /// First/Next move searches that aircraft's inspections.
        /// </summary>
        public void Set_AircraftID(long ID) //used for Nav
        {
            //below prevents loading up of the first record of the aircraft (Load_Record creates events that cause this to load record 1)
            Loaded_Record -= new GeneralDelegate(Event_Loaded_Record);
            Load(0);
            Loaded_Record += new GeneralDelegate(Event_Loaded_Record);

            // Assigned after Load(0) and after the handler is attached again, so no load can
            // overwrite the new aircraft id with the old row's AircraftID.
            forNav_OnACID = ID;
        }

        /// <summary>
        /// Picks the id to move to by ordering on (name, id), so two inspections with the same name
        /// still have a fixed order and none is skipped.
        /// </summary>
        private void Event_Before_Move(int val)
        {
            //val: 1=first, 2=prev, 3=next, 4=last
            string SP;
            switch (val)
            {
                case 2:
                    //prev
                    SP = "SELECT TOP 1 id FROM Compliance_Insp WHERE f_id = @f_id AND ((name = @name AND id < @id) OR (name < @name)) ORDER BY name DESC, id DESC";
                    break;
                case 3:
                    //next
                    SP = "SELECT TOP 1 id FROM Compliance_Insp WHERE f_id = @f_id AND ((name = @name AND id > @id) OR (name > @name)) ORDER BY name ASC, id ASC";
                    break;
                case 4:
                    //last
                    SP = "SELECT TOP 1 id FROM Compliance_Insp WHERE f_id = @f_id ORDER BY name DESC, id DESC";
                    break;
                default:
                    //first
                    SP = "SELECT TOP 1 id FROM Compliance_Insp WHERE f_id = @f_id ORDER BY name ASC, id ASC";
                    break;
            }

            // The aircraft id is a long, so it goes into the text as a number with no quoting.
            SP = SP.Replace("@f_id", forNav_OnACID.ToString());

            if (val == 2 || val == 3) //only prev and next some parameters
            {
                // A loaded record supplies the position directly; otherwise the last values saved
                // by Event_Loaded_Record are used.
                if (Get_FoundRecord)
                {
                    // Single quotes are doubled so the name stays one SQL string literal; O'Hare
                    // becomes 'O''Hare'.
                    SP = SP.Replace("@name", "'" + Name.Replace("'", "''") + "'");
                    SP = SP.Replace("@id", PrimaryKey.ToString());
                }
                else if (Get_Navigation_LoadedID != 0 && Get_Navigation_Field1_Value != "")
                {
                    // Used when no record is currently found, such as after a delete, so the move
                    // continues from where navigation last was.
                    SP = SP.Replace("@name", "'" + Get_Navigation_Field1_Value.Replace("'", "''") + "'");
                    SP = SP.Replace("@id", Get_Navigation_LoadedID.ToString());
                }
                else
                {
                    // With no position at all, prev and next fall back to the first-record query;
                    // the recursive call sets the override itself, so this call returns without
                    // setting it again.
                    Event_Before_Move(1); //load first record
                    return;
                }
            }

            // Only the statement is handed to BaseRecord here; the record is loaded later, when
            // BaseRecord raises Navigate_ToRecord with the id it finds.
            Set_ForNavigation_OverrideStatement(SP);
        }

        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            //after anytype was called, but only when important fields were modified
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
            {
                After_AnyTypeOfUpdate_ImportantField_OBJ();
            }
        }

        /// <summary>
        /// Runs after each load that has the handler attached, so the next prev/next query starts
        /// from the record just shown.
        /// </summary>
        private void Event_Loaded_Record()
        {
            //nav stuff
            Loaded_ID = PrimaryKey;
            // Together with Loaded_ID this is the fallback position that Event_Before_Move uses
            // when Get_FoundRecord is false.
            nav_CurrentFieldValue1 = Name;
            forNav_OnACID = AircraftID;
        }

        /// <summary>
        /// BaseRecord passes the id chosen by the override statement, and it is loaded like any
        /// other id.
        /// </summary>
        private void Event_Navigate_ToRecord(int val)
        {
            Load(val);
        }

        /// <summary>
        /// Creates an empty inspection for the aircraft through Compliance_Insp_Insert and then
        /// loads it, so the new row becomes the current record.
        /// </summary>
        public void AddNew(long AircraftID)
        {
            if (!Security_CanAdd)
            {
                throw new ApplicationException("This user account does not have access to add an item.");
            }

            // Zero is refused here; Save applies the same rule by sending f_id 0 as NULL.
            if (AircraftID == 0)
            {
                throw new ApplicationException("Please enter a valid aircraft id.");
            }

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@f_id"].Value = AircraftID;
            // The identity returned by the insert is the key that the load just below uses.
            int intNewID = AccessSP.NonQuery_ReturnIdentityINT(Get_ConnectionString, "Compliance_Insp_Insert", cmd);
            cmd.Dispose();
            cmd = null;

            Load(intNewID);
        }

        /// <summary>
        /// Loads by primary key; Load(0) is how Set_AircraftID empties the record.
        /// </summary>
        public void Load(int ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = ID;
            Actual_LoadInfo(true, "Compliance_Insp_Select", cmd, false);
        }

        /// <summary>
        /// Looks up one inspection by aircraft and name; the name parameter is VarChar 40, the same
        /// limit that the Name setter enforces.
        /// </summary>
        public void Load(long AircraftID, string Name)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 40);
            cmd.Parameters["@f_id"].Value = AircraftID;
            cmd.Parameters["@name"].Value = Name;
            Actual_LoadInfo(true, "Compliance_Insp_SelectName", cmd, false);
        }

        /// <summary>
        /// Writes the current row through Compliance_Insp_Update only when it is dirty; a clean
        /// record costs no database call and raises no event.
        /// </summary>
        public void Save()
        {
            try
            {
                if (Get_IsDirty)
                {
                    // Captured before the row is accepted and reloaded further down, so it
                    // reflects the edits being saved.
                    bool isImportantField = CheckImportantFields_HasAnyChanged();

                    SqlCommand cmd = new SqlCommand();
                    //when modifying make sure you add the proper {cmd.Parameters.Add} SqlDbTypes
                    cmd.Parameters.Add("@id", SqlDbType.Int, 4);
                    cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
                    cmd.Parameters.Add("@name", SqlDbType.VarChar, 40);
                    cmd.Parameters.Add("@ata_code", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@due_ntrvl_hrs", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@due_ntrvl_months", SqlDbType.Int, 4);
                    cmd.Parameters.Add("@due_ntrvl_cycles", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@due_ntrvl_cycles_use", SqlDbType.Bit, 1);
                    cmd.Parameters.Add("@type", SqlDbType.SmallInt, 2);
                    cmd.Parameters.Add("@notes", SqlDbType.VarChar, 200);
                    cmd.Parameters.Add("@has_neg_tachs", SqlDbType.Bit, 1);

                    // Only the first row of dt is saved, and the method assumes a record is
                    // loaded.
                    DataRow myRow = dt.Rows[0];
                    string temp = "";
                    cmd.Parameters["@id"].Value = myRow["id"];
                    temp = myRow["f_id"].ToString();
                    // A stored aircraft id of 0 is sent as NULL rather than as a real id.
                    if (temp == "0") //record should not have an aircraft id of 0
                    {
                        cmd.Parameters["@f_id"].Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters["@f_id"].Value = myRow["f_id"];
                    }
                    cmd.Parameters["@name"].Value = myRow["name"];
                    cmd.Parameters["@ata_code"].Value = myRow["ata_code"];
                    cmd.Parameters["@due_ntrvl_hrs"].Value = myRow["due_ntrvl_hrs"];
                    cmd.Parameters["@due_ntrvl_months"].Value = myRow["due_ntrvl_months"];
                    cmd.Parameters["@due_ntrvl_cycles"].Value = myRow["due_ntrvl_cycles"];
                    cmd.Parameters["@due_ntrvl_cycles_use"].Value = myRow["due_ntrvl_cycles_use"];
                    cmd.Parameters["@type"].Value = myRow["type"];
                    cmd.Parameters["@notes"].Value = myRow["notes"];
                    cmd.Parameters["@has_neg_tachs"].Value = myRow["has_neg_tachs"];
                    cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
                    cmd.Parameters["@inactive"].Value = myRow["inactive"];
                   
                    int intAffected = 0;
                    // Unlike the other calls, this one opens its own connection so it can read the
                    // affected-row count from ExecuteNonQuery.
                    SqlConnection cn = new SqlConnection(Get_ConnectionString);
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "Compliance_Insp_Update";
                    intAffected = cmd.ExecuteNonQuery();
                    cn.Close();
                    cn.Dispose();
                    cn = null;

                    cmd.Dispose();
                    cmd = null;

                    // A count of 0, such as when the id no longer exists, raises no events, but
                    // the row is still accepted and reloaded below.
                    if (intAffected > 0)
                    {
                        if (After_Save_OBJ != null)
                        {
                            After_Save_OBJ();
                        }

                        if (Updated_Record_OBJ != null)
                        {
                            Updated_Record_OBJ();
                        }

                        if (After_AnyTypeOfUpdate_OBJ != null)
                        {
                            After_AnyTypeOfUpdate_OBJ();
                        }

                        if (isImportantField && After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                        {
                            After_AnyTypeOfUpdate_ImportantField_OBJ();
                        }
                    }

                    // The row is accepted and the dirty flag cleared before reloading, so Load
                    // starts from a clean record.
                    dt.AcceptChanges();
                    Set_IsDirty(false);
                    // Reloads by the same key, so the record shows the row as the database now
                    // holds it, including columns that have no setter here.
                    Load(PrimaryKey);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes the current record by id, empties the local table and raises the delete events
        /// when a row was removed.
        /// </summary>
        public void Delete()
        {
            // Read before dt is cleared, because PrimaryKey reads from the row that is about to be
            // removed.
            int inspectionID = PrimaryKey;
            int intAffected = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = inspectionID;

            SqlConnection cn = new SqlConnection(Get_ConnectionString);
            cn.Open();
            cmd.Connection = cn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "Compliance_Insp_Delete";
            intAffected = cmd.ExecuteNonQuery();
            cn.Close();
            cn.Dispose();
            cn = null;

            cmd.Dispose();
            cmd = null;

            // The local rows are cleared even when nothing was deleted, so the object always ends
            // up with no current record.
            dt.Rows.Clear();
            dt.AcceptChanges();

            if (intAffected > 0)
            {
                if (After_Delete_OBJ != null)
                {
                    After_Delete_OBJ();
                }

                if (Deleted_Record_OBJ != null)
                {
                    Deleted_Record_OBJ(inspectionID);
                }

                if (After_AnyTypeOfUpdate_OBJ != null)
                {
                    After_AnyTypeOfUpdate_OBJ();
                }

                // Unlike Save, a delete raises the important-field event without checking which
                // columns changed.
                if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                {
                    After_AnyTypeOfUpdate_ImportantField_OBJ();
                }
            }
        }
        //properties
        public long Get_UserID
        {
            get { return user_id; }
        }

        /// <summary>
        /// Read-only: the id comes from the insert or the load, and Save sends it back as the key
        /// of the update.
        /// </summary>
        public int PrimaryKey
        {
            get
            {
                return Int_Read("id");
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
                try
                {
                    Boolean_Write("inactive", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public long AircraftID
        {
            get
            {
                return Long_Read("f_id");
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
                try
                {
                    // The 40 matches the VarChar 40 @name parameter used by Save and Load(long,
                    // string).
                    String_Write("name", value, 40);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string Notes
        {
            get
            {
                return String_Read("notes");
            }
            set
            {
                try
                {
                    // The 200 matches the VarChar 200 @notes parameter in Save.
                    String_Write("notes", value, 200);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Stored as a small integer and shown as a code: 1 reads as OH, 2 as OC, and any other
        /// value, 0 included, reads as SL.
        /// </summary>
        public string Type
        {
            get
            {
                int temp = Int_Read("type");
                if (temp == 1)
                {
                    return "OH";
                }
                else if (temp == 2)
                {
                    return "OC";
                }

                return "SL";
            }
            set
            {
                try
                {
                    // Only OH and OC are matched exactly; SL, null or any other text is stored as
                    // 0, which reads back as SL.
                    if (value == "OH")
                    {
                        Int_Write("type", 1);
                    }
                    else if (value == "OC")
                    {
                        Int_Write("type", 2);
                    }
                    else
                    {
                        Int_Write("type", 0);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string ATA_Code
        {
            get
            {
                return String_Read("ata_code");
            }
            set
            {
                try
                {
                    // The 50 matches the VarChar 50 @ata_code parameter in Save.
                    String_Write("ata_code", value, 50);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double DueInterval_Hours
        {
            get
            {
                return Double_Read("due_ntrvl_hrs");
            }
            set
            {
                try
                {
                    Double_Write("due_ntrvl_hrs", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public int DueInterval_Months
        {
            get
            {
                return Int_Read("due_ntrvl_months");
            }
            set
            {
                try
                {
                    Int_Write("due_ntrvl_months", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// The DueNext values are read-only and not sent by Save; OverrideEdit_Save is the method
        /// that writes due values.
        /// </summary>
        public double DueNext_Hours
        {
            get
            {
                return Double_Read("due_next_hrs");
            }
        }

        public string DueNext_Date
        {
            get
            {
                return Date_Read("due_next_date");
            }
        }

        public double DueNext_ACTT_Calculated_WillBe
        {
            get
            {
                return Double_Read("due_next_acttcalc_willbe");
            }
        }

        public double DueInterval_Cycles
        {
            get
            {
                return Double_Read("due_ntrvl_cycles");
            }
            set
            {
                try
                {
                    Double_Write("due_ntrvl_cycles", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool DueInterval_Cycles_Use
        {
            get
            {
                return Boolean_Read("due_ntrvl_cycles_use");
            }
            set
            {
                try
                {
                    Boolean_Write("due_ntrvl_cycles_use", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool AllowNegativeHours
        {
            get
            {
                return Boolean_Read("has_neg_tachs");
            }
            set
            {
                try
                {
                    Boolean_Write("has_neg_tachs", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double DueNext_Cycles
        {
            get
            {
                return Double_Read("due_next_cycles");
            }
        }

        public double DueNext_Cycles_Calculated_WillBe
        {
            get
            {
                return Double_Read("due_next_cycles_willbe");
            }
        }


        //methods
        public static DataTable List_Inspections_ForAircraft(string ConnectionString, int ComplianceID)
        {
            // Returns the sign-off rows for one inspection item; the id is sent as @insp_item_id.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@insp_item_id", SqlDbType.Int, 4);
            cmd.Parameters["@insp_item_id"].Value = ComplianceID;
            DataTable localTable = AccessSP.Table_SP(ConnectionString, "Compliance_Insp_Signoff_List", cmd);

            cmd.Dispose();
            cmd = null;
            return localTable;
        }

        /// <summary>
        /// Returns the inspection list for one aircraft from Compliance_Insp_List.
        /// </summary>
        public static DataTable List_ForAircraft(string ConnectionString, long AircraftID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@f_id"].Value = AircraftID;
            DataTable localTable = AccessSP.Table_SP(ConnectionString, "Compliance_Insp_List", cmd);

            cmd.Dispose();
            cmd = null;
            return localTable;
        }

        /// <summary>
        /// Records a sign-off for an inspection and returns the identity of the new history row;
        /// Remove_Signofff takes that id.
        /// </summary>
        public static int Add_Signoff(string ConnectionString, int ComplianceID, string Username, double ComplianceHours, bool IsLandings)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@compl_hours", SqlDbType.Float, 8);
            cmd.Parameters.Add("@is_lndgs", SqlDbType.Bit, 1);
            cmd.Parameters["@f_id"].Value = ComplianceID;
            cmd.Parameters["@username"].Value = Username;
            cmd.Parameters["@compl_hours"].Value = ComplianceHours;
            cmd.Parameters["@is_lndgs"].Value = IsLandings;
            int intID = AccessSP.NonQuery_ReturnIdentityINT(ConnectionString, "Compliance_Insp_AddSignoff", cmd);

            cmd.Dispose();
            cmd = null;
            return intID;
        }

        /// <summary>
        /// Removes one sign-off history row by the id that Add_Signoff or Add_Signoff_OverrideDate
        /// returned.
        /// </summary>
        public static void Remove_Signofff(string ConnectionString, int HistoryID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = HistoryID;
            AccessSP.NonQuery(ConnectionString, "Compliance_Insp_RemoveSignoff", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Same as Add_Signoff but with a caller-given date; the string is put unchecked into a
        /// DateTime parameter.
        /// </summary>
        public static int Add_Signoff_OverrideDate(string ConnectionString, int ComplianceID, string Username, double ComplianceHours, string DateOverride, bool IsLandings)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@compl_hours", SqlDbType.Float, 8);
            cmd.Parameters.Add("@date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@is_lndgs", SqlDbType.Bit, 1);
            cmd.Parameters["@f_id"].Value = ComplianceID;
            cmd.Parameters["@username"].Value = Username;
            cmd.Parameters["@compl_hours"].Value = ComplianceHours;
            cmd.Parameters["@date"].Value = DateOverride;
            cmd.Parameters["@is_lndgs"].Value = IsLandings;
            int intID = AccessSP.NonQuery_ReturnIdentityINT(ConnectionString, "Compliance_Insp_AddSignoff_OverrideDate", cmd);

            cmd.Dispose();
            cmd = null;
            return intID;
        }

        /// <summary>
        /// Copies inspections from one registration number to another in a single
        /// Compliance_Insp_Duplicate call.
        /// </summary>
        public static void Duplicate(string ConnectionString, string Original_RegNumber, string New_RegNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber_old", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber_new", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber_old"].Value = Original_RegNumber;
            cmd.Parameters["@nnumber_new"].Value = New_RegNumber;
            AccessSP.NonQuery(ConnectionString, "Compliance_Insp_Duplicate", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Returns the report DataSet for one registration number, with table 1 reordered by ATA
        /// code unless the option asks for creation order.
        /// </summary>
        public static DataSet Get_Report(string ConnectionString, string RegNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber"].Value = RegNumber;
            DataSet localDataSet = AccessSP.DataSet_SP(ConnectionString, "Compliance_Insp_Report", cmd);

            cmd.Dispose();
            cmd = null;

            // Unless creation order is chosen, table 1 of the report is swapped for a copy sorted by ATA code. Any code that reads
            // Tables[1] depends on this position, so the order of tables must not change.
            if (!Config.Options_All.Compliance__Reports_SortByCreationOrder(ConnectionString))
            {
                // The copy is what the view sorts, and the view is then turned into a new table by
                // MakeTable.
                DataTable tblAll = localDataSet.Tables[1].Copy();
                DataView dv = new DataView(tblAll);
                dv.Sort = "ata_code ASC";
                localDataSet.Tables.RemoveAt(1);
                // DataTableCollection.Add appends, so the sorted table becomes the last table; it
                // is at index 1 again when the set has exactly two tables.
                localDataSet.Tables.Add(CalvaTia.Data.MakeTableFromDataView.MakeTable(dv));

                // The copy and the view are disposed only after MakeTable has built the new table
                // from them.
                tblAll.Dispose();
                tblAll = null;
                dv.Dispose();
                dv = null;
            }

            return localDataSet;
        }

        /// <summary>
        /// Passes three look-ahead windows, in hours, days and cycles, to Compliance_Insp_Upcoming
        /// and returns its table.
        /// </summary>
        public static DataTable Get_Report_Upcoming(string ConnectionString, int HrsAhead, int DaysAhead, int CyclesAhead)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@hrs_ahead", SqlDbType.Int, 4);
            cmd.Parameters.Add("@days_ahead", SqlDbType.Int, 4);
            cmd.Parameters.Add("@cycles_ahead", SqlDbType.Int, 4);
            cmd.Parameters["@hrs_ahead"].Value = HrsAhead;
            cmd.Parameters["@days_ahead"].Value = DaysAhead;
            cmd.Parameters["@cycles_ahead"].Value = CyclesAhead;
            DataTable localTable = AccessSP.Table_SP(ConnectionString, "Compliance_Insp_Upcoming", cmd);

            cmd.Dispose();
            cmd = null;
            return localTable;
        }

        /// <summary>
        /// Writes due values by hand for one inspection id, outside the normal Save path.
        /// </summary>
        public static void OverrideEdit_Save(string ConnectionString, int ID, double Due_Hours, string Due_Date, double Due_Cycles, double Due_ACTT)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@due_hours", SqlDbType.Float, 8);
            cmd.Parameters.Add("@due_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@due_cycles", SqlDbType.Float, 8);
            cmd.Parameters.Add("@due_next_acctt", SqlDbType.Float, 8);
            cmd.Parameters["@id"].Value = ID;
            cmd.Parameters["@due_hours"].Value = Due_Hours;
            cmd.Parameters["@due_cycles"].Value = Due_Cycles;
            cmd.Parameters["@due_next_acctt"].Value = Due_ACTT;
            // A Due_Date that TextFuncs.IsDate rejects, such as an empty string, clears the due
            // date by sending NULL.
            if (CalvaTia.Text.TextFuncs.IsDate(Due_Date))
            {
                cmd.Parameters["@due_date"].Value = Due_Date;
            }
            else
            {
                cmd.Parameters["@due_date"].Value = DBNull.Value;
            }
            AccessSP.NonQuery(ConnectionString, "Compliance_Insp_ManualUpdate", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Lists items for one registration number, filtered by the numeric inspection type that
        /// the Type property stores.
        /// </summary>
        public static DataTable List_AllItems(string ConnectionString, string RegNumber, int InspectionType)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@type", SqlDbType.Int, 4);
            cmd.Parameters["@nnumber"].Value = RegNumber;
            cmd.Parameters["@type"].Value = InspectionType;
            DataTable localTable = AccessSP.Table_SP(ConnectionString, "Compliance_ListItems", cmd);

            cmd.Dispose();
            cmd = null;
            return localTable;
        }
    }
}
