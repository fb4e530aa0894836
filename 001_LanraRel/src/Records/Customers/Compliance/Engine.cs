/*
 * Wraps one row of the Compliance_Engine table as an editable record on BaseRecord, using stored
 * procedures to insert, load, update and delete it, and raising events after saves and deletes.
 * Navigation is kept to the entries of one aircraft: Event_Loaded_Record and Set_AircraftID store
 * that aircraft's f_id in forNav_OnACID. Event_Before_Move then builds the first, previous, next
 * or last query from that f_id and a (name, id) sort order. Column properties read and write the
 * loaded row, and Save sends it back and then reloads it. Static methods give lists, reports and a
 * copy between registration numbers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LanraRel;
using CalvaTia;
using CalvaTia.Records;
using LanraRel.Config;
using LanraRel.Records;
using CalvaTia.Data;

namespace LanraRel.Records.Customers.Compliance
{
	public class Engine : BaseRecord
	{
		/// <summary>
		/// After_Save_OBJ, Updated_Record_OBJ and After_AnyTypeOfUpdate_OBJ are raised in that
		/// order by Save, and only when the update procedure reports at least one affected row.
		/// </summary>
		public event GeneralDelegate After_Save_OBJ; // For objects (called after updates to the record for aircraft)
		public event GeneralDelegate Updated_Record_OBJ; // For objects (called after updates to the record for aircraft)
		public event GeneralDelegate After_AnyTypeOfUpdate_OBJ; // For objects (called after any type of update to the record for aircraft...)
		/// <summary>
		/// Save raises this only when CheckImportantFields_HasAnyChanged finds a change in an
		/// important column, which here are id and name as registered in the constructor. Delete
		/// raises it after every delete that removes a row.
		/// </summary>
		public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;// called after any type of update to any important column in the record for aircraft...
		public event GeneralDelegate After_Delete_OBJ; // For objects (called after the record is deleted)
		/// <summary>
		/// Receives the id captured before the row was cleared, because PrimaryKey can no longer be
		/// read from the emptied table at that point.
		/// </summary>
		public event GeneralDelegate_Int Deleted_Record_OBJ; // For objects (called after the record is deleted, with its id)

        /// <summary>
        /// Looked up once in the constructor and exposed through Get_UserID.
        /// </summary>
        private long user_id;
        private long forNav_OnACID = 0; // Used by the next and previous methods to find the next in this list only!!

		/// <summary>
		/// The constructor sets the connection and user, then reads the user's rights, resolves the
		/// user id and hooks the base navigation and load events. The base class uses these hooks
		/// in the methods below.
		/// </summary>
		public Engine(string ConnectionString, string UserName)
		{
			Set_ConnectionString(ConnectionString);
			Set_UserName(UserName);

			// Reads the edit_ac column of the user's row in Users three times. The three results
			// are passed in order to Security_Set_Vars, and Security_CanAdd in AddNew is checked
			// against those flags.
			bool[] access = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "edit_ac", "edit_ac", "edit_ac" });
            Security_Set_Vars(access[0], access[1], access[2]);

			user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

			Before_Move += new GeneralDelegate_Int(Event_Before_Move);
			Navigate_ToRecord += new GeneralDelegate_Int(Event_Navigate_ToRecord);
			// Registers the columns that CheckImportantFields_HasAnyChanged compares in Save to
			// decide whether the important-field event fires.
			this.AddColumnName_Important("id");
			this.AddColumnName_Important("name");
			Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
		}

		/// <summary>
		/// Limits later navigation to the given aircraft. Load(0) runs with Event_Loaded_Record
		/// detached, so the handler cannot copy the f_id of whatever that load leaves behind over
		/// forNav_OnACID. The handler is attached again before ID is stored.
		/// </summary>
		public void Set_AircraftID(long ID)
		{
			Loaded_Record -= new GeneralDelegate(Event_Loaded_Record);
			this.Load(0);
			Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
			forNav_OnACID = ID;
		}

		/// <summary>
		/// Handles the base class's Before_Move. It builds a query that returns one id and hands it
		/// over through Set_ForNavigation_OverrideStatement. A val of 2 picks the previous entry, 3
		/// the next, 4 the last, and any other value the first. Order is by name and then id, so
		/// entries with the same name are still kept apart.
		/// </summary>
		private void Event_Before_Move(int val)
		{
			string To_Return = "";
			switch(val)
			{
				case 2:
					// Previous means the largest (name, id) pair below the current one. For
					// current name Fan and id 7 it matches Fan with an id under 7, or any name
					// sorting before Fan, and it takes the top row in descending order.
					To_Return = "SELECT TOP 1 id FROM Compliance_Engine WHERE f_id = @f_id AND ((name = @name AND id < @id) OR (name < @name)) ORDER BY name DESC, id DESC";
					break;
				case 3:
					// Next is the mirror of case 2. For Fan and id 7 it takes the smallest pair
					// above it: Fan with an id over 7, or the first name after Fan.
					To_Return = "SELECT TOP 1 id FROM Compliance_Engine WHERE f_id = @f_id AND ((name = @name AND id > @id) OR (name > @name)) ORDER BY name ASC, id ASC";
					break;
				case 4:
					To_Return = "SELECT TOP 1 id FROM Compliance_Engine WHERE f_id = @f_id ORDER BY name DESC, id DESC";
					break;
				default:
					To_Return = "SELECT TOP 1 id FROM Compliance_Engine WHERE f_id = @f_id ORDER BY name ASC, id ASC";
					break;
			}

			To_Return = To_Return.Replace("@f_id", (forNav_OnACID).ToString());
			
			// Only previous and next compare against a current position. First and last need only
			// the aircraft filter.
			if(val == 2 || val == 3) // previous and next!
			{
				// When a record is loaded, its own name and key set the position. Single quotes in
				// the name are doubled so the value stays inside the quoted SQL literal, as in
				// O'Neil becoming 'O''Neil'.
				if(Get_FoundRecord)
				{
					To_Return = To_Return.Replace("@name", "'" + Name.Replace("'", "''") + "'");
					To_Return = To_Return.Replace("@id", PrimaryKey.ToString());
				}
				else
				{
					// With no record found, it falls back to the id and name that the base class
					// kept from the last load. It needs both a nonzero id and a non-empty name.
					if(Get_Navigation_LoadedID != 0 && Get_Navigation_Field1_Value != "")
					{
						To_Return = To_Return.Replace("@name", "'" + Get_Navigation_Field1_Value.Replace("'", "''") + "'");
						To_Return = To_Return.Replace("@id", Get_Navigation_LoadedID.ToString());
					}
					else
					{
						// Recursing with 1 selects the default case, so the first-entry query is
						// set and the rest of this call is skipped by the return.
						Event_Before_Move(1); // goto first since no record loaded!
						return;
					}
				}
			}

			Set_ForNavigation_OverrideStatement(To_Return);
		}

		/// <summary>
		/// Raises After_AnyTypeOfUpdate_ImportantField_OBJ only if a handler is attached.
		/// </summary>
		private void Event_After_AnyTypeOfUpdate_ImportantField()
		{
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) { After_AnyTypeOfUpdate_ImportantField_OBJ(); }
		}

		/// <summary>
		/// Runs after every load done through the base class. It records the key and name as the
		/// base navigation position, and it takes forNav_OnACID from the loaded row's f_id so
		/// navigation stays on that aircraft.
		/// </summary>
		private void Event_Loaded_Record()
		{
			Loaded_ID = PrimaryKey;
			nav_CurrentFieldValue1 = Name;
			forNav_OnACID = AircraftID;
		}

		/// <summary>
		/// The base class asks to move to a given id, and this loads that id directly.
		/// </summary>
		private void Event_Navigate_ToRecord(int val)
		{
			Load(val);
		}

		#region Add and Load and Save and Delete

        /// <summary>
        /// Checks rights and the aircraft id before touching the database, so a zero id fails with
        /// ApplicationException and no insert is made. The insert procedure gets only f_id and
        /// returns the new identity, which is then loaded as the current record.
        /// </summary>
        public void AddNew(long AircraftID)
        {
            if (!Security_CanAdd) { throw new ApplicationException("This user account does not have access to add an item."); }
            if (AircraftID == 0) { throw new ApplicationException("Please enter a valid aircraft id."); }
      
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@f_id"].Value = AircraftID;

            int new_id = AccessSP.NonQuery_ReturnIdentityINT(Get_ConnectionString, "Compliance_Engine_Insert", cmd);

            cmd.Dispose(); cmd = null;

            // Load the new record into the system...
            Load(new_id);
        }

        /// <summary>
        /// Loads by key through Compliance_Engine_Select. Actual_LoadInfo does the fill, and
        /// Loaded_Record fires from there.
        /// </summary>
        public void Load(int ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = ID;

            Actual_LoadInfo(true, "Compliance_Engine_Select", cmd, false);
        }

        /// <summary>
        /// Looks an entry up by aircraft and name.
        /// </summary>
        public void Load(long AircraftID, string Name)
        {
            // The name parameter is varchar(50), the same width that the Name property enforces on
            // write.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            cmd.Parameters["@f_id"].Value = AircraftID;
            cmd.Parameters["@name"].Value = Name;

            Actual_LoadInfo(true, "Compliance_Engine_SelectName", cmd, false);
        }

        /// <summary>
        /// Writes the loaded row back only when the record is dirty; otherwise the call does
        /// nothing. It needs a row in dt, because dt.Rows[0] is read without a check.
        /// </summary>
        public void Save()
        {
            try
            {
                if (Get_IsDirty)
                {
                    // Taken before AcceptChanges below, since that call would erase the change
                    // information this comparison uses.
                    bool important_changed = CheckImportantFields_HasAnyChanged();

                    SqlCommand cmd = new SqlCommand();
                    cmd.Parameters.Add("@id", SqlDbType.Int, 4);
                    cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
                    cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@serial", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@type", SqlDbType.Int, 4);
                    cmd.Parameters.Add("@time_limit", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@time_limit_cycles", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@time_at_install", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@cycles_at_install", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@date_installed", SqlDbType.DateTime, 8);
                    cmd.Parameters.Add("@eng_tt_at_install", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@eng_cycles_at_install", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@ac_tt_at_install", SqlDbType.Float, 8);
                    cmd.Parameters.Add("@linked_engine", SqlDbType.SmallInt, 2);
                    cmd.Parameters.Add("@notes", SqlDbType.VarChar, 200);
                    cmd.Parameters.Add("@due_next_date", SqlDbType.DateTime, 8);
                    cmd.Parameters.Add("@due_next_date_use", SqlDbType.Bit, 1);
                    cmd.Parameters.Add("@ata_code", SqlDbType.VarChar, 50);
                    cmd.Parameters.Add("@disable_time_limit", SqlDbType.Bit, 1);

                    DataRow dr = dt.Rows[0];
                    string test_NULL = "";

                    cmd.Parameters["@id"].Value = dr["id"];

                    // An f_id stored as 0 is sent as SQL NULL, and any other value is sent as it
                    // is.
                    test_NULL = dr["f_id"].ToString();
                    
                    if (test_NULL == "0") { cmd.Parameters["@f_id"].Value = DBNull.Value; }
                    else { cmd.Parameters["@f_id"].Value = dr["f_id"]; }

                    cmd.Parameters["@name"].Value = dr["name"];
                    cmd.Parameters["@part_number"].Value = dr["part_number"];
                    cmd.Parameters["@serial"].Value = dr["serial"];
                    cmd.Parameters["@type"].Value = dr["type"];
                    cmd.Parameters["@time_limit"].Value = dr["time_limit"];
                    cmd.Parameters["@time_limit_cycles"].Value = dr["time_limit_cycles"];
                    cmd.Parameters["@time_at_install"].Value = dr["time_at_install"];
                    cmd.Parameters["@cycles_at_install"].Value = dr["cycles_at_install"];
                    cmd.Parameters["@date_installed"].Value = dr["date_installed"];
                    cmd.Parameters["@eng_tt_at_install"].Value = dr["eng_tt_at_install"];
                    cmd.Parameters["@eng_cycles_at_install"].Value = dr["eng_cycles_at_install"];
                    cmd.Parameters["@ac_tt_at_install"].Value = dr["ac_tt_at_install"];
                    cmd.Parameters["@linked_engine"].Value = dr["linked_engine"];
                    cmd.Parameters["@notes"].Value = dr["notes"];
                    cmd.Parameters["@due_next_date"].Value = dr["due_next_date"];
                    cmd.Parameters["@due_next_date_use"].Value = dr["due_next_date_use"];
                    cmd.Parameters["@ata_code"].Value = dr["ata_code"];
                    cmd.Parameters["@disable_time_limit"].Value = dr["disable_time_limit"];

                    // inactive is added last but is passed by name like the others, so its
                    // position in the list does not matter to the procedure call.
                    cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
                    cmd.Parameters["@inactive"].Value = dr["inactive"];

                    int UpdatedRows = 0;
                    
                    SqlConnection connection = new SqlConnection(Get_ConnectionString);
                    connection.Open();
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandText = "Compliance_Engine_Update";
                    UpdatedRows = cmd.ExecuteNonQuery();

                    connection.Close();
                    connection.Dispose(); connection = null;
                    cmd.Dispose(); cmd = null;

                    // Events are raised only when the procedure reports affected rows. The row is
                    // still accepted and marked clean either way.
                    if (UpdatedRows > 0)
                    {
                        if (After_Save_OBJ != null) { After_Save_OBJ(); }
                        if (Updated_Record_OBJ != null) { Updated_Record_OBJ(); }
                        if (After_AnyTypeOfUpdate_OBJ != null) { After_AnyTypeOfUpdate_OBJ(); }
                        if (important_changed)
                            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) { After_AnyTypeOfUpdate_ImportantField_OBJ(); }
                    }

                    dt.AcceptChanges();
                    Set_IsDirty(false);
                    // Re-reads the row after saving. This also refreshes columns that the update
                    // does not send, such as due_next_hrs and due_next_cycles.
                    Load(PrimaryKey);
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a database error, reaches the caller as
                // ApplicationException with the original message and that exception's inner
                // exception.
                throw new ApplicationException(exp.Message, exp.InnerException);
            }
        }

        /// <summary>
        /// Deletes the loaded row by key and empties the local table whether or not a row was
        /// removed. The four events fire only when the procedure reports affected rows.
        /// </summary>
        public void Delete()
        {
            // The key is kept before the table is cleared, since it is needed later for
            // Deleted_Record_OBJ.
            int TheID = PrimaryKey;
            int UpdatedRows = 0;

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);

            cmd.Parameters["@id"].Value = TheID;

            SqlConnection connection = new SqlConnection(Get_ConnectionString);
            connection.Open();
            cmd.Connection = connection;
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.CommandText = "Compliance_Engine_Delete";
            UpdatedRows = cmd.ExecuteNonQuery();

            connection.Close();
            connection.Dispose(); connection = null;
            cmd.Dispose(); cmd = null;

            dt.Rows.Clear();
            dt.AcceptChanges();

            if (UpdatedRows > 0)
            {
                if (After_Delete_OBJ != null) { After_Delete_OBJ(); }
                if (Deleted_Record_OBJ != null) { Deleted_Record_OBJ(TheID); }
                if (After_AnyTypeOfUpdate_OBJ != null) { After_AnyTypeOfUpdate_OBJ(); }
                if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) { After_AnyTypeOfUpdate_ImportantField_OBJ(); }
            }
        }

        #endregion
        #region ColumnProperties
        public long Get_UserID
        {
            get { return user_id; }
        }

        /// <summary>
        /// The setters below wrap any write failure, such as a value over a column's width, in
        /// ApplicationException.
        /// </summary>
        public bool Inactive //  property Inactive, type System.Boolean, database type bit, c# type bool
        {
            get { return Boolean_Read("inactive"); }
            set
            {
                try { Boolean_Write("inactive", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        /// <summary>
        /// Read-only, because the key comes from the insert procedure in AddNew.
        /// </summary>
        public int PrimaryKey // property id
        {
            get { return Int_Read("id"); }
        }

        /// <summary>
        /// Read-only here. It is set at insert through AddNew, and Save turns a value of 0 into
        /// NULL.
        /// </summary>
        public long AircraftID // property f_id
        {
            get { return Long_Read("f_id"); }
        }

        public string Name // property name, type System.String, database type varchar(50), c# type string
        {
            get { return String_Read("name"); }
            set
            {
                try { String_Write("name", value, 50); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public string ATA_Code // property ATA_code
        {
            get { return String_Read("ata_code"); }
            set
            {
                try { String_Write("ata_code", value, 50); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public string PartNumber // property part_number, type System.String, database type varchar(50), c# type string
        {
            get { return String_Read("part_number"); }
            set
            {
                try { String_Write("part_number", value, 50); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public string SerialNumber // property serial, type System.String, database type varchar(50), c# type string
        {
            get { return String_Read("serial"); }
            set
            {
                try { String_Write("serial", value, 50); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        /// <summary>
        /// Maps the stored integer to a code: 1 is OH, 2 is OC, and any other value reads as SL.
        /// The setter writes 1 for OH, 2 for OC and 0 for any other string, so writing SL, or
        /// reading a stored 5 and writing it back, stores 0.
        /// </summary>
        public string Type // property type
        {
            get
            {
                int val = Int_Read("type");
                if (val == 1) { return "OH"; }
                else if (val == 2) { return "OC"; }
                else { return "SL"; }
            }
            set
            {
                try
                {
                    if (value == "OH") { Int_Write("type", 1); }
                    else if (value == "OC") { Int_Write("type", 2); }
                    else { Int_Write("type", 0); }
                }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        /// <summary>
        /// Raw stored value of linked_engine, with no mapping to text.
        /// </summary>
        public int Engine_LinkedTo_Int // property linked_engine
        {
            get { return Int_Read("linked_engine"); }
        }

        /// <summary>
        /// 1 to 3 read as #1 to #3 and 4 as Right. Any other value, including 0, reads as Left. The
        /// setter writes 0 for Left and for any unrecognized text, so an unknown stored value such
        /// as 7 becomes 0 once it is written back.
        /// </summary>
        public string Engine_LinkedTo // property linked_engine
        {
            get
            {
                int val = Int_Read("linked_engine");
                if (val == 1) { return "#1"; }
                else if (val == 2) { return "#2"; }
                else if (val == 3) { return "#3"; }
                else if (val == 4) { return "Right"; }
                else { return "Left"; }
            }
            set
            {
                try
                {
                    if (value == "#1") { Int_Write("linked_engine", 1); }
                    else if (value == "#2") { Int_Write("linked_engine", 2); }
                    else if (value == "#3") { Int_Write("linked_engine", 3); }
                    else if (value == "Right") { Int_Write("linked_engine", 4); }
                    else { Int_Write("linked_engine", 0); }
                }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double Time_Limit //  property time_limit, type System.Double, database type float, c# type double
        {
            get { return Double_Read("time_limit"); }
            set
            {
                try { Double_Write("time_limit", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double Time_Limit_Cycles //  property time_limit_cycles, type System.Double, database type float, c# type double
        {
            get { return Double_Read("time_limit_cycles"); }
            set
            {
                try { Double_Write("time_limit_cycles", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public bool Time_Limit_Disable //  property Time_Limit_Disable, type System.Boolean, database type bit, c# type bool
        {
            get { return Boolean_Read("disable_time_limit"); }
            set
            {
                try { Boolean_Write("disable_time_limit", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double Time_AtInstall //  property time_at_install, type System.Double, database type float, c# type double
        {
            get { return Double_Read("time_at_install"); }
            set
            {
                try { Double_Write("time_at_install", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double Cycles_AtInstall //  property cycles_at_install, type System.Double, database type float, c# type double
        {
            get { return Double_Read("cycles_at_install"); }
            set
            {
                try { Double_Write("cycles_at_install", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        /// <summary>
        /// Exposed as a string. Date_Read and Date_Write handle the conversion to and from the
        /// datetime column.
        /// </summary>
        public string Date_Installed //  property date_installed, type System.DateTime, database type datetime, c# type DateTime
        {
            get { return Date_Read("date_installed"); }
            set
            {
                try { Date_Write("date_installed", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double EngineTT_AtInstall //  property eng_tt_at_install, type System.Double, database type float, c# type double
        {
            get { return Double_Read("eng_tt_at_install"); }
            set
            {
                try { Double_Write("eng_tt_at_install", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double EngineCycles_AtInstall //  property eng_cycles_at_install, type System.Double, database type float, c# type double
        {
            get { return Double_Read("eng_cycles_at_install"); }
            set
            {
                try { Double_Write("eng_cycles_at_install", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public double AC_TT_AtInstall //  property ac_tt_at_install, type System.Double, database type float, c# type double
        {
            get { return Double_Read("ac_tt_at_install"); }
            set
            {
                try { Double_Write("ac_tt_at_install", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        /// <summary>
        /// The four DueNext numeric properties are read-only. Save never sends their columns, so
        /// they change only when a load re-reads the row.
        /// </summary>
        public double DueNext_Hours
        {
            get { return Double_Read("due_next_hrs"); }
        }

        public double DueNext_Cycles
        {
            get { return Double_Read("due_next_cycles"); }
        }

        public double DueNext_EngineTT_WillBe //  property due_next_engtt_willbe
        {
            get { return Double_Read("due_next_engtt_willbe"); }
        }

        public double DueNext_EngineCycles_WillBe //  property due_next_engcycles_willbe
        {
            get { return Double_Read("due_next_engcycles_willbe"); }
        }

        public string Notes //  property notes, type System.String, database type varchar(200), c# type string
        {
            get { return String_Read("notes"); }
            set
            {
                try { String_Write("notes", value, 200); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public string DueNext_Date //  property due_next_date, type System.DateTime, database type datetime, c# type DateTime
        {
            get { return Date_Read("due_next_date"); }
            set
            {
                try { Date_Write("due_next_date", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }

        public bool DueNext_Date_Use //  property DueNext_Date_Use, type System.Boolean, database type bit, c# type bool
        {
            get { return Boolean_Read("due_next_date_use"); }
            set
            {
                try { Boolean_Write("due_next_date_use", value); }
                catch (Exception exp) { throw new ApplicationException(exp.Message, exp.InnerException); }
            }
        }
        #endregion
        #region NonLoadRelated
        /// <summary>
        /// Returns the rows that Compliance_Engine_List gives for one aircraft id, with no record
        /// loaded into this object.
        /// </summary>
        public static DataTable List_ForAircraft(string ConnectionString, long AircraftID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@f_id"].Value = AircraftID;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Compliance_Engine_List", cmd);

            cmd.Dispose(); cmd = null;

            return dt;
        }

        /// <summary>
        /// The report returns a DataSet. Unless the sort-by-creation-order option is on, table 1 is
        /// replaced by a copy sorted by sort_type and then ata_code. That copy moves to the end of
        /// the Tables collection, so code must not count on its index staying 1 if more tables are
        /// returned.
        /// </summary>
        public static DataSet Get_Report(string ConnectionString, string RegNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber"].Value = RegNumber;

            DataSet ds = AccessSP.DataSet_SP(ConnectionString, "Compliance_Engine_Report", cmd);

            cmd.Dispose(); cmd = null;

            // The sorting option is read from configuration on every call. When it is on, the
            // report tables are returned exactly as the procedure gave them.
            if (!LanraRel.Config.Options_All.Compliance__Reports_SortByCreationOrder(ConnectionString))
            {
                // The copy backs the view, so the original table can be removed while the view is
                // still being read. MakeTable then builds a new table in the view's sorted order.
                DataTable dt = ds.Tables[1].Copy();
                DataView dv = new DataView(dt);
                dv.Sort = "sort_type ASC, ata_code ASC";
                
                ds.Tables.RemoveAt(1);
                ds.Tables.Add(MakeTableFromDataView.MakeTable(dv));

                dt.Dispose(); dt = null;
                dv.Dispose(); dv = null;
            }

            return ds;
        }

        /// <summary>
        /// DaysAhead is passed straight to Compliance_Engine_UpcomingDate, which selects what
        /// counts as upcoming.
        /// </summary>
        public static DataTable Get_Report_UpcomingDate(string ConnectionString, int DaysAhead)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@days_ahead", SqlDbType.Int, 4);
            cmd.Parameters["@days_ahead"].Value = DaysAhead;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Compliance_Engine_UpcomingDate", cmd);

            cmd.Dispose(); cmd = null;

            return dt;
        }

        /// <summary>
        /// Hours and cycles windows are passed together to one procedure call, which returns a
        /// single table.
        /// </summary>
        public static DataTable Get_Report_Upcoming(string ConnectionString, int HrsAhead, int CyclesAhead)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@hrs_ahead", SqlDbType.Int, 4);
            cmd.Parameters.Add("@cycles_ahead", SqlDbType.Int, 4);
            cmd.Parameters["@hrs_ahead"].Value = HrsAhead;
            cmd.Parameters["@cycles_ahead"].Value = CyclesAhead;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Compliance_Engine_Upcoming", cmd);

            cmd.Dispose(); cmd = null;

            return dt;
        }

        /// <summary>
        /// Compliance_Engine_Duplicate does the copy between the two registration numbers. Nothing
        /// is loaded or returned, and no event is raised.
        /// </summary>
        public static void Duplicate(string ConnectionString, string Original_RegNumber, string New_RegNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber_old", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber_new", SqlDbType.VarChar, 50);

            cmd.Parameters["@nnumber_old"].Value = Original_RegNumber;
            cmd.Parameters["@nnumber_new"].Value = New_RegNumber;

            AccessSP.NonQuery(ConnectionString, "Compliance_Engine_Duplicate", cmd);

            cmd.Dispose(); cmd = null;
        }
        #endregion
	}
}
