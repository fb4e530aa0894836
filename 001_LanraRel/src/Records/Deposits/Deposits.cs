/*
 * Wraps one row of the Deposits table as an editable record. LoadInfo fills the inherited DataSet
 * through the Deposits_Select procedure, property setters write into row 0 and set IsDirty, and
 * SaveInfo pushes pending changes back through a SqlCommandBuilder built on the same adapter.
 * AddNew creates rows by calling LoadInfo with create-if-missing set, so the blank row is inserted
 * at once and its new key is read back through static state on EBisGeneral_Record. Edit, create
 * and delete checks go through a Security_Base object chosen from the deposit section, which also
 * logs updates and deletes. Static helpers total and list deposits for one section and foreign ID
 * without an instance.
 */
namespace LanraRel.Records.Deposits
{
	using System;

	/// <summary>
	/// Deposit record for work orders and over-the-counter sales.
	/// </summary>
	public class Deposits : LanraRel.Records.EBisGeneral_Record
	{
		/// <summary>
		/// Events used
		/// </summary>
		public event LanraRel.Records.InsertedRecord Inserted_Record;
		/// <summary>
		/// Updated_Record is raised after a plain update with the row's id. Deleted_Record is
		/// raised after a delete with the key that Delete stored in NewPKeyVal. Inserted_Record
		/// gets the newly generated key.
		/// </summary>
		public event LanraRel.Records.UpdatedRecord Updated_Record;
		public event LanraRel.Records.DeletedRecord Deleted_Record;
		
		/// <summary>
		/// Table name copied into the static TableNameForPKeyGet before an insert, so the shared
		/// row-updated handler works against this table.
		/// </summary>
		private string tblName;


		private Deposit_Section sec;
		/// <summary>
		/// Permission object for the section; the CanX properties and every permission check
		/// delegate to it, and it writes the modify and delete log entries.
		/// </summary>
		private LanraRel.Security.Security_Base objSec;

		/// <summary>
		/// Assigns the static connection string, which all records share. It then resolves the
		/// user, builds the permission object and wires the force-save handlers. The data adapter
		/// itself is created lazily on the first load.
		/// </summary>
		public Deposits(string ConnectionString, string UserName, Deposit_Section s)
		{
			// Init Dataset
			this.ds = new System.Data.DataSet();

			// connection string
			dbString = ConnectionString;

			// set user
			this.Set_UserID(UserName);

			// Finish off vars
			this.sec = s;

			EBis_Sections objS = EBis_Sections.MasterVendors;
			// OTC maps to the over-the-counter permissions; every other section, WorkOrder
			// included, uses the work-order permissions.
			switch (s)
			{
				case Deposit_Section.OTC:
					objS = EBis_Sections.OverTheCounter;
					break;
				default:
					objS = EBis_Sections.WorkOrder;
					break;
			}
			this.objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, objS);

			this.tblName = "Deposits";

			// events
			this.ReloadInfo_ForForceSave += new CalvaTia.Records.GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new CalvaTia.Records.GeneralDelegate(this.SaveInfoForForceSave);
		}

		/// <summary>
		/// Releases the permission object before the base cleanup; afterwards objSec is null, so
		/// any permission check or CanX property on this instance would throw.
		/// </summary>
		public void DisposeEverything()
		{
			this.tblName = "";
			this.tblName = null;

			if (this.objSec != null)
			{
				this.objSec.DisposeEverything();
				this.objSec = null;
			}

			this.Dispose_Everything();
		}

		private void ReloadInfoForForceSave()
		{
			// LoadInfo first calls SaveInfo when a row is already loaded, and that call writes
			// only if IsDirty is still set.
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}
		
		/// <summary>
		/// For loading an existing deposit
		/// </summary>
		/// <param name="DepositID">ID of the deposit</param>
		public void Load(long DepositID)
		{
			// The section argument only matters when a row is created, which Load never requests.
			// An ID that matches nothing leaves FoundRecord false and Tables[0] empty.
			this.LoadInfo(DepositID, 0, false, Deposit_Section.WorkOrder);
		}

		private void LoadInfo(long DepositID, long ForeignID, bool CreateIfNotExist, Deposit_Section s)
		{
			// Saving before clearing keeps pending edits of the previous row from being lost;
			// ds.Clear empties the rows but keeps the table schema for the next Fill.
			if (base.IsLoaded) // clear existing
			{
				this.SaveInfo();
				this.ds.Clear();
			}

			// prep record
			this.JustLoadedRecord();

			// The adapter is reused across loads so that SaveInfo's command builder always works
			// from the current select; only its parameters are reset here.
			if (this.da == null)
			{
				this.da = new System.Data.SqlClient.SqlDataAdapter("", LanraRel.Records.EBisGeneral_Record.dbString);
			}
			else
			{
				this.da.SelectCommand.Parameters.Clear();
			}

            this.da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this.da.SelectCommand.CommandText = "Deposits_Select";
            this.da.SelectCommand.Parameters.Add("@id", DepositID);
            // Fill puts the result in Tables[0], which every property reads as the record through
            // row 0.
            this.da.Fill(this.ds);

			base.IsLoaded = true;
			// An empty result either becomes a new row, when called from AddNew, or leaves
			// FoundRecord false for a plain Load.
			if (this.ds.Tables[0].Rows.Count == 0) //if no records, then create if set to
			{
				if (CreateIfNotExist)
				{
					// Create new record
					SetFieldtoBlank SetBlank = new SetFieldtoBlank();
					System.Data.DataRow r = this.ds.Tables[0].NewRow();

					// Set defaults
					int i = 0;
					int c = this.ds.Tables[0].Columns.Count;

					// Column 0 is the primary key and is left for the database to assign; every
					// other column gets a blank default from SetFieldtoBlank.
					for (i = 1; i < c; i++) // Don't include primary key, start with 1
					{
						SetBlank.SetField(this.ds, r, i);
					}

					r["fid"] = ForeignID;
					// type is stored as 1 or 2 through GetSection, the same codes the
					// TypeOfDeposit getter reads back.
					r["type"] = GetSection(s);

					// add to collection
					this.ds.Tables[0].Rows.Add(r);

					// Marking the row dirty with WillInsert set makes SaveInfo insert it
					// immediately and copy the generated key into column id. The new record
					// therefore exists in the database before AddNew returns.
					this.IsDirty = true;

					this.WillInsert = true;
					this.SaveInfo(); // save info

					base.FoundRecord = true;
					DidAdd = true;
				} 
				else
				{
					// Couldn't find record
					base.FoundRecord = false;
				}
			}
			else
			{
				// load existing item
				base.FoundRecord = true;
			}

			// clear dirty flag
			this.IsDirty = false;

			// save primary key
			loadedValue = PrimaryKey;
		}

		/// <summary>
		/// Saves current record to database
		/// </summary>
		public void SaveInfo()
		{
			// Nothing is written unless a setter, LoadInfo or Delete has marked the record dirty.
			if (this.IsDirty)
			{
				// A deleted row cannot be written to, so the audit stamps are skipped on delete.
				// The audit setters go straight to row 0 without lock or permission checks.
				if (!this.WillDelete)
				{
					// update info before save:
					this.Last_Modified = System.DateTime.Now;
                    this.Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					this.Last_Modified_User = this.lngUserID;
				}

				bool DidSomething = false;

				// Create Command Builder Class
				System.Data.SqlClient.SqlCommandBuilder cb = new System.Data.SqlClient.SqlCommandBuilder(this.da);

				// Before an insert, the table name, a static RowUpdated handler and the builder's
				// connection are parked in static fields on EBisGeneral_Record. The handler must
				// be attached before Update runs, because NewPKeyVal is read right after it. Since
				// these fields are static, every record instance shares them.
				if (this.WillInsert) // Insert requires these, script is automatically generated
				{
					LanraRel.Records.EBisGeneral_Record.TableNameForPKeyGet = this.tblName;
					this.da.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated);
					// trick to get back connection string
					LanraRel.Records.EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
				}

				// Get Dataset that was changed
				System.Data.DataSet ds2 = this.ds.GetChanges();

				// GetChanges returns null when no row is added, modified or deleted. In that case
				// no command runs and no event is raised.
				if (ds2 != null)
				{
					DidSomething = true;

					// Update runs on the copy ds2, so the original ds keeps its pending row states
					// until AcceptChanges below.
					try
					{
						// try to save. If error, means someone updated it
						// before us!
						this.da.Update(ds2);
					
						base.DidSave = true;

						if (this.WillInsert) // set primary key to the new one from dataset
						{
							// The key is copied before AcceptChanges, so the new id becomes part
							// of the accepted row and PrimaryKey returns it. For example, a row
							// inserted with id 0 then reads back as the new key, such as 57.
							this.ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}

						// Accept dataset changes
						this.ds.AcceptChanges();

                        // Only plain updates are logged here; Delete writes its own log entry.
                        // LocationID and CompanyName each run a query against the parent overview
                        // table.
                        if (!this.WillDelete && !this.WillInsert)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                this.objSec.LogDatabaseTransaction("deposits", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, this.LocationID, this.CompanyName);
                            }
                        }
					}
					catch (System.Data.DBConcurrencyException dbe) // pKey Violation, or other!
					{
						// Clearing the dirty flag first means that any SaveInfo reached from
						// ForceSave, directly or through LoadInfo, will not resubmit the rejected
						// changes.
						this.IsDirty = false;

						// An update that matched zero rows goes to ForceSave in the base record. A
						// delete concurrency failure throws code db669, and any other concurrency
						// error is rethrown with its message and stack trace.
						if (dbe.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (dbe.Message.IndexOf("DeleteCommand") >= 0) // delete concurrency error occured!
							{
								// error!
								throw new System.ApplicationException("db669");
							}
							else
							{
								throw new System.ApplicationException("Error Saving Record\r\n" + dbe.Message + "\r\n" + dbe.StackTrace);
							}
						}
					}
				}

				// Post saving code, both updated and inserted events!
				if (DidSomething)
				{
					
					// Post-save work follows the flags. An insert detaches the static handler and
					// closes the shared connection, a delete raises Deleted_Record, and a plain
					// update raises Updated_Record with the row id.
					if (this.WillInsert)
					{
						this.da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated);
						// finish trick to get back connection string
						LanraRel.Records.EBisGeneral_Record.cn.Close();
						

						// Clear Will Insert Flag
						this.WillInsert = false;
						// DidInsert stays set after WillInsert is cleared, so the instance still
						// records that its last save created the row.
						DidInsert = true;

						// Raise Inserted Event
						try
						{
							// An event with no subscribers is null, so invoking it throws
							// NullReferenceException; the catch treats that as nothing to notify.
							this.Inserted_Record(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException nfe)
						{
							// no subscribers
						}
					}
					else
					{
                        if (this.WillDelete)
                        {
                            this.WillDelete = false;

                            // Raise Deleted Event
                            try
                            {
                                // NewPKeyVal holds the id that Delete stored before removing the
                                // row, since the deleted row can no longer be read.
                                this.Deleted_Record(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
                            }
                            catch (NullReferenceException nfe)
                            {
                                // no subscribers
                            }
                        }
                        else // update, not inserting or deleting
                        {
                            // Raise Updated Event
                            try
                            {
                                // Row 0 still exists after AcceptChanges on an update, so its id
                                // can be read directly.
                                this.Updated_Record(Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]));
                            }
                            catch (NullReferenceException nfe)
                            {
                                // no subscribers
                            }
                        }
					}														
				}


				// Clear memory/var
				cb.Dispose();
				cb = null;

				if (ds2 != null)
				{
					ds2.Dispose();
					ds2 = null;
				}

				// clear dirty flag
				this.IsDirty = false;
			}
		}

		/// <summary>
		/// Add a new record
		/// </summary>
		public void AddNew(Deposit_Section s, long ForeignID)
		{
			// Creation requires CanCreate and throws code sec102 otherwise. A ForeignID of zero or
			// less is ignored, and no row is loaded or created.
			if (!this.objSec.CanCreate)
			{
				throw new System.ApplicationException("sec102");
			}
			
			if (ForeignID > 0)
			{
				// ID 0 is passed so that, when Deposits_Select returns no row, the create branch
				// builds and inserts one linked to ForeignID with the section's type code.
				this.LoadInfo(0, ForeignID, true, s);
			}
		}

		/// <summary>
		/// Delete the current deposit
		/// </summary>
		public void Delete()
		{
			// Delete checks only CanDelete, not IsLocked, and needs a loaded row in Tables[0].
			if (!this.objSec.CanDelete)
			{
				throw new System.ApplicationException("sec101");
			}

			// Every value the log and the Deleted_Record event need is read before Row.Delete. A
			// DataRow marked deleted throws when its current values are read, and it disappears
			// after AcceptChanges.
			LanraRel.Records.EBisGeneral_Record.NewPKeyVal = System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]);
			long testID = LanraRel.Records.EBisGeneral_Record.NewPKeyVal;

			int type = System.Convert.ToInt32(this.ds.Tables[0].Rows[0]["type"]);
			long fk = this.ForeignID;
			string co = this.CompanyName;
			string loc = this.LocationID;

			double dblAmount = this.Amount;
			string who = this.WhoPaidIt;

			// Clearing the insert flags keeps SaveInfo on the delete path and away from the static
			// insert handling.
			this.DidInsert = false;
			this.WillInsert = false;

			this.WillDelete = true;
			this.ds.Tables[0].Rows[0].Delete();
			this.IsDirty = true;
			// SaveInfo sends the DELETE and raises Deleted_Record. A delete concurrency failure
			// surfaces here as db669, and the log entry below is then not written.
			this.SaveInfo();

			// The log entry records the type code, parent id, amount and payer that were captured
			// before the row was removed.
			this.objSec.LogDatabaseTransaction("deposits", testID.ToString(), type.ToString(), fk.ToString(), 
				dblAmount.ToString(), who, "", (int)LanraRel.Security.ActionTaken.Delete, loc, co);

			this.IsDirty = false;

			// Raise Event
			this.DidDeleteRecord(testID);
		}

		/// <summary>
		/// Cancels current update
		/// </summary>
		public void CancelUpdate()
		{
			// Clearing the dirty flag first makes the SaveInfo inside LoadInfo a no-op. The
			// pending edits are then dropped when ds is cleared, and row loadedValue is fetched
			// again.
			this.IsDirty = false;
			this.Load(this.loadedValue);
		}
		
		#region Properties

		/// <summary>
		/// Returns if Current User can Edit Records
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return this.objSec.CanEdit;
			}
		}

		/// <summary>
		/// Returns if Current User can View Records
		/// </summary>
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			}
		}

		/// <summary>
		/// Returns if Current User can Create Records
		/// </summary>
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			}
		}

		/// <summary>
		/// Returns if Current User can delete Records
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			}
		}

		/// <summary>
		/// Gets/Sets Type of Deposit
		/// </summary>
		public Deposit_Section TypeOfDeposit
		{
			get
			{
				try
				{
					// An empty table reads as WorkOrder. Stored code 2 is OTC and any other number
					// is WorkOrder, so 1 and 3 both give WorkOrder.
					if (this.ds.Tables.Count == 0)
					{
						return Deposit_Section.WorkOrder;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return Deposit_Section.WorkOrder;
					}
					else
					{
						// Convert.ToInt32 throws InvalidCastException for a DBNull column. The
						// catch then writes 1 into the row and returns WorkOrder, a change IsDirty
						// does not track, so it is saved only with a later edit.
						int t = System.Convert.ToInt32(this.ds.Tables[0].Rows[0]["type"]);
						switch (t)
						{
							case 2:
								return Deposit_Section.OTC;
							default:
								return Deposit_Section.WorkOrder;
						}
					}
				}
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
					this.ds.Tables[0].Rows[0]["type"] = 1;

					return Deposit_Section.WorkOrder;
				}
			}
			set
			{
				// Each editable setter checks IsLocked first (code ui100) and then CanEdit (code
				// sec100) before touching row 0.
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				// Changing the type also changes which overview table LocationID and CompanyName
				// query.
				this.ds.Tables[0].Rows[0]["type"] = GetSection(value);

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets Foreign ID
		/// </summary>
		public long ForeignID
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
						// There is no setter here; fid is written only in LoadInfo's create
						// branch, and a DBNull value is rewritten to 0 by the catch.
						return System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["fid"]);
					}
				}
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
					this.ds.Tables[0].Rows[0]["fid"] = 0;

					return 0;
				}
			}
		}

		/// <summary>
		/// Gets/Sets Date Item Was Added
		/// </summary>
		public string DateAdded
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
					// c_date is read and written as a string through the LoadSaveDate helpers,
					// always at row index 0.
					return LanraRel.Records.LoadSaveDate.GetDate(this.ds, 0, "c_date");
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				LanraRel.Records.LoadSaveDate.SetDate(this.ds, 0, "c_date", value);

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets Payment Type
		/// </summary>
		public Deposit_PaymentType PaymentType
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return Deposit_PaymentType.Other;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return Deposit_PaymentType.Other;
					}
					else
					{
						// Codes 1, 2 and 3 are Cash, Check and Charge, and any other number is
						// Other. A DBNull value lands in the catch, which stores 4.
						int pt = System.Convert.ToInt32(this.ds.Tables[0].Rows[0]["type_payment"]);
						switch (pt)
						{
							case 1:
								return Deposit_PaymentType.Cash;
							case 2:
								return Deposit_PaymentType.Check;
							case 3:
								return Deposit_PaymentType.Charge;
							default:
								return Deposit_PaymentType.Other;
						}
					}
				}
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
					this.ds.Tables[0].Rows[0]["type_payment"] = 4;

					return Deposit_PaymentType.Other;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				// Other and any unlisted value both store 4, the same code the getter's catch
				// writes.
				switch (value)
				{
					case Deposit_PaymentType.Cash:
						this.ds.Tables[0].Rows[0]["type_payment"] = 1;
						break;
					case Deposit_PaymentType.Check:
						this.ds.Tables[0].Rows[0]["type_payment"] = 2;
						break;
					case Deposit_PaymentType.Charge:
						this.ds.Tables[0].Rows[0]["type_payment"] = 3;
						break;
					default:
						this.ds.Tables[0].Rows[0]["type_payment"] = 4;
						break;
				}
				
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets the Amount of the deposit
		/// </summary>
		public double Amount
		{
			get
			{
				try
				{
					if (this.ds.Tables.Count == 0)
					{
						return 0.0;
					}
					if (this.ds.Tables[0].Rows.Count == 0)
					{
						return 0.0;
					}
					else
					{
						// A DBNull amount triggers the catch, which writes 0 back into the row and
						// returns 0.
						return System.Convert.ToDouble(this.ds.Tables[0].Rows[0]["amount"]);
					}
				}
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
					this.ds.Tables[0].Rows[0]["amount"] = 0;

					return 0;
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}
				
				// IsNumeric comes from the base record; a rejected value throws code ui102.
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}

				this.ds.Tables[0].Rows[0]["amount"] = value;

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets the currency type
		/// </summary>
		public string CurrencyType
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
					return this.ds.Tables[0].Rows[0]["currency"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				// Length is checked before Trim, so padding counts. A 49-character value with one
				// trailing space is 50 long and is rejected, even though only 49 characters would
				// be stored.
				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["currency"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets who had paid for the item
		/// </summary>
		public string WhoPaidIt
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
					return this.ds.Tables[0].Rows[0]["who_paid"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["who_paid"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets check number
		/// </summary>
		public string CheckNumber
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
					return this.ds.Tables[0].Rows[0]["check_num"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["check_num"] = value.Trim();

				this.IsDirty = true;
			}
		}
		
		/// <summary>
		/// Gets/Sets Credit Card Name
		/// </summary>
		public string CreditCard_Name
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
					return this.ds.Tables[0].Rows[0]["cc_name"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_name"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets Credit Card CVC
		/// </summary>
		public string CreditCard_CVC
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
					return this.ds.Tables[0].Rows[0]["cc_cvc"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				// The CVC accepts at most 4 characters, counted before trimming.
				if (value.Length >= 5)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_cvc"] = value.Trim();

				this.IsDirty = true;
			}
		}

	
		/// <summary>
		/// Gets/Sets CC Number
		/// </summary>
		public string CreditCard_Number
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
					return this.ds.Tables[0].Rows[0]["cc_number"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_number"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets CC Type
		/// </summary>
		public string CreditCard_Type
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
					return this.ds.Tables[0].Rows[0]["cc_type"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_type"] = value.Trim();

				this.IsDirty = true;
			}
		}

		
		/// <summary>
		/// Gets/Sets CC Expiration
		/// </summary>
		public string CreditCard_Expiration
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
					return this.ds.Tables[0].Rows[0]["cc_expire"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				// The expiration accepts at most 24 characters, counted before trimming.
				if (value.Length >= 25)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_expire"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets CC Authorization
		/// </summary>
		public string CreditCard_Authorization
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
					return this.ds.Tables[0].Rows[0]["cc_authorization"].ToString();
				}
			}
			set
			{
				if (this.IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}

				if (!this.objSec.CanEdit)
				{
					throw new System.ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new System.ApplicationException("ui101");
				}

				this.ds.Tables[0].Rows[0]["cc_authorization"] = value.Trim();

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets last modified datetime
		/// </summary>
		public DateTime Last_Modified
		{
			get
			{
				// Unlike the other getters this has no empty-table guard, so it needs a loaded
				// row. SaveInfo stamps it with DateTime.Now before every non-delete save.
				return System.Convert.ToDateTime(this.ds.Tables[0].Rows[0]["last_modified"]);
			}
			set 
			{
				this.ds.Tables[0].Rows[0]["last_modified"] = value;

				this.IsDirty = true;
			}
		}
		
		/// <summary>
		/// Gets/Sets the person who last modified this record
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
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
					this.ds.Tables[0].Rows[0]["last_user"] = 0;

					return 0;
				}
			}
			set
			{
				// The audit setters skip the lock and permission checks, so SaveInfo can stamp
				// them on any save.
				if (!IsNumeric(value))
				{
					throw new System.ApplicationException("ui102");
				}

				this.ds.Tables[0].Rows[0]["last_user"] = value;

				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Gets/Sets the program last modified this record
		/// </summary>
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
				catch (InvalidCastException ce)
				{	
					// legacy data probably:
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
		/// Gets the primary key value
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
						// Returns 0 for no table, no row or a DBNull id; the catch does not
						// rewrite the row. LoadInfo stores this value as loadedValue for
						// CancelUpdate.
						return System.Convert.ToInt64(this.ds.Tables[0].Rows[0]["id"]);
					}
				}
				catch (InvalidCastException ce)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Gets the location ID based on the foreign ID
		/// </summary>
		public string LocationID
		{
			get
			{
				string rtn = "";
					
				System.Data.SqlClient.SqlCommand thisCommand = new System.Data.SqlClient.SqlCommand();

				// Each read runs a query. WorkOrder deposits look up loc_id in WO_Overview, and
				// any other type looks it up in OTC_Overview, with fid bound as @id.
				if (this.TypeOfDeposit == Deposit_Section.WorkOrder)
				{
					thisCommand.Parameters.Add("@id", this.ForeignID);

					rtn = "SELECT loc_id FROM WO_Overview WHERE id = @id";

					return CalvaTia.Data.AccessSP.Manual_Query_String(LanraRel.Records.EBisGeneral_Record.dbString, rtn, thisCommand);
				}
				else
				{
					thisCommand.Parameters.Add("@id", this.ForeignID);

					rtn = "SELECT loc_id FROM OTC_Overview WHERE id = @id";

					return CalvaTia.Data.AccessSP.Manual_Query_String(LanraRel.Records.EBisGeneral_Record.dbString, rtn, thisCommand);
				}
			}
		}

		/// <summary>
		/// Gets the company name based on the foreign ID
		/// </summary>
		public string CompanyName
		{
			get
			{
				string rtn = "";
					
				System.Data.SqlClient.SqlCommand thisCommand = new System.Data.SqlClient.SqlCommand();

				// Like LocationID, this queries the parent table chosen by TypeOfDeposit on every
				// read. Delete captures it before the row is removed.
				if (this.TypeOfDeposit == Deposit_Section.WorkOrder)
				{
					thisCommand.Parameters.Add("@id", this.ForeignID);

					rtn = "SELECT company_name FROM WO_Overview WHERE id = @id";

					return CalvaTia.Data.AccessSP.Manual_Query_String(LanraRel.Records.EBisGeneral_Record.dbString, rtn, thisCommand);
				}
				else
				{
					thisCommand.Parameters.Add("@id", this.ForeignID);

					rtn = "SELECT company_name FROM OTC_Overview WHERE id = @id";

					return CalvaTia.Data.AccessSP.Manual_Query_String(LanraRel.Records.EBisGeneral_Record.dbString, rtn, thisCommand);
				}
			}
		}

		/// <summary>
		/// Gets the total deposits recieved for a particular section
		/// </summary>
		/// <param name="ConnectionString">DB string</param>
		/// <param name="s">Deposits Section</param>
		/// <param name="ForeignID">ID</param>
		public static double GetTotalAmount(string ConnectionString, Deposit_Section s, long ForeignID)
		{
			// Deposits_GetAmount receives the same 1 or 2 type code that rows are stored with,
			// plus the parent fid.
			int tt = Deposits.GetSection(s);

			System.Data.SqlClient.SqlCommand cm = new System.Data.SqlClient.SqlCommand();

			cm.Parameters.Add("@type", tt);
			cm.Parameters.Add("@fid", ForeignID);

			double rtn = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Deposits_GetAmount", cm);

			cm.Dispose();
			cm = null;

			return rtn;
		}

		#endregion

		#region Static Helpers

		/// <summary>
		/// Returns type of section
		/// </summary>
		/// <param name="s">Deposits Section</param>
		/// <returns>Integer</returns>
		private static int GetSection(Deposit_Section s)
		{
			// OTC is 2 and every other section is 1; the TypeOfDeposit getter reverses this
			// mapping.
			if (s == Deposit_Section.OTC)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// Returns list of deposits
		/// </summary>
		/// <param name="ConnectionString">Connection String of DB</param>
		/// <param name="s">Deposits Section</param>
		/// <param name="ForeignID">ForeignID of item</param>
		/// <returns>DataTable</returns>
		public static System.Data.DataTable ListDeposits(string ConnectionString, Deposit_Section s, long ForeignID)
		{
			// Uses its own adapter and DataSet, so it does not touch any record instance or the
			// static insert state.
			int type = Deposits.GetSection(s);

			System.Data.DataSet ds2 = new System.Data.DataSet();

            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);

            da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "Deposits_List";
            da.SelectCommand.Parameters.Add("@type", type);
            da.SelectCommand.Parameters.Add("@fid", ForeignID);
            da.Fill(ds2);

			// Update DataSet!!!!!!!
			ds2.Tables[0].Columns.Add("Payment Method", System.Type.GetType("System.String"));

			// Each type_payment code becomes text: 1 Cash, 2 Check, 3 Credit Card. Anything else
			// becomes Other, including a null value, whose ToString gives an empty string.
			for(int i = 0; i < ds2.Tables[0].Rows.Count; i++)
			{
				switch (ds2.Tables[0].Rows[i]["type_payment"].ToString())
				{
					case "1":
						ds2.Tables[0].Rows[i]["Payment Method"] = "Cash";
						break;
					case "2":
						ds2.Tables[0].Rows[i]["Payment Method"] = "Check";
						break;
					case "3":
						ds2.Tables[0].Rows[i]["Payment Method"] = "Credit Card";
						break;
					default:
						ds2.Tables[0].Rows[i]["Payment Method"] = "Other";
						break;
				}
			}

			// The raw code column is dropped once translated, so callers see only Payment Method.
			ds2.Tables[0].Columns.Remove("type_payment");

			// AcceptChanges marks the filled-in Payment Method values as unchanged, so the
			// returned table carries no pending edits.
			ds2.AcceptChanges();
	
			// clear variables
            da.Dispose();
            da = null;

			return ds2.Tables[0];
		}

		#endregion
	}
}
