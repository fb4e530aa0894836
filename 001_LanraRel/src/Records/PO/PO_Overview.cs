/*
 * Wraps one purchase order header row in a DataSet and keeps it in step with the database through
 * stored procedures. It also offers many static helpers that query or change orders by id without
 * loading one. An instance is built with a connection string and user name, filled by LoadFromID,
 * LoadPurchaseOrder or AddNewPurchaseOrder, and edited through property setters that check lock
 * state, permissions and lengths and then set IsDirty. SaveInfo writes the row back, and LoadInfo
 * also calls it before loading another order. SaveInfo compares the row with snapshots taken at
 * load time (status, currency, status notes) to run side effects such as totals records,
 * integration logging, history entries and cost conversion, and then reports the outcome through
 * the record events.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Records.PO
{
	/// <summary>
	/// Summary description for PO_OverView.
	/// </summary>
	public class PO_Overview : EBisGeneral_Record
	{
        #region Use as a delegate
        /// <summary>
        /// Inserted_Record, Updated_Record and Deleted_Record are raised by SaveInfo after a
        /// successful write. They pass the new key, the current id or the deleted id. Each call
        /// sits in a try that swallows NullReferenceException, so a record with no subscribers
        /// saves without error.
        /// </summary>
        public event InsertedRecord Inserted_Record;
        public event UpdatedRecord Updated_Record;
        public event DeletedRecord Deleted_Record;
		/// <summary>
		/// Raised at the end of SaveInfo after item costs were converted to a newly chosen
		/// currency; unlike the other three events it is null-checked before the call.
		/// </summary>
		public event GeneralDelegate Changed_Currency;
        #endregion

        #region Local Variables
		/// <summary>
		/// Handed to EBisGeneral_Record.TableNameForPKeyGet before an insert so the new key can be
		/// fetched for this table; DisposeEverything clears it.
		/// </summary>
		private string tblName;
        /// <summary>
        /// Permission object for the purchase order section under the current user. The CanEdit,
        /// CanCreate, CanDelete and CanChangeStatus checks in the setters and methods all go
        /// through it, and its UserName is stored as creator of new orders.
        /// </summary>
        private LanraRel.Security.Security_Base objSec;
		/// <summary>
		/// Status as of the last load or successful save. SaveInfo compares it with Status to
		/// detect a status change, and the Status setter uses it to decide when to stamp or clear
		/// the completion date.
		/// </summary>
		private string strPreviousStatus = "";
        /// <summary>
        /// Per-user option read once in the constructor; when the user lacks general status rights,
        /// it widens the forward transitions that the Status setter accepts.
        /// </summary>
        private bool bMoveDownOnly = false;
        /// <summary>
        /// Company-level flag read once in the constructor; when true, the check-in permission
        /// properties also demand the matching RO rights.
        /// </summary>
        private bool bHasRO = false;
		/// <summary>
		/// Currency as of the last load or save. SaveInfo compares it with Currency to trigger the
		/// lcid lookup and item cost conversion, and Currency_HasChanged reports the same
		/// comparison.
		/// </summary>
		private string strPreviousCurrency = "";
        #endregion

		/// <summary>
		/// Status notes text at the last load or save; SaveInfo writes a status notes history entry
		/// only when the current text differs from it.
		/// </summary>
		private string _loadedStatusNotes = "";

		/// <summary>
		/// Allows you to change the name of the 'Use Company Name On Reports'.
		/// This only gets used when something has changed the name of the company.
		/// Example, if someone renames Blahblah Inc to Blah Blah company, since the database key value is stored
		/// in this field 'company_name', not the actual company_name, there needs to be a way to override what
		/// this value truly is, or else the PO is going to about with the wrong company information. So at this
		/// point, you can set this and have the system use this value, rather than the one stored in the db for this
		/// particular record.
		/// </summary>
		public string Override_UseCompanyNameOnReports = "";

		/// <summary>
		/// Builds an empty record bound to one connection string and user; nothing is loaded until
		/// a Load method or AddNewPurchaseOrder runs. The permission and option lookups happen here
		/// only once, so later changes to the user's settings are not seen by this instance.
		/// </summary>
		public PO_Overview(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			// Static methods elsewhere in this class reach dbString through the type name
			// (EBisGeneral_Record.dbString), so it is a shared static. This assignment sets the
			// connection string seen by every record instance and by AreThereUnprocessedItems.
			dbString = ConnectionString;
			// Resolves the user name into lngUserID, which SaveInfo stamps as the last user and
			// passes to the status, history and core-record procedures.
			Set_UserID(UserName);
			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.PurchaseOrders);
			bMoveDownOnly = LanraRel.Config.Users.PO__Status_MoveDownOnly(ConnectionString, UserName);
			bHasRO = LanraRel.Config.CompanyInfo.Company_HasRO(ConnectionString);
			tblName = "PO_Overview";
			// Hooks the base class's force-save events to this record's own reload-by-key and
			// save. SaveInfo calls ForceSave when an update reports a concurrency violation with
			// zero affected rows.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

        #region EventHandlers

        /// <summary>
        /// Reloads by the current key. LoadInfo first saves if the record is dirty, then clears the
        /// DataSet and refills it.
        /// </summary>
        private void ReloadInfoForForceSave()
        {
            LoadFromID(this.PrimaryKey);
        }

        /// <summary>
        /// Runs the normal save path, so a forced save also gets all of SaveInfo's status, notes
        /// and currency side effects.
        /// </summary>
        private void SaveInfoForForceSave()
        {
            SaveInfo();
        }

        #endregion

		/// <summary>
		/// Releases the security object and then the base class's resources. Most setters and the
		/// permission properties dereference objSec, so the instance must not be used afterwards.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			objSec.DisposeEverything();
			objSec = null;
			Dispose_Everything();
		}

        #region Loading Information

        #region LoadInfos

        /// <summary>
        /// Loads one order by database id. LoadInfo takes the id branch only when id is greater
        /// than zero, so 0 or a negative value selects by an empty PO number instead.
        /// </summary>
        public void LoadFromID(long id)
		{
			LoadInfo(id, "", "", "", "", "", false, false);
		}

		/// <summary>
		/// Loads by PO number within one location and company; a missing order leaves FoundRecord
		/// false and creates nothing.
		/// </summary>
		public void LoadPurchaseOrder(string PONumber, string LocationID, string CompanyName)
		{
			LoadInfo(0, PONumber, "", LocationID, CompanyName, "", false, false);
		}

		/// <summary>
		/// Central loader and creator. It saves any pending edits of the current record, clears the
		/// DataSet and fills it from one of two select procedures. When nothing is found and
		/// creation is requested with a PO number, it builds a default row, inserts it and reloads
		/// it by number. It ends by taking fresh snapshots of the key, status, status notes and
		/// currency that SaveInfo compares against later.
		/// </summary>
		private void LoadInfo(long id, string PONumber, string PODepartment, string LocationID, string CompanyName, string VendorName, bool IsService, bool CreateIfNotExist)
		{
			// Saving before ds.Clear keeps edits to the previously loaded order from being lost;
			// SaveInfo does nothing when IsDirty is false.
			if(IsLoaded) { SaveInfo(); ds.Clear(); }
			JustLoadedRecord();

			#region Data Adapter and DataTable Initialization
			// A new adapter is made per load. SaveInfo later builds its insert, update and delete
			// commands from this select through SqlCommandBuilder, so the select decides which
			// columns can be written back.
			da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// The key lookup wins whenever id is positive, and the number, location and company
			// arguments are then ignored for the select.
			if(id > 0)
			{
				da.SelectCommand.CommandText = "PO_Overview_Select_ID";
				da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
				da.SelectCommand.Parameters["@id"].Value = id;
			}
			else
			{
				da.SelectCommand.CommandText = "PO_Overview_Select";
				da.SelectCommand.Parameters.Add("@po_num", PONumber);
				da.SelectCommand.Parameters.Add("@loc_id", LocationID);
				da.SelectCommand.Parameters.Add("@company_name", CompanyName);
			}
			// Fill puts the result in Tables[0], and every property reads or writes row 0 of it,
			// so only the first returned row is ever edited.
			da.Fill(ds);
			IsLoaded = true;
			#endregion

			// An empty result either leads to creation or leaves FoundRecord false; any returned
			// row counts as found.
			if(ds.Tables[0].Rows.Count == 0)
			{
				// Creation needs both the flag and a non-empty PO number; in this class only
				// AddNewPurchaseOrder passes true.
				if(CreateIfNotExist && PONumber != "")
				{

					SetFieldtoBlank sfb = new SetFieldtoBlank();
					DataRow r = ds.Tables[0].NewRow();
					// Starts at column 1, leaving the first column untouched, and lets
					// SetFieldtoBlank give each other column a blank value before the specific
					// fields below overwrite some of them.
					for(int i = 1, iLen = ds.Tables[0].Columns.Count; i < iLen; i++)
					{
						sfb.SetField(ds, r, i);
					}
					
					// The requested number may be replaced here, so the returned value is what
					// gets stored and later used for the reload. The parts or service numbering
					// sequence is chosen from IsService.
					PONumber = LanraRel.Config.Numbers.ValidateNextNumberBeforeCreate(dbString, LocationID, CompanyName, PONumber, false, IsService ? LanraRel.Config.enumValidateNextNum.PO_Service : LanraRel.Config.enumValidateNextNum.PO_Parts);
					r["po"] = PONumber;
					r["loc_id"] = LocationID;
					r["company_name"] = CompanyName;
					r["vendor"] = VendorName;
					r["is_service"] = IsService;
					// Created and ordered dates both start as now. Status starts as Open below,
					// which keeps ShouldBeLocked false so the new row stays editable.
					r["date_created"] = DateTime.Now;
					r["date_ordered"] = DateTime.Now;
					r["created_by"] = objSec.UserName;
					r["department"] = PODepartment;
					// These two literals must match the ones tested in FullShipToAddress, which
					// maps them to the company's shipping or billing address.
					if(LanraRel.Config.Options.PO__UseShipToByDefault(dbString, LocationID))
					{ r["ship_to"] = "Shipping Address"; }
					else
					{ r["ship_to"] = "Billing Address"; }
					r["status"] = "Open";
					// Terms come from the vendor's default. The accounting location comes from the
					// company record, not from LocationID.
					r["terms"] = LanraRel.Records.Vendors.Vendor.GetDefaultTerms(dbString, VendorName);
					r["loc_id_accnt"] = LanraRel.Config.CompanyInfo.GetAirportIdentifier(dbString);
					// The label option is looked up only for parts orders; service orders keep the
					// blank value set by SetFieldtoBlank.
					if(!IsService)
					{ r["print_labels"] = LanraRel.Config.Options.LogLabelsForPartsPOs(dbString, LocationID); }


					// Gets the default currency from the vendor file. If not available, tries to grab
					// the currency from the company file, else it tries to grab the currency from the
					// one defined in the ebisdef file.
					string CurrencyName = "";
					// An empty name from the vendor is the signal to fall back. The fallback
					// expects an array with the currency name first and its lcid as numeric text
					// second; Convert.ToInt32 throws if that second entry is not a number.
					CurrencyName = LanraRel.Records.Vendors.Vendor.DefaultCurrencyForVendor(dbString, VendorName);
					if(CurrencyName != "")
					{
						r["currency"] = CurrencyName;
						r["currency_lcid"] = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString, CurrencyName);
					}
					else
					{
						string[] Defaults = LanraRel.Config.Currency_Default.GetDefaults(dbString);
						r["currency"] = Defaults[0];
						r["currency_lcid"] = Convert.ToInt32(Defaults[1]);
					}


					// IsDirty and WillInsert must both be set before SaveInfo so the row goes out
					// as an insert and the new key is fetched.
					ds.Tables[0].Rows.Add(r);
					IsDirty = true;
					WillInsert = true;
					// The nested reload by number replaces this in-memory row with the stored one,
					// so the real id and any database defaults become visible. That nested
					// LoadInfo sees IsLoaded as true and calls SaveInfo, which does nothing
					// because the save just cleared IsDirty.
					this.SaveInfo();
					this.LoadPurchaseOrder(PONumber, LocationID, CompanyName);
					// FoundRecord is set after the reload because the nested LoadInfo already
					// wrote it; DidAdd tells callers that this call created the order.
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
			// On every path the loaded row now counts as unchanged, and the snapshots below
			// describe it. With no row they read as empty strings and a key of 0.
			IsDirty = false;
			// CancelUpdate reloads from this value, so it must be the key of the row just loaded.
			loadedValue = PrimaryKey;
			this._loadedStatusNotes = this.StatusNotes;
			this.strPreviousStatus = this.Status;
			this.strPreviousCurrency = this.Currency;
		}

		#endregion

		#endregion

		#region Save Regions

		/// <summary>
		/// Writes pending changes of the single row, then runs side effects in a fixed order. The
		/// order is: adapter update, key copy for inserts, AcceptChanges, status-driven procedures
		/// and logs, status notes history, events, and last the item currency conversion. Nothing
		/// at all happens unless IsDirty is set.
		/// </summary>
		public void SaveInfo()
		{
			if(IsDirty)
			{
				#region Setting Last Modified Information
				// Skipped for deletes, because row 0 is marked deleted and cannot be written, and
				// when no row exists.
				if(!WillDelete && ds.Tables[0].Rows.Count != 0)
				{
					Last_Modified = DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = lngUserID;
				}
				#endregion

				#region We want to keep track if it is changed to completed
				// Only a save that moves the status into Completed sets the once-completed flag.
				// In this class only RemoveIntegrationLog clears it again.
				if(this.strPreviousStatus != this.Status && this.Status == "Completed"
					&& HasBeenMarkedCompleted_Once == false)
				{
					HasBeenMarkedCompleted_Once = true;
				}
				#endregion

				#region Setting local vars
				bool b = false;
				bool DidChangeCurrency = false;
				string OldCurrency = "";
				#endregion
				// The builder attaches insert, update and delete commands derived from da's
				// select. It must exist before GetUpdateCommand is called for an insert.
				SqlCommandBuilder dbCommand = new SqlCommandBuilder(da);

				#region Setting up for currency changing
				// The !WillDelete test comes first so the Currency getter never reads a deleted
				// row. Example: an order loaded in one currency and switched to another gets its
				// new currency_lcid now, so the lcid goes out in the same update, and the old name
				// is kept for the conversion run after the save.
				if(!WillDelete && strPreviousCurrency != Currency)
				{
					ds.Tables[0].Rows[0]["currency_lcid"] = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString, Currency);
					OldCurrency = strPreviousCurrency;
					DidChangeCurrency = true;
					strPreviousCurrency = Currency;
				}
				#endregion

				#region If will insert, set all this up first
				// Prepares the shared static key-lookup state for an insert: the table name, the
				// connection taken from the update command, and the RowUpdated handler whose
				// result is then read from NewPKeyVal.
				if(WillInsert)
				{
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					this.da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					EBisGeneral_Record.cn = dbCommand.GetUpdateCommand().Connection;
				}
				#endregion

				#region Setting changes info
				// GetChanges returns null when no row or cell changed, for example when only
				// IsDirty was set; b then stays false and no event is raised.
				DataSet ds2 = ds.GetChanges();
				if(ds2 != null)
				{
					b = true;
					try
					{
						// Only the changed copy is sent; the original DataSet keeps its pending
						// state until AcceptChanges below.
						this.da.Update(ds2);
						DidSave = true;
						if(WillInsert)
						{
							// Copies the key from the insert into the in-memory row so PrimaryKey
							// and the procedures below use the real id. It must come before
							// AcceptChanges so the row then counts as unchanged.
							this.ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						this.ds.AcceptChanges();

						// AcceptChanges removes a deleted row, so every step that reads Status, id
						// or StatusNotes is skipped for deletes.
						if (!WillDelete)
						{
							// A change to an empty status is ignored. Example: Open to Ordered
							// runs the ordered procedure. Ordered to Completed logs a transaction,
							// writes totals and creates core check-in records. Any other new
							// status, such as Received, deletes the totals record. Every handled
							// change is also written to the status history.
							if (this.strPreviousStatus != this.Status && this.Status != "")
							{
								#region Parts Availability
								if (Status == "Ordered")
								{
									Status_ToOrdered();
								}
								#endregion Parts Availability
								#region status_comp
								else if(Status == "Completed")
								{
                                    // The completion is logged as an integration transaction
                                    // tagged with the order kind, the id, the location and the
                                    // company.
                                    string strPOType = (IsServicePO) ? "service" : "parts";
                                    objSec.LogDatabaseTransaction("po_overview", ds.Tables[0].Rows[0]["id"].ToString(), "Completed",
                                        strPOType, "", "", "", 3, LocationID, CompanyName);
									UpdateTotalsRecord();
									// Override is passed as false here; the public static method
									// lets other callers pass true.
									CreateCoreRecordsOnComplete(dbString, PrimaryKey, lngUserID, false);
								}
								#endregion
								else
								{
									// Moving to any status other than Ordered or Completed removes
									// the totals record, while moving to Ordered leaves the totals
									// as they were.
									DeleteTotalsRecord();
								}
								// Written after the status procedures and before the snapshot
								// below is refreshed, so it still has the old status to log.
								LogStatusChange(this.strPreviousStatus, this.Status);
								// remove any ways of logging back in when the order was just set to to completed
                                if (this.strPreviousStatus == "Completed" && this.Status != "Void")
                                {
                                    // Leaving Completed for any status except Void clears the
                                    // not-yet-processed logs for this order, so reopening it does
                                    // not leave its completion queued.
                                    objSec.RemoveUnprocessedLogs("po_overview", ds.Tables[0].Rows[0]["id"].ToString());
                                }
							}
							// Refreshed only after a successful update, so a failed save keeps
							// comparing against the last stored status.
							this.strPreviousStatus = this.Status;
							
							// A history entry is added only when the text differs from the
							// snapshot, so saving other fields does not repeat the notes.
							if(this._loadedStatusNotes != this.StatusNotes)
							{
								AddHistory_StatusNotes(dbString, this.PrimaryKey, lngUserID, this.StatusNotes);
								this._loadedStatusNotes = this.StatusNotes;
							}
						}

					}
					catch(DBConcurrencyException ex)
					{
						// The dirty flag is dropped before the error is handled, so after a
						// rethrow the record looks clean while its DataSet still holds the unsent
						// changes.
						IsDirty = false;
						// The decision is made on the exception text. An update that affected no
						// rows goes to ForceSave. A failure mentioning DeleteCommand becomes the
						// code db669. Anything else is rethrown with the message and stack trace
						// text.
						if(ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if(ex.Message.IndexOf("DeleteCommand") >= 0)
							{ throw new ApplicationException("db669"); }
							else
							{ throw new ApplicationException("Error Saving Record\r\n" + ex.Message + "\r\n" + ex.StackTrace); }		
						}					
					}
				}
				#endregion

				// Events and insert cleanup run only when something was actually sent to the
				// database.
				if(b)
				{
					#region Wrapping up saving

					#region Inserted
					if(WillInsert)
					{
						// The handler is detached and the shared connection closed after each
						// insert, so later updates on this adapter do not trigger a key lookup.
						this.da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						// Invoking an event with no subscribers throws NullReferenceException,
						// which this catch absorbs; a NullReferenceException thrown inside a
						// subscriber is absorbed as well.
						try
						{ Inserted_Record(EBisGeneral_Record.NewPKeyVal); }
						catch(NullReferenceException) { }
					}
					#endregion
					#region Delete
					else if(WillDelete)
					{
						WillDelete = false;

						// The id passed here is the one Delete stored in the shared NewPKeyVal
						// before the row was removed.
						try
						{ Deleted_Record(EBisGeneral_Record.NewPKeyVal); }
						catch(NullReferenceException) { }
					}
					#endregion
					#region Update
					else
					{
						// Sends the current id; the row exists here because inserts and deletes
						// took the other branches.
						try
						{ Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"])); }
						catch(NullReferenceException) { }
					}
					#endregion
					#endregion
				}
				// Cleared even when nothing was sent, so a save with no real changes still leaves
				// the record clean.
				IsDirty = false;
				// Conversion runs after the header is saved and uses the stored key. The parts or
				// service procedure is chosen from the order kind. The event follows so
				// subscribers can refresh amounts shown in the new currency.
				if(DidChangeCurrency)
				{
					if(!IsServicePO)
					{ Parts_ConvertCurrency(dbString, this.PrimaryKey, OldCurrency, this.Currency); }
					else
					{ Service_ConvertCurrency(dbString, this.PrimaryKey, OldCurrency, this.Currency); }
					if(this.Changed_Currency != null)
					{ this.Changed_Currency(); }
				}
			}
		}

		/// <summary>
		/// Creates and loads a new order after checking create permission and vendor approval. An
		/// empty company name makes it return without doing anything. If the generated number
		/// already exists for that location and company, LoadInfo loads that order instead of
		/// creating one.
		/// </summary>
		public void AddNewPurchaseOrder(string LocationID, string CompanyName, string VendorName, string DepartmentPrefix, bool IsServicePO)
		{
			if(!objSec.CanCreate)
			{ throw new ApplicationException("sec102"); }

			// IsVendorApproved returns OK or a reason, and the reason is appended to the error
			// code so callers can show it.
			string s = LanraRel.Records.Vendors.Vendor.IsVendorApproved(dbString, 0, VendorName);
			if(s != "OK")
			{ throw new ApplicationException("sec102poapprove:" + s); }

			#region Creates new record if info passed is valid
			if(CompanyName != "")
			{
				string PONumber = "";
				// The next number depends on the company, the location and the department prefix.
				PONumber = LanraRel.Config.Numbers.GetNext_PONumber(dbString, CompanyName,
					LocationID, DepartmentPrefix);
				string PODepartment = "";
				// A blank prefix leaves the department empty instead of looking one up.
				if(DepartmentPrefix != "")
				{ PODepartment = LanraRel.Config.PO_Departments.GetDepartmentFromPrefix(dbString, LocationID, DepartmentPrefix); }
				LoadInfo(0, PONumber, PODepartment, LocationID, CompanyName, VendorName, IsServicePO, true);
			}
			#endregion
		}

		#endregion

		#region Delete Methods

		/// <summary>
		/// Deletes the loaded order through the normal save path and throws sec101 without delete
		/// permission. The id is stored in the shared NewPKeyVal before the row is marked deleted,
		/// because the row's values can no longer be read afterwards. Deleted_Record and
		/// DidDeleteRecord both receive that id. With no row loaded, the first row access throws.
		/// </summary>
		public void Delete()
		{
            if (!objSec.CanDelete)
            { throw new ApplicationException("sec101"); }

			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long lngNewlyDeletedPKey = NewPKeyVal;
			// Insert flags are cleared so SaveInfo treats this save as a delete and does not look
			// for a new key.
			DidInsert = false;
			WillInsert = false;
            WillDelete = true;
			ds.Tables[0].Rows[0].Delete();

			IsDirty = true;
			this.SaveInfo();
			IsDirty = false;
			this.DidDeleteRecord(lngNewlyDeletedPKey);
		}

		#endregion

        #region Status Methods
        /// <summary>
		/// Alters the master integration table to note the qty of this PO item being ordered.
		/// Only will change if the PO is saved and the status is set to 'Ordered'
		/// </summary>
		private void Status_ToOrdered()
		{
			// Passes the saved key and the acting user id. It is called only from SaveInfo after
			// AcceptChanges, so even a new order has its stored key here.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters["@po_id"].Value = this.PrimaryKey;
			cmd.Parameters["@user_id"].Value = lngUserID;
			CalvaTia.Data.AccessSP.NonQuery(dbString, "PO_STATUS_TO_ORDERED", cmd);
			cmd.Dispose(); cmd = null;
		}
        #endregion

		/// <summary>
		/// IsDirty is cleared first so LoadInfo does not save the pending edits before reloading.
		/// loadedValue is the key from the last load, so an order with key 0 reloads through the
		/// PO-number select with empty arguments.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			LoadFromID(loadedValue);
		}

        #region Security

        public bool CanEdit
        {
            // These pass-through properties read the security object built in the constructor, so
            // they reflect the user's rights at that time.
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

        public bool CanChangeStatus
        {
            get { return objSec.CanChangeStatus; }
        }

        public bool CanChangeStatus_DownOnly
        {
            // Reports the option read in the constructor, not a live permission check.
            get { return this.bMoveDownOnly; }
        }


        /// <summary>
        /// Picks the service or parts rule from the loaded order's kind; with no row loaded
        /// IsServicePO is false, so the parts rule applies.
        /// </summary>
        public bool CanCheckInItems
        {
            get
            {
                if (IsServicePO) { return Can_CheckInLabor; }
                else { return Can_CheckInParts; }
            }
        }

        /// <summary>
        /// Loads the current user's settings on every read. The result is true only with full WO
        /// parts create, delete and edit rights plus Edit_mp and Edit_po. When the company has RO
        /// enabled, full RO parts rights are also needed. Example: bHasRO true and RO_Parts_Delete
        /// false gives false whatever the WO rights are.
        /// </summary>
        private bool Can_CheckInParts
        {
            get
            {
                Config.Users objUser = new Config.Users(dbString, "");
                objUser.Load(objSec.UserName);

                // they required labor tracking and have the right access for that
                if ((this.bHasRO == false 
                    || (this.bHasRO == true && objUser.RO_Parts_Create 
                            && objUser.RO_Parts_Delete && objUser.RO_Parts_Edit)))
                {
                    // have wo access
                    if (objUser.WO_Parts_Create && objUser.WO_Parts_Delete
                        && objUser.WO_Parts_Edit && objUser.Edit_mp
                        && objUser.Edit_po)
                    { return true; }
                }

                return false;
            }
        }

        /// <summary>
        /// Same pattern as the parts rule, using general create and edit rights on RO and WO
        /// instead of parts rights; delete rights are not required.
        /// </summary>
        private bool Can_CheckInLabor
        {
            get
            {
                Config.Users objUser = new Config.Users(dbString, objSec.UserName);
                objUser.Load(objSec.UserName);

                // they required labor tracking and have the right access for that
                if((this.bHasRO == false || (this.bHasRO == true && objUser.RO_General_Create && objUser.RO_General_Edit)))
                {
                    // they have wo access
                    if (objUser.WO_General_Create && objUser.WO_General_Edit
                        && objUser.Edit_mp && objUser.Edit_po)
                    { return true; }
                }

                return false;
            }
        }

        #endregion

        #region Public Methods

        #region _			Passport

        public string PurchaseOrderNumber
        {
            // Getters in this class return an empty value when no table or no row is loaded.
            // Setters do not check for a row and write row 0 directly, so they throw when nothing
            // is loaded.
            get
            {
                if(ds.Tables.Count == 0)
                { return ""; }
                else if(ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return ds.Tables[0].Rows[0]["po"].ToString(); }
            }
            set
            {
				// Guard order used by most text setters: record lock (ui100), edit permission
				// (sec100), status lock (sec200), then length (ui101). Length is measured before
				// trimming, so a 50-character value fails even if some of it is trailing spaces.
				if(IsLocked) { throw new ApplicationException("ui100"); }
                if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["po"] = value.Trim();
				IsDirty = true;
            }
        }

		public bool Is_TotallyLocked
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					// Example: a NULL cell makes Convert.ToBoolean throw InvalidCastException. The
					// catch stores false and returns false, which leaves a pending change in the
					// row that the next dirty save will send.
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["total_lock"]); }
					catch(InvalidCastException)
					{ 
						ds.Tables[0].Rows[0]["total_lock"] = false;
						return false;
					}
				}
			}
		}

        /// <summary>
        /// The order's location; the parameterless static lists and lookups use this value together
        /// with CompanyName as the scope.
        /// </summary>
        public string LocationID
        {
            get
            {
                if(ds.Tables.Count == 0)
                { return ""; }
                else if(ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return ds.Tables[0].Rows[0]["loc_id"].ToString(); }
            }
            set
            {
				if(IsLocked) { throw new ApplicationException("ui100"); }
                if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["loc_id"] = value.Trim();
				IsDirty = true;
            }
        }

		public string CompanyName
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["company_name"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				// The company name field allows up to 99 characters, while most text fields here
				// allow 49.
				if(value.Length >= 100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["company_name"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Vendor
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["vendor"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["vendor"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Status is the value that drives ShouldBeLocked and SaveInfo's side effects. Its setter
		/// skips the ShouldBeLocked check, so status can still move on an order past Ordered. It is
		/// blocked instead by Is_TotallyLocked (sec109).
		/// </summary>
		public string Status
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["status"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				if(Is_TotallyLocked) { throw new ApplicationException("sec109"); }
                // Without general status rights, only listed transitions pass and anything else
                // throws sec105. Everyone may go from Open to Ordered or Approval Needed.
                // Move-down users may also go from Ordered to Received and from Received to
                // Processing. Example: a move-down user can set Ordered to Received, but not
                // Received to Open.
                if (!this.CanChangeStatus)
                {
                    if (this.bMoveDownOnly)
                    {
                        if ((Status == "Open" && value == "Ordered")
                            || (Status == "Open" && value == "Approval Needed")
                            || (Status == "Ordered" && value == "Received")
                            || (Status == "Received" && value == "Processing"))
                        { }
                        else
                        { throw new ApplicationException("sec105"); }
                    }
                    else if(!(Status == "Open" && value == "Ordered")
                        && !(Status == "Open" && value == "Approval Needed"))
                    { throw new ApplicationException("sec105"); }
                }
				// The value is stored trimmed, but the checks above and the date logic below
				// compare the untrimmed value.
				ds.Tables[0].Rows[0]["status"] = value.Trim();

				// Entering Completed stamps today's short date as the completion date, and also as
				// the first completion date when none is stored. Leaving Completed clears the
				// completion date but keeps the first one. Both tests use the status at the last
				// save, not the value currently in the row.
				if(value == "Completed" && this.strPreviousStatus != "Completed")
				{
					this.Date_Completed = DateTime.Now.ToShortDateString();
					if(this.Date_Completed_FirstTime == "")
					{
						LoadSaveDate.SetDate(ds, 0, "date_first_comp", this.Date_Completed);
					}
				}
				else if(value != "Completed" && this.strPreviousStatus == "Completed")
				{
					this.Date_Completed = "";
				}
				IsDirty = true;
			}
		}

        public string RMA_Number
        {
            get
            {
                if (ds.Tables.Count == 0)
                { return ""; }
                else if (ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return ds.Tables[0].Rows[0]["rma_number"].ToString(); }
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
                if (ShouldBeLocked) { throw new ApplicationException("sec200"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["rma_number"] = value.Trim();
                IsDirty = true;
            }
        }

		/// <summary>
		/// Only Open and Ordered leave the header editable. Any other status, including the empty
		/// one seen when no row is loaded, makes the guarded setters throw sec200.
		/// </summary>
		public bool ShouldBeLocked
		{
			get
			{
                switch (this.Status)
                {
                    case "Open":
                    case "Ordered":
                        return false;
                    default:
                        return true;
                }
			}
		}

		/// <summary>
		/// Parts or service kind; it picks numbering at creation, the check-in rule, the item
		/// transfer path and the currency conversion procedure.
		/// </summary>
		public bool IsServicePO
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_service"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["is_service"] = false;
						return false;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				ds.Tables[0].Rows[0]["is_service"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Its setter has no lock or permission checks, unlike most fields.
		/// </summary>
		public bool HideNotesOnPrintout
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["hide_notes_printout"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["hide_notes_printout"] = false;
						return false;
					}
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["hide_notes_printout"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// A value that cannot be read as a boolean is reset to false, with the same side effect on
		/// the row as the other boolean getters.
		/// </summary>
		public bool UseVendorShippingAddress
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_vendor_shipto"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["use_vendor_shipto"] = false;
						return false;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				ds.Tables[0].Rows[0]["use_vendor_shipto"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// SaveInfo sets it on the first save into Completed and RemoveIntegrationLog resets it.
		/// Its setter has no guards, so both can write it whatever the lock state.
		/// </summary>
		public bool HasBeenMarkedCompleted_Once
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["marked_completed_once"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["marked_completed_once"] = false;
						return false;
					}
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["marked_completed_once"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// The setter checks lock and edit permission but not ShouldBeLocked, so labels can still
		/// be toggled after the order is received.
		/// </summary>
		public bool PrintLabels
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["print_labels"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["print_labels"] = false;
						return false;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				ds.Tables[0].Rows[0]["print_labels"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Filled from the department prefix when AddNewPurchaseOrder creates the order; the static
		/// UpdateDepartment and ChangeDepartment change it in the database without going through
		/// this row.
		/// </summary>
		public string Department
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["department"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["department"] = value.Trim();
				IsDirty = true;
			}
		}

		public string CreatedBy
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["created_by"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["created_by"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Contact
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["contact"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["contact"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Up to 255 characters, stored untrimmed and not blocked by ShouldBeLocked. SaveInfo logs
		/// each change to the status notes history.
		/// </summary>
		public string StatusNotes
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["status_notes"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(value.Length > 255) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["status_notes"] = value;
				IsDirty = true;
			}
		}

		public string Notes
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["notes"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				// Notes allow up to 3998 characters.
				if(value.Length >= 3999) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Holds one of the two address literals set at creation, or other text, which makes
		/// FullShipToAddress use Ship_OtherAddress.
		/// </summary>
		public string Ship_To
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["ship_to"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_to"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// True whenever the parts store link id is non-zero; no row or an unreadable id counts as
		/// false.
		/// </summary>
		public bool IsForOnlineOrder
		{
			get
			{
				if(this.PartsStore_Order_For_ID == 0)
				{ return false; }
				else
				{ return true; }
			}
		}

		public long PartsStore_Order_For_ID
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					// This getter catches any exception, not only InvalidCastException, and resets
					// the cell to 0.
					try
					{ return Convert.ToInt64(ds.Tables[0].Rows[0]["pstore_for_id"]); }
					catch(Exception)
					{
						ds.Tables[0].Rows[0]["pstore_for_id"] = 0;
						return 0;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["pstore_for_id"] = value;
				IsDirty = true;
			}
		}

		public bool PartsStore_IsManufacturer
		{
			get
			{
				 if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["pstore_is_manuf"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["pstore_is_manuf"] = false;
						return false;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				ds.Tables[0].Rows[0]["pstore_is_manuf"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Its setter has no lock or permission checks.
		/// </summary>
		public bool PartsStore_HasBeenSent
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["pstore_has_sent"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["pstore_has_sent"] = false;
						return false;
					}
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["pstore_has_sent"] = value;
				IsDirty = true;
			}
		}

		public bool PartsStore_HasReceivedShippingInfo
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["pstore_received_shipinfo"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["pstore_received_shipinfo"] = false;
						return false;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				ds.Tables[0].Rows[0]["pstore_received_shipinfo"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Used by FullShipToAddress when Ship_To is neither of the two fixed literals; allows up
		/// to 499 characters.
		/// </summary>
		public string Ship_OtherAddress
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["ship_other"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 500) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_other"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Resolves the printable ship-to text. Billing Address and Shipping Address are looked up
		/// from the company record, with the last argument picking shipping (true) or billing
		/// (false). When Override_UseCompanyNameOnReports is non-empty, that name is used for the
		/// lookup instead of the stored one. Any other Ship_To value returns the free-text address.
		/// </summary>
		public string FullShipToAddress
		{
			get
			{
				string sRet = "";

				if(this.Ship_To == "Billing Address")
				{
					if(Override_UseCompanyNameOnReports == "")
					{ sRet = LanraRel.Config.CompanyInfo.GetAddressInfo(dbString, CompanyName, LocationID, false); }
					else
					{ sRet = LanraRel.Config.CompanyInfo.GetAddressInfo(dbString, Override_UseCompanyNameOnReports, LocationID, false); }
				}
				else if(this.Ship_To == "Shipping Address")
				{
					if(Override_UseCompanyNameOnReports == "")
					{ sRet = LanraRel.Config.CompanyInfo.GetAddressInfo(dbString, CompanyName, LocationID, true); }
					else
					{ sRet = LanraRel.Config.CompanyInfo.GetAddressInfo(dbString, Override_UseCompanyNameOnReports, LocationID, true); }
				}
				else
				{ sRet = this.Ship_OtherAddress; }
				
				return sRet;
			}
		}

		/// <summary>
		/// Its setter checks only the length.
		/// </summary>
		public string Ship_Method
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["ship_method"].ToString(); }
			}
			set
			{
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_method"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// The setter checks the record lock and the numeric value but not edit permission or
		/// ShouldBeLocked. SaveInfo passes this value to the totals record written on completion.
		/// </summary>
		public double Ship_Cost
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					try
					{ return Convert.ToDouble(ds.Tables[0].Rows[0]["ship_cost"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["ship_cost"] = 0;
						return 0;
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["ship_cost"] = value;
				IsDirty = true;
			}
		}

		public string Terms
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["terms"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["terms"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Read-only here; LoadInfo sets it when it creates the row. Dates in this class are read
		/// and written as text through LoadSaveDate.
		/// </summary>
		public string Date_Created
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "date_created"); }
			}
		}

		public string Date_Ordered
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "date_ordered"); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				LoadSaveDate.SetDate(ds, 0, "date_ordered", value);
				IsDirty = true;
			}
		}

		/// <summary>
		/// Sent as the need-by date in the parts store order built by Create_PartsStore_Order.
		/// </summary>
		public string Date_ArrivalEstimate
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "date_arrive"); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				LoadSaveDate.SetDate(ds, 0, "date_arrive", value);
				IsDirty = true;
			}
		}

        public string Date_VendorInvoice
        {
            get
            {
                if (ds.Tables.Count == 0)
                { return ""; }
                else if (ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return LoadSaveDate.GetDate(ds, 0, "vendor_invoice_date"); }
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
                if (ShouldBeLocked) { throw new ApplicationException("sec200"); }
                LoadSaveDate.SetDate(ds, 0, "vendor_invoice_date", value);
                IsDirty = true;
            }
        }

		/// <summary>
		/// Read-only; the Status setter writes it the first time the order enters Completed.
		/// </summary>
		public string Date_Completed_FirstTime
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "date_first_comp"); }
			}
		}

		/// <summary>
		/// Lets callers replace the completion date that the Status setter stamped; it goes through
		/// the same lock and permission checks.
		/// </summary>
		public void SetStatus_CompletedDate(string date)
		{
			this.Date_Completed = date;
		}

		public string Date_Completed
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "date_completed"); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				LoadSaveDate.SetDate(ds, 0, "date_completed", value);
				IsDirty = true;
			}
		}

		/// <summary>
		/// Paid state plus its date. The setter stamps date_paid with now on a false-to-true
		/// change, clears it on true-to-false, and leaves it alone when the value does not change.
		/// </summary>
		public bool Is_Paid
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_paid"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["is_paid"] = false;
						return false;
					}
				}
			}
			set
			{
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
                if (ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value && !this.Is_Paid)
				{ ds.Tables[0].Rows[0]["date_paid"] = DateTime.Now; }
				else if(!value && this.Is_Paid)
				{ ds.Tables[0].Rows[0]["date_paid"] = DBNull.Value; }
				ds.Tables[0].Rows[0]["is_paid"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Despite the name, this is a boolean: true when a payment date is stored, false when
		/// date_paid is NULL or nothing is loaded.
		/// </summary>
		public bool Date_Paid
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return !Convert.IsDBNull(ds.Tables[0].Rows[0]["date_paid"]); }
					catch(InvalidCastException)
					{
						ds.Tables[0].Rows[0]["date_paid"] = false;
						return false;
					}
				}
			}
		}

		/// <summary>
		/// The inspection fields use the standard guards, so they freeze once ShouldBeLocked is
		/// true.
		/// </summary>
		public string Inspect_Date
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "inspect_date"); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				LoadSaveDate.SetDate(ds, 0, "inspect_date", value);
				IsDirty = true;
			}
		}

		public string Inspect_Invoice
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["inspect_invoice"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["inspect_invoice"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Inspect_Approved
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["inspect_approved"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["inspect_approved"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Inspect_Initials
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["inspect_initials"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["inspect_initials"] = value.Trim();
				IsDirty = true;
			}
		}


		/// <summary>
		/// The tracking fields check only the record lock and length, not permission or
		/// ShouldBeLocked, so they stay editable after the order is received.
		/// </summary>
		public string TrackingNumber
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["tracking_number"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tracking_number"] = value.Trim();
				IsDirty = true;
			}
		}

        public string TrackingNumber2
        {
            get
            {
                if (ds.Tables.Count == 0)
                { return ""; }
                else if (ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return ds.Tables[0].Rows[0]["tracking_number2"].ToString(); }
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["tracking_number2"] = value.Trim();
                IsDirty = true;
            }
        }

		public string TrackingNumber3
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["tracking_number3"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tracking_number3"] = value.Trim();
				IsDirty = true;
			}
		}

		public string TrackingNumber4
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["tracking_number4"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tracking_number4"] = value.Trim();
				IsDirty = true;
			}
		}

		public string TrackingNumber5
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["tracking_number5"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tracking_number5"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Maps to tracking_number6 and, unlike the numbered fields, has no length check.
		/// </summary>
		public string TrackingNumberAdditional
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["tracking_number6"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				ds.Tables[0].Rows[0]["tracking_number6"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// The acknowledgement fields check lock and permission but not ShouldBeLocked.
		/// </summary>
		public bool External_POHasBeenAcknowledged
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return false; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return false; }
				else
				{
					try
					{ return Convert.ToBoolean(ds.Tables[0].Rows[0]["external_ack"]); }
					catch(InvalidCastException)
					{ 
						ds.Tables[0].Rows[0]["external_ack"] = false;
						return false; 
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				ds.Tables[0].Rows[0]["external_ack"] = value;
				IsDirty = true;
			}
		}

		public string External_Acknowledgement_Date
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "external_ack_date"); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				LoadSaveDate.SetDate(ds, 0, "external_ack_date", value);
				IsDirty = true;
			}
		}

		public string External_Acknowledgement_OrderNumber
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["external_ack_ordernum"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["external_ack_ordernum"] = value.Trim();
				IsDirty = true;
			}
		}

		public string External_Acknowledgement_SalesPerson
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["external_ack_salesperson"].ToString(); }
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["external_ack_salesperson"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Reads row 0 without the empty checks, so it throws when no row is loaded. SaveInfo
		/// writes it only when a row exists and the record is not being deleted.
		/// </summary>
		public DateTime Last_Modified
		{
			get { return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]); }
			set
			{
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty = true;
			}
		}

		public long Last_Modified_User
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					try
					{ return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]); }
					catch(InvalidCastException)
					{ 
						ds.Tables[0].Rows[0]["last_user"] = 0;
						return 0; 
					}
				}
			}
			set
			{
				// SaveInfo writes this from lngUserID on each dirty save.
				if(!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}

		public int Last_Modified_Program
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					try
					{ return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]); }
					catch(InvalidCastException)
					{ 
						ds.Tables[0].Rows[0]["last_program"] = 0;
						return 0; 
					}
				}
			}
			set
			{
				if(!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// 0 when nothing is loaded or the id cannot be converted, such as a new row before its key
		/// is copied in. Unlike the other getters it does not write back to the row on failure.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				if (ds.Tables.Count == 0)
				{ return 0; }
				else if (ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					try
					{ return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]); }
					catch (InvalidCastException)
					{ return 0; }
				}
			}
		}

		/// <summary>
		/// The approval fields have no lock or permission checks; Approval_By checks only length.
		/// </summary>
		public string Approval_By
		{
			get
			{
				if (ds.Tables.Count == 0)
				{ return ""; }
				else if (ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["approval_by"].ToString(); }
			}
			set
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["approval_by"] = value.Trim();
				IsDirty = true;
			}
		}

        public string Approval_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                { return ""; }
                else if (ds.Tables[0].Rows.Count == 0)
                { return ""; }
                else
                { return LoadSaveDate.GetDate(ds, 0, "approval_date"); }
            }
            set
            {
                LoadSaveDate.SetDate(ds, 0, "approval_date", value);
                IsDirty = true;
            }
        }

		/// <summary>
		/// Only the name is written here. SaveInfo detects the difference from the last saved
		/// currency, sets currency_lcid and converts the item costs after the save.
		/// </summary>
		public string Currency
		{
			get
			{
				if (ds.Tables.Count == 0)
				{ return ""; }
				else if (ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["currency"].ToString(); }
			}
			set
			{
				if (IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
				{ throw new ApplicationException("sec100"); }
				if(this.ShouldBeLocked) { throw new ApplicationException("sec200"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["currency"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Compares against the snapshot from the last load or save, so it turns false again once
		/// SaveInfo has handled the change.
		/// </summary>
		public bool Currency_HasChanged
		{
			get
			{
				if(this.strPreviousCurrency == this.Currency)
				{ return false; }
				else
				{ return true; }
			}
		}

		/// <summary>
		/// Currency LCID defines the culture used to define the NumberFormatInfo object for the expected values for currency.
		/// You can find the LCID for all countries at http://msdn2.microsoft.com/en-us/library/system.globalization.cultureinfo.aspx
		/// for whatever country you wish to use.
		/// </summary>
		public int CurrencyLCID
		{
			get
			{
				// Returns 1033 when nothing is loaded or the stored lcid is 0; any other stored
				// value is returned as is.
				if(ds.Tables.Count == 0)
				{ return 1033; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 1033; }
				else
				{
					int i = Convert.ToInt32(ds.Tables[0].Rows[0]["currency_lcid"]);
					if(i == 0) { return 1033; }
					else { return i; }
				}
			}
		}

		/// <summary>
		/// The Obbero_ fields have no lock or permission checks; this one allows up to 19
		/// characters.
		/// </summary>
		public string Obbero_OrderNumber
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["obbero_ordernum"].ToString(); }
			}
			set
			{
				if(value.Length >= 20) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["obbero_ordernum"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Obbero_OrderNumber_GUID
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return ds.Tables[0].Rows[0]["obbero_guid"].ToString(); }
			}
			set
			{
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["obbero_guid"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// The getter has no fallback, so a NULL cell makes Convert.ToInt64 throw.
		/// </summary>
		public long Obbero_OrderSentByUserID
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{ return Convert.ToInt64(ds.Tables[0].Rows[0]["obbero_createdby"]); }
			}
			set
			{
				ds.Tables[0].Rows[0]["obbero_createdby"] = value;
				IsDirty = true;
			}
		}

		public string Obbero_OrderSent_When
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return ""; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return ""; }
				else
				{ return LoadSaveDate.GetDate(ds, 0, "obbero_createdwhen"); }
			}
			// Tries to store the text directly. If the column rejects it, non-empty text is
			// replaced with today's short date and empty text becomes NULL.
			set
			{
				try
				{
					ds.Tables[0].Rows[0]["obbero_createdwhen"] = value;
				}
				catch(Exception)
				{
					if(value != "")
					{ ds.Tables[0].Rows[0]["obbero_createdwhen"] = DateTime.Now.ToShortDateString(); }
					else
					{ ds.Tables[0].Rows[0]["obbero_createdwhen"] = DBNull.Value; }
				}
				IsDirty = true;
			}
		}

		/// <summary>
		/// Builds a culture from CurrencyLCID on each read, so an lcid that CultureInfo does not
		/// know throws here.
		/// </summary>
		public string Currency_DecimalSeparator
		{
			get
			{
				System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(CurrencyLCID);
				return ci.NumberFormat.CurrencyDecimalSeparator;
			}
		}

		/// <summary>
		/// A value that cannot be read as a number is reset to 0.
		/// </summary>
		public double Currency_ConversionRate
		{
			get
			{
				if(ds.Tables.Count == 0)
				{ return 0; }
				else if(ds.Tables[0].Rows.Count == 0)
				{ return 0; }
				else
				{
					try
					{ return Convert.ToDouble(ds.Tables[0].Rows[0]["currency_conv_rate"]); }
					catch(InvalidCastException)
					{ 
						ds.Tables[0].Rows[0]["currency_conv_rate"] = 0;
						return 0; 
					}
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if (!objSec.CanEdit)
                { throw new ApplicationException("sec100"); }
				if(!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["currency_conv_rate"] = value;
				IsDirty = true;
			}
		}

		#endregion

		#region _			Local

		#region UpdateTotalsRecord & DeleteTotalsRecord
		private void UpdateTotalsRecord()
		{
			// Called by SaveInfo only when a save moves the order into Completed, with the
			// shipping cost and currency of the saved row.
			PO_Totals.AddTotalsRecord(dbString, this.PrimaryKey,
				this.Ship_Cost, this.Currency);
		}

		private void DeleteTotalsRecord()
		{
			// Called by SaveInfo when the status moves to anything other than Ordered or
			// Completed.
			PO_Totals.DeleteTotalsRecord(dbString, this.PrimaryKey);
		}
		#endregion
		#endregion

		#endregion
		
		#region General Static Methods
		#region UpdateDepartment
		/// <summary>
		/// Renames a department on the orders of one location through a stored procedure. It opens
		/// its own connection; any error from the procedure is swallowed, but a failure to open the
		/// connection is not.
		/// </summary>
		public static void UpdateDepartment(string ConnectionString, string OldDepartment,
			string NewDepartment, string LocID)
		{
			SqlConnection cn = new SqlConnection(ConnectionString);
			cn.Open();
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = cn;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "PO_Overview_UpdateDepartment";
			cmd.Parameters.Add("@old_department", OldDepartment);
			cmd.Parameters.Add("@new_department", NewDepartment);
			cmd.Parameters.Add("@loc_id", LocID);
			try { cmd.ExecuteNonQuery(); }
			catch(Exception) { }
			cn.Close();
			cn = null;
		}
		#endregion
		
		#region CreateCoreRecordsOnComplete
		/// <summary>
		/// Runs the core check-in creation procedure for one order; SaveInfo calls it with Override
		/// false when an order is completed.
		/// </summary>
		public static void CreateCoreRecordsOnComplete(string ConnectionString, long PO_ID, long User_ID, bool Override)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@poid", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@override", SqlDbType.Bit, 1);
			cmd.Parameters["@poid"].Value = PO_ID;
			cmd.Parameters["@userid"].Value = User_ID;
			cmd.Parameters["@override"].Value = Override;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_CORE_CREATE_CHECKIN", cmd);
			cmd.Dispose(); cmd = null;
		}
		#endregion

		#region IsService
		/// <summary>
		/// Returns false when the order is missing, the result is NULL or the query fails, because
		/// every exception from ExecuteScalar is caught.
		/// </summary>
		public static bool IsPurchaseOrder_Service(string ConnectionString, long ID)
		{
			SqlConnection cn = new SqlConnection(ConnectionString);
			cn.Open();
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = cn;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "PO_Overview_IsServicePO";
			cmd.Parameters.Add("@id", ID);
			bool b = false;

			try { b = Convert.ToBoolean(cmd.ExecuteScalar()); }
			catch(Exception) { }
			cn.Close();
			cn = null;
			return b;
		}
		#endregion

		#region GetRONumInfo
		/// <summary>
		/// Get the PO header information from an PO number
		/// </summary>
		/// <param name="ConnectionString">Database connection string</param>
		/// <param name="PONumber">PO number</param>
		/// <param name="CompanyName">Company name; can be no length</param>
		/// <param name="LocationID">Location ID; can be no length</param>
		/// <param name="UserCanViewAll">If company name or LocationID is no length, specifies the action to take:
		/// true = return the first found PO;
		/// false = return nothing</param>
		/// <returns></returns>
		public static LoadingNumberInfo GetPOInfo(string ConnectionString, string PONumber,
			string CompanyName, string LocationID, bool UserCanViewAll)
		{
			// Finds where a PO number lives. Example: three rows share the number and one matches
			// the given company and location, so the count is 1 and that row is returned. With no
			// match and UserCanViewAll set, the first row of all three is returned with a count of
			// 3. Without that flag the count stays 0 and no fields are filled.
			LoadingNumberInfo lni = new LoadingNumberInfo();

			SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
			DataSet ds = new DataSet();

			#region Query relavent records
			da.SelectCommand.CommandText = "PO_GetNumInfo";
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@po", PONumber);
			da.Fill(ds);
			#endregion

			#region Search for specific user's records or return first found record
			lni.NumberOfTotalRecordsWithNum = ds.Tables[0].Rows.Count;
			if(lni.NumberOfTotalRecordsWithNum > 0)
			{
				// Get the location and company from the database record
				// This will allow users to go scan the barcode on other people's documents and be properly redirected
				// to that restricted document more easily.
				DataView dv = new DataView(ds.Tables[0]);
				// Apostrophes are doubled so the values stay inside the quoted filter literals.
				dv.RowFilter = "company_name = '" + CompanyName.Replace("'", "''") + "' AND loc_id = '"
					+ LocationID.Replace("'", "''") + "'";
				lni.NumberOfTotalRecordsWithNum = dv.Count;
				if(lni.NumberOfTotalRecordsWithNum > 0)
				{
					lni.CompanyName = dv[0]["company_name"].ToString();
					lni.ID = Convert.ToInt64(dv[0]["id"].ToString());
					lni.LocationID = dv[0]["loc_id"].ToString();
					lni.InvoiceNumber = PONumber;
				}
				else if(lni.NumberOfTotalRecordsWithNum == 0)
				{
					// Only reached when the filtered count is 0. dv.Table is the unfiltered table,
					// so Rows[0] here ignores the filter.
					if(UserCanViewAll && ds.Tables[0].Rows.Count > 0)
					{
						// No specific records found with the company name and location ID.
						// Since this user has enough permissions that they 'should' be able to view
						// all the invoices, simply return the first one found.
						lni.NumberOfTotalRecordsWithNum = ds.Tables[0].Rows.Count;
						lni.CompanyName = dv.Table.Rows[0]["company_name"].ToString();
						lni.ID = Convert.ToInt64(dv.Table.Rows[0]["id"].ToString());
						lni.LocationID = dv.Table.Rows[0]["loc_id"].ToString();
						lni.InvoiceNumber = PONumber;
					}
				}
				dv.Dispose(); dv = null;
			}
			else
			{
				lni.CompanyName = "";
				lni.ID = 0;
				lni.LocationID = "";
				lni.InvoiceNumber = "";
			}
			#endregion

			da.Dispose(); da = null;
			ds.Dispose(); ds = null;
			return lni;
		}
		#endregion

		#region GetShippingCost
		/// <summary>
		/// Returns the shipping cost stored for one order id.
		/// </summary>
		public static double GetShippingCost(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID_PO_Overview);
			return CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "PO_Overview_GetShipping", cmd);
		}
		#endregion

		#region GetCurrencyName / GetCurrencyLCID
		/// <summary>
		/// Reads the lcid and the name stored for an order straight from the database, without
		/// loading a record.
		/// </summary>
		public static int GetCurrencyLCID(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = ID_PO_Overview;
			int ret = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "PO_Overview_GetCurrencyLCID", cmd);
			cmd.Dispose(); cmd = null;
			return ret;
		}

		public static string GetCurrencyName(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = ID_PO_Overview;
			string ret = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetCurrencyName", cmd);
			cmd.Dispose(); cmd = null;
			return ret;
		}
		#endregion

		#region GetDateOrdered
		public static string GetDateOrdered(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = ID_PO_Overview;
			string ret = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetDateOrdered", cmd);
			cmd.Dispose(); cmd = null;
			return ret;
		}
		#endregion

		#region DoesExist
		/// <summary>
		/// Any count above zero means the id exists.
		/// </summary>
		public static bool DoesPOExist(string ConnectionString, long ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID_PO_Overview);
			int i = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "PO_Overview_DoesExist", cmd);
			if(i > 0) { return true; }
			return false;
		}
		#endregion

		#region Lists
		/// <summary>
		/// Each list method picks a single-location or all-location procedure by name and hands it
		/// to GetActualList. Only the single-location variant is filtered by location and company.
		/// </summary>
		public static System.Data.DataTable List_Parts_Open(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Parts_Open_SingleLoc"; }
			else
			{ s = "PO_List_Parts_Open_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_Parts_Ordered(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Parts_Ordered_SingleLoc"; }
			else
			{ s = "PO_List_Parts_Ordered_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_Parts_All(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Parts_All_SingleLoc"; }
			else
			{ s = "PO_List_Parts_All_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_Service_Open(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Service_Open_SingleLoc"; }
			else
			{ s = "PO_List_Service_Open_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_Service_Ordered(string ConnectionString,
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Service_Ordered_SingleLoc"; }
			else
			{ s = "PO_List_Service_Ordered_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_Service_All(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_Service_All_SingleLoc"; }
			else
			{ s = "PO_List_Service_All_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_AllPOs_Open(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_All_Open_SingleLoc"; }
			else
			{ s = "PO_List_All_Open_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_AllPOs_Ordered(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_All_Ordered_SingleLoc"; }
			else
			{ s = "PO_List_All_Ordered_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

		public static System.Data.DataTable List_AllPOs_All(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "";
			if(!ShowAllLocations)
			{ s = "PO_List_All_All_SingleLoc"; }
			else
			{ s = "PO_List_All_All_AllLoc"; }
			return GetActualList(ConnectionString, LocationID, CompanyName, ShowAllLocations, s);
		}

        /// <summary>
        /// Numbers-only list for one location and company.
        /// </summary>
        public static System.Data.DataTable List_AllPOs_All_JustNumbers(string ConnectionString, string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;
            System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_ListAll_JustNumber", cmd);
            cmd.Dispose(); cmd = null;
            return dt;
        }

		/// <summary>
		/// Quick list of open orders of one kind for a location and company.
		/// </summary>
		public static System.Data.DataTable List_OpenPOs_BriefInfo(string ConnectionString,
			string LocationID, string CompanyName, bool IsServicePO)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters.Add("@is_service", SqlDbType.Bit, 1);
			cmd.Parameters["@is_service"].Value = IsServicePO;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_ListOpen_ForQuickList", cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}

		/// <summary>
		/// The vendor, part and tracking searches start with the all-location procedure. They
		/// switch to the single-location one and add the location and company parameters only when
		/// ShowAllLocations is false.
		/// </summary>
		public static System.Data.DataTable List_AllPOs_ForVendor(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations, string Vendor)
		{
			string s = "PO_List_ForVendor_AllLoc";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@vendor", Vendor);
			if(!ShowAllLocations)
			{
				cmd.Parameters.AddWithValue("@loc_id", LocationID);
				cmd.Parameters.AddWithValue("@company_name", CompanyName);
				s = "PO_List_ForVendor_SingleLoc";
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, s, cmd);
		}

		public static System.Data.DataTable List_AllPOs_ForPartNumber(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations, string PartNumber)
		{
			string s = "PO_List_ForPart_AllLoc";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@part_number", PartNumber);
			if(!ShowAllLocations)
			{
				cmd.Parameters.AddWithValue("@loc_id", LocationID);
				cmd.Parameters.AddWithValue("@company_name", CompanyName);
				s = "PO_List_ForPart_SingleLoc";
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, s, cmd);
		}

		public static System.Data.DataTable List_AllPOs_ForTrackingNumber(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations, string TrackingNumber)
		{
			string s = "PO_List_ForTracking_AllLoc";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@tracking_number", TrackingNumber);
			if(!ShowAllLocations)
			{
				cmd.Parameters.AddWithValue("@loc_id", LocationID);
				cmd.Parameters.AddWithValue("@company_name", CompanyName);
				s = "PO_List_ForTracking_SingleLoc";
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, s, cmd);
		}

		/// <summary>
		/// Same single- or all-location switch, with no search value.
		/// </summary>
		public static System.Data.DataTable List_OpenOrderedPOs_WithPartsSubTotal(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations)
		{
			string s = "PO_Overview_ListOpenOrdered_AllLoc";
			SqlCommand cmd = new SqlCommand();
			if(!ShowAllLocations)
			{
				cmd.Parameters.AddWithValue("@loc_id", LocationID);
				cmd.Parameters.AddWithValue("@company_name", CompanyName);
				s = "PO_Overview_ListOpenOrdered_SingleLoc";
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, s, cmd);
		}

		/// <summary>
		/// Ordered list for one location and company; there is no all-location variant.
		/// </summary>
		public static System.Data.DataTable List_OrderedPOs_WithPartsSubTotal(string ConnectionString, 
			string LocationID, string CompanyName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			cmd.Parameters.AddWithValue("@company_name", CompanyName);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
				"PO_Overview_ListOrdered", cmd);
		}

		/// <summary>
		/// Fills a table from the named procedure, adding the location and company parameters only
		/// for the single-location variant; the all-location procedures receive no parameters.
		/// </summary>
		private static System.Data.DataTable GetActualList(string ConnectionString, 
			string LocationID, string CompanyName, bool ShowAllLocations, string StoredProcedureName)
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			if(!ShowAllLocations)
			{
				da.SelectCommand.CommandText = StoredProcedureName;
				da.SelectCommand.Parameters.Add("@loc_id", LocationID);
				da.SelectCommand.Parameters.Add("@company_name", CompanyName);
			}
			else
			{
				da.SelectCommand.CommandText = StoredProcedureName;
			}
			da.Fill(dt);
			return dt;
		}

		public static System.Data.DataTable PO_ApprovalList(string ConnectionString, string LocationID, string CompanyName,
			string StartDate, string EndDate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@start", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@end", SqlDbType.DateTime, 8);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@company_name"].Value = CompanyName;
			// Convert the dates to the way the database would want them than the way the person entered them.
			DateTime dt;
			// DateTime.Parse uses the current culture and throws FormatException on text it cannot
			// read.
			dt = DateTime.Parse(StartDate);
			// Only the date part is sent, so an input with a time of day arrives as midnight of
			// that day.
			cmd.Parameters["@start"].Value = dt.Date;
			dt = DateTime.Parse(EndDate);
			cmd.Parameters["@end"].Value = dt.Date;
			System.Data.DataTable dtRet = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_ApprovalList", cmd);
			cmd.Dispose(); cmd = null;
			return dtRet;
		}

		#endregion

		#region GetOpenPO_ForVendor
		/// <summary>
		/// The shorter overloads fill the missing flags with false: create when missing, not a
		/// manufacturer order, no forced creation.
		/// </summary>
		public static long GetOpenPO_ForVendor(string ConnectionString, string UserName, string LocationID, 
			string CompanyName, string VendorName, bool IsServicePO, string DepartmentPrefix)
		{ return GetOpenPO_ForVendor(ConnectionString, UserName, LocationID, CompanyName, VendorName, IsServicePO, DepartmentPrefix, false); }

		public static long GetOpenPO_ForVendor(string ConnectionString, string UserName, string LocationID,
			string CompanyName, string VendorName, bool IsServicePO, string DepartmentPrefix, bool DoNotCreatePO)
		{ return GetOpenPO_ForVendor(ConnectionString, UserName, LocationID, CompanyName, VendorName, IsServicePO, DepartmentPrefix, DoNotCreatePO, false); }

		public static long GetOpenPO_ForVendor(string ConnectionString, string UserName, string LocationID,
			string CompanyName, string VendorName, bool IsServicePO, string DepartmentPrefix, bool DoNotCreatePO,
			bool Is_PartsStore_ForManufacturer)
		{ return GetOpenPO_ForVendor(ConnectionString, UserName, LocationID, CompanyName, VendorName, IsServicePO, DepartmentPrefix, DoNotCreatePO, Is_PartsStore_ForManufacturer, false); }

		/// <summary>
		/// GetOpenPO (Vendor)
		/// </summary>
		/// <param name="ConnectionString">Database connection string</param>
		/// <param name="LocationID">The PO will be searched for in this location only</param>
		/// <param name="CompanyName">The PO will be searched for with this company name</param>
		/// <param name="VendorName">The PO will be searched for using this vendor</param>
		/// <param name="IsServicePO">PO can be either Service or Parts only this time</param>
		/// <returns>The primary key value for the open PO for the vendor and company and location given</returns>
		/// <remarks>
		/// This method takes a long time. It gets the next number, creates a new PO if it is missing, 
		/// converts parts to the current currency in the event the vendor default is different that the company
		/// location default, and more. It is very expensive and should be changed over to something faster
		/// </remarks>
		public static long GetOpenPO_ForVendor(string ConnectionString, string UserName, string LocationID,
			string CompanyName, string VendorName, bool IsServicePO, string DepartmentPrefix, bool DoNotCreatePO,
			bool Is_PartsStore_ForManufacturer, bool Override_CreateNewPO)
		{
			// Looks up the open order for a vendor, location, company, kind and department prefix.
			// It creates one when none exists and DoNotCreatePO is false, or whenever
			// Override_CreateNewPO is set. Returns the found or created key, or 0 when none exists
			// and creation is off.
			long ret = 0;
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = VendorName;
			cmd.Parameters.Add("@is_service", SqlDbType.Bit, 1);
			cmd.Parameters["@is_service"].Value = IsServicePO;
			cmd.Parameters.Add("@depart_prefix", SqlDbType.VarChar, 50);
			cmd.Parameters["@depart_prefix"].Value = DepartmentPrefix;
			ret = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "PO_Overview_OpenVendor", cmd);

			// Errors from creation are rethrown as ApplicationException with the same message and
			// the original's inner exception, so the original exception object itself is not
			// attached.
			try
			{
				if((ret == 0 && !DoNotCreatePO) || Override_CreateNewPO)
				{
					PO_Overview po = new PO_Overview(ConnectionString, UserName);
					// The new order is created with UserName's permissions, so a user without
					// create rights gets sec102.
					po.AddNewPurchaseOrder(LocationID, CompanyName, VendorName, DepartmentPrefix, IsServicePO);
					if(Is_PartsStore_ForManufacturer)
					{
						// Set after creation, so the manufacturer flag costs a second save of the
						// new row.
						po.PartsStore_IsManufacturer = Is_PartsStore_ForManufacturer;
						po.SaveInfo();
					}
					ret = po.PrimaryKey;
				}
			}
			catch(Exception ex)
			{ throw new ApplicationException(ex.Message, ex.InnerException); }

			return ret;
		}
		#endregion

		#region GetPO methods
		/// <summary>
		/// Looks up the PO number, or with the next two methods the id by vendor or location plus
		/// number, through stored procedures.
		/// </summary>
		public static string GetPONumber_FromPOID(string ConnectionString, long PO_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_ID;
			string sRet = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetNum", cmd);
			cmd.Dispose(); cmd = null;
			return sRet;
		}

		public static long GetPOID_FromPONumber(string ConnectionString, string Vendor, string PONumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@po", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = Vendor;
			cmd.Parameters["@po"].Value = PONumber;
			long lRet = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "PO_Overview_GetIDFromNum", cmd);
			cmd.Dispose(); cmd = null;
			return lRet;

		}

        public static long GetPOID_FromPONumber2(string ConnectionString, string LocationID, string PONumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@po", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@po"].Value = PONumber;
            long lRet = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "PO_Overview_GetIDFromNum2", cmd);
            cmd.Dispose(); cmd = null;
            return lRet;
        }

        public static string GetPOVendor_FromPOID(string ConnectionString, long PO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@po_overview_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@po_overview_id"].Value = PO_Overview_ID;
            string sRet = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetVendor", cmd);
            cmd.Dispose(); cmd = null;
            return sRet;
        }
		#endregion

		#region ChangeDepartment
		/// <summary>
		/// Returns false when the procedure's result is 0, and true for any other result.
		/// </summary>
		public static bool ChangeDepartment(string ConnectionString, long PO_Overview_ID, string NewDepartment)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@new_depart", SqlDbType.VarChar, 50);
			cmd.Parameters["@id"].Value = PO_Overview_ID;
			cmd.Parameters["@new_depart"].Value = NewDepartment;
			int result = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "PO_Overview_ChangeDepartment", cmd);
			cmd.Dispose(); cmd = null;
			if(result == 0) { return false; }
			return true;		
		}
		#endregion

		#region ChangePONumber
		/// <summary>
		/// Returns the procedure's text result unchanged; the meaning of that text is left to the
		/// caller.
		/// </summary>
		public static string ChangePONumber(string ConnectionString, string Username, long ExistingPOID, string NewPONumber)
		{
			string s = "";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@new_po", SqlDbType.VarChar, 50);
			cmd.Parameters["@id"].Value = ExistingPOID;
			cmd.Parameters["@username"].Value = Username;
			cmd.Parameters["@new_po"].Value = NewPONumber;
			s = CalvaTia.Data.AccessSP.NonQuery_ReturnStringResult(ConnectionString, "PO_CHANGENO", cmd);
			cmd.Dispose(); cmd = null;
			return s;
		}
		#endregion

		#region GetLocationID and CompanyName
		/// <summary>
		/// Element 0 is the location and element 1 the company, taken from the first two columns;
		/// both stay empty strings when the id is not found.
		/// </summary>
		public static string[] GetLocationAndCompanyName(string ConnectionString, long PO_Overview_ID)
		{
			string[] s = new string[2];
			s[0] = "";
			s[1] = "";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_Overview_ID;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Overview_GetLocCompany", cmd);
			if(dt.Rows.Count > 0)
			{
				s[0] = dt.Rows[0][0].ToString();
				s[1] = dt.Rows[0][1].ToString();
			}
			dt.Dispose();
			dt = null;
			return s;
		}
		#endregion

        #region GetStatus

        /// <summary>
        /// Reads the stored status directly, so unsaved status changes on a loaded instance are not
        /// seen.
        /// </summary>
        public static string GetStatus(string ConnectionString, long PO_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = PO_ID;
            string str = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetStatus", cmd);
            cmd.Dispose(); cmd = null;
            return str;
        }
        #endregion

        #region Remove Integration Log
        /// <summary>
		/// Removes the logged 'Completed' integration transactions for this purchase order. Should only be called
		/// when user chooses to move a record back to 'Open' or 'Approval needed' status after it has been marked
		/// as completed.
		/// </summary>
		public void RemoveIntegrationLog()
		{
            // Requires a non-empty user name and data admin access, otherwise it throws sec104.1.
            // It deletes the Completed integration rows for this order, clears the once-completed
            // flag and saves.
            if (objSec.UserName != "")
            {
                // Need admin data access to remove
                if (!LanraRel.Config.Users.Has_DataAdminAccess(dbString, objSec.UserName))
                { throw new ApplicationException("sec104.1"); }

				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@field1", PrimaryKey.ToString());
				// The order id is sent as a parameter rather than placed in the SQL text.
				string sql = "DELETE FROM Integ_Trans WHERE type = 'po_overview' AND field2 = 'Completed' AND field1 = @field1";
				CalvaTia.Data.AccessSP.Manual_Query(dbString, sql, cmd);

				// Reverse it back to false if we can in the event the recordss are indeed brought back into available state.
				HasBeenMarkedCompleted_Once = false;
				SaveInfo();
			}
			else
			{ throw new ApplicationException("sec104.1"); }
		}
		#endregion

		#region Transfer Unreceived Items
		/// <summary>
		/// Moves items that are not yet received or processed to another order of the same kind; it
		/// returns false when the target does not qualify.
		/// </summary>
		public bool TransferUnreceivedItems(long NewPO_ID)
		{
			if(IsServicePO)
			{ return TransferServiceItems(NewPO_ID); }
			else
			{ return TransferPartItems(NewPO_ID); }
		}

		/// <summary>
		/// The target must exist and be a parts order; items are moved by stored procedure.
		/// </summary>
		private bool TransferPartItems(long NewPO_ID)
		{

            bool bRet = false;
            if (DoesPOExist(dbString, NewPO_ID) == true
				&& IsPurchaseOrder_Service(dbString, NewPO_ID) == false)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@po_overview_id", SqlDbType.BigInt, 8);
                cmd.Parameters["@po_overview_id"].Value = this.PrimaryKey;
                cmd.Parameters.Add("@new_po_overview_id", SqlDbType.BigInt, 8);
                cmd.Parameters["@new_po_overview_id"].Value = NewPO_ID;
                CalvaTia.Data.AccessSP.NonQuery(dbString, "PO_Parts_MoveUnreceivedQtys", cmd);
                bRet = true;
                cmd.Dispose(); cmd = null;
            }
			return bRet;
		}

		private bool TransferServiceItems(long NewPO_ID)
		{
            bool bRet = false;
            // Only requires the target to be a service order. IsPurchaseOrder_Service returns
            // false for a missing id, so a missing target also gives false.
            if (IsPurchaseOrder_Service(dbString, NewPO_ID) == true)
            {
                // Only service lines with is_proc = 0 move, so processed lines stay on the current
                // order.
                string sql = "UPDATE PO_Service SET fid = @fid WHERE fid = @current_fid AND is_proc = 0;";
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@current_fid", PrimaryKey);
                cmd.Parameters.Add("@fid", NewPO_ID);
                CalvaTia.Data.AccessSP.Manual_Query(dbString, sql, cmd);
                bRet = true;
            }
			return bRet;
		}
		#endregion

		#region AreThereUnprocessedItems
		/// <summary>
		/// Uses the shared static connection string, so it queries whichever database the most
		/// recently constructed record was bound to.
		/// </summary>
		public static bool AreThereUnprocessedItems(long PO_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_ID;
			int iRet = CalvaTia.Data.AccessSP.Int_SP(EBisGeneral_Record.dbString,
				"PO_NumberOfUncheckedInItems", cmd);
			cmd.Dispose(); cmd = null;
			if(iRet > 0)
			{ return true; }
			return false;
		}
		#endregion

        #region Get Department
        /// <summary>
        /// Reads the department by PO number, location and company without loading a record.
        /// </summary>
        public static string Get_Department(string ConnectionString, string PO_Number, string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@po_num", SqlDbType.VarChar, 50);
            cmd.Parameters["@po_num"].Value = PO_Number;
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;
            string sRet = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "PO_Overview_GetDepartment", cmd);
            cmd.Dispose(); cmd = null;
            return sRet;
        }
        #endregion

		#region Convert Currency
		/// <summary>
		/// Parts_ConvertCurrency
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_ID">Only the items on this PO will have their currencies updated</param>
		/// <param name="Before_Currency">The currency before attemping to change the currency to After_Currency</param>
		/// <param name="After_Currency">The currency after changing the currency from Before_Currency</param>
		/// <returns>Nothing is returned</returns>
		/// <remarks>
		/// If a currency name is passed that is invalid, the conversion rate is treated as '1'. The records are
		/// still updated with the new currency name, but the conversion rate will not be applied in this instance
		/// since it would throw an error and cause the stored procedure not to work properly.
		/// </remarks>
		public static void Parts_ConvertCurrency(string ConnectionString, long PO_ID,
			string Before_Currency, string After_Currency)
		{
			// Called by SaveInfo after a saved currency change, with the previous and the new
			// currency names.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@from_currency", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@to_currency", SqlDbType.VarChar, 50);
			cmd.Parameters["@po_id"].Value = PO_ID;
			cmd.Parameters["@from_currency"].Value = Before_Currency;
			cmd.Parameters["@to_currency"].Value = After_Currency;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_Parts_CurrencyConvertCosts", cmd);
			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Services_ConvertCurrency
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_ID">Only the items on this PO will have their currencies updated</param>
		/// <param name="Before_Currency">The currency before attemping to change the currency to After_Currency</param>
		/// <param name="After_Currency">The currency after changing the currency from Before_Currency</param>
		/// <remarks>
		/// Does the same as Parts_ConvertCurrency except for the services table.
		/// </remarks>
		public static void Service_ConvertCurrency(string ConnectionString, long PO_ID,
			string Before_Currency, string After_Currency)
		{
			// Same parameters as the parts version, but runs the service procedure.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@from_currency", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@to_currency", SqlDbType.VarChar, 50);
			cmd.Parameters["@po_id"].Value = PO_ID;
			cmd.Parameters["@from_currency"].Value = Before_Currency;
			cmd.Parameters["@to_currency"].Value = After_Currency;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_Service_CurrencyConvertCosts", cmd);
			cmd.Dispose(); cmd = null;
		}
		#endregion

		#region PartsStore Integration Methods

		#region CreatePartsStore..
		/// <summary>
		/// Creates the online parts store order as a dataset to send easily as xml over the network
		/// The dataset returned will have the root element of 'OrderInfo', with a child 'Overview',
		/// with various elements, and the second table will be 'Parts'. I merged the tables into the master
		/// to make it easier for others to follow I hope.
		/// Follows the PartsIntegration class model
		/// </summary>
		/// <returns></returns>
		public static System.Data.DataSet Create_PartsStore_Order(string ConnectionString,
			long PO_Overview_ID)
		{
			#region Declarations
			// Create the master table that has a column for each element. A record will be made from it,
			// and going forward will not be needed anymore.
			System.Data.DataTable dtOverview = new System.Data.DataTable("Overview");
			// Overview holds one row of header fields; Parts gets one row per item on the order.
			// Both are added to a DataSet named OrderInfo, which gives the XML layout described
			// above.
			dtOverview.Columns.Add("company_code", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("username", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("for_id", System.Type.GetType("System.Int64"));
			dtOverview.Columns.Add("from_computer", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("po_createby", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("po_needby", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("ship_method", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("ship_to", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("po_num", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("notes", System.Type.GetType("System.String"));
			dtOverview.Columns.Add("terms", System.Type.GetType("System.String"));

			// Create the parts table
			System.Data.DataTable dtParts = new System.Data.DataTable("Parts");
			dtParts.Columns.Add("part_number", System.Type.GetType("System.String"));
			dtParts.Columns.Add("descrip", System.Type.GetType("System.String"));
			dtParts.Columns.Add("qty", System.Type.GetType("System.Double"));
			dtParts.Columns.Add("price_ea", System.Type.GetType("System.Double"));
			#endregion

			// Loaded with an empty user name and only read through getters, so no setter
			// permission checks apply. When no record is found, both tables are returned empty.
			PO_Overview po = new PO_Overview(ConnectionString, "");
			po.LoadFromID(PO_Overview_ID);

			#region Get data and append to table
			if(po.DidFindRecord)
			{
				// --------------------------------------------- Overview Tables
				DataRow dr = dtOverview.NewRow();
				string[] s = new string[2];
				// Manufacturer orders use a separate credential lookup only for vendors whose name
				// contains a fixed lowercase substring; other manufacturer vendors get empty
				// credentials. Non-manufacturer orders use the location's online code.
				if(po.PartsStore_IsManufacturer)
				{
					if(po.Vendor.ToLower().IndexOf("mooney") != -1)
					{ s = LanraRel.Config.Options.Get_Mooney_UserPass(ConnectionString, po.LocationID); }
					else
					{
						s[0] = "";
						s[1] = "";
					}
				}
				else
				{ s = LanraRel.Config.Options.GetOnlineCode(ConnectionString, po.LocationID); }

				// The lookups put the user name in element 0 and the code in element 1.
				dr["company_code"] = s[1];
				dr["username"] = s[0];
				s = null;
				dr["for_id"] = po.PartsStore_Order_For_ID;
				dr["from_computer"] = System.Net.Dns.GetHostName();
				dr["po_createby"] = po.CreatedBy;
				dr["po_needby"] = po.Date_ArrivalEstimate;
				dr["ship_method"] = po.Ship_Method;
				dr["ship_to"] = po.FullShipToAddress;
				dr["po_num"] = po.PurchaseOrderNumber;
				dr["terms"] = po.Terms;
				dtOverview.Rows.Add(dr);

				// ---------------------------------------------- Parts Tables
				System.Data.DataTable dt = LanraRel.Records.PO.Parts.Parts.List_AllPartsForScreen(ConnectionString, PO_Overview_ID);
				// Columns are read by position from the parts list: 2 is the part number, 3 the
				// description, 1 the quantity and 4 the unit price. A quantity or price that
				// cannot be converted becomes 0, and descriptions are cut to 99 characters.
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					DataRow dr2 = dtParts.NewRow();
					dr2["part_number"] = dt.Rows[i][2].ToString();
					dr2["descrip"] = CalvaTia.Text.TextFuncs.Left(dt.Rows[i][3].ToString(), 99);
					try { dr2["qty"] = Convert.ToDouble(dt.Rows[i][1]); }
					catch(Exception) { dr2["qty"] = 0; }
					try { dr2["price_ea"] = Convert.ToDouble(dt.Rows[i][4]); }
					catch(Exception) { dr2["price_ea"] = 0; }
					dtParts.Rows.Add(dr2);
				}
				dt.Dispose(); dt = null;
			}

			po.DisposeEverything(); po = null;
			#endregion

			System.Data.DataSet ds = new DataSet("OrderInfo");
			ds.Tables.Add(dtOverview);
			ds.Tables.Add(dtParts);
			return ds;
		}
		#endregion

		#region Obbero integration
		public static Records.MasterParts.Obbero.Obbero_PartInfo
			Obbero_GetPartsOnPO(string ConnectionString, long PO_Overview_ID)
		{
			// Builds parallel arrays, one slot per part row. This method reads positions 3, 5, 2
			// and 0 for part number, description, quantity and part id, which differs from the
			// layout used by Create_PartsStore_Order.
			Records.MasterParts.Obbero.Obbero_PartInfo ret = new Records.MasterParts.Obbero.Obbero_PartInfo();
			System.Data.DataTable dt = Parts.Parts.List_AllPartsForScreen(ConnectionString, PO_Overview_ID);
			ret.PartNumbers = new string[dt.Rows.Count];
			ret.Descriptions = new string[dt.Rows.Count];
			ret.Qtys = new double[dt.Rows.Count];
			ret.PartNotes = new string[dt.Rows.Count];
			ret.UnitOfMeasure = new string[dt.Rows.Count];
			ret.LocationCodes = new string[dt.Rows.Count];
			ret.LineCodes = new string[dt.Rows.Count];
			ret.PO_Part_IDs = new long[dt.Rows.Count];
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				ret.PartNumbers[i] = dt.Rows[i][3].ToString();
				ret.Descriptions[i] = CalvaTia.Text.TextFuncs.Left(dt.Rows[i][5].ToString(), 99);
				// A blank description and every part note get a fixed placeholder text instead of
				// an empty string.
				if(ret.Descriptions[i] == "")
				{ ret.Descriptions[i] = "(blank in GarnoDor)"; }
				try
				{ ret.Qtys[i] = Convert.ToDouble(dt.Rows[i][2]); }
				catch(Exception)
				{ ret.Qtys[i] = 0; }
				ret.PartNotes[i] = "(blank in GarnoDor)";
				try
				{ ret.PO_Part_IDs[i] = Convert.ToInt64(dt.Rows[i][0]); }
				catch(Exception)
				{ ret.PO_Part_IDs[i] = 0; }
				// Columns read by name may be absent, so each is wrapped in its own try and
				// defaults to an empty string.
				try
				{ ret.UnitOfMeasure[i] = dt.Rows[i]["unit_measure"].ToString(); }
				catch(Exception)
				{ ret.UnitOfMeasure[i] = ""; }
				try
				{ ret.LocationCodes[i] = dt.Rows[i]["location_code"].ToString(); }
				catch(Exception)
				{ ret.LocationCodes[i] = ""; }
				try
				{ ret.LineCodes[i] = dt.Rows[i]["line_code"].ToString(); }
				catch(Exception)
				{ ret.LineCodes[i] = ""; }
			}
			dt.Dispose(); dt = null;
			return ret;
		}

		public static Records.MasterParts.Obbero.Obbero_Order Obbero_Create_Order(string ConnectionString,
			long PO_Overview_ID)
		{
			// Fills location, number, notes and part info only when the order is found; otherwise
			// the returned order keeps its constructed defaults.
			Records.MasterParts.Obbero.Obbero_Order ret = new Records.MasterParts.Obbero.Obbero_Order();
			PO_Overview po = new PO_Overview(ConnectionString, "");
			po.LoadFromID(PO_Overview_ID);

			#region GetData
			if(po.DidFindRecord)
			{
				ret.LocationID = po.LocationID;
				ret.PO_Number = po.PurchaseOrderNumber;
				ret.Notes = po.Notes;
				ret.PartInfo = Obbero_GetPartsOnPO(ConnectionString, PO_Overview_ID);
			}
			#endregion

			po.Dispose_Everything(); po = null;
			return ret;
		}

		/// <summary>
		/// Compares each incoming line in dt with the order's parts and rewrites the price and
		/// quantity that differ. It returns a table of the changes with old and new cost and
		/// quantity. Prices are rounded to 2 decimals, or 4 when Use4Decimals is set, before
		/// comparing.
		/// </summary>
		public static System.Data.DataTable Obbero_UpdatePartPrices(string ConnectionString,
			string UserName, long PO_Overview_ID,
			System.Data.DataTable dt, bool Use4Decimals)
		{
			string sPartNum = "";
			string sLineCode = "";
			int iDecimals = 2;
			if(Use4Decimals) { iDecimals = 4; }
			double dPriceActualEA = 0;
			double dPriceActualQty = 0;
			double dAdjustQty = 0;
			double dPriceSystemEA = 0;
			double dPriceSystemQty = 0;


			#region For Price Mismatch Report
			System.Data.DataTable dtRet = new System.Data.DataTable();
			dtRet.Columns.Add("part_number", Type.GetType("System.String"));
			dtRet.Columns.Add("old_cost", Type.GetType("System.Double"));
			dtRet.Columns.Add("new_cost", Type.GetType("System.Double"));
			dtRet.Columns.Add("old_qty", Type.GetType("System.Double"));
			dtRet.Columns.Add("new_qty", Type.GetType("System.Double"));
			#endregion

			System.Data.DataTable dtParts = Records.PO.Parts.Parts.List_AllPartsForScreen(ConnectionString, PO_Overview_ID);
			System.Data.DataView dv = new DataView(dtParts);
			Records.PO.Parts.Parts p = new Records.PO.Parts.Parts(ConnectionString, UserName);
			
            for (int i = 0; i < dt.Rows.Count; i++)
			{
                sPartNum = dt.Rows[i]["part_number_seller"].ToString();
                sLineCode = dt.Rows[i]["line_code"].ToString();
				dPriceActualEA = Math.Round(Convert.ToDouble(dt.Rows[i]["price_ea"]), iDecimals);
				dPriceActualQty = Convert.ToDouble(dt.Rows[i]["qty"]);
				// Example: seller part ABC with line code X first looks for the part number ABC=X
				// with line code X. A part that already contains = is matched as is with its line
				// code, and a blank line code matches on the part number alone.
				if (sLineCode != "" && sPartNum.IndexOf("=") == -1)
				{ dv.RowFilter = "[Part Number] = '" + sPartNum.Replace("'", "''") + "=" + sLineCode + "' AND line_code = '" + sLineCode.Replace("'", "''") + "'"; }
				else if (sLineCode != "")
				{ dv.RowFilter = "[Part Number] = '" + sPartNum.Replace("'", "''") + "' AND line_code = '" + sLineCode.Replace("'", "''") + "'"; }
				else
				{ dv.RowFilter = "[Part Number] = '" + sPartNum.Replace("'", "''") + "'"; }
                // If the stricter filter finds nothing, it falls back to the part number alone and
                // takes the first match.
                if (dv.Count == 0)
                { dv.RowFilter = "[Part Number] = '" + sPartNum.Replace("'", "''") + "'"; }
				if(dv.Count > 0)
				{
					dPriceSystemEA = Math.Round((Convert.ToDouble(dv[0]["price"])), iDecimals); 
					dPriceSystemQty = Convert.ToDouble(dv[0]["qty"]);
					// Any difference in rounded price or quantity triggers a reload of that part
					// to compare against its current stored values.
					if(dPriceActualEA != dPriceSystemEA || dPriceActualQty != dPriceSystemQty)
					{
						p.Load(Convert.ToInt64(dv[0]["id"]));
						if(p.DidFindRecord)
						{
							// Rechecks against the freshly loaded part so that a line already
							// updated is not changed or reported twice.
							if(p.Price != dPriceActualEA || p.Qty != dPriceActualQty)
							{
								dtRet.Rows.Add(sPartNum, p.Price, dPriceActualEA, p.Qty, dPriceActualQty);
								p.Price = Math.Round(dPriceActualEA, iDecimals);
								// Example: stored quantity 3 and incoming quantity 5 give an
								// adjustment of 2, which is passed to the destination procedure
								// after the part is saved.
								dAdjustQty = dPriceActualQty - p.Qty;
								p.Qty = dPriceActualQty;
								p.SaveInfo();

								#region Update Availability Table in 'Fly-By'
								SqlCommand cmd = new SqlCommand();
								cmd.Parameters.Add("@part_id", SqlDbType.BigInt, 8);
								cmd.Parameters.Add("@adjust_qty", SqlDbType.Float, 8);
								cmd.Parameters["@part_id"].Value = p.PrimaryKey;
								cmd.Parameters["@adjust_qty"].Value = dAdjustQty;
								CalvaTia.Data.AccessSP.NonQuery(ConnectionString,
									"PO_Parts_Dest_UpdateDestFromAvOrder", cmd);
								cmd.Dispose(); cmd = null;
								#endregion
							}
						}
					}
				}
			}
			dv.Dispose(); dv = null;
			dtParts.Dispose(); dtParts = null;
			return dtRet;
		}
		#endregion
		#endregion

		#region BackOrder
		/// <summary>
		/// Counts the number of PARTS on units on this PO that can still be ordered. That is,
		/// their qty has not totally been received.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_ID"></param>
		/// <returns></returns>
		public static int BackOrder_NumOutstandingItems(string ConnectionString, long PO_ID)
		{
			// Runs the backorder procedures: count outstanding items, count later open orders for
			// the vendor, and create the backorder, whose new PO number comes back as text.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_ID;
			int i = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "PO_BACKORDER001", cmd);
			cmd.Dispose(); cmd = null;
			return i;
		}

		/// <summary>
		/// Returns the number of outstanding PO's that are after this one, 
		/// where this PO belongs to the vendor and has not be marked as completed yet.
		/// Used to give a warning if they select to create a backorder when other POs are already not yet complete
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_ID"></param>
		/// <returns></returns>
		public static int BackOrder_NumOutstandingPOsAfterThisOne(string ConnectionString, long PO_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_ID;
			int i = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "PO_BACKORDER002", cmd);
			cmd.Dispose(); cmd = null;
			return i;
		}

		/// <summary>
		/// Creates the backorder and returns the PO number for the new backordered record
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_ID"></param>
		/// <param name="Username"></param>
		/// <returns>The PO number for the new PO record that got created as a result of the statement</returns>
		public static string BackOrder_Create(string ConnectionString, long PO_ID, string Username)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters["@id"].Value = PO_ID;
			cmd.Parameters["@username"].Value = Username;
			string sVal = CalvaTia.Data.AccessSP.NonQuery_ReturnStringResult(ConnectionString, "PO_BACKORDER003", cmd);
			cmd.Dispose(); cmd = null;
			return sVal;
		}
		#endregion

		#region Reminders
		/// <summary>
		/// Returns the procedure's DataSet for one order and user as is.
		/// </summary>
		public static System.Data.DataSet Reminders_Load(string ConnectionString, long PO_ID, int UserID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@user_id", SqlDbType.Int, 4);
			cmd.Parameters["@po_id"].Value = PO_ID;
			cmd.Parameters["@user_id"].Value = UserID;
			System.Data.DataSet dsRet = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "PO_REMINDERS002", cmd);
			cmd.Dispose(); cmd = null;
			return dsRet;
		}

		public static void Reminders_Save(string ConnectionString, long Po_id, int UserID, string Remind1,
			string Remind1_at, string Remind2, string Remind2_at, string Remind3, string Remind3_at,
			string Remind4, string Remind4_at, string Remind5, string Remind5_at, string Remind1_To,
			string Remind2_To, string Remind3_To, string Remind4_To, string Remind5_To)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@user_id", SqlDbType.Int, 4);
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@remind1", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind1_at", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@remind2", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind2_at", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@remind3", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind3_at", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@remind4", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind4_at", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@remind5", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind5_at", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@remind1_to", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind2_to", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind3_to", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind4_to", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@remind5_to", SqlDbType.VarChar, 50);
			cmd.Parameters["@user_id"].Value = UserID;
			cmd.Parameters["@po_id"].Value = Po_id;
			cmd.Parameters["@remind1"].Value = Remind1;
			// Each reminder time is sent as NULL when it is empty or not a valid date, otherwise
			// as the original text for the database to convert; the reminder text and recipients
			// are sent unchanged.
			if(Remind1_at == "" || !CalvaTia.Text.TextFuncs.IsDate(Remind1_at))
			{ cmd.Parameters["@remind1_at"].Value = DBNull.Value; }
			else
			{ cmd.Parameters["@remind1_at"].Value = Remind1_at; }
			cmd.Parameters["@remind2"].Value = Remind2;
			if(Remind2_at == "" || !CalvaTia.Text.TextFuncs.IsDate(Remind2_at))
			{ cmd.Parameters["@remind2_at"].Value = DBNull.Value; }
			else
			{ cmd.Parameters["@remind2_at"].Value = Remind2_at; }
			cmd.Parameters["@remind3"].Value = Remind3;
			if(Remind3_at == "" || !CalvaTia.Text.TextFuncs.IsDate(Remind3_at))
			{ cmd.Parameters["@remind3_at"].Value = DBNull.Value; }
			else
			{ cmd.Parameters["@remind3_at"].Value = Remind3_at; }
			cmd.Parameters["@remind4"].Value = Remind4;
			if(Remind4_at == "" || !CalvaTia.Text.TextFuncs.IsDate(Remind4_at))
			{ cmd.Parameters["@remind4_at"].Value = DBNull.Value; }
			else
			{ cmd.Parameters["@remind4_at"].Value = Remind4_at; }
			cmd.Parameters["@remind5"].Value = Remind5;
			if(Remind5_at == "" || !CalvaTia.Text.TextFuncs.IsDate(Remind5_at))
			{ cmd.Parameters["@remind5_at"].Value = DBNull.Value; }
			else
			{ cmd.Parameters["@remind5_at"].Value = Remind5_at; }

			cmd.Parameters["@remind1_to"].Value = Remind1_To;
			cmd.Parameters["@remind2_to"].Value = Remind2_To;
			cmd.Parameters["@remind3_to"].Value = Remind3_To;
			cmd.Parameters["@remind4_to"].Value = Remind4_To;
			cmd.Parameters["@remind5_to"].Value = Remind5_To;

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_REMINDERS001", cmd);
			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Runs the notification procedure with no parameters.
		/// </summary>
		public static void Notifications_Run(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "RUN_NOTIFICATIONS", cmd);
			cmd.Dispose(); cmd = null;
		}
		#endregion

		#region Status History log methods
		/// <summary>
		/// Writes one before-and-after status entry for the current user and key. Errors are
		/// swallowed so a logging failure never fails the save that called it.
		/// </summary>
		private void LogStatusChange(string OldStatus, string NewStatus)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@status_before", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@status_after", SqlDbType.VarChar, 50);
			cmd.Parameters["@user_id"].Value = lngUserID;
			cmd.Parameters["@po_id"].Value = PrimaryKey;
			cmd.Parameters["@status_before"].Value = OldStatus;
			cmd.Parameters["@status_after"].Value = NewStatus;
			try
			{
				CalvaTia.Data.AccessSP.NonQuery(dbString, "PO_Overview_StatusHist_AddLog", cmd);
			}
			catch(Exception) { }
			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Gets the logged history of status changes for this puchase order.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_Overview_ID"></param>
		/// <returns>A datatable with the following columns: "Username", "Time Stamp", "Before", and "After"</returns>
		public static System.Data.DataTable StatusHistory(string ConnectionString, long PO_Overview_ID)
		{
			// Reads the status change log for one order through a stored procedure.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			cmd.Parameters["@po_id"].Value = PO_Overview_ID;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
				"PO_Overview_StatusHist_ViewLog", cmd);
			cmd.Dispose(); cmd = null;
			return dt;
		}
        #endregion

        #region Status Notes History methods
        /// <summary>
        /// The user id is narrowed with Convert.ToInt32, which throws OverflowException for ids
        /// beyond the Int32 range.
        /// </summary>
        public static void AddHistory_StatusNotes(string ConnectionString, long PO_Overview_ID, long UserID, string Notes)
        {
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@user_id", SqlDbType.Int, 4);
			cmd.Parameters.Add("@field1", SqlDbType.VarChar, 255);
			cmd.Parameters["@id"].Value = PO_Overview_ID;
			cmd.Parameters["@user_id"].Value = Convert.ToInt32(UserID);
			cmd.Parameters["@field1"].Value = Notes;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_Log_StatusNotes_Add", cmd);
			cmd.Dispose(); cmd = null;
        }

		/// <summary>
		/// Lists the status notes history entries for one order.
		/// </summary>
		public static DataTable History_StatusNotes_List(string ConnectionString, long PO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = PO_Overview_ID;

			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
				"PO_Log_StatusNotes_List", cmd);
			cmd.Dispose(); cmd = null;
			return dt;
		}

		public static LanraRel.Records.WO.History_DiscrepAction_Item History_StatusNotes_Item(string ConnectionString, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			// The id is narrowed to Int32 although the parameter is declared BigInt, so an id
			// beyond the Int32 range throws OverflowException.
			cmd.Parameters["@id"].Value = Convert.ToInt32(ID);

			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
				"PO_Log_StatusNotes_Select", cmd);
			cmd.Dispose(); cmd = null;
			LanraRel.Records.WO.History_DiscrepAction_Item objRet = new LanraRel.Records.WO.History_DiscrepAction_Item();
			objRet.DateLogged = "";
			objRet.FieldValue = "";
			objRet.Username = "";
			// With no matching row, the returned item keeps the empty strings set above.
			if(dt.Rows.Count > 0)
			{
				objRet.DateLogged = dt.Rows[0]["date_log"].ToString();
				objRet.FieldValue = dt.Rows[0]["field1"].ToString();
				objRet.Username = dt.Rows[0]["username"].ToString();
			}
			dt.Dispose();
			dt = null;
			return objRet;
		}
        #endregion

		#endregion
	}
}
