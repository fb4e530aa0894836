/*
 * Wraps one row of the WO_Parts table, held as ds.Tables[0].Rows[0] of the EBisGeneral_Record
 * base, for a work order or repair order part. Load fills the row through a stored procedure. Most
 * property setters check lock and permission state before marking the record dirty. SaveInfo
 * writes changes back through a SqlCommandBuilder and then logs request-status and part-number
 * changes, moves PO destinations and refreshes the parts-kit overview. AddNew builds a new row,
 * optionally pulling cost and inspection data from serialized or non-serialized stock and
 * deducting it, while Delete and Delete_AndReaddToStock remove the row and can return the used
 * quantity to stock first. The static members are thin stored-procedure wrappers for lists, counts
 * and lookups, plus one routine that thins duplicate PO rows out of part listings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Formatting;
using CalvaTia.Text;
using LanraRel;
using LanraRel.Records.MasterParts;
using LanraRel.Security;
using LanraRel.Config;
using CalvaTia.Math;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// The base class supplies ds, da, dbString, lngUserID, the IsLoaded, IsDirty, WillInsert,
	/// WillDelete and DidInsert flags, and the shared NewPKeyVal used throughout. The instance code
	/// reads and writes ds.Tables[0].Rows[0] as the current record.
	/// </summary>
	public class Parts : EBisGeneral_Record
	{
		//***EVENTS
		private InsertedRecord Inserted_Record_Event;
		public event InsertedRecord Inserted_Record
		{
			add {Inserted_Record_Event += value;}
			remove {Inserted_Record_Event -= value;}
		}
		/// <summary>
		/// Backing delegate for Updated_Record, raised by SaveInfo after a plain update with the
		/// row's id. SaveInfo catches the NullReferenceException the call throws when no handler is
		/// attached.
		/// </summary>
		private UpdatedRecord Updated_Record_Event;
		public event UpdatedRecord Updated_Record
		{
			add {Updated_Record_Event += value;}
			remove {Updated_Record_Event -= value;}
		}
		/// <summary>
		/// Backing delegate for Deleted_Record, raised by SaveInfo after a delete with the id that
		/// Delete placed in NewPKeyVal.
		/// </summary>
		private DeletedRecord Deleted_Record_Event;
		public event DeletedRecord Deleted_Record
		{
			add {Deleted_Record_Event += value;}
			remove {Deleted_Record_Event -= value;}
		}

		/// <summary>
		/// Raised at the end of UpdatePartsKitOverviewRecord, after WO_Parts_UpdatePKitOV has run.
		/// Any exception from the call, including the one thrown when no handler is attached, is
		/// swallowed there.
		/// </summary>
		private GeneralDelegate Updated_PartKitOverviewRecord_Event;
		public event GeneralDelegate Updated_PartKitOverviewRecord
		{
			add {Updated_PartKitOverviewRecord_Event += value;}
			remove {Updated_PartKitOverviewRecord_Event -= value;}
		}
		/// <summary>
		/// Raised by the Kit_Overview_UseSpecificPrice setter when a kit overview row stops using a
		/// specified price and its retail is recomputed from the kit.
		/// </summary>
		private GeneralDelegate Updated_KitOverviewPricingMethod_Event;
		public event GeneralDelegate Updated_KitOverviewPricingMethod
		{
			add {Updated_KitOverviewPricingMethod_Event += value;}
			remove {Updated_KitOverviewPricingMethod_Event -= value;}
		}
		//***

		private string tblName;
		/// <summary>
		/// User name written into added_by on new rows and passed to the delete log and to
		/// Security_Base when SetSecurityObject rebuilds it.
		/// </summary>
		private string strUserName="";
		/// <summary>
		/// Security object for the WO or RO parts section. It supplies CanEdit, CanCreate,
		/// CanDelete and CanEditWhenInspected, the user name for stock and history calls, and
		/// LogDatabaseTransaction.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;
		/// <summary>
		/// Permission results fetched once in the constructor. SetSecurityObject does not refresh
		/// them, so a change of location keeps the values of the first user check.
		/// </summary>
		private bool bCanUserAddPart;
		private bool bCanUserDeduct;
		private bool bCanUserEditMParts;
		/// <summary>
		/// True when edits to this part must be refused. Set only by UpdateIfItemLocked, and
		/// checked first by most setters, Delete and Delete_AndReaddToStock.
		/// </summary>
		private bool bItemIsLocked;
		private bool bWO_IsLocked;
		/// <summary>
		/// When true, AddNew skips the CanCreate check. The bCanUserAddPart and deduct checks still
		/// apply.
		/// </summary>
		private bool bOverrideSec;

		/// <summary>
		/// Location used for stock lookups in ActuallyAddNew and for usage and history entries.
		/// </summary>
		private string strLocID;
		/// <summary>
		/// Chooses how non-serialized stock is found and costed in ActuallyAddNew: by Stock_ID with
		/// the stock record's cost when true, or by part number with the master part's general cost
		/// when false.
		/// </summary>
		private bool bUseIndivInspection;
		private bool bIsRO;
		/// <summary>
		/// Snapshots taken at the end of LoadInfo. SaveInfo compares the current PartNumber and
		/// RequestStatus against them to decide whether to write history or status-log entries.
		/// </summary>
		private string strLoadedPartNumber="";
		private string strLoadedRequestStatus="";

		private bool bUseSimplePKitDescrip;
		/// <summary>
		/// Estimate id at load time. SaveInfo compares it with the current fid to detect a move to
		/// another item and then calls UpdatePartsDestinationsOnPO.
		/// </summary>
		private long loadedEstID;

		/// <summary>
		/// Set by the caller before Delete to also write a History_DeleteLog entry. It is cleared
		/// after that entry and on every load.
		/// </summary>
		public string REASON_FOR_DELETING="";

		/// <summary>
		/// Takes the simple parts-kit description setting directly. The other constructor reads it
		/// from Options for the location.
		/// </summary>
		public Parts(string ConnectionString, string UserName, string LocationID, bool UseIndivInspection, bool UseSimplePKitDescrip, bool IsRepairOrder)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			strUserName = UserName;
			Set_UserID(UserName);
			tblName = "WO_Parts";
			strLocID = LocationID;
			bUseIndivInspection = UseIndivInspection;
			bIsRO = IsRepairOrder;
			this.bUseSimplePKitDescrip = UseSimplePKitDescrip;

			// The section starts as WorkOrder_Parts and switches to RepairOrder_Parts for repair
			// orders. Permissions from objSec therefore depend on IsRepairOrder.
			EBis_Sections eSec = EBis_Sections.MasterVendors;
			eSec = EBis_Sections.WorkOrder_Parts;
			if(IsRepairOrder)
				eSec = EBis_Sections.RepairOrder_Parts;

			objSec = new Security_Base(ConnectionString, UserName, eSec);
			// Each call goes to the database at construction. The results live in the b* fields
			// for the object's lifetime.
			bCanUserAddPart = Users.CanUserAddPartToWORO(ConnectionString, UserName, IsRepairOrder, true);
			bCanUserDeduct = Users.CanUserDeductPartFromWORO(ConnectionString, UserName, IsRepairOrder);
			bCanUserEditMParts = Users.CanUserEditMParts(ConnectionString, UserName);

			// The handlers reload the row by PrimaryKey and call SaveInfo. They are attached to
			// the base's force-save events.
			this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Same setup as the other constructor, except the simple kit description flag comes from
		/// the location's Options record, which costs one more database read.
		/// </summary>
		public Parts(string ConnectionString, string UserName, string LocationID, bool UseIndivInspection, bool IsRepairOrder)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			strUserName = UserName;
			Set_UserID(UserName);
			tblName = "WO_Parts";
			strLocID = LocationID;
			bUseIndivInspection = UseIndivInspection;
			bIsRO = IsRepairOrder;

			// Options is built from the same connection and location to read
			// Parts_Kit_SimpleDescription.
			Options o = new Options(ConnectionString, LocationID);
			this.bUseSimplePKitDescrip = o.Parts_Kit_SimpleDescription;

			EBis_Sections eSec = EBis_Sections.MasterVendors;
			eSec = EBis_Sections.WorkOrder_Parts;
			if(IsRepairOrder)
				eSec = EBis_Sections.RepairOrder_Parts;

			objSec = new Security_Base(ConnectionString, UserName, eSec);
			bCanUserAddPart = Users.CanUserAddPartToWORO(ConnectionString, UserName, IsRepairOrder, true);
			bCanUserDeduct = Users.CanUserDeductPartFromWORO(ConnectionString, UserName, IsRepairOrder);
			bCanUserEditMParts = Users.CanUserEditMParts(ConnectionString, UserName);

			this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Determines if user can add part to a W/O or R/O.
		/// Mainly true.  Can be false if:
		/// 1) part comes from a remote location (remote should manually add it or have the part auto-deducted)
		/// 2) part comes from local, but part does not exist locally and the local location does not have M. Parts access
		/// </summary>
		public bool Can_AddPart
		{
			get
			{
				return this.bCanUserAddPart;
			}
		}

		/// <summary>
		/// Determines if user can deduct part from MParts/Stock.SN/Stock.NonSN in the W/O or R/O they are working with
		/// </summary>
		public bool Can_DeductPart
		{
			get
			{
				return this.bCanUserDeduct;
			}
		}

		/// <summary>
		/// Clears the string state, disposes the security object, then lets the base release the
		/// DataSet and adapter. The object is not meant for further use afterwards, because objSec
		/// is null.
		/// </summary>
		public void DisposeEverything()
		{
			this.tblName = "";
			this.tblName = null;
			this.strUserName = "";
			this.strUserName = null;
			this.strLocID = "";
			this.strLocID = null;
			this.strLoadedPartNumber = "";
			this.strLoadedRequestStatus = "";
			this.strLoadedPartNumber = null;

			if (this.objSec != null)
			{
				this.objSec.DisposeEverything();
				this.objSec = null;
			}

			this.Dispose_Everything();
		}

		/// <summary>
		/// Reloads the current row by its own key, discarding the in-memory copy in favour of what
		/// the database now holds.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		/// <summary>
		/// Writes the current row again through the normal SaveInfo path.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}

		/// <summary>
		/// This method is for when the current location changes
		/// </summary>
		/// <param name="IsRepairOrder">Determines whether the secured area is for a W/O (false) or R/O (true)</param>
		public void SetSecurityObject(bool IsRepairOrder)
		{
			// Picks the WO or RO parts section as the constructors do. The cached add, deduct and
			// MParts-edit permissions are left unchanged.
			EBis_Sections eSec = EBis_Sections.MasterVendors;
			eSec = EBis_Sections.WorkOrder_Parts;
			if(IsRepairOrder == true)
			{
				eSec = EBis_Sections.RepairOrder_Parts;
			}

			// The new security object is built before UpdateIfItemLocked, because that method
			// reads CanEditWhenInspected from it.
			objSec = new Security_Base(EBisGeneral_Record.dbString, strUserName, eSec);
			this.UpdateIfItemLocked();
		}

		/// <summary>
		/// Will load information for the part.  The ID will be last referenced part if ID is 0 or 
		/// the ID will be the part found.
		/// </summary>
		/// <param name="WO_Parts_ID">The WO_Parts ID of the needed part</param>
		public void Load(long WO_Parts_ID)
		{
			// Loads by WO_Parts id through WO_Parts_Select. Passing estimate 0 and an empty part
			// number forces that branch in LoadInfo.
			this.LoadInfo(WO_Parts_ID, 0, "");
		}

		/// <summary>
		/// Will load information for the part.
		/// </summary>
		/// <param name="WO_Estimate_ID">The WO_Estimate ID of the needed part</param>
		/// <param name="PartNumber">The part number of the needed part</param>
		public void Load(long WO_Estimate_ID, string PartNumber)
		{
            // Loads by estimate and part number. If WO_Estimate_ID is 0 or PartNumber is empty,
            // LoadInfo falls back to WO_Parts_Select with id 0.
            this.LoadInfo(0, WO_Estimate_ID, PartNumber);
		}

		/// <summary>
		/// Shared loader. It saves any pending edits of the current row first, refills ds from the
		/// chosen procedure, logs a view, recomputes the lock state and refreshes the snapshots
		/// that SaveInfo compares against.
		/// </summary>
		private void LoadInfo(long WO_Parts_ID, long WO_Estimate_ID, string PartNumber)
		{
			// A dirty loaded row is written before ds is cleared, so switching records never
			// silently drops edits. CancelUpdate clears IsDirty first when it wants the opposite.
			if(IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();
			}
			
			JustLoadedRecord();					
			// The adapter is created once and reused; only its parameters are cleared. SaveInfo's
			// SqlCommandBuilder later derives its insert, update and delete commands from this
			// select command.
			if(da == null)
				da = new SqlDataAdapter("", dbString);
			else
				da.SelectCommand.Parameters.Clear();
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // Both conditions are needed for the part-number lookup. Example: Load(42, "") runs
            // WO_Parts_Select with @id 0, not WO_Parts_Select_ByPartNum.
            if (WO_Estimate_ID > 0 && PartNumber != "")
            {
                da.SelectCommand.CommandText = "WO_Parts_Select_ByPartNum";
                da.SelectCommand.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);
                da.SelectCommand.Parameters.Add("@part_number", PartNumber);
            }
            else
            {
                da.SelectCommand.CommandText = "WO_Parts_Select";
                da.SelectCommand.Parameters.Add("@id", WO_Parts_ID);
            }

			// The fill appends to ds. The earlier Clear only runs when a row was already loaded.
			da.Fill(ds);

			IsLoaded = true;
			// FoundRecord is only raised here, never lowered, so a miss leaves it as the base's
			// JustLoadedRecord call left it.
			if(ds.Tables[0].Rows.Count>0)
			{
				FoundRecord = true;
			}
			IsDirty = false;

			if(FoundRecord)
			{
				// A View entry goes to the transaction log for every successful load unless
				// integration logging is turned off.
				if(!TurnOffIntegrationLogging && ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
				{
					objSec.LogDatabaseTransaction("wo_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",(int)ActionTaken.View, "");
				}
				// loadedValue remembers the id so CancelUpdate can reload the same row; 0 when
				// nothing was found.
				loadedValue = PrimaryKey;
			}
			else
			{
				loadedValue = 0;
			}
			// The lock state depends on the loaded row's estimate, so it must be recomputed after
			// every load.
			this.UpdateIfItemLocked();
			// These snapshots must be taken after the fill. Taking them earlier would compare
			// against the previous record and log false changes on the next save.
			this.strLoadedPartNumber = this.PartNumber;
			this.strLoadedRequestStatus = this.RequestStatus;
			this.loadedEstID = this.ForeignID_WO_Estimate_ID;
			// A reason set for a previous record must not carry over to the one just loaded.
			this.REASON_FOR_DELETING = "";
		}

		/// <summary>
		/// Copies the parent work order's parts-taxable setting onto this part. If the overview id
		/// lookup returns 0, the part is set non-taxable. The value goes through the Taxable
		/// setter, so lock and CanEdit checks apply.
		/// </summary>
		public void SetAsTaxableIfNeeded()
		{
			bool bTax = false;
			long lngOVID = GetOverviewID_FromPartsID(dbString, this.PrimaryKey);
			if(lngOVID > 0)
			{
				bTax = Overview.Taxable_Parts(dbString, lngOVID);
			}

			this.Taxable = bTax;
		}

		/// <summary>
		/// Writes a dirty row and then runs follow-up work. On insert it sets the new id and raises
		/// Inserted_Record. On delete it raises Deleted_Record. On update it logs a Modify,
		/// refreshes the kit overview for kit parts, and handles changes to part number, request
		/// status and estimate before raising Updated_Record.
		/// </summary>
		public void SaveInfo()
		{
			if(IsDirty)
			{
				// Audit columns are stamped only when a row exists and is not being deleted; a
				// deleted row's fields cannot be written.
				if(!WillDelete && ds.Tables[0].Rows.Count!=0)
				{
					Last_Modified = DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = lngUserID;
				}

				bool doSave;
				doSave = false;

				// ConflictOption.OverwriteChanges makes the generated UPDATE and DELETE match on
				// the key only. An update that hits no row therefore surfaces as the "affected 0"
				// concurrency error handled below.
				SqlCommandBuilder cmdBuild = new SqlCommandBuilder(da);
				cmdBuild.ConflictOption = ConflictOption.OverwriteChanges;
				// For inserts the base must know the table and must receive RowUpdated, and the
				// command's connection is kept so it can be closed after the insert completes.
				if(WillInsert)
				{
					EBisGeneral_Record.TableNameForPKeyGet = tblName;					
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cmdBuild.GetUpdateCommand().Connection;
				}
				DataSet tempDs;
				// GetChanges returns null when no row is added, modified or deleted. In that case
				// nothing reaches the database, doSave stays false and no event is raised.
				tempDs = ds.GetChanges();
				if(tempDs!=null)
				{
					doSave = true;
					try
					{
						// The update runs against the change set, not ds. The new key therefore
						// has to be copied back into ds and ds accepted afterwards.
						da.Update(tempDs);
						DidSave = true;
			
						if(WillInsert)
						{
							// The in-memory row gets the key recorded in NewPKeyVal so that
							// PrimaryKey, logging and the Updated path see the real id.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						ds.AcceptChanges();
						IsDirty = false;

						// The follow-up steps below read the row's fields, which a deleted row no
						// longer exposes.
						if(!WillDelete)
						{
							if(ds.Tables[0].Rows.Count > 0)
							{
								if(!(this.TurnOffIntegrationLogging))
								{
									objSec.LogDatabaseTransaction("wo_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",(int)ActionTaken.Modify, "");
								}
							}

							// A kit member part whose overview id is set triggers a recompute of
							// that overview row. The overview row itself is excluded.
							if(this.Kit_Part_Is && !this.Kit_Overview_Is)
							{
								if(this.Kit_Overview_ID != 0)
								{
									this.UpdatePartsKitOverviewRecord(this.Kit_Overview_ID);
								}
							}

							// Change detection only applies to updates. A freshly inserted row has
							// nothing to compare against, and ActuallyAddNew logs its own initial
							// status.
							if(!WillInsert)
							{
								// A part number changed from a non-empty loaded value gets history
								// and usage updates through ChangedPartNumber. The snapshot is
								// then moved forward so a second save does not repeat them.
								if(this.strLoadedPartNumber != this.PartNumber)
								{
									if(this.strLoadedPartNumber != "")
									{
										this.ChangedPartNumber(this.strLoadedPartNumber);
										this.strLoadedPartNumber = this.PartNumber;
									}
								}
								// Logs only when the new status is non-empty. Example: loaded
								// "Approved", now "Ordered" logs Approved to Ordered; clearing the
								// status to "" logs nothing and keeps the old snapshot.
								if(this.strLoadedRequestStatus != this.RequestStatus)
								{
									if(this.RequestStatus != "")
									{
										Parts.RequestStatus_Changed(dbString, this.PrimaryKey, this.lngUserID, this.strLoadedRequestStatus, this.RequestStatus);
										this.strLoadedRequestStatus = this.RequestStatus;
									}
								}
								// Moving the part to another estimate item also moves its PO
								// destinations. The snapshot is updated afterwards so the move
								// happens once.
								if(this.ForeignID_WO_Estimate_ID != this.loadedEstID)
								{
									this.UpdatePartsDestinationsOnPO();
									this.loadedEstID = this.ForeignID_WO_Estimate_ID;
								}
							}
						}
					}
					catch (DBConcurrencyException e)
					{
						// IsDirty is cleared before either handling path, so a rethrown error
						// leaves the record marked clean.
						IsDirty = false;
						// The branch is chosen by message text. A zero-row update goes to the base
						// ForceSave, a failed delete throws an ApplicationException with code
						// db669, and anything else throws with the original message and stack
						// trace.
						if(e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
						{
							ForceSave();
						}
						else
						{
							if(e.Message.IndexOf("DeleteCommand") >= 0)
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
				// doSave is true whenever there were changes, including when a concurrency error
				// was handled by ForceSave, so the events below still fire in that case.
				if(doSave)
				{
					if(WillInsert)
					{
						// The RowUpdated handler and connection taken for the insert are released,
						// and the insert flags are switched before listeners are told.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						try
						{
							// Listeners receive the new key.
							Inserted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException){}
					}
					else if(WillDelete)
					{
						// WillDelete is reset here so the next save of this object is not treated
						// as a delete.
						WillDelete = false;
						try
						{
							Deleted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException){}
					}
					else
					{
						try
						{
							// The id is read back from the accepted row.
							Updated_Record_Event(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException){}
					}
				}

				cmdBuild.Dispose();
				cmdBuild = null;
				if(tempDs != null)
				{
					tempDs.Dispose();
					tempDs = null;
				}

				// Reached even when there were no changes, so a dirty flag without real changes is
				// cleared.
				IsDirty = false;
			}
		}

		/// <summary>
		/// Clearing IsDirty first stops LoadInfo from saving the pending edits, so reloading
		/// loadedValue discards them.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(loadedValue);
		}

		/// <summary>
		/// Asks the database to recompute a kit overview row from its member parts, using the
		/// simple-description option, then raises Updated_PartKitOverviewRecord.
		/// </summary>
		public void UpdatePartsKitOverviewRecord(long Kit_Part_OV_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@kit_part_ov_id", Kit_Part_OV_ID);
			cmdSel.Parameters.Add("@kit_use_simple_descrip", this.bUseSimplePKitDescrip);
			
			AccessSP.NonQuery(EBisGeneral_Record.dbString, "WO_Parts_UpdatePKitOV", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;

			try
			{
				// Exceptions from listeners, or from a missing listener, are ignored so a kit
				// refresh never fails a save or delete.
				Updated_PartKitOverviewRecord_Event();
			}
			catch(Exception){}
		}

		/// <summary>
		/// Re-points PO destination rows for this part from the loaded estimate to the current one,
		/// carrying the new item number and QtyNeeded.
		/// </summary>
		private void UpdatePartsDestinationsOnPO()
		{
			int lngOldItem = Estimate.GetItemNumber(EBisGeneral_Record.dbString, this.loadedEstID);
			int lngNewItem = Estimate.GetItemNumber(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate_ID);
			// Both item numbers must resolve to non-zero. If either estimate id is unknown, the PO
			// destinations are left unchanged.
			if(lngOldItem != 0 && lngNewItem != 0)
			{
				SqlCommand cmdSel = new SqlCommand();
				cmdSel.Parameters.Add("@wo_est_id", SqlDbType.BigInt, 8);
				cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
				cmdSel.Parameters.Add("@new_item", SqlDbType.Int, 4);
				cmdSel.Parameters.Add("@new_est_id", SqlDbType.BigInt, 8);
				cmdSel.Parameters.Add("@qty", SqlDbType.Float, 8);

				cmdSel.Parameters["@wo_est_id"].Value = this.loadedEstID;
				cmdSel.Parameters["@part_number"].Value = this.PartNumber;
				cmdSel.Parameters["@new_item"].Value = lngNewItem;
				cmdSel.Parameters["@new_est_id"].Value = this.ForeignID_WO_Estimate_ID; 
				cmdSel.Parameters["@qty"].Value = this.QtyNeeded;
		
				AccessSP.NonQuery(EBisGeneral_Record.dbString, "PO_Parts_Dest_UpdateItemForWOPart", cmdSel);

				cmdSel.Dispose();
				cmdSel = null;
			}

		}

		/// <summary>
		/// Deletes with the normal CanDelete check.
		/// </summary>
		public void Delete()
		{
			Delete(false);
		}

		/// <summary>
		/// Removes the row and logs the deletion. Override_DeleteAccess bypasses only the CanDelete
		/// check; the item lock and the MParts-edit permission still apply.
		/// </summary>
		public void Delete(bool Override_DeleteAccess)
		{
			// Checks run before anything is captured or changed, so a refused delete leaves the
			// record untouched.
			if(this.bItemIsLocked)
			{
				throw new ApplicationException("db700");
			}
			if(!objSec.CanDelete && !Override_DeleteAccess)
			{
				throw new ApplicationException("sec101");
			}
			if(!this.bCanUserEditMParts)
			{
				throw new ApplicationException("sec100.1");
			}

			// NewPKeyVal is set to this row's id because SaveInfo raises Deleted_Record with
			// NewPKeyVal.
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long lngTempPrim = EBisGeneral_Record.NewPKeyVal;

			// Values are copied out before the row is deleted, because a deleted DataRow's fields
			// can no longer be read for the delete logs below.
			double dblTempQtyUsed = this.QtyUsed;
			string strTempPN = this.PartNumber;
			string strTempDesc = this.Description;
			string strTempInspectPO = this.Inspect_PO;
			string strTempItemLoc = Estimate.GetLocationForItem(dbString, this.ForeignID_WO_Estimate_ID);
			string strTempWONumber = Estimate.GetWorkOrderNumber(dbString, this.ForeignID_WO_Estimate_ID);
			long lngTempItemID = this.ForeignID_WO_Estimate_ID;
			string strTempLotNumber = this.Inspect_LotNumber;
			string strTempNewSN = this.SerialNumber_New;

			string strTempDeleteDescrip = "";
			// The description needs two estimate lookups. If either fails, the delete log gets an
			// empty description instead of aborting the delete.
			try
			{
				strTempDeleteDescrip = "Part Number: " + this.PartNumber + ", W/O: " + Estimate.GetWorkOrderNumber(dbString, this.ForeignID_WO_Estimate_ID) + ", Item #" + Estimate.GetItemNumber(dbString, this.ForeignID_WO_Estimate_ID).ToString();
			}
			catch(Exception){}
			
			// Kit membership and overview id are captured now because the overview must be
			// recomputed after this member is gone.
			bool bTempKitIs = this.Kit_Part_Is;
			long lngTempKitOvID = this.Kit_Overview_ID;

			DidInsert = false;
			WillInsert = false;
			// Setting WillDelete before SaveInfo makes it skip the audit stamp and the update-only
			// follow-up, and raise Deleted_Record.
			WillDelete = true;

			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			// The delete is logged before the save, using the captured id.
			if(!(this.TurnOffIntegrationLogging))
			{
				objSec.LogDatabaseTransaction("wo_parts", lngTempPrim.ToString(), "", "", "", "", "",(int)ActionTaken.Delete, "");
			}
			this.SaveInfo();

			// An Item_Delete_Log entry is written for every delete that reaches this point. The
			// History_DeleteLog entry below is written only when a reason was supplied.
			Item_Delete_Log.AddLog(dbString, this.strUserName, Item_Delete_Type.WorkOrderPart, strTempDeleteDescrip);

			if(this.REASON_FOR_DELETING != "")
			{
				LanraRel.Records.MasterParts.History_DeleteLog.AddLog(dbString, strTempItemLoc, (int)WO_Mode.WorkOrder, 0, lngTempItemID, this.lngUserID, strTempWONumber, strTempPN, strTempDesc, strTempNewSN, dblTempQtyUsed, strTempInspectPO, this.REASON_FOR_DELETING);
				this.REASON_FOR_DELETING = "";
			}

			// Clears the dirty flag before the base records the delete for this key.
			IsDirty = false;
			this.DidDeleteRecord(lngTempPrim);

			// Runs after the row is gone so the overview totals no longer include this part.
			if(bTempKitIs && lngTempKitOvID != 0)
			{
				this.UpdatePartsKitOverviewRecord(lngTempKitOvID);
			}
		}

		/// <summary>
		/// Returns QtyUsed to stock and then deletes the row. A row with QtyUsed of 0 or less is
		/// neither restocked nor deleted. Kit overview rows are refused.
		/// </summary>
		public void Delete_AndReaddToStock(string LocationID, bool UseIndivInfo, bool IsSerial, string PartLocation)
		{
			if(this.bItemIsLocked)
			{
				throw new ApplicationException("db700");
			}
			if(!objSec.CanDelete)
			{
				throw new ApplicationException("sec101");
			}

			if(this.Kit_Overview_Is == true)
			{
				throw new ApplicationException("db703");
			}

			// Everything, including the final Delete, sits inside this check.
			if(this.QtyUsed > 0)
			{
				// A part missing from master parts is created from this WO part first, so the
				// stock record added below has a master part to attach to.
				if(!MasterParts.General.DoesPartNumberExist(EBisGeneral_Record.dbString, this.PartNumber))
				{
					Parts.AddWOPartToMParts(EBisGeneral_Record.dbString, this.lngUserID, this.PrimaryKey);
				}

				// Checked again after the add attempt. If the part still does not exist, stock and
				// usage are not touched, but the row is still deleted below.
				if(MasterParts.General.DoesPartNumberExist(EBisGeneral_Record.dbString, this.PartNumber) == true)
				{
					// Serialized parts come back as a new serial-number record priced at the
					// original cost and retail stored on the WO part.
					if(IsSerial)
					{
						Part_Serialized sn = new Part_Serialized();
						InitializeStructs.SetPartSerialized(ref sn);

						sn.Condition = this.Condition;
						sn.Cost = this.OriginalCost;
						sn.CustomerID = "STOCK";
						sn.InspectInfo.ApprovedBy = this.Inspect_Approved;
						sn.InspectInfo.DateReceived = this.Inspect_Date;
						sn.InspectInfo.Initials = this.Inspect_Initials;
						sn.InspectInfo.Invoice = this.Inspect_Invoice;
						sn.InspectInfo.Lot = this.Inspect_LotNumber;
						sn.InspectInfo.PurchaseOrder = this.Inspect_PO;
						sn.InspectInfo.ShelfLife = this.Inspect_ShelfLife;
						sn.InspectInfo.WarrantyExpires = this.Inspect_WarrantyExpires;
						sn.InspectInfo.Vendor = this.Inspect_Vendor;
						sn.Location = PartLocation;
						sn.PartNumber = this.PartNumber;
						sn.Retail = this.OriginalRetail;
						sn.SerialNumber = this.SerialNumber_New;

						// The trailing false is passed to Stock_SN.AddSerialNumber as its last
						// argument.
						Stock_SN.AddSerialNumber(dbString, LocationID, objSec.UserName, sn, false);
					}
					else if(UseIndivInfo)
					{
						// Individually tracked non-serial parts come back as a new owner record
						// for QtyUsed.
						Part_IndividualOwner IndivOwner = new Part_IndividualOwner();
						IndivOwner = this.SetIndivOwnerInfo_ForDelete(PartLocation, LocationID);
						// SetIndivOwnerInfo_ForDelete fills Cost and Retail from the current row;
						// they are overwritten here with the original values.
						IndivOwner.Cost = this.OriginalCost;
						IndivOwner.Retail = this.OriginalRetail;
						Stock_NonSN.AddPartOwner_Record(dbString, LocationID, objSec.UserName, IndivOwner, false);
					}
					else
					{
						// Plain non-serial stock is loaded by part number and its quantity raised.
						// Example: stock 3 and QtyUsed 2 saves 5.
						Stock_NonSN cmp = new Stock_NonSN(dbString, objSec.UserName, LocationID, UseIndivInfo);
						cmp.Load(this.PartNumber, true);

						cmp.Quantity += this.QtyUsed;
						cmp.SaveInfo();
					}
					// Usage and history rows carry negative QtyUsed to reverse the positive
					// entries written when the part was added.
					UsageType lngType = UsageType.WorkOrder;
					if(this.bIsRO)
					{
						lngType = UsageType.RepairOrder;
					}
					else
					{
						lngType = UsageType.WorkOrder;
					}

					string strForDescrip = "Work Order #";
					if(this.bIsRO)
					{
						strForDescrip = "Repair Order #";
					}

					string strWONum = Estimate.GetWorkOrderNumber(dbString, this.ForeignID_WO_Estimate_ID);
					string strItemNum = ", Item #" + Estimate.GetItemNumber(dbString, this.ForeignID_WO_Estimate_ID);

                    // The two branches differ only in the repair-order flag given to
                    // AddHistory_WORO.
                    if (this.bIsRO)
                    {
                        Usage.AddUsage(dbString, this.PartNumber, strLocID, "", lngType, this.PrimaryKey, strForDescrip + strWONum + strItemNum, this.ForeignID_WO_Estimate_ID, -this.QtyUsed, objSec.UserName);
                        History.AddHistory_WORO(dbString, strLocID, objSec.UserName, strWONum, this.ForeignID_WO_Estimate_ID, true, this.PartNumber, "Removed from " + strForDescrip + strWONum + strItemNum, -this.QtyUsed, this.Inspect_LotNumber, this.SerialNumber_New, this.Cost);
                    }
                    else
                    {
                        Usage.AddUsage(dbString, this.PartNumber, strLocID, "", lngType, this.PrimaryKey, strForDescrip + strWONum + strItemNum, this.ForeignID_WO_Estimate_ID, -this.QtyUsed, objSec.UserName);
                        History.AddHistory_WORO(dbString, strLocID, objSec.UserName, strWONum, this.ForeignID_WO_Estimate_ID, false, this.PartNumber, "Removed from " + strForDescrip + strWONum + strItemNum, -this.QtyUsed, this.Inspect_LotNumber, this.SerialNumber_New, this.Cost);
                    }
				}

				// Delete runs its own checks, including the MParts-edit permission. Its failure is
				// rethrown with the same message after stock has already been adjusted.
				try
				{
					this.Delete();
				}
				catch(Exception d)
				{
					throw new ApplicationException(d.Message, d.InnerException);
				}
			}
		}

		/// <summary>
		/// This will basically create a MASTER PART RECORD based on the part on the Work Order/Repair order.  Serialized part
		/// will not be usuable though unless a serial number exists (part_... out of in the field will not have serial number)
		/// </summary>
		/// <param name="dbString">The connection string to the database</param>
		/// <param name="UserID">The user that is adding the MASTER PART RECORD</param>
		/// <param name="WOPID">The WORO PARTS RECORD in which the MASTER PART RECORD will be based on</param>
		public static void AddWOPartToMParts(string dbString, long UserID, long WOPID)
		{
			// Runs MParts_AddRecordForWOPartsReturn for the given WO parts id and user.
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@wop_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@user_id"].Value = UserID;
			cmdSel.Parameters["@wop_id"].Value = WOPID;

			AccessSP.NonQuery(dbString, "MParts_AddRecordForWOPartsReturn", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
		}

		/// <summary>
		/// Builds a stock owner record from the current row for re-adding to non-serial stock. The
		/// owner becomes "STOCK", the quantity is QtyUsed and the inspection data is copied across.
		/// </summary>
		private Part_IndividualOwner SetIndivOwnerInfo_ForDelete(string PartLocation, string LocationID)
		{
			Part_IndividualOwner nr = new Part_IndividualOwner();
			// The struct is initialised before filling so fields not set here keep the
			// initialiser's defaults.
			InitializeStructs.SetPartOwner(ref nr);

			nr.Condition = this.Condition;
			nr.Cost = this.Cost;
			nr.CustomerID = "STOCK";
			nr.InspectInfo.ApprovedBy = this.Inspect_Approved;
			nr.InspectInfo.DateReceived = this.Inspect_Date;
			nr.InspectInfo.Initials = this.Inspect_Initials;
			nr.InspectInfo.Invoice = this.Inspect_Invoice;
			nr.InspectInfo.Lot = this.Inspect_LotNumber;
			nr.InspectInfo.PurchaseOrder = this.Inspect_PO;
			nr.InspectInfo.ShelfLife = this.Inspect_ShelfLife;
			nr.InspectInfo.WarrantyExpires = this.Inspect_WarrantyExpires;
			nr.InspectInfo.Vendor = this.Inspect_Vendor;
			nr.Location = PartLocation;
			nr.LocationID = LocationID;
			nr.PartNumber = this.PartNumber;
			nr.Quantity = this.QtyUsed;
			nr.Retail = this.RetailPrice;
			nr.SerialNumber = this.SerialNumber_New;

			return nr;
		}

		/// <summary>
		/// Validates lock and permission state and then delegates to ActuallyAddNew. An estimate id
		/// of 0 or less, or a part info without HasInfo, returns without adding anything.
		/// </summary>
		public void AddNew(long WO_Estimate_ID, GeneralPartInfo i)
		{
			// Lock state is computed for the target estimate, not for the currently loaded row,
			// because the new part may go to a different item.
			bool bItemLocked = Estimate.ShouldItemBeLocked(dbString, WO_Estimate_ID);
			bool bWOLocked = Overview.ShouldWorkOrderBeLocked(dbString, Estimate.GetWorkOrderID(dbString, WO_Estimate_ID));

			// A locked work order refuses the add outright.
			if (bWOLocked == true)
			{
				throw new ApplicationException("db700");
			}
			// Because the first check already handled a locked work order, this reduces to: a
			// locked item refuses the add unless the user can edit inspected items.
			if(bWOLocked == true || !objSec.CanEditWhenInspected)
			{
				if(bItemLocked)
				{
					throw new ApplicationException("db700");
				}
			}

			// CanCreate can be bypassed by bOverrideSec. The per-user add permission checked next
			// cannot.
			if(!objSec.CanCreate && !bOverrideSec)
			{
				throw new ApplicationException("sec102");
			}
			if(!this.bCanUserAddPart)
			{
				throw new ApplicationException("sec102");
			}

			// Deducting from stock needs the separate deduct permission.
			if(i.DeductFromStock && !this.bCanUserDeduct)
			{
				throw new ApplicationException("sec102");
			}

			if(WO_Estimate_ID > 0 && i.HasInfo)
			{
				// Any failure is rethrown as ApplicationException with the same message and inner
				// exception.
				try
				{
					this.ActuallyAddNew(WO_Estimate_ID, i);
				}
				catch (Exception e)
				{
					throw new ApplicationException(e.Message, e.InnerException);
				}
			}
		}

		/// <summary>
		/// Builds and inserts a new row. It fills the row from the part info, copies cost and
		/// inspection data from the matching stock record when the part is not a kit overview, and
		/// optionally deducts stock. It then saves, reloads the row by a reload code, logs the
		/// request status and writes usage and history for a deduction.
		/// </summary>
		private void ActuallyAddNew(long WO_Estimate_ID, GeneralPartInfo inf)
		{
			bool bDoStockDeduct = false;

			// Pending edits of a previously loaded row are saved before ds is cleared.
			if(IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();
			}
			
			JustLoadedRecord();					
			// A fresh adapter bound to WO_Parts_Select is created so the insert commands that
			// SaveInfo builds come from this select.
			da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "WO_Parts_Select";
			// The fill with id 0 supplies the table and its columns for NewRow.
			da.SelectCommand.Parameters.Add("@id", System.Convert.ToInt64(0));
			da.Fill(ds);
			IsLoaded = true;

			SetFieldtoBlank allblank = new SetFieldtoBlank();
			DataRow row = ds.Tables[0].NewRow();
			int loop1;
			int loop1Max = ds.Tables[0].Columns.Count;
			// Column 0 is skipped. Every other column gets the blank value chosen by
			// SetFieldtoBlank before specific values are written.
			for(loop1=1;loop1<loop1Max;loop1++)
			{
				allblank.SetField(ds, row, loop1);
			}

			row["fid"] = WO_Estimate_ID;
			row["part_number"] = inf.PartNumber;
			row["descrip"] = inf.Description;
			row["qty_needed"] = inf.QtyNeed;

            // Each optional column write is wrapped separately, so a missing column or a value
            // that does not convert drops only that field.
            try
            {
                row["qty_used"] = inf.QtyUsed;
            }
            catch (Exception) { }
			row["retail_price"] = inf.Retail;
			// A zero cost is not written. The stock branches below then fill cost when the row's
			// cost is still zero.
			if(inf.Cost != 0)
			{
				row["cost"] = inf.Cost;
			}
			row["discount"] = inf.Discount_Percent;
			row["discount_use"] = inf.Discount_Use;
			row["taxable"] = inf.Taxable;
			row["added_by"] = this.strUserName;
			row["added_by_date"] = System.DateTime.Now;
			row["is_loaner"] = inf.IsLoaner;
			try
			{
				row["ship_in"] = inf.ShipIn;
			}
			catch(Exception){}
			try
			{
				row["ship_out"] = inf.ShipOut;
			}
			catch(Exception){}
			try
			{
				// The date is written only when the text parses as a date. Otherwise the blank
				// value stays.
				if(inf.DateNeeded != "" && TextFuncs.IsDate(inf.DateNeeded))
				{
					row["date_needed"] = DateTime.Parse(inf.DateNeeded);
				}
			}
			catch(Exception){}
			try
			{
				// Stored so listings can read the discounted retail without recomputing it.
				row["retail_price_afterdiscount"] = PricingCalcs.RetailAfterDiscountOff(inf.Retail, inf.Discount_Use, inf.Discount_Percent);
			}
			catch(Exception){}

			try
			{
				row["kit_ov_is"] = inf.Kit_IsOvRecord;
			}
			catch(Exception){}
			try
			{
				row["kit_ov_price_use"] = inf.Kit_UseSpecifiedKitPrice;
			}
			catch(Exception){}

			try
			{
				row["kit_part_ov_id"] = inf.Kit_PKitOverviewID;
			}
			catch(Exception){}
			try
			{
				row["kit_part_is"] = inf.Kit_Is;
			}
			catch(Exception){}
			try
			{
				row["kit_part_qty_need"] = inf.Kit_KitRequiresQtyForPart;
			}
			catch(Exception){}

			// Kit overview rows skip every stock lookup; their cost and shipping come from the kit
			// members.
			if(!inf.Kit_IsOvRecord)
			{
				if(inf.IsSerialized)
				{
					row["condition"] = inf.Condition;
					if(inf.SerialNumber != "")
					{
                        // For serialized parts with a serial number, that exact serial record
                        // supplies cost and inspection data. A part with no serial number gets
                        // only its condition set.
                        Stock_SN sn = new Stock_SN(dbString, objSec.UserName, strLocID);
						sn.Load(inf.PartNumber, inf.SerialNumber);
						// OverrideSecurity(true) is called on the stock record right after loading
						// it, and the record is deleted below when deducting.
						sn.OverrideSecurity(true);
						row["new_sn"] = inf.SerialNumber;
						if(sn.DidFindRecord)
						{
							double dblConvert = sn.Cost;
							// Cost is converted only when the default and item currencies differ,
							// using the rate for the stock record's location and PO.
							if(inf.Currency_DefaultID != inf.Currency_ItemID)
							{
								dblConvert = Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString, dblConvert, inf.Currency_DefaultID, inf.Currency_ItemID, sn.LocationID, sn.Inspect_PO);
							}

							row["cost"] = dblConvert;
							try
							{
								if(sn.Inspect_Date != "")
								{
									row["inspect_date"] = sn.Inspect_Date;
								}
							}
							catch(Exception){}
							row["inspect_vendor"] = sn.Inspect_Vendor;
							row["inspect_po"] = sn.Inspect_PO;
							row["inspect_lot"] = sn.Lot;
							row["inspect_invoice"] = sn.Inspect_Invoice;
							row["inspect_approved"] = sn.Inspect_Approved;
							row["inspect_initials"] = sn.Inspect_Initials;
							row["original_retail"] = sn.Retail;
							row["original_cost"] = sn.Cost;
							try
							{
								if(sn.ShelfLife != "")
								{
									row["inspect_shelf_life"] = sn.ShelfLife;
								}
							}
							catch(Exception){}
							try
							{
								if(sn.Inspect_WarrantyExpires != "")
								{
									row["inspect_warr"] = sn.Inspect_WarrantyExpires;
								}
							}
							catch(Exception){}
							row["part_location"] = sn.Location;

							// Deducting a serialized part removes its serial record from stock and
							// sets pull_stock_qty to QtyUsed.
							if(inf.DeductFromStock)
							{
								bDoStockDeduct = true;
								row["pull_stock_qty"] = inf.QtyUsed;
								try
								{
									sn.Delete();
								}
								catch(Exception ex)
								{
									throw new ApplicationException(ex.Message, ex.InnerException);
								}
							}
						}
					}
				}
				else
				{
                    // A non-serial stock record for this location is loaded and its condition
                    // copied to the row even when no record is found.
                    Stock_NonSN ns = new Stock_NonSN(dbString, objSec.UserName, strLocID, bUseIndivInspection);
					if(!bUseIndivInspection)
					{
						// The second Load argument is true only when a quantity is used and stock
						// is being deducted.
						if(inf.QtyUsed == 0 || inf.DeductFromStock != true)
						{
							ns.Load(inf.PartNumber, false);
						}
						else
						{
							ns.Load(inf.PartNumber, true);
						}
					}
					else
					{
						// With individual inspection, the caller picks the exact stock record by
						// Stock_ID.
						ns.Load(inf.Stock_ID);
					}
					ns.OverrideSecurity(true);
					
					row["new_sn"] = "";
					row["condition"] = ns.Condition;

					if(ns.DidFindRecord)
					{
						// Cost is taken from stock only when the row's cost is still zero, so a
						// non-zero inf.Cost passed in is kept.
						if(System.Convert.ToDouble(row["cost"]) == 0)
						{
							double dblConvert = ns.Cost;
							// Without individual inspection, the master part's general cost
							// replaces the stock record's cost before any currency conversion.
							if(!bUseIndivInspection)
							{
								dblConvert = MasterParts.General.GetGeneralCost(dbString, inf.PartNumber);
							}
							if(inf.Currency_DefaultID != inf.Currency_ItemID)
							{
								dblConvert = Currency_RatePerDay.Convert_Rate(EBisGeneral_Record.dbString, dblConvert, inf.Currency_DefaultID, inf.Currency_ItemID, ns.LocationID, ns.Inspect_PO);
							}

							row["cost"] = dblConvert;
						}
						try
						{
							if(ns.Inspect_Date != "")
							{
								row["inspect_date"] = ns.Inspect_Date;
							}
						}
						catch(Exception){}
						row["inspect_vendor"] = ns.Inspect_Vendor;
						row["inspect_po"] = ns.Inspect_PO;
						row["inspect_lot"] = ns.Lot;
						row["inspect_invoice"] = ns.Inspect_Invoice;
						row["inspect_approved"] = ns.Inspect_Approved;
						row["inspect_initials"] = ns.Inspect_Initials;
						row["original_retail"] = ns.Retail;
						row["original_cost"] = ns.Cost;
						try
						{
							if(ns.ShelfLife != "")
							{
								row["inspect_shelf_life"] = ns.ShelfLife;
							}
						}
						catch(Exception){}
						try
						{
							if(ns.Inspect_WarrantyExpires != "")
							{
								row["inspect_warr"] = ns.Inspect_WarrantyExpires;
							}
						}
						catch(Exception){}
						row["part_location"] = ns.Location;

						// Deducting lowers the stock quantity and records the pulled amount on the
						// row.
						if(inf.DeductFromStock)
						{
							row["pull_stock_qty"] = inf.QtyUsed;
							// Example: stock 5 and QtyUsed 2 leaves 3, which is saved.
							ns.Quantity -= inf.QtyUsed;
							try
							{
								// With individual inspection a record at 0 or below is deleted.
								// Otherwise it is saved even when the quantity goes negative.
								if(ns.Quantity <= 0 && bUseIndivInspection)
								{
									ns.Delete();
								}
								else
								{
									ns.SaveInfo();
								}
							}
							catch(Exception ex)
							{
								throw new ApplicationException(ex.Message, ex.InnerException);
							}
							bDoStockDeduct = true;
						}
					}
				}
			}
			
			// A file-time string written into for_reload gives SaveInfo's insert a marker that
			// GetForReload can find afterwards. It is matched together with the estimate id and
			// part number.
			string strForReload = System.DateTime.Now.ToFileTime().ToString();
			try
			{
				// If the column write fails, the marker falls back to an empty string and
				// GetForReload searches with that.
				row["for_reload"] = strForReload;
			}
			catch(Exception){strForReload = "";row["for_reload"] = "";}
            string strStatusBefore; // used for logging purposes
            string strStatusAfter;
			strStatusBefore = inf.RequestStatus;
            strStatusAfter = inf.RequestStatus;

			row["request_status"] = inf.RequestStatus;
			// Parts taken from stock are marked from_stock and get the status "Issued" whatever
			// status was passed in.
			if(inf.DeductFromStock)
			{
				row["from_stock"] = 1;
				row["request_status"] = "Issued";
                strStatusAfter = "Issued";
            }

			// The row is added as new and flagged for insert, so SaveInfo sends an INSERT and
			// raises Inserted_Record.
			ds.Tables[0].Rows.Add(row);
			IsDirty = true;
			WillInsert = true;
			SaveInfo();

			// The reload replaces ds with the saved row as the database returns it, and refreshes
			// the lock state and snapshots.
			long lngID = GetForReload(dbString, WO_Estimate_ID, inf.PartNumber, strForReload);
			Load(lngID);

			// These flags are set after Load, so the reload cannot reset them.
			FoundRecord = true;
			DidAdd = true;
			IsDirty = false;

			// Nothing is logged when no status was passed in, even if the row was set to "Issued"
			// by a stock deduction.
			if(inf.RequestStatus != "")
			{
                // Example: "Approved" with a deduction logs Approved to Issued. "Issued" without a
                // deduction, or any unchanged status, logs "(none)" to the status given.
                if (!string.IsNullOrEmpty(strStatusBefore) && strStatusBefore != strStatusAfter)
                {
                    Parts.RequestStatus_Changed(dbString, lngID, this.lngUserID, strStatusBefore, strStatusAfter);
                }
                else
                {
                    Parts.RequestStatus_Changed(dbString, lngID, this.lngUserID, "(none)", inf.RequestStatus);
                }
			}

			// DidAdd was just set, so this logs an Add unless integration logging is off; in that
			// case a View entry is written instead.
			if(DidAdd && !(this.TurnOffIntegrationLogging))
			{
				objSec.LogDatabaseTransaction("wo_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",(int)ActionTaken.Add, "");
			}
			else
			{
				objSec.LogDatabaseTransaction("wo_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "",(int)ActionTaken.View, "");
			}
			loadedValue = PrimaryKey;
			// Runs after the reload so that PrimaryKey, the lot and the serial used for usage and
			// history belong to the saved row.
			if(bDoStockDeduct)
			{
				WriteToHistoryAndUsage(WO_Estimate_ID, inf.PartNumber, inf.QtyUsed, this.Inspect_LotNumber, this.SerialNumber_New, inf.Cost);
			}
			// The lock state is recomputed for the new row's estimate.
			this.UpdateIfItemLocked();
		}

		/// <summary>
		/// Writes the positive usage and history entries for a part taken from stock. The history
		/// text uses "Added to ... Item #n" and the usage text uses "..., Item: n". Example: WO
		/// 1001 item 2 gives "Added to Work Order #1001, Item #2" and "Work Order #1001, Item: 2".
		/// </summary>
		private void WriteToHistoryAndUsage(long WO_Estimate_ID, string partnumber, double qty, string lot, string serial, double cost)
		{
			string strForDescripHistory="";
			string strForDescripUsage="";
			string strForDescrip = "Work Order #";
			string strWONumber = Estimate.GetWorkOrderNumber(dbString, WO_Estimate_ID);
			int lngItemNum = Estimate.GetItemNumber(dbString, WO_Estimate_ID);
			if(this.bIsRO)
			{
				strForDescrip = "Repair Order #";
			}
			strForDescripHistory = "Added to " + strForDescrip + strWONumber + ", Item #" + lngItemNum;
			strForDescripUsage = strForDescrip + strWONumber + ", Item: " + lngItemNum;

			History.AddHistory_WORO(dbString, strLocID, this.objSec.UserName, strWONumber, WO_Estimate_ID, this.bIsRO, partnumber, strForDescripHistory, qty, lot, serial, cost);

			UsageType lngType = UsageType.WorkOrder;
			if(this.bIsRO)
			{
				lngType = UsageType.RepairOrder;
			}
			else
			{
				lngType = UsageType.WorkOrder;
			}
			// The usage row's id is this.PrimaryKey, so the call must come after the new row has
			// been loaded.
			Usage.AddUsage(dbString, partnumber, strLocID, "", lngType, this.PrimaryKey, strForDescripUsage, WO_Estimate_ID, qty, this.objSec.UserName);
		}

		/// <summary>
		/// These pass straight through to objSec, so they reflect the section chosen at
		/// construction or by the latest SetSecurityObject.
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

		public bool CanEditWhenInspected
		{
			get
			{
				return objSec.CanEditWhenInspected;
			}
		}

		/// <summary>
		/// Recomputes bItemIsLocked and bWO_IsLocked for the loaded row's estimate.
		/// </summary>
		public void UpdateIfItemLocked()
		{
			this.bItemIsLocked = Estimate.ShouldItemBeLocked(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate_ID);
			this.bWO_IsLocked = (Overview.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, Estimate.GetWorkOrderID(EBisGeneral_Record.dbString, this.ForeignID_WO_Estimate_ID)));
			// Result: the item counts as locked only when the estimate says so and either the work
			// order is locked or the user lacks CanEditWhenInspected. Example: item locked, WO
			// open and user may edit inspected items gives not locked.
			if((this.bWO_IsLocked == false) && this.CanEditWhenInspected)
			{
				this.bItemIsLocked = false;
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

		public long ForeignID_WO_Estimate_ID
		{
			get
			{
				// Returns 0 when nothing is loaded. A DBNull value throws InvalidCastException, so
				// 0 is written back into the row (without setting IsDirty) and returned. The other
				// numeric and boolean getters below repeat this pattern with their own default.
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			// Checks run in this order: item lock, base IsLocked, objSec.CanEdit, then the value.
			// Each failure throws ApplicationException before anything is written. Most setters
			// below follow the same order.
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				// SaveInfo compares the new fid with loadedEstID and moves the PO destinations
				// when it differs.
				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Builds a read-only summary of who received the part from a PO and from stock, with date,
		/// time and user. Each line is wrapped separately, so a missing or unparsable date drops
		/// only that line.
		/// </summary>
		public string Pull_Info
		{
			get
			{
				string strRet = "";
				try
				{
					DataRow dRow = ds.Tables[0].Rows[0];
					try
					{
						if(dRow["pull_po_received_by"] != System.DBNull.Value && dRow["pull_po_received_by"].ToString() != "")
						{
							strRet = Formatting.AddToLine(strRet, "P/O part assigned to: " + dRow["pull_po_received_by"] + " on " + DateTime.Parse(dRow["pull_po_received_date"].ToString()).ToShortDateString() + " " + DateTime.Parse(dRow["pull_po_received_date"].ToString()).ToShortTimeString() + " by " + dRow["pull_po_received_ebisuser"].ToString());
						}
					}
					catch(Exception){}
					try
					{
						if(dRow["pull_stock_received_by"] != System.DBNull.Value && dRow["pull_stock_received_by"].ToString() != "")
						{
							// The stock line is appended with a space separator, while the PO line
							// uses AddToLine's default separator.
							strRet = Formatting.AddToLine(strRet, "Stock part assigned to: " + dRow["pull_stock_received_by"] + " on " + DateTime.Parse(dRow["pull_stock_received_date"].ToString()).ToShortDateString() + " " + DateTime.Parse(dRow["pull_stock_received_date"].ToString()).ToShortTimeString() + " by " + dRow["pull_stock_received_ebisuser"].ToString(), " ");
						}
					}
					catch(Exception){}
				}
				catch(Exception){}
				return strRet;
			}
		}

		public string Added_By
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["added_by"].ToString();
			}
		}

		public string Added_By_Date
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				// Combines date and time from LoadSaveDate, giving a single space when the column
				// is empty.
				return LoadSaveDate.GetDate(ds, 0, "added_by_date") + " " + LoadSaveDate.GetTime(ds.Tables[0].Rows[0], "added_by_date");
			}
		}

		public string OriginalPartNumber
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["original_pn"].ToString();
			}
		}
		public string RequestStatus
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["request_status"].ToString();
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
				// The length is checked before trimming, so up to 20 characters pass and 21 fail
				// even if the extra characters are spaces.
				if(value.Length > 20)
				{
					throw new ApplicationException("ui101");
				}
				// SaveInfo compares the stored value with the snapshot from load and writes a
				// request-status log entry when it changed to a non-empty value.
				ds.Tables[0].Rows[0]["request_status"] = value.Trim();
				IsDirty = true;
			}
		}
		public string PartNumber
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["part_number"].ToString();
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
				// Values of 50 characters or more are refused, so at most 49 are stored. The check
				// runs before Trim, so trailing spaces count.
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				// On the next save, a change against the loaded part number triggers
				// ChangedPartNumber's history and usage updates.
				ds.Tables[0].Rows[0]["part_number"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Description
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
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
				// Limit of 998 characters, counted before trimming.
				if(value.Length >= 999)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				IsDirty = true;
			}
		}
		public double QtyNeeded
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["qty_needed"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty_needed"] = 0;
					return 0;
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["qty_needed"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Delete_AndReaddToStock returns this quantity to stock, and ActuallyAddNew deducts the
		/// same amount when a part is added.
		/// </summary>
		public double QtyUsed
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["qty_used"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty_used"] = 0;
					return 0;
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["qty_used"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// When true, the row summarises a parts kit. Cost, Ship_In and Ship_Out are then read from
		/// the kit, and pricing fields follow Kit_Overview_UseSpecificPrice.
		/// </summary>
		public bool Kit_Overview_Is
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["kit_ov_is"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_ov_is"] = false;
					return false;
				}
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
				ds.Tables[0].Rows[0]["kit_ov_is"] = value;
				IsDirty = true;
			}
		}
		public bool Kit_Overview_UseSpecificPrice
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["kit_ov_price_use"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_ov_price_use"] = false;
					return false;
				}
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
				// The previous value is read before the write so that only a real switch from true
				// to false triggers the recompute below.
				bool bWasUsingSpecPrice = this.Kit_Overview_UseSpecificPrice;
				ds.Tables[0].Rows[0]["kit_ov_price_use"] = value;

				// Turning the specified price off on an overview row replaces retail with the kit
				// total from WO_Parts_RetailWithDisc_ForKit. After-discount retail is set to that
				// same figure, because the discount getters report none for such a row.
				if(this.Kit_Overview_Is == true && value != bWasUsingSpecPrice && value == false)
				{
					ds.Tables[0].Rows[0]["retail_price"] = Parts.GetRetail_ForPartsKit(dbString, this.PrimaryKey);
					ds.Tables[0].Rows[0]["retail_price_afterdiscount"] = this.RetailPrice;
					try
					{
						this.Updated_KitOverviewPricingMethod_Event();
					}
					catch(Exception){}
				}

				IsDirty = true;
			}
		}
		/// <summary>
		/// Id of the kit overview row this part belongs to. 0 means none, and SaveInfo then skips
		/// the overview refresh.
		/// </summary>
		public long Kit_Overview_ID
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["kit_part_ov_id"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_part_ov_id"] = 0;
					return 0;
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["kit_part_ov_id"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Marks a kit member part. With a non-zero Kit_Overview_ID, saving or deleting it
		/// refreshes the overview row.
		/// </summary>
		public bool Kit_Part_Is
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["kit_part_is"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_part_is"] = false;
					return false;
				}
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
				ds.Tables[0].Rows[0]["kit_part_is"] = value;
				IsDirty = true;
			}
		}
		public bool Is_Loaner
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["is_loaner"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["is_loaner"] = false;
					return false;
				}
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
				ds.Tables[0].Rows[0]["is_loaner"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Quantity the kit requires of this part, stored from GeneralPartInfo when the part is
		/// added.
		/// </summary>
		public double Kit_Part_QtyNeeded
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["kit_part_qty_need"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_part_qty_need"] = 0;
					return 0;
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["kit_part_qty_need"] = value;
				IsDirty = true;
			}
		}
		public double Cost
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else if(this.Kit_Overview_Is)
					{
						// An overview row's cost is the kit total from WO_Parts_Cost_ForKit rather
						// than its own cost column.
						return Parts.GetCost_ForPartsKit(dbString, this.PrimaryKey);
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["cost"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["cost"] = 0;
					return 0;
				}
			}
			set
			{
				// Cost cannot be set on an overview row, because the getter would ignore the
				// stored value.
				if(this.Kit_Overview_Is)
				{
					throw new ApplicationException("db707");
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["cost"] = value;
				IsDirty = true;
			}
		}
		public double RetailPrice
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["retail_price"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["retail_price"] = 0;
					return 0;
				}
			}
			set
			{
				// An overview row's retail can be set only while it uses a specified price;
				// otherwise it comes from the kit.
				if(this.Kit_Overview_Is && !this.Kit_Overview_UseSpecificPrice)
				{
					throw new ApplicationException("db707");
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["retail_price"] = value;
				IsDirty = true;
				// After-discount retail is recomputed from the new retail and the current discount
				// settings.
				this.SetRetailPriceAfterDiscount();
			}
		}
		public double Discount_Percent
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else if(this.Kit_Overview_Is && !this.Kit_Overview_UseSpecificPrice)
					{
						// An overview row without a specified price reports no discount, so its
						// after-discount retail equals its retail.
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["discount"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["discount"] = 0;
					return 0;
				}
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
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["discount"] = value;
				IsDirty = true;
				// Changing the percentage recomputes the after-discount retail immediately.
				this.SetRetailPriceAfterDiscount();
			}
		}
		public bool Discount_Use
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					else if(this.Kit_Overview_Is && !this.Kit_Overview_UseSpecificPrice)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["discount_use"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["discount_use"] = false;
					return false;
				}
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
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["discount_use"] = value;
				IsDirty = true;
				// Turning the discount on or off also recomputes the after-discount retail.
				this.SetRetailPriceAfterDiscount();
			}
		}
		public bool Taxable
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["taxable"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["taxable"] = false;
					return false;
				}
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
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["taxable"] = value;
				IsDirty = true;
			}
		}
		public double Ship_In
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else if(this.Kit_Overview_Is)
					{
						// An overview row's inbound shipping is the kit total from
						// WO_Parts_ShipIn_ForKit.
						return Parts.GetShippingIn_ForPartsKit(dbString, this.PrimaryKey);
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["ship_in"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ship_in"] = 0;
					return 0;
				}
			}
			set
			{
				// Inbound shipping cannot be set on an overview row, because the getter computes
				// it from the kit.
				if(this.Kit_Overview_Is)
				{
					throw new ApplicationException("db707");
				}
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
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["ship_in"] = value;
				IsDirty = true;
			}
		}
		public double Ship_Out
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else if(this.Kit_Overview_Is)
					{
						// An overview row's outbound shipping is the kit total from
						// WO_Parts_ShipOut_ForKit.
						return Parts.GetShippingOut_ForPartsKit(dbString, this.PrimaryKey);
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["ship_out"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ship_out"] = 0;
					return 0;
				}
			}
			set
			{
				// Outbound shipping cannot be set on an overview row, for the same reason as
				// Ship_In.
				if(this.Kit_Overview_Is)
				{
					throw new ApplicationException("db707");
				}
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
				if(IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["ship_out"] = value;
				IsDirty = true;
			}
		}
		public string SerialNumber_Old
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["old_sn"].ToString();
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
				ds.Tables[0].Rows[0]["old_sn"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// Used as the serial number when the part is re-added to stock, and written into history
		/// and usage entries.
		/// </summary>
		public string SerialNumber_New
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["new_sn"].ToString();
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
				ds.Tables[0].Rows[0]["new_sn"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Condition
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["condition"].ToString();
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
				ds.Tables[0].Rows[0]["condition"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Notes
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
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
				// Limit is 2^30 - 1 = 1073741823 characters. Anything at or above that is refused.
				if(value.Length >= System.Convert.ToInt32(Math.Pow(2, 30)-1))
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Date_Needed
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				// LoadSaveDate formats the stored date, and its SetDate counterpart parses text
				// back into the column.
				return LoadSaveDate.GetDate(ds, 0, "date_needed");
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

				LoadSaveDate.SetDate(ds, 0, "date_needed", value);
				IsDirty = true;
			}
		}
		public string Inspect_Date
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return LoadSaveDate.GetDate(ds, 0, "inspect_date");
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

				LoadSaveDate.SetDate(ds, 0, "inspect_date", value);
				IsDirty = true;
			}
		}
		public string Inspect_Vendor
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_vendor"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_vendor"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_PO
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_po"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_po"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_LotNumber
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_lot"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_lot"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_Invoice
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_invoice"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_invoice"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_Approved
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_approved"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_approved"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_Initials
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["inspect_initials"].ToString();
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
				ds.Tables[0].Rows[0]["inspect_initials"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Inspect_ShelfLife
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return LoadSaveDate.GetDate(ds, 0, "inspect_shelf_life");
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

				LoadSaveDate.SetDate(ds, 0, "inspect_shelf_life", value);
				IsDirty = true;
			}
		}
		public string Inspect_WarrantyExpires
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return LoadSaveDate.GetDate(ds, 0, "inspect_warr");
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

				LoadSaveDate.SetDate(ds, 0, "inspect_warr", value);
				IsDirty = true;
			}
		}
		/// <summary>
		/// Stock location copied from the stock record when the part was added from stock.
		/// </summary>
		public string LocationPart
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["part_location"].ToString();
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
				ds.Tables[0].Rows[0]["part_location"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// Read-only. The value is kept up to date by SetRetailPriceAfterDiscount and by
		/// ActuallyAddNew.
		/// </summary>
		public double RetailPrice_AfterDiscount
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["retail_price_afterdiscount"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["retail_price_afterdiscount"] = 0;
					return 0;
				}
			}
		}

		/// <summary>
		/// Writes PricingCalcs.RetailAfterDiscountOff for the current retail, discount flag and
		/// percentage. A failure is swallowed and leaves the previous value. Example: retail 100
		/// with 10 percent discount in use, going by the method name, gives 90.
		/// </summary>
		private void SetRetailPriceAfterDiscount()
		{
			try
			{
				ds.Tables[0].Rows[0]["retail_price_afterdiscount"] = PricingCalcs.RetailAfterDiscountOff(this.RetailPrice, this.Discount_Use, this.Discount_Percent);
			}
			catch(Exception){}
		}

		/// <summary>
		/// Retail of the stock record the part came from. Delete_AndReaddToStock uses it when
		/// putting the part back.
		/// </summary>
		public double OriginalRetail
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["original_retail"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["original_retail"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["original_retail"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Cost of the stock record the part came from. Delete_AndReaddToStock restocks at this
		/// figure rather than the current cost.
		/// </summary>
		public double OriginalCost
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["original_cost"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["original_cost"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["original_cost"] = value;
				IsDirty = true;
			}
		}
		public string Pull_Stock_PullTicket
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["pull_stock_number"].ToString();
			}
			// This setter and Pull_PurchaseOrder_Number check IsLocked and CanEdit but not the
			// item lock.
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
				ds.Tables[0].Rows[0]["pull_stock_number"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// ActuallyAddNew sets it to QtyUsed when the part is deducted from stock.
		/// </summary>
		public double Pull_Stock_Quantity
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["pull_stock_qty"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["pull_stock_qty"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["pull_stock_qty"] = value;
				IsDirty = true;
			}
		}
		public string Pull_PurchaseOrder_Number
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["pull_po_number"].ToString();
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
				ds.Tables[0].Rows[0]["pull_po_number"] = value.Trim();
				IsDirty = true;
			}
		}
		public double Pull_PurchaseOrder_Qty
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["pull_po_qty"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["pull_po_qty"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["pull_po_qty"] = value;
				IsDirty = true;
			}
		}
		public bool Warranty_Rejected
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["warr_rejected"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["warr_rejected"] = false;
					return false;
				}
			}
			set
			{
				ds.Tables[0].Rows[0]["warr_rejected"] = value;
				IsDirty = true;
			}
		}
		public string Warranty_Notes
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["warr_notes"].ToString();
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
				if(value.Length >= 200)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["warr_notes"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// Stamped with the current time by SaveInfo before every non-delete save.
		/// </summary>
		public DateTime Last_Modified
		{
			get
			{
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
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
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// SaveInfo stamps it with the ProgramEBis value of EBisPrograms.
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
				if(!this.IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Returns 0 when nothing is loaded or the id is null. Unlike the other getters, it writes
		/// nothing back into the row.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(InvalidCastException)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Runs WO_Parts_MakeAllTaxable for the work order.
		/// </summary>
		public static void MakeAllPartsTaxable(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
		
			AccessSP.NonQuery(ConnectionString, "WO_Parts_MakeAllTaxable", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
		}

		/// <summary>
		/// Sends the part list as an XML parameter and returns the procedure's string result. A
		/// failure is returned as "Error:" plus the message instead of throwing.
		/// </summary>
		public static string BatchApproveParts(string ConnectionString, long userID, string xmlPartList)
		{
			string strRet = "";
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@userID", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@userID"].Value = userID;
			cmdSel.Parameters.Add("@PartIDList", SqlDbType.Xml);
			cmdSel.Parameters["@PartIDList"].Value = xmlPartList;
			try
			{
				strRet = AccessSP.String_SP(ConnectionString, "WO_BatchApproveParts", cmdSel);
			}
			catch(Exception bug)
			{
				strRet = "Error:" + bug.Message;
			}

			cmdSel.Dispose();
			cmdSel = null;

			return strRet;
		}

		/// <summary>
		/// Runs WO_Parts_SetToMaxValues for the given work order.
		/// </summary>
		public static void SetPartsToMaxPrice(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@wo_id"].Value = WO_Overview_ID;
		
			AccessSP.NonQuery(ConnectionString, "WO_Parts_SetToMaxValues", cmdSel);	

			cmdSel.Dispose();
			cmdSel = null;
		}

		public static DataTable List_Item_WithPOInfo(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			// The result is copied before rows are removed, so the table returned by Table_SP
			// itself is not altered.
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListForItem", cmdSel).Copy();
			// Column 1 holds the part number and column 7 the PO in this listing. Item-only mode
			// ignores item_num because every row belongs to the same item.
			Parts.DeletePODuplicatesForListing(dt, 1, 7, true);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_WO_WithPOInfo(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			// Here the returned table is thinned directly, without a copy.
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListAllForWO", cmdSel);
			// Part number at column 2 and PO at column 11. A change of item_num also starts a new
			// group, because this listing spans items.
			Parts.DeletePODuplicatesForListing(dt, 2, 11, false);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Thins a listing where a part can appear once per PO. Rows with an empty PO are left
		/// alone. Rows are grouped by part number, and by item number when not item-only, based
		/// only on a change from the previous row, so rows of one group must be adjacent. Within a
		/// group each WO part keeps at most one PO row, and a PO shared by several parts stays on a
		/// later part only while the PO quantity still covers it.
		/// </summary>
		private static void DeletePODuplicatesForListing(DataTable dt, int PartNum_Col, int PO_Col, bool IsItemOnly)
		{
			// Group state: strID collects "[part::po]" tags already seen, strClearedIDs collects
			// "[id]" tags of parts already settled, thePOQty is the PO quantity still unassigned,
			// and i is how many listing rows the current id has.
			long lngWOPartsID = 0;
			long lngLastID = 0;
			int i = 0;
			string lastItemNum = "0";
			string checkItemNum = "0";
			string partNum = "";
			string checkPartNum = "";
			double thePOQty = 0;
			string strPO = "";
			string strCheckPO = "";
			string strID = "";
			int lngMultiIDs = 0;
			string strClearedIDs = "";
			int lngParts = 0;
			int rows = dt.Rows.Count;
			for(int v=0; v < rows; v++)
			{
				// checkItemNum keeps the previous row's item number before lastItemNum is
				// overwritten with this row's.
				checkItemNum = lastItemNum;
				try
				{
					// A first column that does not cast to long counts as id 0.
					lngWOPartsID = (long)dt.Rows[v][0];
				}
				catch(Exception)
				{
					lngWOPartsID = 0;
				}
				checkPartNum = dt.Rows[v][PartNum_Col].ToString();
				strCheckPO = dt.Rows[v][PO_Col].ToString();
				if(!IsItemOnly)
				{
					lastItemNum = dt.Rows[v]["item_num"].ToString();
				}

				// A new group resets all state. lngLastID is set to the current id, so i stays 0
				// for the group's first part and the quantity branch below cannot apply to it.
				if(partNum != checkPartNum || (!IsItemOnly && checkItemNum != lastItemNum))
				{
					partNum = checkPartNum;
					strID = "";
					lngParts = 0;
					strClearedIDs = "";
					lngMultiIDs = 0;

					lngLastID = lngWOPartsID;
					i = 0;
					try
					{
						// The group's PO quantity comes from its first row; a missing or null
						// qty_onpo counts as 0.
						thePOQty = System.Convert.ToDouble(dt.Rows[v]["qty_onpo"]);
					}
					catch(Exception)
					{
						thePOQty = 0;
					}
				}
				// On reaching a different part id, the rows carrying that id are counted through a
				// DataView filter. DataView's default row state leaves out rows already deleted.
				if(lngLastID != lngWOPartsID)
				{
					DataView dv = new DataView(dt);
					dv.RowFilter = "id = " + lngWOPartsID;
					i = dv.Count;
					dv.Dispose();
					dv = null;

					lngLastID = lngWOPartsID;
				}
				// Example: part A, ids 5 then 6, both on PO P1. Row id 5 records "[A::P1]" and
				// settles "[5]". Row id 6 finds the tag already present and goes to the quantity
				// test.
				if(strCheckPO != "")
				{
					strCheckPO = "[" + checkPartNum + "::" + strCheckPO + "]";
					strPO = "[" + lngWOPartsID.ToString() + "]";

					// A part already settled loses its further PO rows. Example: id 5 listed on P1
					// and then P2 keeps only the P1 row.
					if(strClearedIDs.IndexOf(strPO) == -1)
					{
						lngMultiIDs += 1;
						if(strID.IndexOf(strCheckPO) != -1)
						{
							// With qty_onpo 5, id 5 needing 3 of 0 used leaves 2. Id 6 needing 2
							// fits, keeps P1 and leaves 0. Had it needed 3, it would not fit.
							if(i == 1 && System.Convert.ToDouble(dt.Rows[v]["qty_needed"]) - System.Convert.ToDouble(dt.Rows[v]["qty_used"]) <= thePOQty)
							{
								thePOQty -= (System.Convert.ToDouble(dt.Rows[v]["qty_needed"]) - System.Convert.ToDouble(dt.Rows[v]["qty_used"]));
							}
							else if(lngMultiIDs > i)
							{
								// When it does not fit, the row stays but shows no PO. The PO
								// column is emptied, the column after it is nulled and the id is
								// marked settled.
								dt.Rows[v][PO_Col] = "";
								dt.Rows[v][PO_Col + 1] = System.DBNull.Value;
								strClearedIDs += strPO;
							}
							else
							{
								// Otherwise the duplicate row is deleted and the count it added is
								// taken back.
								dt.Rows[v].Delete();
								lngMultiIDs -= 1;
							}
						}
						else
						{
							// The first time a PO appears in the group, the part keeps it and its
							// outstanding quantity (needed minus used) is taken from the PO
							// quantity.
							strID += strCheckPO;
							strClearedIDs += strPO;
							lngParts += 1;
							thePOQty -= (System.Convert.ToDouble(dt.Rows[v]["qty_needed"]) - System.Convert.ToDouble(dt.Rows[v]["qty_used"]));
						}
					}
					else
					{
						dt.Rows[v].Delete();
					}
				}
			}
			// Commits the deletions and blanked values so the caller gets a table with no pending
			// row changes.
			dt.AcceptChanges();
		}

		/// <summary>
		/// Runs WO_Parts_ListForItem_JustID for one estimate item.
		/// </summary>
		public static DataTable List_Item_JustID(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListForItem_JustID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_Item_Simple(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListSimple", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_IndivPartsKit(string ConnectionString, long kit_part_ov_id)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@kit_part_ov_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@kit_part_ov_id"].Value = kit_part_ov_id;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListIndivPartsKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable ListPOsForPartNumber(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_GetPOInfoForPart", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Returns the PO details for this part's own occurrence among the PO rows of its part
		/// number. The struct is cleared first, so a part without a matching row comes back with
		/// the cleared defaults.
		/// </summary>
		public static GeneralPOInfo GetPOInfoForItem(string ConnectionString, long WO_Parts_ID)
		{
			DataRow dr;
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_GetPOInfoForPart", cmdSel);

			GeneralPOInfo gPO = new GeneralPOInfo();
			ClearStructs.ClearGeneralPOInfo(ref gPO);

			int lngThePart = 0;
			if(dt.Rows.Count > 0)
			{
				// UsingInstanceOfPartinWO is 1-based and taken from the first row. Example: 2
				// selects row index 1, and with only one row nothing is filled.
				lngThePart = Convert.ToInt32(dt.Rows[0]["UsingInstanceOfPartinWO"]) - 1;
				if(dt.Rows.Count > lngThePart)
				{
					try
					{
						dr = dt.Rows[lngThePart];

						gPO.IsOnPO = true;

						gPO.Buyer_Name = dr["created_by"].ToString();
						gPO.Date_Arrival = dr["date_arrive"].ToString();
						gPO.Date_Placed = dr["date_ordered"].ToString();
						gPO.PONumber = dr["po"].ToString();
						// The ordered quantity is not taken from the result and is always reported
						// as 0.
						gPO.QtyOrdered = 0;
						gPO.Ship_Method = dr["ship_method"].ToString();
						gPO.Ship_TrackingNumber = dr["tracking_number"].ToString();
						gPO.Vendor = dr["vendor"].ToString();
						gPO.Vendor_Contact = dr["contact"].ToString();
						gPO.Vendor_Phone = dr["phone"].ToString();
					}
					catch(Exception)
					{
						return gPO;
					}
				}
			}

			cmdSel.Dispose();
			cmdSel = null;
			dt.Dispose();
			dt = null;

			return gPO;
		}

		public static DataTable ListPartsInKit(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListPartsInKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Count of parts in the kit whose overview row has this id, from
		/// WO_Parts_GetNumOfPartsInKit.
		/// </summary>
		public static int NumberofPartsInPartsKit(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			int iRet = AccessSP.Int_SP(ConnectionString, "WO_Parts_GetNumOfPartsInKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		/// <summary>
		/// Returns WO_Parts_IsPartOnPO's integer result for the part.
		/// </summary>
		public static int NumberOfPOsForPart(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			int iRet = AccessSP.Int_SP(ConnectionString, "WO_Parts_IsPartOnPO", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		public static int NumberofPartsOnItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			int iRet = AccessSP.Int_SP(ConnectionString, "WO_Parts_GetNumOfPartsOnItem", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		public static DataTable ListPartsInKit_JustID(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = WO_Parts_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListPartsInKit_JustID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Lists parts needing a PO across every work and repair order at the location and company.
		/// </summary>
		public static DataTable List_NeedToBeOrdered(string ConnectionString, string LocationID, string CompanyName, bool UseIndivInspection)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmdSel.Parameters["@loc_id"].Value = LocationID;
			cmdSel.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
			cmdSel.Parameters["@company_name"].Value = CompanyName;
			cmdSel.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
			cmdSel.Parameters["@IsIndivInspect"].Value = UseIndivInspection;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_NeededPartsWNoPO_AllWOsROs", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Same listing limited to a single work or repair order.
		/// </summary>
		public static DataTable List_NeedToBeOrdered(string ConnectionString, bool UseIndivInspection, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
			cmdSel.Parameters["@IsIndivInspect"].Value = UseIndivInspection;
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_NeededPartsWNoPO_SingleWORO", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Both lookups take estimate and part number; they differ only in the procedure run,
		/// WO_Parts_GetIDofNeededPart here and the _Original variant below.
		/// </summary>
		public static long GetID_QtyNeededRecord_ForAdd(string ConnectionString, long WO_Estimate_ID, string PartNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmdSel.Parameters["@part_number"].Value = PartNumber;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetIDofNeededPart", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		public static long GetID_QtyNeededRecord_Original(string ConnectionString, long WO_Estimate_ID, string PartNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmdSel.Parameters["@part_number"].Value = PartNumber;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetIDofNeededPart_Original", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		public static long GetEstimateID_FromPartsID(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_parts_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_parts_id"].Value = WO_Parts_ID;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetEstimateID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		public static long GetPartsID_ForPartNumber(string ConnectionString, long WO_Estimate_ID, string PartNum)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmdSel.Parameters["@part_number"].Value = PartNum;
			cmdSel.Parameters.Add("@wo_estimate_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		/// <summary>
		/// SetAsTaxableIfNeeded and ChangedPartNumber use this to reach the parent work order.
		/// </summary>
		public static long GetOverviewID_FromPartsID(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_parts_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_parts_id"].Value = WO_Parts_ID;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetOverviewID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		public static long GetKitOverviewID_FromPartsID(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@part_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@part_id"].Value = WO_Parts_ID;

			long Ret = AccessSP.Long_SP(ConnectionString, "WO_Part_GetKitOVID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		public static int GetItemNumber_FromPartsID(string ConnectionString, long WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_parts_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@wo_parts_id"].Value = WO_Parts_ID;

			int Ret = AccessSP.Int_SP(ConnectionString, "WO_Parts_GetItemNumber", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return Ret;
		}

		/// <summary>
		/// Any count above zero from WO_Parts_IsPartAlreadyOnItem means the part is already on the
		/// item.
		/// </summary>
		public static bool IsPartAlreadyOnItem(string ConnectionString, long WO_Estimate_ID, string PartNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_est", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@wo_est"].Value = WO_Estimate_ID;
			cmdSel.Parameters["@part_number"].Value = PartNumber;
	
			int Ret = AccessSP.Int_SP(ConnectionString, "WO_Parts_IsPartAlreadyOnItem", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			if(Ret > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The kit-total helpers take the id of the kit's overview row. The overview getters pass
		/// their own PrimaryKey.
		/// </summary>
		public static double GetShippingIn_ForPartsKit(string ConnectionString, long MainKitOV_WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = MainKitOV_WO_Parts_ID;

			double iRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_ShipIn_ForKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		/// <summary>
		/// Returns the result of WO_Parts_HighestPrice for this part number on the work order.
		/// </summary>
		public static double GetHighestPriceOnWO(string ConnectionString, long WO_ID, string PartNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@wo_id"].Value = WO_ID;
			cmdSel.Parameters["@part_number"].Value = PartNumber;

			double iRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_HighestPrice", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		public static double GetShippingOut_ForPartsKit(string ConnectionString, long MainKitOV_WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = MainKitOV_WO_Parts_ID;

			double iRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_ShipOut_ForKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		public static double GetCost_ForPartsKit(string ConnectionString, long MainKitOV_WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = MainKitOV_WO_Parts_ID;

			double iRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_Cost_ForKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		public static int NumberOfPartsNeeded_OnOpenItems(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			int lngRet = AccessSP.Int_SP(ConnectionString, "WO_Parts_NumOnOpenItems", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return lngRet;
		}

		public static double GetGeneralRetailForPart(string ConnectionString, long ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@id"].Value = ID;

			double dblRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_GetGeneralRetail", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dblRet;
		}

		/// <summary>
		/// Used by Kit_Overview_UseSpecificPrice as the overview row's retail once a specified
		/// price is turned off.
		/// </summary>
		public static double GetRetail_ForPartsKit(string ConnectionString, long MainKitOV_WO_Parts_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@id"].Value = MainKitOV_WO_Parts_ID;

			double iRet = AccessSP.Double_SP(ConnectionString, "WO_Parts_RetailWithDisc_ForKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return iRet;
		}

		/// <summary>
		/// Finds the id of a row just inserted by ActuallyAddNew, matching estimate id, part number
		/// and the for_reload marker written into the row.
		/// </summary>
		private static long GetForReload(string ConnectionString, long FID, string partNumber, string Code)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@fid", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@for_reload", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@fid"].Value = FID;
			cmdSel.Parameters["@part_number"].Value = partNumber;
			cmdSel.Parameters["@for_reload"].Value = Code;

			long lngRet = AccessSP.Long_SP(ConnectionString, "WO_Parts_GetReloadID", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return lngRet;
		}

		/// <summary>
		/// Works out the labor kit's last item number from its start item, then counts parts over
		/// that item range.
		/// </summary>
		public static int NumberOfPartsInLaborKit(string ConnectionString, long WO_Overview_ID, string LaborKit, int StartItemNumber)
		{
			int EndItemNumber = Estimate.LaborKit_GetLastItemNumber(ConnectionString, WO_Overview_ID, StartItemNumber, LaborKit);

			return Parts.NumberOfPartsInLaborKit(ConnectionString, WO_Overview_ID, LaborKit, StartItemNumber, EndItemNumber);
		}

		/// <summary>
		/// Counts parts on items StartItemNumber through EndItemNumber for the labor kit, using
		/// WO_Estimate_NumPartsInKit.
		/// </summary>
		public static int NumberOfPartsInLaborKit(string ConnectionString, long WO_Overview_ID, string LaborKit, int StartItemNumber, int EndItemNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@labor_kit", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@start_item_num", SqlDbType.Int, 4);
			cmdSel.Parameters.Add("@end_item_num", SqlDbType.Int, 4);

			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
			cmdSel.Parameters["@labor_kit"].Value = LaborKit;
			cmdSel.Parameters["@start_item_num"].Value = StartItemNumber;
			cmdSel.Parameters["@end_item_num"].Value = EndItemNumber;

			int lngRet = AccessSP.Int_SP(ConnectionString, "WO_Estimate_NumPartsInKit", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return lngRet;
		}

		public static DataTable OutstandingPartsForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@item_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@item_id"].Value = WO_Estimate_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_OutstandingPartsForItem", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_Parts_ForCoreProcessing(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ListPartsToBeCored", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_WarrantyParts(string ConnectionString, long WO_Overview_ID, string PartNumber)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@part_number", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@wo_id"].Value = WO_Overview_ID;
			cmdSel.Parameters["@part_number"].Value = PartNumber;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_OpenWarranty", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Both loaner reports take a location and a work order number; they differ only in the
		/// report procedure.
		/// </summary>
		public static DataTable Loaners_Outstanding(string ConnectionString, string LocationID, string WorkOrder)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@work_order", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@loc_id"].Value = LocationID;
			cmdSel.Parameters["@work_order"].Value = WorkOrder;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Report_Loaners001", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable Loaners_Fulfilled(string ConnectionString, string LocationID, string WorkOrder)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@work_order", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@loc_id"].Value = LocationID;
			cmdSel.Parameters["@work_order"].Value = WorkOrder;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Report_Loaners002", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Called by SaveInfo after a part number change on an existing row, while
		/// strLoadedPartNumber still holds the old number. It writes history under both numbers,
		/// re-points usage rows when the new number is a master part, and runs WO_Parts_ChangePN.
		/// </summary>
		private void ChangedPartNumber(string oldPart)
		{
			if(oldPart != "")
			{
				// The parent work order supplies the location and number used in both history
				// entries.
				long ovID = GetOverviewID_FromPartsID(Parts.dbString, this.PrimaryKey);
				string strTheLoc = Overview.GetLocationID(Parts.dbString, ovID);
                string strWorkOrderNumber = Overview.GetWorkOrderNumber(Parts.dbString, ovID);

				// One entry goes under the old part number, so each part's history shows the
				// change.
				string strTheDescrip = "Changed part number from: " + oldPart + " to " + this.PartNumber;

				LanraRel.Records.MasterParts.History.AddHistory(Parts.dbString, 
					strTheLoc, this.objSec.UserName, oldPart, "", 0, 
					LanraRel.Records.MasterParts.History_Sections.WorkOrders, strWorkOrderNumber, 
					this.ForeignID_WO_Estimate_ID, strTheDescrip, this.Inspect_LotNumber, this.SerialNumber_New);

				// This text relies on strLoadedPartNumber still being the old value, which holds
				// because SaveInfo updates it only after this call returns.
				string strTheDescripForNew = "Changed part number to: " + this.PartNumber + " from " + this.strLoadedPartNumber;

				LanraRel.Records.MasterParts.History.AddHistory(Parts.dbString,
					strTheLoc, this.objSec.UserName, this.PartNumber, "", 0,
					LanraRel.Records.MasterParts.History_Sections.WorkOrders, strWorkOrderNumber,
					this.ForeignID_WO_Estimate_ID, strTheDescripForNew,
					this.Inspect_LotNumber, this.SerialNumber_New);

				// Usage rows are re-pointed only when the new number exists in master parts. They
				// are matched by this row's id and by the WO or RO usage type of the parent order.
				if(MasterParts.General.DoesPartNumberExist(dbString, this.PartNumber))
				{
					// A parameterised statement, so the part number never becomes part of the SQL
					// text.
					string strSQl = "UPDATE MParts_Usage SET part_number = @new_pn WHERE fid = @parts_id AND type = @type";
					int iType = (int)UsageType.WorkOrder;
					if(Overview.IsRepairOrder(dbString, ovID))
					{
						iType = (int)UsageType.RepairOrder;
					}
					SqlCommand cmdSel1 = new SqlCommand();
					cmdSel1.Parameters.Clear();
					cmdSel1.Parameters.Add("@new_pn", this.PartNumber);
					cmdSel1.Parameters.Add("@parts_id", this.PrimaryKey);
					cmdSel1.Parameters.Add("@type", iType);
					AccessSP.Manual_Query(Parts.dbString, strSQl, cmdSel1);
					cmdSel1.Dispose();
					cmdSel1 = null;
				}

				// WO_Parts_ChangePN receives the id with the old and new numbers. Any failure here
				// is ignored so the save that triggered it still completes.
				try
				{
					SqlCommand cmdSel2 = new SqlCommand();
					cmdSel2.Parameters.Add("@id", SqlDbType.BigInt, 8);
					cmdSel2.Parameters.Add("@original_pn", SqlDbType.VarChar, 50);
					cmdSel2.Parameters.Add("@new_pn", SqlDbType.VarChar, 50);

					cmdSel2.Parameters["@id"].Value = this.PrimaryKey;
					cmdSel2.Parameters["@original_pn"].Value = oldPart;
					cmdSel2.Parameters["@new_pn"].Value = this.PartNumber;

					AccessSP.Table_SP(Parts.dbString, "WO_Parts_ChangePN", cmdSel2);

					cmdSel2.Dispose();
					cmdSel2 = null;
				}
				catch(Exception){}
			}
		}

		public static DataTable List_PartsToPull_Stock(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", WO_Overview_ID);

			// Copied so the caller gets a table detached from AccessSP's result.
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ToPull_Stock", cmdSel).Copy();

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_PartsToPull_PurchaseOrders(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_overview_id", WO_Overview_ID);

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ToPull_PO", cmdSel).Copy();

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		public static DataTable List_PartsToPull_AllWOs(string ConnectionString, string LocationID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@loc_id"].Value = LocationID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Parts_ToPull_ForPartsGuy", cmdSel).Copy();

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Passes the WO part id, the acting user and the recipient to
		/// WO_Parts_ClearPullInfo_Stock. The PO variant below takes the same arguments.
		/// </summary>
		public static void PullInfo_Clear_Stock(string ConnectionString, long WO_Parts_ID, string GarnoDorUser, string GivenTo)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_parts_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@garnodor_user", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@given_to", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@wo_parts_id"].Value = WO_Parts_ID;
			cmdSel.Parameters["@garnodor_user"].Value = GarnoDorUser;
			cmdSel.Parameters["@given_to"].Value = GivenTo;

			AccessSP.NonQuery(ConnectionString, "WO_Parts_ClearPullInfo_Stock", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
		}

		public static void PullInfo_Clear_PO(string ConnectionString, long WO_Parts_ID, string GarnoDorUser, string GivenTo)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@wo_parts_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@garnodor_user", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@given_to", SqlDbType.VarChar, 50);

			cmdSel.Parameters["@wo_parts_id"].Value = WO_Parts_ID;
			cmdSel.Parameters["@garnodor_user"].Value = GarnoDorUser;
			cmdSel.Parameters["@given_to"].Value = GivenTo;

			AccessSP.NonQuery(ConnectionString, "WO_Parts_ClearPullInfo_PO", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
		}

		/// <summary>
		/// Writes a request-status log entry for one part. SaveInfo and ActuallyAddNew call it with
		/// the before and after values.
		/// </summary>
		public static void RequestStatus_Changed(string ConnectionString, long WO_Parts_ID, long UserID, string Status_Before, string Status_After)
		{
			// Nothing is logged when there was no status before and none after. Example: "(none)"
			// to "" returns early, while "(none)" to "Approved" is logged.
			if(Status_Before == "" || Status_Before == "(none)")
			{
				if(Status_After == "" || Status_After == null)
				{
					return;
				}
			}
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@part_id", SqlDbType.Int, 4);
			cmdSel.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@status_before", SqlDbType.VarChar, 20);
			cmdSel.Parameters.Add("@status_after", SqlDbType.VarChar, 20);

			cmdSel.Parameters["@part_id"].Value = WO_Parts_ID;
			cmdSel.Parameters["@user_id"].Value = UserID;
			cmdSel.Parameters["@status_before"].Value = Status_Before;
			cmdSel.Parameters["@status_after"].Value = Status_After;

			AccessSP.NonQuery(ConnectionString, "WO_Parts_RequestLog_Add", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
		}

		/// <summary>
		/// The seven request statuses offered in menus. "Issued" is also the status ActuallyAddNew
		/// forces when a part is taken from stock.
		/// </summary>
		public static object[] PartsRequest_BuildMenu_All()
		{
			object[] o = new object[7];
			o[0] = "Entered";
			o[1] = "Approved";
			o[2] = "Ordered";
			o[3] = "Received";
			o[4] = "Received (Partial)";
			o[5] = "Issued";
			o[6] = "Rejected";
            
			return o;
		}

		/// <summary>
		/// Returns the Users_PartsRequestAccess_AddPart result for the user and work order.
		/// </summary>
		public static bool PartsRequest_AccessToApproved(string ConnectionString, long UserID, long WOID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);

			cmdSel.Parameters["@user_id"].Value = UserID;
			cmdSel.Parameters["@wo_id"].Value = WOID;

			bool bRet = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Users_PartsRequestAccess_AddPart", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return bRet;
		}

		public static DataTable List_OutstandingPartsOnWOROs(string ConnectionString, string LocID, 
			string CompanyName, string RequestFilter, string Sort, bool SortDesc)
		{
			// The "(All)" menu choice becomes an empty filter before being passed as
			// @request_status.
			if(RequestFilter == "(All)")
			{
				RequestFilter = "";
			}
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@company", SqlDbType.VarChar, 100);
			cmdSel.Parameters.Add("@request_status", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@find_pn", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@sort", SqlDbType.VarChar, 50);
			cmdSel.Parameters.Add("@sortdesc", SqlDbType.Bit, 1);

			cmdSel.Parameters["@loc_id"].Value = LocID;
			cmdSel.Parameters["@company"].Value = CompanyName;
			cmdSel.Parameters["@request_status"].Value = RequestFilter;
			// The part-number search parameter is always sent empty from here.
			cmdSel.Parameters["@find_pn"].Value = "";
			cmdSel.Parameters["@sort"].Value = Sort;
			cmdSel.Parameters["@sortdesc"].Value = SortDesc;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_AllOutstandingParts", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}

		/// <summary>
		/// Returns the request-status log rows written by RequestStatus_Changed for one part.
		/// </summary>
		public static DataTable List_PartsRequestStatus_Log(string ConnectionString, long PartID)
		{
			SqlCommand cmdSel = new SqlCommand();
			cmdSel.Parameters.Add("@part_id", SqlDbType.BigInt, 8);
			cmdSel.Parameters["@part_id"].Value = PartID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_PartsRequest_GetLog", cmdSel);

			cmdSel.Dispose();
			cmdSel = null;
			return dt;
		}
	}
}
