/*
 * Edits one rotable part row, found by part and serial number or by id through stored procedures,
 * and writes changes back with a SqlCommandBuilder on the inherited adapter. Every load, edit and
 * delete is first checked against a Security_Base object and then logged through it. Property
 * setters validate input and mark the record dirty. Loading another record saves pending edits
 * first, then fetches the ids of the rotable's individual records and loads the first into
 * IndivInfo. The Indiv_* members move a circular cursor over those ids, and the static methods at
 * the end query lists directly without any instance state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Rotables
{
	public class Rotables : EBisGeneral_Record
	{
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

		/// <summary>
		/// Child record object; Indiv_* methods load, add and delete through it while dsItems
		/// tracks the ids.
		/// </summary>
		public Rotables_Records IndivInfo;

		/// <summary>
		/// Handed to the base as TableNameForPKeyGet before an insert so the new key can be
		/// fetched.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Keys of the last loaded or saved record; CancelUpdate reloads by these.
		/// </summary>
		private string strLoadedPartNumber = "";
		private string strLoadedSerialNumber = "";
		private LanraRel.Security.Security_Base objSec;

		/// <summary>
		/// dbString is a static field of the base type, so each construction sets the connection
		/// string seen by every record object.
		/// </summary>
		public Rotables(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);
			IndivInfo = new Rotables_Records(ConnectionString, UserName);

			tblName = "MParts_Rotables";
			
			// The base calls these during ForceSave; they reload the row by its current primary
			// key and then save it.
			base.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			base.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
		}

		/// <summary>
		/// Clears keys and tears down the security and child objects before the base cleanup; the
		/// instance cannot load or save afterwards.
		/// </summary>
		public void DisposeEverything()
		{
			strLoadedPartNumber = "";
			strLoadedPartNumber = null;

			strLoadedSerialNumber = "";
			strLoadedSerialNumber = null;

			objSec.DisposeEverything();
			objSec = null;

			IndivInfo.DisposeEverything();
			IndivInfo = null;

			Dispose_Everything();
		}

		#region Force Save

		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}

		#endregion

		#region Load

		/// <summary>
		/// Passing CreateIfNotExist true means a missing part and serial pair is inserted rather
		/// than reported as not found.
		/// </summary>
		public void Load(string partnumber, string serialnumber)
		{
			if (!objSec.CanView)
			{
				throw new ApplicationException("sec103");
			}

			this.LoadInfo(partnumber, serialnumber, 0, true);
		}

		/// <summary>
		/// Never creates a row; an id of 0 falls into the part/serial lookup with empty strings.
		/// </summary>
		public void Load(long id)
		{
			if (!objSec.CanView)
			{
				throw new ApplicationException("sec103");
			}

			this.LoadInfo("", "", id, false);
		}

		#endregion

		#region Load-Save Procedure

		private void LoadInfo(string partnumber, string serialnumber, long id, bool CreateIfNotExist)
		{
			// Pending edits of the current record are written before ds is cleared; without this
			// they would be lost on every load.
			if (base.IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();

			}

			base.JustLoadedRecord();

			// The adapter is created once and reused; clearing parameters keeps @id or
			// @part_number from a previous load from piling up.
			if (da == null)
			{
				da = new SqlDataAdapter("", EBisGeneral_Record.dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}

			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			// An id of 0 selects by part number and serial; any other id selects by id.
			if (id == 0)
			{
				da.SelectCommand.CommandText = "MParts_Rotables_Select";
				da.SelectCommand.Parameters.Add("@part_number", partnumber);
				da.SelectCommand.Parameters.Add("@serial", serialnumber);
			}
			else
			{
				da.SelectCommand.CommandText = "MParts_Rotables_Select_ID";
				da.SelectCommand.Parameters.Add("@id", id);
			}

			da.Fill(ds);
			base.IsLoaded = true;

			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					// Creating a missing record requires edit rights, not create rights;
					// FoundRecord is set false before sec100 is thrown.
					if (!objSec.CanEdit)
					{
						base.FoundRecord = false;
						throw new ApplicationException("sec100");
					}

					SetFieldtoBlank setField = new SetFieldtoBlank();
					DataRow r = ds.Tables[0].NewRow();
					int i = 0;
					int j = ds.Tables[0].Columns.Count;

					// Column 0 is skipped; every other column gets a blank value from
					// SetFieldtoBlank before the keys are set.
					for (i = 1; i < j; i++)
					{
						setField.SetField(ds, r, i);
					}

					r["part_number"] = partnumber ;
					r["serial"] = serialnumber ;

					ds.Tables[0].Rows.Add(r);

					// The new row is saved at once, so it has a database id before the Add log
					// entry reads it.
					base.IsDirty = true;
					base.WillInsert = true;
					this.SaveInfo();

					base.FoundRecord = true;
					base.DidAdd = true;
				}
				else
				{
					base.FoundRecord = false;
				}
			}
			else
			{
				base.FoundRecord = true;
			}

			// Cleared after the load or insert so simply opening a record never counts as an edit.
			base.IsDirty = false;

			// A row created by this load is logged as Add, an existing one as View.
			if (base.FoundRecord)
			{
				if (base.DidAdd)
				{
					objSec.LogDatabaseTransaction("mparts_rotables", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
				}
				else
				{
					objSec.LogDatabaseTransaction("mparts_rotables", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
				}
			}

			strLoadedPartNumber = this.PartNumber;
			strLoadedSerialNumber = this.SerialNumber;

			//
			// Load Settings
			//
			Indiv_LoadAllItems_ID();
			// Child ids are fetched using the just-loaded PrimaryKey; moving first loads the first
			// child or blanks IndivInfo when there is none.
			Indiv_MoveFirst();
		}

		public void SaveInfo()
		{
			// Does nothing unless a setter, Delete or an insert marked the record dirty.
			if (base.IsDirty == true)
			{
				bool RealSave = false;
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				// For inserts the base's static OnRowUpdated handler is attached to capture the
				// new key into NewPKeyVal, and the builder's connection is stored in the shared
				// cn.
				if (base.WillInsert)
				{
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);

					EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
				}

				//
				// Save Routine
				//

				DataSet dsChanges = ds.GetChanges();

				// GetChanges returns null when nothing changed, in which case no update runs and
				// no event is raised.
				if (dsChanges != null)
				{
					RealSave = true;

					try 
					{
						da.Update(dsChanges);
						base.DidSave = true;

						if (base.WillInsert)
						{
							// The update ran on the dsChanges copy, so the captured key is copied
							// into the working row here.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}

						// Marks the working rows unchanged so the next GetChanges only picks up
						// later edits.
						ds.AcceptChanges();
						strLoadedPartNumber = this.PartNumber;
						strLoadedSerialNumber = this.SerialNumber;

						// After a delete no row is left to log; inserts and updates are both
						// logged as Modify here.
						if ((base.WillDelete == false) && (ds.Tables[0].Rows.Count > 0))
						{
							objSec.LogDatabaseTransaction("mparts_rotables", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
						}
					}
					catch (DBConcurrencyException e)
					{
						// An update that hit 0 rows goes to the base ForceSave, which uses the
						// reload and save hooks; a failed delete raises db669 and any other
						// concurrency error raises its message and stack trace.
						base.IsDirty = false;
						if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							this.ForceSave();
						}
						else
						{
							if (e.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" + e.Message + "\r\n" + e.StackTrace);
							}
						}
					}
				}

				//
				// Launch Events
				//

				if (RealSave)
				{
					// Insert cleanup detaches the key handler and closes the shared connection
					// before Inserted_Record gets the new key.
					if (base.WillInsert)
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
						EBisGeneral_Record.cn.Close();

						base.WillInsert = false;
						base.DidInsert = true;
						// Raising an event with no subscribers throws NullReferenceException,
						// which is caught; the same catch also absorbs one thrown inside a
						// handler.
						try { Inserted_Record(EBisGeneral_Record.NewPKeyVal); }
						catch (NullReferenceException) {}
					}
					else if (base.WillDelete)
					{
						base.WillDelete = false;
						// NewPKeyVal holds the deleted row's id, set by Delete before the save.
						try { Deleted_Record(EBisGeneral_Record.NewPKeyVal); }
						catch (NullReferenceException) {}
					}
					else
					{
						try { Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"])); }
						catch (NullReferenceException) {}
					}
				}

				//
				// Clean-Up
				//

				cb.Dispose();
				cb = null;

				try
				{
					if (dsChanges != null)
					{
						dsChanges.Dispose();
						dsChanges = null;
					}
				}
				catch (Exception) {}

				// Cleared on every path, including after ForceSave.
				base.IsDirty = false;
			}
		}

		public void Delete()
		{
			// Deleting checks edit rights, not CanDelete.
			if (!objSec.CanEdit)
			{
				throw new ApplicationException("sec101");
			}

			// The id goes into the static NewPKeyVal so Deleted_Record receives it; OldPKey keeps
			// a local copy for the log and DidDeleteRecord.
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long OldPKey = EBisGeneral_Record.NewPKeyVal;

			// Insert flags are cleared so SaveInfo takes the delete branch.
			base.DidInsert = false;
			base.WillInsert = false;

			base.WillDelete = true;
			// The row is only marked deleted here; da.Update removes it from the database and
			// AcceptChanges drops it from ds.
			ds.Tables[0].Rows[0].Delete();

			base.IsDirty = true;
			this.SaveInfo();

			objSec.LogDatabaseTransaction("mparts_rotables", OldPKey.ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");

			base.IsDirty = false;
			this.DidDeleteRecord(OldPKey);
		}

		/// <summary>
		/// Clearing IsDirty first stops LoadInfo from saving the edits, so reloading by the
		/// remembered keys discards them; a row that no longer exists would be recreated.
		/// </summary>
		public void CancelUpdate()
		{
			base.IsDirty = false;
			this.Load(strLoadedPartNumber, strLoadedSerialNumber);
		}

		#endregion

		#region Properties

		public bool CanEdit
		{
			get {return objSec.CanEdit;}
		}

		public bool CanView
		{
			get {return objSec.CanView;}
		}

		public bool CanCreate
		{
			get {return objSec.CanCreate;}
		}

		public bool CanDelete
		{
			get {return objSec.CanDelete;}
		}

		/// <summary>
		/// Getters return an empty string when nothing is loaded; setters check the lock (ui100),
		/// edit rights (sec100) and a length under 50 before trimming (ui101), so a 50-character
		/// value is rejected even if trailing spaces would trim it.
		/// </summary>
		public string PartNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["part_number"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				// Setters write to row 0 directly, so a record must be loaded.
				ds.Tables[0].Rows[0]["part_number"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string SerialNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["serial"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["serial"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Manufacturer
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["manufact"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["manufact"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		/// <summary>
		/// Date fields go through LoadSaveDate in both directions and have no length check.
		/// </summary>
		public string Manufactured_Date
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return LoadSaveDate.GetDate(ds, 0, "manufact_date");
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "manufact_date", value);
				base.IsDirty = true;
			}
		}

		public string Make
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["make"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["make"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Model
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["model"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["model"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Revision
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["revision"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["revision"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Revision_Date
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return LoadSaveDate.GetDate(ds, 0, "revision_date");
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "revision_date", value);
				base.IsDirty = true;
			}
		}

		public string Overhauled_Date
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return LoadSaveDate.GetDate(ds, 0, "oh_date");
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "oh_date", value);
				base.IsDirty = true;
			}
		}

		public string Recommend_Removal_Time
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["recommend_time"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["recommend_time"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Recommend_Removal_Date
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return LoadSaveDate.GetDate(ds, 0, "recommend_date");
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "recommend_date", value);
				base.IsDirty = true;
			}
		}

		public string Recommend_Removal_Cycles
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["recommend_cycles"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["recommend_cycles"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		public string Recommend_Removal_Landings
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["recommend_landings"].ToString() ;
			}

			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["recommend_landings"] = value.Trim() ;
				base.IsDirty = true;
			}
		}

		/// <summary>
		/// Returns 0 with no table, no row, or an id that cannot be converted, such as DBNull.
		/// </summary>
		public long PrimaryKey
		{
			get 
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["id" ]);
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}



		#endregion

		#region Individual Records

		/// <summary>
		/// One row per individual record id of the loaded rotable, read by column 0.
		/// </summary>
		private DataSet dsItems = new DataSet();
		/// <summary>
		/// Zero-based position in dsItems of the record shown in IndivInfo.
		/// </summary>
		private int onItem;

		private void Indiv_LoadAllItems_ID()
		{
	    
			// Clear removes the previous rotable's ids; the local adapter leaves the inherited da
			// and its parameters untouched.
			dsItems.Clear();

			SqlDataAdapter da = new SqlDataAdapter("", EBisGeneral_Record.dbString);

			da.SelectCommand.CommandText = "MParts_Rotables_Record_GetIds";
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			// For a record that was not found PrimaryKey is 0.
			da.SelectCommand.Parameters.Add("@id", PrimaryKey);
            
			da.Fill(dsItems);

			da.Dispose();
		}

		private void Indiv_AllItems_ID_Add(long id)
		{
			DataRow r = dsItems.Tables[0].NewRow();

			r["id"] = id;

			dsItems.Tables[0].Rows.Add(r);
			// Accepted at once so the added id is not left as a pending change.
			dsItems.AcceptChanges();
		}

		private void Indiv_AllItems_ID_Remove(long id)
		{
			int i;

			// Compares ids as strings and removes only the first match.
			for (i = 0; i < dsItems.Tables[0].Rows.Count; i++)
			{
				if (dsItems.Tables[0].Rows[i][0].ToString() == id.ToString())
				{
					dsItems.Tables[0].Rows[i].Delete();
					dsItems.AcceptChanges();
					// Pushing i past the end stops the loop after the first removal.
					i = dsItems.Tables[0].Rows.Count + 10;
				}
			}
		}

		public int Indiv_Count
		{
			get {return dsItems.Tables[0].Rows.Count;}
		}

		public int Indiv_OnNumber
		{
			get {return onItem;}
		}

		public void Indiv_MoveFirst()
		{
			try
			{
				onItem = 0;

				Indiv_LoadRecord();
			}
			catch (ApplicationException e)
			{
				// The rethrown exception keeps the original message and inner exception.
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		public void Indiv_MoveNext()
		{
			try
			{
				onItem++;

				// Wraps to the start: with 3 items, moving next from 2 goes to 0.
				if (onItem >= this.Indiv_Count)
				{
					onItem = 0;
				}

				Indiv_LoadRecord();
			}
			catch (ApplicationException e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		public void Indiv_MovePrevious()
		{
			try
			{
				onItem--;

				// Wraps to the end: with 3 items, moving back from 0 goes to 2.
				if (onItem < 0)
				{
					onItem = this.Indiv_Count - 1;
				}

				Indiv_LoadRecord();
			}
			catch (ApplicationException e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		public void Indiv_AddNew()
		{
			try
			{
				// The current individual record is saved before a new one is created and linked to
				// this rotable's key.
				IndivInfo.SaveInfo();

				IndivInfo.AddNew(this.PrimaryKey);
				Indiv_AllItems_ID_Add(IndivInfo.PrimaryKey);
			}
			catch (ApplicationException e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		public void Indiv_Delete()
		{
			try
			{
				// The id is read before Delete so it can be removed from the list afterwards.
				long id = IndivInfo.PrimaryKey;
				IndivInfo.Delete();
				Indiv_AllItems_ID_Remove(id);

				// Reloads at the same position; after deleting the last item this falls back to
				// the first, or blanks IndivInfo when none are left.
				Indiv_LoadRecord();
			}
			catch (ApplicationException e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		private long Indiv_GetIndividualID(int RowNumber)
		{
			// Reads column 0 through its string form.
			return Convert.ToInt64(dsItems.Tables[0].Rows[RowNumber][0].ToString());
		}



		private void Indiv_LoadRecord()
		{
			try
			{
				// With no individual records IndivInfo is blanked instead of loaded.
				if (this.Indiv_Count == 0)
				{
					IndivInfo.MakeRecordBlank();
				}
				else
				{
					// A cursor past the end, such as after a removal, restarts at the first item.
					if (onItem >= this.Indiv_Count)
					{
						this.Indiv_MoveFirst();
					}
					else
					{
						IndivInfo.Load(this.Indiv_GetIndividualID(onItem));
					}
				}
			}
			catch (ApplicationException e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		#endregion

		#region List All

		/// <summary>
		/// Static lookups run without the instance's security checks or logging.
		/// </summary>
		public static DataTable ListAllRotables(string ConnectionString)
		{	
			SqlCommand cmd = new SqlCommand();
			return AccessSP.Table_SP(ConnectionString, "MParts_Rotables_List", cmd);
		}

		#endregion

		#region List All Serials

		public static DataTable ListAllRotableSerials_Part(string ConnectionString, string PartNumber)
		{	
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@part_number", PartNumber);

			return AccessSP.Table_SP(ConnectionString, "MParts_Rotables_Serial_List", cmd);
		}

		#endregion

		#region Does Exist

		/// <summary>
		/// Reports whether the part and serial pair already exists, as returned by the stored
		/// procedure.
		/// </summary>
		public static bool DoesRotableSerialExist(string ConnectionString, string PartNumber, string SerialNumber)
		{	
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@serial", SerialNumber);

			return AccessSP.Boolean_SP(ConnectionString, "MParts_Rotables_Serial_IfExist", cmd);
		}

		#endregion
	}
}
