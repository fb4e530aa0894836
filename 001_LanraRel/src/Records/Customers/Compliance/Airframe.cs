/*
 * Wraps one row of the Compliance_Airframe table as an editable record on top of BaseRecord, and
 * adds static helpers for lists, reports and duplication. Reads and writes use stored procedures,
 * and the column properties read and write the loaded DataTable row. For record navigation, the
 * constructor hooks Before_Move to build a SELECT TOP 1 query that finds a neighbouring row for
 * the aircraft held in forNav_OnACID, ordered by name and then id. Navigate_ToRecord then loads
 * the id that comes back. After each load, Event_Loaded_Record copies the new record's key, name
 * and aircraft id into the navigation state, so moves stay on that aircraft. Set_AircraftID or a
 * load should come before navigation, because the query filters on forNav_OnACID.
 */
using System;
using System.Data;
using System.Data.SqlClient;   // for database work
using System.Windows.Forms;
using CalvaTia.Data;    // helpful for accessing database
using CalvaTia.Records;

namespace LanraRel.Records.Customers.Compliance
{
	/// <summary>
	/// Save and Delete raise the public events declared below only when the stored procedure
	/// reports at least one affected row.
	/// </summary>
	public class Airframe : BaseRecord
	{
		#region Variables

		/// <summary>
		/// Filled once in the constructor from Config.Users.GetID and exposed through Get_UserID.
		/// </summary>
		long user_id;
        /// <summary>
        /// Aircraft id that every navigation query filters on; it is 0 until Set_AircraftID runs or
        /// a record loads, and each load replaces it with that record's f_id.
        /// </summary>
        long forNav_OnACID;

		#endregion

		#region New Class

		/// <summary>
		/// The connection string and user name are set first because the security lookup and the
		/// user id lookup below both use them.
		/// </summary>
		public Airframe(string ConnectionString, string UserName)
		{
			// set the variables
			this.Set_ConnectionString(ConnectionString);
			this.Set_UserName(UserName);

			// set up security
			bool[] returnValues = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "edit_ac", "edit_ac", "edit_ac" });
			// All three requested entries name the edit_ac column, so the three flags given to
			// Security_Set_Vars all come from that one column.
			Security_Set_Vars(returnValues[0], returnValues[1], returnValues[2]);

			// get the user's id
			user_id = Config.Users.GetID(ConnectionString, UserName);
            


			// setup the navigation
			this.Before_Move += new GeneralDelegate_Int(Event_Before_Move);
			// Before_Move builds the query for a move, and Navigate_ToRecord loads whichever id
			// the base navigation hands back.
			this.Navigate_ToRecord += new GeneralDelegate_Int(Event_Navigate_ToRecord);

			// add the important columns
            this.AddColumnName_Important("id");
			// Save calls CheckImportantFields_HasAnyChanged, which looks at these columns to
			// decide whether After_AnyTypeOfUpdate_ImportantField_OBJ fires.
			this.AddColumnName_Important("name");
			
			// Hooked last so that every later load refreshes the navigation position and the
			// aircraft filter.
			this.Loaded_Record += new CalvaTia.Records.GeneralDelegate(Event_Loaded_Record);
		}

		#endregion

        #region Misc

        /// <summary>
        /// Clears the loaded record and sets the aircraft that navigation works on.
        /// </summary>
        /// <param name="ID"></param>
        public void Set_AircraftID(long ID)
        {
            // Load the main record
            this.Loaded_Record -= new GeneralDelegate(Event_Loaded_Record);
            // The handler is detached so Event_Loaded_Record does not run for this empty load.
            this.Load(0);
            this.Loaded_Record += new GeneralDelegate(Event_Loaded_Record);

            // Set after the handler is reattached, so the next navigation move filters on the new
            // aircraft.
            this.forNav_OnACID = ID;
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Picks a query by move code: 2 is the previous row (descending), 3 is the next row
        /// (ascending), 4 is the last row, and any other value gives the first row. Ordering by
        /// name and then id lets rows with the same name each be visited. For example, from name
        /// 'Pump' id 12, code 3 finds a 'Pump' row with id above 12, or else the first row with a
        /// later name.
        /// </summary>
        private void Event_Before_Move(int val)
		{
			string statement = "";
			switch (val)
			{
				case 2:
					statement = "SELECT TOP 1 id FROM Compliance_Airframe WHERE f_id = @f_id AND ((name = @name AND id < @id) OR (name < @name)) ORDER BY name DESC, id DESC";
					break;
				case 3:
					statement = "SELECT TOP 1 id FROM Compliance_Airframe WHERE f_id = @f_id AND ((name = @name AND id > @id) OR (name > @name)) ORDER BY name ASC, id ASC";
					break;
				case 4:
					statement = "SELECT TOP 1 id FROM Compliance_Airframe WHERE f_id = @f_id ORDER BY name DESC, id DESC";
					break;
				default:
					statement = "SELECT TOP 1 id FROM Compliance_Airframe WHERE f_id = @f_id ORDER BY name ASC, id ASC";
					break;
			}

			// The aircraft id goes into the text as a plain number; while it is still 0 the query
			// matches f_id = 0.
			statement = statement.Replace("@f_id", forNav_OnACID.ToString());

			// Only previous and next need the current position; first and last need only the
			// aircraft filter.
			if (val == 2 || val == 3)
			{
				if (this.Get_FoundRecord)
				{
					// Single quotes are doubled so the name forms a valid SQL literal, e.g. O'Ring
					// becomes 'O''Ring'.
					statement = statement.Replace("@name", "'" + Name.Replace("'", "''") + "'");
					statement = statement.Replace("@id", PrimaryKey.ToString());
				}
				else
				{
					// With no row loaded (for example after Delete cleared the table), the
					// position saved by the base navigation is used instead, and it counts only if
					// both the id and the name are set.
					if (this.Get_Navigation_LoadedID != 0 && this.Get_Navigation_Field1_Value != "")
					{
						statement = statement.Replace("@name", "'" + this.Get_Navigation_Field1_Value.Replace("'", "''") + "'");
						statement = statement.Replace("@id", this.Get_Navigation_LoadedID.ToString());
					}
					else
					{
                        // With no position to move from, this falls back to the first row. The
                        // return stops the statement that still holds @name and @id from replacing
                        // the one the recursive call already set.
                        Event_Before_Move(1);
                        return;
					}
				}
			}
			
            // The finished statement goes to the base navigation, which is the only output of this
            // handler.
            this.Set_ForNavigation_OverrideStatement(statement);
		}

        private void Event_Loaded_Record()
        {
            // Saves the key and name as the fallback position used by Event_Before_Move when no
            // row is found, and adopts the record's aircraft so later moves stay within it.
            Loaded_ID = PrimaryKey;
            nav_CurrentFieldValue1 = Name;
            forNav_OnACID = this.AircraftID;
        }

        private void Event_Navigate_ToRecord(int val)
		{
			this.Load(val);
		}

		#endregion

		#region Events

		public event GeneralDelegate After_Save_OBJ;
		public event GeneralDelegate Updated_Record_OBJ;
		public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
		public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
		private void Event_After_AnyTypeOfUpdate_ImportantField()
		{
			if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) this.After_AnyTypeOfUpdate_ImportantField_OBJ();
		}

		public event GeneralDelegate After_Delete_OBJ;
		public event GeneralDelegate_Int Deleted_Record_OBJ;

        #endregion

        #region AddNew

        /// <summary>
        /// Needs add permission and a nonzero aircraft id, and rejects a failure of either with an
        /// ApplicationException. It inserts a row that carries only f_id, then loads the new row by
        /// its identity so the object points at it.
        /// </summary>
        public void AddNew(long AircraftID)
        {
            if (this.Security_CanAdd == false) throw new ApplicationException("This user account does not have access to add an item.");

            if (AircraftID == 0) throw new ApplicationException("Please enter a valid aircraft id.");

            // set up the command
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
			
			cmd.Parameters["@f_id"].Value = AircraftID;

			// The identity comes back as int to match Load(int), while the aircraft id is sent as
			// bigint.
			int ID = AccessSP.NonQuery_ReturnIdentityINT(this.Get_ConnectionString, "Compliance_Airframe_Insert", cmd);

			cmd.Dispose();
			cmd = null;

			Load(ID);
        }

        #endregion

        #region Load Information

        /// <summary>
        /// Loads by primary key into the base table through Actual_LoadInfo; Set_AircraftID calls
        /// it with 0.
        /// </summary>
        public void Load(int ID)
		{
			// ###### Setup the command ######
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@id", SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = ID;
			// ###### END ######

			Actual_LoadInfo(true, "Compliance_Airframe_Select", cmd, false);

		}

        /// <summary>
        /// Loads by aircraft and name instead of by key; the 50-character name parameter matches
        /// the limit that the Name setter enforces.
        /// </summary>
        public void Load(long AircraftID, string Name)
        {
            // ###### Setup the command ######
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);

            cmd.Parameters["@f_id"].Value = AircraftID;
            cmd.Parameters["@name"].Value = Name;
            // ###### END ######

            Actual_LoadInfo(true, "Compliance_Airframe_SelectName", cmd, false);
        }

		#endregion
		
		#region Save

		/// <summary>
		/// Does nothing unless the record is dirty. It copies every saved column from the first
		/// table row into Compliance_Airframe_Update, raises events only if a row was updated, then
		/// accepts the changes and reloads. The reload refreshes read-only columns such as
		/// due_next_hrs, which are not sent.
		/// </summary>
		public void Save()
		{
			try
			{
				if (this.Get_IsDirty)
				{
					// Taken before the update and before AcceptChanges, so it reflects the edits
					// made since the last load.
					bool impFieldChanged = this.CheckImportantFields_HasAnyChanged();

					// ###### Setup the command ######
					SqlCommand cmd = new SqlCommand();

					cmd.Parameters.Add("@id", SqlDbType.Int, 4);
					cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
					cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@serial", SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@type", SqlDbType.Int, 4);
					cmd.Parameters.Add("@time_limit", SqlDbType.Float, 8);
					cmd.Parameters.Add("@time_at_install", SqlDbType.Float, 8);
					cmd.Parameters.Add("@date_installed", SqlDbType.DateTime, 8);
					cmd.Parameters.Add("@ac_tt_at_install", SqlDbType.Float, 8);
					cmd.Parameters.Add("@ata_code", SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@disable_time_limit", SqlDbType.Bit, 1);
					cmd.Parameters.Add("@due_next_date", SqlDbType.DateTime, 8);
					cmd.Parameters.Add("@due_next_date_use", SqlDbType.Bit, 1);
                	cmd.Parameters.Add("@time_limit_cycles", SqlDbType.Float, 8);
				    cmd.Parameters.Add("@cycles_at_install", SqlDbType.Float, 8);
				    cmd.Parameters.Add("@lndgs_cycles_at_install", SqlDbType.Float, 8);
				    cmd.Parameters.Add("@cycles_use", SqlDbType.Bit, 1);
					cmd.Parameters.Add("@notes", SqlDbType.VarChar, 200);
					
					// Needs a loaded row; on an empty table this throws, and the catch below
					// rewraps the exception.
					DataRow dr = dt.Rows[0];
					string import="";

					cmd.Parameters["@id"].Value = dr["id"];
					import = dr["f_id"].ToString();
					// f_id is compared as text, so an aircraft id of 0 is stored as a database
					// null instead of 0.
					if (import == "0")
						cmd.Parameters["@f_id"].Value = DBNull.Value;
					else
						cmd.Parameters["@f_id"].Value = dr["f_id"];
					cmd.Parameters["@name"].Value = dr["name"];
					cmd.Parameters["@part_number"].Value = dr["part_number"];
					cmd.Parameters["@serial"].Value = dr["serial"];
					cmd.Parameters["@type"].Value = dr["type"];
					cmd.Parameters["@time_limit"].Value = dr["time_limit"];
					cmd.Parameters["@time_at_install"].Value = dr["time_at_install"];
					cmd.Parameters["@date_installed"].Value = dr["date_installed"];
					cmd.Parameters["@ac_tt_at_install"].Value = dr["ac_tt_at_install"];
					cmd.Parameters["@notes"].Value = dr["notes"];
					cmd.Parameters["@ata_code"].Value = dr["ata_code"];
					cmd.Parameters["@disable_time_limit"].Value = dr["disable_time_limit"];
					cmd.Parameters["@due_next_date"].Value = dr["due_next_date"];
					cmd.Parameters["@due_next_date_use"].Value = dr["due_next_date_use"];
                    cmd.Parameters["@time_limit_cycles"].Value = dr["time_limit_cycles"];
					cmd.Parameters["@cycles_at_install"].Value = dr["cycles_at_install"];
					cmd.Parameters["@lndgs_cycles_at_install"].Value = dr["lndgs_cycles_at_install"];
					cmd.Parameters["@cycles_use"].Value = dr["cycles_use"];
					// Parameters are bound by name, so adding @inactive after the rest does not
					// change how the procedure receives it.
					cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
					
					cmd.Parameters["@inactive"].Value = dr["inactive"];
                    // ###### END ######

					// The return value of numbered rows updated
					int returnVal = 0;

					// Create the connection
					SqlConnection conn = new SqlConnection(this.Get_ConnectionString);

					// Open the connection
					conn.Open();

					// Add the connection to the command object
					cmd.Connection = conn;

					// Set your command to being a Stored Procedure
					cmd.CommandType = CommandType.StoredProcedure;
        
					// set the sp command to use
					cmd.CommandText = "Compliance_Airframe_Update";

					// Execute the Command
					returnVal = cmd.ExecuteNonQuery();

					// close the connection
					conn.Close();
					conn.Dispose();
					conn = null;

					cmd.Dispose();
					cmd = null;

					// If returnVal is 0, no event fires, but the changes are still accepted and
					// the row reloaded.
					if (returnVal > 0)
					{
						if (this.After_Save_OBJ != null) this.After_Save_OBJ();

						if (this.Updated_Record_OBJ != null) this.Updated_Record_OBJ();

						if (this.After_AnyTypeOfUpdate_OBJ != null) this.After_AnyTypeOfUpdate_OBJ();

						// The important-field event fires last, and only when id or name changed
						// since load.
						if (impFieldChanged) if (this.After_AnyTypeOfUpdate_ImportantField_OBJ != null) this.After_AnyTypeOfUpdate_ImportantField_OBJ();
					}
					
					dt.AcceptChanges();
					this.Set_IsDirty(false);
					// Reloads by the same key, so after a save the object shows what the select
					// procedure returns.
					this.Load(this.PrimaryKey);
				}
			}
			catch (Exception e)
			{
				// The new exception keeps the message and the caught exception's InnerException,
				// but not the caught exception itself.
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes the row under the current key and always clears the local table. Events fire
		/// only when the delete affected a row, and on delete the important-field event fires in
		/// every such case, unlike in Save.
		/// </summary>
		public void Delete()
		{
			// stored the deleted row's id
			int idDelete = this.PrimaryKey;
			
			int returnVal = 0;
			
			// ###### Setup the command ######
			SqlCommand cmd = new SqlCommand();
         
			cmd.Parameters.Add("@id", SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = idDelete;
			// ###### END ######

			// Create the connection
			SqlConnection conn = new SqlConnection(this.Get_ConnectionString);

			// Open the connection
			conn.Open();

			// Add the connection to the command object
			cmd.Connection = conn;

			// Set your command to being a Stored Procedure
			cmd.CommandType = CommandType.StoredProcedure;
        
			// set the sp command to use
			cmd.CommandText = "Compliance_Airframe_Delete";

			// Execute the Command
			returnVal = cmd.ExecuteNonQuery();

			// close the connection
			conn.Close();
			conn.Dispose();
			conn = null;

			cmd.Dispose();
			cmd = null;

			dt.Rows.Clear();
			dt.AcceptChanges();

			if (returnVal > 0)
			{
				// fire Deleted Records event
				if (this.After_Delete_OBJ != null) this.After_Delete_OBJ();

				// fire Delete Records event
				if (this.Deleted_Record_OBJ != null) this.Deleted_Record_OBJ(idDelete);

				// fire General Update Events
                if (this.After_AnyTypeOfUpdate_OBJ != null) this.After_AnyTypeOfUpdate_OBJ();
                if (this.After_AnyTypeOfUpdate_ImportantField_OBJ != null) this.After_AnyTypeOfUpdate_ImportantField_OBJ();
			}
		}
		
		#endregion

		#region Properties

        public long Get_UserID { get { return this.user_id; } }

		/// <summary>
		/// Both keys are read from the loaded row: id as int and f_id as long.
		/// </summary>
		public int PrimaryKey { get{ return this.Int_Read("id"); } }

        public long AircraftID { get { return this.Long_Read("f_id"); } }

		public string Name
		{
			set
			{
				try { this.String_Write("name", value, 50); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.String_Read("name"); }
		}

        public string ATA_Code
        {
            set
            {
                try { this.String_Write("ata_code", value, 50); }
                catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
            }
            get { return this.String_Read("ata_code"); }
        }

        public string PartNumber
		{
			set
			{
				try { this.String_Write("part_number", value, 50); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.String_Read("part_number"); }
		}

		public string SerialNumber
		{
			set
			{
				try { this.String_Write("serial", value, 50); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.String_Read("serial"); }
		}

		/// <summary>
		/// Maps text codes to the integer column: "OH" gives 1, "OC" gives 2, and any other value
		/// gives 0. Reading returns "SL" for 0 or any unknown number, so writing "XX" or "oh" reads
		/// back as "SL", because the comparison is case-sensitive.
		/// </summary>
		public string Type
		{
			set
			{
				try
				{
                    if (value == "OH") this.Int_Write("type", 1);
                    else if (value == "OC") this.Int_Write("type", 2);
                    else this.Int_Write("type", 0);
				}
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get
			{
                int typeRead = this.Int_Read("type");
                if (typeRead == 1) return "OH";
                else if (typeRead == 2) return "OC";
                return "SL";
			}
		}

		public double Time_Limit
		{
			set
			{
				try { this.Double_Write("time_limit", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("time_limit"); }
		}

		public bool Inactive
		{
			set
			{
				try { this.Boolean_Write("inactive", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Boolean_Read("inactive"); }
		}

		public bool Time_Limit_Disable
		{
			set
			{
				try { this.Boolean_Write("disable_time_limit", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Boolean_Read("disable_time_limit"); }
		}

		public double Time_AtInstall
		{
			set
			{
				try { this.Double_Write("time_at_install", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("time_at_install"); }
		}

        /// <summary>
        /// The date is passed as text through the base Date_Write and Date_Read helpers.
        /// </summary>
        public string Date_Installed
		{
			set
			{
				try { this.Date_Write("date_installed", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
            get { return this.Date_Read("date_installed"); }
		}

		public double AC_TT_AtInstall
		{
			set
			{
				try { this.Double_Write("ac_tt_at_install", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("ac_tt_at_install"); }
		}

        /// <summary>
        /// Read-only, and not among the columns Save sends.
        /// </summary>
        public double DueNext_Hours { get { return this.Double_Read("due_next_hrs"); } }
		/// <summary>
		/// Writable locally, but this column is not among the parameters Save sends, so the reload
		/// after a save replaces any written value.
		/// </summary>
		public double DueNext_ACTT_Calculated_WillBe { get { return this.Double_Read("due_next_acttcalc_willbe"); } set { try { this.Double_Write("due_next_acttcalc_willbe", value); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }

        public string Notes
		{
			set
			{
				try { this.String_Write("notes", value, 200); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.String_Read("notes"); }
		}

		// Due Next Date
		public string DueNext_Date
		{
			set
			{
				try { this.Date_Write("due_next_date", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
            get { return this.Date_Read("due_next_date"); }
		}

		public bool DueNext_Date_Use
		{
			set
			{
				try { this.Boolean_Write("due_next_date_use", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Boolean_Read("due_next_date_use"); }
		}

        // Cycles
        public bool Cycles_Use
		{
			set
			{
				try { this.Boolean_Write("cycles_use", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Boolean_Read("cycles_use"); }
		}

		public double Time_Limit_Cycles
		{
			set
			{
				try { this.Double_Write("time_limit_cycles", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("time_limit_cycles"); }
		}

        public double Cycles_AtInstall
		{
			set
			{
				try { this.Double_Write("cycles_at_install", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("cycles_at_install"); }
		}

        public double Landings_AtInstall
		{
			set
			{
				try { this.Double_Write("lndgs_cycles_at_install", value); }
				catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
			}
			get { return this.Double_Read("lndgs_cycles_at_install"); }
		}

        /// <summary>
        /// Both values are read-only and are not sent by Save; they change only when a load brings
        /// new values.
        /// </summary>
        public double DueNext_Cycles { get { return this.Double_Read("due_next_cycles"); } }
		public double DueNext_LandingsCycles_WillBe { get { return this.Double_Read("due_next_lndgscycles_willbe"); } }

		#endregion

        #region Lists

        /// <summary>
        /// Returns the table the list procedure gives for one aircraft; it needs no instance and no
        /// loaded record.
        /// </summary>
        public static DataTable List_ForAircraft(string ConnectionString, long AircraftID)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@f_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@f_id"].Value = AircraftID;

            DataTable returnTable = AccessSP.Table_SP(ConnectionString, "Compliance_Airframe_List", cmd);

            cmd.Dispose();
            cmd = null;

            return returnTable;
        }

        #endregion

        #region Report

        /// <summary>
        /// Looks up the report by registration number rather than by aircraft id. The set must hold
        /// at least two tables, and only the second one is ever re-sorted.
        /// </summary>
        public static DataSet Get_Report(string ConnectionString, string RegNumber)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber"].Value = RegNumber;

            DataSet returnSet = AccessSP.DataSet_SP(ConnectionString, "Compliance_Airframe_Report", cmd);

            cmd.Dispose();
            cmd = null;

            // Unless creation order is chosen, the second table is re-sorted by ata_code before
            // it is returned.
            if (!Config.Options_All.Compliance__Reports_SortByCreationOrder(ConnectionString))
            {
                // The sort is done on a copy through a DataView, and MakeTable builds a new table
                // in the view's order, since sorting a view leaves the underlying rows where they
                // were.
                DataTable newAFTable = returnSet.Tables[1].Copy();
                DataView newAFView = new DataView(newAFTable);
                newAFView.Sort = "ata_code ASC";

                returnSet.Tables.RemoveAt(1);
                // Tables.Add appends, so the sorted table ends up last in the collection; it is at
                // index 1 only when the set held exactly two tables.
                returnSet.Tables.Add(CalvaTia.Data.MakeTableFromDataView.MakeTable(newAFView));

                newAFTable.Dispose();
                newAFTable = null;

                newAFView.Dispose();
                newAFView = null;
            }

            return returnSet;
        }

        #endregion

        #region Reports Upcoming

        /// <summary>
        /// Gets the compliance items that are approaching overdue based on the number of hours passed in.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="HrsAhead"></param>
        /// <returns>
        /// A data table with the following columns: id, f_id "CAC39", name "desc of compliance item, part_number "part #",
        /// ata_code, type, time_limit "Insp Int", time_at_install, ac_tt_at_install, ac_tt_hrs "Current AC TT", due_next_hrs "Due Next AF Hrs",
        /// due_next_date "Due Next Date", hrs_till_due "Upcoming (Hours)", days_till_due "Upcoming (Days)"
        /// </returns>
        public static DataTable Get_Report_Upcoming(string ConnectionString, int HrsAhead)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@hrs_ahead", SqlDbType.Int, 4);
            // The hours value goes to the procedure unchanged; this method does no range check.
            cmd.Parameters["@hrs_ahead"].Value = HrsAhead;

            DataTable returnTable = AccessSP.Table_SP(ConnectionString, "Compliance_Airframe_Upcoming", cmd);

            cmd.Dispose();
            cmd = null;

            return returnTable;
        }

        /// <summary>
        /// Gets the compliance items that are approaching overdue based on the number of cycles passed in.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="CyclesAhead"></param>
        /// <returns>
        /// A data table with the following columns: id, f_id "CAC39", name "desc of compliance item, part_number "part #",
        /// ata_code, type, time_limit "Insp Int", time_at_install, ac_tt_at_install "AC Ldnds Cycle", ac_tt_hrs "Current AC Lndgs", due_next_hrs "Due Next AF Hrs",
        /// due_next_lndgscycles "Due Next Lndg/Cycles", calls_till_due "Upcoming (Lndgs/Cycles)"
        /// </returns>
        public static DataTable Get_Report_UpcomingCycles(string ConnectionString, int CyclesAhead)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@lndgs_ahead", SqlDbType.Int, 4);
            // Same pattern as the hours report, but the look-ahead is a count of landings or
            // cycles.
            cmd.Parameters["@lndgs_ahead"].Value = CyclesAhead;

            DataTable returnTable = AccessSP.Table_SP(ConnectionString, "Compliance_Airframe_UpcomingCycles", cmd);

            cmd.Dispose();
            cmd = null;

            return returnTable;
        }

        /// <summary>
        /// Gets the compliance items that are approaching overdue based on the number of days passed in.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="DaysAhead"></param>
        /// <returns>
        /// A data table with the following columns: id, f_id "CAC39", name "desc of compliance item, part_number "part #",
        /// ata_code, type, time_limit "Insp Int", time_at_install, ac_tt_at_install "AC Ldnds Cycle", ac_tt_hrs "Current AC Lndgs", due_next_hrs "Due Next AF Hrs",
        /// due_next_date "Due Next Date", days_till_due "Upcoming (Days)"
        /// </returns>
        public static DataTable Get_Report_UpcomingDate(string ConnectionString, int DaysAhead)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@days_ahead", SqlDbType.Int, 4);
            // The day count goes to the procedure unchanged, as with the other two upcoming
            // reports.
            cmd.Parameters["@days_ahead"].Value = DaysAhead;

            DataTable returnTable = AccessSP.Table_SP(ConnectionString, "Compliance_Airframe_UpcomingDate", cmd);

            cmd.Dispose();
            cmd = null;

            return returnTable;
        }

        #endregion

        #region Duplicate

        /// <summary>
        /// Copies items from one registration number to another inside the procedure; nothing is
        /// returned, so the caller cannot tell how many items were copied.
        /// </summary>
        public static void Duplicate(string ConnectionString, string Original_RegNumber, string New_RegNumber)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@nnumber_old", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber_new", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber_old"].Value = Original_RegNumber;
            cmd.Parameters["@nnumber_new"].Value = New_RegNumber;

			AccessSP.NonQuery(ConnectionString, "Compliance_Airframe_Duplicate", cmd);

            cmd.Dispose();
            cmd = null;
        }

        #endregion
	}
}
