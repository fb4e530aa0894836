/*
 * Loads, edits, saves and deletes one row of the MParts_Serial table, and offers static helpers
 * that look up, price, insert and delete serialized stock through stored procedures. A caller
 * builds the object, then calls Load or AddNew, which fill the inherited DataSet through LoadInfo;
 * property setters change row 0 and set IsDirty; SaveInfo writes the changes with a
 * SqlCommandBuilder and then writes the security, history and adjustment logs. The snapshot fields
 * loadedCost, loadedPart, strLoadedSerial and strLoadedOwner hold the values as loaded or last
 * saved, and SaveInfo compares against them to decide what to log. The constructor sets the
 * connection string and location as static base fields, so every record object in the process
 * shares them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts
{
	#region	Load/Save Stock_SN Table
	/// <summary>
	/// Holds at most one serial row at a time, always in ds.Tables[0].Rows[0]. Every property reads
	/// or writes that row.
	/// </summary>
	public class Stock_SN : EBisGeneral_Record
	{
		/// <summary>
		/// Table name given to the base class so it can fetch the new primary key after an insert.
		/// </summary>
		private string											tblName;
		/// <summary>
		/// Gives the permission flags checked by AddNew, Delete and the setters, and writes the
		/// View, Add, Modify and Delete transaction logs.
		/// </summary>
		private LanraRel.Security.Security_Base					objSec;
		/// <summary>
		/// Cost as it was at load or after the last save. SaveInfo uses it as the old cost in the
		/// Modify log and in adjustment entries, and compares it with Cost to see whether the price
		/// changed.
		/// </summary>
		private double											loadedCost;
		/// <summary>
		/// Set through OverrideSecurity. It lets AddNew and Delete skip their permission checks,
		/// but the property setters still check objSec.CanEdit.
		/// </summary>
		private bool											bOverrideSec;
		/// <summary>
		/// When true, SaveInfo and Delete also write AdjustLog entries for inserts, serial changes,
		/// cost changes and deletes.
		/// </summary>
		public bool												Log_ToStockAdjustment;
		/// <summary>
		/// Decided once in the constructor. It is true only when the company name matches, the
		/// online update option is on, and both stored credentials are non-empty.
		/// </summary>
		private bool											bUpdateIxvavan;

		/// <summary>
		/// Serial as loaded or last saved. SaveInfo writes history only when the current
		/// SerialNumber differs from it, then updates it.
		/// </summary>
		private string											strLoadedSerial		= "";
		/// <summary>
		/// Customer id as loaded or last saved; HasCustomerIDChanged compares against it.
		/// </summary>
		private string											strLoadedOwner		= "";
		/// <summary>
		/// Part number as loaded or last saved, used for the manufacturer quantity update. It is
		/// cleared after a delete.
		/// </summary>
		private string											loadedPart			= "";
		/// <summary>
		/// Credentials read from options in the constructor and passed to every manufacturer
		/// quantity update.
		/// </summary>
		private string											manuf_username		= "";
		private string											manuf_password		= "";

		/// <summary>
		/// Sets the connection string and current location as static base fields. Any later record
		/// object built with other values changes them for this instance as well.
		/// </summary>
		public Stock_SN(string ConnectionString, string UserName, string LocationNow)
		{
			ds = new DataSet();
			EBisGeneral_Record.dbString							= ConnectionString;
			Set_UserID(UserName);
			EBisGeneral_Record.glbLocNow						= LocationNow;

			// Permissions are loaded for the MasterParts section under the given user name.
			objSec												= new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);

			tblName												= "MParts_Serial";

			// These handlers let the base force-save path reload this row by PrimaryKey and write
			// it again through SaveInfo.
			this.ReloadInfo_ForForceSave						+= new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave							+= new GeneralDelegate(SaveInfoForForceSave);

			// Manufacturer updates are considered only when the main company name, read through a
			// stored procedure, equals this exact string. Any other name leaves bUpdateIxvavan
			// false.
			if (Config.CompanyInfo.GetMainCompanyName_FromSP(dbString) == "Ixvavan Airplane Company, Inc.")
			{
				bUpdateIxvavan									= true;
				if (bUpdateIxvavan)
				{
					// is auto update on?
					if (!Config.Options_All.Mooney_UpdatePartsOnline(dbString))
					{
						bUpdateIxvavan							= false;
					}
					if (bUpdateIxvavan)
					{
						// The settings array is read as element 0 for the user name and element 1
						// for the password.
						string[]								sSettings = Config.Options.Get_Mooney_UserPass(dbString, LocationNow);
						manuf_username							= sSettings[0];
						manuf_password							= sSettings[1];
						// If either credential is blank, updates are turned off, so
						// UpdatePartQuantity is never called without both values.
						if (manuf_username == "" || manuf_password == "")
						{
							bUpdateIxvavan						= false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Releases the security object and the base resources. After this, objSec is null, so any
		/// call that checks permissions or logs would throw.
		/// </summary>
		public void DisposeEverything()
		{
			tblName												= "";
			tblName												= null;

			strLoadedSerial										= "";
			strLoadedSerial										= null;

			strLoadedOwner										= "";
			strLoadedOwner										= null;

			objSec.DisposeEverything();
			objSec												= null;

			base.Dispose_Everything();
		}

		#region Event Declarations

		public event InsertedRecord Inserted_Record;							//	Event that is raised after the record is inserted

		public event UpdatedRecord Updated_Record;							//	Event that is raised after the record is updated

		public event DeletedRecord Deleted_Record;							//	Event that is raised after the record is deleted

		#endregion
		
		#region predefined code
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}


		#region Public Methods

		/// <summary>
		/// Load the Record into the DataSet
		/// </summary>
		/// <param name="val">The unique id of the record you are loading</param>
		public void Load(long val)
		{
			LoadInfo(val, "", false);
		}
		/// <summary>
		/// Passes an empty part number to LoadInfo, so a row created here starts with a blank
		/// part_number.
		/// </summary>
		public void Load(long val, bool CreateIfNotExist)
		{
			LoadInfo(val, "", CreateIfNotExist);
		}
		/// <summary>
		/// Only AddNew and Delete read this flag.
		/// </summary>
		public void OverrideSecurity(bool Override)
		{
			bOverrideSec = Override;
		}
		/// <summary>
		/// Finds the row id for a part and serial at the current location, then loads it by id.
		/// When no id is found, only FoundRecord changes, and the DataSet keeps whatever was loaded
		/// before.
		/// </summary>
		public void Load(string PartNumber, string SerialNumber)
		{
			SqlConnection cn										= new SqlConnection(EBisGeneral_Record.dbString);
			cn.Open();
			SqlCommand cmd											= new SqlCommand();
			cmd.Connection											= cn;
			cmd.CommandType											= CommandType.StoredProcedure;
			cmd.CommandText											= "MParts_Serial_GetID";
			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@serial", SerialNumber);
			cmd.Parameters.Add("@loc_id", EBisGeneral_Record.glbLocNow);

			long lngPartID											= 0;
			try
			{
				// Convert.ToInt64 turns a null result into 0. A DBNull or any database error
				// throws, the empty catch swallows it, and lngPartID stays 0.
				lngPartID											= Convert.ToInt64(cmd.ExecuteScalar());
			}
			catch (Exception){}
			cn.Close();
			cn.Dispose();
			cn														= null;
			cmd.Dispose();
			cmd														= null;

			// An id of zero or less counts as not found. IsLoaded and the contents of ds are left
			// as they were.
			if (lngPartID > 0)
			{
				this.Load(lngPartID);
			}
			else
			{
				FoundRecord											= false;
			}
		}


		//LOAD UP THE DataSet
		private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
		{
			// Pending edits to the current record are written before another one is loaded.
			// SaveInfo does nothing unless IsDirty is set. Clear empties the table so that Fill
			// does not append a second row behind the old row 0.
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}

			base.JustLoadedRecord();

			// The adapter is created once and reused. Its parameters are cleared so that each
			// select sends a single @id.
			if (da == null)
			{
				da = new SqlDataAdapter("", EBisGeneral_Record.dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}

			da.SelectCommand.CommandType	= CommandType.StoredProcedure;
			da.SelectCommand.CommandText	= "MParts_Serial_Select";
			// The parameter is mapped to the id source column; its value is set on the next line.
			da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");

			da.SelectCommand.Parameters["@id"].Value	= lval;

			// AddNew passes id 0 together with CreateIfNotExist, so a blank row is built below
			// only when this select returns no row for that id.
			da.Fill(ds);

			// IsLoaded becomes true even when no row came back, so the next LoadInfo call will
			// still call SaveInfo first.
			this.IsLoaded							= true;

			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					//							IMPORTANT NOTE
					//-------------------------------------------------------------
					//	If your SELECT statement returns column data, other than
					//	what gets auto-filled during the AddNew() statement process,
					//	Doing this will cause errors. So either kill the column
					//	filling parts (your loop you see here) of this code or having 
					//	your SELECT statement return the same column indexes
					//	as the SaveInfo() method's INSERT statement
					//	
					SetFieldtoBlank							SFtB = new SetFieldtoBlank();
					// Column 0 is skipped by the loop, which starts at 1. Every other column is
					// filled by SetFieldtoBlank, then part, customer and location are set. A new
					// serial always starts owned by STOCK at the current location.
					DataRow									dr	= ds.Tables[0].NewRow();

					int FieldCount							= 0;
					int FieldMax							= ds.Tables[0].Columns.Count;
					for (FieldCount = 1; FieldCount < FieldMax; FieldCount++)
					{
						SFtB.SetField(ds, dr, FieldCount);
					}
					dr["part_number"]						= sval;
					dr["cust_id"]							= "STOCK";
					dr["loc_id"]							= EBisGeneral_Record.glbLocNow;
					ds.Tables[0].Rows.Add(dr);

					// The blank row is inserted at once. AddNew therefore writes a database row
					// before the caller sets a serial, and later setters and SaveInfo turn it into
					// an update. The duplicate-serial check in SaveInfo runs against the blank
					// row's serial.
					this.IsDirty							= true;
					this.WillInsert							= true;
					this.SaveInfo();
					// Setting DidAdd keeps the View transaction log below from being written for a
					// row created in this call.
					FoundRecord								= true;
					DidAdd									= true;
				}
				else
				{
					FoundRecord								= false;
				}
			}
			else
			{
				FoundRecord									= true;
			}
			
			// Loading never leaves the record dirty. For a created row, SaveInfo has already
			// cleared the flag.
			this.IsDirty									= false;

			if (FoundRecord && DidAdd == false)
			{
				// A View entry is logged with the id of the loaded row.
				objSec.LogDatabaseTransaction("mparts_serial", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, EBisGeneral_Record.glbLocNow);
			}
			
			// Snapshot of the loaded state. CancelUpdate reloads loadedValue, and SaveInfo
			// compares against the other fields. When no row was found, the properties return ""
			// and 0, so the snapshot holds those values.
			loadedValue								= lval;
			loadedPart								= this.PartNumber;
			
			loadedCost								= Cost;

			strLoadedSerial							= SerialNumber;
			strLoadedOwner							= CustomerID;
		}

		/// <summary>
		/// Saves the DataSet back to the database
		/// </summary>
		public void SaveInfo()
		{
			// Nothing is written unless a setter, LoadInfo or Delete has set IsDirty.
			if (this.IsDirty)
			{
				bool		DidUpdate			= false;

				// Audit fields are stamped only while a row exists and is not being deleted. A row
				// marked Deleted cannot take new values.
				if (WillDelete == false && ds.Tables[0].Rows.Count != 0)
				{
					Last_Modified				= DateTime.Now;
					Last_Modified_Program		= (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User			= this.lngUserID;
				}

				// A customer of SHOP is stored as STOCK on every non-delete save. This assignment
				// goes through the CustomerID setter, so that setter's lock and CanEdit checks run
				// here too.
				if (WillDelete == false && CustomerID == "SHOP")
				{
					CustomerID					= "STOCK";
				}

				// The builder generates the INSERT, UPDATE and DELETE commands from the adapter's
				// select. It is disposed at the end of this method.
				SqlCommandBuilder	cb			= new SqlCommandBuilder(da);
				
				if (WillInsert)
				{
					// A new row whose part and serial already exist at this location is rejected
					// before any write. IsDirty and WillInsert stay set, so a later SaveInfo will
					// try again.
					if (DoesSerialExist(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, PartNumber, SerialNumber))
					{
						throw new ApplicationException("db500");
					}

					// Prepares the shared base fields and the RowUpdated handler used to capture
					// the new identity into NewPKeyVal. The handler and connection are released
					// after a successful insert.
					EBisGeneral_Record.TableNameForPKeyGet	= tblName;
					da.RowUpdated							+= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn					= cb.GetUpdateCommand().Connection;
				}
				else if (WillDelete == false && DoesSerialExist(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, PartNumber, SerialNumber, PrimaryKey))
				{
					// For updates, the check passes PrimaryKey so the procedure that excludes this
					// row is used. Saving a record with its own unchanged serial then does not
					// count as a duplicate.
					throw new ApplicationException("db500");
				}

				// GetChanges returns null when no row is added, modified or deleted. In that case
				// nothing is written, no logs are made and no events fire, but IsDirty is still
				// cleared below.
				DataSet	NewDataSet	=	ds.GetChanges();
				if (NewDataSet != null)
				{
					DidUpdate				= true;

					#region update mparts_serial
					try
					{
						// Updates from a copy of the changes. The original ds keeps its row states
						// until AcceptChanges below.
						da.Update(NewDataSet);
						DidSave										= true;

						if (WillInsert)
						{
							// The captured identity is copied into row 0 before AcceptChanges.
							// PrimaryKey, the Add log and later updates then use the real id
							// instead of the blank value.
							ds.Tables[0].Rows[0]["id"]				= EBisGeneral_Record.NewPKeyVal;
						}
						ds.AcceptChanges();


						// The Add log records the part and cost. The Modify log records the part,
						// the old cost from the snapshot and the new cost.
						if (WillDelete == false && ds.Tables[0].Rows.Count > 0)
						{
							#region Event Logging
							if (WillInsert)
							{
								objSec.LogDatabaseTransaction("mparts_serial", ds.Tables[0].Rows[0]["id"].ToString(), this.PartNumber, this.Cost.ToString(), "", "", "", (int)LanraRel.Security.ActionTaken.Add, EBisGeneral_Record.glbLocNow);
							}
							else
							{
								objSec.LogDatabaseTransaction("mparts_serial", ds.Tables[0].Rows[0]["id"].ToString(), this.PartNumber, loadedCost.ToString(), this.Cost.ToString(), "", "", (int)LanraRel.Security.ActionTaken.Modify, EBisGeneral_Record.glbLocNow);
							}
							#endregion
						}

						if (WillDelete == false)
						{
							// Serial history is written only when the serial differs from the
							// snapshot. For example, when serial A1 is changed to A2, the history
							// gets A2 with old value A1 as ChangedSerialNumber. The adjustment
							// entry gets 0.0, 1.0, the new cost and the old cost.
							if (strLoadedSerial != SerialNumber)
							{
								#region History Logging
								if (WillInsert)
								{
									History.AddHistory_Stock_Serial(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, objSec.UserName, CustomerID, PartNumber, SerialNumber, "", History_Stock_Serial.AddedSerialRecord, Lot);
									#region Ixvavan
									if (Log_ToStockAdjustment)
									{
										// An inserted serial is logged with 1.0, 1.0, its cost,
										// and 0.0 as the old cost.
										AdjustLog.AddLog(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, PartNumber, 1.0, 1.0, this.Cost, 0.0, SerialNumber, objSec.UserName);
									}
            #endregion
								}
								else
								{
									History.AddHistory_Stock_Serial(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, objSec.UserName, CustomerID, PartNumber, SerialNumber, strLoadedSerial, History_Stock_Serial.ChangedSerialNumber, Lot);
									#region Ixvavan
									if (Log_ToStockAdjustment)
									{
										AdjustLog.AddLog(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, PartNumber, 0.0, 1.0, this.Cost, loadedCost, SerialNumber, objSec.UserName);
									}
            #endregion
								}
								#endregion
							}
							else if (Log_ToStockAdjustment && this.Cost != loadedCost)
							{
								AdjustLog.AddLog(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, PartNumber, 0.0, 1.0, this.Cost, loadedCost, SerialNumber, objSec.UserName);
							}
							// Updating the snapshot keeps a second save of the same serial from
							// writing history again.
							strLoadedSerial							= SerialNumber;
						}

						#region Ixvavan
						// The part number as it was when loaded or last saved is updated first, then
						// the part being saved now when it differs (a new record or a changed part
						// number). After a delete, loadedPart is cleared so later saves skip the
						// first update.
						if (bUpdateIxvavan && loadedPart != "")
						{
							PartStore.Manufacturer_Updates.UpdatePartQuantity(EBisGeneral_Record.dbString, manuf_username, manuf_password, "Ixvavan", loadedPart);
						}
						if (bUpdateIxvavan && WillDelete == false && PartNumber != loadedPart)
						{
							PartStore.Manufacturer_Updates.UpdatePartQuantity(EBisGeneral_Record.dbString, manuf_username, manuf_password, "Ixvavan", PartNumber);
						}
						#endregion

						// Refreshing the cost and part snapshots makes the next save compare
						// against what is now stored.
						loadedCost									= this.Cost;
						if (WillDelete == false)
						{
							loadedPart								= PartNumber;
						}
						else
						{
							loadedPart								= "";
						}
					}
					catch (DBConcurrencyException del)
					{
						// IsDirty is cleared before the failure is handled. Exceptions other than
						// DBConcurrencyException leave this block with IsDirty still true.
						this.IsDirty					= false;
						// An update that matched no row is retried through the base ForceSave,
						// which uses the force-save handlers hooked in the constructor. A failed
						// delete throws db669. Any other concurrency failure throws a generic
						// message with the original message and stack trace.
						if (del.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							this.ForceSave();
						}
						else
						{
							if (del.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" + del.Message + "\r\n" + del.StackTrace);
							}
						}
					}
					#endregion
				}	// if (NewDataSet != null)
				

				#region Ixvavan
				// Events are raised only when a changed DataSet was sent to the database.
				if (DidUpdate)
				{
					if (WillInsert)
					{
						// The identity handler is removed and the shared connection closed, so
						// later updates on the same adapter do not overwrite NewPKeyVal.
						da.RowUpdated						-= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
						EBisGeneral_Record.cn.Close();

						// Clearing WillInsert makes the next SaveInfo an update of the new row.
						WillInsert							= false;
						DidInsert							= true;
						try
						{
							// With no subscriber the event field is null, and invoking it throws
							// NullReferenceException, which is swallowed here. A
							// NullReferenceException thrown inside a handler is swallowed as well.
							this.Inserted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException){}
					}
					else if (WillDelete)
					{
						WillDelete							= false;
						try
						{
							// Subscribers receive NewPKeyVal, which Delete set to the deleted
							// row's id before saving.
							this.Deleted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException){}
					}
					else
					{
						try
						{
							// Subscribers receive the id of the updated row 0.
							this.Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException){}
					}
				}
				#endregion

				cb.Dispose();
				cb									= null;

				if (NewDataSet != null)
				{
					NewDataSet.Dispose();
					NewDataSet						= null;
				}

				// After a delete, the row is gone from ds, so CustomerID and the owner snapshot
				// become "".
				this.IsDirty						= false;
				strLoadedOwner						= CustomerID;
			}
		}

		/// <summary>
		/// Adds a new Record to the dataset (use SaveInfo() to save the changes to the dataset)
		/// </summary>
		public void AddNew(string partnumber)
		{
			// Creating a record needs CanCreate unless OverrideSecurity(true) was called.
			if (objSec.CanCreate == false && bOverrideSec == false)
			{
				throw new ApplicationException("sec102");
			}

			// An empty part number does nothing. No exception is raised and the current record
			// stays loaded.
			if (partnumber.Length > 0)
			{
				LoadInfo(0, partnumber, true);
			}
		}

		/// <summary>
		/// Deletes the record from the database
		/// </summary>
		public void Delete()
		{
			// Deleting is gated on CanEdit, with the same override as AddNew.
			if (objSec.CanEdit == false && bOverrideSec == false)
			{
				throw new ApplicationException("sec100");
			}
			
			// Requires a loaded row; with no row, Rows[0] throws. The id goes into the shared
			// NewPKeyVal, which SaveInfo passes to Deleted_Record.
			EBisGeneral_Record.NewPKeyVal			= Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);

			#region Event Logging
			// The values are copied before the delete, because once SaveInfo accepts the deletion
			// the row is gone and the properties return "" and 0.
			long lngID								= EBisGeneral_Record.NewPKeyVal;
			string strSerial						= SerialNumber;
			string strPart							= PartNumber;
			string strC_ID							= CustomerID;
			string strLot							= Lot;			
			double dblCost							= Cost;

			DidInsert								= false;
			WillInsert								= false;
			WillDelete								= true;
			// Marks the row Deleted so the builder's DELETE command removes it when SaveInfo runs.
			ds.Tables[0].Rows[0].Delete();
			this.IsDirty							= true;
			this.SaveInfo();

			// The Delete log, history and adjustment entry come after SaveInfo, so they are
			// written only if the delete did not throw.
			objSec.LogDatabaseTransaction("mparts_serial", lngID.ToString(), strPart, dblCost.ToString(), "", "", "", (int)LanraRel.Security.ActionTaken.Delete, EBisGeneral_Record.glbLocNow);
			#endregion

			#region History Logging
			History.AddHistory_Stock_Serial(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, objSec.UserName, strC_ID, strPart, strSerial, "", History_Stock_Serial.DeletedSerialRecord, strLot);
			#region Ixvavan
			if (Log_ToStockAdjustment)
			{
				// A delete is logged as -1.0, -1.0 with the same cost as both old and new cost.
				AdjustLog.AddLog(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, strPart, -1.0, -1.0, dblCost, dblCost, strSerial, objSec.UserName);
			}
            #endregion
			#endregion

			#region Ixvavan
			IsDirty									= false;
			// Tells the base class which id was removed; IsDirty is cleared first so no further
			// save happens.
			this.DidDeleteRecord(lngID);
			#endregion
		}

		/// <summary>
		/// Cancels any edits and reloads the original Work Datatable
		/// </summary>
		public void CancelUpdate()
		{
			#region Ixvavan
			// Clearing IsDirty first stops LoadInfo from saving the pending edits before it
			// reloads, so the edits are discarded.
			IsDirty			= false;
			#endregion
			// Reloads loadedValue, the id last passed to LoadInfo.
			Load(loadedValue);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Whether or not the user can edit this table
		/// </summary>
		public bool CanEdit						
		{
			get
			{
				// The permission properties pass through the values held by objSec.
				return objSec.CanEdit;
			}
		}

		/// <summary>
		/// Whether or not the user can view this table
		/// </summary>
		public bool CanView						
		{
			get
			{
				return objSec.CanView;
			}
		}

		/// <summary>
		/// Whether or not the user can create a new record in the table
		/// </summary>
		public bool CanCreate					
		{
			get
			{
				return objSec.CanCreate;
			}
		}

		/// <summary>
		/// Whether or not the user can delete a record from the table
		/// </summary>
		public bool CanDelete					
		{
			get
			{
				return objSec.CanDelete;
			}
		}
		#endregion
		#endregion

		#region Static Methods
		public static Part_Pricing GetPricingForSerialNumber(string ConnectionString, string LocationID, string PartNumber, string SerialNumber)
		{
			// Column 0 of the first row is read as cost and column 1 as retail. With no row, both
			// are 0 and DidExist is false.
			Part_Pricing RV				= new Part_Pricing();
			
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@serial", SerialNumber);
			
			DataTable	dt				= CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Serial_Pricing", cmd);

			if (dt.Rows.Count == 0)
			{
				RV.Cost					= 0;
				RV.RetailPrice			= 0;
				RV.DidExist				= false;
			}
			else
			{
				RV.Cost					= Convert.ToDouble(dt.Rows[0][0].ToString());
				RV.RetailPrice			= Convert.ToDouble(dt.Rows[0][1].ToString());
				RV.DidExist				= true;

				// Retail precedence: if the part always uses retail, the general retail for the
				// part replaces the stored value. Otherwise, if auto-pricing is on for the
				// location, retail is computed from the cost and the stored retail. Otherwise the
				// stored retail is kept.
				if (General.AlwaysUseRetail(ConnectionString, PartNumber))
				{
					RV.RetailPrice		= General.GetGeneralRetail(ConnectionString, PartNumber, LocationID, true);
				}
				else if (LanraRel.Config.Options.AutoPriceParts(ConnectionString, LocationID))
				{
					RV.RetailPrice		= LanraRel.Config.AutoPartPricing.GetAutoRetail(ConnectionString, LocationID, RV.Cost, RV.RetailPrice);
				}
			}

			cmd.Dispose();
			cmd								= null;
			dt.Dispose();
			dt								= null;
			
			return RV;
		}

		/// <summary>
		/// Returns a retail price for one serial row by id, using the same precedence as
		/// GetPricingForSerialNumber. The always-use-retail flag is looked up by serial id rather
		/// than by part number, and the cost or part number is fetched only on the branch that
		/// needs it.
		/// </summary>
		public static double GetRetailPrice(string ConnectionString, long MParts_Serial_ID, string LocationID)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@id", MParts_Serial_ID);
			double		RV				= CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "MParts_Serial_GetRetail", cmd);
			
			if (AlwaysUseRetail(ConnectionString, MParts_Serial_ID) == false)
			{
				if (LanraRel.Config.Options.AutoPriceParts(ConnectionString, LocationID))
				{
					double		dblCost			= GetCost(ConnectionString, MParts_Serial_ID);
					RV							= LanraRel.Config.AutoPartPricing.GetAutoRetail(ConnectionString, LocationID, dblCost, RV);
				}
			}
			else
			{
				RV								= General.GetGeneralRetail(ConnectionString, GetPartNumber(ConnectionString, MParts_Serial_ID), LocationID, true);
			}
			
			cmd.Dispose();
			cmd								= null;

			return RV;
		}

		/// <summary>
		/// Reads the always-use-retail flag for one serial row.
		/// </summary>
		private static bool	AlwaysUseRetail(string ConnectionString, long MParts_Serial_ID)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@id", MParts_Serial_ID);
			bool		RV				= CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "MParts_Serial_AlwaysUseRetail", cmd);
			
			cmd.Dispose();
			cmd								= null;

			return RV;
		}

		/// <summary>
		/// Reads the part number of one serial row by id; GetRetailPrice uses it for the general
		/// retail lookup.
		/// </summary>
		private static string GetPartNumber(string ConnectionString, long MParts_Serial_ID)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@id", MParts_Serial_ID);
			string		RV				= CalvaTia.Data.AccessSP.String_SP(ConnectionString, "MParts_Serial_GetPartNumber", cmd);

			cmd.Dispose();
			cmd								= null;

			return RV;
		}

		/// <summary>
		/// Reads the stored cost of one serial row by id.
		/// </summary>
		public static double GetCost(string ConnectionString, long MParts_Serial_ID)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@id", MParts_Serial_ID);
			double		RV				= CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "MParts_Serial_GetCost", cmd);

			cmd.Dispose();
			cmd								= null;

			return RV;
		}

		/// <summary>
		/// Returns the location text of a serial, looked up by location, part and serial number.
		/// </summary>
		public static string GetLocationForSerialNumber(string ConnectionString, string LocationID, string PartNumber, string SerialNumber)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@serial", SerialNumber);
			string		RV				= CalvaTia.Data.AccessSP.String_SP(ConnectionString, "MParts_Serial_GetSNLocation", cmd);

			cmd.Dispose();
			cmd								= null;

			return RV;
		}

		/// <summary>
		/// Calls the same procedure as the filtered variant, with empty strings for the
		/// registration and customer filters.
		/// </summary>
		public static DataTable ListAllSerials_Part(string ConnectionString, string PartNumber, string LocationID)
		{
			SqlCommand	cmd				= new SqlCommand();
			// SqlParameter sends at most Size characters, so values longer than 50 characters are
			// cut to 50.
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@customer_name", SqlDbType.VarChar, 50);

			cmd.Parameters["@part_number"].Value	= PartNumber;
			cmd.Parameters["@loc_id"].Value			= LocationID;
			cmd.Parameters["@nnumber"].Value		= "";
			cmd.Parameters["@customer_name"].Value	= "";
			
			DataTable	RV							= CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_ListPart_Serials", cmd);

			cmd.Dispose();
			cmd										= null;

			return RV;
		}

		public static DataTable ListAllSerials_Part_Filtered(string ConnectionString, string PartNumber, string LocationID, string CustomerName, string RegNumber)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@customer_name", SqlDbType.VarChar, 50);

			cmd.Parameters["@part_number"].Value	= PartNumber;
			cmd.Parameters["@loc_id"].Value			= LocationID;
			cmd.Parameters["@nnumber"].Value		= RegNumber;
			cmd.Parameters["@customer_name"].Value	= CustomerName;

			DataTable	RV							= CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_ListPart_Serials", cmd);

			cmd.Dispose();
			cmd										= null;

			return RV;
		}

		private static DataTable ListAllSerials_Part_RunSQLFilter(string ConnectionString, string PartNumber, string LocationID, string SpecifiedFilter)
		{
			SqlCommand	cmd				= new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			// A size of -1 makes @where a varchar(max) parameter, so long filter text is not cut
			// off.
			cmd.Parameters.Add("@where", SqlDbType.VarChar, -1);

			cmd.Parameters["@part_number"].Value	= PartNumber;
			cmd.Parameters["@loc_id"].Value			= LocationID;
			cmd.Parameters["@where"].Value			= SpecifiedFilter;

			DataTable	RV							= CalvaTia.Data.AccessSP.Table_SP(EBisGeneral_Record.dbString, "MParts_ListPart_Serials_Filter", cmd);

			cmd.Dispose();
			cmd										= null;

			return RV;
		}

		/// <summary>
		/// Same as the full overload, with FromPOCheckIn set to false.
		/// </summary>
		public static void AddSerialNumber(string ConnectionString, string LocationID, string UserName, Part_Serialized partInfo, bool LogToAdjustmentLog)
		{
			AddSerialNumber(ConnectionString, LocationID, UserName, partInfo, LogToAdjustmentLog, false);
		}

		/// <summary>
		/// Checks run before any connection is opened, in this order: duplicate serial at the
		/// location (db500), unknown part number (db503), then CanEdit (sec100). The row is
		/// inserted by stored procedure, and its new id drives the Add log. Then come the history
		/// entry, the optional core quantity and adjustment entries, and the manufacturer inventory
		/// update.
		/// </summary>
		public static void AddSerialNumber(string ConnectionString, string LocationID, string UserName, Part_Serialized partInfo, bool LogToAdjustmentLog, bool FromPOCheckIn)
		{
			if (DoesSerialExist(ConnectionString, LocationID, partInfo.PartNumber, partInfo.SerialNumber))
			{
				throw new ApplicationException("db500");
			}
			if (General.DoesPartNumberExist(ConnectionString, partInfo.PartNumber) == false)
			{
				throw new ApplicationException("db503");
			}

			LanraRel.Security.Security_Base		SecBase	= new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);
			SecBase.Load();
			if (!SecBase.CanEdit)
			{
				SecBase.DisposeEverything();
				throw new ApplicationException("sec100");
			}


			SqlConnection		cn			= new SqlConnection(ConnectionString);
			cn.Open();

			SqlCommand			cmd			= new SqlCommand();
			cmd.Connection					= cn;
			cmd.CommandType					= CommandType.StoredProcedure;
			cmd.CommandText					= "MParts_Serial_Insert";

			cmd.Parameters.Add("@part_number", partInfo.PartNumber);
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@cust_id", partInfo.CustomerID);
			cmd.Parameters.Add("@serial", partInfo.SerialNumber);
			cmd.Parameters.Add("@condition", partInfo.Condition);
			cmd.Parameters.Add("@location", partInfo.Location);
			cmd.Parameters.Add("@inspect_date", SqlDbType.DateTime);
			try
			{
				// An empty or unparsable received date is sent as NULL; the try/catch turns a
				// parse failure into DBNull.
				if (partInfo.InspectInfo.DateReceived == "")
				{
					cmd.Parameters["@inspect_date"].Value	= System.DBNull.Value;
				}
				else
				{
					cmd.Parameters["@inspect_date"].Value	= DateTime.Parse(partInfo.InspectInfo.DateReceived).ToString();
				}
			}
			catch (Exception)
			{
				cmd.Parameters["@inspect_date"].Value		= System.DBNull.Value;
			}
			cmd.Parameters.Add("@inspect_warr", SqlDbType.DateTime);
			// Warranty and shelf-life dates have no catch, so text that cannot be parsed throws
			// FormatException before the insert runs.
			if (partInfo.InspectInfo.WarrantyExpires == "")
			{
				cmd.Parameters["@inspect_warr"].Value		= System.DBNull.Value;
			}
			else
			{
				cmd.Parameters["@inspect_warr"].Value		= DateTime.Parse(partInfo.InspectInfo.WarrantyExpires).ToString();
			}
			cmd.Parameters.Add("@inspect_invoice", partInfo.InspectInfo.Invoice);
			cmd.Parameters.Add("@inspect_approved", partInfo.InspectInfo.ApprovedBy);
			cmd.Parameters.Add("@inspect_vendor", partInfo.InspectInfo.Vendor);
			cmd.Parameters.Add("@inspect_initials", partInfo.InspectInfo.Initials);
			cmd.Parameters.Add("@inspect_po", partInfo.InspectInfo.PurchaseOrder);
			cmd.Parameters.Add("@shelf_life", SqlDbType.DateTime);
			if (partInfo.InspectInfo.ShelfLife == "")
			{
				cmd.Parameters["@shelf_life"].Value			= System.DBNull.Value;
			}
			else
			{
				cmd.Parameters["@shelf_life"].Value			= DateTime.Parse(partInfo.InspectInfo.ShelfLife).ToString();
			}
			cmd.Parameters.Add("@lot", partInfo.InspectInfo.Lot);
			cmd.Parameters.Add("@cost", partInfo.Cost);
			cmd.Parameters.Add("@retail", partInfo.Retail);
			cmd.Parameters.Add("@username", UserName);

			// A ReturnValue parameter receives the procedure's RETURN value, which is read below
			// as the new row id.
			SqlParameter ReturnValue		= cmd.Parameters.Add("@IDENTITY", SqlDbType.BigInt);
			ReturnValue.Direction			= ParameterDirection.ReturnValue;

			cmd.ExecuteNonQuery();


			long								lngSID	= Convert.ToInt64(cmd.Parameters["@IDENTITY"].Value);
			#region Event Logging
			SecBase.LogDatabaseTransaction("mparts_serial", lngSID.ToString(), partInfo.PartNumber, partInfo.Cost.ToString(), "", "", "", (int)LanraRel.Security.ActionTaken.Add, LocationID);
			#endregion

			#region History Logging
			History.AddHistory_Stock_Serial(ConnectionString, LocationID, UserName, partInfo.CustomerID, partInfo.PartNumber, partInfo.SerialNumber, "", History_Stock_Serial.AddedSerialRecord, partInfo.InspectInfo.Lot);
			#endregion

			#region Ixvavan
			// Only check-ins from a purchase order add 1.0 to the core quantity, through the
			// per-location helper.
			if (FromPOCheckIn)
			{
				General_PerLocation.AddToCoreQuantity_IfNeeded( ConnectionString, UserName, LocationID, partInfo.PartNumber, 1.0 );
			}
			if (LogToAdjustmentLog)
			{
				// Same adjustment entry as an insert through SaveInfo: 1.0, 1.0, the cost and 0.0.
				AdjustLog.AddLog(ConnectionString, LocationID, partInfo.PartNumber, 1.0, 1.0, partInfo.Cost, 0.0, partInfo.SerialNumber, UserName);
			}
			#endregion

			// Runs on every successful insert from this method. The instance flag bUpdateIxvavan
			// is not consulted here.
			Stock_NonSN.Update_Manufacturer_Inventory_RemoteServer(ConnectionString, partInfo.PartNumber);

			cmd.Dispose();
			cmd										= null;

			cn.Close();
			cn.Dispose();
			cn										= null;

			SecBase.DisposeEverything();
			SecBase									= null;
		}

		/// <summary>
		/// Plain existence check with no row excluded; SaveInfo uses this form for inserts.
		/// </summary>
		public static bool DoesSerialExist(string ConnectionString, string LocationID, string PartNumber, string SerialNumber)
		{
			return DoesSerialExist(ConnectionString, LocationID, PartNumber, SerialNumber, 0);
		}
		/// <summary>
		/// An id greater than 0 switches to the _id procedure, which receives the id so that row
		/// can be excluded. An id of zero or less performs the plain check. For example, SaveInfo
		/// passes PrimaryKey when updating.
		/// </summary>
		public static bool DoesSerialExist(string ConnectionString, string LocationID, string PartNumber, string SerialNumber, long CurrentRecord_ID)
		{
			string			procName			= "MParts_Serial_IfExist";
				
			SqlCommand		cmd					= new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.NVarChar, 50);
			cmd.Parameters["@part_number"].Value	= PartNumber;
			cmd.Parameters.Add("@serial", SqlDbType.NVarChar, 50);
			cmd.Parameters["@serial"].Value			= SerialNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.NVarChar, 50);
			cmd.Parameters["@loc_id"].Value			= LocationID;

			if (CurrentRecord_ID > 0)
			{
				procName						= "MParts_Serial_IfExist_id";
				cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
				cmd.Parameters["@id"].Value			= CurrentRecord_ID;
			}

			bool			RV					= CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, procName, cmd);
				
			cmd.Dispose();
			cmd										= null;
			procName								= "";
			procName								= null;

			return RV;
		}

		public static void DeleteSerialNumber(string ConnectionString, string UserName, string LocationID, long ID_SN, bool LogToAdjustmentLog)
		{
			DeleteSerialNumber(ConnectionString, UserName, LocationID, ID_SN, LogToAdjustmentLog, "");
		}
		/// <summary>
		/// Checks CanEdit, then loads the row into a temporary instance and deletes it. Delete
		/// repeats the permission check and writes the logs, history and optional adjustment entry.
		/// An id with no row makes Delete throw at its Rows[0] access.
		/// </summary>
		public static void DeleteSerialNumber(string ConnectionString, string UserName, string LocationID, long ID_SN, bool LogToAdjustmentLog, string Reason)
		{
			LanraRel.Security.Security_Base		SecBase = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);
			SecBase.Load();
			if (!SecBase.CanEdit)
			{
				throw new ApplicationException("sec100");
			}

			string			strPart					= "";
			string			strOldSerial			= "";
			Stock_SN		stockSN					= new Stock_SN(ConnectionString, UserName, LocationID);

			#region Ixvavan
			// Must be set before Delete runs, since Delete reads it to decide on the adjustment
			// entry.
			stockSN.Log_ToStockAdjustment			= LogToAdjustmentLog;
            #endregion

			stockSN.Load(ID_SN);
			// The serial and part are captured before Delete, because the deleted row no longer
			// returns them.
			strOldSerial						= stockSN.SerialNumber;
			strPart								= stockSN.PartNumber;
			stockSN.Delete();
			stockSN.DisposeEverything();
			stockSN								= null;

			// A non-empty reason adds a stock history note. For example, serial SN1 with reason
			// damaged gives "[More Info] Deleted Serial: SN1 - damaged".
			if (Reason != "")
			{
				Reason							= "[More Info] Deleted Serial: " + strOldSerial + " - " + Reason;
				History.AddHistory(ConnectionString, LocationID, UserName, strPart, "", 0, History_Sections.Stock, "", 0, Reason, "", "");
			}

			SecBase.DisposeEverything();
			SecBase								= null;
		}
		#endregion

		#region PROPERTIES

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc - part number
		/// </summary>
		public string PartNumber
		{
			// Returns "" when no table or no row is loaded; every string getter below follows this
			// pattern.
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["part_number"].ToString();
					}
				}
			}
			// Each setter checks the lock (ui100) and CanEdit (sec100), ignoring bOverrideSec. It
			// rejects values of 50 or more characters (ui101) and stores the trimmed value. Length
			// is measured before trimming, so 47 characters plus 3 spaces is refused. A row must
			// be loaded or Rows[0] throws.
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["part_number"]	= value.Trim();
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc
		/// </summary>
		public string LocationID
		{
			// Read-only; the location is set when a row is created and is never changed through
			// this class.
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["loc_id"].ToString();
					}
				}
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc - customer id
		/// </summary>
		public string CustomerID
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["cust_id"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
                {
                    throw new ApplicationException("ui101");
                }
                #endregion

                ds.Tables[0].Rows[0]["cust_id"]		= value.Trim();
				this.IsDirty						= true;
			}
		}

		/// <summary>
		/// Ixvavan, IxvavanStore - see if "customer" was altered
		/// </summary>
		public bool HasCustomerIDChanged
		{
			// Compares the current customer with the snapshot taken at load and refreshed after
			// every save. For example, it is true after STOCK is changed to a customer id and
			// before SaveInfo runs.
			get
			{
				if (strLoadedOwner == this.CustomerID)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc - serial number
		/// </summary>
		public string SerialNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["serial"].ToString();
					}
				}
			}
			// Changing the serial makes the next SaveInfo write ChangedSerialNumber history and
			// repeat the duplicate check against other rows.
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["serial"]		= value.Trim();
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan, IxvavanStore - condition
		/// </summary>
		public string Condition
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["condition"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["condition"]	= value.Trim();
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan, IxvavanStore - location
		/// </summary>
		public string Location
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["location"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["location"]	= value.Trim();
				IsDirty								= true;
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan - inspection date
		/// </summary>
		public string Inspect_Date
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	LoadSaveDate.GetDate(ds, 0, "inspect_date");
					}
				}
			}
			// Storing and formatting the date are left to LoadSaveDate; unlike the text setters,
			// there is no length check.
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "inspect_date", value);
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan - warranty expiration
		/// </summary>
		public string Inspect_WarrantyExpires
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	LoadSaveDate.GetDate(ds, 0, "inspect_warr");
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "inspect_warr", value);
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan - invoice
		/// </summary>
		public string Inspect_Invoice
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["inspect_invoice"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["inspect_invoice"]		= value.Trim();
				IsDirty										= true;
			}
		}

		/// <summary>
		/// Ixvavan - approved by
		/// </summary>
		public string Inspect_Approved
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["inspect_approved"].ToString();
					}
				}
			}
			// This field accepts at most 9 characters; a length of 10 or more is rejected.
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 10)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["inspect_approved"]	= value.Trim();
				IsDirty										= true;
			}
		}

		/// <summary>
		/// Ixvavan - vendor
		/// </summary>
		public string Inspect_Vendor
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["inspect_vendor"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["inspect_vendor"]		= value.Trim();
				IsDirty										= true;
			}
		}

		/// <summary>
		/// Ixvavan - inspector
		/// </summary>
		public string Inspect_Initials
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["inspect_initials"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				// Like Inspect_Approved, the limit is 9 characters.
				if (value.Length >= 10)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["inspect_initials"]	= value.Trim();
				IsDirty										= true;
			}
		}

		/// <summary>
		/// Ixvavan - purchase order
		/// </summary>
		public string Inspect_PO
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["inspect_po"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["inspect_po"]	= value.Trim();
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan - shelf life
		/// </summary>
		public string ShelfLife
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	LoadSaveDate.GetDate(ds, 0, "shelf_life");
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				LoadSaveDate.SetDate(ds, 0, "shelf_life", value);
				IsDirty								= true;
			}
		}

		/// <summary>
		/// Ixvavan - lot
		/// </summary>
		public string Lot
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return	"";
				}
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return	"";
					}
					else
					{
						return	ds.Tables[0].Rows[0]["lot"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				#region Ixvavan
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}
				#endregion

				ds.Tables[0].Rows[0]["lot"]			= value.Trim();
				IsDirty								= true;
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc
		/// UN-Quoted Numeric value.
		/// </summary>
		public double Cost
		{
			// When the stored value cannot be converted, for example DBNull, 0 is written back to
			// the row and returned. That write changes the row without setting IsDirty.
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return	0;
					}
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
						{
							return	0;
						}
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["cost"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["cost"]	= 0;
					return 0;
				}
			}
			// SaveInfo compares this value with loadedCost to write the Modify log and the
			// adjustment entries.
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["cost"]		= value;
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// NOTE: Set Always
		/// Ixvavan, IxvavanStore, etc
		/// UN-Quoted Numeric value.
		/// </summary>
		public double Retail
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return	0;
					}
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
						{
							return	0;
						}
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["retail"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["retail"]	= 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["retail"]		= value;
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// STANDARD FIELD - last modified datetime
		/// </summary>
		public DateTime Last_Modified
		{
			// Reads row 0 without the empty checks used elsewhere. SaveInfo's audit stamp sets it
			// only when a row exists.
			get
			{
				return	Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				ds.Tables[0].Rows[0]["last_modified"]	= value;
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// STANDARD FIELD - last modified user
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return	0;
					}
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
						{
							return	0;
						}
						else
						{
							return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"]	= 0;
					return 0;
				}
			}
			// Has no lock or permission check, so the audit stamp in SaveInfo works for any user
			// who got that far.
			set
			{
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_user"]		= value;
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// STANDARD FIELD - last modified program
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return	0;
					}
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
						{
							return	0;
						}
						else
						{
							return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"]	= 0;
					return 0;
				}
			}
			// Set by SaveInfo to the EBis program value on every non-delete save.
			set
			{
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_program"]		= value;
				IsDirty
					= true;
			}
		}

		/// <summary>
		/// STANDARD FIELD - unique record identifier
		/// </summary>
		public long PrimaryKey
		{
			// Returns 0 when nothing is loaded or the id is null. SaveInfo passes this value to
			// DoesSerialExist to exclude the record itself, and the force-save reload uses it.
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return	0;
					}
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
						{
							return	0;
						}
						else
						{
							return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion
	}
	#endregion
}
