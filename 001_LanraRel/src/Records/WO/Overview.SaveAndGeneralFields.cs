namespace LanraRel.Records.WO {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Windows.Forms;

	using CalvaTia;
	using LanraRel;
	using LanraRel.Security;

	/// <summary>
	/// Summary description for WO_Overview.
	/// </summary>
	public partial class Overview : EBisGeneral_Record {

		/// <summary>
		/// Saves the information to the database.
		/// </summary>
		public void SaveInfo ()
		{
			// The whole save is skipped unless something marked the record dirty. Callers such as
			// Delete and CreateNewSubRepairOrder set IsDirty themselves before calling.
			if (IsDirty) {
				if (!WillDelete) {
					if (ds.Tables[0].Rows.Count != 0) {
						// update modified info
						Last_Modified = System.DateTime.Now;
						Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis; // always 1 for the EBis programs
						Last_Modified_User = lngUserID;
					}
				}

				// status counter
				bool bStatusChanged = false;

				// save the information using DataAdapter
				// first create the commands
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				// With OverwriteChanges the generated commands match rows on the key alone, so a
				// save can write over changes another user made after this record was loaded.
				cb.ConflictOption =  ConflictOption.OverwriteChanges;

				// Inserts need the row-updated hook to capture the new key, and the connection is
				// kept so it can be closed once the insert has been handled.
				if (WillInsert) {
					TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}

				// Completion bookkeeping runs only on a real change into a completed status, and
				// is skipped for quotes and for records flagged not to be processed in accounting.
				// Saving the same completed status again logs nothing.
				if (!WillDelete && IsStatusCompleted() && strOldStatus != this.Status && !Is_Quote && !DoNotProcess_GreatPlains) {
					// user is completing the WO/RO
					if (!HasBeenMarkedCompleted_Once) {
						HasBeenMarkedCompleted_Once = true;
					}
					// log transaction action - 3 = Work Order Status Complete
					objSec.LogDatabaseTransaction("wo_overview", ds.Tables[0].Rows[0]["id"].ToString(), "Completed", "", "", "", "", 3, this.LocationID, this.CompanyName);
				} else if (!WillDelete && strOldStatus != this.Status && !Is_Quote && LanraRel.Records.WO.Status.GetStatusType(dbString, strOldStatus) == "Completed" && LanraRel.Records.WO.Status.GetStatusType(dbString, this.Status) == "Open") {
					// REMOVE any existing unprocessed transactions (since user is reopening the WO/RO), and the costing stuff will have to get recreated
					objSec.RemoveUnprocessedLogs("wo_overview", ds.Tables[0].Rows[0]["id"].ToString());
				}

				// update the number stuffs if they are empty
				if (!WillDelete && this.WorkOrderNumber == "" && strPrevWorkOrderNum != "") { this.WorkOrderNumber = strPrevWorkOrderNum; }
				if (!WillDelete && !this.Is_RepairOrder && this.RegNumber == "" && strPrevRegNumber != "") { this.RegNumber = strPrevRegNumber; }

				// now try and save
				// first make sure there are changes
				DataSet dsChanges = ds.GetChanges();
				// GetChanges returns null when nothing differs, and then no database call and no
				// events happen, although IsDirty is still cleared at the end.
				if (dsChanges != null) {
					// there were changes
					bStatusChanged = true;

					try {
						da.Update(dsChanges);
						this.DidSave = true;

						// The adapter assigns no key to an inserted row, so the key captured by
						// OnRowUpdated is copied back before AcceptChanges. Without it, later
						// reads of "id" on the new record would give the placeholder value.
						if (WillInsert)	ds.Tables[0].Rows[0]["id"] = NewPKeyVal;

						// accept the changes
						ds.AcceptChanges();

						if (!WillDelete) {
							// update tech logs - work order number and any other big items stored there
							if (strPrevWorkOrderNum != this.WorkOrderNumber && this.WorkOrderNumber.Trim() != "") {
								// The new number is pushed to the tech logs only after the row has
								// been written, and only when it is non-blank. The remembered
								// value is then updated so the same change is not sent again.
								UpdateTechLogs_ChangedWorkOrderNumber(dbString, this.PrimaryKey, this.WorkOrderNumber);
								strPrevWorkOrderNum = this.WorkOrderNumber;
							}
							// Status note history is written only when logging of large text
							// changes is turned on, and only when the text differs from what was
							// last saved.
							if (_loadedStatusNotes != StatusNotes && bLogBigTextChanges) {
								AddHistory_StatusNotes(dbString, this.PrimaryKey, this.lngUserID, this.StatusNotes);
								_loadedStatusNotes = StatusNotes;
							}

							// update saved special rate info
							dLoadedSpecialRate = SpecialRate;
							bLoadedSpecialRateUse = SpecialRate_Use;
							// The currency callback fires only when the override has actually
							// changed and someone is subscribed.
							if (this.Currency_Override != _loadedCurrencyOverride && Currency_Changed != null) {
								Currency_Changed.Invoke();
								_loadedCurrencyOverride = this.Currency_Override;
							}
						}
						else {
							// deleted record
							dLoadedSpecialRate = 0.0;
							bLoadedSpecialRateUse = false;
						}
					}
					catch(System.Data.DBConcurrencyException dbcEx) {
						// need to have IsDirty = false for this to work, the UpdateCommand keeps setting it to true
						this.IsDirty = false;

						// The check matches the text of the ADO.NET exception message. Only an
						// update that touched no rows is retried through ForceSave; every other
						// concurrency failure is rethrown.
						if (dbcEx.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0) {
							// the UpdateCommand affected no records so we lost concurrency (meaning, the information being saved was being saved over)
							
							// need to force save
							this.ForceSave();
						}
						else {
							// check to see if it is because of the delete SQL command
							if (dbcEx.Message.IndexOf("DeleteCommand") >= 0) {
								throw new System.ApplicationException("db669");
							}
							else {
								// something bad happened
								throw new System.ApplicationException("Error Saving Record\r\n" + dbcEx.Message + "\r\n" + dbcEx.StackTrace);
							}
						}
					}
				}

				// fire events
				if (bStatusChanged) {
					// Only one of the insert, delete and update branches runs per save. The insert
					// branch unhooks the handler and clears WillInsert, so a second save of the
					// same object updates the row instead of inserting it again.
					if (WillInsert) {
						// inserted new
						// stop logging the row updated event
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						// close connection
						cn.Close();

						// change flags
						WillInsert = false;
						DidInsert = true;

						// call the Object Inserted event
						try {
							// The insert, delete and update events are invoked without a null
							// check. A NullReferenceException therefore means nobody is subscribed
							// and is ignored on purpose.
							Inserted_Record.Invoke(NewPKeyVal);
						} catch (System.NullReferenceException) {
						}
					}
					else if (WillDelete) {
						WillDelete = false;

						// call the Object Deleted event
						try {
							Deleted_Record.Invoke(NewPKeyVal);
						} catch (System.NullReferenceException) {
						}
					}
					else {
						// check for status change
						if (strOldStatus != this.Status) {
							// log the transaction
							LogStatusChange(strOldStatus, this.Status);
						}
						// This is refreshed after every update, status change or not, so the next
						// save compares against the status that was just stored.
						strOldStatus = this.Status; // for future updates, update this prop

						// call the Object Updated event
						try {
							Updated_Record.Invoke(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						} catch (System.NullReferenceException) {
						}
					}
				}

				// cleanup
				// command builder
				cb.Dispose();
				cb = null;
				// dataset changes
				if (dsChanges != null) { dsChanges.Dispose(); dsChanges = null; }

				// indicate that the record is not dirty
				this.IsDirty = false;
			}
		}

		/// <summary>
		/// Writes one status history row through a stored procedure. Any failure here is swallowed,
		/// so a status change still counts as saved even if its history entry is lost.
		/// </summary>
		private void LogStatusChange (string OldStatus, string NewStatus)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@user_id",		SqlDbType.BigInt,	8);
			cmd.Parameters.Add("@wo_id",		SqlDbType.BigInt,	8);
			cmd.Parameters.Add("@status_before",SqlDbType.VarChar,	50);
			cmd.Parameters.Add("@status_after",	SqlDbType.VarChar,	50);

			cmd.Parameters["@user_id"].Value	= lngUserID;
			cmd.Parameters["@wo_id"].Value		= PrimaryKey;
			cmd.Parameters["@status_before"].Value = OldStatus;
			cmd.Parameters["@status_after"].Value = NewStatus;

			try {
				CalvaTia.Data.AccessSP.NonQuery(dbString, "WO_Overview_StatusHist_AddLog", cmd);
			} catch (System.Exception) {
			}

			// cleanup
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Performs a database insert of a work order or repair order.
		/// </summary>
		/// <param name="regnumber">N-Number or Reg-Number</param>
		/// <param name="primarycustomer">Primary customer name (used for the ID lookup on a new record). You can specify a blank string and then set the PrimaryCustomer_ID property afterwards. Required if creating a repair order.</param>
		/// <param name="billing_rate">Billing rate name of which to apply to record on time/$ entry.</param>
		/// <param name="locationid">Shop/Location in which the record 'belongs' to. Based on this, a new WO number will be generated.</param>
		/// <param name="companyname">Company in which the record 'belongs' to.</param>
		/// <param name="isquote">Is record a quote? If so, no WO or RO number is generated.</param>
		/// <param name="isro">Is the record a Repair Order? If so, No WO number is generated, but an RO number instead.</param>
		private void AddNew (string regnumber, string primarycustomer, string billing_rate, string locationid, string companyname, bool isquote, bool isro, string customNumber)
		{
			// load security
			LoadSecurityObject (isro);
			// now check if adding any records is possible
			if (!objSec.CanCreate) {
				// security issue
				throw new System.ApplicationException("sec102");
			}

			// check for a location and company
			if (companyname == "" || (!isro && regnumber == "") || (isro && primarycustomer == "")) {
				throw new System.ApplicationException("db670");
			}

			// now load the blank information
			LoadInfo(0, "", regnumber, primarycustomer, billing_rate, locationid, companyname, isquote, isro, false, customNumber, true, false);
		} // AddNew

		/// <summary>
		/// Performs a database insert of a work order.
		/// </summary>
		/// <param name="primarycustomer">Primary customer name (used for the ID lookup on a new record). You can specify a blank string and then set the PrimaryCustomer_ID property afterwards.</param>
		/// <param name="billing_rate">Billing rate name of which to apply to record on time/$ entry.</param>
		/// <param name="locationid">Shop/Location in which the record 'belongs' to. Based on this, a new WO number will be generated.</param>
		/// <param name="companyname">Company in which the record 'belongs' to.</param>
		/// <param name="isquote">Is record a quote? If so, no WO or RO number is generated.</param>
		public void AddNew_WorkOrder (string nnumber, string primarycustomer, string billing_rate, string locationid, string companyname, bool isquote, string customNumber)
		{
			try {
				this.AddNew(nnumber, primarycustomer, billing_rate, locationid, companyname, isquote, false, customNumber);
			} catch (System.Exception ex) {
				// transfer the error
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		} // AddNew_WorkOrder

		/// <summary>
		/// Performs a database insert of a repair order.
		/// </summary>
		/// <param name="primarycustomer">Primary customer name (used for the ID lookup on a new record). You can specify a blank string and then set the PrimaryCustomer_ID property afterwards.</param>
		/// <param name="billing_rate">Billing rate name of which to apply to record on time/$ entry.</param>
		/// <param name="locationid">Shop/Location in which the record 'belongs' to. Based on this, a new WO number will be generated.</param>
		/// <param name="companyname">Company in which the record 'belongs' to.</param>
		/// <param name="isquote">Is record a quote? If so, no WO or RO number is generated.</param>
		public void AddNew_RepairOrder (string primarycustomer, string billing_rate, string locationid, string companyname, bool isquote, string customNumber)
		{
			try {
				this.AddNew("", primarycustomer, billing_rate, locationid, companyname, isquote, true, customNumber);
			} catch (System.Exception ex) {
				// transfer the error
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		} // AddNew_RepairOrder

			// Delete record
		/// <summary>
		/// Deletes the record. This must be done by the "admin" user.
		/// </summary>
		public void Delete ()
		{
			// load security
			this.LoadSecurityObject(false);
			// now check if deleting any records is possible
			if (!this.objSec.CanDelete) {
				// security issue
				throw new System.ApplicationException("sec101");
			}

			// get the current record id number
			NewPKeyVal = System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			// The key is captured before the row is deleted, because a deleted DataRow can no
			// longer be read normally.
			long lngDeletedID = NewPKeyVal;

			// mark record for delete
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;

			// Delete only marks the row. The actual DELETE runs inside SaveInfo through the
			// adapter, which is why WillDelete must be set first.
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;

			// save and update info
			SaveInfo();
			// SaveInfo already clears IsDirty on success. Setting it again here keeps the flag
			// false on paths where the save did nothing.
			IsDirty = false;

			// fire delete event
			DidDeleteRecord(lngDeletedID);
		} // Delete

		/// <summary>
		/// Creates the next numbered sub repair order under the top-level parent. For example, a
		/// parent "R100" whose next sub number is 3 produces "R100-03", and its counter becomes 4.
		/// The parent is saved before the child is created, so the number is taken even if the
		/// child insert later fails.
		/// </summary>
		public void CreateNewSubRepairOrder ()
		{
			long lngRecordID = this.PrimaryKey;
			int intSubNumber = 0;
			long lngParentMasterID = this.PrimaryKey;
			string strSubNumber = "";

			// check if is RO
			if (!Is_RepairOrder) {
				throw new System.ApplicationException("This can only be done on Repair Orders");
			}

			// now check if adding any records is possible
			if (!this.objSec.CanCreate) {
				// security issue
				throw new System.ApplicationException("sec102");
			}

			// first load the main parent record
			if (RepairOrder_MainOverviewID != 0) {
				// load parent
				this.Load(RepairOrder_MainOverviewID);
				// A sub order can itself be loaded here, so the object is moved to its main
				// parent. Numbers always come from the top record and never from a sub order.
				lngParentMasterID = this.PrimaryKey;
			} else {
				// no parent
				lngParentMasterID = this.PrimaryKey;
			}
			// make sure the record is existant
			if (!this.DidFindRecord) {
				// The original record is reloaded before throwing, so the object is not left
				// pointing at a parent that could not be found.
				this.Load(lngRecordID);
				throw new System.ApplicationException("db708");
			}

			// copy the first data row
			DataRow drMainRow = GetActualDataTable().Copy().Rows[0];

			// get the sub number
			if (RepairOrder_NextSubNumber == 0) RepairOrder_NextSubNumber = 1;
			// Zero is treated as "never issued", so the first sub order is numbered 01.
			intSubNumber = RepairOrder_NextSubNumber;
			// increment number
			RepairOrder_NextSubNumber++;

			// save the main record to increment the number
			this.SaveInfo();

			// format the number
			if (intSubNumber < 10) {
				// Numbers are padded to two digits, so 7 becomes "07". From 100 onward they simply
				// grow to three digits, for example "100".
				strSubNumber = "0" + intSubNumber.ToString();
			} else {
				strSubNumber = intSubNumber.ToString();
			}

			// load a new record
			this.LoadInfo(0, "", "", "", "", "", "", false, false, false, "", true, true);

			// copy appropriate information from the original record
			DataRow drNewRow = GetActualDataTable().Rows[0];
			// Every column except "id" is copied, so the child inherits the parent's data, and the
			// fields below then override whatever must not be inherited.
			CalvaTia.Data.CopyDataTable_Row.CopyData(drMainRow, drNewRow, "id", "", "");

			// update new parts
			drNewRow["work_order"] = drNewRow["work_order"].ToString() + "-" + strSubNumber;
			drNewRow["ro_main_id"] = lngParentMasterID;
			// The child starts with its own counter at 0 and has no completion dates, so it begins
			// as a fresh open order.
			drNewRow["ro_next_sub_number"] = 0;
			drNewRow["date_complete"] = System.DBNull.Value;
			drNewRow["date_complete_first"] = System.DBNull.Value;
			// The creation time is taken for the location of the record the user started from,
			// which may be a sub order rather than the parent.
			drNewRow["date_created"] = Service.GetCurrentDateTime(dbString, GetLocationID(dbString, lngRecordID));
			drNewRow["status"] = "Open";

			// fire the correct events
			this.IsDirty = true;
			// save and update info
			this.SaveInfo();

			try {
				Loaded_NewWORO.Invoke(PrimaryKey); // LoadedNew_WORO
			} catch (System.Exception) {
				// ignore the error as it is probably just that no one is subscribed to the event
			}
		} // CreateNewSubRepairOrder

		public void CancelUpdate()
		{
			this.IsDirty = false;
			// Any unsaved edits are thrown away by reloading the last loaded key from the
			// database.
			this.Load(loadedValue);
		}

		// Security Properties

		/// <summary>
		/// Boolean for whether the user has edit access on the current record.
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return this.objSec.CanEdit;
			} // get
		} // CanEdit

		/// <summary>
		/// Boolean for whether the user has view access on the current record.
		/// </summary>
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			} // get
		} // CanView

		/// <summary>
		/// Boolean for whether the user has the ability to create new records.
		/// </summary>
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			} // get
		} // CanCreate

		/// <summary>
		/// Boolean for whether the user has delete access on the current record.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			} // get
		} // CanDelete

		/// <summary>
		/// Boolean for whether the user can change the status on the record.
		/// </summary>
		public bool CanChangeStatus
		{
			get
			{
				return this.objSec.CanChangeStatus;
			} // get
		} // CanChangeStatus

		/// <summary>
		/// Changes the status under the permission rules. Users with full status rights may move
		/// between any statuses, except that the "not back to open" restriction blocks moving from
		/// Completed back to Open. Users without those rights may only step down the list within
		/// the same status type. The record is saved more than once along the way.
		/// </summary>
		private void UserChangedStatus(string NewStatus)
		{
			// The number records the last step reached and is added to any error message, which
			// tells you where a failure happened.
			int intTestNum = -99;

			try
			{
				intTestNum = -3;
				string strOldStatusType = LanraRel.Records.WO.Status.GetStatusType(dbString, this.strOldStatus);
				intTestNum = -2;
				string strNewStatusType = LanraRel.Records.WO.Status.GetStatusType(dbString, NewStatus);
				intTestNum = -1;

				// check security for w/o record being totally locked
				if (this.Is_TotallyLocked) {
					// throw exception because record is totally locked
					throw new System.ApplicationException("sec109");
				}

				// check for the old and the new being not the same
				if (this.strOldStatus != NewStatus)
				{
					// check for user can change status and cannot go back to open status
					if (this.CanChangeStatus && this.objSec.CanChangeStatus_NotBackToOpen && 
						strOldStatusType != strNewStatusType &&
						strOldStatusType == "Completed" && strNewStatusType == "Open") {
						// throw exception because user does not have permission to change from closed to open back
						throw new System.ApplicationException("sec105noreopen");
					}
					// else is fine
					else
					{
						intTestNum = 0;
						if (CanChangeStatus)
						{
							intTestNum = 1;
							
							// save the new status now
							this.ds.Tables[0].Rows[0]["status"] = NewStatus;
							intTestNum = 2;
							this.IsDirty = true;
							intTestNum = 3;
							this.SaveInfo();
							intTestNum = 4;
							this.UpdateIfWOLocked();
							intTestNum = 5;

							// fire the event
							if (this.Updated_WOROStatus != null) {
								intTestNum = 6;
								this.Updated_WOROStatus.Invoke(NewStatus);
							}
						}
						else
						{
							intTestNum = 7;
							// checks for the ability to move down the status ladder
							// like from E to A
							if (!this.bDoNotAllowStatusChange)
							{
								// check for down the ladder eligibility
								if (LanraRel.Records.WO.Status.IsStatusDownTheList(dbString, this.strOldStatus, NewStatus))
								{
									intTestNum = 8;
									// check to make sure the Status Types match
									if (strOldStatusType != strNewStatusType)
									{
										// throw exception because we are setting only statuses - not changing the type
										throw new System.ApplicationException("sec105");
									}
									intTestNum = 9;
									// set the status
									this.ds.Tables[0].Rows[0]["status"] = NewStatus;
									intTestNum = 10;
									this.IsDirty = true;
									intTestNum = 11;
									this.SaveInfo();
									intTestNum = 12;
									this.UpdateIfWOLocked();
									intTestNum = 13;
									
									// fire the event
									try {
										this.Updated_WOROStatus.Invoke(NewStatus);
									} catch (System.Exception) {
										// no one is listening
									}
								}
								else
								{
									intTestNum = 14;
									throw new System.ApplicationException("sec105");
								}
							}
							else
							{
								throw new System.ApplicationException("sec105");
							}
						}

						// fire complete events
						try {
							intTestNum = 15;
							this.Started_StatusChange.Invoke();	// (1) Repair Complete
						} catch (System.Exception) {
							// no one is listening
						}
						intTestNum = 16;
						// check for a completed status - we need to mark a few things
						if (strOldStatusType != "Completed" && strNewStatusType == "Completed") {
							intTestNum = 17;
							try {
								intTestNum = 18;
								// if we have setting for adding units automatically, do any core units
								if (bAutoAddCores) { ManageCoreRecords(); }
							} catch (System.Exception) {
								// ignore the error
							}
							intTestNum = 19;
							intTestNum = 22;
							// save a completed date
							this.Date_Completed = Service.GetCurrentDateTime(dbString, this.LocationID).Date.ToShortDateString();
							intTestNum = 23;
							if (this.Date_Completed_First == "" && Date_Completed != "") {
								this.Date_Completed_First = this.Date_Completed;
							}
							// do the logging of total hours stage
							// this is so we can do historical reversal of the count just in case something weird happens in the future
							intTestNum = 24;
							this.LogWorkOrderTotals(this.UseDivisions, this.CompanyName_ForReports);
						}
						else if (strOldStatusType == "Completed" && strNewStatusType != "Completed") {
							intTestNum = 25;
							// remove historical count
							this.RemoveAllWorkOrderTotals(); // completed
							intTestNum = 26;
							this.Date_Completed = "";
						}
		
						// save the record
						intTestNum = 27;
						// This second save writes the completion date and totals changes made
						// after the status itself was saved.
						this.SaveInfo();
						intTestNum = 28;
						// The old status is set only after the final save. SaveInfo has already
						// updated it, so this only repeats that step.
						this.strOldStatus = NewStatus;
						// fire the event
						try {
							intTestNum = 29;
							this.Finished_StatusChange.Invoke();	// (0) Refresh UI
						} catch (System.Exception) {
							// no one is listening
						}
					}
				}
			} // try
			catch (System.Exception ex)
			{
				throw new System.ApplicationException(ex.Message + "( UserChangedStatus = " + intTestNum + ")", ex.InnerException);
			} // catch
		} // UserChangedStatus
		
		// functions
		private string GetNextNumber_ForAdd (string locationid, string companyname, bool isquote, bool isro)
		{
			// variables
			string newnumber = "";

			// check quote info first
			if (isquote) {
				// check for RO operation
				if (isro && LanraRel.Config.Numbers.UseSeparateNumbersForRO(dbString, companyname, locationid)) {
					newnumber = LanraRel.Config.Numbers.GetNext_RepairOrder_Quote(dbString, companyname, locationid);
				} else {
					newnumber = LanraRel.Config.Numbers.GetNext_WorkOrder_Quote(dbString, companyname, locationid);
				}
			} else {
				// check for RO operation
				if (isro && LanraRel.Config.Numbers.UseSeparateNumbersForRO(dbString, companyname, locationid)) {
					newnumber = LanraRel.Config.Numbers.GetNext_RepairOrder(dbString, companyname, locationid);
				} else {
					newnumber = LanraRel.Config.Numbers.GetNext_WorkOrder(dbString, companyname, locationid);
				}
			}

			// return the number
			return newnumber;
		} // GetNextNumber_ForAdd

		/// <summary>
		/// Checks whether current record has been modified (ie: someone else saved to it while the user was editing it).
		/// </summary>
		public bool RecordHasBeenModified
		{
			get
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@id",	SqlDbType.BigInt,	8);
				cmd.Parameters.Add("@m",	SqlDbType.DateTime,	8);

				cmd.Parameters["@id"].Value = PrimaryKey;
				// The check compares against the last modified time that was loaded, so it must
				// run before a save updates that time.
				cmd.Parameters["@m"].Value = ds.Tables[0].Rows[0]["last_modified"];

				bool ret = CalvaTia.Data.AccessSP.Boolean_SP(dbString, "WO_Overview_HasBeenModified", cmd);

				// cleanup
				cmd.Dispose();
				cmd = null;

				return ret;
			}
		} // RecordHasBeenModified

		/// <summary>
		/// This is used for a fix if a concurrency modification issue has occurred.
		/// </summary>
		public void DealWithConcurrencyIssue()
		{
			// get the primary key value
			long lngPrimaryKeyValue = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);

			// save the entire tables in the dataset (including the row that is causing the concurrency issue)
			// make a copy first
			DataTable dtCopy = ds.Tables[0].Copy();

			// clear the ADO.NET dataset tables
			ds.AcceptChanges();
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "WO_Overview_Select_ByID";
			da.SelectCommand.Parameters.Add("@id",		System.Data.SqlDbType.BigInt,	8);
			da.SelectCommand.Parameters["@id"].Value = lngPrimaryKeyValue;
			// The select is reset to fetch by key, because the adapter's select command may have
			// been set up for some other lookup.
			da.Fill(ds);

			// reload the information
			this.IsDirty = false;
			this.Load(this.PrimaryKey);

			// apply the current saved table to the ds values
			CalvaTia.Data.CopyDataTable_Row.CopyData_IgnoreErrors(dtCopy.Rows[0], ds.Tables[0].Rows[0], "id", "fid", "last_modified", "last_user", "");

			//free memory
			dtCopy.Dispose();
			dtCopy = null;

			this.IsDirty = true;
			this.SaveInfo();
		} // DealWithConcurrencyIssue

		public string LocationID
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["loc_id"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				// The limit is checked with >=, so the longest accepted value is 49 characters
				// before trimming. A few other fields use > and accept 50.
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["loc_id"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string CompanyName
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["company_name"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["company_name"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string WorkOrderNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["work_order"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["work_order"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string RegNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["nnumber"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["nnumber"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string WO_Type
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["wo_type"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked) {
					// prevent setting
					throw new System.ApplicationException("db700");
				} else if (this.IsLocked) {
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				} else if (!objSec.CanEdit) {
					// you don't have access
					throw new System.ApplicationException("sec100");
				} else if (value.Length >= 50) {
					// too long
					throw new System.ApplicationException("ui101");
				} else {
					ds.Tables[0].Rows[0]["wo_type"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string Currency_Override
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["currency_override"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked) {
					// prevent setting
					throw new System.ApplicationException("db700");
				} else if (this.IsLocked) {
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				} else if (!objSec.CanEdit) {
					// you don't have access
					throw new System.ApplicationException("sec100");
				} else if (value.Length >= 50) {
					// too long
					throw new System.ApplicationException("ui101");
				} else {
					ds.Tables[0].Rows[0]["currency_override"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string Accounting_Invoice_Number
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["acct_invoice_num"].ToString();
				}
			}
			set
			{
				// This setter has no lock or permission check, so the invoice number can still be
				// set on a locked record.
				if (value.Length > 50) {
					// too long
					throw new System.ApplicationException("ui101");
				} else {
					ds.Tables[0].Rows[0]["acct_invoice_num"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public bool HasBeenMarkedCompleted_Once
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["marked_completed_once"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["marked_completed_once"] = false;
					return false;
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["marked_completed_once"] = value;
				this.IsDirty = true;
			}
		} // HasBeenMarkedCompleted_Once

		public bool DoNotProcess_GreatPlains
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["dont_process_in_gp"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["dont_process_in_gp"] = false;
					return false;
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["dont_process_in_gp"] = value;
				this.IsDirty = true;
			}
		} // DoNotProcess_GreatPlains

		public string SalesPerson
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["sales_person"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["sales_person"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string LeadTechnician
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["lead_tech"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length > 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["lead_tech"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string StatusNotes
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["status_notes"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length > 255)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["status_notes"] = value;
					this.IsDirty = true;
				}
			}
		}

		public string MiscChargesDepartment
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["gp_misc_chrg_depart"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				else if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					ds.Tables[0].Rows[0]["gp_misc_chrg_depart"] = value.Trim();
					this.IsDirty = true;
				}
			}
		}

		public string PrimaryCustomer
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				else if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["primary_customer"].ToString();
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				if (value.Length >= 50)
				{
					// too long
					throw new System.ApplicationException("ui101");
				}
				else
				{
					// find the customer id
					string prevcustname = ds.Tables[0].Rows[0]["primary_customer"].ToString();
					// The name is stored even when no customer ID is found. In that case the
					// previous PrimaryCustomer_ID stays in place.
					ds.Tables[0].Rows[0]["primary_customer"] = value.Trim();
					long customerid = LanraRel.Records.Customers.Customer.GetCustomerID(dbString, this.PrimaryCustomer);
					if (customerid > 0)
					{
						this.PrimaryCustomer_ID = customerid;
					}

					// event - fire event only if it's changing an existing record
					if (prevcustname != "" && this.PrimaryCustomer != "")
					{
						if (this.Updated_PrimaryCustomer != null)	Updated_PrimaryCustomer();
					}

					// we are dirty to the brim
					this.IsDirty = true;
				}
			}
		}

		public long PrimaryCustomer_ID
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToInt64(ds.Tables[0].Rows[0]["primary_customer_id"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["primary_customer_id"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				else if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["primary_customer_id"] = value;
					this.IsDirty = true;
				}
			}
		}

		public long RepairOrder_MainOverviewID
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToInt64(ds.Tables[0].Rows[0]["ro_main_id"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["ro_main_id"] = 0;
					return 0;
				}
			}
			set
			{
				if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["ro_main_id"] = value;
					this.IsDirty = true;
				}
			}
		}

		public int RepairOrder_NextSubNumber
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToInt32(ds.Tables[0].Rows[0]["ro_next_sub_number"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["ro_next_sub_number"] = 0;
					return 0;
				}
			}
			set
			{
				if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["ro_next_sub_number"] = value;
					this.IsDirty = true;
				}
			}
		}

		public string Default_CurrencyName
		{
			get { return currency_Name; }
		}

		public int Default_CurrencyLCID {
			get {
				// check for the override currency name
				int intRet = currency_ID;
				if (this.Currency_Override != "") {
					intRet = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString, this.Currency_Override);
					// An override name that does not match any currency falls back to the default
					// currency instead of returning 0.
					if (intRet == 0) {
						intRet = currency_ID; // use default
					}
				}

				return intRet;
			}
		}

		public double Min_Hours
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToDouble(ds.Tables[0].Rows[0]["min_hours"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["min_hours"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				else if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["min_hours"] = value;
					this.IsDirty = true;
				}
			}
		}

		public double WO_AddedHours_Inspection
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToDouble(ds.Tables[0].Rows[0]["added_inspect_hrs"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["added_inspect_hrs"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!objSec.CanEdit)
				{
					// you don't have access
					throw new System.ApplicationException("sec100");
				}
				else if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["added_inspect_hrs"] = value;
					this.IsDirty = true;
				}
			}
		}

		public double Overtime_PercentOver
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}
					else if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return Convert.ToDouble(ds.Tables[0].Rows[0]["ot_extra"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// database field was not there
					ds.Tables[0].Rows[0]["ot_extra"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bWOIsLocked)
				{
					// prevent setting
					throw new System.ApplicationException("db700");
				}
				else if (this.IsLocked)
				{
					// hold on baby, don't do it!
					throw new System.ApplicationException("ui100");
				}
				else if (!this.IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				else
				{
					ds.Tables[0].Rows[0]["ot_extra"] = value;
					this.IsDirty = true;
				}
			}
		}

	} // public class Overview : EBisGeneral_Record
} // namespace LanraRel.Records.WO
