/*
 * Keeps one purchase-order service line in memory as the first row of a DataSet table filled by a
 * stored procedure, exposes its columns as checked properties, and writes changes back through a
 * SqlDataAdapter whose commands a SqlCommandBuilder derives from the select. LoadInfo fetches or
 * creates the row and snapshots its work order and item number. Most setters edit the row and set
 * IsDirty. SaveInfo stamps the audit fields, refreshes the estimate link when the destination
 * changed, sends the changes and raises the inserted, updated or deleted event.
 * ProcessItem_Arrived checks an arrived item into stock, the shop, or an outside-service line on a
 * work or repair order, while the static helpers call stored procedures directly.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using CalvaTia.Data;
using LanraRel.Records.PO.Parts;
using LanraRel.Records.MasterParts;
using CalvaTia.Records;
using LanraRel.Security;

namespace LanraRel.Records.PO.Service
{
	/// <summary>
	/// Derives from EBisGeneral_Record, which supplies the record state used here (ds, da, IsDirty,
	/// IsLoaded, WillInsert, WillDelete) and the statics dbString, cn, NewPKeyVal and OnRowUpdated
	/// that SaveInfo relies on for inserts.
	/// </summary>
	public class Service:EBisGeneral_Record
	{
		/// <summary>
		/// Backing fields for the custom event accessors below. Each stays null until a handler is
		/// added, which is why the raising code either checks for null or catches the exception
		/// that invoking a null delegate throws.
		/// </summary>
		private InsertedRecord Inserted_Record_Event;
		private UpdatedRecord Updated_Record_Event;
		private DeletedRecord Deleted_Record_Event;
		/// <summary>
		/// Table name handed to the base class's static TableNameForPKeyGet just before an insert,
		/// while the shared OnRowUpdated handler is attached to the adapter.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Permission and audit helper bound to the purchase-order section. The setters, AddNew and
		/// Delete consult its Can* flags, and loads, saves and deletes write audit entries through
		/// LogDatabaseTransaction.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;
		private AddedServiceRecord Added_ServiceRecord_Event;
		private ArrivedDestination ArrivedDestination_Event;
		private GeneralDelegate EPAChargeNotAdded_Event;
		/// <summary>
		/// Work order and item number captured at the end of LoadInfo. SaveInfo compares the
		/// current values against them to decide whether to ask the database for a new
		/// WO_Estimate_ID, and they are refreshed only on load.
		/// </summary>
		private int strPreviousItemNum = 0;
		private string strPreviousDestNum = "";
		private RefreshWORO Refresh_WORO_Event;
		private PrintSingleLabel Print_SingleLabel_Event;

		#region delegate event handlers
		/// <summary>
		/// Each event uses explicit add and remove accessors that combine handlers into the private
		/// field, so the class raises it by invoking that field directly. Inserted_Record receives
		/// the new primary key after SaveInfo inserts a row.
		/// </summary>
		public event InsertedRecord Inserted_Record
		{
			add
			{
				Inserted_Record_Event = (InsertedRecord) Delegate.Combine(Inserted_Record_Event, value);
			}
			remove
			{
				Inserted_Record_Event = (InsertedRecord) Delegate.Remove(Inserted_Record_Event, value);
			}
		}

		/// <summary>
		/// Raised by SaveInfo after a plain update, with the row's id.
		/// </summary>
		public event UpdatedRecord Updated_Record
		{
			add
			{
				Updated_Record_Event = (UpdatedRecord) Delegate.Combine(Updated_Record_Event, value);
			}
			remove
			{
				Updated_Record_Event = (UpdatedRecord) Delegate.Remove(Updated_Record_Event, value);
			}
		}

		/// <summary>
		/// Raised by SaveInfo after a delete, with the key that Delete stored in NewPKeyVal.
		/// </summary>
		public event DeletedRecord Deleted_Record
		{
			add
			{
				Deleted_Record_Event = (DeletedRecord) Delegate.Combine(Deleted_Record_Event, value);
			}
			remove
			{
				Deleted_Record_Event = (DeletedRecord) Delegate.Remove(Deleted_Record_Event, value);
			}
		}

		/// <summary>
		/// Raised by AddNew once the new row has been inserted, filled in and saved a second time.
		/// </summary>
		public event AddedServiceRecord Added_ServiceRecord
		{
			add
			{
				Added_ServiceRecord_Event = (AddedServiceRecord) Delegate.Combine(Added_ServiceRecord_Event, value);
			}
			remove
			{
				Added_ServiceRecord_Event = (AddedServiceRecord) Delegate.Remove(Added_ServiceRecord_Event, value);
			}
		}

		/// <summary>
		/// Raised by ProcessItem_Arrived after an item has been recorded at its destination.
		/// </summary>
		public event ArrivedDestination Arrived_Destination
		{
			add
			{
				ArrivedDestination_Event = (ArrivedDestination) Delegate.Combine(ArrivedDestination_Event, value);
			}
			remove
			{
				ArrivedDestination_Event = (ArrivedDestination) Delegate.Remove(ArrivedDestination_Event, value);
			}
		}

		/// <summary>
		/// Raised when ProcessItem_Arrived passes a nonzero EPA charge and the work order does not
		/// accept it.
		/// </summary>
		public event GeneralDelegate EPAChargeNotAdded
		{
			add
			{
				EPAChargeNotAdded_Event = (GeneralDelegate) Delegate.Combine(EPAChargeNotAdded_Event, value);
			}
			remove
			{
				EPAChargeNotAdded_Event = (GeneralDelegate) Delegate.Remove(EPAChargeNotAdded_Event, value);
			}
		}

		/// <summary>
		/// Raised after a work-order or repair-order check-in with the work order id and the
		/// estimate id.
		/// </summary>
		public event RefreshWORO Refresh_WORO
		{
			add
			{
				Refresh_WORO_Event = (RefreshWORO) Delegate.Combine(Refresh_WORO_Event, value);
			}
			remove
			{
				Refresh_WORO_Event = (RefreshWORO) Delegate.Remove(Refresh_WORO_Event, value);
			}
		}

		/// <summary>
		/// Asked to print one label when ProcessItem_Arrived is called with PrintLabels set; the
		/// arguments carry part, serial, purchase order, lot, location, shelf life, destination and
		/// condition.
		/// </summary>
		public event PrintSingleLabel Print_SingleLabel
		{
			add
			{
				Print_SingleLabel_Event = (PrintSingleLabel) Delegate.Combine(Print_SingleLabel_Event, value);
			}
			remove
			{
				Print_SingleLabel_Event = (PrintSingleLabel) Delegate.Remove(Print_SingleLabel_Event, value);
			}
		}
		#endregion

		/// <summary>
		/// Reads no record; call Load or AddNew afterwards. The connection string goes into the
		/// static dbString, so SaveInfo and ProcessItem_Arrived, which read that field, use
		/// whatever string the most recently constructed record set.
		/// </summary>
		public Service(string ConnectionString, string UserName)
		{
			ds = new System.Data.DataSet();
		
			//Initial point for Database String and Creating Local Database String
			EBisGeneral_Record.dbString = ConnectionString;
			Set_UserID(UserName);
			// Permissions for this user in the purchase-order section; every Can* check in this
			// class goes through this object.
			objSec = new LanraRel.Security.Security_Base(ConnectionString,UserName,EBis_Sections.PurchaseOrders);
		
			//Creates main table that will be used from Database using a select statement
			tblName = "PO_Service";

			// These handlers let the base class's force-save path reload this record by its key
			// and save it again. SaveInfo calls ForceSave when an update touched no rows.
			this.ReloadInfo_ForForceSave +=new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave +=new GeneralDelegate(SaveInfoForForceSave);
		}

		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}

		#region define public procedures
		/// <summary>
		/// Loads an existing record by id without creating one. If no row matches, the record stays
		/// empty and the getters return blanks and zeros.
		/// </summary>
		public void Load(long val)
		{
			//Load the main data record
			LoadInfo(val,false,0);
		}

		/// <summary>
		/// Central loader used by Load and AddNew. With CreateIfNotExist set and no matching row,
		/// it builds a blank row tied to ForeignID and inserts it at once, so the caller ends up
		/// with a saved row that has a database id.
		/// </summary>
		private void LoadInfo(long id, bool CreateIfNotExist, long ForeignID)
		{
			// Pending edits to the previously loaded row are saved before the DataSet is cleared,
			// so switching records does not drop them. CancelUpdate clears IsDirty first to avoid
			// this save.
			if(IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();
			// A fresh adapter is made on each load. Its select command is what SqlCommandBuilder
			// later uses to derive the insert, update and delete commands.
			da = new System.Data.SqlClient.SqlDataAdapter("",EBisGeneral_Record.dbString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "PO_Service_Select";
			da.SelectCommand.Parameters.Add("@id",id);
			da.Fill(ds);
			IsLoaded = true;
			if(ds.Tables[0].Rows.Count == 0)
			{
				if(CreateIfNotExist)
				{
					SetFieldtoBlank clsSetField = new SetFieldtoBlank();
					DataRow drNew = ds.Tables[0].NewRow();
					// Column 0 is left alone; SetFieldtoBlank fills every later column of the new
					// row before fid is set.
					for(int i = 1; i < ds.Tables[0].Columns.Count; i++)
					{
						clsSetField.SetField(ds,drNew,i);
					}
					drNew["fid"] = ForeignID;
					ds.Tables[0].Rows.Add(drNew);
					// Marking the row dirty and as an insert makes the SaveInfo call below write
					// it immediately; afterwards the row carries the key taken from NewPKeyVal.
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
			// Cleared because after the fill, or after the create path's save, the row matches the
			// database.
			IsDirty = false;
			if(FoundRecord)
			{
				// Audit entry: Add when this call created the row, View otherwise. Nothing is
				// logged when no row was found.
				if(DidAdd)
				{
					this.objSec.LogDatabaseTransaction("po_service",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",Convert.ToInt32(ActionTaken.Add),"");
				}
				else
				{
					this.objSec.LogDatabaseTransaction("po_service",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",Convert.ToInt32(ActionTaken.View),"");
				}
			}
			// Snapshot for SaveInfo's estimate-link check, taken after any insert. Example: AddNew
			// inserts a blank row, so the snapshot holds an empty work order and item 0; when
			// AddNew then sets a work order with item 2 and saves, both differ and a new
			// WO_Estimate_ID is looked up.
			strPreviousDestNum = this.WorkOrderNumber;
			strPreviousItemNum = this.ItemNumber;
			// Remembered so CancelUpdate can reload the same record.
			this.loadedValue = this.PrimaryKey;
		}

		/// <summary>
		/// Writes the in-memory row back only when IsDirty is set; otherwise it returns without
		/// touching the database. After sending changes it raises one of the inserted, deleted or
		/// updated events, chosen by WillInsert first and WillDelete second.
		/// </summary>
		public void SaveInfo()
		{
			if(IsDirty)
			{
				//Update the SaveInfo if needed
				if(!WillDelete && ds.Tables[0].Rows.Count != 0)
				{
					Last_Modified = DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = this.lngUserID;
				}

				//Update the wo_estimate_id
				if(!WillDelete)
				{
					// Stock lines have no work order estimate. For other destinations, a change to
					// work order number or item since load triggers a database lookup, and only a
					// positive id replaces the stored WO_Estimate_ID, so a result of 0 keeps the
					// old link.
					if(this.DestinationType != "Stock")
					{
						if(this.strPreviousItemNum != this.ItemNumber || this.strPreviousDestNum != this.WorkOrderNumber)
						{
							long lng_ServiceUpdate = GetNew_WO_Estimate_ID(EBisGeneral_Record.dbString,this.ForeignID,this.WorkOrderNumber,this.ItemNumber);
							if(lng_ServiceUpdate > 0)
							{
								this.WO_Estimate_ID = lng_ServiceUpdate;
							}
						}
					}
				}

				bool DidUpdate = false;
				// The builder must exist before da.Update so the adapter has insert, update and
				// delete commands generated from its select.
				SqlCommandBuilder cmdBldr = new SqlCommandBuilder(da);
				if (WillInsert) 
				{
					// Insert setup places the table name, the shared row-updated handler and the
					// connection on base-class statics; the new key is then read from NewPKeyVal,
					// and the handler is removed and the connection closed after the update.
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn = cmdBldr.GetUpdateCommand().Connection;
				}
				// GetChanges returns null when no row has a pending change; then nothing is sent,
				// DidUpdate stays false and no event fires.
				DataSet DataSetTemp = ds.GetChanges();
				if(DataSetTemp!=null)
				{
					DidUpdate = true;
					try
					{
						da.Update(DataSetTemp);
						DidSave = true;
						if(WillInsert)
						{
							// The inserted row's id is overwritten with NewPKeyVal before
							// AcceptChanges, so PrimaryKey and the audit entry see the database
							// key.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
					
						// AcceptChanges marks rows unchanged and removes a deleted row, which is
						// why the Modify audit entry is guarded by the row count.
						ds.AcceptChanges();
						if(!WillDelete)
						{
							if(ds.Tables[0].Rows.Count > 0)
							{
								this.objSec.LogDatabaseTransaction("po_service",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",Convert.ToInt32(ActionTaken.Modify),"");
							}
						}
					}
					catch(DBConcurrencyException e)
					{
						// On a concurrency conflict the dirty flag is cleared first. An update
						// that affected no rows is retried through the base class's ForceSave, a
						// failed delete throws with code db669, and anything else is rethrown with
						// the message and stack trace appended.
						IsDirty = false;
						if(e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
						{
							ForceSave();
						}
						else
						{
							if(e.Message.IndexOf("DeleteCommand")>=0)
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
				// DidUpdate is true whenever changes were sent, even when the concurrency path
				// ran, so the matching event below is still raised.
				if(DidUpdate)
				{
					if(WillInsert)
					{
						// Removing the handler keeps later updates on this adapter from running
						// the insert hook again.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
						EBisGeneral_Record.cn.Close();
						WillInsert = false;
						DidInsert = true;
						try
						{
							// Invoking a delegate with no subscribers throws
							// NullReferenceException, which these catches absorb.
							this.Inserted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException){}
					}
					else
					{
						if(WillDelete == true)
						{
							WillDelete = false;
							try
							{
								// NewPKeyVal here holds the id that Delete stored before marking
								// the row deleted.
								this.Deleted_Record_Event(EBisGeneral_Record.NewPKeyVal);
							}
							catch(NullReferenceException){}
						}
						else
						{
							try
							{
								this.Updated_Record_Event(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
							}
							catch(NullReferenceException){}
						}
					}
				}
			
				IsDirty = false;
			}
		}

		/// <summary>
		/// Creates a new service line under the purchase-order record foreignid. It inserts a blank
		/// row first to obtain an id, then sets every field through the normal setters and saves
		/// again as an update. A foreignid of 0 does nothing and raises no event, and without
		/// create permission it throws sec102 before anything is written.
		/// </summary>
		public void AddNew(long foreignid, string destinationtype, string workorder, int item, string stock_owner,
			string partnumber, string oldserial, double labor_charge, double parts_charge,
			bool tax_labor, bool tax_parts, double labor_cost, double parts_cost, double ship_out, double ship_in,
			string workdescription, double mparts_cost, double mparts_retail, string mparts_location, string date_estimate_arrival)
		{
			if(!objSec.CanCreate)
			{
				throw new ApplicationException("sec102");
			}
			if(foreignid != 0)
			{
				// Loading id 0 with CreateIfNotExist relies on no row having that id, so the
				// create branch inserts a blank row linked to foreignid.
				this.LoadInfo(0,true,foreignid);
				// These go through the normal setters, so the lock, edit-permission and length
				// checks apply; an exception here leaves the blank row already inserted.
				this.DestinationType = destinationtype;
				this.WorkOrderNumber = workorder;
				this.ItemNumber = item;
				this.PartNumber = partnumber;
				this.OldSerialNumber = oldserial;
				this.Labor_Charge_ToCustomer = labor_charge;
				this.Parts_Charge_ToCustomer = parts_charge;
				this.Tax_Labor = tax_labor;
				this.Tax_Parts = tax_parts;
				this.Vendor_Labor_Charge = labor_cost;
				this.Vendor_Parts_Charge = parts_cost;
				this.Shipping_In = ship_in;
				this.Shipping_Out = ship_out;
				this.WorkDescription = workdescription;
				this.StockOwner = stock_owner;
				this.MParts_Cost = mparts_cost;
				this.MParts_Retail = mparts_retail;
				this.MParts_Location = mparts_location;
				this.Date_ArrivalEstimate = date_estimate_arrival;
				// This save updates the freshly inserted row. Because the load snapshot held the
				// blank work order and item, a non-Stock destination also gets its WO_Estimate_ID
				// looked up here.
				SaveInfo();
				try
				{
					this.Added_ServiceRecord_Event();
				}
				catch(NullReferenceException){}
			}
		}

		/// <summary>
		/// Deletes the loaded row. Requires a loaded row and delete permission, and throws sec101
		/// otherwise.
		/// </summary>
		public void Delete()
		{
			if(!objSec.CanDelete)
			{
				throw new ApplicationException("sec101");
			}
			// The id goes into the static NewPKeyVal so SaveInfo's deleted event can report it,
			// and into tempVal for the audit entry and DidDeleteRecord after the save.
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long tempVal = EBisGeneral_Record.NewPKeyVal;
			DidInsert = false;
			// Clearing WillInsert and setting WillDelete steers SaveInfo past the audit stamp and
			// the estimate lookup and into the delete branch.
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();
			this.objSec.LogDatabaseTransaction("po_service",tempVal.ToString(),"","","","","",Convert.ToInt32(ActionTaken.Delete),"");
			this.IsDirty = false;
			this.DidDeleteRecord(tempVal);
		}

		/// <summary>
		/// Discards unsaved edits. IsDirty is cleared first so the reload does not save them, and
		/// then the last loaded key is read again from the database.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(this.loadedValue);
		}
		#endregion


		#region define Access properties
		///<summary>
		///Returns if the user can edit a service record
		///</summary>
		public bool CanEdit{
			get{return objSec.CanEdit;}
		}
		///<summary>
		///Returns if the user can view service record information
		///</summary>
		public bool CanView{
			get{return objSec.CanView;}
		}
		///<summary>
		///Returns if the user can create a service record
		///</summary>
		public bool CanCreate{
			get{return objSec.CanCreate;}
		}
		///<summary>
		///Returns if the user can delete a service record
		///</summary>
		public bool CanDelete{
			get{return objSec.CanDelete;}
		}
		/// <summary>
		/// ForeignID is the ID number of the record to tie back to
		/// in the PO_Overview.  (read-write property)
		/// </summary>
		public long ForeignID 
		{
			get
			{
				try
				{
					// Getter pattern used by the numeric and boolean properties: no table or no
					// row gives the default. A DBNull or other value that Convert cannot cast
					// raises InvalidCastException, and the catch writes the default back into the
					// row and returns it. That write changes the row without setting IsDirty.
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				// Setter checks run in a fixed order: lock (ui100), edit permission (sec100), then
				// IsNumeric (ui102). They write to the first row directly, so a row must be
				// loaded.
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}

		}
		/// <summary>
		/// Advises that the service order is for a Repair Order.  (read-only property)
		/// </summary>
		public bool Get_IsRO
		{
			get
			{
				// Exact, case-sensitive comparison against the stored destination text.
				if(this.DestinationType == "Repair Order")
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
		/// DestinationType is the type of destination for the Service
		/// Item.  The valid types are 'Stock', 'Shop', 'Work Order' and
		/// 'Repair Order' (read-write property)
		/// </summary>
		public string DestinationType
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["destination"].ToString();
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// Length is checked before trimming, so the limit is 49 characters including
				// surrounding spaces. A 50-character value is rejected with ui101 even if trimming
				// would shorten it.
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["destination"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// WorkOrderNumber is the number of the Work Order or
		/// Repair Order for the Service Destination.  (read-write
		/// property)
		/// </summary>
		public string WorkOrderNumber
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["work_order"].ToString();
			}
			set
			{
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

				ds.Tables[0].Rows[0]["work_order"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// ItemNumber is the item number for the Work Order or
		/// Repair Order.  (read-write property)
		/// </summary>
		public int ItemNumber
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt32(ds.Tables[0].Rows[0]["item_num"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["item_num"] = 0;
					return 0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["item_num"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// StockOwner is the business partner that the stock
		/// belongs to.  (read-write property)
		/// </summary>
		public string StockOwner
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				string strT = ds.Tables[0].Rows[0]["owner"].ToString();
				// An empty owner reads as STOCK, and the setter stores STOCK for blank input, so
				// the two agree. ProcessItem_Arrived leaves STOCK and SHOP out of the history
				// wording.
				if(strT == "")
				{
					strT = "STOCK";
				}
				return strT;
			}
			set
			{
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
				string strTemp = value.Trim();
				if(strTemp == "")
				{
					strTemp = "STOCK";
				}
				ds.Tables[0].Rows[0]["owner"] = strTemp;
				IsDirty = true;
			}
		}
		/// <summary>
		/// FullDestinationWording returns concatenanted information about
		/// the Service Order.  It combines DestinationType + WorkOrderNumber +
		/// ItemNumber.  Example:  WorkOrderNumber 'WO 000001' and ItemNumber '1'
		/// would return 'WO 000001-1'.
		/// (read-only property)
		/// </summary>
		public string FullDestinationWording
		{
			get
			{
				// Recomputed on every read from the current destination, work order and item.
				return Parts.Parts.MakeFullDestinationWording(DestinationType,WorkOrderNumber,ItemNumber);
			}
		}

		/// <summary>
		/// PartNumber is the part number for the item being serviced. 
		/// (read-write property)
		/// </summary>
		public string PartNumber
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["part_number"].ToString();
			}
			set
			{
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

				ds.Tables[0].Rows[0]["part_number"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// OldSerialNumber is the serial from the other direct exchange part.
		/// (read-write property)
		/// </summary>
		public string OldSerialNumber
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["old_sn"].ToString();
			}
			set
			{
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

				ds.Tables[0].Rows[0]["old_sn"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// WorkDescription is the text notes for the Service.  This will
		/// get passed to the shop work order for repairs to allow the repair
		/// facility to understand what the unit needs.
		/// (read-write property)
		/// </summary>
		public string WorkDescription
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// The limit here is 3999: values of 3999 characters or more are rejected, again
				// measured before trimming.
				if(value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// Labor_Charge_ToCustomer is the value of the charge to the customer
		/// for the labor.
		/// (read-write property)
		/// </summary>
		public double Labor_Charge_ToCustomer
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["labor"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["labor"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["labor"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		///Parts_Charge_ToCustomer is the value of the charge to the customer
		/// for the parts.
		/// (read-write property)
		/// </summary>
		public double Parts_Charge_ToCustomer
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["parts"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["parts"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["parts"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Shipping_In is the value for the cost of Shipping in - charged
		/// to the customer.
		/// (read-write property)
		/// </summary>
		public double Shipping_In
		{
			get
			{
				try
				{

					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["ship_in"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ship_in"] = 0;
					return 0.0;
				}
				
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["ship_in"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Shipping_Out is the value for the cost of Shipping out - charged
		/// to the customer.
		/// (read-write property)
		/// </summary>
		public double Shipping_Out
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["ship_out"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ship_out"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["ship_out"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Date_ArrivalEstimate is the estimated date that the service item
		/// will arrive at the shop at a later date.
		/// (read-write property)
		/// </summary>
		public string Date_ArrivalEstimate
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				// Reading and writing go through LoadSaveDate, so the string format is whatever
				// that helper produces and accepts; the setter has no length or format check of
				// its own.
				return LoadSaveDate.GetDate(ds,0,"estimate_arrival");
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds,0,"estimate_arrival",value);
				IsDirty = true;
			}
		}
		/// <summary>
		/// MParts_Cost is the value for the cost of material parts.
		/// (read-write property)
		/// </summary>
		public double MParts_Cost
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["mparts_cost"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["mparts_cost"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["mparts_cost"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// MParts_Retail is the value for the cost of material parts - charged
		/// to the customer.
		/// (read-write property)
		/// </summary>
		public double MParts_Retail
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["mparts_retail"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["mparts_retail"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["mparts_retail"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// MParts_Location is the warehouse location of the part.
		/// (read-write property)
		/// </summary>
		public string MParts_Location
		{
			get
			{
				if(ds.Tables.Count == 0) return "";
				if(ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["mparts_location"].ToString();
			}
			set
			{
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

				ds.Tables[0].Rows[0]["mparts_location"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// Vendor_Labor_Charge is the value of the charge from the vendor
		/// for the labor.
		/// (read-write property)
		/// </summary>
		public double Vendor_Labor_Charge
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["vendor_labor"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["vendor_labor"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["vendor_labor"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Vendor_Parts_Charge is the value of the charge from the vendor
		/// for the parts.
		/// (read-write property)
		/// </summary>
		public double Vendor_Parts_Charge
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0.0;
					if(ds.Tables[0].Rows.Count == 0) return 0.0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["vendor_parts"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["vendor_parts"] = 0;
					return 0.0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["vendor_parts"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// IsProcessed shows if the item has been processed.  It will 'appear'
		/// to have been processed if it is a 'Work Order' or 'Repair Order'
		/// (if it shows up in the Work Shop).
		/// (read-write property)
		/// </summary>
		public bool IsProcessed
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return false;
					if(ds.Tables[0].Rows.Count == 0) return false;
					// DBNull ends in the catch, which stores false in the row.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_proc"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["is_proc"] = false;
					return false;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["is_proc"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Tax_Labor shows if the Service Item is taxable from a customer
		/// perspective.
		/// (read-write property)
		/// </summary>
		public bool Tax_Labor
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return false;
					if(ds.Tables[0].Rows.Count == 0) return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_labor"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tax_labor"] = false;
					return false;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["tax_labor"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Tax_Parts shows if the Service Item is taxable from a customer
		/// perspective.
		/// (read-write property)
		/// </summary>
		public bool Tax_Parts
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return false;
					if(ds.Tables[0].Rows.Count == 0) return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_parts"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tax_parts"] = false;
					return false;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["tax_parts"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// WO_Estimate_ID is the ID reference that the workshop paperwork tracks 
		/// the service item back to.
		/// (read-write property)
		/// </summary>
		public long WO_Estimate_ID
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					// SaveInfo also writes this field when the work order or item changed since
					// load.
					return Convert.ToInt64(ds.Tables[0].Rows[0]["wo_estimate_id"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["wo_estimate_id"] = 0;
					return 0;
				}
			}
			set
			{
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["wo_estimate_id"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Last_Modified is the date of when the service record
		/// was last changed.
		/// (read-write property)
		/// </summary>
		public DateTime Last_Modified
		{
			get
			{
				// This getter has no guards: it needs a loaded row with a non-null value, because
				// Convert.ToDateTime throws on DBNull.
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Last_Modified_User is the last user id of the user that
		/// modified the record.
		/// (read-write property)
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}

			}
			set
			{
				// No lock or permission check here, so SaveInfo can stamp the user even on a
				// record the user could not edit through the other setters.
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Last_Modified_Program is a numeric value which tells where
		/// the record was last modified.
		/// (read-write property)
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}

			}
			set
			{
				if(!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// PrimaryKey is the ID number of the record.  (read-only property)
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0) return 0;
					if(ds.Tables[0].Rows.Count == 0) return 0;
					// Read-only. Returns 0 both with no row and when the id cannot be converted,
					// without writing anything back. After an insert it holds the key SaveInfo
					// copied from NewPKeyVal.
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(System.InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion

		#region available procedures
		/// <summary>
		/// ProcessItem_Arrived saves the Service Item and it processes it if
		/// it is needed.  It will add it a Stock Item, Shop Item or one of the 
		/// OSR Repair Item or Work Order Item.
		/// </summary>
		public void ProcessItem_Arrived(string NewSerialNumber, string PartCondition, bool PrintLabels,
			bool PO_Labels_WORO, double EPACharge)
		{
			// Convenience overload: it reads the parent purchase order named by ForeignID for its
			// location, company, vendor, order date and inspection details, then runs the full
			// overload.
			string strLocationID = "";
			PO_Overview clsPO = new PO_Overview(EBisGeneral_Record.dbString,"");
			clsPO.LoadFromID(this.ForeignID);
			strLocationID = clsPO.LocationID;
			// The location's option decides whether non-serialized stock is checked in as an
			// individual owner record or as a plain quantity update.
			bool blnIsIndv = LanraRel.Config.Options.IsIndividualInspection(EBisGeneral_Record.dbString,strLocationID);
			InspectionInfo inspectI = new InspectionInfo();
			// The structure is reset to defaults first, so fields not copied from the order, such
			// as lot and shelf life, keep what InitializeStructs set.
			InitializeStructs.SetInspectionInfo(ref inspectI);
			inspectI.ApprovedBy = clsPO.Inspect_Approved;
			inspectI.DateReceived = clsPO.Inspect_Date;
			inspectI.Initials = clsPO.Inspect_Initials;
			inspectI.Invoice = clsPO.Inspect_Invoice;
			inspectI.PurchaseOrder = clsPO.PurchaseOrderNumber;
			inspectI.Vendor = clsPO.Vendor;
			try
			{
				this.ProcessItem_Arrived(inspectI,clsPO.PrimaryKey,
					clsPO.Vendor,strLocationID,clsPO.CompanyName,blnIsIndv,
					NewSerialNumber,PartCondition,clsPO.Date_Ordered,
					PrintLabels,PO_Labels_WORO,EPACharge);
			}
			catch(Exception ex)
			{
				// The rethrown exception keeps the caught message and the caught exception's inner
				// exception, so callers matching on message codes such as db600 still see them.
				throw new ApplicationException(ex.Message,ex.InnerException);
			}

		}
		/// <summary>
		/// ProcessItem_Arrived saves the Service Item and it processes it if
		/// it is needed.  It will add it a Stock Item, Shop Item or one of the 
		/// OSR Repair Item or Work Order Item.
		/// </summary>
		public void ProcessItem_Arrived(InspectionInfo inspectI, long ID_PO_Overview,
			string Vendor,
			string LocationID,
			string CompanyName,
			bool IsIndivInspection,
			string NewSerialNumber,
			string PartCondition,
			string DateOrdered,
			bool PrintLabels,
			bool PO_Labels_WORO,
			double EPACharge)
		{
			//Update the PO_Overview
			bool blnIsFinished = false;
			double dblTemp = 0;
			// Default currency of the system. Costs from a purchase order in another currency are
			// converted to it at the rate for DateOrdered before they reach stock or history.
			string strDefault = LanraRel.Config.Currency_Default.GetDefault(EBisGeneral_Record.dbString);
			// Three destinations are handled: Stock, Shop, and Work Order or Repair Order. Any
			// other DestinationType, including an empty one, falls through with nothing saved or
			// raised.
			if(this.DestinationType == "Stock")
			{
				FullStockInfo fullStock = StockInfo.GetFullStockInfo(EBisGeneral_Record.dbString,LocationID,false,false,PartNumber,IsIndivInspection,false,"","");
				// A part number unknown to the master parts list is added with General.AddNew
				// before any stock is recorded.
				if(!fullStock.PartExists)
				{
					//This means not managed by the full back office.
					//Create the item for the user.
					General partRecord = new General(EBisGeneral_Record.dbString,objSec.UserName,LocationID,false,false);
					partRecord.AddNew(fullStock.PartNumber);
				}
				string CurrencyName = PO_Overview.GetCurrencyName(EBisGeneral_Record.dbString,ID_PO_Overview);
				double Vendor_Parts_Cost = this.MParts_Cost;
				double Vendor_Parts_Retail = this.MParts_Retail;
				double Vendor_Parts_Charge = this.Vendor_Parts_Charge;
				double Vendor_Labor_Charge = this.Vendor_Labor_Charge;
				// Example: for an order in a foreign currency, an MParts_Cost of 100 is converted
				// to the default currency at the DateOrdered rate. When the currencies match, all
				// four values stay as stored.
				if(CurrencyName != strDefault)
				{
					Vendor_Parts_Cost = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Parts_Cost,CurrencyName,strDefault,DateOrdered);
					Vendor_Parts_Retail = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Parts_Retail,CurrencyName,strDefault,DateOrdered);
					Vendor_Parts_Charge = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Parts_Charge,CurrencyName,strDefault,DateOrdered);
					Vendor_Labor_Charge = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Labor_Charge,CurrencyName,strDefault,DateOrdered);
				}
				// Serialized parts are added one serial at a time using NewSerialNumber.
				// Non-serialized parts add a quantity of 1, either as an individual owner record
				// or as a direct stock update at the converted cost, depending on
				// IsIndivInspection.
				if(fullStock.IsSerializedPart)
				{
					Part_Serialized aPart = new Part_Serialized();
					InitializeStructs.SetPartSerialized(ref aPart);
					aPart.PartNumber = fullStock.PartNumber;
					aPart.CustomerID = this.StockOwner;
					aPart.Condition = PartCondition;
					aPart.Location = this.MParts_Location;
					aPart.Cost = Vendor_Parts_Cost;
					aPart.Retail = Vendor_Parts_Retail;
					aPart.InspectInfo = inspectI;
					
					aPart.SerialNumber = NewSerialNumber;
					Stock_SN.AddSerialNumber(EBisGeneral_Record.dbString,LocationID,objSec.UserName,aPart,false);
					blnIsFinished = true;
				}
				else
				{
					if(IsIndivInspection)
					{
						Part_IndividualOwner aPart = new Part_IndividualOwner();
						InitializeStructs.SetPartOwner(ref aPart);
						aPart.PartNumber = this.PartNumber;
						aPart.Condition = PartCondition;
						aPart.CustomerID = this.StockOwner;
						aPart.Location = this.MParts_Location;
						aPart.Cost = Vendor_Parts_Cost;
						aPart.Retail = Vendor_Parts_Retail;
						aPart.InspectInfo = inspectI;
						aPart.Quantity = 1;
						Stock_NonSN.AddPartOwner_Record(EBisGeneral_Record.dbString,LocationID,objSec.UserName,aPart,false);
						blnIsFinished = true;
					}
					else
					{
						Stock_NonSN.UpdateStock_NonIndivInspect(EBisGeneral_Record.dbString,LocationID,objSec.UserName,this.PartNumber,1,Vendor_Parts_Cost,false,PartCondition,"");
						blnIsFinished = true;
					}
				}
				// All three Stock paths above set blnIsFinished, so the line is marked processed
				// and saved before the history entry is written.
				if(blnIsFinished)
				{
					this.IsProcessed = true;
					this.SaveInfo();
					string strWording = this.FullDestinationWording;
					if(this.DestinationType == "Stock")
					{
						// Owners other than STOCK and SHOP are appended; for example, owner C100
						// turns the wording into the destination wording followed by " (C100)".
						if(this.StockOwner != "STOCK" && this.StockOwner != "SHOP") strWording += " (" + this.StockOwner + ")";
					}
					ArriveHistory.AddToArriveHistory(EBisGeneral_Record.dbString,LocationID,ID_PO_Overview,this.PrimaryKey,this.PartNumber,
						objSec.UserName,
						this.OldSerialNumber,
						NewSerialNumber,
						strWording,
						Vendor_Parts_Charge,
						Vendor_Labor_Charge,
						PrintLabels,CompanyName, inspectI.PurchaseOrder, inspectI.Lot,this.MParts_Location,
						inspectI.Invoice, inspectI.ShelfLife);
					// Printing needs both the caller's flag and a subscriber. The label uses the
					// stock master's part number and description.
					if(PrintLabels && Print_SingleLabel_Event != null)
					{
						Print_SingleLabel_Event(fullStock.PartNumber, fullStock.Description, NewSerialNumber, inspectI.PurchaseOrder, inspectI.Lot,
							this.MParts_Location, inspectI.ShelfLife, "Stock", "", "", "",
							1, PartCondition);
					}
					try
					{
						// Catching every exception means a missing subscriber and any failure
						// inside a handler are both ignored, after the check-in has already been
						// saved.
						ArrivedDestination_Event();
					}
					catch(Exception)
					{
					}
				}
			}
			else if(this.DestinationType == "Shop")
			{
				// The Shop path marks the line processed and saves before anything else. It
				// records vendor charges in history but adds no stock and prints no label.
				this.IsProcessed = true;
				this.SaveInfo();
				string CurrencyName = PO_Overview.GetCurrencyName(EBisGeneral_Record.dbString,ID_PO_Overview);
				double Vendor_Parts_Charge = this.Vendor_Parts_Charge;
				double Vendor_Labor_Charge = this.Vendor_Labor_Charge;
				if(CurrencyName != strDefault)
				{
					Vendor_Parts_Charge = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Parts_Charge,CurrencyName,strDefault,DateOrdered);
					Vendor_Labor_Charge = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Labor_Charge,CurrencyName,strDefault,DateOrdered);
				}
				string strWording = this.FullDestinationWording;
				ArriveHistory.AddToArriveHistory(EBisGeneral_Record.dbString,LocationID,ID_PO_Overview,this.PrimaryKey,this.PartNumber,
					objSec.UserName,
					this.OldSerialNumber,
					NewSerialNumber,
					strWording,
					Vendor_Parts_Charge,
					Vendor_Labor_Charge,
					false,"","","","",
					inspectI.Invoice,"");
				// Here the event is null-checked instead of wrapped, so an exception from a
				// handler reaches the caller after history is written.
				if(ArrivedDestination_Event != null)
				{
					ArrivedDestination_Event();
				}
			}
			else if(this.DestinationType == "Work Order" || this.DestinationType == "Repair Order")
			{
				double Vendor_Parts_Charge = this.Vendor_Parts_Charge;
				double Vendor_Labor_Charge = this.Vendor_Labor_Charge;
				string CurrencyName = PO_Overview.GetCurrencyName(EBisGeneral_Record.dbString,ID_PO_Overview);
				bool blnIsRO = false;
				if(this.DestinationType == "Repair Order") blnIsRO = true;
				// The work order is found by location, company, number and the repair-order flag,
				// and then the estimate line by ItemNumber. An estimate id of 0 stops the check-in
				// with db600 before any outside-service record is touched.
				long lngWorkOrderID = LanraRel.Records.WO.Overview.GetID_FromNumber(EBisGeneral_Record.dbString,LocationID,CompanyName,this.WorkOrderNumber,blnIsRO);
				long lngEstimateID = LanraRel.Records.WO.Estimate.GotoItem_GetEstimate_ID(EBisGeneral_Record.dbString,lngWorkOrderID,this.ItemNumber);
				if(lngEstimateID == 0)
				{
					throw new ApplicationException("db600");
				}
				try
				{
					LanraRel.Records.WO.OSR aOSR = new LanraRel.Records.WO.OSR(EBisGeneral_Record.dbString,objSec.UserName,blnIsRO);
					// One outside-service line is looked up per estimate and vendor. An existing
					// one is loaded and takes this line's description and tax flags; otherwise a
					// new one is created with taxability taken from the work order.
					long lngID = LanraRel.Records.WO.OSR.GetID_ForServicePO_CheckIn(EBisGeneral_Record.dbString,lngEstimateID,Vendor);
					if(lngID == 0)
					{
						aOSR.AddNew(lngEstimateID);
						aOSR.Description = this.WorkDescription;
						aOSR.Vendor = Vendor;
						aOSR.Tax_Labor = LanraRel.Records.WO.Overview.Taxable_LaborItems_OSR(EBisGeneral_Record.dbString,lngWorkOrderID);
						aOSR.Tax_Parts = LanraRel.Records.WO.Overview.Taxable_Parts_OSR(EBisGeneral_Record.dbString,lngWorkOrderID);
					}
					else
					{
						aOSR.Load(lngID);
						if(aOSR.Description != "" || this.WorkDescription != "") aOSR.Description = this.WorkDescription;
						aOSR.Tax_Labor = this.Tax_Labor;
						aOSR.Tax_Parts = this.Tax_Parts;
					}
					// The first entry of the estimate's currency info is its currency name. When
					// it differs from the purchase order's, each amount is converted from order
					// currency to estimate currency at the DateOrdered rate.
					string EstimateName = LanraRel.Records.WO.Estimate.GetCurrencyInfoForItem(EBisGeneral_Record.dbString,lngEstimateID)[0];
					if(EstimateName != CurrencyName)
					{
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Labor_Charge_ToCustomer,CurrencyName,EstimateName,DateOrdered);
						// Only positive amounts are written, so a zero amount or a conversion
						// returning 0 leaves the outside-service line's existing value in place.
						// The unconverted branch below applies the same rule.
						if(dblTemp > 0)
						{
							aOSR.Labor_Charge = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Vendor_Labor_Charge,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							aOSR.Labor_Cost = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Parts_Charge_ToCustomer,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							aOSR.Parts_Charge = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Vendor_Parts_Charge,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							aOSR.Parts_Cost = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Shipping_In,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							aOSR.Ship_In = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,this.Shipping_Out,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							aOSR.Ship_Out = dblTemp;
						}
						// The local vendor charges are used only for the history entry and are
						// converted too, so history records them in the estimate's currency in
						// this branch.
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Parts_Charge,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							Vendor_Parts_Charge = dblTemp;
						}
						dblTemp = LanraRel.Config.Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString,Vendor_Labor_Charge,CurrencyName,EstimateName,DateOrdered);
						if(dblTemp > 0)
						{
							Vendor_Labor_Charge = dblTemp;
						}
					}
					else
					{
						if(this.Labor_Charge_ToCustomer>0)
						{
							aOSR.Labor_Charge = this.Labor_Charge_ToCustomer;
						}
						if(this.Vendor_Labor_Charge>0)
						{
							aOSR.Labor_Cost = this.Vendor_Labor_Charge;
						}
						if(this.Parts_Charge_ToCustomer>0)
						{
							aOSR.Parts_Charge = this.Parts_Charge_ToCustomer;
						}
						if(this.Vendor_Parts_Charge>0)
						{
							aOSR.Parts_Cost = this.Vendor_Parts_Charge;
						}
						if(this.Shipping_In>0)
						{
							aOSR.Ship_In = this.Shipping_In;
						}
						if(this.Shipping_Out>0)
						{
							aOSR.Ship_Out = this.Shipping_Out;
						}
					}
					// These fields are overwritten on every check-in, including the serial numbers
					// and condition from this arrival.
					aOSR.Invoice = inspectI.Invoice;
					aOSR.PartNumber = this.PartNumber;
					aOSR.PurchaseOrder_Number = inspectI.PurchaseOrder;
					aOSR.SerialNumber_New = NewSerialNumber;
					aOSR.SerialNumber_Old = this.OldSerialNumber;
					aOSR.Condition = PartCondition;
					aOSR.PO_Added = true;
					// The outside-service line is saved before this line is marked processed, so a
					// failure saving it leaves the service line unprocessed.
					aOSR.SaveInfo();
					this.IsProcessed = true;
					this.SaveInfo();
					// An EPA charge of 0 skips the call. A refused charge only raises
					// EPAChargeNotAdded and does not stop the check-in.
					if(EPACharge != 0)
					{
						bool blnCheckEPA = LanraRel.Records.WO.Overview.AddToEPACharges(EBisGeneral_Record.dbString,objSec.UserName,lngWorkOrderID,EPACharge);
						if(blnCheckEPA==false && EPAChargeNotAdded_Event != null)
						{
							EPAChargeNotAdded_Event();
						}
					}
					string strWording = this.FullDestinationWording;
					ArriveHistory.AddToArriveHistory(EBisGeneral_Record.dbString,LocationID,ID_PO_Overview,this.PrimaryKey,this.PartNumber,
						objSec.UserName,
						this.OldSerialNumber,
						NewSerialNumber,
						strWording,
						Vendor_Parts_Charge,
						Vendor_Labor_Charge,
						false,"","","","",
						inspectI.Invoice,inspectI.ShelfLife);
					if(PrintLabels && Print_SingleLabel_Event != null)
					{
						// For work and repair orders, a label also needs PO_Labels_WORO. It shows
						// the outside-service part and description and the work order number.
						if(PO_Labels_WORO)
						{
							Print_SingleLabel_Event(aOSR.PartNumber,aOSR.Description,NewSerialNumber,
								inspectI.PurchaseOrder,inspectI.Lot,MParts_Location, inspectI.ShelfLife,
								this.DestinationType,LanraRel.Records.WO.Overview.GetWorkOrderNumber(EBisGeneral_Record.dbString,lngWorkOrderID),"","",
								1,PartCondition);
						}
					}

					// The outside-service object is released before the notifications, which
					// receive only ids.
					aOSR.DisposeEverything();
					aOSR = null;
					try
					{
						ArrivedDestination_Event();
					}
					catch(Exception)
					{
					}
					try
					{
						// Refresh_WORO gets the work order and estimate ids. As with the arrived
						// event, a failure or missing subscriber is ignored.
						Refresh_WORO_Event(lngWorkOrderID,lngEstimateID);
					}
					catch(Exception)
					{
					}
				}
				catch(Exception ex)
				{
					// Any failure in the outside-service work, including coded exceptions from the
					// record classes, is wrapped again with its message kept.
					throw new ApplicationException(ex.Message,ex.InnerException);
				}
			}
		}

		#region static members
		/// <summary>
		/// Rows for the purchase-order screen, returned exactly as the stored procedure produces
		/// them for the given overview id.
		/// </summary>
		public static DataTable List_AllServiceForScreen(string ConnectionString, long ID_PO_Overview)
		{
			// Each static helper builds a parameter-only SqlCommand, passes it to AccessSP with
			// the procedure name and connection string, and disposes it afterwards.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@fid",SqlDbType.BigInt,8);
			objCommand.Parameters["@fid"].Value = ID_PO_Overview;
			DataTable objTable = AccessSP.Table_SP(ConnectionString,"PO_Service_ListForScreen",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return objTable;
		}
		/// <summary>
		/// A single subtotal computed by the stored procedure across the service lines of one
		/// purchase order.
		/// </summary>
		public static double GetSimpleServiceSubtotal(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@fid",SqlDbType.BigInt,8);
			objCommand.Parameters["@fid"].Value = ID_PO_Overview;
			double dblData = AccessSP.Double_SP(ConnectionString,"PO_Service_GetSimpleSubtotal",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return dblData;
		}
		/// <summary>
		/// Reshapes the not-checked-in rows into three columns, id, Part Number and Destination,
		/// where Destination uses the same wording rule as FullDestinationWording.
		/// </summary>
		public static DataTable List_AllServiceNotCheckedIn(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@fid",SqlDbType.BigInt,8);
			objCommand.Parameters["@fid"].Value = ID_PO_Overview;
			DataTable objTable = AccessSP.Table_SP(ConnectionString,"PO_Service_NotCheckedIn",objCommand);
			DataTable objReturn = new DataTable();
			objReturn.Columns.Add("id",Type.GetType("System.Int64"));
			objReturn.Columns.Add("Part Number",Type.GetType("System.String"));
			objReturn.Columns.Add("Destination",Type.GetType("System.String"));
			for(int i = 0; i < objTable.Rows.Count; i++)
			{
				DataRow objNewRow = objReturn.NewRow();
				objNewRow[0] = objTable.Rows[i]["id"];
				objNewRow[1] = objTable.Rows[i]["part_number"].ToString();
				objNewRow[2] = Parts.Parts.MakeFullDestinationWording(objTable.Rows[i]["destination"].ToString(),objTable.Rows[i]["work_order"].ToString(),
					Convert.ToInt32(objTable.Rows[i]["item_num"]));
				objReturn.Rows.Add(objNewRow);
			}
			return objReturn;
		}
		/// <summary>
		/// SimpleAddDestinationToPO is used to add a destination to a PO.
		/// It is simple and will verify if the PO is opened.
		/// </summary>
		public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName,
			long PO_Overview_ID, string destinationtype, string workorder, int item, string stock_owner,
			string partnumber, string oldserial, double labor_charge, double parts_charge,
			bool tax_labor, bool tax_parts, double labor_cost, double parts_cost, double ship_out, double ship_in,
			string workdescription, double mparts_cost, double mparts_retail, string mparts_location,
			string date_estimate_arrival, bool DoNotCheckIfPOExists)
		{
			// Outcome rules: a missing order returns InvalidPONumber unless DoNotCheckIfPOExists
			// is set. A status other than Open throws db800, which the outer catch turns into
			// PONotOpen, and success returns Success. Any other failure, including one from
			// AddNew, is rethrown instead of being returned as Error.
			SimpleAddDestination_Info returnValue = SimpleAddDestination_Info.Success;
			bool Check = true;
			try
			{
				if(!DoNotCheckIfPOExists && PO_Overview.DoesPOExist(ConnectionString,PO_Overview_ID) == false)
				{
					Check = false;
					returnValue = SimpleAddDestination_Info.InvalidPONumber;
				}
				if(Check)
				{
					// The status must equal Open exactly. With DoNotCheckIfPOExists set, this is
					// the only check made on the order.
					if(PO_Overview.GetStatus(ConnectionString,PO_Overview_ID) != "Open")
					{
						throw new ApplicationException("db800");
					}
					else
					{
						// A separate record object performs the add, so the caller needs no loaded
						// Service instance; its constructor also sets the static connection
						// string.
						Service objService = new Service(ConnectionString,UserName);
						try
						{
							objService.AddNew(PO_Overview_ID,destinationtype,workorder,item,stock_owner,partnumber,oldserial,
								labor_charge,parts_charge,
								tax_labor,tax_parts,labor_cost,parts_cost, ship_out,ship_in,
								workdescription, mparts_cost, mparts_retail, mparts_location, date_estimate_arrival);
						}
						catch(Exception ex)
						{
							returnValue = SimpleAddDestination_Info.Error;
							throw new ApplicationException(ex.Message,ex.InnerException);
						}
						returnValue = SimpleAddDestination_Info.Success;
					}
				}
				else
				{
					returnValue = SimpleAddDestination_Info.InvalidPONumber;
				}
			}
			catch(Exception ex)
			{
				// Matching the message text is how the closed-order case is told apart from other
				// errors.
				if(ex.Message == "db800")
				{
					returnValue = SimpleAddDestination_Info.PONotOpen;
				}
				else
				{
					returnValue = SimpleAddDestination_Info.Error;
					throw new ApplicationException(ex.Message,ex.InnerException);
				}
				Check = false;
			}
			return returnValue;
		}
		/// <summary>
		/// Looks up the estimate id for a work or repair order number and item within one purchase
		/// order. SaveInfo treats any value not above 0 as no match.
		/// </summary>
		public static long GetNew_WO_Estimate_ID(string ConnectionString, long po_overview_id, string destination_number, long destination_item)
		{
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@po_overview_id",SqlDbType.BigInt,8);
			objCommand.Parameters["@po_overview_id"].Value =po_overview_id;
			objCommand.Parameters.Add("@dest_number",SqlDbType.VarChar,50);
			objCommand.Parameters["@dest_number"].Value = destination_number;
			objCommand.Parameters.Add("@dest_item",SqlDbType.Int,4);
			objCommand.Parameters["@dest_item"].Value = destination_item;
			long dataLong = AccessSP.Long_SP(ConnectionString,"PO_Service_GetNew_WOEstimateID",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return dataLong;
		}
		/// <summary>
		/// GetNew_WO_Estimate_ID_Generic is not used for any internal EBis facet.
		/// Use for third-party applications.
		/// </summary>
		public static long GetNew_WO_Estimate_ID_Generic(string ConnectionString, string destination_number, int destination_item)
		{
			// The same lookup, keyed only by destination number and item, without a purchase
			// order.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@dest_number",SqlDbType.VarChar,50);
			objCommand.Parameters["@dest_number"].Value = destination_number;
			objCommand.Parameters.Add("@dest_item",SqlDbType.Int,4);
			objCommand.Parameters["@dest_item"].Value = destination_item;
			long dataLong = AccessSP.Long_SP(ConnectionString,"PO_Service_GetNew_WOEstimateID_Generic",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return dataLong;
		}
		/// <summary>
		/// Runs the stored procedure for one purchase order and returns its string result
		/// unchanged.
		/// </summary>
		public static string UpdateItems(string ConnectionString, long PO_ID)
		{
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@po_id",SqlDbType.BigInt,8);
			objCommand.Parameters["@po_id"].Value = PO_ID;
			string dataString = AccessSP.String_SP(ConnectionString,"PO_Service_UpdateItems",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return dataString;
		}
		public static string[] GetAircraftInformation(string ConnectionString, long PO_Service_ID)
		{
			// Five blank strings are the result when no row comes back; otherwise the first five
			// columns of the first row fill the array in order.
			string[] aircraftInfo = new string[5];
			aircraftInfo[0] = "";
			aircraftInfo[1] = "";
			aircraftInfo[2] = "";
			aircraftInfo[3] = "";
			aircraftInfo[4] = "";
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@id",SqlDbType.BigInt,8);
			objCommand.Parameters["@id"].Value = PO_Service_ID;
			DataTable objTable = AccessSP.Table_SP(ConnectionString,"PO_Service_GetAircraftInfo",objCommand);
			if(objTable.Rows.Count > 0)
			{
				aircraftInfo[0] = objTable.Rows[0][0].ToString();
				aircraftInfo[1] = objTable.Rows[0][1].ToString();
				aircraftInfo[2] = objTable.Rows[0][2].ToString();
				aircraftInfo[3] = objTable.Rows[0][3].ToString();
				aircraftInfo[4] = objTable.Rows[0][4].ToString();
			}
			objCommand.Dispose();
			objCommand = null;
			objTable.Dispose();
			objTable = null;
			return aircraftInfo;
		}
		/// <summary>
		/// ShippingReview_List is the method used to get items for the 
		/// ShippingReview utility.
		/// </summary>
		public static DataTable ShippingReview_List(string ConnectionString, long ID_PO_Overview)
		{
			// Rows for the shipping review of one purchase order, returned as the stored procedure
			// produces them.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@id",SqlDbType.BigInt,8);
			objCommand.Parameters["@id"].Value = ID_PO_Overview;
			DataTable objTable = AccessSP.Table_SP(ConnectionString,"PO_Service_ForShipping",objCommand);
			objCommand.Dispose();
			objCommand = null;
			return objTable;
		}
		/// <summary>
		/// ShippingReview_Update is used to update new Shipping Values.
		/// </summary>
		public static void ShippingReview_Update(string ConnectionString, long ID, double Value, long PO_Service_ID_ForShipUpdate)
		{
			// Sends a shipping value for the record ID together with the service line id; the
			// stored procedure decides what is updated.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@id",SqlDbType.BigInt,8);
			objCommand.Parameters.Add("@val",SqlDbType.Float,8);
			objCommand.Parameters.Add("@pos_id",SqlDbType.Float,8);
			objCommand.Parameters["@id"].Value = ID;
			objCommand.Parameters["@val"].Value = Value;
			objCommand.Parameters["@pos_id"].Value = PO_Service_ID_ForShipUpdate;
			AccessSP.NonQuery(ConnectionString,"PO_Service_ShipReview_Update",objCommand);
			objCommand.Dispose();
			objCommand = null;
		}
		/// <summary>
		/// ShippingReview_UpdatesCost is used to update costs (like labor or
		/// parts) for the Shipping Utility.
		/// </summary>
		public static void ShippingReview_UpdatesCost(string ConnectionString, long ID, long PO_ServiceID, double Value, bool IsLabor)
		{
			// IsLabor tells the stored procedure whether the value is a labor cost or a parts
			// cost.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@id",SqlDbType.BigInt,8);
			objCommand.Parameters.Add("@po_id",SqlDbType.BigInt,8);
			objCommand.Parameters.Add("@val",SqlDbType.Float,8);
			objCommand.Parameters.Add("@is_labor",SqlDbType.Bit,1);
			objCommand.Parameters["@id"].Value = ID;
			objCommand.Parameters["@po_id"].Value = PO_ServiceID;
			objCommand.Parameters["@val"].Value = Value;
			objCommand.Parameters["@is_labor"].Value = IsLabor;
			AccessSP.NonQuery(ConnectionString,"PO_Service_ShipReview_UpdateCosts",objCommand);
			objCommand.Dispose();
			objCommand = null;
		}

		public static void UpdateDestinationsForContinuedItem(string ConnectionString, string PartNumber, long Old_Est_ID, long New_Est_ID,
			string New_WorkOrder, int New_ItemNumber)
		{
			// Passes the part number, the old and new estimate ids, and the new destination number
			// and item to the stored procedure in one call.
			SqlCommand objCommand = new SqlCommand();
			objCommand.Parameters.Add("@part_number",SqlDbType.VarChar,50);
			objCommand.Parameters.Add("@old_est_id",SqlDbType.BigInt,8);
			objCommand.Parameters.Add("@new_est_id",SqlDbType.BigInt,8);
			objCommand.Parameters.Add("@dest_num",SqlDbType.VarChar,50);
			objCommand.Parameters.Add("@dest_item",SqlDbType.Int,4);
			objCommand.Parameters["@part_number"].Value = PartNumber;
			objCommand.Parameters["@old_est_id"].Value = Old_Est_ID;
			objCommand.Parameters["@new_est_id"].Value = New_Est_ID;
			objCommand.Parameters["@dest_num"].Value = New_WorkOrder;
			objCommand.Parameters["@dest_item"].Value = New_ItemNumber;
			AccessSP.NonQuery(ConnectionString,"PO_Service_UpdateDestForContinued",objCommand);
			objCommand.Dispose();
			objCommand = null;
		}
		#endregion

		#endregion
	}
}
