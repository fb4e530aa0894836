/*
 * Keeps a single database record in a DataTable (`dt`) that a SqlDataAdapter (`da`) fills. Typed
 * read and write helpers work on the first row: each write checks the lock and edit flags, then
 * marks the record dirty. Actual_LoadInfo saves pending edits, refills the table and can insert a
 * blank row. Actual_SaveInfo writes the row through SqlCommandBuilder commands or through external
 * handler events, raising Before/After events and retrying once after a concurrency violation.
 * Navigation builds a SELECT TOP 1 id query from configured fields and current values and passes
 * the found id to the Navigate_ToRecord subscriber. Drop-down helpers load a lookup table and
 * filter a ComboBox as keys are typed, and the connection string must be set before any load.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CalvaTia.Formatting;
using CalvaTia.Data;

namespace CalvaTia.Records
{
	/// <summary>
	/// Subclasses drive it through the protected Actual_* methods and events, and supply reload and
	/// navigation behaviour by subscribing to Reload_Record and Navigate_ToRecord.
	/// </summary>
	public abstract class BaseRecord
	{
		/// <summary>
		/// Used to build `da` and passed to every AccessSP call. It stays empty until
		/// Set_ConnectionString is called, so that call must come before the first load.
		/// </summary>
		private string dbString = "";

		private string strUserName = "";
		/// <summary>
		/// Every write helper sets this through Set_IsDirty(true). Actual_SaveInfo does nothing
		/// while it is false, and Actual_LoadInfo saves first when it is true.
		/// </summary>
		private bool bIsDirty = false;
		/// <summary>
		/// When true, every write helper and Actual_Delete throw before touching the row. It is
		/// separate from the access flags and does not stop Actual_SaveInfo.
		/// </summary>
		private bool bIsLocked = false;
		private bool bAutoOverwrite_Concurrency = true;
		/// <summary>
		/// True only while ForceSave is retrying a save. The nested Actual_SaveInfo then rethrows a
		/// second concurrency failure instead of calling ForceSave again.
		/// </summary>
		private bool bIsOnConcurrencyFix = false;

		/// <summary>
		/// Before_* handlers may set the matching Cancel_* field during the event to stop the
		/// operation, because each flag is reset to false just before its event is raised.
		/// </summary>
		protected event GeneralDelegate Before_Insert;
		protected event GeneralDelegate After_Insert;
		protected event GeneralDelegate Before_Delete;
		protected event GeneralDelegate After_Delete;
		protected event GeneralDelegate Before_Save;
		protected event GeneralDelegate After_Save;
		protected event GeneralDelegate Reload_Record;
		protected event GeneralDelegate_String Goto_FromDropDown;
		protected event GeneralDelegate_Boolean After_Security_Override;

		/// <summary>Fires after ANY type of update: Insert, Save, Deleted</summary>
		public event GeneralDelegate After_AnyTypeOfUpdate;

		/// <summary>Fires after ANY type of update: Insert, Save, Deleted ONLY with important fields having changed</summary>
		public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField;

		/// <summary>
		/// When the matching Override_* flag is set, these handlers replace the adapter write.
		/// Actual_SaveInfo throws if an update or insert override has no handler, while a delete
		/// override with no handler falls back to the normal delete path.
		/// </summary>
		protected event GeneralDelegate Do_External_Update;
		protected event GeneralDelegate Do_External_Delete;
		protected event GeneralDelegate Do_External_Insert;
		public event GeneralDelegate_Int Deleted_Record;
		public event GeneralDelegate Loaded_Record;
		public event GeneralDelegate Added_Record;
		public event GeneralDelegate Updated_Record;
		public event GeneralDelegate Refreshed_DropDownList;

		public event GeneralDelegate_Boolean SetCursor_Wait;

		public event GeneralDelegate DropDown_UserPressedEscape;

		/// <summary>Fires after the field value has been modified during editing; true if the field has been modified, false if it has not</summary>
		public event GeneralDelegate_Boolean Modified_Field;

		/// <summary>
		/// Only Rows[0] is read or written by the helpers, so just the first row is meaningful.
		/// </summary>
		public System.Data.DataTable dt = null;
		/// <summary>
		/// Created once, on the first load, and then reused. At save time its SelectCommand is what
		/// SqlCommandBuilder uses to generate the insert, update and delete commands.
		/// </summary>
		protected SqlDataAdapter da = null;

		/// <summary>The ID number of the Row that is currently loaded</summary>
		protected int Loaded_ID = 0;

		/// <summary>
		/// Column that FindClosestMatches filters on. FindClosestMatches throws while this is
		/// empty.
		/// </summary>
		protected string DropDown_FieldName = "";

		/// <summary>
		/// When true, a load that inserts a row hands off to Reload_Record and returns early.
		/// Loaded_Record is then suppressed on every load, inserted or not.
		/// </summary>
		protected bool Reload_AfterInsert = false;

		/// <summary>
		/// Holds lowercased column names that the blank-row fill in Actual_LoadInfo leaves alone;
		/// both sides are lowercased, so matching ignores case.
		/// </summary>
		private ArrayList al_NoSetColumns = null;

		/// <summary>
		/// When true, the default-fill loop in Actual_LoadInfo runs no iterations, so a new blank
		/// row keeps whatever defaults the DataTable columns supply.
		/// </summary>
		public bool NoAutoSet_All_Columns = false;

		protected void AddColumnName_NoAutoSet(string ColumnName)
		{
			// Lowercased here because Actual_LoadInfo compares against the lowercased column name.
			al_NoSetColumns.Add(ColumnName.ToLower());
		}

		private ArrayList al_ImportantCols = null;

		protected void AddColumnName_Important(string ColumnName)
		{
			// Stored as given; CheckImportantFields_HasAnyChanged indexes the row by these names,
			// so each must name a column in `dt`.
			al_ImportantCols.Add(ColumnName);
		}

		/// <summary>Don't call the Fill method here.  Use 'UnloadRecord' to clear the datatable of any rows</summary>
		public BaseRecord()
		{
			// Both navigation field types default to String, so a subclass that configures only
			// field 1 gets quoted comparisons unless it says otherwise.
			dt = new DataTable();
			nav_FieldType1 = NavigationFieldType.String;
			nav_FieldType2 = NavigationFieldType.String;

			al_NoSetColumns = new ArrayList();
			al_ImportantCols = new ArrayList();

			// The array elements start as null; setting them to "" lets the == "" tests in
			// navigation and in the Append method choose the default ORDER BY.
			nav_OverrideOrderBy[0] = "";
			nav_OverrideOrderBy[1] = "";
			nav_OverrideOrderBy[2] = "";
			nav_OverrideOrderBy[3] = "";
		}

        /// <summary>
        /// Disposes and nulls both `dt` and `da`, swallowing any exception. Afterwards only
        /// Actual_LoadInfo recreates them; most other members dereference `dt` directly.
        /// </summary>
        public void DisposeEverything()
        {
            try
            {
                if (dt != null)
                {
                    dt.Dispose();
                    dt = null;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
            }
            catch (Exception)
            {
            }
        }

		#region Database Connection Methods
		/// <summary>
		/// Only stores the value. An existing `da` keeps the connection string it was created with,
		/// because Actual_LoadInfo builds the adapter just once.
		/// </summary>
		public void Set_ConnectionString(string val)
		{
			dbString = val;
		}

		public string Get_ConnectionString
		{
			get
			{
				return dbString;
			}
		}
		#endregion


		#region User Name Methods
		/// <summary>
		/// Stored for Get_UserName; nothing else here reads it.
		/// </summary>
		protected void Set_UserName(string val)
		{
			strUserName = val;
		}

		public string Get_UserName
		{
			get
			{
				return strUserName;
			}
		}
		#endregion


		#region Locking & Unlocking Record Methods
		public bool Get_AreFieldsLocked
		{
			get
			{
				return bIsLocked;
			}
		}

		/// <summary>Setting: default value is true. If value set to false, the concurrency exception will be thrown whenever a concurrency issue occurs</summary>
		public bool Overwrite_Auto_ConcurrencyIssues
		{
			get
			{
				return bAutoOverwrite_Concurrency;
			}
			set
			{
				bAutoOverwrite_Concurrency = value;
			}
		}

		/// <summary>
		/// Blocks the write helpers and Actual_Delete, but not Actual_SaveInfo, so a row that is
		/// already dirty can still be saved while locked.
		/// </summary>
		public void Fields_Lock()
		{
			bIsLocked = true;
		}

		public void Fields_Unlock()
		{
			bIsLocked = false;
		}
		#endregion


		#region Record Related Methods
		/// <summary>
		/// Raises Modified_Field(false), then empties the table and accepts the change.
		/// Get_FoundRecord becomes false and the read helpers return their empty defaults.
		/// </summary>
		public void UnloadRecord()
		{
			Set_IsDirty(false);
			dt.Rows.Clear();
			dt.AcceptChanges();
		}

		public bool Get_FoundRecord
		{
			get
			{
				if (dt.Rows.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

        /// <summary>
        /// Needs a loaded row and the edit right; the field lock is not considered.
        /// </summary>
        public bool Get_FoundRecord_And_Editable
        {
            get
            {
                if (Get_FoundRecord && Security_CanEdit)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

		public bool Get_IsDirty
		{
			get
			{
				return bIsDirty;
			}
		}

		/// <summary>
		/// Raises Modified_Field with the new value on every call, even when the flag does not
		/// change.
		/// </summary>
		public void Set_IsDirty(bool IsDirty)
		{
			bIsDirty = IsDirty;
			if (Modified_Field != null)
			{
				Modified_Field(IsDirty);
			}
		}
	
		/// <summary>
		/// Looks at row 0 and skips the id column. A value counts as blank when its lowercase text
		/// is "", "0" or "false", so DBNull is blank; for example {id=5, name="", qty=0,
		/// active=false} gives true. The loop stops at the first non-blank value, and an empty
		/// table also gives true.
		/// </summary>
		public bool Are_All_Fields_Blank
		{
			get
			{
				bool bSkip = true;
				string val = "";

				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Columns.Count && bSkip != false; i++)
					{
						if (dt.Columns[i].ColumnName.ToLower() != "id")
						{
							val = dt.Rows[0][i].ToString().ToLower();
							if (val != "" && val != "0" && val != "false")
							{
								bSkip = false;
							}
						}
					}
				}
				return bSkip;
			}
		}

		/// <summary>
		/// Handlers set these inside the matching Before_* event; the operations reset them before
		/// raising the event and again afterwards.
		/// </summary>
		public bool Cancel_Save = false;
		public bool Cancel_Delete = false;
		public bool Cancel_Insert = false;

		/// <summary>
		/// Select the Do_External_* path for that operation instead of the adapter write.
		/// </summary>
		protected bool Override_Update = false;
		protected bool Override_Delete = false;
		protected bool Override_Insert = false;

		/// <summary>
		/// Tells Actual_SaveInfo which path to take. It is switched to Insert or Delete just for
		/// that operation and then put back to Update by SetTypeOfSave_Default.
		/// </summary>
		public TypeOfSave Type_Of_Save;

		/// <summary>
		/// Does nothing on an empty table and throws when the fields are locked or the delete right
		/// is missing. Because Actual_SaveInfo also checks the edit right, the normal path needs
		/// both rights.
		/// </summary>
		protected void Actual_Delete()
		{
			if (dt.Rows.Count == 0)
			{
				return;
			}
			if (bIsLocked)
			{
				throw new System.ApplicationException("sec101");
			}

			if (!bAccess_Delete)
			{
				throw new System.ApplicationException("sec101");
			}

			int _id_deleted = 0;
			try
			{
				// The id is read before Delete() because a deleted row's current values can no
				// longer be read. If the column is missing or not convertible, the id stays 0 and
				// Deleted_Record receives 0.
				_id_deleted = Convert.ToInt32(dt.Rows[0]["id"]);
			}
			catch(Exception)
			{
			}

			Cancel_Delete = false;
			if (Before_Delete != null)
			{
				Before_Delete();
			}

			if (!Cancel_Delete)
			{
				if (Override_Delete && Do_External_Delete != null)
				{
					if (After_Delete != null)
					{
						throw new ApplicationException("do not subscribe to the After_Delete event because it is not used.  Use After_Delete_OBJ if it exists.");
					}

					Do_External_Delete();
				}
				else
				{
					// Delete only marks the row as Deleted; the DELETE statement is issued by
					// da.Update inside Actual_SaveInfo. A deleted row still counts in Rows, so the
					// row-count check there passes, and Before_Save is not raised for this type.
					dt.Rows[0].Delete();
					
					// Set directly rather than through Set_IsDirty, so Modified_Field is raised
					// once, when Actual_SaveInfo clears the flag after the write.
					bIsDirty = true;
					Type_Of_Save = TypeOfSave.Delete;
					
					Actual_SaveInfo();
					
					if (After_Delete != null)
					{
						After_Delete();
					}
					
					// Ensures the flag ends false even when Actual_SaveInfo skipped the write.
					bIsDirty = false;
					
					if (this.Deleted_Record != null)
					{
						Deleted_Record(_id_deleted);
					}
				}
			}

			Cancel_Delete = false;
			SetTypeOfSave_Default();
		}

		private void SetTypeOfSave_Default()
		{
			Type_Of_Save = TypeOfSave.Update;
		}

		/// <summary>
		/// Checks the add right, disposes the command before throwing, and otherwise loads with
		/// CreateRecordIfBlank true, so a query returning no row inserts a new blank one.
		/// </summary>
		protected void Actual_InsertInfo(bool IsStoredProcedure, string Procedure_Or_Query, SqlCommand cmd)
		{
			if (!Security_CanAdd)
			{
				cmd.Dispose();
				cmd = null;
				throw new ApplicationException("sec102");
			}

			Actual_LoadInfo(IsStoredProcedure, Procedure_Or_Query, cmd, true);
		}

		/// <summary>
		/// Steps run in order: save pending edits, clear the table, prepare the adapter and copy
		/// the parameters, fill, then possibly create and insert a blank row, raise load events and
		/// accept changes. On return the table holds the fetched or new row.
		/// </summary>
		protected void Actual_LoadInfo(bool IsStoredProcedure, string Procedure_Or_Query, SqlCommand cmd, bool CreateRecordIfBlank)
		{
			bool InsertedRecord = false;

			if (dt != null)
			{
				// Saving before Clear keeps pending edits from being discarded with the old row.
				if (bIsDirty)
				{
					Actual_SaveInfo();
				}

				dt.Clear();
			}
			else
			{
				dt = new DataTable();
			}

			if (da == null)
			{
				da = new SqlDataAdapter("", dbString);
			}
			else
			{
				// Reused adapters keep the previous parameters. Set_SqlParameters adds them by
				// name, so the old ones are cleared first.
				da.SelectCommand.Parameters.Clear();
			}


			if (IsStoredProcedure)
			{
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				if (cmd != null)
					Set_SqlParameters(cmd);
				da.SelectCommand.CommandText = Procedure_Or_Query;
			}
			else
			{
				da.SelectCommand.CommandType = CommandType.Text;	
				if (cmd != null)
					Set_SqlParameters(cmd);
				// For text queries, " FORM " with its surrounding spaces is rewritten to " FROM "
				// before the query runs.
				da.SelectCommand.CommandText = Procedure_Or_Query.Replace(" FORM ", " FROM ");
			}


			da.Fill(dt);
			bool AttemptedToInsert = false;

			// When no row is found and an insert is wanted without the add right, the insert is
			// skipped. The cleanup below still runs, and the exception is thrown at the end with
			// the table left empty.
			if (dt.Rows.Count == 0 && CreateRecordIfBlank == true && bAccess_Add == false)
			{
				AttemptedToInsert = true;
			}
			else if (dt.Rows.Count == 0)
			{
				if (CreateRecordIfBlank)
				{
					DataRow newrow = dt.NewRow();

					// Column 0 is never defaulted. Columns 1 onward get type defaults from
					// SetField unless they are listed in al_NoSetColumns.
					for (int i = 1; i < dt.Columns.Count && NoAutoSet_All_Columns == false; i++)
					{
						if (al_NoSetColumns.Count > 0)
						{
							if (al_NoSetColumns.IndexOf(dt.Columns[i].ColumnName.ToLower()) == -1)
							{
								SetField(newrow, i, false);
							}
						}
						else
						{
							SetField(newrow, i, false);
						}
					}

					// The row is added before Before_Insert so handlers can fill fields. If a
					// handler cancels, the method returns at once, skipping the save and every
					// later step, and the unsaved row stays in the table.
					dt.Rows.Add(newrow);


					Cancel_Insert = false;
					if (Before_Insert != null)
					{
						Before_Insert();
					}
					if (Cancel_Insert)
					{
						Cancel_Insert = false;
						return;
					}

					bIsDirty = true;
					// The Insert type routes Actual_SaveInfo to the insert path; da_RowUpdated
					// then writes the new identity into the row's id column.
					Type_Of_Save = TypeOfSave.Insert;

					Actual_SaveInfo();

					if (After_Insert != null)
					{
						After_Insert();
					}
					if (Added_Record != null)
					{
						Added_Record();
					}

					InsertedRecord = true;
				}
			}

			if (cmd != null)
			{
				cmd.Dispose();
				cmd = null;
			}

			if (Reload_AfterInsert)
			{
				// With Reload_AfterInsert set, a successful insert ends here. The concurrency
				// reset, the Update default and AcceptChanges below are skipped and left to
				// whatever Reload_Record does.
				if (InsertedRecord)
				{
					if (Reload_Record != null)
					{
						//use the new ID value from insert
						Reload_Record();
					}
					return;
				}
			}
			if (Loaded_Record != null && !AttemptedToInsert && !Reload_AfterInsert)
			{
				Loaded_Record();
			}

			bIsOnConcurrencyFix = false;
			SetTypeOfSave_Default();
			// The reset runs before the throw, so Type_Of_Save is back to Update when the caller
			// sees the exception.
			if (AttemptedToInsert)
			{
				throw new System.ApplicationException("sec102");
			}
			// Makes the loaded values the Original version, so the *_HasChanged helpers and
			// CheckImportantFields_HasAnyChanged compare edits against what was loaded.
			dt.AcceptChanges();
		}

		public void Fire_Loaded_Record()
		{
			if (Loaded_Record != null)
			{
				Loaded_Record();
			}
		}

		protected void Fire_ModifiedField(bool val)
		{
			if (Modified_Field != null)
			{
				Modified_Field(val);
			}
		}

		/// <summary>
		/// For each parameter, copies only ParameterName, SqlDbType, Size and Value onto the
		/// adapter's SelectCommand.
		/// </summary>
		private void Set_SqlParameters(SqlCommand cmd)
		{
			if (cmd != null)
			{
				for (int i = 0; i < cmd.Parameters.Count; i++)
				{
					da.SelectCommand.Parameters.Add(cmd.Parameters[i].ParameterName, cmd.Parameters[i].SqlDbType, cmd.Parameters[i].Size);
					da.SelectCommand.Parameters[cmd.Parameters[i].ParameterName].Value = cmd.Parameters[i].Value;
				}
			}
		}

		/// <summary>
		/// Does nothing unless the record is dirty and a row exists. The edit right is required for
		/// every save type, inserts and deletes included, and Before_Save is skipped for deletes.
		/// </summary>
		protected void Actual_SaveInfo()
		{
			if (bIsDirty && dt.Rows.Count > 0)
			{
				if (!bAccess_Edit)
				{
					throw new System.ApplicationException("sec100");
				}
				
				Cancel_Save = false;
				if (Before_Save != null && Type_Of_Save != TypeOfSave.Delete)
				{
					Before_Save();
				}

				if (!Cancel_Save)
				{
					// The external update path does not raise After_Save, so the method throws if
					// anything subscribes to it.
					if (Override_Update && Type_Of_Save == TypeOfSave.Update)
					{
						if (After_Save != null)
						{
							throw new System.ApplicationException("do not subscribe to the After_Save event because it is not used.  Use After_Save_OBJ if it exists.");
						}
						if (Do_External_Update != null)
						{
							Do_External_Update();
						}
						else
						{
							throw new System.ApplicationException("Do_Exteral_Update event is not being listened to, so the save will not occur.");
						}
					}
					else if (Override_Insert && Type_Of_Save == TypeOfSave.Insert)
					{
						if (After_Insert != null)
						{
							throw new System.ApplicationException("do not subscribe to the After_Insert event because it is not used.  Use After_Insert_OBJ if it exists.");
						}
						if (Do_External_Insert != null)
						{
							Do_External_Insert();
						}
						else
						{
							throw new System.ApplicationException("Do_External_Insert event is not being listened to, so the insert will not occur.");
						}
					}
					else
					{
						//check if any of the fields that identify the record have changed
						bool importantfieldhaschanged = false;
						if (Type_Of_Save == TypeOfSave.Update)
						{
							// Computed before da.Update because a successful Update accepts the
							// row's changes, and the Original values it compares are gone
							// afterwards.
							importantfieldhaschanged = CheckImportantFields_HasAnyChanged();
						}


						// The builder generates commands from the SelectCommand's result, which
						// must include a key or unique column for updates and deletes.
						SqlCommandBuilder cb = new SqlCommandBuilder(da);
						// Attached for this Update so inserted rows get their identity value, and
						// detached afterwards.
						da.RowUpdated += new SqlRowUpdatedEventHandler(da_RowUpdated);

						try
						{
							da.Update(dt);
						} 
						catch (DBConcurrencyException dbce) 
						{
							// With auto-overwrite on and no retry in progress, an update that
							// affected no rows goes to ForceSave, and execution then continues
							// with the post-save steps below. Other concurrency messages, and
							// every concurrency failure when overwrite is off or a retry is
							// running, become ApplicationExceptions.
							if (bAutoOverwrite_Concurrency && bIsOnConcurrencyFix == false)
							{
								if (dbce.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
								{
									ForceSave();
								}
								else
								{
									if (dbce.Message.IndexOf("DeleteCommand") >= 0)
									{
										throw new ApplicationException(dbce.Message);
									}
									else
									{
										throw new ApplicationException("Error Saving Record\r\n" + dbce.Message + "\r\n" + dbce.StackTrace);
									}
								}
							}
							else
							{
								throw new ApplicationException(dbce.Message);
							}
						}
						catch (Exception ex)
						{
							throw new ApplicationException(ex.Message, ex.InnerException);						
						}

						da.RowUpdated -= new SqlRowUpdatedEventHandler(da_RowUpdated);
						cb.Dispose();
						cb = null;

						Set_IsDirty(false);
						bIsOnConcurrencyFix = false;

						if (After_Save != null)
						{
							After_Save();
						}
						if (After_AnyTypeOfUpdate != null)
						{
							After_AnyTypeOfUpdate();
						}

						if (After_AnyTypeOfUpdate_ImportantField != null)
						{
							// Raised on every insert and delete, but on an update only when
							// CheckImportantFields_HasAnyChanged found a change before the write.
							if (Type_Of_Save == TypeOfSave.Delete || Type_Of_Save == TypeOfSave.Insert || (Type_Of_Save == TypeOfSave.Update && importantfieldhaschanged == true))
							{
								After_AnyTypeOfUpdate_ImportantField();
							}
						}

						if (Type_Of_Save == TypeOfSave.Update && Updated_Record != null)
						{
							Updated_Record();
						}
					}
				}
				Cancel_Save = false;
			}
		}

		/// <summary>
		/// Copies the current values (the column named id is passed to the copy) into a detached
		/// row with the same schema, then reloads through Reload_Record. If the record still
		/// exists, it copies the values back and saves again. Without a Reload_Record subscriber
		/// nothing is re-saved, and any exception is replaced by an ApplicationException carrying a
		/// fixed code.
		/// </summary>
		private void ForceSave()
		{
			this.bIsOnConcurrencyFix = true;

			DataRow dr;

			try
			{
				// Cleared so that a reload through Actual_LoadInfo skips its save-before-load step
				// and does not retry the failing row.
				this.bIsDirty = false;

				// The row comes from a copy of the table's schema, so the reload's Clear does not
				// wipe the values held aside.
				dr = this.dt.Clone().NewRow();
				CopyDataTable_Row.CopyData(this.dt.Rows[0], dr, "id", "", "");

				//reload the record
				if (this.Reload_Record != null)
				{
					Reload_Record();
					if (this.Get_FoundRecord == true)
					{
						CopyDataTable_Row.CopyData(dr, this.dt.Rows[0], "id", "", "");

						// The reloaded row has new Original values, so this second save compares
						// against the database's current state.
						this.bIsDirty = true;
						this.Actual_SaveInfo();
					}
				}

			}
			catch (Exception)
			{
				throw new ApplicationException("db668");
			}
			finally
			{
				dr = null;
				this.bIsOnConcurrencyFix = false;
			}
		}

		private void da_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			//get inserted rows id
			if (e.StatementType == StatementType.Insert)
			{
				int the_info = 0;
				SqlCommand cmd = new SqlCommand("SELECT @@IDENTITY", da.SelectCommand.Connection);
				the_info = Convert.ToInt32(cmd.ExecuteScalar());

				e.Row["id"] = the_info;
				
				cmd.Dispose();
				cmd = null;
			}
		}

		/// <summary>
		/// Runs only when row 0 is Modified and compares the Original and Current text of each
		/// important column, stopping at the first difference. For example, name "Acme" changed to
		/// "Acme Ltd" returns true; an Added or Unchanged row returns false.
		/// </summary>
		protected bool CheckImportantFields_HasAnyChanged()
		{
			bool bAnyImportantFieldHasChanged = false;

			if (dt.Rows[0].RowState == DataRowState.Modified)
			{
				string sFieldName = "";
				string sBeforeVal = "";
				string sAfterVal = "";
				
				for (int i=0; i < al_ImportantCols.Count && bAnyImportantFieldHasChanged == false; i++)
				{
					sFieldName = al_ImportantCols[i].ToString();						
					sBeforeVal = dt.Rows[0][sFieldName, DataRowVersion.Original].ToString();
					sAfterVal  = dt.Rows[0][sFieldName, DataRowVersion.Current].ToString();

					if (sBeforeVal != sAfterVal)
					{
						bAnyImportantFieldHasChanged = true;
					}
				}
			}
			return bAnyImportantFieldHasChanged;
		}
		#endregion


		#region Table Access Methods
		/// <summary>
		/// Picks a default by the column's type name. Strings get "", the listed numeric types get
		/// 0, DateTime gets DBNull, and Boolean gets false or true as the flag says. Any other
		/// type, such as Decimal, is left as the new row had it.
		/// </summary>
		public static void SetField(DataRow newrow, int i, bool MakeBooleansTrue)
		{
			string TypeCheck = newrow.Table.Columns[i].DataType.ToString();
			switch (TypeCheck)
			{
				case "System.String":
					newrow[i] = "";
					break;
				case "System.Double":
				case "System.Float":
				case "System.Single":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
					newrow[i] = 0;
					break;
				case "System.DateTime":
					newrow[i] = DBNull.Value;
					break;
				case "System.Boolean":
					if (MakeBooleansTrue == false)
					{
						newrow[i] = false;
					}
					else
					{
						newrow[i] = true;
					}
					break;
			}
		}

		#region Read & Write String
		/// <summary>
		/// Returns "" for an empty table; DBNull reads as "" through ToString.
		/// </summary>
		protected string String_Read(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return "";
			}
			else
			{
				return dt.Rows[0][FieldName].ToString();
			}
		}

		/// <summary>
		/// A row with no Original version, such as a newly added one, throws inside the try; the
		/// original then counts as "", so any non-empty value reports a change. An empty table
		/// gives "" on both sides and returns false.
		/// </summary>
		protected bool String_Read_HasChanged(string FieldName)
		{
			string sOriginal = "";
			try
			{
				sOriginal = dt.Rows[0][FieldName, DataRowVersion.Original].ToString();
			}
			catch(Exception)
			{
			}

			if (sOriginal == this.String_Read(FieldName))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The length is checked before trimming, so "  abc" (length 5) with a limit of 3 throws
		/// even though the stored text would be "abc".
		/// </summary>
		protected void String_Write(string FieldName, string Value, int Limit)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}
			if (Value.Length > Limit)
			{
				throw new System.ApplicationException("ui101");
			}

			dt.Rows[0][FieldName] = Value.Trim();
			Set_IsDirty(true);
		}

		/// <summary>
		/// Same as the limited overload but with no length check; the value is trimmed before
		/// storing.
		/// </summary>
		protected void String_Write(string FieldName, string Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			dt.Rows[0][FieldName] = Value.Trim();
			Set_IsDirty(true);
		}

		protected void String_Write_Null(string FieldName)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			dt.Rows[0][FieldName] = DBNull.Value;
			Set_IsDirty(true);
		}
		#endregion


		#region Read & Write Int
		/// <summary>
		/// Returns "0" for an empty table, "" for DBNull or any conversion failure, and otherwise
		/// the integer text. Convert.ToInt32 rounds a stored 2.5 to "2" and a stored 2.6 to "3".
		/// </summary>
		protected string Int_Read_HandleNulls(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return "0";
			}
			else
			{
				if (dt.Rows[0][FieldName] == DBNull.Value)
				{
					return "";
				}

				int theInt = 0;
				try
				{
					theInt = Convert.ToInt32(dt.Rows[0][FieldName]);
					return theInt.ToString();
				}
				catch(Exception)
				{
					return "";
				}
			}
		}

		/// <summary>
		/// An empty string or any unconvertible text, such as "12.5" or "abc", stores DBNull
		/// without raising an error. "12" stores 12, and the row is marked dirty in every case.
		/// </summary>
		protected void Int_Write_HandleNulls(string FieldName, string Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			if (Value == "")
			{
				dt.Rows[0][FieldName] = DBNull.Value;
			}
			else
			{
				int theInt = 0;
				try
				{
					theInt = Convert.ToInt32(Value);
					dt.Rows[0][FieldName] = theInt;
				}
				catch(Exception)
				{
					dt.Rows[0][FieldName] = DBNull.Value;
				}
			}
			Set_IsDirty(true);
		}

		/// <summary>
		/// Returns 0 for an empty table. DBNull converts with an InvalidCastException, which writes
		/// 0 into the row without marking it dirty; other conversion errors propagate.
		/// </summary>
		protected int Int_Read(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}

			try
			{
				return Convert.ToInt32(dt.Rows[0][FieldName]);
			}
			catch (System.InvalidCastException)
			{
				dt.Rows[0][FieldName] = 0;
				return 0;
			}
		}

		/// <summary>
		/// A missing or null Original counts as 0, and Int_Read may write 0 into the row, so a
		/// DBNull that stays DBNull reports no change.
		/// </summary>
		protected bool Int_Read_HasChanged(string FieldName)
		{
			int iOriginal = 0;
			try
			{
				iOriginal = Convert.ToInt32(dt.Rows[0][FieldName, DataRowVersion.Original]);
			}
			catch(Exception)
			{
			}

			if (iOriginal == this.Int_Read(FieldName))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// IsValue_Numeric checks the double's own text. The double is stored as given, and the
		/// column's type handles the conversion.
		/// </summary>
		protected void Int_Write(string FieldName, double Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}
			if (!IsValue_Numeric(Value))
			{
				throw new System.ApplicationException("ui102");
			}

			dt.Rows[0][FieldName] = Value;
			Set_IsDirty(true);
		}

		protected void Int_Write_Null(string FieldName)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			dt.Rows[0][FieldName] = DBNull.Value;
			Set_IsDirty(true);
		}
		#endregion


		#region Read & Write Long
		/// <summary>
		/// Same pattern as Int_Read, converting with Convert.ToInt64.
		/// </summary>
		protected long Long_Read(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}

			try
			{
				return Convert.ToInt64(dt.Rows[0][FieldName]);
			}
			catch (System.InvalidCastException)
			{
				dt.Rows[0][FieldName] = 0;
				return 0;
			}
		}

		/// <summary>
		/// Same checks as Int_Write; the double is stored as given.
		/// </summary>
		protected void Long_Write(string FieldName, double Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}
			if (!IsValue_Numeric(Value))
			{
				throw new System.ApplicationException("ui102");
			}

			dt.Rows[0][FieldName] = Value;
			Set_IsDirty(true);
		}

		protected void Long_Write_Null(string FieldName)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			dt.Rows[0][FieldName] = DBNull.Value;
			Set_IsDirty(true);
		}
		#endregion


		#region Read & Write Boolean
		/// <summary>
		/// DBNull writes false into the row and returns false. Text that is not a boolean raises a
		/// FormatException, which is not caught here.
		/// </summary>
		protected bool Boolean_Read(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return false;
			}

			try
			{
				return Convert.ToBoolean(dt.Rows[0][FieldName]);
			}
			catch (System.InvalidCastException)
			{
				dt.Rows[0][FieldName] = false;
				return false;
			}
		}

		/// <summary>
		/// A missing Original counts as false, so a newly added row reports a change only when its
		/// value is true.
		/// </summary>
		protected bool Boolean_Read_HasChanged(string FieldName)
		{
			bool bOriginal = false;
			try
			{
				bOriginal = Convert.ToBoolean(dt.Rows[0][FieldName, DataRowVersion.Original]);
			}
			catch(Exception)
			{
			}

			if (bOriginal == this.Boolean_Read(FieldName))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		protected void Boolean_Write(string FieldName, bool Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			dt.Rows[0][FieldName] = Value;
			Set_IsDirty(true);
		}
		#endregion


		#region Read & Write Double
		protected double Double_Read(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}

			try
			{
				return Convert.ToDouble(dt.Rows[0][FieldName]);
			}
			catch (System.InvalidCastException)
			{
				dt.Rows[0][FieldName] = 0;
				return 0;
			}
		}

		protected void Double_Write(string FieldName, double Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}
			if (!IsValue_Numeric(Value))
			{
				throw new System.ApplicationException("ui102");
			}

			dt.Rows[0][FieldName] = Value;
			Set_IsDirty(true);
		}

		/// <summary>
		/// Returns "0" for an empty table and "" for DBNull; otherwise the value's text in the
		/// current culture.
		/// </summary>
		protected string Double_Read_HandleNulls(string FieldName)
		{
			if (dt.Rows.Count == 0)
			{
				return "0";
			}
			else
			{
				if (dt.Rows[0][FieldName] == DBNull.Value)
				{
					return "";
				}

				double dubVal = 0;
				try
				{
					dubVal = Convert.ToDouble(dt.Rows[0][FieldName]);

					return dubVal.ToString();
				}
				catch(InvalidCastException)
				{
					return "";
				}
			}
		}

		/// <summary>
		/// A missing Original counts as 0, compared against Double_Read's result.
		/// </summary>
		protected bool Double_Read_HasChanged(string FieldName)
		{
			double dOriginal = 0;
			try
			{
				dOriginal = Convert.ToDouble(dt.Rows[0][FieldName, DataRowVersion.Original]);
			}
			catch(Exception)
			{
			}

			if (dOriginal == this.Double_Read(FieldName))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Parsing follows the current culture, so "3.25" stores 3.25 under a culture that uses a
		/// period. Unparsable text stores DBNull, and "" clears the value.
		/// </summary>
		protected void Double_Write_HandleNulls(string FieldName, string Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			if (Value == "")
			{
				dt.Rows[0][FieldName] = DBNull.Value;
			}
			else
			{
				double theValue = 0;
				try
				{
					theValue = Convert.ToDouble(Value);
					dt.Rows[0][FieldName] = theValue;
				}
				catch(Exception)
				{
					dt.Rows[0][FieldName] = DBNull.Value;
				}
			}
			Set_IsDirty(true);
		}
		#endregion


		#region Read & Write Date
		/// <summary>
		/// Any failure returns "", including an empty table or a DBNull value, whose empty text
		/// fails to parse. The fixed midnight text compared here also returns "". Other values are
		/// reformatted with the current culture's short date pattern.
		/// </summary>
		protected string Date_Read(string FieldName)
		{
			try
			{
				string Value = dt.Rows[0][FieldName].ToString();
				string pattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString();
				if (Value == "1/1/1900 12:00:00 AM")
				{
					return "";
				}
				return DateTime.Parse(Value).ToString(pattern);
			}
			catch(FormatException)
			{
				return "";
			}
			catch(Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Text that does not parse, including "", stores DBNull, as do years before 1753 and text
		/// containing "/0001". Otherwise the original text is stored and the column converts it;
		/// the row is marked dirty in every case.
		/// </summary>
		protected void Date_Write(string FieldName, string Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}

			if (IsValue_Date(Value))
			{
				try
				{
					if (DateTime.Parse(Value).Year < 1753)
					{
						dt.Rows[0][FieldName] = DBNull.Value;
					}
					else if (Value.IndexOf("/0001") == -1)
					{
						dt.Rows[0][FieldName] = Value;
					}
					else
					{
						dt.Rows[0][FieldName] = DBNull.Value;
					}
				}
				catch(Exception)
				{
					dt.Rows[0][FieldName] = DBNull.Value;
				}
			}
			else
			{
				dt.Rows[0][FieldName] = DBNull.Value;
			}
			Set_IsDirty(true);
		}
		#endregion


		#region Read Time & Write Time
		/// <summary>
		/// Same as Date_Read but formats with the current culture's short time pattern.
		/// </summary>
		protected string Time_Read(string FieldName)
		{
			try
			{
				string Value = dt.Rows[0][FieldName].ToString();
				string pattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern.ToString();
				if (Value == "1/1/1900 12:00:00 AM")
				{
					return "";
				}
				return DateTime.Parse(Value).ToString(pattern);
			}
			catch(FormatException)
			{
				return "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Delegates to Date_Write, so the whole text is stored as a date-time value;
		/// DateTime.Parse gives a time-only text the current date.
		/// </summary>
		protected void Time_Write(string FieldName, string Value)
		{
			if (bIsLocked)
			{
				throw new System.ApplicationException("ui100");
			}
			if (!bAccess_Edit)
			{
				throw new System.ApplicationException("sec100");
			}
			this.Date_Write(FieldName, Value);
		}

		#endregion
		#endregion


		#region Value Format Checking Methods
		/// <summary>
		/// Catches SystemException, so a null argument (NullReferenceException) returns false as
		/// well as an unparsable one.
		/// </summary>
		public static bool IsValue_Date(object value)
		{
			try
			{
				DateTime.Parse(value.ToString());
				return true;
			}
			catch (System.SystemException)
			{
				return false;
			}
		}

		/// <summary>
		/// Parses with NumberStyles.Any in the current culture, so currency symbols and thousands
		/// separators are accepted; only FormatException is turned into false.
		/// </summary>
		public static bool IsValue_Numeric(object value)
		{
			try
			{
				double.Parse(value.ToString(), System.Globalization.NumberStyles.Any);

				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns "" for anything DateTime.Parse rejects; otherwise the current culture's short
		/// date text.
		/// </summary>
		public static string Format_ShortDate(string val)
		{
			try
			{
				DateTime date = DateTime.Parse(val.ToString());
				return date.ToShortDateString();
			}
			catch(Exception)
			{
				return "";
			}
		}
		#endregion


		#region Actual Navigation Methods
		/// <summary>
		/// Before_Move receives the direction as an int. Navigate_ToRecord receives the found id,
		/// or 0 when MoveFirst finds nothing, and MoveDirection throws if nobody listens to it.
		/// </summary>
		protected event GeneralDelegate_Int Before_Move;
		protected event GeneralDelegate_Int Navigate_ToRecord;	

		/// <summary>
		/// These types choose between quoted, escaped string comparisons and numeric values
		/// validated by Nav_NumericValue.
		/// </summary>
		private NavigationFieldType nav_FieldType1;
		private NavigationFieldType nav_FieldType2;
		private NavigationFieldType nav_FieldType3;

		private string nav_TableName = "";
		private string nav_FieldName1 = "";
		/// <summary>
		/// The current values the navigation queries compare against; subclasses keep them in step
		/// with the loaded record.
		/// </summary>
		protected string nav_CurrentFieldValue1 = "";

		private string nav_FieldName2 = "";
		protected string nav_CurrentFieldValue2 = "";

		private string nav_FieldName3 = "";
		protected string nav_CurrentFieldValue3 = "";
		/// <summary>
		/// Comparison operators for the third field, indexed First, Previous, Next, Last.
		/// </summary>
		private string[] nav_ThirdFieldSymbols = new string[4];

		/// <summary>
		/// nav_ExtraWhere is replaced whole by its setter, while nav_ExtraWhere2 accumulates ANDed
		/// filters until it is cleared.
		/// </summary>
		private string nav_ExtraWhere = "";
		private string nav_ExtraWhere2 = "";
		private string[] nav_OverrideOrderBy = new string[4];

		/// <summary>
		/// When non-empty, it is returned verbatim as the navigation query, and MoveDirection
		/// clears it after each move, so it applies to one move.
		/// </summary>
		private string nav_OverrideStatement = "";
		private string nav_innerTable = "";

		/// <summary>
		/// Sets only field 1; any second field set earlier stays in effect.
		/// </summary>
		protected void Set_ForNavigation(string TableName, string FieldName1, NavigationFieldType Field1_Type)
		{
			nav_TableName = TableName;
			nav_FieldName1 = FieldName1;
			nav_FieldType1 = Field1_Type;
		}
	
		public int Get_Navigation_LoadedID
		{
			get
			{
				return Loaded_ID;
			}
		}

		public string Get_Navigation_Field1_Value
		{
			get
			{
				return nav_CurrentFieldValue1;
			}
		}

		public string Get_Navigation_Field2_Value
		{
			get
			{
				return nav_CurrentFieldValue2;
			}
		}

		protected void Set_ForNavigation(string TableName, string FieldName1, NavigationFieldType Field1_Type, 
			string FieldName2, NavigationFieldType Field2_Type)
		{
			nav_TableName = TableName;
			nav_FieldName1 = FieldName1;
			nav_FieldType1 = Field1_Type;
			nav_FieldName2 = FieldName2;
			nav_FieldType2 = Field2_Type;
		}

		protected void Set_ForNavigation_ThirdVar(string FieldName3, NavigationFieldType Field3_Type, 
			string Symbol_First, string Symbol_Previous, string Symbol_Next, string Symbol_Last)
		{
			nav_FieldName3 = FieldName3;
			nav_FieldType3 = Field3_Type;
			nav_ThirdFieldSymbols[0] = Symbol_First;
			nav_ThirdFieldSymbols[1] = Symbol_Previous;
			nav_ThirdFieldSymbols[2] = Symbol_Next;
			nav_ThirdFieldSymbols[3] = Symbol_Last;
		}

		protected void Set_ForNavigation_InnerTableQuery(string InnerQuery)
		{
			nav_innerTable = InnerQuery;
		}

		/// <summary>Include an additional clause in the Where clause for any SQL Query Searching</summary>
		protected void Set_ForNavigation_ExtraWhere(string ExtraWhere)
		{
			// Wraps the clause in parentheses, so "active = 1" becomes "(active = 1)". Empty or
			// whitespace input gives "()", which is turned back into "" so no clause is added.
			nav_ExtraWhere = "(" + ExtraWhere.Trim() + ")";
			if (nav_ExtraWhere == "()")
			{
				nav_ExtraWhere = "";
			}
		}
	
		/// <summary>
		/// Empty input is ignored. "a=1" followed by "b=2" gives "((a=1) AND (b=2))".
		/// </summary>
		protected void Set_ForNavigation_AdditionalFilters(string WhereStatement)
		{
			if (WhereStatement != "")
			{
				if (nav_ExtraWhere2 == "")
				{
					nav_ExtraWhere2 = "(" + WhereStatement + ")";
				}
				else
				{
					nav_ExtraWhere2 = "(" + nav_ExtraWhere2 + " AND (" + WhereStatement + "))";
				}
			}
		}

		protected void Set_ForNavigation_AdditionalFilters_Clear()
		{
			nav_ExtraWhere2 = "";
		}

		public string Get_ForNavigation_AdditionalFilters
		{
			get
			{
				return nav_ExtraWhere2;
			}
		}

		/// <summary>
		/// Removes every occurrence of the exact text "ORDER BY " so the rest can follow the
		/// builder's own ORDER BY. With an inner table it is prefixed with "a.", which reaches only
		/// its first column.
		/// </summary>
		protected void Set_ForNavigation_OverrideOrderBy(string OrderBy_MoveFirst, string OrderBy_MovePrevious, string OrderBy_MoveNext, string OrderBy_MoveLast)
		{
			nav_OverrideOrderBy[0] = OrderBy_MoveFirst.Trim().Replace("ORDER BY ", "");
			nav_OverrideOrderBy[1] = OrderBy_MovePrevious.Trim().Replace("ORDER BY ", "");
			nav_OverrideOrderBy[2] = OrderBy_MoveNext.Trim().Replace("ORDER BY ", "");
			nav_OverrideOrderBy[3] = OrderBy_MoveLast.Trim().Replace("ORDER BY ", "");
		}

		/// <summary>
		/// Appends to each direction's list with ", ", or starts the list if it is empty.
		/// </summary>
		protected void Set_ForNavigation_OverrideOrderBy_Append(string OrderBy_MoveFirst, string OrderBy_MovePrevious, string OrderBy_MoveNext, string OrderBy_MoveLast)
		{
			if (nav_OverrideOrderBy[0] == "")
			{
				nav_OverrideOrderBy[0] = OrderBy_MoveFirst.Trim().Replace("ORDER BY ", "");
			}
			else
			{
				nav_OverrideOrderBy[0] += ", " + OrderBy_MoveFirst.Trim().Replace("ORDER BY ", "");
			}
			if (nav_OverrideOrderBy[1] == "")
			{
				nav_OverrideOrderBy[1] = OrderBy_MovePrevious.Trim().Replace("ORDER BY ", "");
			}
			else
			{
				nav_OverrideOrderBy[1] += ", " + OrderBy_MovePrevious.Trim().Replace("ORDER BY ", "");
			}
			if (nav_OverrideOrderBy[2] == "")
			{
				nav_OverrideOrderBy[2] = OrderBy_MoveNext.Trim().Replace("ORDER BY ", "");
			}
			else
			{
				nav_OverrideOrderBy[2] += ", " + OrderBy_MoveNext.Trim().Replace("ORDER BY ", "");
			}
			if (nav_OverrideOrderBy[3] == "")
			{
				nav_OverrideOrderBy[3] = OrderBy_MoveLast.Trim().Replace("ORDER BY ", "");
			}
			else
			{
				nav_OverrideOrderBy[3] += ", " + OrderBy_MoveLast.Trim().Replace("ORDER BY ", "");
			}
		}

		protected void Set_ForNavigation_OverrideStatement(string Statement)
		{
			nav_OverrideStatement = Statement;
		}

		/// <summary>
		/// Maps an int to the enum overload; unknown values fall back to MoveFirst.
		/// </summary>
		public string Get_ForNavigation_FinalSQLStatement(int MoveDirection)
		{
			switch(MoveDirection)
			{
				case (int)NavigationDirection.MoveFirst:
					return Get_ForNavigation_FinalSQLStatement(NavigationDirection.MoveFirst);
				case (int)NavigationDirection.MovePrevious:
					return Get_ForNavigation_FinalSQLStatement(NavigationDirection.MovePrevious);
				case (int)NavigationDirection.MoveNext:
					return Get_ForNavigation_FinalSQLStatement(NavigationDirection.MoveNext);
				case (int)NavigationDirection.MoveLast:
					return Get_ForNavigation_FinalSQLStatement(NavigationDirection.MoveLast);
			}
			return Get_ForNavigation_FinalSQLStatement(NavigationDirection.MoveFirst);
		}

		/// <summary>
		/// For table customers, string field1 name with the value O'Neil and no other settings,
		/// MoveNext builds "SELECT TOP 1 id FROM customers WHERE name &gt; 'O''Neil' ORDER BY name
		/// ASC". Previous and Next take their WHERE from the field1 comparison; First and Last do
		/// not compare field1.
		/// </summary>
		public string Get_ForNavigation_FinalSQLStatement(NavigationDirection n)
		{
			if (nav_OverrideStatement != "")
			{
				return nav_OverrideStatement;
			}

			string sQuery = "";
			string FieldName = "";

			if (nav_FieldType1 == NavigationFieldType.String)
			{
				FieldName = "'" + nav_CurrentFieldValue1.Replace("'", "''") + "'";
			}
			else
			{
				FieldName = Nav_NumericValue(nav_CurrentFieldValue1);
			}

			string AdditionalVar = "";
			string AdditionalVarTableName = "";
			if (nav_innerTable != "")
			{
				// With an inner table, the extra-field columns are qualified with the subquery
				// alias.
				AdditionalVarTableName = "a.";
			}

			if (nav_FieldName2 != "")
			{
				if (nav_FieldType2 == NavigationFieldType.String)
				{
					AdditionalVar = " AND " + AdditionalVarTableName + nav_FieldName2 + " = '" + nav_CurrentFieldValue2.Replace("'", "''") + "' ";
				}
				else
				{
					AdditionalVar = " AND " + AdditionalVarTableName + nav_FieldName2 + " = " + Nav_NumericValue(nav_CurrentFieldValue2) + " ";
				}

				// For First and Last the field2 clause opens the WHERE, so Replace swaps every
				// occurrence of the text AND in it for WHERE.
				if (n != NavigationDirection.MovePrevious && n != NavigationDirection.MoveNext)
				{
					AdditionalVar = AdditionalVar.Replace("AND", "WHERE");
				}
			}

			if (nav_FieldName3 != "")
			{
				// The direction's enum value (1..4) less one indexes the symbol array, in the First,
				// Previous, Next, Last order stored by Set_ForNavigation_ThirdVar.
				string ind = nav_ThirdFieldSymbols[(int)n - 1];
				if (nav_FieldType3 == NavigationFieldType.String)
				{
					AdditionalVar += " AND " + AdditionalVarTableName + nav_FieldName3 + " " + ind + " '" + nav_CurrentFieldValue3.Replace("'", "''") + "' ";
				}
				else
				{
					AdditionalVar += " AND " + AdditionalVarTableName + nav_FieldName3 + " " + ind + " " + Nav_NumericValue(nav_CurrentFieldValue3) + " ";
				}
			}

			if (nav_ExtraWhere != "")
			{
				// The extra clause opens a WHERE only for First or Last with nothing before it;
				// otherwise it is ANDed on.
				if (AdditionalVar == "" && n != NavigationDirection.MovePrevious && n != NavigationDirection.MoveNext)
				{
					AdditionalVar = " WHERE " + nav_ExtraWhere;
				}
				else
				{
					AdditionalVar += " AND " + nav_ExtraWhere;
				}
			}

			if (nav_ExtraWhere2 != "")
			{
				if (AdditionalVar == "" && n != NavigationDirection.MovePrevious && n != NavigationDirection.MoveNext)
				{
					AdditionalVar = " WHERE " + nav_ExtraWhere2;
				}
				else
				{
					AdditionalVar += " AND " + nav_ExtraWhere2;
				}
			}

			// String values are escaped but not quoted here, so the inner query text must supply
			// quotes around a string placeholder.
			string sInnerTable = nav_innerTable;
			if (sInnerTable.IndexOf("@field1") >= 0)
			{
				sInnerTable = sInnerTable.Replace("@field1", Nav_InnerValue(nav_CurrentFieldValue1, nav_FieldType1));
			}
			if (sInnerTable.IndexOf("@field2") >= 0)
			{
				sInnerTable = sInnerTable.Replace("@field2", Nav_InnerValue(nav_CurrentFieldValue2, nav_FieldType2));
			}



			switch((int)n)
			{
				case (int)NavigationDirection.MovePrevious:
					if (nav_innerTable != "" && nav_OverrideOrderBy[1] == "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a WHERE a." + nav_FieldName1 + " < " + FieldName + AdditionalVar + " ORDER BY a." + nav_FieldName1 + " DESC";
					}
					else if (nav_innerTable != "" && nav_OverrideOrderBy[1] != "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a WHERE a." + nav_FieldName1 + " < " + FieldName + AdditionalVar + " ORDER BY a." + nav_OverrideOrderBy[1];
					}
					else if (nav_OverrideOrderBy[1] == "")
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE " + nav_FieldName1 + " < " + FieldName + AdditionalVar + " ORDER BY " + nav_FieldName1 + " DESC";
					}
					else
					{						
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE " + nav_FieldName1 + " < " + FieldName + AdditionalVar + " ORDER BY " + nav_OverrideOrderBy[1];
					}
					break;
				case (int)NavigationDirection.MoveNext:
					if (nav_innerTable != "" && nav_OverrideOrderBy[2] == "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a WHERE a." + nav_FieldName1 + " > " + FieldName + AdditionalVar + " ORDER BY a." + nav_FieldName1 + " ASC";
					}
					else if (nav_innerTable != "" && nav_OverrideOrderBy[2] != "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a WHERE a." + nav_FieldName1 + " > " + FieldName + AdditionalVar + " ORDER BY a." + nav_OverrideOrderBy[2];
					}
					else if (nav_OverrideOrderBy[2] == "")
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE " + nav_FieldName1 + " > " + FieldName + AdditionalVar + " ORDER BY " + nav_FieldName1 + " ASC";
					}
					else
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE " + nav_FieldName1 + " > " + FieldName + AdditionalVar + " ORDER BY " + nav_OverrideOrderBy[2];
					}
					break;
				
				
				case (int)NavigationDirection.MoveLast:
					if (nav_innerTable != "" && nav_OverrideOrderBy[3] == "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a " + AdditionalVar + " ORDER BY a." + nav_FieldName1 + " DESC";
					}
					else if (nav_innerTable != "" && nav_OverrideOrderBy[3] != "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a " + AdditionalVar + " ORDER BY a." + nav_OverrideOrderBy[3];
					}
					else if (nav_OverrideOrderBy[3] == "")
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + AdditionalVar + " ORDER BY " + nav_FieldName1 + " DESC";
					}
					else
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + AdditionalVar + " ORDER BY " + nav_OverrideOrderBy[3];
					}
					break;
				default:
					if (nav_innerTable != "" && nav_OverrideOrderBy[0] == "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a " + AdditionalVar + " ORDER BY a." + nav_FieldName1 + " ASC";
					}
					else if (nav_innerTable != "" && nav_OverrideOrderBy[0] != "")
					{
						sQuery = "SELECT TOP 1 a.id FROM (" + sInnerTable + ") as a " + AdditionalVar + " ORDER BY a." + nav_OverrideOrderBy[0];
					}
					else if (nav_OverrideOrderBy[0] == "")						
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + AdditionalVar + " ORDER BY " + nav_FieldName1 + " ASC";
					}
					else
					{
						sQuery = "SELECT TOP 1 id FROM " + nav_TableName + AdditionalVar + " ORDER BY " + nav_OverrideOrderBy[0];
					}
					break;
			}

			// Collapses doubled spaces left by the concatenations.
			sQuery = sQuery.Replace("  ", " ");
			FieldName = "";
			FieldName = null;

			AdditionalVar = "";
			AdditionalVar = null;
			return sQuery;
		}

		/// <summary>
		/// Saves pending changes, raises Before_Move, then runs the built query. A positive result
		/// is passed to Navigate_ToRecord, and 0 is treated as no record. Previous and Next with
		/// nothing further fall back to First and Last, while Last with no result does nothing.
		/// </summary>
		public void MoveDirection(NavigationDirection n)
		{
			Actual_SaveInfo();
			
			if (Before_Move != null)
			{
				Before_Move((int)n);
			}
			if (Navigate_ToRecord == null)
			{
				throw new ApplicationException("The 'Navigate_ToRecord' event must be listened to in the class that inherits this class for this feature to work.");
			}

			// Needs a table and field1, or an override statement; otherwise it throws.
			if ((nav_TableName != "" && nav_FieldName1 != "") || nav_OverrideStatement != "")
			{
				string sQuery = Get_ForNavigation_FinalSQLStatement(n);
				int recordid = AccessSP.Manual_Query_Int(dbString, sQuery, null);

				if (recordid > 0)
				{
					if (Navigate_ToRecord != null)
					{
						Navigate_ToRecord(recordid);
					}
				}
				else if (recordid == 0 && n == NavigationDirection.MovePrevious && nav_onitem == 0)
				{
					// nav_onitem is 1 only while the fallback call runs, and the Previous and Next
					// fallbacks fire only when it is 0.
					nav_onitem = 1;
					MoveDirection(NavigationDirection.MoveFirst);
					nav_onitem = 0;
				}
				else if (recordid == 0 && n == NavigationDirection.MoveNext && nav_onitem == 0)
				{
					nav_onitem = 1;
					MoveDirection(NavigationDirection.MoveLast);
					nav_onitem = 0;
				}
				else if (recordid == 0 && n == NavigationDirection.MoveFirst)
				{					
					// MoveFirst finding nothing means the set is empty, and the subscriber
					// receives 0.
					if (this.Navigate_ToRecord != null)
					{
						this.Navigate_ToRecord(0);
					}
				}
					

				sQuery = "";
				sQuery = null;

				recordid = 0;
				nav_OverrideStatement = "";
			}
			else
			{
				throw new ApplicationException("Automatic navigation is not implemented for this type of record -- it must be done manually.");
			}
		}

		private int nav_onitem = 0;

		/// <summary>
		/// Returns the text unchanged if it is blank or parses as an invariant-culture float, so
		/// "12.5" passes. "1,000" throws because the Float style allows no thousands separator.
		/// </summary>
		private static string Nav_NumericValue(string Value)
		{
			double d;
			if (Value.Trim() == "" || double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
			{
				return Value;
			}
			throw new ApplicationException("Invalid numeric navigation value.");
		}

		/// <summary>
		/// Strings have their quotes doubled; numeric values go through Nav_NumericValue.
		/// </summary>
		private static string Nav_InnerValue(string Value, NavigationFieldType FieldType)
		{
			if (FieldType == NavigationFieldType.String)
			{
				return Value.Replace("'", "''");
			}
			return Nav_NumericValue(Value);
		}

		/// <summary>
		/// Unknown values fall to the default case and move to the first record.
		/// </summary>
		public void MoveDirection(int direction)
		{
			switch (direction)
			{
				default:
					MoveDirection(NavigationDirection.MoveFirst);
					break;
				case (int)NavigationDirection.MovePrevious:
					MoveDirection(NavigationDirection.MovePrevious);
					break;
				case (int)NavigationDirection.MoveNext:
					MoveDirection(NavigationDirection.MoveNext);
					break;
				case (int)NavigationDirection.MoveLast:
					MoveDirection(NavigationDirection.MoveLast);
					break;
			}
		}
		#endregion


		#region DropDown Load & Find Methods
		/// <summary>
		/// FindClosestMatches shows column 0 of each row and filters on DropDown_FieldName.
		/// </summary>
		public DataTable dtDropDown = null;

		/// <summary>
		/// Loads the first table returned for the stored procedure, using an empty command, then
		/// raises Refreshed_DropDownList.
		/// </summary>
		protected void LoadDropDownInfo(string StoredProcedureName)
		{
			SqlCommand cmdT = new SqlCommand();

			if (dtDropDown != null)
				dtDropDown = null;

			dtDropDown = AccessSP.DataSet_SP(dbString, StoredProcedureName, cmdT).Tables[0];

			cmdT.Dispose();
			cmdT = null;

			if (this.Refreshed_DropDownList != null)
			{
				this.Refreshed_DropDownList();
			}
		}

		/// <summary>
		/// A null command is replaced by an empty one. The command passed in is disposed here, so
		/// the caller must not reuse it.
		/// </summary>
		protected void LoadDropDownInfo(string StoredProcedureName, SqlCommand cmdT)
		{
			if (dtDropDown != null)
				dtDropDown = null;

			if (cmdT == null)
			{
				cmdT = new SqlCommand();
			}
			dtDropDown = AccessSP.DataSet_SP(dbString, StoredProcedureName, cmdT).Tables[0];

			cmdT.Dispose();
			cmdT = null;

			if (this.Refreshed_DropDownList != null)
			{
				this.Refreshed_DropDownList();
			}
		}

		/// <summary>
		/// Runs the query text through AccessSP.Manual_Query_DataSet and keeps its first table.
		/// </summary>
		protected void LoadDropDownInfo_SQL(string Query)
		{
			if (dtDropDown != null)
				dtDropDown = null;

			dtDropDown = AccessSP.Manual_Query_DataSet(dbString, Query, null).Tables[0];

			if (this.Refreshed_DropDownList != null)
			{
				this.Refreshed_DropDownList();
			}
		}

		public bool Cancel_Save_BecauseOfBadDropDownValue = false;
		public bool Cancel_Save_BecauseOfMissingDropDownValue = false;
		public bool Cancel_Save_BecauseOfMissingField = false;

		private void FireSetCursor_Wait(bool Wait)
		{
			if (this.SetCursor_Wait != null)
			{
				this.SetCursor_Wait(Wait);
			}
		}

		/// <summary>
		/// Meant for a ComboBox KeyPress handler. It edits the combo text itself and marks the key
		/// handled, then rebuilds the items from dtDropDown rows whose filter column starts with
		/// the typed text, up to MAX_NUMBER. It then sizes the drop-down and selects the
		/// completion.
		/// </summary>
		public void FindClosestMatches(System.Windows.Forms.ComboBox cmbCombo, System.Windows.Forms.KeyPressEventArgs e, int MAX_NUMBER)
		{
			if (DropDown_FieldName == "")
			{
				throw new System.ApplicationException("DropDown_FieldName not set.");
			}
			if (dtDropDown == null)
			{
				throw new System.ApplicationException("DataTable dtDropDown not loaded.");
			}
			// Escape is handled before anything else: it raises DropDown_UserPressedEscape and
			// returns without setting the wait cursor.
			if (e.KeyChar == (char)27)
			{
				e.Handled = true;
				
				if (this.DropDown_UserPressedEscape != null)
				{
					this.DropDown_UserPressedEscape();
				}

				return;
			}

			String cs = "";
			int tempStart = 0;

			try
			{
				FireSetCursor_Wait(true);

				//this takes out any entered noncharacters that you do not want (although, it may not be needed)
				if (e.KeyChar > 31 && e.KeyChar < 127)
				{

					//this takes care of the text highlight issue
					if (cmbCombo.SelectionLength > 0)
					{
						// With a selection, the key replaces the selection and everything after
						// it. For "Acme" with start 2 and length 2, typing x inserts at 2 to give
						// "Acxme", and the Remove keeps "Acx".
						tempStart = cmbCombo.SelectionStart;
						cmbCombo.SelectionLength = 0;
						cmbCombo.Text = cmbCombo.Text.Insert(cmbCombo.SelectionStart, e.KeyChar.ToString());
						cmbCombo.Text = cmbCombo.Text.Remove(tempStart + 1, (cmbCombo.Text.Length - tempStart - 1));
					}
					else
					{
						cmbCombo.Text = cmbCombo.Text.Insert(cmbCombo.SelectionStart, e.KeyChar.ToString());
					}
				}
				else
				{
					// Backspace with no selection removes the character before the caret and
					// everything after it; "Acme" with the caret at 2 becomes "A". With a
					// selection, only the selection is removed.
					if (e.KeyChar == (char)8)
					{
						if (cmbCombo.Text == "")
						{
							FireSetCursor_Wait(false);
							return;
						}
						if (cmbCombo.SelectionLength == 0)
						{
							cmbCombo.Text = cmbCombo.Text.Remove(cmbCombo.SelectionStart - 1, (cmbCombo.Text.Length - cmbCombo.SelectionStart + 1));
						}
						else
						{
							cmbCombo.Text = cmbCombo.Text.Remove(cmbCombo.SelectionStart, cmbCombo.SelectionLength);
						}
						// Once the text is empty, the list is closed and its height reset to
						// MAX_NUMBER.
						if (cmbCombo.Text == "")
						{
							cmbCombo.DroppedDown = false;
							cmbCombo.MaxDropDownItems = MAX_NUMBER;
						}
					}
					else
					{

						//process the enter/return key press
						if (e.KeyChar == (char)13)
						{
							// Enter closes the list and selects all text. Goto_FromDropDown is
							// raised only when some item starts with the text, which is
							// FindString's prefix match.
							e.Handled = true;
							cmbCombo.DroppedDown = false;
							//make sure that focus is on the combo
							cmbCombo.Focus();
							cmbCombo.SelectionStart = 0;
							cmbCombo.SelectionLength = cmbCombo.Text.Length;

							if (cmbCombo.Text != "" && cmbCombo.FindString(cmbCombo.Text) != -1 && Goto_FromDropDown != null)
							{
								Goto_FromDropDown(cmbCombo.Text);
							}
							FireSetCursor_Wait(false);
							return;
						}

						//process the escape key press
						if (e.KeyChar == (char)27)
						{
							cmbCombo.DroppedDown = false;
							e.Handled = true;
							FireSetCursor_Wait(false);
							return;
						}
					}
				}
				
				// Marked handled because the text was already edited above, so the ComboBox does
				// not apply the key again. Control keys other than Backspace, Enter and Escape
				// reach here with the text unchanged.
				e.Handled = true;

				//this is necessary because the cmbCombo.Text doesn't appear to get updated right away,
				//so we hold it in a temp variable until it is changed or used to find a match
				cs = cmbCombo.Text;

				cmbCombo.BeginUpdate();
				cmbCombo.Items.Clear();

				// Empty text lists the first MAX_NUMBER rows unfiltered. Otherwise a prefix filter
				// is used; typing "Ac" on field name gives "substring(name, 1, 2) = 'Ac'".
				if (cs == "")
				{
					int i = 0;
					for (i = 0; i < dtDropDown.Rows.Count && i < MAX_NUMBER; i++)
					{
						cmbCombo.Items.Add(dtDropDown.Rows[i][0].ToString());
					}
				}
				else
				{
					DataView dv = new DataView(dtDropDown);
					dv.RowFilter = "substring(" + DropDown_FieldName + ", 1, " + cs.Length + ") = '" + cs.Replace("'", "''") + "'";

					int i = 0;
					for (i = 0; i < dv.Count && i < MAX_NUMBER; i++)
					{
						cmbCombo.Items.Add(dv[i][0].ToString());
					}

                    dv.Dispose();
					dv = null;
				}

				cmbCombo.EndUpdate();
				
				//The following code snippet "refresh" the control.
				cmbCombo.Refresh();

				// A single match is selected and shown in a one-line list, with the completed tail
				// highlighted from the typed length. After Backspace, the caret is placed at the
				// typed length instead.
				if (cmbCombo.Items.Count == 1)
				{
					if (e.KeyChar == (char)8)
					{	
						cmbCombo.SelectionStart = cs.Length;
					}
					else
					{
						cmbCombo.SelectedIndex = 0;
						if(cmbCombo.MaxDropDownItems != 1 || cmbCombo.DroppedDown == false)
						{
							cmbCombo.DroppedDown = false;
							cmbCombo.MaxDropDownItems = 1;
							cmbCombo.DroppedDown = true;
						}

						cmbCombo.SelectionStart = cs.Length;
						cmbCombo.SelectionLength = 50;
					}
				}
				else if (cmbCombo.Items.Count == 0)
				{
					// No match closes the list and clears the selection, then restores the typed
					// text with the caret at its end.
					cmbCombo.DroppedDown = false;
					cmbCombo.SelectedIndex = -1;
					cmbCombo.Refresh();
					cmbCombo.Text = cs;
					cmbCombo.SelectionStart = cs.Length;
				}
				else
				{
					// The list shows at most 10 rows; when its height must change, it is closed
					// and reopened so the new size applies.
					if (e.KeyChar == (char)8)
					{
						if (cmbCombo.MaxDropDownItems != cmbCombo.Items.Count || (cmbCombo.Items.Count > 10 && cmbCombo.MaxDropDownItems != 10))
						{
							cmbCombo.DroppedDown = false;
							if (cmbCombo.Items.Count > 10)
								cmbCombo.MaxDropDownItems = 10;
							else
								cmbCombo.MaxDropDownItems = cmbCombo.Items.Count;
							cmbCombo.DroppedDown = true;
						}
						cmbCombo.Text = cs;
						cmbCombo.SelectionStart = cs.Length;
						cmbCombo.SelectionLength = 1;
					}
					else
					{
						// Selects an exact match if there is one, otherwise the first item, then
						// highlights the text after the typed part.
						int index = cmbCombo.FindStringExact(cs, -1);
						if (index >= 0)
						{
							cmbCombo.SelectedIndex = index;
						}
						else
						{
							cmbCombo.SelectedIndex = 0;
						}
						if (cmbCombo.MaxDropDownItems != cmbCombo.Items.Count || (cmbCombo.Items.Count > 10 && cmbCombo.MaxDropDownItems != 10))
						{
							cmbCombo.DroppedDown = false;
							//if there is more than 10 items within the combo, we set it only to 10 for visual aesthectics
							if (cmbCombo.Items.Count > 10)
								cmbCombo.MaxDropDownItems = 10;
							else
								cmbCombo.MaxDropDownItems = cmbCombo.Items.Count;
							cmbCombo.DroppedDown = true;
						}

						cmbCombo.SelectionStart = cs.Length;
						//highlight the extra text after which the user entered a key
						cmbCombo.SelectionLength = (cmbCombo.Text.Length - cmbCombo.SelectionStart);
					}
				}

				cs = "";
				cs = null;
			}
			catch(Exception)
			{
			}


			FireSetCursor_Wait(false);
		}
		#endregion


		#region Access Rights Methods
		/// <summary>
		/// Sets the add, edit and delete rights that the load, save, delete and write helpers
		/// check.
		/// </summary>
		protected void Security_Set_Vars(bool CanAdd, bool CanEdit, bool CanDelete)
		{
			bAccess_Add = CanAdd;
			bAccess_Edit = CanEdit;
			bAccess_Delete = CanDelete;
		}
	
		/// <summary>
		/// Expects exactly three values in Add, Edit, Delete order, and throws for any other
		/// length.
		/// </summary>
		protected void Security_Set_Vars(bool[] b)
		{
			if (b.Length != 3)
			{
				throw new System.ApplicationException("Invalid length");
			}

			bAccess_Add = b[0];
			bAccess_Edit = b[1];
			bAccess_Delete = b[2];
		}

		/// <summary>
		/// All three default to true, so every operation is allowed until a subclass sets them.
		/// </summary>
		private bool bAccess_Add = true;
		private bool bAccess_Edit = true;
		private bool bAccess_Delete = true;

		public bool Security_CanEdit
		{
			get
			{
				return bAccess_Edit;
			}
		}

		public bool Security_CanAdd
		{
			get
			{
				return bAccess_Add;
			}
		}

		/// <summary>
		/// Sets all three rights to the same value and raises After_Security_Override with it.
		/// </summary>
		public void Security_Override(bool AllowAccess)
		{
			bAccess_Add = AllowAccess;
			bAccess_Delete = AllowAccess;
			bAccess_Edit = AllowAccess;

			if (After_Security_Override != null)
			{
				After_Security_Override(AllowAccess);
			}
		}

		public bool Security_CanDelete
		{
			get
			{
				return bAccess_Delete;
			}
		}

		/// <summary>
		/// Selects the requested fields where FieldName_ForWhere equals the quoted, escaped value,
		/// then converts each column of the first row with Convert.ToBoolean. With no row, every
		/// entry is false. Three fields with row values true, true, false give {true, true, false},
		/// which suits Security_Set_Vars(bool[]).
		/// </summary>
		public static bool[] Security_Get_Info(string ConnectionString, string TableName, 
			string FieldName_ForWhere, string FieldValue_ForWhere, params string[] Fields)
		{
			bool[] CollectionInfo;
			string FieldC = "";
			for (int i=0; i < Fields.Length; i++)
			{
				// Field names are combined through Formatting.AddToLine with the separator ", ".
				FieldC = Formatting.Formatting.AddToLine(FieldC, Fields[i], ", ");
			}

			string SQL = "";
			if (FieldName_ForWhere.ToLower() == "id")
			{
				SQL = "SELECT " + FieldC + " FROM " + TableName + " WHERE " + FieldName_ForWhere 
					+ " = '" + FieldValue_ForWhere.Replace("'", "''") + "'";
			}
			else
			{
				SQL = "SELECT " + FieldC + " FROM " + TableName + " WHERE " + FieldName_ForWhere 
					+ " = '" + FieldValue_ForWhere.Replace("'", "''") + "'";
			}
			DataTable dt = AccessSP.Manual_Query_DataSet(ConnectionString, SQL, null).Tables[0];
			if (dt.Rows.Count > 0)
			{
				CollectionInfo = new bool[dt.Columns.Count];
				for (int i=0; i < dt.Columns.Count;i++)
				{
					CollectionInfo[i] = Convert.ToBoolean(dt.Rows[0][i]);
				}
			}
			else
			{
				CollectionInfo = new bool[Fields.Length];
				for (int i=0; i < Fields.Length;i++)
				{
					CollectionInfo[i] = false;
				}
			}

			dt.Dispose();
			dt = null;
			SQL = "";
			SQL = null;

			return CollectionInfo;
		}
		#endregion


		#region Object Creator & Disposer Methods
		/// <summary>
		/// Writes the local current time, the user id and 1 into last_modified, last_user and
		/// last_program. It skips deletes because a deleted row's values cannot be assigned. It
		/// checks neither the lock nor the edit right and does not mark the record dirty.
		/// </summary>
		protected void Set_LastModifiedInfo(int Last_UserID)
		{
			if (Type_Of_Save != TypeOfSave.Delete)
			{
				dt.Rows[0]["last_modified"] = DateTime.Now;
				dt.Rows[0]["last_user"] = Last_UserID;
				dt.Rows[0]["last_program"] = 1;
			}
		}

		/// <summary>
		/// Same as the int overload, for 64-bit user ids.
		/// </summary>
		protected void Set_LastModifiedInfo(Int64 Last_UserID)
		{
			if (Type_Of_Save != TypeOfSave.Delete)
			{
				dt.Rows[0]["last_modified"] = DateTime.Now;
				dt.Rows[0]["last_user"] = Last_UserID;
				dt.Rows[0]["last_program"] = 1;
			}
		}
		#endregion
	}
}
