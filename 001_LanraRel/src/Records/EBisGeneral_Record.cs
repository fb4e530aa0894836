using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Records
{
	/// <summary>
	/// Base for a record class whose data sits in ds.Tables[0], with the current record in Rows[0].
	/// State flags raise events to listeners, and navigation and drop-down loading go through the
	/// static connection string.
	/// </summary>
	public abstract class EBisGeneral_Record
	{
		//--------------------------------------------------------------------------------------------		
		#region Events
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event IsDirtyChanged IsDirty_Change;	
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event IsLockedChanged IsLocked_Change;
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event DidAddRecord DidAdd_Record;
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event DidSaveRecord DidSave_Record;
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event DidDeleteRecord DidDelete_Record;
		// Next line is used when another "Class" "subscribes" to "receive events" from this class
		public event DidInsertRecord DidInsert_Record;
		#endregion
		
		//--------------------------------------------------------------------------------------------

		#region Declarationss
		protected static string dbString;
		protected System.Data.DataSet ds;
		protected System.Data.SqlClient.SqlDataAdapter da;
		// Next line is used by the OnRowUpdated SUB procedure
		protected static System.Data.SqlClient.SqlConnection cn;
		private bool bIsDirty;
		private bool bIsLocked;
		private bool bDidSave;
		private bool bDidAdd;
		private bool bDidDelete;
		private bool bDidInsert;
		private bool bWillDelete;
		private long DeletedID;
		public bool TurnOffIntegrationLogging;
		protected bool FoundRecord;
		protected bool WillInsert;
		protected bool IsLoaded;
		//'Next line receives the new record's PKey value in OnRowUpdated
		protected static long NewPKeyVal;
		//'Next line is used by OnRowUpdated to get the new record's PKey Info
		protected static string TableNameForPKeyGet;
		protected long loadedValue = 0;
		private bool mFlgLoading;
		public System.Data.DataTable dtDropDown;
		protected long lngUserID = 0;
		// Next line is used to keep track of the glbLocNow variable
		protected static string glbLocNow = "";
		#endregion
		//--------------------------------------------------------------------------------------------
		
		//--------------------------------------------------------------------------------------------
		#region New
		public EBisGeneral_Record()
		{
			dtDropDown = new System.Data.DataTable ();
		}
		
		public void Set_GlbLocNow(string val)
		{
			// glbLocNow is static, so this value is shared by every record object.
			glbLocNow = val;	
		}
		
		//''Sets the UserID to the ID of the given user name
		public void Set_UserID(string UserName)
		{
			// dbString is static, so ConnString_Set must already have been called on some
			// instance.
			this.lngUserID = LanraRel.Config.Users.GetID(dbString, UserName);
		}
		#endregion
		//--------------------------------------------------------------------------------------------
	
		//--------------------------------------------------------------------------------------------
		#region PUBLIC
		#region IsDirty
		public bool IsDirty
		{
			get
			{
				return this.bIsDirty;
			}
			set
			{
				this.bIsDirty = value;
				try
				{
					// Calling an event with no subscribers throws NullReferenceException, which is
					// caught here so a flag can be set with nobody listening. A
					// NullReferenceException thrown inside a handler is swallowed the same way.
					IsDirty_Change(value);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		#endregion
		#region IsLocked
		public bool IsLocked
		{
			get
			{
				return this.bIsLocked;
			}
			set
			{
				this.bIsLocked = value;
				try
				{
					IsLocked_Change(value);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		#endregion
		#region DidSave
		public bool DidSave
		{
			get
			{
				return this.bDidSave;
			}
			set
			{
				this.bDidSave = value;
				try
				{
					DidSave_Record(value);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		#endregion
		#region DidAdd
		public bool DidAdd
		{
			get
			{
				return this.bDidAdd;
			}
			set
			{
				this.bDidAdd = value;
				try
				{
					DidAdd_Record(value);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		#endregion
		#region DidDelete
		public bool DidDelete
		{
			get
			{
				return this.bDidDelete;
			}
			set
			{
				this.bDidDelete = value;
				try
				{
					DidDelete_Record(value, this.DeletedID);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		public void DidDeleteRecord(long RecordDeletedID)
		{
			// The ID is stored before DidDelete is set, so DidDelete_Record handlers receive this
			// record's ID rather than the previous one.
			this.DeletedID = RecordDeletedID;
			this.DidDelete = true;
		}
		#endregion
		#region DidInsert
		public bool DidInsert
		{
			get
			{
				return this.bDidInsert;
			}
			set
			{
				this.bDidInsert = value;
				try
				{
					DidInsert_Record(value);
				}
				catch(NullReferenceException)
				{
					// Nothing to Do!
				}
			}
		}
		#endregion
		#region WillDelete
		public bool WillDelete
		{
			get
			{
				return this.bWillDelete;
			}
			set
			{
				this.bWillDelete = value;
			}
		}
		#endregion
		#region AreChanges
		public bool AreChanges
		{
			get
			{
				return this.IsDirty;
			}
		}
		#endregion
		#region IsRecordLocked
		public bool IsRecordLocked
		{
			get
			{
				return IsLocked;
			}
		}
		#endregion
		#region LockFields
		public void LockFields()
		{
			this.IsLocked = true; //' Lock Line Items.
		}
		#endregion
		#region UnlockFields
		public void UnlockFields()
		{
			this.IsLocked = false; //' Unlock Line Items.
		}
		#endregion
		#region DidFindRecord
		public bool DidFindRecord
		{
			get
			{
				return this.FoundRecord;
			} // Some Record is found by Load type procedure
		}
		#endregion
		#region IsNumeric
		protected bool IsNumeric(object value) 
		{
			return CalvaTia.Records.BaseRecord.IsValue_Numeric(value);
		} 
		#endregion
		#region IsDate
		protected bool IsDate(object value)
		{
			return CalvaTia.Records.BaseRecord.IsValue_Date(value);
		}
		#endregion
		#region JustLoadedRecord
		//' This Function sets mFlgLoading to true for a very short time.
		//' The need for this is for modifying the IsDirty property when loading existing records and when concatenating records to other forms.
		protected void JustLoadedRecord()
		{
			try
			{
				// Each flag reset below raises its own event, so listeners see IsDirty, DidAdd,
				// DidDelete, DidSave and DidInsert all go false. Any exception is swallowed, and
				// the remaining resets are then skipped.
				mFlgLoading = true;
				IsDirty = false;
				DidAdd = false;
				DidDelete = false;
				DidSave = false;
				DidInsert = false;
				WillInsert = false;
				mFlgLoading = false;
			}
			catch
			{
				
			}
		}
		#endregion
		#region GetActualDataSet
		public DataSet GetActualDataSet()
		{
			return ds;
		}
		#endregion
		#region GetActualDataTable
		public DataTable GetActualDataTable()
		{
			// Throws if ds is null or holds no tables.
			return ds.Tables[0];
		}
		#endregion
		#region MakeRecordBlank
		public void MakeRecordBlank()
		{
			// Clear removes rows but keeps the schema, and JustLoadedRecord then resets every
			// state flag so the blank record is not reported as changed.
			this.ds.Clear ();
			this.JustLoadedRecord ();
		}
		#endregion
		#region OnRowUpdated
		//'the following sub is called when a record is inserted,
		//'and the command of SELECT @@IDENTITY is handled when the RowUpdated event is trigger
		protected static void OnRowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			SqlCommand cmd = new SqlCommand ();
			try
			{
				//'the "cn" variable is declared as shared above
				cmd.CommandText = "SELECT @@IDENTITY FROM " + TableNameForPKeyGet;
				cmd.CommandType = CommandType.Text; 
				cmd.Connection = cn;
				// TableNameForPKeyGet and cn are static and shared by every record object, so both
				// must be set, and cn opened, before the adapter inserts. NewPKeyVal is also
				// static, so it holds the last insert made by any instance.
				NewPKeyVal = Convert.ToInt64 (cmd.ExecuteScalar ());
			}
			catch (Exception ex)
			{
				throw new ApplicationException ("Error retrieving identity in OnRowUpdated" + ex.Message);
			}
			finally
			{
				cmd.Dispose ();
				cmd = null;
			}
		}
		#endregion
		#region ConnectionString
		//'Using this Attribute, provides more flexibility with connection strings
		public string ConnString
		{
			get
			{
				return dbString;
			}
			//''Warning - There is no "Set" function for this property
		}
		#endregion
		#region ConnString_Set
		//' 2.26 - Providing public access to set ConnectionString.
		public void ConnString_Set(string val)
		{
			dbString = val;
		}
		#endregion
		#region Set_WillInsert
		//'Not tied to events - just a signal for notification processing
 		public void Set_WillInsert(bool val) 
		{
			// No event is raised. WillInsert is also reset by JustLoadedRecord.
			this.WillInsert = val;
		}
		#endregion
		#endregion
		//--------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------
		#region PROTECTED
		#region ForceSave_ReloadInfo
		protected event GeneralDelegate ReloadInfo_ForForceSave;
		#endregion
		#region ForceSave_SaveInfo
		protected event GeneralDelegate SaveInfo_ForForceSave;
		#endregion
		#region ForceSave
		//'2.20 - This procedure copies the record's row into a new row,
		//'Calls the ReloadInfo_ForForceSave event : Inside it goes the code to do whatever
		//'                 is needed with the front-end objects.
		//'Then the data copies back out of the new row into ds.Tables[0].Rows[0], so the data object
		//'doesn't lose any information. Then Sets IsDirty = true, which forces the form to enable the SAVE button,
		//'and allows the SAVE event in the form, when clicked, saves the form.
		//'Then the SaveInfo_ForForceSave event is called for any field normalization that might be needed
		protected void ForceSave()
		{
			DataRow t;
			try
			{
				// The row comes from a copy of the table's schema, so the reload's Clear does not
				// wipe the values held while ReloadInfo_ForForceSave runs.
				t = ds.Tables[0].Clone().NewRow();
				// copy values from record source table to temp table
				CalvaTia.Data.CopyDataTable_Row.CopyData(this.ds.Tables[0].Rows[0], t, "id", "", "");
				try
				{
					// This event is called if a force save needs to take place
					ReloadInfo_ForForceSave();
				}
				// It's OK, I purposely have nothing to do, if no code has been placed in the event procedure, the following "catch" is called
				catch(Exception)
				{
					//Nothing to do
				}
				
				// Copy back for the data update
				CalvaTia.Data.CopyDataTable_Row.CopyData(t, ds.Tables[0].Rows[0], "id", "", "");
				try
				{
					// IsDirty is set before SaveInfo_ForForceSave, so the flag and its event are
					// raised even when that event has no subscriber or fails.
					IsDirty = true; //this generates an isDirty event
					SaveInfo_ForForceSave();
				}
				catch(Exception)
				{
					//Nothing to do
				}
			}
			catch(Exception)
			{
				// Reached for instance when ds is null or Tables[0] has no rows, because Rows[0]
				// then throws.
				throw new ApplicationException("db668"); // Error happened with ForceSave
			}
			finally
			{
				t = null;
			}
		}
		#endregion
		#region Navigate_ToRecord
		protected event NavigateToRecord Navigate_ToRecord;
		#endregion
		//' 2.21, this procedure intializes the variables which eliminates the need to place identical code in tons of
		//' programs
		protected void Set_ForNavigation(String TableName, String FieldName)
		{
			this.nav_TableName = TableName;
			this.nav_FieldName = FieldName;
		}
		private String nav_TableName = "";
		private String nav_FieldName = "";
		#endregion
		//--------------------------------------------------------------------------------------------
		
		//--------------------------------------------------------------------------------------------
		#region PUBLIC INSTANCE
		#region MoveDirection
		//' 2.21 - Finds the record to move to for the navigation buttons.
		public void MoveDirection(NavigationDirection n, String CurrentFieldValue)
		{
			// Make Sure that nav_TableName and nav_FieldName are not blank
			if((nav_TableName != "") && (nav_FieldName != ""))
			{
				// Declaring Variables
				String ExecString = "";
				// Single quotes are doubled and the value is wrapped as a string literal. For
				// example, it's becomes 'it''s'. The comparison is therefore made against a quoted
				// string whatever the field's type.
				String FieldValue = "'" + CurrentFieldValue.Replace("'", "''") + "'";
				long RetValue;
				
				// Generating the SQL Statement
				switch(n)
				{
					case NavigationDirection.MovePrevious:
						ExecString = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE "
							+ nav_FieldName + " < " + FieldValue
							+ " ORDER BY " + nav_FieldName + " DESC"; break;
						
					case NavigationDirection.MoveNext:
						ExecString = "SELECT TOP 1 id FROM " + nav_TableName + " WHERE "
							+ nav_FieldName + " > " + FieldValue
							+ " ORDER BY " + nav_FieldName + " ASC"; break ;
						
					case NavigationDirection.MoveLast:
						ExecString = "SELECT TOP 1 id FROM " + nav_TableName
							+ " ORDER BY " + nav_FieldName + " DESC"; break ;

					// Covers First and any other NavigationDirection value. The lowest-sorted
					// record is taken, and CurrentFieldValue is not used.
					default:
						ExecString = "SELECT TOP 1 id FROM " + nav_TableName
							+ " ORDER BY " + nav_FieldName + " ASC"; break ;
				}

				// Communicating to the database.
				RetValue = CalvaTia.Data.AccessSP.Manual_Query_Int64(dbString, ExecString, null);

				// If a record is found, anything hooked up is told to navigate to it.
				if(RetValue > 0)
				{
					FireNavigate_ToRecord(Convert.ToInt64(RetValue));
				}
				
				ExecString = ""; ExecString = null;
				FieldValue = ""; FieldValue = null;
				RetValue = 0;
			}
		}
		#endregion
		#region FireNavigate_ToRecord
		/// <summary>
		/// Handler exceptions and the case of no subscriber are both swallowed, so navigation never
		/// throws out of MoveDirection.
		/// </summary>
		private void FireNavigate_ToRecord(long id)
		{
			//''A signal to let anything hooked up see that we are moving 
			//''the focus around via a NEXT / PREV / FIRST / LAST button, or some other navigtion event
			try
			{
				Navigate_ToRecord(id);
			}
			catch(Exception)
			{
				// Nothing to do!
			}
		}
		#endregion
		#region LoadDropDownInfo
		//' 2.21 
		//' - This code is used to auto-fill a DataTable
		protected void LoadDropDownInfo(String StoredProcedureName, Int32 TableNumber)
		{
			SqlCommand cmd = new SqlCommand ();
			if(!(dtDropDown == null))
			{
				dtDropDown = null;
			}
			// TableNumber must index a table in the procedure's result set. The previous
			// dtDropDown is replaced, not disposed.
			dtDropDown = CalvaTia.Data.AccessSP.DataSet_SP(dbString, StoredProcedureName, cmd).Tables[TableNumber];
			cmd.Dispose ();
			cmd = null;
		}
		#endregion
		#region Dispose_Everything
		protected void Dispose_Everything()
		{
			try
			{
				// If ds or da is null, the exception is swallowed and every later step, including
				// the dtDropDown disposal, is skipped.
				ds.Dispose();
				ds = null;
				da.Dispose();
				da = null;
				this.nav_TableName = "";
				this.nav_TableName = null;
				this.nav_FieldName = "";
				this.nav_FieldName = null;
				this.dtDropDown.Dispose();
				this.dtDropDown = null;
			}
			catch(Exception)
			{
				
			}
		}
		#endregion
		#endregion
		//--------------------------------------------------------------------------------------------
	}
} //'   End namespace LanraRel.Records
