/*
 * Wraps one row of the WO_Tools table in a DataSet: it reads the row through the WO_Tools_SelectID
 * stored procedure and writes changes back through a SqlDataAdapter whose commands come from a
 * SqlCommandBuilder. A record is opened with Load, created blank under an estimate with
 * AddNew(estimate), or created as a copy of a tool master record with AddNew(tool, estimate). Each
 * of these paths ends in LoadInfo or ActuallyAdd, which fill the DataSet, resolve the security
 * object, refresh the lock flags and raise Loaded_Record. Property setters check the locks and
 * edit rights, change row 0 and mark it dirty. SaveInfo then pushes the change, logs it and raises
 * the inserted, updated or deleted event; loading another record saves pending edits first, except
 * through CancelUpdate, which clears the dirty flag before reloading.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using LanraRel.Security;
using LanraRel.Records;
using LanraRel.Records.Tools;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	public class Tools : EBisGeneral_Record
	{
		#region "Private Properties"
		/// <summary>
		/// Subscriber lists behind the four public events. Each is invoked directly, so a list with
		/// no subscriber throws NullReferenceException at the call, and the call sites catch and
		/// ignore that.
		/// </summary>
		private InsertedRecord insertedRecordHandler;
		private UpdatedRecord updatedRecordHandler;
		private DeletedRecord deletedRecordHandler;
		private LoadedRecord loadedRecordHandler;
		
		/// <summary>
		/// Set to "WO_Tools" by the constructor and handed to the base class's static
		/// TableNameForPKeyGet before each insert.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Chooses between the RepairOrder_Parts and WorkOrder_Parts sections and answers every
		/// permission check. It is created lazily, so Delete, the setters and the Can* properties
		/// need a prior load, AddNew or SetSecurityObject call.
		/// </summary>
		private Security_Base objSec;
		/// <summary>
		/// Set only by UpdateIfItemLocked; when true, every setter and Delete throw db700.
		/// </summary>
		private bool bItemIsLocked;
		private bool bWO_IsLocked;
		private string strUserName;
		#endregion

		#region Constructors/Destructors
		//Default constructor
		public Tools(string ConnectionString, string UserName)
		{
			// Each instance owns its DataSet; the adapter is not built until the first load.
			ds = new DataSet();
			dbString = ConnectionString;
			strUserName = UserName;

			tblName = "WO_Tools";

			// Subscribes this record's reload and save routines to the base class's force-save
			// delegates, which SaveInfo's concurrency handling relies on through ForceSave.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}
		//Use to explicitly dispose of class
		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			strUserName = "";
			strUserName = null;

			// The security object belongs to this record, so it is disposed here before the base
			// class releases its own resources.
			if(objSec!=null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}
			Dispose_Everything();
		}
		#endregion

		#region Events
		public event InsertedRecord Inserted_Record
		{
			// Synchronized makes add and remove lock on the instance, so subscribers added from
			// different threads do not overwrite one another.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				insertedRecordHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				insertedRecordHandler -= value;
			}
		}
		public event UpdatedRecord Updated_Record
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				updatedRecordHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				updatedRecordHandler -= value;
			}
		}
		public event DeletedRecord Deleted_Record
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				deletedRecordHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				deletedRecordHandler -= value;
			}
		}
		public event LoadedRecord Loaded_Record
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				loadedRecordHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				loadedRecordHandler -= value;
			}
		}

		/// <summary>
		/// Reload the information if the record is dirty.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			// Reloads the current id; because LoadInfo saves first when a record is loaded, this
			// also flushes any pending change.
			Load(PrimaryKey);
		}
		/// <summary>
		/// Save the information if the record is dirty.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}
		#endregion

		#region External Loads
		/// <summary>
		/// Opens an existing row only; an id with no row leaves FoundRecord false and creates
		/// nothing.
		/// </summary>
		public void Load(long id)
		{
			LoadInfo(id, 0, false);
		}
		#endregion

		#region "Manages dataset operations"
		/// <summary>
		/// Shared loader. With CreateRecord true, lval is replaced by 0 so the select finds no row,
		/// and a blank row is then built, tied to WO_Estimate_ID and inserted at once. With
		/// CreateRecord false, lval is the id to open.
		/// </summary>
		private void LoadInfo(long lval, long WO_Estimate_ID, bool CreateRecord)
		{
			// Pending edits on the previous row are saved before the DataSet is cleared, otherwise
			// they would be lost.
			if(IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();
			
			if(CreateRecord) lval = 0;
			
			// The adapter is reused between loads, so only its parameters are cleared; ActuallyAdd
			// disposes and nulls it, which brings this branch back to creating a new one.
			if(da == null) da = new SqlDataAdapter("", dbString);
			else da.SelectCommand.Parameters.Clear();
			
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "WO_Tools_SelectID";
			
			// The parameter also names "id" as its source column.
			da.SelectCommand.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8, "id");
			da.SelectCommand.Parameters["@id"].Value = lval;
			
			da.Fill(ds);
			IsLoaded = true;
			if(ds.Tables[0].Rows.Count == 0)
			{
				if(CreateRecord)
				{
					SetFieldtoBlank blank = new SetFieldtoBlank();
					DataRow row = ds.Tables[0].NewRow();
				
					int i;
					int colCount = ds.Tables[0].Columns.Count;
					// Starts at 1, so column 0 is not blanked; every other column gets a default
					// from SetFieldtoBlank before fid and date_added are filled in.
					for(i=1;i<colCount; i++)
					{
						blank.SetField(ds, row, i);
					}

					row["fid"] = WO_Estimate_ID;
					// The added date comes from Service.GetCurrentDateTime using the connection
					// string rather than from the local clock.
					row["date_added"] = Service.GetCurrentDateTime(dbString, "");

					ds.Tables[0].Rows.Add(row);

					// IsDirty and WillInsert must both be set before SaveInfo, or SaveInfo would
					// do nothing or would skip the new-key handling.
					IsDirty = true;
					WillInsert = true;
					SaveInfo();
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
			// Cleared after any insert, so a freshly opened or freshly created record starts
			// clean.
			IsDirty = false;
			
			if(FoundRecord)
			{
				if(objSec == null)
				{
					// The section depends on whether the estimate's work order is a repair order:
					// for example, an estimate under a repair order gets RepairOrder_Parts rights.
					// The estimate id is read back from the row's fid column.
					if(Overview.IsRepairOrder(dbString,  Estimate.GetWorkOrderID(dbString, ForeignID_WO_Estimate_ID)))
					{
						objSec = new Security_Base(dbString, strUserName, EBis_Sections.RepairOrder_Parts);
					}
					else
					{
						objSec = new Security_Base(dbString, strUserName, EBis_Sections.WorkOrder_Parts);
					}
				}
				//Logging
				if(!TurnOffIntegrationLogging)
				{
					if(DidAdd)
					{
						// A record created in this call is logged as Add; one that was only opened
						// is logged as View.
						objSec.LogDatabaseTransaction("wo_tools", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Add, "");
					}
					else
					{
						objSec.LogDatabaseTransaction("wo_tools", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.View, "");
					}
				}
			}

			// CancelUpdate reloads this value. For a created record lval is 0, so the new primary
			// key is kept instead.
			loadedValue = CreateRecord ? PrimaryKey : lval;

			UpdateIfItemLocked();
			try
			{
				// Any exception from the loaded subscribers, including the NullReferenceException
				// when there are none, is caught and ignored.
				loadedRecordHandler();
			}
			catch(Exception caught)
			{
				caught.ToString();
			}
		}
		/// <summary>
		/// Does nothing unless IsDirty is set. It sends inserts, updates or deletes through the
		/// adapter, logs a modify, raises the matching event and always ends with IsDirty false.
		/// </summary>
		public void SaveInfo()
		{
			if(IsDirty)
			{
				bool updated = false;
				// Generates the insert, update and delete commands for the adapter from its select
				// command.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				if(WillInsert)
				{
					// For inserts, the base class's OnRowUpdated handler is attached and the
					// connection of the generated command is kept in cn, so it can be closed once
					// the insert is done.
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}
				// Only changed rows are sent; if nothing changed, no event is raised.
				DataSet dsChanges = ds.GetChanges();
				if (dsChanges != null)
				{
					updated = true;
					try
					{
						da.Update(dsChanges);
						DidSave = true;

						if(WillInsert)
						{
							// After an insert, the row's id is overwritten with NewPKeyVal before
							// AcceptChanges commits it.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						ds.AcceptChanges();	

						// A delete leaves no row after AcceptChanges, so the modify log is
						// skipped; Delete logs its own action.
						if(!WillDelete)
						{
							//Logging
							if(objSec == null)
							{
								CreateSecurityObject(ForeignID_WO_Estimate_ID);
							}
							if(ds.Tables[0].Rows.Count > 0)
							{
								if(!TurnOffIntegrationLogging)
								{
									objSec.LogDatabaseTransaction("wo_tools", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Modify, "");
								}
							}
						}

					}
					catch(DBConcurrencyException e)
					{
						// An update that touched 0 rows is passed to ForceSave from the base
						// class. A failed delete becomes db669, and any other concurrency error is
						// rethrown with its message and stack trace.
						IsDirty = false;
						if(e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
						{	
							ForceSave();
						}
						else if(e.Message.IndexOf("DeleteCommand")>=0)
						{
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Record\r\n" + e.Message + "\r\n" + e.StackTrace);
						}
					}
				}
				// Exactly one event fires per save: inserted with the new key, deleted with the
				// key that Delete stored in NewPKeyVal, or updated with the row's current id.
				if(updated)
				{
					if(WillInsert)
					{
						// Detaches the insert-only handler and closes the connection captured
						// earlier, then switches the state to inserted.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;
						try
						{
							insertedRecordHandler(NewPKeyVal);
						}
						catch(NullReferenceException caught)
						{
							caught.ToString();
						}
					}
					else if(WillDelete)
					{
						WillDelete = false;
						try
						{
							deletedRecordHandler(NewPKeyVal);
						}
						catch(NullReferenceException caught)
						{
							caught.ToString();
						}
					}
					else
					{
						try
						{
							updatedRecordHandler(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException caught)
						{
							caught.ToString();
						}
					}
				}

				cb.Dispose();
				cb = null;
				if (dsChanges != null)
				{
					dsChanges.Dispose();
					dsChanges = null;
				}
				IsDirty = false;
			}
		}
		/// <summary>
		/// Chooses the security section from the work order behind the given estimate, the same way
		/// LoadInfo does, and only when no security object exists yet.
		/// </summary>
		private void CreateSecurityObject(long WO_Estimate_ID)
		{
			if(objSec == null)
			{
				if(Overview.IsRepairOrder(dbString,  Estimate.GetWorkOrderID(dbString, WO_Estimate_ID)))
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.RepairOrder_Parts);
				}
				else
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.WorkOrder_Parts);
				}
			}
		}
		/// <summary>
		/// Checks run in this order: a locked work order always throws db700. A locked item throws
		/// db700 only when the user lacks CanEditWhenInspected. A missing create right throws
		/// sec102. Only a positive Tools_ID leads to a copy; a Tools_ID of zero or less passes the
		/// checks and adds nothing.
		/// </summary>
		public void AddNew(long Tools_ID, long WO_Estimate_ID)
		{
			if(objSec == null)
			{
				if(Overview.IsRepairOrder(dbString,  Estimate.GetWorkOrderID(dbString, WO_Estimate_ID)))
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.RepairOrder_Parts);
				}
				else
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.WorkOrder_Parts);
				}
			}
			// Both lock states are read from the database for the target estimate, not from the
			// bItemIsLocked and bWO_IsLocked fields, because no record may be loaded yet.
			bool itemIsLocked = Estimate.ShouldItemBeLocked(dbString, WO_Estimate_ID);
			bool workorderIsLocked = Overview.ShouldWorkOrderBeLocked(dbString,  Estimate.GetWorkOrderID(dbString, WO_Estimate_ID));

			//if WO is locked
			//throw error
			if(workorderIsLocked)
			{
				throw new ApplicationException("db700");
			}

			//If WO is not locked
			//Woid is ok to edit When Inspected
			//or this item is not locked
			if(workorderIsLocked || ! objSec.CanEditWhenInspected)
			{
				if(itemIsLocked)
				{
					throw new ApplicationException("db700");
				}
			}

			if(!objSec.CanCreate)
			{
				throw new ApplicationException("sec102");
			}
			if(Tools_ID > 0)
			{
				ActuallyAdd(Tools_ID, WO_Estimate_ID);
			}
		}
		/// <summary>
		/// Same checks as the two-argument overload, then creates a blank row under the estimate.
		/// For example, AddNew(42) calls LoadInfo(0, 42, true), which inserts a row with fid 42.
		/// </summary>
		public void AddNew(long WO_Estimate_ID)
		{
			if(objSec == null)
			{
				if(Overview.IsRepairOrder(dbString,  Estimate.GetWorkOrderID(dbString, WO_Estimate_ID)))
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.RepairOrder_Parts);
				}
				else
				{
					objSec = new Security_Base(dbString, strUserName, EBis_Sections.WorkOrder_Parts);
				}
			}
			bool itemIsLocked = Estimate.ShouldItemBeLocked(dbString, WO_Estimate_ID);
			bool workorderIsLocked = Overview.ShouldWorkOrderBeLocked(dbString,  Estimate.GetWorkOrderID(dbString, WO_Estimate_ID));

			//if WO is locked
			//throw error
			if(workorderIsLocked)
			{
				throw new ApplicationException("db700");
			}

			//If WO is not locked
			//Woid is ok to edit When Inspected
			//or this item is not locked
			if(workorderIsLocked || ! objSec.CanEditWhenInspected)
			{
				if(itemIsLocked)
				{
					throw new ApplicationException("db700");
				}
			}

			if(!objSec.CanCreate)
			{
				throw new ApplicationException("sec102");
			}
			if(WO_Estimate_ID > 0)
			{
				LoadInfo(0, WO_Estimate_ID, true);
			}
		}

		/// <summary>
		/// Copies a tool master record into a new WO_Tools row under the estimate; throws db670
		/// when the tool id is not found.
		/// </summary>
		private void ActuallyAdd(long Tools_ID, long WO_Estimate_ID)
		{
			Tool objItem = new Tool(dbString, objSec.UserName, "");
			objItem.Load(Tools_ID);
			if(objItem.DidFindRecord)
			{
				if(IsLoaded)
				{
					SaveInfo();
					ds.Clear();
				}
				JustLoadedRecord();

				// A new adapter is built for this insert and disposed at the end, which leaves da
				// null for the next load.
				da = new SqlDataAdapter("", dbString);
				da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "WO_Tools_SelectID";
				da.SelectCommand.Parameters.Add("@id", Convert.ToInt64(0));

				da.Fill(ds);
				IsLoaded = true;

				SetFieldtoBlank blank = new SetFieldtoBlank();
				DataRow row = ds.Tables[0].NewRow();
				
				int i;
				int colCount = ds.Tables[0].Columns.Count;
				for(i=1;i<colCount; i++)
				{
					blank.SetField(ds, row, i);
				}

				row["fid"] = WO_Estimate_ID;
				row["tool_name"] = objItem.Tool_name;
				row["descrip"] = objItem.Description;
				row["model"] = objItem.Model;
				row["serial"] = objItem.Serial;
				
				// Empty date strings are not copied, so those columns keep the defaults from
				// SetFieldtoBlank.
				if(objItem.Calibration_Date != "") row["cal_date"] = objItem.Calibration_Date;
				if(objItem.Calibration_Due_Date != "") row["due_date"] = objItem.Calibration_Due_Date;
				if(objItem.Label_Date != "") row["label_date"] = objItem.Label_Date;
				row["certification"] = objItem.Certification;
				row["notes"] = objItem.Notes;
				row["date_added"] = Service.GetCurrentDateTime(dbString, "");

				ds.Tables[0].Rows.Add(row);

				IsDirty = true;
				WillInsert = true;
				SaveInfo();
				FoundRecord = true;
				DidAdd = true;
				IsDirty = false;

				//Logging
				if(!TurnOffIntegrationLogging)
				{
					// DidAdd was set just above, so the Add action is the one logged.
					if(DidAdd)
					{
						objSec.LogDatabaseTransaction("wo_tools", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Add, "");
					}
					else
					{
						objSec.LogDatabaseTransaction("wo_tools", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.View, "");
					}
				}

				// The new key becomes the value that CancelUpdate reloads.
				loadedValue = PrimaryKey;

				UpdateIfItemLocked();
				objItem.DisposeEverything();
				objItem = null;
				da.Dispose();
				da = null;
				try
				{
					loadedRecordHandler();
				}
				catch(Exception caught)
				{
					caught.ToString();
				}
			}
			else
			{
				throw new ApplicationException("db670");
			}
		}

		/// <summary>
		/// Checks the item lock, the base IsLocked flag and the delete right, in that order. It
		/// then marks row 0 deleted and saves, and finally notifies the base class through
		/// DidDeleteRecord. A row must be loaded first.
		/// </summary>
		public void Delete()
		{
			if(bItemIsLocked)
			{
				throw new ApplicationException("db700");
			}
			if(IsLocked)
			{
				throw new ApplicationException("ui100");
			}
			if(!objSec.CanDelete)
			{
				throw new ApplicationException("sec101");
			}

			// The id is stored in NewPKeyVal before deleting, so SaveInfo can pass it to the
			// deleted event; lVal keeps it for the log and for DidDeleteRecord.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long lVal = NewPKeyVal;
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();

			//Logging
			if(!TurnOffIntegrationLogging)
			{
				objSec.LogDatabaseTransaction("wo_tools", lVal.ToString(), "", "", "", "", "", (int)ActionTaken.Delete, "");
			}

			IsDirty = false;

			DidDeleteRecord(lVal);
		}
		/// <summary>
		/// Clearing IsDirty first stops Load from saving the unwanted edits before it reloads
		/// loadedValue.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(loadedValue);
		}
		#region Locks
		/// <summary>
		/// Refreshes both lock flags from the database when a record was found. An item lock is
		/// lifted when the work order is unlocked and the user can edit when inspected; for
		/// example, item locked, work order unlocked and the right held gives false.
		/// </summary>
		public void UpdateIfItemLocked()
		{
			if(FoundRecord) 
			{
				bItemIsLocked = Estimate.ShouldItemBeLocked(dbString, ForeignID_WO_Estimate_ID);
				bWO_IsLocked = Overview.ShouldWorkOrderBeLocked(dbString,  Estimate.GetWorkOrderID(dbString, ForeignID_WO_Estimate_ID));

				//if WO is not locked
				//if has security to edit when inspected
				//then this item should not be marked as locked.
				if(bWO_IsLocked == false && objSec.CanEditWhenInspected)
				{
					bItemIsLocked = false;
				}
			}
		}

		public bool Get_ItemIsLocked
		{
			get { return bItemIsLocked; }
		}
		public bool Get_WOIsLocked
		{
			get { return bWO_IsLocked; }
		}
		#endregion

		#region Sec
		/// <summary>
		/// Builds the security object straight from the caller's flag, with no database lookup,
		/// then recomputes the locks with it.
		/// </summary>
		public void SetSecurityObject(bool IsRepairOrder)
		{
			EBis_Sections section = EBis_Sections.MasterVendors;
			section = EBis_Sections.WorkOrder_Parts;
			if(IsRepairOrder)
			{
				section = EBis_Sections.RepairOrder_Parts;
			}
			objSec = new Security_Base(dbString, strUserName, section);
			UpdateIfItemLocked();
		}

		/// <summary>
		/// The four permission properties pass straight through to the security object, so they
		/// need it to exist.
		/// </summary>
		public bool CanEdit
		{
			get { return objSec.CanEdit; }
		}
		public bool CanView
		{
			get { return objSec.CanView; }
		}
		public bool CanCreate
		{
			get { return objSec.CanCreate; }
		}
		public bool CanDelete
		{
			get { return objSec.CanDelete; }
		}
		#endregion
		#endregion

		#region "Accessor methods"
		#region Properties External
		public long	ForeignID_WO_Estimate_ID 
		{
			get 
			{
				try 
				{
					// Returns 0 when no table or row is loaded.
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]); 
				}
				catch(InvalidCastException caught) 
				{ 
					caught.ToString();
					// A value that cannot convert, such as DBNull, is replaced in the row by 0 and
					// 0 is returned; the row itself is changed but IsDirty is not set.
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				// Every setter below runs these guards in the same order (item lock db700,
				// IsLocked ui100, edit right sec100) before touching row 0 and setting IsDirty.
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// IsNumeric comes from the base class; a value it rejects raises ui102.
				if(! IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["fid"] = value; IsDirty = true; 
			}
		}
		
		public string Tool_Name
		{
			get
			{
				// Text getters return "" when nothing is loaded rather than throwing.
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["tool_name"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// The length is checked before trimming, so a 50-character value is rejected even
				// if trimming would shorten it; at most 49 characters pass.
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["tool_name"] = value.Trim(); IsDirty = true;
			}
		}
		
		public string Date_Added
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				// Dates are read and written through LoadSaveDate as strings, and the date setters
				// below apply no length check.
				return LoadSaveDate.GetDate(ds, 0, "date_added");
			}
		}
		
		public string Description
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["descrip"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// Only a string of 1073741823 characters or more is rejected here.
				if(value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["descrip"] = value.Trim(); IsDirty = true;
			}
		}
		
		public string Model
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["model"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["model"] = value.Trim(); IsDirty = true;
			}
		}
		
		public string SerialNumber
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["serial"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["serial"] = value.Trim(); IsDirty = true;
			}
		}
		
		public string Calibration_Date
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return LoadSaveDate.GetDate(ds, 0, "cal_date");
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				
				LoadSaveDate.SetDate(ds, 0, "cal_date", value);
				IsDirty = true;
			}
		}
		
		public string Calibration_Due_Date
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return LoadSaveDate.GetDate(ds, 0, "due_date");
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				
				LoadSaveDate.SetDate(ds, 0, "due_date", value);
				IsDirty = true;
			}
		}
		
		public string Label_Date
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return LoadSaveDate.GetDate(ds, 0, "label_date");
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "label_date", value);
				IsDirty = true;
			}
		}
		
		public string Certification
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["certification"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["certification"] = value.Trim(); IsDirty = true;
			}
		}
		
		public string Notes
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if(bItemIsLocked)
				{
					throw new ApplicationException("db700");
				}
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["notes"] = value.Trim(); IsDirty = true;
			}
		}
		

		public long PrimaryKey
		{
			get 
			{
				try 
				{
					// Returns 0 when nothing is loaded or when id does not convert to a long, for
					// example DBNull.
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]); 
				}
				catch(InvalidCastException caught) 
				{ 
					caught.ToString();
					return 0;
				}
			}
		}
		#endregion

		#region List
		/// <summary>
		/// Static helper that needs no instance: it returns the rows of the WO_Tools_ListForItem
		/// procedure for one estimate id, running it through AccessSP.Table_SP.
		/// </summary>
		public static DataTable ListForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Tools_ListForItem", cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}
		#endregion
		#endregion
	}
}
