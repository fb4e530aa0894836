/*
 * Wraps a single row of the Cores table for editing, and supplies static list and report queries
 * over the same data. An instance loads its row through the Cores_Select stored procedure into the
 * inherited DataSet. Every property reads or writes row 0, and each setter checks the lock state,
 * the Cores edit permission and the column length before marking the record dirty. SaveInfo sends
 * the changes back through a SqlCommandBuilder on the adapter that loaded the row, writes an audit
 * entry and raises the insert, update, delete or status events. When the location's option is on,
 * it also adjusts the master part core quantity by the change in Qty. Load or AddNewCore must run
 * before any setter, and the static members call stored procedures and narrow the results with
 * DataView row filters without needing an instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia;
using CalvaTia.Text;
using LanraRel.Records.Customers;
using LanraRel.Records.MasterParts;
using LanraRel.Records.Vendors;
using LanraRel.Security;

namespace LanraRel.Records.Cores
{
	/// <summary>
	/// Summary description for Cores.
	/// </summary>
	public class Cores : EBisGeneral_Record
	{
		/// <summary>
		/// Raised after a successful insert, carrying the new key taken from
		/// EBisGeneral_Record.NewPKeyVal. Like the other events here it is invoked directly, so
		/// with no subscriber the null delegate throws NullReferenceException, which is caught and
		/// ignored; the same catch also swallows that exception if a handler throws it.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		/// <summary>
		/// Raised after a saved update, carrying the id of row 0.
		/// </summary>
		public event UpdatedRecord Updated_Record;
		/// <summary>
		/// Raised after a saved delete, carrying the id that Delete stored in NewPKeyVal before
		/// removing the row.
		/// </summary>
		public event DeletedRecord Deleted_Record;
		/// <summary>
		/// Raised by SaveInfo with the new status text when a save changes Status from a non-empty
		/// earlier value.
		/// </summary>
		public event ChangedCoreStatus Changed_CoreStatus;
		/// <summary>
		/// Table name handed to the base class through TableNameForPKeyGet before an insert.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Permission and audit helper for the Cores section under the constructor's user. Every
		/// setter checks its CanEdit, and Load, SaveInfo and Delete write their audit entries
		/// through it.
		/// </summary>
		private Security_Base objSec;

		/// <summary>
		/// Qty as of the last load or the last inventory adjustment. SaveInfo compares the current
		/// Qty against it to work out how much to adjust the master part core quantity.
		/// </summary>
		private double dblPreviousQty;
		/// <summary>
		/// First entry of the location's auto-adjust core option, read once in the constructor.
		/// When true, saves and deletes change the master part core quantity.
		/// </summary>
		private bool bAutoAdjust_MPartCoreQty;
		/// <summary>
		/// Company name stamped into a row that LoadInfo creates.
		/// </summary>
		private string strCompanyName = "";
		/// <summary>
		/// Status as of the last load or the last raised status event. It is empty until the first
		/// load, which keeps SaveInfo from raising Changed_CoreStatus before a status has been
		/// seen.
		/// </summary>
		private string strPreviousStatus = "";
		// This record's own connection string and location, which the static ones on
		// EBisGeneral_Record would not keep once another record is constructed.
		private new string dbString;
		private new string glbLocNow;

		#region Public Functions
		/// <summary>
		/// Prepares a record bound to one connection, user, location and company. No row exists
		/// until Load or AddNewCore runs, so setters called before then fail on the empty DataSet.
		/// </summary>
		public Cores(String ConnectionString, String UserName, String locationID,
            String CompanyName)
		{
			// Starts with no tables, so every getter returns its default until Load fills the
			// DataSet.
			this.ds = new DataSet();
			// dbString and glbLocNow are static on EBisGeneral_Record. Constructing any record
			// this way changes them for every instance in the process, so this record loads and
			// saves through its own copies.
			EBisGeneral_Record.dbString = ConnectionString;
			EBisGeneral_Record.glbLocNow = locationID;
			this.dbString = ConnectionString;
			this.glbLocNow = locationID;
			this.strCompanyName = CompanyName;
			// Permissions are resolved for the Cores section under UserName, and the CanX
			// properties and every setter defer to this object.
			this.objSec = new Security_Base(ConnectionString, UserName,
                EBis_Sections.Cores);
			this.tblName = "Cores";
			//get option if we should automatically adjust the inventory quantity
			bAutoAdjust_MPartCoreQty = Config.Options.AutoAdjustCoreInfo(ConnectionString, 
                locationID)[0];

			// Subscribes this record's reload-by-key and its save to the base class's force-save
			// hooks; SaveInfo calls ForceSave when an update affects no rows.
			ReloadInfo_ForForceSave += ReloadInfoForForceSave;
			SaveInfo_ForForceSave += SaveInfoForForceSave;
		}

		public void DisposeEverything()
		{
		}
		/// <summary>
		/// Reloads the row by its current primary key through LoadInfo, which first saves if the
		/// record is still dirty.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}
		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}


		/// <summary>
		/// Loads an existing row without creating one. A missing id leaves an empty table, so
		/// callers check FoundRecord afterwards.
		/// </summary>
		public void Load(long id)
		{
			this.LoadInfo(id, false);
		}
		/// <summary>
		/// With CreateIfNotExist true, a missing id causes a blank Open row to be inserted at once,
		/// so the record ends up holding a new database key rather than id.
		/// </summary>
		public void Load(long id, bool CreateIfNotExist)
		{
			this.LoadInfo(id, CreateIfNotExist);
		}
		/// <summary>
		/// Replaces the current row with the one for id. It saves any pending edits of the previous
		/// row first, and leaves the record clean with status and quantity snapshotted for the next
		/// SaveInfo.
		/// </summary>
		private void LoadInfo(long id, bool CreateIfNotExist)
		{
			if (this.IsLoaded)
			{
				// Pending edits to the row already held are written before the DataSet is cleared;
				// without this they would be discarded.
				SaveInfo();
				this.ds.Clear();
			}
			JustLoadedRecord();

			// A new adapter is created for each load. SaveInfo builds its insert, update and
			// delete commands from this adapter's select, so this adapter must be the one that
			// filled ds.
			da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Cores_Select";
			da.SelectCommand.Parameters.Add("@id", id);
			da.Fill(ds);

			IsLoaded = true;
			// No row came back for id, so the record either creates one or reports it as not
			// found.
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					// Fills every column except index 0 with a blank value through
					// SetFieldtoBlank, then sets the defaults a new core needs: location, company,
					// creator, creation time, Open status and empty description and notes.
					SetFieldtoBlank SF = new SetFieldtoBlank();
					DataRow dr = ds.Tables[0].NewRow();
					int intCols = 0;
					int intMax = 0;
                    
					intMax = ds.Tables[0].Columns.Count;
					for (intCols = 1; intCols < intMax; intCols++)
					{
						SF.SetField(ds, dr, intCols);
					}
					dr["loc_id"] = glbLocNow;
					dr["company_name"] = this.strCompanyName;
					dr["created_by"] = this.objSec.UserName;
					dr["date_created"] = DateTime.Now;
					dr["status"] = "Open";
					dr["descrip"] = "";
					dr["notes"] = "";

					// The row is added in the Added state, so SaveInfo's GetChanges returns it for
					// insertion. WillInsert makes SaveInfo fetch the generated key.
					ds.Tables[0].Rows.Add(dr);
					this.IsDirty = true;
					this.WillInsert = true;

					// The row is saved immediately, so a created record has a database key before
					// any property is set.
					SaveInfo();
					this.FoundRecord = true;
					this.DidAdd = true;
				}
				else
				{
					this.FoundRecord = false;
				}
			}
			else
			{
				this.FoundRecord = true;
			}

			// A freshly loaded or created row never counts as an edit.
			this.IsDirty = false;
			// Each successful load writes one audit entry: Add for a row just created, View
			// otherwise.
			if (this.FoundRecord)
			{
				if (this.DidAdd)
				{
					this.objSec.LogDatabaseTransaction("cores",
                        ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",
                        (int)ActionTaken.Add, "");
				}
				else
				{
					this.objSec.LogDatabaseTransaction("cores",
                        ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",
                        (int)ActionTaken.View, "");
				}
			}

			// Remembers what CancelUpdate reloads: the row's key when one was found, otherwise the
			// id that was asked for.
			this.loadedValue = this.FoundRecord ? this.PrimaryKey : id;
			// Snapshots that SaveInfo compares against to detect a status change and a quantity
			// change.
			strPreviousStatus = this.Status;
			dblPreviousQty = Qty;
		}
		/// <summary>
		/// Writes row changes only when IsDirty is set, then logs, raises events and adjusts
		/// inventory. A dirty flag with no actual DataSet changes does nothing beyond clearing the
		/// flag.
		/// </summary>
		public void SaveInfo()
		{
			if (this.IsDirty)
			{
				Boolean TransactionDone = false;
				// The builder generates the adapter's insert, update and delete commands from the
				// Cores_Select select, so the row must keep the columns that procedure returns.
				SqlCommandBuilder cmdBldr = new SqlCommandBuilder(this.da);
				// For an insert, the base class is given the table name, the row-updated handler
				// and the command connection. After Update the new key is read from the static
				// NewPKeyVal, and the handler and connection are released once the save completes.
				if (this.WillInsert)
				{
					EBisGeneral_Record.TableNameForPKeyGet = this.tblName;
					da.RowUpdated += OnRowUpdated;
					EBisGeneral_Record.cn = cmdBldr.GetUpdateCommand().Connection;
				}

				DataSet ds_changes = ds.GetChanges();
				// GetChanges returns null when no row is added, modified or deleted. In that case
				// TransactionDone stays false and no event is raised.
				if (ds_changes != null)
				{
					TransactionDone = true;
					try
					{
						this.da.Update(ds_changes);
						this.DidSave = true;

						if (this.WillInsert)
						{
							// The inserted row's id is replaced with the key read from NewPKeyVal,
							// so PrimaryKey and the Modify audit entry below use the database key.
							this.ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						// AcceptChanges marks the saved row unchanged and drops a deleted one, so
						// the next GetChanges sees only later edits.
						this.ds.AcceptChanges();

						if (!this.WillDelete)
						{
							// Guards against the table having no row left.
							if (ds.Tables[0].Rows.Count > 0)
							{
								this.objSec.LogDatabaseTransaction("cores", this.ds.Tables[0].Rows[0]["id"].ToString(),
									"", "", "", "", "", (int)ActionTaken.Modify, LocationID);
							}

							//raise event if Core record status was updated
							if (strPreviousStatus != Status && strPreviousStatus != "")
							{
								// An empty previous status never raises the event. A change from
								// Open to Sent raises it with "Sent".
								try
								{
									this.Changed_CoreStatus((this.Status));
								}
								catch (System.NullReferenceException)
								{  }
								// The snapshot moves to the new status so the same change is not
								// reported again on the next save.
								strPreviousStatus = Status;
							}

							//adjust masterparts inventory if we are auto-adjusting the quantity
							// and we are not deleting the record
							if ((dblPreviousQty != this.Qty) && bAutoAdjust_MPartCoreQty && !WillDelete
								&& (PartNumber != ""))
							{
								// The adjustment is previous minus new: raising Qty from 3 to 5
								// sends -2 to AddCoreQuantity, and lowering it from 5 to 3 sends
								// 2. Nothing is sent when auto-adjust is off, Qty is unchanged or
								// PartNumber is empty.
								double dblDifference = dblPreviousQty - Qty;
								// The note names the current manual destination, for example
								// "Adjusted Qty for: STOCK (From Core Record)".
								string strDescriptor = "Adjusted Qty for: "+ this.Destination_Manual + " (From Core Record)";

								General_PerLocation.AddCoreQuantity(dbString, objSec.UserName,
									LocationID, PartNumber, dblDifference, strDescriptor);
								// The snapshot follows the saved quantity, so each save adjusts
								// only by its own change.
								dblPreviousQty = Qty;
							}
						}
					}
					catch (DBConcurrencyException exc)
					{
						// IsDirty is cleared before any retry or rethrow, so a later load does not
						// try this save again.
						this.IsDirty = false;
						// An update that matched no row goes to ForceSave. A failed delete is
						// reported as code db669, and any other concurrency error is rethrown with
						// its message and stack trace.
						if (exc.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (exc.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" + exc.Message + "\r\n" + exc.StackTrace);
							}
						}
					}
				}

				// Events are raised only when changes were actually sent. A rethrown concurrency
				// error never reaches this block, while a ForceSave retry does.
				if (TransactionDone)
				{
					if (this.WillInsert)
					{
						// Detaches the handler added for this insert and closes the connection
						// taken from the command builder, so both are used only while an insert is
						// in progress.
						da.RowUpdated -= OnRowUpdated;
						EBisGeneral_Record.cn.Close();

						// The insert is finished, so later saves on this row are updates.
						this.WillInsert = false;
						this.DidInsert = true;
						try
						{
							this.Inserted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (System.NullReferenceException)
						{    }
					}
					else if (WillDelete)
					{
						// WillDelete is reset before the event, so handlers see a record that is
						// no longer in delete mode.
						this.WillDelete = false;
						try
						{
							Deleted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (System.NullReferenceException)
						{    }
					}
					else
					{
						try
						{
							// For an update, the event carries the id of row 0.
							this.Updated_Record(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (System.NullReferenceException)
						{    }
					}
				}
				this.IsDirty = false;
			}
		}
		/// <summary>
		/// Requires create permission (code sec102). It then looks up id 0 and, when Cores_Select
		/// returns no row for it, inserts a blank Open row.
		/// </summary>
		private void AddNew()
		{
			if (!this.objSec.CanCreate)
			{
				throw new ApplicationException("sec102");
			}
			this.LoadInfo(0, true);
		}
		/// <summary>
		/// Creates a core from a CoreFullDestination in two saves. AddNew inserts a blank Open row,
		/// then the fields go through the checked setters and SaveInfo writes them as an update.
		/// Any exception is rethrown as an ApplicationException with the same message and the
		/// original's inner exception.
		/// </summary>
		public void AddNewCore(CoreFullDestination d)
		{
			try
			{
				AddNew();

				//get fields not related to destination from structure passed
				//location
				LocationID = d.LocationID;
				//company
				CompanyName = d.CompanyName;
				//part number
				PartNumber = d.PartNumber;
				//description
				Description = General.GetDescription(dbString, d.PartNumber);
				//vendor
				Vendor = d.Vendor;
				// Vendor phone comes from the vendor record named in d.Vendor, or is left empty
				// when that vendor is not found.
				Vendors.Vendor v = new Vendors.Vendor(dbString, "");
				v.Load(d.Vendor);
				if (v.DidFindRecord)
				{
					Vendor_Phone = v.Phone;
				}
				else
				{
					Vendor_Phone = "";
				}

				//customer
				Customer_Name = d.CustomerName;
				//customer phone
				Customer_Phone = Customers.Customer.GetOnePhoneNumber(dbString, d.CustomerName);

				//core charge
				CoreCharge = General.GetCoreCharge(dbString, d.PartNumber);

				//OTC Part Kit ID
				try
				{
					// If setting the kit id throws, it falls back to 0. Failures setting
					// InvoiceNumber, PO_Number and Date_Due are ignored, and those columns keep
					// their blank values.
					OTC_PartKit_ID = d.OTC_PartsKit_ID;
				}
				catch (Exception)
				{ 
					OTC_PartKit_ID = 0;
				}
				//invoice Number
				try
				{    InvoiceNumber = d.InvoiceNumber;    }
				catch (Exception){}
				//po Number
				try
				{   PO_Number = d.PONumber;    }
				catch (Exception){}
				//status
				Status = "Open";
				//qty
				Qty = d.Qty;

				//serial number of part received as a replacement
				Replace_SerialNumber = d.SerialNumber;
				//serial number of the part that needs to be repaired
				try
				{
					// The old serial falls back to empty when the setter rejects it, for example
					// at 50 or more characters.
					SerialNumber = d.SerialNumber_Old;
				}
				catch (Exception)
				{
					SerialNumber = "";
				}

				//the due date of this core
				try
				{
					Date_Due = d.Due_Date;
				}
				catch (Exception){}

				//destination
				if (d.destinationType == CoreDestination.Stock)
				{
					// The destination type picks the setter that fills Type, ForeignID and the
					// manual destination text. A type matching none of the four branches leaves
					// those columns as they were blanked when the row was created.
					SetDestination_Stock();
				}
				else if (d.destinationType == CoreDestination.OTCInvoice)
				{   //OTC Invoice
					SetDestination_OTC(d.destinationID, d.MainNumber);
				}
				else if (d.destinationType == CoreDestination.WorkOrder) 
				{   //work order
					SetDestination_WorkOrder(d.destinationID, d.MainNumber,
						d.ItemNumber.ToString());
				}
				else if ((d.destinationType == CoreDestination.RepairOrder)) 
				{   //repair order
					SetDestination_RepairOrder(d.destinationID, d.MainNumber,
						d.ItemNumber.ToString());
				}
				// This is the second save. Qty was snapshotted at AddNew, so when the blank Qty
				// reads as 0 and d.Qty is 2, auto-adjust sends 0 - 2 = -2.
				SaveInfo();
			}
			catch (Exception exc)
			{
				throw new ApplicationException(exc.Message, exc.InnerException);
			}
		}
		/// <summary>
		/// Resets a CoreFullDestination to a Stock destination with empty text and zero numbers.
		/// The location comes from the static glbLocNow, which the constructors that set it leave
		/// at the most recent value. OTC_PartsKit_ID, InvoiceNumber and PONumber are not touched.
		/// </summary>
		public static void Clear_CoreFullDestination(ref CoreFullDestination d)
		{
			d.CompanyName = "";
			d.CustomerName = "";
			d.destinationID = 0;
			d.destinationType = CoreDestination.Stock;
			d.ItemNumber = 0;
			d.LocationID = EBisGeneral_Record.glbLocNow;
			d.MainNumber = "";
			d.PartNumber = "";
			d.ItemNumber = 0;
			d.Vendor = "";
			d.Qty = 0;
			d.SerialNumber = "";
			d.SerialNumber_Old = "";
			d.Due_Date = "";
		}
		/// <summary>
		/// Delete the currently selected Core Record
		/// </summary>
		public void Delete()
		{
			// Requires delete permission (code sec101) and a loaded row. When auto-adjust is on,
			// the row's quantity is added back to the master part core quantity after the delete
			// is saved.
			if (!this.objSec.CanDelete)
			{
				throw new ApplicationException("sec101");
			}

			// The key is stored in NewPKeyVal so SaveInfo can pass it to Deleted_Record. The
			// fields used after the delete are read now, because a deleted DataRow's current
			// values can no longer be read.
			EBisGeneral_Record.NewPKeyVal = System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]);
			double dblQty = this.Qty;
			string strDestination = this.Destination_Manual;
			string strLocID = this.LocationID;
			string strDescriptor = "";
			string strPartNumber = this.PartNumber;
			long primaryKey = NewPKeyVal;
			
			// Insert flags are cleared so SaveInfo takes the delete path instead of writing a new
			// key into the removed row.
			DidInsert = false;
			WillInsert = false;
			this.WillDelete = true;
			this.ds.Tables[0].Rows[0].Delete();
			this.IsDirty = true;
			this.SaveInfo();
			// The Delete audit entry is written here, because SaveInfo skips its Modify entry
			// while WillDelete is set.
			this.objSec.LogDatabaseTransaction("cores", primaryKey.ToString(), "", "", "", "", "", (int)ActionTaken.Delete, "");

			//adjust masterparts inventory if we are auto-adjusting the quantity
			if (bAutoAdjust_MPartCoreQty)
			{
				// Unlike SaveInfo's previous-minus-new difference, the full quantity is passed as
				// a positive amount: deleting a core with Qty 2 sends 2.
				strDescriptor = "Adjusted Qty for: "+strDestination+ " (From Core Record)";
				General_PerLocation.AddCoreQuantity(dbString,
					this.objSec.UserName, strLocID, strPartNumber, dblQty,
					strDescriptor);
			}

			this.IsDirty = false;
			DidDeleteRecord(primaryKey);
		}

		/// <summary>
		/// Clearing IsDirty first makes LoadInfo's save-before-reload do nothing. Pending edits are
		/// therefore discarded and the row in loadedValue is read again.
		/// </summary>
		public void CancelUpdate()
		{
			this.IsDirty = false;
			this.Load(loadedValue);
		}
		/// <summary>
		/// Permission flags pass straight through to the Cores section security object.
		/// </summary>
		public bool CanEdit
		{
			get { return this.objSec.CanEdit; }
		}
		public bool CanView
		{
			get { return this.objSec.CanView; }
		}
		public bool CanCreate
		{
			get { return this.objSec.CanCreate; }
		}
		public bool CanDelete
		{
			get { return this.objSec.CanDelete; }
		}

		/// <summary>
		/// This will create text string for what this core is destined to (will not save)
		/// </summary>
		/// <param name="fID">Foreign ID (to work Order Hdr or RO Hdr)</param>
		/// <param name="WorkOrderNumber">The WO Main Number</param>
		/// <param name="ItemNumber">The WO Item Number</param>
		public void SetDestination_WorkOrder(long fID, String WorkOrderNumber, String ItemNumber)
		{
			// Number 1234 and item 2 give "W/O #1234, Item: 2" with type code 2. All three values
			// go through the checked setters, so the record must be unlocked and editable.
			this.Destination = CoreDestination.WorkOrder;
			this.ForeignID = fID;
			this.Destination_Manual = "W/O #" + WorkOrderNumber + ", Item: " + ItemNumber;
		}
		/// <summary>
		/// This will create text string for what this core is destined to (will not save)
		/// </summary>
		/// <param name="fID">Foreign ID (to Repair Order Hdr or RO Hdr)</param>
		/// <param name="RepairOrderNumber">The RO Main Number</param>
		/// <param name="ItemNumber">The RO Item Number</param>
		public void SetDestination_RepairOrder(long fID, String RepairOrderNumber, String ItemNumber)
		{
			// Same pattern as the work order version, with an "R/O #" prefix and type code 3.
			this.Destination = CoreDestination.RepairOrder;
			this.ForeignID = fID;
			this.Destination_Manual = "R/O #" + RepairOrderNumber + ", Item: " + ItemNumber;
		}
		/// <summary>
		/// This will create text string for what this core is destined to (will not save)
		/// </summary>
		/// <param name="fID">Foreign ID (to OTC PartsHdr)</param>
		/// <param name="OTCNumber">OTC Number: invoice number, or new number starting with 'AD'</param>
		public void SetDestination_OTC(long fID, String OTCNumber)
		{
			// Produces text such as "OTC Invoice #5678" with type code 1.
			this.Destination = CoreDestination.OTCInvoice;
			this.ForeignID = fID;
			this.Destination_Manual = "OTC Invoice #" + OTCNumber;
		}

		/// <summary>
		/// This will create text string for what this core is destined to (will not save)
		/// </summary>
		public void SetDestination_Stock()
		{
			// Stock has no parent document, so ForeignID becomes 0; the type code is 4.
			this.Destination = CoreDestination.Stock;
			this.Destination_Manual = "STOCK";
			this.ForeignID = 0;
		}

		#region Integrity Functions
		/// <summary>
		/// True only for the exact status "Credited". The comparison is case-sensitive, so
		/// "credited" does not lock.
		/// </summary>
		public Boolean ShouldBeLocked
		{
			get
			{
				if (Status == "Credited") return true;
				else return false;
			}
		}
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Like the other text properties, the getter returns an empty string when nothing is
		/// loaded. The setter checks lock (ui100), edit permission (sec100) and length (ui101) in
		/// that order, then writes the trimmed value.
		/// </summary>
		public String LocationID
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["loc_id"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// The length is checked before trimming, so the limit is 49 characters including
				// any surrounding spaces.
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["loc_id"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Date columns convert between the column and text through LoadSaveDate, and their setters
		/// have no length check.
		/// </summary>
		public String Date_Created
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return LoadSaveDate.GetDate(ds,0, "date_created");
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds, 0, "date_created", value);
				this.IsDirty = true;
			}
		}
		public String Date_Credited
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "credit_date");
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds, 0, "credit_date", value);
				this.IsDirty = true;
			}
		}
		public String Date_Due
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "due_date");
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds, 0, "due_date", value);
				this.IsDirty = true;
			}
		}
		public String CreatedBy
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["created_by"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["created_by"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Defaults to "Open" when no row is loaded.
		/// </summary>
		public String Status
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return "Open"; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return "Open"; }
						else
						{
							return ds.Tables[0].Rows[0]["status"].ToString();
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["status"] = "Open";
					return "Open";
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				// Allows up to 20 characters, because this check is > 20 rather than the >= used
				// elsewhere, and stores the value untrimmed.
				if (value.Length > 20)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["status"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Stored as the integer Type column and mapped through GetCoreDestination_Enum. With no
		/// row, the Type default of 1 makes this read as OTCInvoice.
		/// </summary>
		public CoreDestination Destination
		{
			get
			{
				int coreType = Type;
				return GetCoreDestination_Enum(coreType);
			}
			set
			{
				try
				{
					int coreType = 0;
					coreType = GetCoreDestination_Int(value);
					Type = coreType;
				}
				catch (ApplicationException exc)
				{
                    throw new ApplicationException(exc.Message, exc.InnerException);
				}
			}
		}
		/// <summary>
		/// Integer destination code as mapped by GetCoreDestination_Int: 1 OTC invoice, 2 work
		/// order, 3 repair order, 4 stock.
		/// </summary>
		private int Type
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return 1; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 1; }
						else
						{
							return System.Convert.ToInt16(ds.Tables[0].Rows[0]["type"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					// A null type column makes Convert.ToInt16 throw InvalidCastException. The row
					// is then given 1, which marks it modified without setting IsDirty.
					ds.Tables[0].Rows[0]["type"] = 1;
					return 1;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["type"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Id of the destination's parent document, 0 for stock. A null column reads as 0 and 0 is
		/// written back into the row.
		/// </summary>
		public long ForeignID
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return 0; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 0; }
						else
						{
							return System.Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["fid"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Used with the OTC invoice destination; DoesCoreRecordExist sends a kit id only for that
		/// destination.
		/// </summary>
		public long OTC_PartKit_ID
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 0; }
						else
						{
							return System.Convert.ToInt64(ds.Tables[0].Rows[0]["otc_pkit_id"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["otc_pkit_id"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["otc_pkit_id"] = value;
				this.IsDirty = true;
			}
		}
        
		/// <summary>
		/// Display text built by the SetDestination methods, limited to 99 characters.
		/// </summary>
		public String Destination_Manual
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["manual_destination"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["manual_destination"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String RMA_Number
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["rma_number"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["rma_number"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String CompanyName
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["company_name"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["company_name"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String Vendor
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["vendor"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["vendor"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String Vendor_Phone
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["vendor_phone"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["vendor_phone"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public String Customer_Name
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["customer_name"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["customer_name"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String Customer_Phone
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["customer_phone"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["customer_phone"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String PO_Number
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["po_num"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["po_num"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// AddNewCore fills this from d.SerialNumber, and SerialNumber from d.SerialNumber_Old.
		/// </summary>
		public String Replace_SerialNumber
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["replace_serial"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["replace_serial"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String PartNumber
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["part_number"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["part_number"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Limited to 998 characters; AddNewCore fills it from the part's description.
		/// </summary>
		public String Description
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["descrip"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 999)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// A null qty reads as 0 and 0 is written back into the row. SaveInfo compares this value
		/// with dblPreviousQty to drive the inventory adjustment.
		/// </summary>
		public double Qty
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return 0; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 0; }
						else
						{
							return System.Convert.ToDouble(ds.Tables[0].Rows[0]["qty"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["qty"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// AddNewCore fills this from the part's core charge.
		/// </summary>
		public double CoreCharge
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return 0; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 0; }
						else
						{
							return System.Convert.ToDouble(ds.Tables[0].Rows[0]["core_charge"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["core_charge"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["core_charge"] = value;
				this.IsDirty = true;
			}
		}
		public String Receive_Date
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "receive_date");
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds, 0, "receive_date", value);
				this.IsDirty = true;
			}
		}
		public String Received_By
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["received_by"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["received_by"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String SerialNumber
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["serial"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["serial"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String Date_Return
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return LoadSaveDate.GetDate(ds, 0, "date_return");
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				LoadSaveDate.SetDate(ds, 0, "date_return", value);
				this.IsDirty = true;
			}
		}
		public String Ship_Method
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["ship_method"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["ship_method"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String TrackingNumber
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["tracking_num"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["tracking_num"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public String InvoiceNumber
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["invoice_num"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["invoice_num"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Limited to 3998 characters.
		/// </summary>
		public String Notes
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["notes"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Limited to 199 characters.
		/// </summary>
		public String Credit_Memo
		{
			get
			{
				if (ds.Tables.Count == 0)  { return ""; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return ""; }
					else
					{
						return ds.Tables[0].Rows[0]["credit_memo"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				if (value.Length >= 200)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["credit_memo"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public Boolean Has_Adjusted_MP_CoreQty
		{
			get
			{
				if (ds.Tables.Count == 0) { return false; }
				else
				{
					if (ds.Tables[0].Rows.Count == 0) { return false; }
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["has_adjusted_mpcoreqty"]);
					}
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["has_adjusted_mpcoreqty"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Read-only; 0 when nothing is loaded or the id column is null.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)  { return 0; }
					else
					{
						if (ds.Tables[0].Rows.Count == 0) { return 0; }
						else
						{
							return System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
						}
					}
				}
				catch (InvalidCastException)
				{ return 0; }
			}
		}
		#endregion

		#region Static Functions

		#region Destination Structure Functions
		/// <summary>
		/// Maps a destination to the integer stored in the Type column: OTCInvoice 1, WorkOrder 2,
		/// RepairOrder 3, and Stock or any other value 4.
		/// </summary>
		public static int GetCoreDestination_Int(CoreDestination d)
		{
			CoreDestination Destination = d;
			if (Destination == CoreDestination.OTCInvoice)
			{
				return 1;
			}
			else if (Destination == CoreDestination.WorkOrder)
			{
				return 2;
			}
			else if (Destination == CoreDestination.RepairOrder)
			{
				return 3;
			}
			else
			{
				return 4;
			}
		}
		/// <summary>
		/// Inverse of GetCoreDestination_Int. Any code other than 1, 2 or 3, including 0 and 4,
		/// maps to Stock, so each destination round-trips.
		/// </summary>
		public static CoreDestination GetCoreDestination_Enum(int i)
		{
			if (i == 1) return CoreDestination.OTCInvoice;
			else if (i == 2) return CoreDestination.WorkOrder;
			else if (i == 3) return CoreDestination.RepairOrder;
			else return CoreDestination.Stock;
		}
		#endregion

		/// <summary>
		/// Lists all Core Records
		/// </summary>
		/// <param name="ConnectionString">EBisDatabase connection string</param>
		/// <param name="LocationID">EBis location id</param>
		/// <param name="CompanyName">EBis company name</param>
		/// <param name="ShowAllLocations">Are we viewing all locations</param>
		/// <param name="type">How are we listing</param>
		/// <param name="status">What core status are we listing</param>
		/// <param name="Field1">Where we are listing by</param>
		/// <returns>A report of all matching Core Records</returns>
		public static DataView ListCores(String ConnectionString, String LocationID,
            String CompanyName, Boolean ShowAllLocations, CoreList_Type type, 
            CoreList_Status status, String Field1)
		{
			// Picks the list by type. The default case, any type other than the three named,
			// ignores Field1 and returns every core that passes the status filter.
			switch (type)
			{
				case CoreList_Type.PartNumber:
					return ListCores_PartNumber(ConnectionString, LocationID, CompanyName,
                        ShowAllLocations, status, Field1);
				case CoreList_Type.Customer:
					return ListCores_Customer(ConnectionString, LocationID, CompanyName,
                        ShowAllLocations, status, Field1);
				case CoreList_Type.Vendor:
					return ListCores_Vendor(ConnectionString, LocationID, CompanyName,
                        ShowAllLocations, status, Field1);
				default:
					return ListCores_All(ConnectionString, LocationID, CompanyName, 
                        ShowAllLocations, status);
			}
		}
		/// <summary>
		/// Runs Cores_ListByAll_SingleLoc for one location and company, then filters on status in
		/// memory. All leaves RowFilter empty, Credited and Sent match those words, and any other
		/// status value shows Open cores.
		/// </summary>
		private static DataView List_AllCores_SingleLocation(String ConnectionString, String LocationID,
			String CompanyName, CoreList_Status status)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@company_name", CompanyName);
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Cores_ListByAll_SingleLoc", cmd);
			DataView dv = new DataView(dt);
			if (status != CoreList_Status.All)
			{
				switch (status)
				{
					case CoreList_Status.Credited:
						dv.RowFilter = "status = 'Credited'";
						break;
					case CoreList_Status.Sent:
						dv.RowFilter = "status = 'Sent'";
						break;
					default:
						dv.RowFilter = "status = 'Open'";
                        break;
				}
			}
			return dv;
		}
		/// <summary>
		/// Same as the single-location list but across all locations, with no location or company
		/// parameters.
		/// </summary>
		private static DataView List_AllCores_AllLocation(String ConnectionString, CoreList_Status status)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Cores_ListByAll_AllLoc", cmd);
			DataView dv = new DataView(dt);
			if (status != CoreList_Status.All)
			{
				switch (status)
				{
					case CoreList_Status.Credited:
						dv.RowFilter = "status = 'Credited'";
						break;
					case CoreList_Status.Sent:
						dv.RowFilter = "status = 'Sent'";
						break;
					default:
						dv.RowFilter = "status = 'Open'";
                        break;
				}
			}
			return dv;
		}

		private static DataView ListCores_All(String ConnectionString, String LocationID, String CompanyName, 
			Boolean ShowAllLocations, CoreList_Status status)
		{
			DataView dv = new DataView();
			if (ShowAllLocations)
			{
				dv = List_AllCores_AllLocation(ConnectionString, status);
			}
			else
			{    //we are not showing all locations
				dv = List_AllCores_SingleLocation(ConnectionString, LocationID, CompanyName, status);
			}
			return dv;
		}
		private static DataView ListCores_PartNumber(String ConnectionString, String LocationID, String CompanyName,
			Boolean ShowAllLocations, CoreList_Status status, String PartNumber)
		{
			DataView dv = new DataView();
			if (ShowAllLocations)
			{
				dv = List_AllCores_AllLocation(ConnectionString, status);
			}
			else
			{    //we are not showing all locations
				dv = List_AllCores_SingleLocation(ConnectionString, LocationID, CompanyName, status);
			}

			// With status All the filter is empty and is replaced outright; otherwise the part
			// number is appended with AND, for example "status = 'Open' AND [Part Number] =
			// 'AB-1'". Single quotes are doubled for the DataView expression, so O'Ring becomes
			// 'O''Ring'.
			if (status == CoreList_Status.All)
			{
				dv.RowFilter = "[Part Number] = '" + PartNumber.Replace("'", "''") + "'";
			}
			else
			{
				dv.RowFilter = dv.RowFilter + " AND [Part Number] = '"
					+ PartNumber.Replace("'", "''") + "'";
			}
			return dv;
		}
		private static DataView ListCores_Customer(String ConnectionString, String LocationID, String CompanyName,
			Boolean ShowAllLocations, CoreList_Status status, String CustomerName)
		{
			DataView dv = new DataView();
			if (ShowAllLocations)
			{
				dv = List_AllCores_AllLocation(ConnectionString, status);
			}
			else
			{    //we are not showing all locations
				dv = List_AllCores_SingleLocation(ConnectionString, LocationID, CompanyName, status);
			}

			// Same filtering as the part-number list, on the Customer column.
			if (status == CoreList_Status.All)
			{
				dv.RowFilter = "[Customer] = '" + CustomerName.Replace("'", "''") + "'";
			}
			else
			{
				dv.RowFilter = dv.RowFilter + " AND [Customer] = '"
					+ CustomerName.Replace("'", "''") + "'";
			}
			return dv;
		}
		private static DataView ListCores_Vendor(String ConnectionString, String LocationID, String CompanyName,
			Boolean ShowAllLocations, CoreList_Status status, String Vendor)
		{
			DataView dv = new DataView();
			if (ShowAllLocations)
			{
				dv = List_AllCores_AllLocation(ConnectionString, status);
			}
			else
			{    //we are not showing all locations
				dv = List_AllCores_SingleLocation(ConnectionString, LocationID, CompanyName, status);
			}

			// Same filtering as the part-number list, on the Vendor column.
			if (status == CoreList_Status.All)
			{
				dv.RowFilter = "[Vendor] = '" + Vendor.Replace("'", "''") + "'";
			}
			else
			{
				dv.RowFilter = dv.RowFilter + " AND [Vendor] = '"
					+ Vendor.Replace("'", "''") + "'";
			}

			return dv;
		}

		/// <summary>
		/// Uses the single-location procedure only when both LocationID and CompanyName are
		/// non-empty; otherwise it uses the all-location one with no parameters.
		/// </summary>
		public static DataTable ListCores_OTCInvoices(String ConnectionString,
			String LocationID, String CompanyName)
		{
			string SP = "Cores_ListAllOTCNum_AllLoc";

			SqlCommand cmd = new SqlCommand();
			if (LocationID != "" && CompanyName != "")
			{
				SP = "Cores_ListAllOTCNum_SingleLoc";
				cmd.Parameters.Add("@loc_id", LocationID);
				cmd.Parameters.Add("@company_name", CompanyName);
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                SP, cmd);
		}
		/// <summary>
		/// All-location form of the list above.
		/// </summary>
		public static DataTable ListCores_OTCInvoices(String ConnectionString)
		{
			return ListCores_OTCInvoices(ConnectionString, "", "");
		}

		/// <summary>
		/// Lists all core records that are associated to the specified OTC invoice
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="OTCInvoice">OTC invoice number in which to list cores</param>
		/// <param name="status">Status of core records to list</param>
		/// <returns>A report of all matching Core Records</returns>
		public static DataView ListCores_ForSpecifiedOTCInvoice(String ConnectionString,
			String OTCInvoice, CoreList_Status status)
		{
			// A trailing C in either case is dropped before the lookup, so "12345C" searches for
			// "12345". OTCInvoice must not be empty, because Substring with a start of -1 throws.
			if (OTCInvoice.Substring(OTCInvoice.Length - 1).ToUpper() == "C")
			{
				OTCInvoice = OTCInvoice.Substring(0, OTCInvoice.Length - 1);
			}

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@num", OTCInvoice);
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_ListAllCores_ForOTCInvoice", cmd);

			DataView dv = new DataView(dt);
			// Status All has no case here, so the view stays unfiltered.
			switch (status)
			{
				case CoreList_Status.Open:
					dv.RowFilter = "status = 'Open'";
					break;
				case CoreList_Status.Sent:
					dv.RowFilter = "status = 'Sent'";
					break;
				case CoreList_Status.Credited:
					dv.RowFilter = "status = 'Credited'";
					break;
			}
			return dv;
		}

		/// <summary>
		/// Lists all core records that are associated to the specified Work Order or Repair Order
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="WorkOrderNumber">WO or RO Main Number</param>
		/// <param name="IsRepairOrder">Is this a Repair Order</param>
		/// <param name="status">Status of core records to list</param>
		/// <returns>A report of all matching Core Records</returns>
		public static DataView ListCores_ForSpecifiedWOorRO(String ConnectionString,
			String WorkOrderNumber, Boolean IsRepairOrder, CoreList_Status status)
		{
			// Work and repair orders share one procedure and are told apart by @is_ro. Status
			// filtering works as in the OTC invoice list, with All left unfiltered.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@num", WorkOrderNumber);
			cmd.Parameters.Add("@is_ro", IsRepairOrder);
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_ListAllCores_ForWOorRO", cmd);
			DataView dv = new DataView(dt);
			switch (status)
			{
				case CoreList_Status.Open:
					dv.RowFilter = "status = 'Open'";
					break;
				case CoreList_Status.Sent:
					dv.RowFilter = "status = 'Sent'";
					break;
				case CoreList_Status.Credited:
					dv.RowFilter = "status = 'Credited'";
					break;
			}
			return dv;
		}

		/// <summary>
		/// Lists all vendor records that could be found in core records
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="LocationID">The EBis location ID (not necessary if ViewAllLocations is true)</param>
		/// <param name="ViewAllLocations">Whether to list records at all locations</param>
		/// <returns>A report of all matching Vendor Records</returns>
		public static DataTable ListVendors_ThatHaveCore(String ConnectionString,
			String LocationID, Boolean ViewAllLocations)
		{
			// Both parameters are always sent, including LocationID when all locations are
			// requested.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@view_all", ViewAllLocations);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_DistinctVendors", cmd);
		}

		/// <summary>
		/// Lists all customer records that could be found in core records
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="LocationID">The EBis location ID (not necessary if ViewAllLocations is true)</param>
		/// <param name="ViewAllLocations">Whether to list records at all locations</param>
		/// <returns>A report of all matching Customer Records</returns>
		public static DataTable ListCustomers_ThatHaveCore(String ConnectionString,
			String LocationID, Boolean ViewAllLocations)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@view_all", ViewAllLocations);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_DistinctCustomers", cmd);
		}

		/// <summary>
		/// Lists all work order records that could be found in core records
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="LocationID">The EBis location ID (not necessary if ViewAllLocations is true)</param>
		/// <param name="ViewAllLocations">Whether to list records at all locations</param>
		/// <returns>A report of all matching Work Order Records</returns>
		public static DataTable ListWorkOrders_ThatHaveCore(String ConnectionString,
			String LocationID, Boolean ViewAllLocations)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@view_all", ViewAllLocations);
			// The only difference from ListRepairOrders_ThatHaveCore is @is_ro, false here and
			// true there.
			cmd.Parameters.Add("@is_ro", false);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_DistinctWOorROs", cmd);
		}

		/// <summary>
		/// Lists all repair order records that could be found in core records
		/// </summary>
		/// <param name="ConnectionString">EBis database connection string</param>
		/// <param name="LocationID">The EBis location ID (not necessary if ViewAllLocations is true)</param>
		/// <param name="ViewAllLocations">Whether to list records at all locations</param>
		/// <returns>A report of all matching Repair Order Records</returns>
		public static DataTable ListRepairOrders_ThatHaveCore(String ConnectionString,
			String LocationID, Boolean ViewAllLocations)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@view_all", ViewAllLocations);
			cmd.Parameters.Add("@is_ro", true);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_DistinctWOorROs", cmd);
		}

		public static DataTable Report_CoresOpen(String ConnectionString,
			String LocationID, Boolean ViewAllLocations, int SortCol, bool SortDesc)
		{
			// Parameters are declared with explicit SQL types and sizes and then assigned, so
			// SortCol is sent as int and the two flags as bit.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
			cmd.Parameters.Add("@sort_col", SqlDbType.Int, 4);
			cmd.Parameters.Add("@sort_desc", SqlDbType.Bit, 1);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@view_all"].Value = ViewAllLocations;
			cmd.Parameters["@sort_col"].Value = SortCol;
			cmd.Parameters["@sort_desc"].Value = SortDesc;
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_OpenRpt", cmd);
		}
		public static BriefCoreInfo DoesCoreRecordExist(String ConnectionString, long id, CoreDestination d)
		{
			// Without a kit id, the lookup sends 0 for @otc_pkit_id.
			return DoesCoreRecordExist(ConnectionString, id, d, 0);
		}

		public static BriefCoreInfo DoesCoreRecordExist(String ConnectionString, long id, 
            CoreDestination d, long OTC_PartKit_ID)
		{
			// Looks up a core by destination type and parent id and uses only the first row
			// returned. With no row, the result has Exists false, Core_ID 0, Qty 0 and empty
			// strings.
			BriefCoreInfo c = new BriefCoreInfo();
			int coreType = GetCoreDestination_Int(d);
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@type", coreType);
			cmd.Parameters.Add("@fid", id);
			// Convert.ToInt64(0) makes the inferred parameter type 64-bit. The kit id replaces it
			// only for an OTC invoice, so other destinations send 0.
			cmd.Parameters.Add("@otc_pkit_id", System.Convert.ToInt64(0));
			if (d == CoreDestination.OTCInvoice)
			{
				cmd.Parameters["@otc_pkit_id"].Value = OTC_PartKit_ID;
			}
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Core_GetBasicInfo", cmd);
			if (dt.Rows.Count == 0)
			{
				c.Core_ID = 0;      c.Exists = false;       c.PartNumber = "";
				c.Qty = 0;          c.Status = "";          c.CustomerName = "";
			}
			else
			{
				c.Core_ID = System.Convert.ToInt64(dt.Rows[0]["id"]);
                c.Exists = true;    c.PartNumber = dt.Rows[0]["part_number"].ToString();
				c.Qty = System.Convert.ToDouble(dt.Rows[0]["qty"]);
				c.Status = dt.Rows[0]["status"].ToString();
				c.CustomerName = dt.Rows[0]["customer_name"].ToString();
			}
			cmd.Dispose();      cmd = null;
			dt.Dispose();       dt = null;
			return c;
		}
		/// <summary>
		/// Returns the id that Cores_GetMatchingID gives for a destination type and parent record
		/// id, with the type sent as smallint and the id as bigint.
		/// </summary>
		public static long GetCoreID_FromPart(String ConnectionString, CoreDestination c, long RecordID)
		{
			int coreType = Cores.GetCoreDestination_Int(c);
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@type", SqlDbType.SmallInt, 2);
			cmd.Parameters["@type"].Value = coreType;
			cmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
			cmd.Parameters["@fid"].Value = RecordID;
			long myRecID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString,
                "Cores_GetMatchingID", cmd);
			cmd.Dispose();
			cmd = null;
			return myRecID;
		}

		/// <summary>
		/// Report rows for one location; GetListForReport_Filtered filters this same table.
		/// </summary>
		public static DataTable GetListForReport(String ConnectionString, String LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_SelectForCoreReport", cmd);
		}

		public static DataTable Report_CoresSummary(String ConnectionString, 
			String LocationID, String SortBy, String StartDate, String EndDate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@start", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@end", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@sort_by", SqlDbType.Int, 4);
			cmd.Parameters["@loc_id"].Value = LocationID;
			// An empty or unparseable date is sent as NULL rather than rejected.
			if (StartDate == "" || !TextFuncs.IsDate(StartDate))
			{
				cmd.Parameters["@start"].Value = DBNull.Value;
			}
			else
			{
				// Parsed dates are sent as the date part only, so any time of day in the input is
				// dropped.
				cmd.Parameters["@start"].Value = System.DateTime.Parse(StartDate).Date;
			}
			if (EndDate == "" || !TextFuncs.IsDate(EndDate))
			{
				cmd.Parameters["@end"].Value = DBNull.Value;
			}
			else
			{
				cmd.Parameters["@end"].Value = System.DateTime.Parse(EndDate).Date;
			}
			// Only the exact text "Vendor" selects sort code 2; anything else, including "vendor",
			// gives 1.
			if (SortBy == "Vendor")
				cmd.Parameters["@sort_by"].Value = 2;
			else
				cmd.Parameters["@sort_by"].Value = 1;
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_SummaryReport", cmd);
		}

		/// <summary>
		/// Returns whatever Cores_GetACInfo gives for the core id, sent as bigint.
		/// </summary>
		public static DataTable GetAircraftInfoForCoreRecord(String ConnectionString, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = ID;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "Cores_GetACInfo", cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}


		/// <summary>
		/// Filters the report list in memory for one field value and status, then sorts it.
		/// </summary>
		public static DataView GetListForReport_Filtered(String ConnectionString, String LocationID, 
			CoreList_Type type, CoreList_Status status, String FieldToFind)
		{
			DataTable dt = Cores.GetListForReport(ConnectionString, LocationID);
			DataView dv = new DataView(dt);
			// Each status filter begins with " AND " so it can be appended to the field filter;
			// All adds nothing.
			string statFilter = "";
			switch (status)
			{
				case CoreList_Status.All:
					statFilter = "";
					break;
				case CoreList_Status.Credited:
					statFilter = " AND status = 'Credited'";
					break;
				case CoreList_Status.Open:
					statFilter = " AND status = 'Open'";
					break;
				case CoreList_Status.Sent:
					statFilter = " AND status = 'Sent'";
					break;
			}

			// A type other than Customer, PartNumber or Vendor sets no RowFilter, so FieldToFind
			// and the status are ignored and every row is returned. For example, Customer, Open
			// and O'Neil give "customer_name = 'O''Neil' AND status = 'Open'".
			switch (type)
			{
				case CoreList_Type.Customer:
					dv.RowFilter = "customer_name = '" + FieldToFind.Replace("'", "''") + "'" + statFilter;
					break;

				case CoreList_Type.PartNumber:
					dv.RowFilter = "part_number = '" + FieldToFind.Replace("'", "''") + "'" + statFilter;
					break;

				case CoreList_Type.Vendor:
					dv.RowFilter = "vendor = '" + FieldToFind.Replace("'", "''") + "'" + statFilter;
					break;
			}
			// The sort applies in every case: by StatusInt first, then by part number.
			dv.Sort = "StatusInt ASC, part_number ASC";
			return dv;
		}
		#endregion
	}
}
