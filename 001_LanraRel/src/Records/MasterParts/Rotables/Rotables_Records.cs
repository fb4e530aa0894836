/*
 * Wraps one rotables record row, keyed by id and linked to an overview record through fid, in a
 * DataSet and exposes each column as a checked property. LoadInfo fills the row through a stored
 * procedure and can create and save a blank row at once. SaveInfo writes pending changes through
 * an adapter whose commands come from SqlCommandBuilder, stores the new id after an insert, logs
 * the action through the security object, and raises the insert, update or delete event. Property
 * setters change only the in-memory row and mark it dirty. Loading another record saves pending
 * edits on the current one first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Rotables
{
	public class Rotables_Records : EBisGeneral_Record
	{
		/// <summary>
		/// Backing delegates for the three public events. SaveInfo raises them and treats a missing
		/// subscriber through its NullReferenceException catches.
		/// </summary>
		private InsertedRecord Inserted_Record_Event;
		private UpdatedRecord Updated_Record_Event;
		private DeletedRecord Deleted_Record_Event;

		#region "Private Variables"
		private string tblName;
		/// <summary>
		/// Snapshots of the two aircraft make values, taken at the end of each load. The LastSaved
		/// properties expose them, and callers may also overwrite them.
		/// </summary>
		private string strLoaded_Installed_ACMake;
		private string strLoaded_Removed_ACMake;
		/// <summary>
		/// Supplies the permission flags that setters, AddNew and Delete check, and records each
		/// view, add, modify and delete in the transaction log.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;
		#endregion

		#region "Public Events"
		public event InsertedRecord Inserted_Record
		{
			add 
			{
				Inserted_Record_Event += value;
			}
			remove 
			{
				Inserted_Record_Event -= value;
			}
		}
		public event UpdatedRecord Updated_Record
		{
			add 
			{
				Updated_Record_Event += value;
			}
			remove 
			{
				Updated_Record_Event -= value;
			}
		}
		public event DeletedRecord Deleted_Record
		{
			add 
			{
				Deleted_Record_Event += value;
			}
			remove 
			{
				Deleted_Record_Event -= value;
			}
		}
		#endregion

		#region "Misc Procedures"
		public Rotables_Records(string ConnectionString, string UserName)
		{
			// Create a new data set
			ds = new DataSet();

			// Set the connection string to be used
			dbString = ConnectionString;

			// Set security info
			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);

			// Table name
			tblName = "MParts_Rotables_Record";

			// Registers two callbacks on the base class's force-save delegates: one reloads the
			// current key and one saves.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Clears the strings, disposes the security object, then runs the base clean-up. After
		/// this, objSec is null, so any setter, load or delete throws.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			strLoaded_Installed_ACMake = "";
			strLoaded_Installed_ACMake = null;
			strLoaded_Removed_ACMake = "";
			strLoaded_Removed_ACMake = null;

			objSec.DisposeEverything();
			objSec = null;

			Dispose_Everything();
		}

		/// <summary>
		/// PrimaryKey is the current row's id, or 0 when no row is loaded.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(PrimaryKey);
		}
		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}
		#endregion

		#region "Load, Save, Delete"
		/// <summary>
		/// Loads an existing record and never creates one; the overview id is unused when nothing
		/// is created.
		/// </summary>
		public void Load(Int64 val)
		{
			LoadInfo(val, 0, false);
		}
		private void LoadInfo(Int64 lval, Int64 OverviewID, bool CreateIfNotExist)
		{
			// Save the current info first
			if (this.IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}

			// Reset variables
			JustLoadedRecord();

			// Create the select command
			if (da == null)
			{
				// The adapter is created once and reused. On later loads only its parameters are
				// cleared, so @id is not added twice.
				da = new SqlDataAdapter("", dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "MParts_Rotables_Record_Select";
			da.SelectCommand.Parameters.Add("@id", lval);
			da.Fill(ds);

			this.IsLoaded = true;

			if (ds.Tables[0].Rows.Count == 0)
			{
				// Check to see if we need to create a record if one doesn't exist
				if (CreateIfNotExist)
				{
					// Create a update class
					SetFieldtoBlank thisCol = new SetFieldtoBlank();

					// Add a new record manually.  This will allow us to set some values to begin with
					DataRow dRow = ds.Tables[0].NewRow();
					// Every column from index 1 up is set through SetFieldtoBlank before the row
					// is added; column 0 is left untouched.
					int x;
					int iLen;
					iLen = ds.Tables[0].Columns.Count;

					// Automatically set everything to ""
					for(x = 1; x < iLen; x++)
					{
						thisCol.SetField(ds, dRow, x);
					}

					// Set default values for everything
					dRow["fid"] = OverviewID;

					// We're done setting default values
					ds.Tables[0].Rows.Add(dRow);

					// These flags send the following SaveInfo down the insert path, which writes
					// the new key back into the row.
					IsDirty = true;
					WillInsert = true;

					this.SaveInfo();

					// Set after the save so the logging below records an Add rather than a View.
					FoundRecord = true;
					DidAdd = true;
				}
				else
				{
					FoundRecord = false;
				}
			}
			else
			{
				FoundRecord = true;
			}

			// Any save above has run, so the freshly loaded record starts clean whichever branch
			// was taken.
			IsDirty = false;

			if (FoundRecord == true)
			{
				if (DidAdd == true)
				{
					// The id comes from the row; after an insert this is the key that SaveInfo
					// copied in.
					objSec.LogDatabaseTransaction("mparts_rotables_record", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
				}
				else
				{
					objSec.LogDatabaseTransaction("mparts_rotables_record", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
				}
			}

			// Stores the key that CancelUpdate reloads. For example, Load(42) with no matching row
			// leaves PrimaryKey at 0, so 42 is kept instead.
			loadedValue = FoundRecord ? PrimaryKey : lval;

			// Captures the make values as loaded. Later saves do not refresh these snapshots.
			strLoaded_Removed_ACMake = this.Removal_AC_Make;
			strLoaded_Installed_ACMake = this.Installed_AC_Make;
		}

		/// <summary>
		/// Does nothing unless a setter, a create or Delete has set IsDirty.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty == true)
			{
				bool DidChange;
				DidChange = false;

				// The builder generates the adapter's write commands from its select, so it has to
				// exist before Update runs.
				SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(da);
				if (WillInsert == true)
				{
					// Create a new ADO.Net thingy to return the inserted PKID
					TableNameForPKeyGet = tblName;
                    da.RowUpdated += EBisGeneral_Record.OnRowUpdated;
					cn = cmdBuilder.GetUpdateCommand().Connection;
				}

				// Create a change data set
				DataSet dsChanges = ds.GetChanges();

				// Save
				if (dsChanges != null)
				{
					DidChange = true;

					try
					{
						// Apply the dataset changes to the data adapter.
						da.Update(dsChanges);
						DidSave = true;

						// Get the inserted PK ID
						if (WillInsert == true)
						{
							// The key read after the update is copied into the in-memory row
							// before AcceptChanges, so PrimaryKey reflects the inserted record.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						// Clean up the dataset
						ds.AcceptChanges();

						// Deletes are skipped here because Delete writes its own log entry; once a
						// deletion is accepted the row is gone and Rows.Count is 0.
						if(WillDelete == false && ds.Tables[0].Rows.Count > 0)
						{
							objSec.LogDatabaseTransaction("mparts_rotables_record", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
						}
					}
					catch (DBConcurrencyException e)
					{
						// IsDirty is cleared before handling, so a force save or rethrow does not
						// leave the record marked dirty.
						IsDirty = false;

						if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >=0)
						{
							// Someone else changed the record before we could get to it
							// The ForceSave function will remove your changes!
							this.ForceSave();
						}
						else
						{
							if (e.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new System.ApplicationException("db669");
							}
							else
							{
								throw new System.ApplicationException("Error Saving Record" + "\r\n" + e.Message + "\r\n" + e.StackTrace);
							}
						}
					}
				}

				// Raise events
				if (DidChange == true)
				{
					// The insert branch unhooks the handler, closes the kept connection and
					// switches WillInsert to DidInsert before raising the event with the new key.
					if (WillInsert == true)
					{
						// Unhook the row updated event
						da.RowUpdated -= EBisGeneral_Record.OnRowUpdated;
						cn.Close();

						WillInsert = false;
						DidInsert = true;
						try
						{
							Inserted_Record_Event(NewPKeyVal);
						}
						catch 
							(NullReferenceException)
						{
						}
					}
					else if (this.WillDelete == true)
					{
						WillDelete = false;

						try
						{
							// NewPKeyVal holds the id that Delete read from the row before the
							// save.
							Deleted_Record_Event(NewPKeyVal);
						}
						catch
							(NullReferenceException)
						{
						}
					} 
					else
					{
						try
						{
							// An update event carries the id of the row that was just saved.
							Updated_Record_Event(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch
							(NullReferenceException)
						{
						}
					}
				}

				// Clean Up
				cmdBuilder.Dispose();
				cmdBuilder = null;
				if (dsChanges != null)
				{
					dsChanges.Dispose();
					dsChanges = null;
				}

				// Reached on every save that did not throw, whether or not anything was written.
				IsDirty = false;
			}
		}
		#endregion

		#region "Add New, Delete"
		/// <summary>
		/// Requires edit permission and throws sec102 otherwise. An OverviewID of 0 returns without
		/// doing anything.
		/// </summary>
		public void AddNew(Int64 OverviewID)
		{
			// Check to see if they are authorized
			if (objSec.CanEdit == false)
				throw new System.ApplicationException("sec102");

			// Add a new record
			if (OverviewID != 0)
			{
				// Looks up id 0 with creation allowed. When that select returns no row, a blank
				// row linked to OverviewID is inserted and saved at once.
				LoadInfo(0, OverviewID, true);
			}
		}

		/// <summary>
		/// Requires edit permission and a loaded row; the id is read from row 0, which throws if
		/// there is none.
		/// </summary>
		public void Delete()
		{
			Int64 ID;

			// Check to see if they are authorized to delete
			if (objSec.CanEdit == false)
				throw new System.ApplicationException("sec101");

			// Get the PK ID for this current record
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			ID = NewPKeyVal;

			// Delete it
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			
			// Marking the row deleted, together with the flags above, makes SaveInfo send the
			// builder's delete command and raise the delete event.
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			this.SaveInfo();

			// The delete is logged with the id captured before the save, since the row itself is
			// gone by now.
			objSec.LogDatabaseTransaction("mparts_rotables_record", ID.ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");

			IsDirty = false;
			DidDeleteRecord(ID);
		}
		public void CancelUpdate()
		{
			// Force load the record.  Will cancel the upates
			IsDirty = false;
			// Clearing IsDirty first stops LoadInfo's save-first step from writing the pending
			// edits. Reloading loadedValue then restores the stored values.
			this.Load(loadedValue);
		}
		#endregion

		#region "Public Methods"
		/// <summary>
		/// The four permission properties pass through the security object built for the master
		/// parts section.
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return this.objSec.CanEdit;
			}
		}
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			}
		}
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			}
		}
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			}
		}
		#endregion

		#region "Fields"
		/// <summary>
		/// Returns 0 when there is no table or row. A fid that cannot be converted, such as DBNull,
		/// is overwritten with 0 in the row; this changes the row's state without setting IsDirty.
		/// </summary>
		public Int64 PrimaryKey_Overview
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
					{
						return 0;
					}
					else
					{
						if(ds.Tables[0].Rows.Count == 0)
						{
							return 0;
						}
						else
						{
							return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
						}
					}
				}
				catch
					(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
		}
			
		/// <summary>
		/// This setter sets the pattern for the text fields. It checks the lock flag (ui100) and
		/// then edit permission (sec100). It rejects 50 or more characters (ui101) before trimming,
		/// so 48 characters plus three trailing spaces are refused. It writes to row 0, so a row
		/// must be loaded.
		/// </summary>
		public string Removal_Time
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_time"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_time"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The date getter and setter delegate formatting and parsing to LoadSaveDate, and the
		/// setter has no length check.
		/// </summary>
		public string Removal_Date
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "removal_date");
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");
				
				LoadSaveDate.SetDate(ds, 0, "removal_date", value);
				IsDirty = true;
			}
		}		
		public string Removal_Cycles
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_cycles"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_cycles"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_Landings
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_landings"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_landings"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_AC_RegistrationNumber
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_regnum"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_regnum"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_AC_Make
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_make"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_make"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_AC_Model
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_model"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");
				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_model"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_AC_Year
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_year"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_year"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_AC_Serial
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_acserial"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_acserial"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_SendTo
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_sentto"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_sentto"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Removal_Reason
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["removal_reason"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// This field has a far larger length limit than the other text fields; values are
				// still trimmed before storing.
				if(value.Length >= 1073741823)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["removal_reason"] = (value.Trim());
					IsDirty = true;
				}
			}
		}		
		public string Installed_Time
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_time"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_time"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Uses the same LoadSaveDate path as Removal_Date, so it has no length check either.
		/// </summary>
		public string Installed_Date
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "installed_date");
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				LoadSaveDate.SetDate(ds, 0, "installed_date", value);
				IsDirty = true;
			}
		}	
		public string Installed_Cycles
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_cycles"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_cycles"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_Landings
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_landings"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_landings"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_AC_RegistrationNumber
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_regnum"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_regnum"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_AC_Make
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_make"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_make"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_AC_Model
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_model"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_model"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_AC_Year
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_year"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_year"] = (value.Trim());
					IsDirty = true;
				}
			}
		}
		public string Installed_AC_Serial
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["installed_acserial"].ToString();
					}
				}
			}
			set
			{
				if(IsLocked == true)
					throw new System.ApplicationException("ui100");

				// Check to see if they are authorized
				if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length >= 50)
					throw new System.ApplicationException("ui101");
				else
				{
					ds.Tables[0].Rows[0]["installed_acserial"] = (value.Trim());
					IsDirty = true;
				}
			}
		}		
		/// <summary>
		/// Returns 0 with no table or row. It also returns 0 when id cannot be converted, such as
		/// the DBNull id of a new row before its insert completes.
		/// </summary>
		public Int64 PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
					{
						return 0;
					}
					else
					{
						if(ds.Tables[0].Rows.Count == 0)
						{
							return 0;
						}
						else
						{
							return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
						}
					}
				}
				catch
					(InvalidCastException)
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Holds the removal make captured at the last load or set through this property; SaveInfo
		/// never updates it.
		/// </summary>
		public string LastSaved_Removed_ACMake
		{
			get
			{
				return strLoaded_Removed_ACMake;
			}
			set
			{
				strLoaded_Removed_ACMake = value;
			}
		}
		/// <summary>
		/// Same as the removal snapshot, for the installed aircraft make.
		/// </summary>
		public string LastSaved_Installed_ACMake
		{
			get
			{
				return strLoaded_Installed_ACMake;
			}
			set
			{
				strLoaded_Installed_ACMake = value;
			}
		}
		#endregion
	}
}
