/*
 * Wraps one WO_Service row, which pairs a technician with an estimate item, in a DataSet filled
 * through a stored-procedure adapter, and exposes its columns as checked properties that set
 * IsDirty. Load and AddNew fill the row, setters change it in memory, and SaveInfo writes the
 * changes back through a command builder, then raises the insert, update or delete event and logs
 * to the security object. Timer_Start, Timer_Stop and the AddOverride methods add hours to the row
 * and write tech-log rows, splitting regular time from overtime according to WO_Service_CheckOT.
 * Lock flags are worked out after each load and block most setters, and many static helpers each
 * wrap a single stored procedure.
 */
using System;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// The record is row 0 of table 0 in the inherited ds, filled by the inherited adapter da.
	/// Flags such as IsDirty, WillInsert, WillDelete and IsLoaded come from the base class and
	/// steer what SaveInfo and LoadInfo do, so a caller must not set them out of step with the
	/// row's DataRowState.
	/// </summary>
	public class Service : EBisGeneral_Record
	{
		/// <summary>
		/// Every event here is raised by a plain call inside try/catch. With no subscriber the
		/// delegate is null, the call throws NullReferenceException and the catch swallows it, so
		/// handlers are optional. Insert, update and delete catch only that exception; the other
		/// events catch Exception, which also hides any error thrown by a handler.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;
		public event TimerStarted Timer_Started;
		public event TimerStopped Timer_Stopped;
		public event AddedOverride Added_Override;
		public event UpdatedLeadTechRecords Updated_LeadTechRecords;
		public event ChangedTechnicianBillingStyle Changed_TechnicianBillingStyle;
		/// <summary>
		/// This is the only event checked for null before it is raised; Timer_Stop raises it when
		/// the overtime check reports chk_ot_box_newday.
		/// </summary>
		public event GeneralDelegate MayWantToCheckOTBox;

		/// <summary>
		/// Table name handed to the static TableNameForPKeyGet just before an insert, so the base
		/// row-updated handler knows which table the new key belongs to.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Security context for the work-order section under the constructing user. It is used for
		/// transaction logging, the UserName behind lock and delete-rights checks,
		/// CanEditWhenInspected in AddNew and CanEdit in the sign-off date setter.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;
		/// <summary>
		/// Recomputed by UpdateIfItemLocked after every load. When true, every editing setter,
		/// Delete, both timer actions and the override methods throw "db700" before changing
		/// anything.
		/// </summary>
		private bool bItemIsLocked;
		/// <summary>
		/// Work-order lock for this service row. It is set together with the item lock, and only
		/// its effect on bItemIsLocked is enforced by the shown code.
		/// </summary>
		private bool bWO_IsLocked;
		/// <summary>
		/// Access rights of the user who built this object. They decide timer and override
		/// permission when technician codes are off, and they always give the default user name and
		/// initials written to tech logs.
		/// </summary>
		public LanraRel.Config.TechnicianAccess objTechAccess;
		/// <summary>
		/// Location option read at construction and in UpdateLocationID. When true, permission
		/// comes from the code entered through SetTechCode instead of from objTechAccess.
		/// </summary>
		private bool UseTechCodes;
		/// <summary>
		/// Location of the loaded service row, set after each load and passed to GetCurrentDateTime
		/// so that timer start and stop times come from the database clock for that location.
		/// </summary>
		private string strLocationOfItem = "";

		// pass in the EBis Username and assoc. Location
		public Service(string ConnectionString, string UserName, string LocationID)
		{
			// dbString is static on the base record, so building any instance replaces the
			// connection string that every other instance and every static helper reading it will
			// use.
			this.ds = new System.Data.DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
			this.tblName = "WO_Service";
			this.Set_UserID(UserName);

			this.objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.WorkOrder);
			this.objTechAccess = LanraRel.Config.Users.GetTechnicianAccessInfo(ConnectionString, UserName);
			this.UseTechCodes = LanraRel.Config.Options.UsingTechnicianCodes(EBisGeneral_Record.dbString, LocationID);

			// ForceSave is called from SaveInfo when an update finds zero rows; these two hooks
			// let the base class reload this row by its key and run SaveInfo again.
			base.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			base.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
		}

		/// <summary>
		/// After this objSec is null. A later Load reaches objSec.UserName in UpdateIfItemLocked
		/// and throws, so the instance must not be used again.
		/// </summary>
		public void DisposeEverything()
		{
			this.tblName = null;
			this.strLocationOfItem = null;
			if (this.objSec != null)
			{
				this.objSec.DisposeEverything();
				this.objSec = null;
			}
			base.Dispose_Everything();
		}

		#region SaveChecker
		/// <summary>
		/// Reloads by the current row's key; goes through LoadInfo, so any pending edit is saved
		/// first.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}
		#endregion


		/// <summary>
		/// Only refreshes the technician-code option; strLocationOfItem still comes from the loaded
		/// row.
		/// </summary>
		public void UpdateLocationID(string LocationID)
		{
			this.UseTechCodes = LanraRel.Config.Options.UsingTechnicianCodes(EBisGeneral_Record.dbString, LocationID);
		}

		/// <summary>
		/// Plain load of an existing row: Create is false, so if no row matches, FoundRecord ends
		/// false and nothing is inserted.
		/// </summary>
		public void Load(long WO_Service_ID)
		{
			this.LoadInfo(WO_Service_ID, false, 0, "");
		}

		/// <summary>
		/// Shared path for loading and creating. It saves and clears any current record, fills the
		/// table, inserts a default row when Create is set and none came back, then logs the
		/// access, remembers the key, and refreshes the location and lock flags.
		/// </summary>
		private void LoadInfo(long WO_Service_ID, bool Create, long WO_Estimate_ID, string Technician)
		{
			// Saving before Clear means switching records never silently drops edits; SaveInfo
			// does nothing when IsDirty is false, which is how CancelUpdate throws its edits away.
			if (this.IsLoaded)
			{ // then confirm that we should do this while being on a record
				this.SaveInfo();
				this.ds.Clear();
			}

			this.JustLoadedRecord();

			// The adapter is built once and reused; its parameters are cleared so each load runs
			// with exactly one @service_id.
			if (this.da == null)
			{
				this.da = new SqlDataAdapter("", EBisGeneral_Record.dbString);
			}
			else
			{
				this.da.SelectCommand.Parameters.Clear();
			}
			this.da.SelectCommand.CommandType = CommandType.StoredProcedure;

			// Both branches call the same procedure. The create path asks for id 0, and a default
			// row is only added below if that query returns no rows. Example: AddNew(55, "X") with
			// no existing service reaches here with Create true and @service_id 0.
			if (Create && WO_Estimate_ID > 0 && Technician != "")
			{
				this.da.SelectCommand.CommandText = "WO_Service_SelectTech";
				this.da.SelectCommand.Parameters.Add("@service_id", SqlDbType.BigInt, 8);
				this.da.SelectCommand.Parameters["@service_id"].Value = Convert.ToInt64(0);
			}
			else
			{
				this.da.SelectCommand.CommandText = "WO_Service_SelectTech";
				this.da.SelectCommand.Parameters.Add("@service_id", SqlDbType.BigInt, 8);
				this.da.SelectCommand.Parameters["@service_id"].Value = WO_Service_ID;
			}

			// Fill also supplies the column schema that the blank row below and the command
			// builder in SaveInfo depend on.
			this.da.Fill(this.ds);

			this.IsLoaded = true;
			if (this.ds.Tables[0].Rows.Count == 0)
			{
				if (Create == true)
				{
					// Every column from index 1 upward is blanked through the helper; column 0 is
					// not touched, and the fields needed for a new service are set by name right
					// after.
					LanraRel.Records.SetFieldtoBlank blank = new SetFieldtoBlank();
					DataRow dr = this.ds.Tables[0].NewRow();

					int i = 0, j = 0;
					j = this.ds.Tables[0].Columns.Count;

					for (i = 1; i < j; i++)
					{
						blank.SetField(this.ds, dr, i);
					}
					dr["fid"] = WO_Estimate_ID;
					dr["tech"] = Technician;
					// A new service starts at "Standard Rate" with the technician's configured
					// rate and training flag, read from the user settings at creation time.
					dr["billing_style"] = "Standard Rate";
					dr["rate"] = LanraRel.Config.Users.GetTechnicianRate(EBisGeneral_Record.dbString, Technician);

					dr["is_training"] = LanraRel.Config.Users.IsInTraining(EBisGeneral_Record.dbString, Technician);

					// The first technician added to an item becomes lead; any later one keeps the
					// blanked value from the loop above.
					if (Service.NumberOfTechsForItem(EBisGeneral_Record.dbString, WO_Estimate_ID) == 0)
					{
						dr["is_lead_tech"] = true;
					}

					this.ds.Tables[0].Rows.Add(dr);
					// Marking the row dirty and as an insert makes SaveInfo generate an INSERT and
					// read back the new key.
					this.IsDirty = true;
					this.WillInsert = true;
					this.SaveInfo();

					// Now load back again so we have all fields and not just saved ones
					long tempID = Service.GetServiceID(EBisGeneral_Record.dbString, Technician, WO_Estimate_ID);
					this.Load(tempID);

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
			// Cleared on every path so a freshly loaded or just-inserted row does not count as
			// edited.
			this.IsDirty = false;

			// Logs Add for a row created in this call and View otherwise, unless the base
			// TurnOffIntegrationLogging flag is set; nothing is logged when no row was found.
			if (this.FoundRecord && !this.TurnOffIntegrationLogging)
			{
				if (this.DidAdd)
				{
					this.objSec.LogDatabaseTransaction("wo_service", this.ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
				}
				else
				{
					this.objSec.LogDatabaseTransaction("wo_service", this.ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
				}
			}

			// loadedValue is the key CancelUpdate returns to. When no row was found PrimaryKey is
			// 0, so location and lock lookups run with id 0.
			this.loadedValue = this.PrimaryKey;
			this.strLocationOfItem = Service.GetLocation(EBisGeneral_Record.dbString, this.PrimaryKey);
			this.UpdateIfItemLocked();
		}


		/// <summary>
		/// Writes pending changes through a SqlCommandBuilder, copies a new insert key into the
		/// row, accepts changes, logs Modify, then raises Inserted, Deleted or Updated according to
		/// WillInsert and WillDelete.
		/// </summary>
		public void SaveInfo()
		{
			if (this.IsDirty == true)
			{ // then save info.
				// Audit columns are stamped on insert and update, but not on delete or when the
				// table is empty.
				if (this.WillDelete != true && this.ds.Tables[0].Rows.Count != 0)
				{
					this.Last_Modified = DateTime.Now;
					this.Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					this.Last_Modified_User = this.lngUserID;
				}

				bool bChanges = false;
				SqlCommandBuilder cmd = new SqlCommandBuilder(this.da);
				// With OverwriteChanges the generated UPDATE and DELETE match on the primary key
				// only, so a concurrency violation means the key matched no row, not that another
				// user edited the columns.
				cmd.ConflictOption = ConflictOption.OverwriteChanges;


				if (this.WillInsert == true)
				{
					// These base fields are static and shared by all instances. They must be set
					// before da.Update, and NewPKeyVal is read right after it as the new id.
					LanraRel.Records.EBisGeneral_Record.TableNameForPKeyGet = this.tblName; // set the static variable, so it can use it below
					this.da.RowUpdated += new SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated); // add event handler for row update
					// The connection kept here is closed once the insert finishes, when the
					// handler is removed further down.
					LanraRel.Records.EBisGeneral_Record.cn = cmd.GetUpdateCommand().Connection; // save the connection to close after row is updated
				}

				// GetChanges returns null when no row is Added, Modified or Deleted; then no
				// update, log or event happens even though IsDirty was true.
				DataSet ds3 = this.ds.GetChanges();

				if (!(ds3 == null))
				{ // meaning it's also changed other than row state
					bChanges = true;
					try
					{
						this.da.Update(ds3);
						this.DidSave = true;
						if (this.WillInsert == true)
						{
							// Copying the generated key before AcceptChanges leaves the row
							// Unchanged and carrying its real id, which PrimaryKey and the event
							// below then use.
							this.ds.Tables[0].Rows[0]["id"] = LanraRel.Records.EBisGeneral_Record.NewPKeyVal;
						}
						this.ds.AcceptChanges();
						// A delete skips this log because AcceptChanges removes the deleted row;
						// Delete writes its own log entry after SaveInfo returns.
						if ((!this.WillDelete && (this.ds.Tables[0].Rows.Count > 0)) && !this.TurnOffIntegrationLogging)
						{
							this.objSec.LogDatabaseTransaction("wo_service", this.ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
						}
					}
					catch (DBConcurrencyException exc)
					{
						// IsDirty is cleared before any branch. A zero-row update goes to
						// ForceSave and then falls through to the event block, since bChanges is
						// already true; a failed delete throws "db669", and anything else is
						// rethrown with the message and stack trace.
						this.IsDirty = false;
						if (exc.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							// Someone else has already changed this record, meaning we have a VIOLATION and can't save!
							this.ForceSave();
						}
						else
						{
							if (exc.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new System.ApplicationException("db669");
							}
							else
							{
								throw new System.ApplicationException("Error Saving Record" + "\r\n" + exc.Message + "\r\n" + exc.StackTrace);
							}
						}
					}
				}

				if (bChanges == true)
				{ // then someone else may want to know something has changed
					// The handler is removed after each insert so that every insert adds it
					// exactly once, and the saved connection is closed.
					if (this.WillInsert == true)
					{
						this.da.RowUpdated -= new SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated); // remove event handler for row update
						LanraRel.Records.EBisGeneral_Record.cn.Close();
						this.WillInsert = false;
						this.DidInsert = true;
						try
						{
							this.Inserted_Record(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{
						}
					}
					else if (this.WillDelete)
					{
						this.WillDelete = false;
						try
						{
							// Delete put the removed row's id into NewPKeyVal before calling
							// SaveInfo, so subscribers get that id.
							this.Deleted_Record(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{
						}
					}
					else
					{
						try
						{
							// Plain updates report the current row's id, read again from the
							// accepted row.
							this.Updated_Record(Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{
						}
					}
				}
				cmd.Dispose();
				cmd = null;
				if (ds3 != null)
				{
					ds3.Dispose();
					ds3 = null;
				}
				// Reached whether or not anything changed, so a save that finds no changes still
				// leaves the record clean.
				this.IsDirty = false;
			}
		}

		/// <summary>
		/// Adds a technician to an estimate item or opens the existing service for that pair.
		/// Example: AddNew(55, "X") twice gives one row, because the second call finds the id and
		/// just loads it.
		/// </summary>
		public void AddNew(long WO_Estimate_ID, string Technician)
		{
			// Both an estimate id and a technician name are required; either missing throws
			// "db670" before any database access.
			if (WO_Estimate_ID == 0 || Technician == "")
			{
				throw new System.ApplicationException("db670");
			}

			// A locked work order always blocks adding; a locked item only blocks users whose
			// security lacks CanEditWhenInspected.
			if (LanraRel.Records.WO.Estimate.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, WO_Estimate_ID))
			{
				throw new System.ApplicationException("db700");
			}

			if (Estimate.ShouldItemBeLocked(EBisGeneral_Record.dbString, WO_Estimate_ID) && !this.objSec.CanEditWhenInspected)
			{
				throw new System.ApplicationException("db700");
			}

			long tempID = 0;
			tempID = GetIDForTechnician(EBisGeneral_Record.dbString, WO_Estimate_ID, Technician);
			// Zero from the lookup means no service exists for this pair, which takes the create
			// path in LoadInfo.
			if (tempID == 0)
			{
				this.LoadInfo(0, true, WO_Estimate_ID, Technician);
			}
			else
			{
				this.LoadInfo(tempID, false, 0, "");
			}
		}

		/// <summary>
		/// Runs in order: item lock, timer permission, delete rights for the right section, timer
		/// permission again, then marks the row deleted, saves, logs and tells the base class.
		/// </summary>
		public void Delete()
		{
			if (this.bItemIsLocked)
			{
				throw new System.ApplicationException("db700");
			}

			// Check to see if the tech timer is pressed or not (since it has to be stopped)
			try
			{
				this.CanStartStopTimer();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}


			// CHECK FOR DELETE RIGHTS
			// It checks differently here because the current user could be an Inspection User,
			// AND this is an RO vs. previously just checking WO rights
			LanraRel.Security.Security_Base objSecurityLocal;
			// Delete rights come from the repair-order or work-order general section, loaded for
			// the same user name, instead of from objSec's work-order section.
			if (Service.IsServiceRecord_OnRepairOrder(EBisGeneral_Record.dbString, this.PrimaryKey))
			{ // this is an RO
				objSecurityLocal = new LanraRel.Security.Security_Base(EBisGeneral_Record.dbString, this.objSec.UserName, EBis_Sections.RepairOrder_General);
			}
			else
			{ // this is a WO
				objSecurityLocal = new LanraRel.Security.Security_Base(EBisGeneral_Record.dbString, this.objSec.UserName, EBis_Sections.WorkOrder_General);
			}
			objSecurityLocal.Load();
			if (!objSecurityLocal.CanDelete)
			{ // current user can not delete WO's or RO's
				throw new System.ApplicationException("sec101");
			}


			// Check again
			try
			{
				this.CanStartStopTimer();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}


			// FINISH SEQUENCE
			LanraRel.Records.EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]);
			// NewPKeyVal was just set from the row's id so Deleted_Record in SaveInfo receives it;
			// the local copy is kept because the row is gone after saving.
			long DeletedRecord_ID = LanraRel.Records.EBisGeneral_Record.NewPKeyVal;
			this.DidInsert = false; // since we delete after insert, and value gets returned
			this.WillInsert = false;
			this.WillDelete = true;
			// Delete marks the row Deleted, GetChanges picks it up, and the builder's
			// DeleteCommand removes it; afterwards the table has no rows and PrimaryKey returns 0.
			this.ds.Tables[0].Rows[0].Delete();
			this.IsDirty = true;
			this.SaveInfo();

			if (!this.TurnOffIntegrationLogging)
			{
				this.objSec.LogDatabaseTransaction("wo_service", DeletedRecord_ID.ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");
			}
			this.IsDirty = false;
			this.DidDeleteRecord(DeletedRecord_ID);
		}

		/// <summary>
		/// IsDirty is cleared first so LoadInfo's save step skips, dropping the edits and reloading
		/// the key from the last load.
		/// </summary>
		public void CancelUpdate()
		{
			this.IsDirty = false;
			this.Load(this.loadedValue);
		}

		/// <summary>
		/// Unlike CancelUpdate, this keeps IsDirty, so LoadInfo saves any pending edits before
		/// reading the row again.
		/// </summary>
		public void ReloadInfo()
		{
			this.Load(this.PrimaryKey);
		}


		#region Properties
		/// <summary>
		/// Getters here share one pattern: 0, false or "" when there is no table or row, and for
		/// number and flag columns a value Convert cannot read, such as DBNull, is replaced in the
		/// row by the default, which marks the row Modified without setting IsDirty. Setters need a
		/// loaded row and check bItemIsLocked, then the base IsLocked, before writing.
		/// </summary>
		public long ForeignID_WO_Estimate
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["fid"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["fid"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// The length check runs before Trim, so a 50-character value is refused even if trimming
		/// would shorten it; 49 characters is the longest accepted.
		/// </summary>
		public string TechnicianName
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return this.ds.Tables[0].Rows[0]["tech"].ToString();
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}
				this.ds.Tables[0].Rows[0]["tech"] = value.Trim();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Only a value different from the stored one is written, compared before trimming. Picking
		/// exactly "Rate an Hour" reloads Rate from the technician's stored rate, and each real
		/// change raises Changed_TechnicianBillingStyle with the current key.
		/// </summary>
		public string Billing_Style
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return this.ds.Tables[0].Rows[0]["billing_style"].ToString();
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}
				if (value != this.Billing_Style)
				{
					this.ds.Tables[0].Rows[0]["billing_style"] = value.Trim();
					if (value == "Rate an Hour")
					{
						this.Rate = this.Get_TechnicianRateInPrefs();
					}
					this.IsDirty = true;
					try
					{
						this.Changed_TechnicianBillingStyle(this.PrimaryKey);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Rate is the per-row amount that Get_CalculatedRateToDisplay returns for override, flat
		/// and technician-rate billing.
		/// </summary>
		public double Rate
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToDouble(this.ds.Tables[0].Rows[0]["rate"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["rate"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["rate"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Looks up the configured rate for the row's technician; with no row loaded the name sent
		/// is "".
		/// </summary>
		public double Get_TechnicianRateInPrefs()
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			scmd.Parameters["@username"].Value = this.TechnicianName;

			return CalvaTia.Data.AccessSP.Double_SP(EBisGeneral_Record.dbString, "Users_GetTechnicianRate", scmd);
		}

		/// <summary>
		/// Precedence: an override or flat style on this row wins, then an estimate special rate in
		/// use, then this row's rate when the overview method is "Technician Rates" or empty,
		/// otherwise the overview rate. Example: style "Standard Rate", special rate unused, method
		/// "Flat" gives Overview_Billing_Rate.
		/// </summary>
		public double Get_CalculatedRateToDisplay(string Overview_Billing_Rate_Method, double Overview_Billing_Rate, double Estimate_SpecialRate, bool Estimate_SpecialRate_Use)
		{
			if (this.Billing_Style == "Override Rate an Hour")
			{
				return this.Rate;
			}
			else if (this.Billing_Style == "Flat Technician Amount")
			{
				return this.Rate;
			}
			else if (Estimate_SpecialRate_Use)
			{
				return Estimate_SpecialRate;
			}
			else if (Overview_Billing_Rate_Method == "Technician Rates" || Overview_Billing_Rate_Method == "")
			{
				return this.Rate;
			}
			else
			{
				return Overview_Billing_Rate;
			}
		}

		/// <summary>
		/// Setting true clears the lead flag on the item's other services in the database at once,
		/// leaving out this key, while this row's own flag is written only at the next SaveInfo.
		/// Setting false leaves the other rows alone.
		/// </summary>
		public bool Is_Lead_Technician
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return false;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["is_lead_tech"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["is_lead_tech"] = false;
					return false;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				this.ds.Tables[0].Rows[0]["is_lead_tech"] = value;
				if (value)
				{
					LanraRel.Records.WO.Service.UnsetLeadTechnicianForItem(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate, this.PrimaryKey);
					try
					{
						this.Updated_LeadTechRecords();
					}
					catch (Exception)
					{
					}
				}
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// The length limit is checked before Trim, as in the other text setters.
		/// </summary>
		public string Notes
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return this.ds.Tables[0].Rows[0]["notes"].ToString();
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (value.Length >= 1073741823)
				{
					throw new System.ApplicationException("ui101");
				}
				this.ds.Tables[0].Rows[0]["notes"] = value.Trim();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Clock hours gathered by Timer_Stop; override hours are kept apart in
		/// Time_Hours_Override.
		/// </summary>
		public double Time_Hours
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToDouble(this.ds.Tables[0].Rows[0]["time_hours"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["time_hours"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["time_hours"] = System.Convert.ToDouble(value);
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Queried from the database on each read by estimate id, so it reflects saved rows, not
		/// unsaved edits here.
		/// </summary>
		public double Time_Hours_Total_ForItem
		{
			get
			{
				return Service.TotalHoursWorkedForItem(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate);
			}
		}

		/// <summary>
		/// Clock hours plus override hours; overtime is a separate tally, not added. Example: 3.5
		/// clocked and 1.25 override give 4.75.
		/// </summary>
		public double Time_Hours_Total
		{
			get
			{

				return this.Time_Hours + this.Time_Hours_Override;
			}
		}

		public double Time_Hours_Override
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToDouble(this.ds.Tables[0].Rows[0]["time_hours_override"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["time_hours_override"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["time_hours_override"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Overtime share of the hours, raised by Timer_Stop and the override methods according to
		/// the overtime check result or flags.
		/// </summary>
		public double Time_Hours_Overtime
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToDouble(this.ds.Tables[0].Rows[0]["time_hours_overtime"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["time_hours_overtime"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["time_hours_overtime"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// When true, the NOTHING branch of Timer_Stop and of AddOverride also adds the new hours
		/// to overtime and tags the tech log as overtime.
		/// </summary>
		public bool Time_Hours_Overtime_IsActive
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return false;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["time_hours_overtime_active"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["time_hours_overtime_active"] = false;
					return false;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				this.ds.Tables[0].Rows[0]["time_hours_overtime_active"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Raw text of the login column; a null login gives "" since DBNull converts to an empty
		/// string.
		/// </summary>
		public string Time_Login
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				try
				{
					return this.ds.Tables[0].Rows[0]["time_login"].ToString();
				}
				catch (Exception)
				{
					return "error in time_login property";
				}
			}
		}

		/// <summary>
		/// Any login that cannot be parsed, including an empty one after the timer stops, gives "".
		/// </summary>
		public string Time_Login_ShortTime
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				try
				{
					DateTime login = DateTime.Parse(this.ds.Tables[0].Rows[0]["time_login"].ToString());
					return login.ToShortTimeString();
				}
				catch (Exception)
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Timer_Start sets this with the login time, and Timer_Stop clears it once the hours are
		/// banked; each returns at once if the flag already has the state it would set.
		/// </summary>
		public bool Time_Is_Active
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return false;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["time_is_active"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["time_is_active"] = false;
					return false;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				this.ds.Tables[0].Rows[0]["time_is_active"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Set from the technician's training status when the row is created and editable
		/// afterwards.
		/// </summary>
		public bool Training_Is
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return false;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["is_training"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["is_training"] = false;
					return false;
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				this.ds.Tables[0].Rows[0]["is_training"] = value;
				this.IsDirty = true;
			}
		}

		public string Training_Signoff
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				else
				{
					return this.ds.Tables[0].Rows[0]["training_signoff"].ToString();
				}
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}
				this.ds.Tables[0].Rows[0]["training_signoff"] = value.Trim();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Dates go through the shared LoadSaveDate helpers. This setter alone also requires
		/// objSec.CanEdit and throws "sec100" without it.
		/// </summary>
		public string Training_Signoff_Date
		{
			get
			{
				if (this.ds.Tables.Count == 0)
				{
					return "";
				}
				if (this.ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				return LanraRel.Records.LoadSaveDate.GetDate(this.ds, 0, "training_signoff_date");
			}
			set
			{
				if (this.bItemIsLocked)
				{
					throw new System.ApplicationException("db700");
				}
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}
				LanraRel.Records.LoadSaveDate.SetDate(this.ds, 0, "training_signoff_date", value);
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// No empty-row guard or lock check here: SaveInfo stamps it while saving, and a missing
		/// row or DBNull value throws from the getter.
		/// </summary>
		public DateTime Last_Modified
		{
			get
			{
				return System.Convert.ToDateTime(this.ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				this.ds.Tables[0].Rows[0]["last_modified"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Written by SaveInfo from the base user id; the setter skips the lock checks so saving on
		/// a locked item still stamps it.
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["last_user"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["last_user"] = value;
				this.IsDirty = true;
			}
		}

		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToInt32(this.ds.Tables[0].Rows[0]["last_program"]);
					}
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}
				this.ds.Tables[0].Rows[0]["last_program"] = value;
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Read-only key. An unreadable id gives 0 without writing back, unlike the other getters.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					else
					{
						return System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]);
					}
				}
				catch (System.InvalidCastException)
				{

					return 0;
				}
			}
		}
		#endregion Properties


		#region Actions

		/// <summary>
		/// Check to see if the technician timer is pressed or not, depending on the code
		/// </summary>
		private void CanStartStopTimer()
		{
			// With technician codes a code must be set, and its user must be the row's technician
			// or have AdminMenu, or "db701" is thrown. Without codes the constructing user must be
			// the technician or have ChangeOtherTechs, or "db702" is thrown. Example: user "A" on
			// "B"'s row without ChangeOtherTechs is refused.
			if (this.UseTechCodes)
			{ // We're using technician codes
				if (this.bTechCodeIsSet)
				{
					if (this.objTechCodeInfo.UserName != this.TechnicianName)
					{
						if (!this.objTechCodeInfo.AdminMenu)
						{
							throw new System.ApplicationException("db701");
						}
					}
				}
				else
				{
					throw new System.ApplicationException("db701");
				}
			}
			else
			{
				if (this.TechnicianName != this.objTechAccess.UserName)
				{
					if (!this.objTechAccess.ChangeOtherTechs)
					{
						throw new System.ApplicationException("db702");
					}
				}
			}
		}

		/// <summary>
		/// Same rules as CanStartStopTimer, plus the deciding access record must have
		/// AllowTimeOverrides. It is public so callers can check before offering an override.
		/// </summary>
		public void CanAddOverride()
		{
			if (this.UseTechCodes)
			{ // we're using technician codes
				if (this.bTechCodeIsSet)
				{
					if (this.objTechCodeInfo.AllowTimeOverrides)
					{
						if (this.objTechCodeInfo.UserName != this.TechnicianName)
						{ // we don't have rights to change other techs
							if (!this.objTechCodeInfo.AdminMenu)
							{
								throw new System.ApplicationException("db701");
							}
						}
					}
					else
					{
						throw new System.ApplicationException("db701");
					}
				}
				else
				{
					throw new System.ApplicationException("db701");
				}
			}
			else
			{
				if (this.objTechAccess.AllowTimeOverrides)
				{
					if (this.TechnicianName != this.objTechAccess.UserName)
					{ // we don't have rights to change other techs
						if (!this.objTechAccess.ChangeOtherTechs)
						{
							throw new System.ApplicationException("db702");
						}
					}
				}
				else
				{
					throw new System.ApplicationException("db702");
				}
			}
		}

		/// <summary>
		/// Access record for the code given to SetTechCode. It stays null until SetTechCode runs,
		/// so Get_SetTechCode throws before then.
		/// </summary>
		private LanraRel.Config.TechnicianAccess objTechCodeInfo;
		/// <summary>
		/// Timer_Start, Timer_Stop and AddOverride clear this after running, so one code entry
		/// covers a single action; AddOverride_Detailed leaves it set.
		/// </summary>
		private bool bTechCodeIsSet = false;
		/// <summary>
		/// An empty or unrecognized code loads an emptied access record and clears the flag, so a
		/// later code-based check fails with "db701".
		/// </summary>
		public void SetTechCode(string TechCode)
		{
			if (TechCode == "")
			{
				this.objTechCodeInfo = new LanraRel.Config.TechnicianAccess();
				LanraRel.Config.Users.ClearTechnicianAccess(ref this.objTechCodeInfo);
				this.bTechCodeIsSet = false;
				return;
			}

			string username = LanraRel.Config.Users.GetUserNameFromInspectorCode(EBisGeneral_Record.dbString, TechCode);
			if (username == "")
			{
				this.objTechCodeInfo = new LanraRel.Config.TechnicianAccess();
				LanraRel.Config.Users.ClearTechnicianAccess(ref this.objTechCodeInfo);
				this.bTechCodeIsSet = false;
			}
			else
			{
				this.objTechCodeInfo = LanraRel.Config.Users.GetTechnicianAccessInfo(EBisGeneral_Record.dbString, username);
				this.bTechCodeIsSet = true;
			}
		}

		public string Get_SetTechCode
		{
			get
			{
				return this.objTechCodeInfo.InspectPassword;
			}
		}

		/// <summary>
		/// Writes one timed tech-log row. Every call in this class passes false for IsTimeOverride
		/// and says whether the span counts as overtime.
		/// </summary>
		private void InsertTechLogRecord(string TechnicianName, DateTime login, DateTime logout, double TotalHours, bool IsTimeOverride, string EBisUserName, string EBisUserInitials, long WO_Service_ID, bool IsOvertime)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@tech_name", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@tech_name"].Value = TechnicianName;
			SpCommand.Parameters.Add("@log_in", SqlDbType.DateTime, 8);
			SpCommand.Parameters["@log_in"].Value = login;
			SpCommand.Parameters.Add("@log_out", SqlDbType.DateTime, 8);
			SpCommand.Parameters["@log_out"].Value = logout;
			SpCommand.Parameters.Add("@total_hours", SqlDbType.Float, 8);
			SpCommand.Parameters["@total_hours"].Value = TotalHours;
			SpCommand.Parameters.Add("@is_override", SqlDbType.Bit, 1);
			SpCommand.Parameters["@is_override"].Value = IsTimeOverride;
			SpCommand.Parameters.Add("@EBisUserName", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisUserName"].Value = EBisUserName;
			SpCommand.Parameters.Add("@EBisInitials", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisInitials"].Value = EBisUserInitials;
			SpCommand.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_service_id"].Value = WO_Service_ID;
			SpCommand.Parameters.Add("@is_overtime", SqlDbType.Bit, 1);
			SpCommand.Parameters["@is_overtime"].Value = IsOvertime;
			CalvaTia.Data.AccessSP.NonQuery(EBisGeneral_Record.dbString, "WO_TechLogs_Insert", SpCommand);
		}

		/// <summary>
		/// Override log row with hours only, no login or logout times; used by AddOverride.
		/// </summary>
		private void InsertTechLogRecord_ForTimeOverride(string TechnicianName, double TotalHours, string EBisUserName, string EBisUserInitials, long WO_Service_ID, bool IsOvertime)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@tech_name", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@tech_name"].Value = TechnicianName;
			SpCommand.Parameters.Add("@total_hours", SqlDbType.Float, 8);
			SpCommand.Parameters["@total_hours"].Value = TotalHours;
			SpCommand.Parameters.Add("@EBisUserName", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisUserName"].Value = EBisUserName;
			SpCommand.Parameters.Add("@EBisInitials", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisInitials"].Value = EBisUserInitials;
			SpCommand.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_service_id"].Value = WO_Service_ID;
			SpCommand.Parameters.Add("@is_overtime", SqlDbType.Bit, 1);
			SpCommand.Parameters["@is_overtime"].Value = IsOvertime;
			CalvaTia.Data.AccessSP.NonQuery(EBisGeneral_Record.dbString, "WO_TechLogs_Insert_ForOverride", SpCommand);
		}

		/// <summary>
		/// Override log row carrying a caller-supplied date string, converted when the DateTime
		/// parameter is sent; only AddAdvancedOverride uses it.
		/// </summary>
		private void InsertTechLogRecord_ForTimeOverride_Advanced(string TechnicianName, double TotalHours, string EBisUserName, string EBisUserInitials, long WO_Service_ID, string Date, bool IsOvertime)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@tech_name", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@tech_name"].Value = TechnicianName;
			SpCommand.Parameters.Add("@total_hours", SqlDbType.Float, 8);
			SpCommand.Parameters["@total_hours"].Value = TotalHours;
			SpCommand.Parameters.Add("@EBisUserName", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisUserName"].Value = EBisUserName;
			SpCommand.Parameters.Add("@EBisInitials", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@EBisInitials"].Value = EBisUserInitials;
			SpCommand.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_service_id"].Value = WO_Service_ID;
			SpCommand.Parameters.Add("@date", SqlDbType.DateTime, 8);
			SpCommand.Parameters["@date"].Value = Date;
			SpCommand.Parameters.Add("@is_ot", SqlDbType.Bit, 1);
			SpCommand.Parameters["@is_ot"].Value = IsOvertime;
			CalvaTia.Data.AccessSP.NonQuery(EBisGeneral_Record.dbString, "WO_TechLogs_Insert_ForOverride_Advanced", SpCommand);
		}

		/// <summary>
		/// Starts the clock: returns quietly if already running, checks permission and the item
		/// lock, refuses a technician already clocked into another item, then stores the login
		/// time, saves and raises Timer_Started.
		/// </summary>
		public void Timer_Start()
		{
			if (this.Time_Is_Active == true)
			{ // this item already has the timer active
				return;
			}

			// test if we can do this (can't if not the right tech that matches), if code is inspection code, AND admin code?
			try
			{
				this.CanStartStopTimer();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}

			if (this.bItemIsLocked)
			{
				throw new System.ApplicationException("db700");
			}

			// Any nonzero count of items the technician is logged into blocks a second login with
			// "db704".
			if (Service.ItemsTechIsLoggedInOn_NumberOf(EBisGeneral_Record.dbString, this.TechnicianName) != 0)
			{ // this tech is already logged onto another item, so we will not allow logging in until logging out
				throw new System.ApplicationException("db704");
			}


			// The login is taken from the database clock for the item's location, so Timer_Stop
			// measures against the same clock.
			DateTime login = Service.GetCurrentDateTime(EBisGeneral_Record.dbString, this.strLocationOfItem);
			this.Time_Is_Active = true;
			this.ds.Tables[0].Rows[0]["time_login"] = login; // set it manually, so that it's exactly in sync with membership
			this.IsDirty = true;
			this.SaveInfo();

			// events fire here
			try
			{
				this.Timer_Started(this.PrimaryKey);
			}
			catch (Exception)
			{
			}
			this.bTechCodeIsSet = false;
		}

		/// <summary>
		/// Returns the database's current time for a location. An empty result makes Parse fail
		/// with date still "", which falls back to local DateTime.Now; a non-empty result that
		/// cannot be parsed throws with the raw value added to the message.
		/// </summary>
		public static DateTime GetCurrentDateTime(string ConnectionString, string LocationID)
		{
			string date = "";
			try
			{
				SqlCommand scmd = new SqlCommand();
				scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
				scmd.Parameters["@loc_id"].Value = LocationID;
				date = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "System_GetCurrentDateTime", scmd);
				scmd.Dispose();
				scmd = null;
				return DateTime.Parse(date);
			}
			catch (Exception e1)
			{
				if (date != "")
				{
					throw new System.ApplicationException(e1.Message + "  DATE VALUE BEFORE PARSE = '" + date + "'", e1.InnerException);
				}
				else
				{
					return System.DateTime.Now; // use the system date-time just in case
				}
			}
		}

		/// <summary>
		/// Location used for timer timestamps; LoadInfo calls this after every load.
		/// </summary>
		public static string GetLocation(string ConnectionString, long WO_Service_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_service_id"].Value = WO_Service_ID;
			string Location = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_Service_GetLocation", scmd);
			scmd.Dispose();
			scmd = null;
			return Location;
		}


		/// <summary>
		/// Returns back a date (otherwise an empty string: "")
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="TechnicianName"></param>
		/// <returns></returns>
		public static string IsTechnicianLicenseExpired(string ConnectionString, string TechnicianName)
		{
			// Empty result means no expiry date was returned for this technician.
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechnicianName;
			string licenseexp = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_Service_IsTechExpired", scmd);
			scmd.Dispose();
			scmd = null;
			return licenseexp;
		}

		/// <summary>
		/// Run before logout to see if we need to do warning that user is still logged onto all items
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="TechnicianName"></param>
		/// <returns></returns>
		public static bool OnMultiItems_IsTech(string ConnectionString, string TechnicianName)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechnicianName;
			int NumberOfRecords = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_SERVICE_TIMEROUT_M001", scmd);
			scmd.Dispose();
			scmd = null;
			// Example: a count of 0 or 1 returns false; 2 or more returns true.
			if (NumberOfRecords <= 1)
			{ // The tech is logged onto at most one job
				return false;
			}
			else
			{ // the tech is logged onto more than one item
				return true;
			}
		}

		/// <summary>
		/// Stop the timer for ALL work orders, so we can allow for a SINGLE instance on login only
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="TechnicianName"></param>
		public static void OnMultiItems_LogoutOfAll(string ConnectionString, string TechnicianName, string EBisUser, string EBisInitials)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters.Add("@ebis_user", SqlDbType.VarChar, 50);
			scmd.Parameters.Add("@ebis_user_inits", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechnicianName;
			scmd.Parameters["@ebis_user"].Value = EBisUser;
			scmd.Parameters["@ebis_user_inits"].Value = EBisInitials;
			// Runs entirely in the database; any loaded Service instance keeps its old timer
			// columns until it is reloaded.
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_SERVICE_TIMEROUT_M002", scmd);
			scmd.Dispose();
			scmd = null;
		}

		/// <summary>
		/// Asks the database how newly worked hours split for this service. The first row's result
		/// column is read as "NOTHING", "ALL_OT" or "BOTH", with share and end-time columns for the
		/// split and a chk_ot_box_newday flag.
		/// </summary>
		private static DataTable Time_CheckOT(string ConnectionString, long ServiceID, double NewestHrsWorked)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			scmd.Parameters.Add("@newest_hrs_worked", SqlDbType.Float, 8);
			scmd.Parameters["@id"].Value = ServiceID;
			scmd.Parameters["@newest_hrs_worked"].Value = NewestHrsWorked;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_CheckOT", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		/// <summary>
		/// Stops the clock: permission and lock checks, hours from the stored login to the
		/// database's current time, an overtime split, updated totals and tech logs, one save, then
		/// the optional overtime prompt and Timer_Stopped.
		/// </summary>
		public void Timer_Stop()
		{
			if (this.Time_Is_Active == false)
			{ // this item already has the timer inactive
				return;
			}

			// test if we can do this (can't if not the right tech that matches), if code is inspection code, AND admin code?
			try
			{
				this.CanStartStopTimer();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}


			if (this.bItemIsLocked)
			{
				throw new System.ApplicationException("db700");
			}

			try
			{
				SqlCommand SpCommand2 = new SqlCommand();
				DateTime datetimelogout = Service.GetCurrentDateTime(EBisGeneral_Record.dbString, this.strLocationOfItem);
				// A missing login gives "" and Parse throws; the outer catch turns that into
				// "couldnotgetdate".
				DateTime datetimelogin = System.DateTime.Parse(this.ds.Tables[0].Rows[0]["time_login"].ToString());
				double HoursWorked = 0;
				SpCommand2.Parameters.Add("@StartTime", SqlDbType.DateTime, 8);
				SpCommand2.Parameters["@StartTime"].Value = datetimelogin;
				SpCommand2.Parameters.Add("@Now", SqlDbType.DateTime, 8);
				SpCommand2.Parameters["@Now"].Value = datetimelogout;
				HoursWorked = CalvaTia.Data.AccessSP.Double_SP(EBisGeneral_Record.dbString, "System_DateDiff_InHours", SpCommand2);
				// Hours are rounded to four places before the split so totals and logs agree.
				// Example: 2.123456 becomes 2.1235.
				HoursWorked = Math.Round(HoursWorked, 4);

				// Check if any OT this time around
				System.Data.DataTable dt = new System.Data.DataTable();
				dt = Service.Time_CheckOT(EBisGeneral_Record.dbString, this.PrimaryKey, HoursWorked);
				// An empty check table counts as NOTHING: all hours go to clock time, to overtime
				// only if the overtime flag is on, and one log row is tagged with that flag.
				if (dt.Rows.Count == 0 || (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "NOTHING"))
				{
					this.Time_Is_Active = false;
					this.Time_Hours = this.Time_Hours + HoursWorked; // add the new time to the old time value stored in the DB
					this.ds.Tables[0].Rows[0]["time_login"] = System.DBNull.Value; // clear out login value to tell user is NOT on
					if (this.Time_Hours_Overtime_IsActive)
					{
						this.Time_Hours_Overtime = this.Time_Hours_Overtime + HoursWorked; // add ot hours worked
					}

					string UserName = this.objTechAccess.UserName;
					string UserInit = this.objTechAccess.Initials;
					if (this.bTechCodeIsSet && this.UseTechCodes)
					{
						UserName = this.objTechCodeInfo.UserName;
						UserInit = this.objTechCodeInfo.Initials;
					}
					this.InsertTechLogRecord(this.TechnicianName, datetimelogin, datetimelogout, HoursWorked, false, UserName, UserInit, this.PrimaryKey, this.Time_Hours_Overtime_IsActive);
					this.IsDirty = true;
					this.SaveInfo();
				}
				else if (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "ALL_OT")
				{
					this.Time_Is_Active = false;
					this.Time_Hours = this.Time_Hours + HoursWorked; // add the new time to the old time value stored in the DB
					this.ds.Tables[0].Rows[0]["time_login"] = System.DBNull.Value; // clear out login value to tell user is NOT on
					this.Time_Hours_Overtime = this.Time_Hours_Overtime + HoursWorked; // add ot hours worked

					string UserName = this.objTechAccess.UserName;
					string UserInit = this.objTechAccess.Initials;
					if (this.bTechCodeIsSet && this.UseTechCodes)
					{
						UserName = this.objTechCodeInfo.UserName;
						UserInit = this.objTechCodeInfo.Initials;
					}
					this.InsertTechLogRecord(this.TechnicianName, datetimelogin, datetimelogout, HoursWorked, false, UserName, UserInit, this.PrimaryKey, true);
					this.IsDirty = true;
					this.SaveInfo();
				}
				else if (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "BOTH")
				{
					double Reg_HrsWorked = System.Math.Round(Convert.ToDouble(dt.Rows[0]["reg_hrs_wrk_instance"]), 4);
					double OT_HrsWorked = System.Math.Round(Convert.ToDouble(dt.Rows[0]["ot_hrs_wrk_instance"]), 4);
					bool CalculatedTimeInAccurately = false;
					DateTime Reg_SetDateTimeOut = new DateTime();
					DateTime OT_SetDateTimeOut = new DateTime();
					// Column names are read exactly as the procedure returns them, including
					// "ot_hrs_end_datettime". Accurate times are used only when both end times are
					// present.
					if ((dt.Rows[0]["reg_hrs_end_datetime"] != System.DBNull.Value) && (dt.Rows[0]["ot_hrs_end_datettime"] != System.DBNull.Value))
					{
						// we CAN use the accurate time-in values
						// must set BOTH a string and a variable this way in order to keep accuracy of time, not just value
						CalculatedTimeInAccurately = true;
						// Accurate path: the regular log runs from login to the regular end, and
						// the overtime log runs from there to the overtime end.
						Reg_SetDateTimeOut = System.DateTime.Parse(dt.Rows[0]["reg_hrs_end_datetime"].ToString());
						OT_SetDateTimeOut = System.DateTime.Parse(dt.Rows[0]["ot_hrs_end_datettime"].ToString());
					}

					this.ds.Tables[0].Rows[0]["time_login"] = System.DBNull.Value; // clear out login value to tell user is NOT on
					this.Time_Is_Active = false;
					this.Time_Hours = this.Time_Hours + HoursWorked;
					this.Time_Hours_Overtime = this.Time_Hours_Overtime + OT_HrsWorked;

					string UserName = this.objTechAccess.UserName;
					string UserInit = this.objTechAccess.Initials;
					if (this.bTechCodeIsSet && this.UseTechCodes)
					{
						UserName = this.objTechCodeInfo.UserName;
						UserInit = this.objTechCodeInfo.Initials;
					}
					if (CalculatedTimeInAccurately)
					{
						// both are ACCURATELY calculated
						this.InsertTechLogRecord(this.TechnicianName, datetimelogin, Reg_SetDateTimeOut, Reg_HrsWorked, false, UserName, UserInit, this.PrimaryKey, false);
						this.InsertTechLogRecord(this.TechnicianName, Reg_SetDateTimeOut, OT_SetDateTimeOut, OT_HrsWorked, false, UserName, UserInit, this.PrimaryKey, true);
					}
					else
					{
						// both are LAZILY calculated...
						this.InsertTechLogRecord(this.TechnicianName, datetimelogin, datetimelogout, Reg_HrsWorked, false, UserName, UserInit, this.PrimaryKey, false);
						this.InsertTechLogRecord(this.TechnicianName, datetimelogin, datetimelogout, OT_HrsWorked, false, UserName, UserInit, this.PrimaryKey, true);
					}
					this.IsDirty = true;
					this.SaveInfo();
				}

				// Checked whatever result came back, so the prompt can fire even for NOTHING.
				if (dt.Rows.Count != 0 && Convert.ToBoolean(dt.Rows[0]["chk_ot_box_newday"]))
				{
					if (this.MayWantToCheckOTBox != null) this.MayWantToCheckOTBox();
				}

				SpCommand2.Dispose();
				SpCommand2 = null;

				// timer stopped events fire here
				try
				{
					this.Timer_Stopped(this.PrimaryKey);
				}
				catch (Exception)
				{
				}
				this.bTechCodeIsSet = false;
			}
			catch (Exception e1)
			{
				// attempt to format the message to not be so long
				string lwr = e1.Message.ToLower();
				// Every failure, saves and log writes included, is rethrown; a message containing
				// "valid datetime" in lower case becomes the short "couldnotgetdate".
				if (lwr.IndexOf("valid datetime") != -1) // pos is -1 when NOT found
				{ // then this error is relevant to "valid datetime" string		
					throw new System.ApplicationException("couldnotgetdate");
				}
				else
				{ // display the whole message
					throw new System.ApplicationException(e1.Message, e1.InnerException);
				}
			}
		}

		/// <summary>
		/// Static override driven by an inspection code: the code must have tech inspection access
		/// ("sec108"), then a temporary instance adds hours to the override and, if IsOvertime, to
		/// overtime, saves, and logs under the code's user name and initials. It returns false only
		/// when the service is not found; overtime comes from the argument alone, with no overtime
		/// check.
		/// </summary>
		public static bool AddAdvancedOverride(string ConnectionString, string UserName, string LocationID, long WO_Service_ID, double TimeToAdd, string Date, string InspectionCode, bool IsOvertime)
		{
			// Need to do security checks here because this is static, and security is loaded in Overall Add Time Override routine
			bool PassedSecurityCheck = true;
			if (!LanraRel.Config.Users.DoesCodeHaveTechInspectionAccess(ConnectionString, InspectionCode))
			{
				PassedSecurityCheck = false;
				throw new System.ApplicationException("sec108");
			}

			try
			{
				// Constructing the temporary instance also sets the static connection string to
				// this call's value. The override setters still check item and base locks, and a
				// throw from them is rewrapped below.
				Service objService = new Service(ConnectionString, UserName, LocationID);
				objService.Load(WO_Service_ID);
				if (objService.DidFindRecord)
				{
					objService.bTechCodeIsSet = true;
					objService.UseTechCodes = false;
					objService.Time_Hours_Override = objService.Time_Hours_Override + TimeToAdd;
					if (IsOvertime)
					{
						objService.Time_Hours_Overtime = objService.Time_Hours_Overtime + TimeToAdd;
					}
					objService.SaveInfo();

					// "advanced override" must be separate, to select correct dates
					objService.InsertTechLogRecord_ForTimeOverride_Advanced(objService.TechnicianName, TimeToAdd, Config.Users.GetUserNameFromInspectorCode(ConnectionString, InspectionCode), Config.Users.GetInitialsFromInspectorCode(ConnectionString, InspectionCode), WO_Service_ID, Date, IsOvertime);
					PassedSecurityCheck = true;
				}
				else
				{
					PassedSecurityCheck = false;
				}
				objService.DisposeEverything();
				objService = null;
			}
			catch (Exception e1)
			{
				PassedSecurityCheck = false;
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}

			return PassedSecurityCheck;
		}


		public void AddOverride(double TimeToAdd)
		{
			this.AddOverride(TimeToAdd, false, "", "");
		}

		/// <summary>
		/// Adds manually entered hours after the override permission and lock checks, splitting by
		/// the same overtime result as Timer_Stop, then logs hours-only rows, saves, raises
		/// Added_Override and clears the code flag.
		/// </summary>
		public void AddOverride(double TimeToAdd, bool IsAdvancedOverride, string Date, string InspectionCode)
		{
			// test if we can do this (can't if not the right tech that matches), if code is inspection code, AND admin code?
			try
			{
				this.CanAddOverride();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}


			if (this.bItemIsLocked)
			{
				throw new System.ApplicationException("db700");
			}

			// Rounding before the overtime query keeps the stored totals and log rows to four
			// decimal places.
			TimeToAdd = System.Math.Round(TimeToAdd, 4);

			// Check if any OT this time around
			System.Data.DataTable dt = new System.Data.DataTable();
			dt = Service.Time_CheckOT(EBisGeneral_Record.dbString, this.PrimaryKey, TimeToAdd);
			if (dt.Rows.Count == 0 || (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "NOTHING"))
			{
				this.Time_Hours_Override = this.Time_Hours_Override + TimeToAdd;
				if (this.Time_Hours_Overtime_IsActive)
				{
					this.Time_Hours_Overtime = this.Time_Hours_Overtime + TimeToAdd;
				}

				string UserName = this.objTechAccess.UserName;
				string UserInit = this.objTechAccess.Initials;
				if (this.bTechCodeIsSet && this.UseTechCodes)
				{
					UserName = this.objTechCodeInfo.UserName;
					UserInit = this.objTechCodeInfo.Initials;
				}
				this.InsertTechLogRecord_ForTimeOverride(this.TechnicianName, TimeToAdd, UserName, UserInit, this.PrimaryKey, this.Time_Hours_Overtime_IsActive);
				this.IsDirty = true;
				this.SaveInfo();
			}
			else if (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "ALL_OT")
			{
				this.Time_Hours_Override = this.Time_Hours_Override + TimeToAdd;
				this.Time_Hours_Overtime = this.Time_Hours_Overtime + TimeToAdd; // add ot hours worked

				string UserName = this.objTechAccess.UserName;
				string UserInit = this.objTechAccess.Initials;
				if (this.bTechCodeIsSet && this.UseTechCodes)
				{
					UserName = this.objTechCodeInfo.UserName;
					UserInit = this.objTechCodeInfo.Initials;
				}
				this.InsertTechLogRecord_ForTimeOverride(this.TechnicianName, TimeToAdd, UserName, UserInit, this.PrimaryKey, true);
				this.IsDirty = true;
				this.SaveInfo();
			}
			else if (dt.Rows.Count != 0 && dt.Rows[0]["result"].ToString() == "BOTH")
			{
				double Reg_TimeToAdd = System.Math.Round(Convert.ToDouble(dt.Rows[0]["reg_hrs_wrk_instance"]), 4);
				double OT_TimeToAdd = System.Math.Round(Convert.ToDouble(dt.Rows[0]["ot_hrs_wrk_instance"]), 4);
				this.Time_Hours_Override = this.Time_Hours_Override + TimeToAdd;
				this.Time_Hours_Overtime = this.Time_Hours_Overtime + OT_TimeToAdd; // add ot hours worked

				string UserName = this.objTechAccess.UserName;
				string UserInit = this.objTechAccess.Initials;
				if (this.bTechCodeIsSet && this.UseTechCodes)
				{
					UserName = this.objTechCodeInfo.UserName;
					UserInit = this.objTechCodeInfo.Initials;
				}
				this.InsertTechLogRecord_ForTimeOverride(this.TechnicianName, Reg_TimeToAdd, UserName, UserInit, this.PrimaryKey, false);
				this.InsertTechLogRecord_ForTimeOverride(this.TechnicianName, OT_TimeToAdd, UserName, UserInit, this.PrimaryKey, true);
				this.IsDirty = true;
				this.SaveInfo();
			}
			// event fires off here
			try
			{
				this.Added_Override(this.PrimaryKey);
			}
			catch (Exception)
			{
			}
			this.bTechCodeIsSet = false;
		}

		/// <summary>
		/// Override with explicit in and out times where the caller chooses overtime; no overtime
		/// check runs. Hours change in memory, the time-stamped log is written, then the row is
		/// saved.
		/// </summary>
		public void AddOverride_Detailed(DateTime timeIn, DateTime timeOut, double TimeToAdd, bool IsOvertime)
		{
			try
			{
				this.CanAddOverride();
			}
			catch (Exception e1)
			{
				throw new System.ApplicationException(e1.Message, e1.InnerException);
			}
			if (this.bItemIsLocked)
			{
				throw new System.ApplicationException("db700");
			}

			this.Time_Hours_Override = this.Time_Hours_Override + TimeToAdd;
			if (IsOvertime)
			{
				this.Time_Hours_Overtime = this.Time_Hours_Overtime + TimeToAdd;
			}

			string UserName = this.objTechAccess.UserName;
			string EBisInitials = this.objTechAccess.Initials;
			if (this.bTechCodeIsSet && this.UseTechCodes)
			{
				UserName = this.objTechCodeInfo.UserName;
				EBisInitials = this.objTechCodeInfo.Initials;
			}

			// TIME STAMPED SP
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters.Add("@tech_name", SqlDbType.VarChar, 50);
			SpCommand.Parameters.Add("@log_in", SqlDbType.DateTime, 8);
			SpCommand.Parameters.Add("@log_out", SqlDbType.DateTime, 8);
			SpCommand.Parameters.Add("@total_hours", SqlDbType.Float, 8);
			SpCommand.Parameters.Add("@EBisUserName", SqlDbType.VarChar, 50);
			SpCommand.Parameters.Add("@EBisInitials", SqlDbType.VarChar, 50);
			SpCommand.Parameters.Add("@is_ot", SqlDbType.Bit, 1);

			SpCommand.Parameters["@wo_service_id"].Value = this.PrimaryKey;
			SpCommand.Parameters["@tech_name"].Value = this.TechnicianName;
			SpCommand.Parameters["@log_in"].Value = timeIn;
			SpCommand.Parameters["@log_out"].Value = timeOut;
			SpCommand.Parameters["@total_hours"].Value = TimeToAdd;
			SpCommand.Parameters["@EBisUserName"].Value = UserName;
			SpCommand.Parameters["@EBisInitials"].Value = EBisInitials;
			SpCommand.Parameters["@is_ot"].Value = IsOvertime;

			CalvaTia.Data.AccessSP.NonQuery(EBisGeneral_Record.dbString, "WO_TechLogs_AddDetailedOverride", SpCommand);
			this.IsDirty = true;
			this.SaveInfo();
			// event fires off here
			try
			{
				this.Added_Override(this.PrimaryKey);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Any positive count for the estimate and technician pair returns true.
		/// </summary>
		public static bool IsTechnicianOnItem(string ConnectionString, long WO_Estimate_ID, string TechnicianName)
		{
			bool bResult = false;

			// Do not allow adding a tech if it's already there and the tech is on the clock
			// This effectively stops someone from checking a tech in twice

			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			SpCommand.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@tech"].Value = TechnicianName;

			long recordCount = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Service_IsTechOnItem", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;

			if (recordCount > 0) // if one item is returned in set
			{
				bResult = true;
			}
			else
			{
				bResult = false;
			}
			return bResult;
		}

		public static DataTable ListTechsForItem_Simple(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_ListTechsForItem", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}


		/// <summary>
		/// Looks up a service id from technician and estimate; LoadInfo uses it to reload a row it
		/// has just inserted.
		/// </summary>
		public static long GetServiceID(string ConnectionString, string TechName, long WO_Estimate_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechName;
			scmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
			scmd.Parameters["@fid"].Value = WO_Estimate_ID;
			long TechID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Service_GetTechID", scmd);
			scmd.Dispose();
			scmd = null;
			return TechID;
		}

		/// <summary>
		/// AddNew treats 0 from this lookup as no existing service for the pair.
		/// </summary>
		public static long GetIDForTechnician(string ConnectionString, long WO_Estimate_ID, string TechnicianName)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			SpCommand.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			SpCommand.Parameters["@tech"].Value = TechnicianName;
			long TechID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Service_GetID_FromItemNumID", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
			return TechID;
		}

		public static long Get_Estimate_ID(string ConnectionString, long WO_Service_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			scmd.Parameters["@id"].Value = WO_Service_ID;
			long EstimeateID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Service_GetEstimateID", scmd);
			scmd.Dispose();
			scmd = null;
			return EstimeateID;
		}


		/// <summary>
		/// Runs at once against the database; the Is_Lead_Technician setter passes its own key as
		/// the row to leave alone.
		/// </summary>
		public static void UnsetLeadTechnicianForItem(string ConnectionString, long WO_Estimate_ID, long WO_Service_ID_ThatIsNowLead)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			SpCommand.Parameters.Add("@donotdo_service_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@donotdo_service_id"].Value = WO_Service_ID_ThatIsNowLead;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Service_ClearLeadTechsForItem", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
		}

		/// <summary>
		/// LoadInfo uses a result of 0 to make a new technician lead.
		/// </summary>
		public static int NumberOfTechsForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			int Hours = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Service_NumberOfTechsForItem", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
			return Hours;
		}

		public static DataTable ItemsTechIsLoggedInOn(string ConnectionString, string TechnicianName)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechnicianName;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_InstancesForTech", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		/// <summary>
		/// Resolves the user id to a name, then uses the name-based overload.
		/// </summary>
		public static DataTable ItemsTechIsLoggedInOn(string ConnectionString, long User_ID)
		{
			string TechnicianName = LanraRel.Config.Users.GetUserName(ConnectionString, User_ID);
			return LanraRel.Records.WO.Service.ItemsTechIsLoggedInOn(ConnectionString, TechnicianName);
		}

		/// <summary>
		/// Timer_Start blocks a login whenever this is not exactly 0.
		/// </summary>
		public static double ItemsTechIsLoggedInOn_NumberOf(string ConnectionString, string TechnicianName)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = TechnicianName;
			double Instances = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "WO_Service_NumInstancesForTech", scmd);
			scmd.Dispose();
			scmd = null;
			return Instances;
		}

		public static double TotalHoursWorkedForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			double Hours = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "WO_Service_TotalHoursForItem", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
			return Hours;
		}

		/// <summary>
		/// Starts from the item lock and the work-order lock, then asks whether this user may edit
		/// inspected records, with the repair-order case passed in. Only the first returned flag is
		/// used, and it can clear the item lock only when the work order itself is not locked.
		/// Example: item locked, work order open, permission true gives unlocked.
		/// </summary>
		public void UpdateIfItemLocked()
		{
			// Method for determining if Item or Work Order is Locked or not for editing
			// Different from other "IsLocked" variables in standard code
			this.bItemIsLocked = LanraRel.Records.WO.Estimate.ShouldItemBeLocked(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate);
			this.bWO_IsLocked = Service.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, this.PrimaryKey);

			// there is another bool to be considered for Repair Orders, as can edit regardless of inspection locked...
			bool bIsRO = Service.IsServiceRecord_OnRepairOrder(EBisGeneral_Record.dbString, this.PrimaryKey);
			bool[] bTechInspecResults = LanraRel.Config.Users.CanUserEditWhenInspected(EBisGeneral_Record.dbString, this.objSec.UserName, false, bIsRO);
			bool bResult = bTechInspecResults[0];

			if (!this.bWO_IsLocked)
			{
				if (bResult)
				{ // current user does have abilities
					this.bItemIsLocked = false;
				}
			}
		}

		public bool Get_ItemIsLocked
		{
			get
			{
				return this.bItemIsLocked;
			}
		}

		public bool Get_WOIsLocked
		{
			get
			{
				return this.bWO_IsLocked;
			}
		}

		public bool Get_UsingTechnicianCodes
		{
			get
			{
				return this.UseTechCodes;
			}
		}

		/// <summary>
		/// Delete uses this to choose the security section, and UpdateIfItemLocked passes it to the
		/// inspected-edit permission lookup.
		/// </summary>
		public static bool IsServiceRecord_OnRepairOrder(string ConnectionString, long WO_Service_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_service_id"].Value = WO_Service_ID;
			bool bIsOnRO = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Service_IsItemOnRO", scmd);
			scmd.Dispose();
			scmd = null;
			return bIsOnRO;
		}

		/// <summary>
		/// Keyed by service id, unlike the estimate-based check AddNew uses.
		/// </summary>
		public static bool ShouldWorkOrderBeLocked(string ConnectionString, long WO_Service_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_service_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_service_id"].Value = WO_Service_ID;
			bool bIsInspected = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Service_ShouldWOBeLocked", scmd);
			scmd.Dispose();
			scmd = null;
			return bIsInspected;
		}

		public static int NumberOfActiveTechs(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			int NumberTechs = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Service_ActiveTechsForItem", scmd);
			scmd.Dispose();
			scmd = null;
			return NumberTechs;
		}

		/// <summary>
		/// Returns one LESS than actual, since it never sets to 0 (user, so 1 is returned)
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="WO_Overview_ID"></param>
		/// <returns></returns>
		public static int NumberOfActiveTechs_ForWO(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
			int NumberTechs = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Service_ActiveTechsForWO", scmd);
			scmd.Dispose();
			scmd = null;
			return NumberTechs;
		}

		public static System.Data.DataTable ActiveTimers(string ConnectionString, string Indiv_LocationID, bool DoAllLocations)
		{
			string commandtext = "WO_Service_ActiveTimers_AllLoc";
			SqlCommand scmd = new SqlCommand();
			if (!DoAllLocations)
			{
				commandtext = "WO_Service_ActiveTimers_SingleLoc";
				scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
				scmd.Parameters["@loc_id"].Value = Indiv_LocationID;
			}
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, commandtext, scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		public static System.Data.DataSet ActiveTimers_FullScreen(string ConnectionString, string LocationID, bool ViewAll)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			scmd.Parameters.Add("@view_all", SqlDbType.Bit, 1);
			scmd.Parameters["@loc_id"].Value = LocationID;
			scmd.Parameters["@view_all"].Value = ViewAll;
			DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "WO_Service_ActiveTimers_FullScreen", scmd);
			scmd.Dispose();
			scmd = null;
			return ds;
		}

		/// <summary>
		/// Returns a data table that contains techs that have timers INACTIVE
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="Indiv_LocationID"></param>
		/// <param name="DoAllLocations"></param>
		/// <returns></returns>
		public static System.Data.DataTable ActiveTimers_NotActive(string ConnectionString, string Indiv_LocationID, bool DoAllLocations)
		{
			// Unlike ActiveTimers, one procedure handles both cases, so the location id is sent
			// even when @AllLocs is true.
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			SpCommand.Parameters.Add("@AllLocs", SqlDbType.Bit, 1);
			SpCommand.Parameters["@loc_id"].Value = Indiv_LocationID;
			SpCommand.Parameters["@AllLocs"].Value = DoAllLocations;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_ActiveTimers_Inactive", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
			return dt;
		}

		/// <summary>
		/// Returns text built by the procedure for the item range given by FirstItem and LastItem,
		/// with times left out when DoNotGetTimes is set.
		/// </summary>
		public static string GetTechnicianTimeInfo(string ConnectionString, long WO_Overview_ID, int FirstItem, int LastItem, bool DoNotGetTimes)
		{
			SqlCommand SpCommand = new SqlCommand();
			SpCommand.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			SpCommand.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
			SpCommand.Parameters.Add("@first_item", SqlDbType.Int, 4);
			SpCommand.Parameters["@first_item"].Value = FirstItem;
			SpCommand.Parameters.Add("@last_item", SqlDbType.Int, 4);
			SpCommand.Parameters["@last_item"].Value = LastItem;
			SpCommand.Parameters.Add("@no_times", SqlDbType.Bit, 1);
			SpCommand.Parameters["@no_times"].Value = DoNotGetTimes;
			string TechString = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_Invoice_GetTechTimesForLaborKit", SpCommand);
			SpCommand.Dispose();
			SpCommand = null;
			return TechString;
		}

		public static System.Data.DataTable GetHoursWorked_ByGroup(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_GetTechTimes_ByGroup", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		public static System.Data.DataTable GetActiveTimersForTech(string ConnectionString, string Technician)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@tech", SqlDbType.VarChar, 50);
			scmd.Parameters["@tech"].Value = Technician;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_ListAllActiveForTech", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		public static string GetHrsExceededWarning(string ConnectionString, string LocID, long WOEstID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			scmd.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			scmd.Parameters["@loc_id"].Value = LocID;
			scmd.Parameters["@wo_estimate_id"].Value = WOEstID;
			string ComboString = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_WarningCloseToExceedEst", scmd);
			scmd.Dispose();
			scmd = null;
			return ComboString;
		}

		/// <summary>
		/// The shape of the returned table decides the result: two columns mean a general account,
		/// with each row's second column added as its own line to ListOfUsersOnJobs, and one column
		/// means the first row's value becomes Service_ID. Any other shape, or no rows, leaves the
		/// defaults set below.
		/// </summary>
		public static stctUsersLoggedIn GetUsersLoggedIn_ForLogout(string ConnectionString, string Username, string LocationID)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			scmd.Parameters["@username"].Value = Username;
			scmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			scmd.Parameters["@loc_id"].Value = LocationID;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Service_IsUserLoggedIn_WhenLoggingOut", scmd);
			scmd.Dispose();
			scmd = null;

			stctUsersLoggedIn MyStack = new stctUsersLoggedIn();
			MyStack.IsGeneralAccount = false;
			MyStack.ListOfUsersOnJobs = "";
			MyStack.Service_ID = 0;
			MyStack.Username = Username;

			if (dt.Columns.Count == 2)
			{ // May be multiple records, of general account!

				MyStack.IsGeneralAccount = true;
				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						// just append each and everything, since we're only displaying the username
						MyStack.ListOfUsersOnJobs = CalvaTia.Formatting.Formatting.AddLineToString(MyStack.ListOfUsersOnJobs, dt.Rows[i][1].ToString());
					}
				}
			}
			else if (dt.Columns.Count == 1)
			{

				MyStack.IsGeneralAccount = false;
				if (dt.Rows.Count > 0)
				{
					MyStack.Service_ID = Convert.ToInt64(dt.Rows[0][0]);
				}
			}
			dt.Dispose();
			dt = null;

			return MyStack;
		}


		public static System.Data.DataTable TechLogDelete_List(string dbString, string TechName, string StartDate, string EndDate)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			scmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
			scmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
			scmd.Parameters["@username"].Value = TechName;
			// The date strings are converted when the DateTime parameters are sent, so a text that
			// is not a date fails at execution.
			scmd.Parameters["@start_date"].Value = StartDate;
			scmd.Parameters["@end_date"].Value = EndDate;
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(dbString, "WO_TECHLOGS_ADJUST_LIST", scmd);
			scmd.Dispose();
			scmd = null;
			return dt;
		}

		public static double TechLog_OverrideHrsForDay(string dbString, long UserID, string Date)
		{
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			scmd.Parameters.Add("@date", SqlDbType.DateTime, 8);
			scmd.Parameters["@user_id"].Value = UserID;
			scmd.Parameters["@date"].Value = Date;
			double OvserrideHrs = CalvaTia.Data.AccessSP.Double_SP(dbString, "WO_TechLogs_OverridesForDay", scmd);
			scmd.Dispose();
			scmd = null;
			return OvserrideHrs;
		}

		/// <summary>
		/// Returns back the username of the tech that we modified
		/// </summary>
		/// <param name="dbString"></param>
		/// <param name="EBisUserID"></param>
		/// <param name="recordToDeleteID"></param>
		/// <param name="adjustWO"></param>
		/// <returns></returns>
		public static string TechLogDelete_ActualDelete(string dbString, long EBisUserID, long recordToDeleteID, bool adjustWO, bool ClearItemForTech)
		{
			// adjustWO and ClearItemForTech go to the procedure as bit flags; the returned name is
			// the technician whose log was removed.
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@ebis_user", SqlDbType.BigInt, 8);
			scmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			scmd.Parameters.Add("@clear_item_tech", SqlDbType.Bit, 1);
			scmd.Parameters.Add("@adjust_wo_time", SqlDbType.Bit, 1);
			scmd.Parameters["@ebis_user"].Value = EBisUserID;
			scmd.Parameters["@id"].Value = recordToDeleteID;
			scmd.Parameters["@clear_item_tech"].Value = ClearItemForTech;
			scmd.Parameters["@adjust_wo_time"].Value = adjustWO;
			string username = CalvaTia.Data.AccessSP.String_SP(dbString, "WO_TECHLOGS_ADJUST_DELETE", scmd);
			scmd.Dispose();
			scmd = null;
			return username;
		}

		/// <summary>
		/// Returns a string with the technician's code, if remove flag is used
		/// </summary>
		/// <param name="dbString"></param>
		/// <param name="WOServiceId"></param>
		/// <param name="isRemove"></param>
		/// <param name="Technician"></param>
		/// <returns></returns>
		public static string OnTheJobTraining_AddRemove(string dbString, long WOServiceId, bool isRemove, string Technician)
		{
			// Passes the service id, the add or remove flag and the technician to one procedure
			// and returns its text as is.
			SqlCommand scmd = new SqlCommand();
			scmd.Parameters.Add("@svc_id", SqlDbType.BigInt, 8);
			scmd.Parameters.Add("@is_remove", SqlDbType.Bit, 1);
			scmd.Parameters.Add("@technician", SqlDbType.VarChar, 50);
			scmd.Parameters["@svc_id"].Value = WOServiceId;
			scmd.Parameters["@is_remove"].Value = isRemove;
			scmd.Parameters["@technician"].Value = Technician;

			string RetVal = CalvaTia.Data.AccessSP.String_SP(dbString, "OnTheJob_AddRemove", scmd);
			scmd.Dispose();
			scmd = null;
			return RetVal;
		}

		#endregion
		// end Actions
	}
}
