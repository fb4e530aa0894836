/*
 * Holds one repair-order information row for a work order in memory and writes it back to SQL
 * Server. Load runs the WO_RO_Info_Select stored procedure into ds. When that returns no row,
 * LoadInfo builds a default row and inserts it at once through SaveInfo. Each field property reads
 * row 0 of the first table. Each setter checks the work-order lock, the record lock and edit
 * permission before writing the value and setting IsDirty. SaveInfo turns the DataSet changes into
 * SQL with a SqlCommandBuilder, logs the action through Security_Base and raises the matching
 * Inserted, Deleted or Updated event, so callers must Load before setting any field, because
 * setters index row 0 without a guard.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LanraRel.Security;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{

	#region WO_RO_Info Records
	/// <summary>
	/// Derives from EBisGeneral_Record, which supplies ds, da, dbString and the IsLoaded, IsDirty,
	/// WillInsert and WillDelete flags. LoadInfo, SaveInfo and Delete coordinate with each other
	/// through those shared members, so the order in which they set and clear the flags matters.
	/// </summary>
	public class RO_Info : EBisGeneral_Record
	{
		/// <summary>
		/// Table name handed to TableNameForPKeyGet just before an insert. It is set once in the
		/// constructor and cleared again by DisposeEverything.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Permission checks for the RepairOrder_General section and the transaction log writer.
		/// Every setter, Delete, the four Can properties and the logging in LoadInfo and SaveInfo
		/// go through it, so none of them can run after DisposeEverything has set it to null.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;

		/// <summary>
		/// Cached answer of the work-order lock lookup. Only UpdateIfItemLocked writes it, and
		/// LoadInfo calls that at its end, so the flag reflects the state at the last load or
		/// explicit refresh, not the live state of the work order.
		/// </summary>
		private bool bWO_IsLocked;

		/// <summary>
		/// Called by SaveInfo after a successful insert, with the new key. A subscriber is
		/// optional, because each call sits inside a NullReferenceException catch.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		/// <summary>
		/// Called by SaveInfo after a save that was neither an insert nor a delete, with the id
		/// read from row 0.
		/// </summary>
		public event UpdatedRecord Updated_Record;
		/// <summary>
		/// Called by SaveInfo after a delete, with the id that Delete captured before it marked the
		/// row.
		/// </summary>
		public event DeletedRecord Deleted_Record;
		public event LoadedRecord Loaded_Record;

		#region Constructor, Destructor and Disposer
		/// <summary>
		/// Sets up an empty DataSet and the permission object; no database read happens until Load.
		/// dbString is also read elsewhere as EBisGeneral_Record.dbString, which makes it a static
		/// member, so each new instance replaces the connection string that every reader of it
		/// sees.
		/// </summary>
		public RO_Info(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			dbString = ConnectionString;

			objSec = new Security_Base(ConnectionString,UserName,EBis_Sections.RepairOrder_General);
			tblName = "WO_RO_Info";
				
			// Hooks the force-save delegates. When they fire, this record reloads itself through
			// Load(PrimaryKey) and then saves through SaveInfo.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}



		/// <summary>
		/// Releases the security object and then the base-class resources. After this call,
		/// CanEdit, CanDelete, any setter and the logging in Load or SaveInfo dereference a null
		/// objSec and throw NullReferenceException, so the instance cannot be used again.
		/// </summary>
		public void DisposeEverything ()
		{
			tblName = "";
			tblName = null;

			// The null check lets DisposeEverything run a second time without failing on objSec.
			if (objSec!=null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}
			Dispose_Everything();

		}

		/// <summary>
		/// Handler for ReloadInfo_ForForceSave. It passes the current row's PrimaryKey, which is 0
		/// when no row is loaded, to Load. Load first saves any dirty data and clears ds.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			Load(PrimaryKey);
		}

		/// <summary>
		/// Handler for SaveInfo_ForForceSave. It writes nothing unless IsDirty is set, because
		/// SaveInfo checks that flag first.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		#endregion

		#region General Functions
		public void Load(long WO_Overview_ID)
		{
			LoadInfo(WO_Overview_ID, false);
		}

		/// <summary>
		/// Loads or creates the row in a fixed order. It saves and clears anything already loaded,
		/// fills from the stored procedure, inserts defaults when the result is empty, logs a view
		/// or add, remembers the key for CancelUpdate, and then refreshes the lock flag. The
		/// logging step reads row 0's id, which exists only after the fill or the insert.
		/// </summary>
		private void LoadInfo(long WO_Overview_ID, bool CreateRecord)
		{			
			// Saving before ds.Clear keeps unsaved edits from an earlier Load from being thrown
			// away. With IsDirty false, SaveInfo returns without touching the database, so this
			// costs nothing for a clean record.
			if (IsLoaded) 
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();
	
			// Call the database and put info in the info table set
			//===================================================
			if (da == null)
				da = new SqlDataAdapter("",dbString);
			else
				da.SelectCommand.Parameters.Clear();
	
			// The adapter is created on the first load and reused afterwards. On reuse its
			// parameters are cleared just above, so only one @wo_id is sent. The command type and
			// procedure name are set again on every call.
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "WO_RO_Info_Select";
	
			da.SelectCommand.Parameters.Add("@wo_id",WO_Overview_ID);
	
			// Fill puts the result into the first table of ds. All property accessors read
			// ds.Tables[0].Rows[0], so only the first returned row is ever used.
			da.Fill(ds);

			// IsLoaded is set before the default-row branch, so the next Load call saves and
			// clears whatever this call leaves in ds.
			IsLoaded = true;

			// Set the default values because this record doesn't exist
			//=========================================================
			if (ds.Tables[0].Rows.Count==0) 
			{

				// Builds a fresh row with the table's schema. SetField is applied to each column
				// from index 1 up to the last, so column 0 is never passed to it. For a six-column
				// table it is called for columns 1 through 5.
				SetFieldtoBlank objfield = new SetFieldtoBlank();
				DataRow r = ds.Tables[0].NewRow();
				
				int i = 0;
				int maxi = ds.Tables[0].Columns.Count;
				for (i = 1; i<maxi; i++)
				{
					objfield.SetField(ds,r,i);
				}
				// Ties the new row to the work order given to Load. Its repair-order type comes
				// from the configured default for that work order's location, which is found
				// through Overview.GetLocationID.
				r["fid"] = WO_Overview_ID;
				r["ro_type"] = LanraRel.Config.Options.GetDefault_TypeOfRepairOrder(dbString, Overview.GetLocationID(dbString,WO_Overview_ID));
				// Stores today's date as text in the current culture's short date format.
				// Date_Received later reads this same column through LoadSaveDate.
				r["date_start"] = DateTime.Now.ToShortDateString();
				ds.Tables[0].Rows.Add(r);
				
				// Marking the row dirty and pending insert makes SaveInfo write it right away, so
				// a Load that finds nothing still leaves a saved row behind. By the time SaveInfo
				// returns, it has copied NewPKeyVal into the id column.
				IsDirty = true;
				WillInsert = true;
				SaveInfo();

				FoundRecord = true;
				DidAdd = true;
			}
			else 
			{
				FoundRecord = true;
			}

			// Cleared after both branches. The fill marks nothing dirty, and the default row has
			// already been saved above.
			IsDirty = false;

			// Logs an Add for the row just created or a View for an existing row, using row 0's
			// id. TurnOffIntegrationLogging suppresses both. For a newly inserted row, SaveInfo
			// has already logged a Modify for the same id before this Add.
			if (FoundRecord == true && TurnOffIntegrationLogging == false)
			{
				if (DidAdd == true)
					this.objSec.LogDatabaseTransaction ("wo_ro_info",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)ActionTaken.Add, "");
				else
					this.objSec.LogDatabaseTransaction ("wo_ro_info",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)ActionTaken.View, "");	
			}
			// loadedValue is the key that CancelUpdate later passes back to Load.
			loadedValue = PrimaryKey;

			// Runs last because it reads ForeignID_WO_Overview_ID from the row that now exists.
			UpdateIfItemLocked();
		}

		/// <summary>
		/// Writes pending changes only when IsDirty is set. The SqlCommandBuilder derives INSERT,
		/// UPDATE and DELETE statements from da's select command. Once changes are found, exactly
		/// one of Inserted_Record, Deleted_Record or Updated_Record is called, with WillInsert
		/// checked before WillDelete. IsDirty is false whenever the method returns normally.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty)
			{
				bool WillSave = false;
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
	
				// For an insert, TableNameForPKeyGet and the RowUpdated handler are set up before
				// the update, so OnRowUpdated is attached while the new row is sent. cn keeps the
				// update command's connection so it can be closed once the insert has finished.
				if (WillInsert) 
				{
					TableNameForPKeyGet = tblName;
					da.RowUpdated +=new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}
						
				// GetChanges returns null when no row is added, modified or deleted. In that case
				// WillSave stays false, no event is raised and no log entry is written, but
				// IsDirty is still cleared at the end.
				DataSet changes = ds.GetChanges();
				if (changes!=null)
				{
					WillSave = true;
					try 
					{
						// Only the changed rows go to the database. The AcceptChanges call that
						// follows works on ds, not on the copy. It moves every row to Unchanged
						// and drops a deleted row, so a later GetChanges finds nothing until the
						// next edit.
						da.Update(changes);
						DidSave = true;
						
						if (WillInsert)
						{
							// Writes the key for the new row into row 0 before AcceptChanges, so
							// PrimaryKey and the log entry below both see the database id.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						ds.AcceptChanges();
						// A Modify entry is logged after every successful write except a delete,
						// including the insert made by LoadInfo. After a delete, AcceptChanges has
						// removed the row and Rows.Count is 0, so row 0 could not be read here
						// anyway.
						if (WillDelete == false && ds.Tables[0].Rows.Count>0)
						{
							if (TurnOffIntegrationLogging == false)
							{
								objSec.LogDatabaseTransaction ("wo_ro_info",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)ActionTaken.Modify, "");
							}
						}
					}
					catch (DBConcurrencyException err)
					{
						// IsDirty is cleared first. A SaveInfo reached again through ForceSave or
						// the SaveInfo_ForForceSave handler therefore writes nothing unless
						// something marks the record dirty again.
						IsDirty = false;
						// The failure is matched on message text rather than on exception type. An
						// UPDATE that affected zero rows is handed to ForceSave instead of being
						// thrown.
						if (err.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
                            // Other concurrency failures are thrown as ApplicationException. A
                            // failing DELETE becomes the code db669, and anything else carries the
                            // original message and stack trace in its text.
                            if (err.Message.IndexOf("DeleteCommand") >= 0) 
                            {
                                throw new ApplicationException("db669");
                            }
                            else 
                            {
                                throw new ApplicationException("Error Saving Record\r\n" + err.Message + "\r\n" + err.StackTrace);
                            }
						}
					}
				}
	
                // WillSave was set before the try block, so this block also runs when ForceSave
                // returned without throwing, and the events are raised in that case too.
                if (WillSave)
                {
					if (WillInsert)
					{
						// Detaches the insert handler and closes the connection captured before
						// the update. It then flips the insert flags so the next save is treated
						// as an update.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;
						try 
						{
							// Calling an event that has no subscribers throws
							// NullReferenceException, which the empty catch absorbs. The delete
							// and update events below are guarded the same way.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{}
					}
					else if (WillDelete)
					{
						// Clears the delete flag before the event is raised. NewPKeyVal still
						// holds the id that Delete captured before it marked the row.
						WillDelete = false;
						try 
						{
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{}
					}
					else
					{
						try 
						{
							// Reads the id from row 0, which still exists on this path because
							// neither an insert nor a delete was pending.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{}
					}
				}
			
				// The builder and the change snapshot are released once the update and events are
				// done. The snapshot is not needed after AcceptChanges.
				cb.Dispose();
				cb = null;
				if (changes != null)
				{
					changes.Dispose();
					changes = null;
				}
				IsDirty = false;
			}
		}
		/// <summary>
		/// Removes the loaded row from the database immediately, and throws sec101 when the user
		/// lacks delete permission. The id is read before Rows[0].Delete, because reading a column
		/// of a deleted DataRow throws DeletedRowInaccessibleException. The Delete entry is logged
		/// before the save, so it is written even if SaveInfo then throws. A row must be loaded, or
		/// Rows[0] throws.
		/// </summary>
		public void Delete()
		{
			if (!this.objSec.CanDelete)
			{
				throw new ApplicationException("sec101");
			}
			else
			{
				NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				long DeletedPKeyVal = NewPKeyVal;
				// Resetting the insert flags sends SaveInfo down the delete path. If WillInsert
				// stayed true, SaveInfo would check it first and call the Inserted event instead.
				DidInsert = false;
				WillInsert = false;
				WillDelete = true;
				
				// For a row that came from the database, this marks it Deleted so the adapter
				// issues a DELETE. A row that was added and never saved is simply removed from the
				// table instead.
				ds.Tables[0].Rows[0].Delete();

				if (TurnOffIntegrationLogging == false)
				{
					this.objSec.LogDatabaseTransaction ("wo_ro_info",DeletedPKeyVal.ToString(),"","","","","",(int)ActionTaken.Delete, "");
				}

				// IsDirty has to be set by hand, because DataRow.Delete does not touch it and
				// SaveInfo does nothing without it.
				IsDirty = true;			
				SaveInfo();
				IsDirty = false;
				// DidDeleteRecord receives the id captured before the row was marked, since row 0
				// is gone by now.
				this.DidDeleteRecord(DeletedPKeyVal);
			}
		}
		/// <summary>
		/// Discards unsaved edits. Clearing IsDirty first turns LoadInfo's save-before-clear step
		/// into a no-op. The row is then read again with loadedValue, the PrimaryKey recorded at
		/// the end of the last LoadInfo.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			this.Load(this.loadedValue);
		}

		/// <summary>
		/// The four permission properties forward objSec's answers unchanged. Reading any of them
		/// after DisposeEverything throws, because objSec is null by then.
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return objSec.CanEdit;
			}
		}
		public bool CanView
		{
			get
			{
				return objSec.CanView;
			}
		}
		public bool CanCreate
		{
			get
			{
				return objSec.CanCreate;
			}
		}
		public bool CanDelete
		{
			get
			{
				return objSec.CanDelete;
			}
		}

		/// <summary>
		/// Asks Overview whether the parent work order, found by this row's fid, should be locked,
		/// and caches the answer in bWO_IsLocked. With no row loaded, fid reads as 0 and that 0 is
		/// what gets passed.
		/// </summary>
		public void UpdateIfItemLocked()
		{
			if (LanraRel.Records.WO.Overview.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, ForeignID_WO_Overview_ID))
			{
				bWO_IsLocked = true;
			}
			else
			{
				// these items closed or canceled, so allow the user to edit existing records.
				bWO_IsLocked = false;
			}
		}

		/// <summary>
		/// Returns the cached flag without querying anything. Call UpdateIfItemLocked first to
		/// refresh it after the work order has changed.
		/// </summary>
		public bool Get_WOIsLocked
		{
			get { return bWO_IsLocked; }
		}
		#endregion

		#region General Information Fields
		/// <summary>
		/// The work-order id this row belongs to, stored in fid. The getter returns 0 when there is
		/// no table or no row. A null fid makes Convert.ToInt64 throw InvalidCastException, and the
		/// catch then writes 0 into the row, without setting IsDirty, and returns 0. Unlike the
		/// field setters below, this setter checks only IsLocked, edit permission and IsNumeric,
		/// not the work-order lock.
		/// </summary>
		public long ForeignID_WO_Overview_ID
		{
			get
			{
				try 
				{
					if (ds.Tables.Count==0)
						return 0;
					if (ds.Tables[0].Rows.Count==0)
						return 0;
					
					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch (InvalidCastException) 
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (false==this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}		
		}

		//WO_Overview contains the work order num so now its a lookup
		public string Get_RepairOrderNumber
		{
			get
			{
				return LanraRel.Records.WO.Overview.GetWorkOrderNumber(EBisGeneral_Record.dbString, ForeignID_WO_Overview_ID);
			}
		}

        /// <summary>
        /// Stored in ro_type. LoadInfo fills it with the location default for a new row, and
        /// GetValidCylindersOrPropNumbers compares it exactly against Cylinder and Propeller. Like
        /// the text setters after it, the setter checks in a fixed order: work-order lock (db700),
        /// record lock (ui100), edit permission (sec100) and length (ui101). The first check that
        /// fails decides the code thrown.
        /// </summary>
        public string RepairOrder_Type
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ro_type"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                // The length is checked before trimming and 50 itself is rejected, so at most 49
                // characters are accepted. A 48-character value padded with two spaces is
                // therefore refused, even though it would be stored as 48 characters. A null value
                // throws NullReferenceException here, after the lock and permission checks have
                // passed.
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                // Trim is applied only on the write, so surrounding spaces are never stored.
                // Setting IsDirty is what later lets SaveInfo send the change.
                ds.Tables[0].Rows[0]["ro_type"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column ac_nnumber, with the same checks and 49-character limit as RepairOrder_Type. The
        /// getter returns an empty string both for a missing row and for a null column, since
        /// DBNull.ToString() yields an empty string.
        /// </summary>
        public string AC_RegNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_nnumber"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ac_nnumber"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Kept as text in ac_year, so the year is not checked as a number. Anything under 50
        /// characters is accepted, such as 1978 or an empty string.
        /// </summary>
        public string AC_Year
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_year"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ac_year"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column ac_make. Setting it while the parent work order is locked throws db700 even for a
        /// user with edit rights, because the lock check comes first.
        /// </summary>
        public string AC_Make
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_make"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ac_make"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column ac_model, limited to 49 characters measured before trimming.
        /// </summary>
        public string AC_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ac_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column ac_serial. An empty string is a valid value and clears the stored serial.
        /// </summary>
        public string AC_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_serial"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ac_serial"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cmpnt_tsn. This setter and the other three Component setters reject only lengths
        /// above 50. Exactly 50 characters therefore pass, one more than the 49 allowed by the
        /// aircraft and engine fields.
        /// </summary>
        public string Component_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cmpnt_tsn"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                // For example, a 50-character value passes this check and a 51-character value
                // throws ui101.
                if (50 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cmpnt_tsn"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cmpnt_tso; up to 50 characters, measured before trimming.
        /// </summary>
        public string Component_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cmpnt_tso"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cmpnt_tso"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cmpnt_tbo. The value is stored as text, so no numeric range is enforced.
        /// </summary>
        public string Component_TBO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cmpnt_tbo"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cmpnt_tbo"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cmpnt_ndi, with the same 50-character bound as the other component values.
        /// </summary>
        public string Component_NDI
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cmpnt_ndi"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cmpnt_ndi"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column receive_by. It holds free text, and no lookup against a list of users is made
        /// here.
        /// </summary>
        public string Receive_By
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["receive_by"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["receive_by"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column inspect_by, limited to 49 characters like Receive_By.
        /// </summary>
        public string Inspected_By
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["inspect_by"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["inspect_by"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column tag has the tightest bound in this class. Lengths above 5 are rejected, so
        /// "A1234" is accepted and "A12345" throws ui101.
        /// </summary>
        public string Tag
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["tag"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (5 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["tag"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column final_approval, free text up to 49 characters.
        /// </summary>
        public string Final_Approval
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["final_approval"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["final_approval"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Dates go through LoadSaveDate.GetDate and SetDate rather than direct column access, and
        /// the setter has no length check of its own. IsDirty is set only after SetDate returns, so
        /// if SetDate throws the record stays clean.
        /// </summary>
        public string Final_Approve_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "final_approve_date");
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                LoadSaveDate.SetDate(ds, 0, "final_approve_date", value);
                IsDirty = true;
            }
        }   
        /// <summary>
        /// Column remove_from, free text up to 49 characters.
        /// </summary>
        public string Remove_From
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["remove_from"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["remove_from"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Reads and writes wo_num in this table. Get_RepairOrderNumber asks Overview instead, so
        /// the two values come from different places and this class does not keep them in step.
        /// </summary>
        public string WorkOrder_Number
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["wo_num"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["wo_num"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Backed by date_start, the column LoadInfo fills with today's date for a new row. It is
        /// read and written through LoadSaveDate like the other dates.
        /// </summary>
        public string Date_Received
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "date_start");
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                LoadSaveDate.SetDate(ds, 0, "date_start", value);
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column date_promise. LoadInfo gives it no value of its own, so a new row holds whatever
        /// SetField put into that column.
        /// </summary>
        public string Date_Promised
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "date_promise");
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                LoadSaveDate.SetDate(ds, 0, "date_promise", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column eng_hp, kept as text, so both "180" and "180 HP" are accepted.
        /// </summary>
        public string Eng_HorsePower 
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_hp"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_hp"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_tt, text limited to 49 characters.
        /// </summary>
        public string Eng_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tt"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_tt"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_tach. There is no numeric check, only the lock, permission and length checks.
        /// </summary>
        public string Eng_Tach
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tach"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_tach"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_tso takes at most 49 characters, unlike Component_TSO, which allows 50.
        /// </summary>
        public string Eng_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tso"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_tso"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_hobbs, with the same lock, permission and 49-character rules as the other
        /// engine fields.
        /// </summary>
        public string Eng_Hobbs
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_hobbs"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50<= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_hobbs"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_make. The value is trimmed on write, so " Lycoming " is stored as "Lycoming".
        /// </summary>
        public string Eng_Make
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_make"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_make"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_model, limited to 49 characters before trimming.
        /// </summary>
        public string Eng_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_model"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Reads and writes eng_serial_r, while Eng_Serial uses eng_serial_l. The property names do
        /// not carry the side, so callers must choose by the column each one maps to.
        /// </summary>
        public string Eng_Serial2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_serial_r"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_serial_r"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_serial_l. It is a separate value from Eng_Serial2 and from the logbook serial
        /// in lb_sn.
        /// </summary>
        public string Eng_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_serial_l"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_serial_l"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eng_revision, text up to 49 characters.
        /// </summary>
        public string Eng_Revision
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_revision"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eng_revision"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column cyl_part_num, text up to 49 characters.
        /// </summary>
        public string Cyl_PartNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_part_num"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_part_num"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cyl_make, with the same checks as the engine fields.
        /// </summary>
        public string Cyl_Make
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_make"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_make"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cyl_model, limited to 49 characters before trimming.
        /// </summary>
        public string Cyl_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Maps a one-based slot number to Cyl_Serial1 through Cyl_Serial6, so the numbers returned
        /// by GetValidCylindersOrPropNumbers can be passed straight back in. For example, num 3
        /// returns Cyl_Serial3. Any number outside 1 to 6, such as 0 or 7, gives an empty string
        /// rather than an error.
        /// </summary>
        public string Cyl_Serial_Get(int num)
        {
            switch (num)
            {
                case 1:
                    return Cyl_Serial1;
                case 2:
                    return Cyl_Serial2;
                case 3:
                    return Cyl_Serial3;
                case 4:
                    return Cyl_Serial4;
                case 5:
                    return Cyl_Serial5;
                case 6:
                    return Cyl_Serial6;
            }

            // we should never get here
            return "";
        }
        /// <summary>
        /// Columns cyl_serial1 to cyl_serial6 each hold one serial. GetValidCylindersOrPropNumbers
        /// treats an empty value as an unused slot.
        /// </summary>
        public string Cyl_Serial1
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial1"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial1"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Slot 2 of the cylinder serials. GetValidCylindersOrPropNumbers reports 2 when this
        /// column is non-empty and the type is Cylinder.
        /// </summary>
        public string Cyl_Serial2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial2"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial2"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Slot 3 of the cylinder serials, in column cyl_serial3.
        /// </summary>
        public string Cyl_Serial3
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial3"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial3"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Slot 4 of the cylinder serials, in column cyl_serial4.
        /// </summary>
        public string Cyl_Serial4
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial4"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial4"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Slot 5 of the cylinder serials, in column cyl_serial5.
        /// </summary>
        public string Cyl_Serial5
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial5"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial5"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Slot 6 of the cylinder serials, the last one Cyl_Serial_Get can reach.
        /// </summary>
        public string Cyl_Serial6
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_serial6"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_serial6"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column cyl_revision, text up to 49 characters.
        /// </summary>
        public string Cyl_Revision
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cyl_revision"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cyl_revision"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column prop_part_num, text up to 49 characters.
        /// </summary>
        public string Prop_PartNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_part_num"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["prop_part_num"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column prop_make, with the same lock, permission and length rules as the other text
        /// fields.
        /// </summary>
        public string Prop_Make
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_make"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["prop_make"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column hub_model. The name has a Prop prefix, but the column does not.
        /// </summary>
        public string Prop_Hub_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["hub_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["hub_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column hub_serial, limited to 49 characters before trimming.
        /// </summary>
        public string Prop_Hub_SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["hub_serial"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["hub_serial"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column prop_revision, text up to 49 characters.
        /// </summary>
        public string Prop_Revision
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_revision"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["prop_revision"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column blade_model. It is one model value shared by all six blade serial slots.
        /// </summary>
        public string Prop_Blade_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Maps a one-based slot number to Prop_Blade_Serial1 through Prop_Blade_Serial6, mirroring
        /// Cyl_Serial_Get. For example, num 6 returns Prop_Blade_Serial6. Numbers outside 1 to 6
        /// give an empty string.
        /// </summary>
        public string Prop_Blade_Serial_Get(int num)
        {
            switch (num)
            {
                case 1:
                    return Prop_Blade_Serial1;
                case 2:
                    return Prop_Blade_Serial2;
                case 3:
                    return Prop_Blade_Serial3;
                case 4:
                    return Prop_Blade_Serial4;
                case 5:
                    return Prop_Blade_Serial5;
                case 6:
                    return Prop_Blade_Serial6;
            }

            // we should never get here
            return "";
        }
        /// <summary>
        /// Columns blade_serial1 to blade_serial6 each hold one blade serial. A non-empty value
        /// makes GetValidCylindersOrPropNumbers list that slot for a Propeller order.
        /// </summary>
        public string Prop_Blade_Serial1
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial1"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial1"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Blade slot 2, in column blade_serial2.
        /// </summary>
        public string Prop_Blade_Serial2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial2"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial2"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Blade slot 3, in column blade_serial3.
        /// </summary>
        public string Prop_Blade_Serial3
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial3"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial3"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Blade slot 4, in column blade_serial4.
        /// </summary>
        public string Prop_Blade_Serial4
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial4"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial4"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Blade slot 5, in column blade_serial5.
        /// </summary>
        public string Prop_Blade_Serial5
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial5"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial5"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Blade slot 6, in column blade_serial6, the last one reachable through
        /// Prop_Blade_Serial_Get.
        /// </summary>
        public string Prop_Blade_Serial6
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["blade_serial6"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["blade_serial6"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column a_unit, the first of the accessory fields. Each of them is text limited to 49
        /// characters, except the lot number.
        /// </summary>
        public string Accessory_Unit
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_unit"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_unit"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column a_man, text up to 49 characters.
        /// </summary>
        public string Accessory_Manufacturer
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_man"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_man"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column a_model, text up to 49 characters.
        /// </summary>
        public string Accessory_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column a_part_num, with the same checks as the other accessory fields.
        /// </summary>
        public string Accessory_PartNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_part_num"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_part_num"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column a_revision, text up to 49 characters.
        /// </summary>
        public string Accessory_Revision
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_revision"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_revision"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column a_serial, separate from the cylinder and blade serial slots.
        /// </summary>
        public string Accessory_SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["a_serial"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["a_serial"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lot. Only lengths above 50 are rejected, so up to 50 characters pass, one more
        /// than the other accessory fields.
        /// </summary>
        public string Accessory_LotNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lot"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lot"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column status_work. The getter substitutes NEW for an empty or null value and writes NEW
        /// back into the row. Merely reading it can therefore change the DataRow without setting
        /// IsDirty, and that change goes out with the next save that a setter triggers.
        /// </summary>
        public string Status_Work
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                string WorkStatus = ds.Tables[0].Rows[0]["status_work"].ToString();
                if (WorkStatus == "")
                {
                    ds.Tables[0].Rows[0]["status_work"] = "NEW";
                    WorkStatus = "NEW";
                }
                return WorkStatus;
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["status_work"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Column track_num, text up to 49 characters.
        /// </summary>
        public string TrackingNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["track_num"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["track_num"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column faa_auth, with the same lock, permission and 49-character rules as the other text
        /// fields.
        /// </summary>
        public string FAA_Authorization
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["faa_auth"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["faa_auth"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column location is free text. It is separate from the location id that LoadInfo looks up
        /// through Overview for the default type.
        /// </summary>
        public string Location
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["location"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["location"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column warr_date is handled through LoadSaveDate. The setter has no length check.
        /// </summary>
        public string Warranty_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "warr_date");
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                LoadSaveDate.SetDate(ds, 0, "warr_date", value);
                IsDirty = true;
            }
        }
        /// <summary>
        /// True only when new_or_over holds 1. Setting true stores 1. Setting false stores nothing,
        /// so it neither clears an existing 1 nor runs the lock and permission checks. Failures
        /// from the private setter come back as ApplicationException with the same message.
        /// </summary>
        public bool New
        {
            get
            {
                int num = 0;
                num = this.New_Or_Overhauled;
                if (num == 1)
                    return true;
                else
                    return false;
            }
            set
            {
                try
                {
                    if (value==true)
                        this.New_Or_Overhauled = 1;
                }
                catch (Exception err)
                {
                    throw new ApplicationException(err.Message, err.InnerException);
                }
            }
        }
        /// <summary>
        /// True only when new_or_over holds 2. Both flags share one column, so setting
        /// NewlyOverhauled true after New replaces 1 with 2, and New then reads false.
        /// </summary>
        public bool NewlyOverhauled
        {
            get
            {
                int num = 0;
                num = this.New_Or_Overhauled;
                if (num == 2)
                    return true;
                else
                    return false;
            }
            set
            {
                try
                {
                    if (value==true)
                        this.New_Or_Overhauled = 2;
                }
                catch (Exception err)
                {
                    throw new ApplicationException(err.Message, err.InnerException);
                }
            }
        }
        /// <summary>
        /// Shared integer behind New and NewlyOverhauled. It reads 0 with no row, 1 for new and 2
        /// for newly overhauled. A null column makes Convert.ToInt32 throw InvalidCastException,
        /// after which the catch stores 0 and returns 0.
        /// </summary>
        private int New_Or_Overhauled
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return 0;
                    if (ds.Tables[0].Rows.Count==0)
                        return 0;
					
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["new_or_over"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["new_or_over"] = 0;
                    return 0;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (false==this.IsNumeric(value))
                {
                    throw new ApplicationException("ui102");
                }

                ds.Tables[0].Rows[0]["new_or_over"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column remarks accepts long text. Only lengths of 1073741823 characters or more are
        /// rejected, far above the 49-character fields.
        /// </summary>
        public string Print_Remarks
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["remarks"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (1073741823 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["remarks"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Backed by easa_addsignoff_13. Whether the text is used is held in a separate flag,
        /// Print_ExtraRemarks_Use.
        /// </summary>
        public string Print_ExtraRemarks
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["easa_addsignoff_13"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (1073741823 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["easa_addsignoff_13"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column eligibility, with the same large length bound as Print_Remarks.
        /// </summary>
        public string Print_Eligibility
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eligibility"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (1073741823 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["eligibility"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column prnt_date. A null column makes Convert.ToBoolean throw InvalidCastException, and
        /// the catch stores false and returns false. Each boolean property below follows this same
        /// pattern.
        /// </summary>
        public bool Print_Date_Use 
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["prnt_date"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["prnt_date"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["prnt_date"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column design_approved. The getter returns false when there is no row or when the column
        /// is null.
        /// </summary>
        public bool Design_Approved
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["design_approved"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["design_approved"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["design_approved"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Stored in design_non_approved, a separate column from Design_Approved, so nothing in
        /// this class stops both being true at once.
        /// </summary>
        public bool Design_NotApproved
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["design_non_approved"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["design_non_approved"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["design_non_approved"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column return_to_service. Setting it sets IsDirty, but it is stored only when SaveInfo
        /// runs.
        /// </summary>
        public bool Return_To_Service
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["return_to_service"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["return_to_service"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["return_to_service"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column return_to_service_otherreg, a separate flag from Return_To_Service.
        /// </summary>
        public bool Return_To_Service_OtherRegulation
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["return_to_service_otherreg"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["return_to_service_otherreg"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["return_to_service_otherreg"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column casa_returntoservice, one more independent return-to-service flag.
        /// </summary>
        public bool CASA_ReturnToService
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["casa_returntoservice"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["casa_returntoservice"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["casa_returntoservice"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column easa_use_addsignoff_13, the on/off flag that pairs with the Print_ExtraRemarks
        /// text.
        /// </summary>
        public bool Print_ExtraRemarks_Use 
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return false;
                    if (ds.Tables[0].Rows.Count==0)
                        return false;
					
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["easa_use_addsignoff_13"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["easa_use_addsignoff_13"] = false;
                    return false;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["easa_use_addsignoff_13"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column tech_name, text up to 49 characters.
        /// </summary>
        public string Print_Name
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["tech_name"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["tech_name"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column faa8130_qty holds the quantity as text. Lengths above 10 are rejected, so up to
        /// 10 characters pass, and no numeric check is made.
        /// </summary>
        public string FAA8130_Qty
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["faa8130_qty"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (10 < value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["faa8130_qty"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column date_to_print, handled through LoadSaveDate. Whether it is used is stored
        /// separately in Print_Date_Use.
        /// </summary>
        public string Print_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "date_to_print");
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }

                LoadSaveDate.SetDate(ds, 0, "date_to_print", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Integer code in show_ship behind Print_Address_ToDisplay. A null column reads as 0 and
        /// is written back as 0. The setter runs the same lock, permission and IsNumeric checks as
        /// New_Or_Overhauled.
        /// </summary>
        private int AddressToDisplay
        {
            get
            {
                try 
                {
                    if (ds.Tables.Count==0)
                        return 0;
                    if (ds.Tables[0].Rows.Count==0)
                        return 0;
					
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["show_ship"]);
                }
                catch (InvalidCastException) 
                {
                    ds.Tables[0].Rows[0]["show_ship"] = 0;
                    return 0;
                }
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (false==this.IsNumeric(value))
                {
                    throw new ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["show_ship"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Translates the show_ship code to and from fixed display strings. Reading 1 gives Only
        /// Shipping Address, 2 gives Show Billing &amp; Shipping, and 0 or any other code gives
        /// Only Billing Address. Writing compares the exact, case-sensitive text, so "only shipping
        /// address" stores 0 and reads back as Only Billing Address.
        /// </summary>
        public string Print_Address_ToDisplay
        {
            get
            {
                int num = AddressToDisplay;
                if (num==1)
                {
                    return "Only Shipping Address";
                }
                else if (num==2)
                {
                    return "Show Billing & Shipping";
                }
                else
                {
                    return "Only Billing Address";
                }
            }
            set
            {
                try
                {
                    switch (value)
                    {
                        case "Only Shipping Address":
                            AddressToDisplay = 1;
                            break;
                        case "Show Billing & Shipping":
                            AddressToDisplay = 2;
                            break;
                        default:
                            AddressToDisplay = 0;
                            break;
                    }
                }
                catch (Exception err)
                {
                    throw new ApplicationException(err.Message, err.InnerException);
                }
            }
        }
        /// <summary>
        /// Column cust_ship_add. Lengths of 255 or more are rejected, so up to 254 characters are
        /// accepted, measured before trimming.
        /// </summary>
        public string Print_Address_ShipTo
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["cust_ship_add"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (255 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["cust_ship_add"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column notes, with the same large length bound as the remarks fields.
        /// </summary>
        public string Notes
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["notes"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (1073741823 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["notes"] = value.Trim();
                IsDirty = true;
            }
        }
	

		/// <summary>
		/// The id of row 0, or 0 when nothing is loaded or the id is null. Unlike the other
		/// getters, its catch does not write back into the row. In this class the id is written
		/// only by SaveInfo after an insert.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try 
				{
					if (ds.Tables.Count==0)
						return 0;
					if (ds.Tables[0].Rows.Count==0)
						return 0;
					
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException) 
				{
					return 0;
				}
			}
		}	
		#endregion

        static public string Get_RepairOrder_Type(string ConnectionString, long WO_ID)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_ID;

            string RType = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_RO_Info_GetType", cmd);

            cmd.Dispose();
            cmd = null;

            return RType;
        }

        /// <summary>
        /// Returns the table produced by WO_RO_Types_Extra_List. The empty SqlCommand is passed
        /// because Table_SP takes one even when there are no parameters.
        /// </summary>
        static public DataTable Extra_ROTypes(string ConnectionString)
        {
            SqlCommand cmd = new SqlCommand();

            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_RO_Types_Extra_List", cmd);

            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Checks a name against the same extra list through WO_RO_Types_Extra_IsInList. The name
        /// is sent as a VarChar(50) parameter, so a longer name is cut to 50 characters when sent.
        /// A result of 0 or less means the name is not listed.
        /// </summary>
        static public bool Is_Extra(string ConnectionString, string Name)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            cmd.Parameters["@name"].Value = Name;

            int retvalue = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_RO_Types_Extra_IsInList", cmd);

            cmd.Dispose();
            cmd = null;

            // The query always returns a value, so any positive count means the name is in the list.
            if (0 < retvalue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Lists the one-based slots that hold a serial number. It uses cylinder slots when
        /// RepairOrder_Type is exactly Cylinder, blade slots when it is exactly Propeller, and
        /// returns an empty list for any other type or with no row. For example, a cylinder order
        /// with serials in slots 1, 2 and 4 returns [1, 2, 4], and each entry can be passed to
        /// Cyl_Serial_Get or Prop_Blade_Serial_Get.
        /// </summary>
        public ArrayList GetValidCylindersOrPropNumbers()
        {
            ArrayList valid = new ArrayList();

            if (this.RepairOrder_Type == "Cylinder")
            {
                // Slots are checked one by one, so an empty slot does not stop the scan. Empty and
                // null columns both read as empty strings.
                if (this.Cyl_Serial1 != "")
                {
                    valid.Add(1);
                }
                if (this.Cyl_Serial2 != "")
                {
                    valid.Add(2);
                }
                if (this.Cyl_Serial3 != "")
                {
                    valid.Add(3);
                }
                if (this.Cyl_Serial4 != "")
                {
                    valid.Add(4);
                }
                if (this.Cyl_Serial5 != "")
                {
                    valid.Add(5);
                }
                if (this.Cyl_Serial6 != "")
                {
                    valid.Add(6);
                }
            }
            else if (this.RepairOrder_Type == "Propeller")
            {
                // The same scan over the six blade serials, so a propeller order with only slot 3
                // filled returns [3].
                if (this.Prop_Blade_Serial1 != "")
                {
                    valid.Add(1);
                }
                if (this.Prop_Blade_Serial2 != "")
                {
                    valid.Add(2);
                }
                if (this.Prop_Blade_Serial3 != "")
                {
                    valid.Add(3);
                }
                if (this.Prop_Blade_Serial4 != "")
                {
                    valid.Add(4);
                }
                if (this.Prop_Blade_Serial5 != "")
                {
                    valid.Add(5);
                }
                if (this.Prop_Blade_Serial6 != "")
                {
                    valid.Add(6);
                }
            }

            return valid;
        }



        /// <summary>
        /// Logbook columns with the lb_ prefix keep their own copies, separate from the engine and
        /// aircraft fields; lb_model, for example, sits beside eng_model. Setting one does not
        /// change the other.
        /// </summary>
        public string LogBook_EngineModel
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_model"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_model"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_sn, separate from the eng_serial_l and eng_serial_r columns.
        /// </summary>
        public string LogBook_EngineSerial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_sn"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_sn"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_ac_nnumber, separate from the ac_nnumber behind AC_RegNumber.
        /// </summary>
        public string LogBook_AC_RegNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_ac_nnumber"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_ac_nnumber"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_eng_tt, separate from eng_tt, and likewise limited to 49 characters.
        /// </summary>
        public string LogBook_EngineTT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_eng_tt"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_eng_tt"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_eng_cso, text up to 49 characters.
        /// </summary>
        public string LogBook_EngineCSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_eng_cso"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_eng_cso"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_eng_csn, with the same checks as the other logbook fields.
        /// </summary>
        public string LogBook_EngineCSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_eng_csn"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_eng_csn"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_eng_tso, separate from both eng_tso and cmpnt_tso.
        /// </summary>
        public string LogBook_EngineTSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_eng_tso"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_eng_tso"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Column lb_ac_tsn, the last logbook field. Like the rest, it is stored only when SaveInfo
        /// runs with IsDirty set.
        /// </summary>
        public string LogBook_Aircraft_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["lb_ac_tsn"].ToString();
            }
            set
            {
                if (bWO_IsLocked) 
				{
					throw new ApplicationException("db700");
				}
                if (IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                if (!this.objSec.CanEdit)
                {
                    throw new ApplicationException("sec100");
                }
                if (50 <= value.Length)
                {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["lb_ac_tsn"] = value.Trim();
                IsDirty = true;
            }
        }
	}
	#endregion

}
