using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Math;
using CalvaTia.Text;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts
{
    /// <summary>
    /// Wraps one MParts row held in row 0 of ds. Loading another part first saves and then replaces
    /// the current one.
    /// </summary>
    public class General : EBisGeneral_Record
	{
		private string LoadedPart = "";
        private string partNumDeleted = "";
        private string loadedDescrip = "";
        private string default_unit = "";
        private string defaultType = "";

		// Events:
		public event InsertedRecord_String Inserted_Record ;
		public event UpdatedRecord_String Updated_Record ;
		public event DeletedRecord_String Deleted_Record ;
		public event InsertedRecord_MoreInfo Inserted_Record_MoreInfo;
		
		// Components:
		private LanraRel.Security.Security_Base objSec;

		// Modified variables:
		private bool bDealerIsOverCost;
		private bool bDoNotUseMarkup;
		private string tblName;
		private bool ChangedCurrencyType;
		private double loadedCost;
        private double loadedRetail;
        private bool bIsIndivInspect;

		// Simple handling:
		private bool bOverrideSecurity = false;	// For audit trail only.
        /// <summary>
        /// Left false, cost edits are saved without any stock adjustment entries.
        /// </summary>
        public bool Log_ToStockAdjustment = false;	// Only call from EditMaster form and from inspection ADD form.
		
		#region Data Handling:
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="UserName">username</param>
		/// <param name="LocationID">LocationID</param>
		/// <param name="DealerIsOverCost">Overide certain settings (runtime speed)</param>
		/// <param name="DoNotUseMarkup">Overide certain settings (runtime speed)</param>
		public General(
			string ConnectionString,
			string UserName,
			string LocationID,
			bool DealerIsOverCost,
			bool DoNotUseMarkup)
		{
			// Setup dataset:

			ds = new DataSet();
			dbString = ConnectionString;
			Set_UserID(UserName);
			glbLocNow = LocationID;

			//Components:
			objSec = new LanraRel.Security.Security_Base(ConnectionString , UserName, EBis_Sections.MasterParts);

			// Modifications:
			tblName= "MParts";
			// The caller supplies these instead of reading Options. Default unit, type and
			// individual inspection are still read from the database.
			bDealerIsOverCost = DealerIsOverCost;
			bDoNotUseMarkup = DoNotUseMarkup;
			this.ReloadInfo_ForForceSave +=new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave +=new GeneralDelegate(SaveInfoForForceSave);

			// The default unit, part type and individual-inspection flag are read once here. An
			// options change is seen only by a new instance.
			default_unit = GetDefaultUnitMeasurement(dbString);
			defaultType = LanraRel.Config.Options.GetDefault_MPartType(ConnectionString , LocationID);

            // Read for the constructor's location. It decides whether cost changes are logged to
            // stock adjustments in SaveInfo.
            bIsIndivInspect = LanraRel.Config.Options.IsIndividualInspection(dbString, glbLocNow);
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ConnectionString">database connection string</param>
        /// <param name="UserName">username</param>
        /// <param name="LocationID">LocationID</param>
        public General(
            string ConnectionString,
            string UserName,
            string LocationID)
        {
            // Setup dataset:

            ds = new DataSet();
            dbString = ConnectionString;
            Set_UserID(UserName);
            glbLocNow = LocationID;

            //Components:
            objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);

            // Modifications:
            tblName = "MParts";

            LanraRel.Config.Options OptionsInfo = new LanraRel.Config.Options (dbString , glbLocNow);
            OptionsInfo.LoadInfo();
            // Only the exact text "Over Cost" turns this on. Any other value, including different
            // case, means dealer price is not over cost.
            if (OptionsInfo.Parts_Percentage ==  "Over Cost")
            {
                this.bDealerIsOverCost  = true;
            }
            else
            {
                this.bDealerIsOverCost = false;
            }
            bDoNotUseMarkup = OptionsInfo.Parts_NoMarkUpFormula;
            OptionsInfo.DisposeEverything();
            OptionsInfo = null;

            this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);

            default_unit = GetDefaultUnitMeasurement(dbString);
            defaultType = LanraRel.Config.Options.GetDefault_MPartType(ConnectionString, LocationID);

            bIsIndivInspect = LanraRel.Config.Options.IsIndividualInspection(dbString, glbLocNow);
        }
		
		/// <summary>
		/// After this objSec is null, so every setter, permission property and save on this
		/// instance throws NullReferenceException.
		/// </summary>
		public void DisposeEverything()
		{
            // Modifications
            tblName = "";
            tblName = null;
            LoadedPart = "";
            LoadedPart = null;
            partNumDeleted = "";
            partNumDeleted = null;
            default_unit = "";
            default_unit = null;

			// Components:
			objSec.DisposeEverything();
			objSec = null;

			// General class:
			Dispose_Everything();
		}

		/// <summary>
		/// Method for ForceSave() event.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			// Reloads by id, so the record is found even if its part number was changed in the
			// database.
			Load(this.PrimaryKey);
		}

		/// <summary>
		/// Method for ForceSave() event.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}
		
		/// <summary>
		/// Load the information by its primary key.
		/// </summary>
		/// <param name="partnumber">value of primary key</param>
		public void Load(string partnumber)
		{
			LoadInfo(0 , partnumber , false , "" , 0);
		}

		/// <summary>
		/// Load the information by its primary key.  Or, if it doesn't exist, create a new record.
		/// </summary>
		/// <param name="partnumber">value of primary key, or the partnumber to create.</param>
        /// <param name="CreateIfNotExist">If record does not exist, create a new record for the part number.</param>
		public void Load(string partnumber , bool CreateIfNotExist)
		{
            if (CreateIfNotExist == true)
            {
                // The default currency is fetched only when a missing part may be created. A plain
                // load passes empty values.
                int iCurrencyLCID = LanraRel.Config.Currency_Default.GetDefault_LCID(dbString);
                string sCurrency = LanraRel.Config.Currency_Default.GetDefault(dbString);
                LoadInfo(0, partnumber, CreateIfNotExist, sCurrency, iCurrencyLCID);
            }
            else
            {
                LoadInfo(0, partnumber, CreateIfNotExist, "", 0);
            }
		}

		/// <summary>
		/// Load the information by its primary key.
		/// </summary>
		/// <param name="val">value of primary key</param>
		public void Load(long val)
		{
			// Load(0) or a negative id looks up the part number "" instead.
			LoadInfo(val , "" , false , "" , 0);
		}

		/// <summary>
		/// Load the information from either the primary key or the other value.
		/// </summary>
		/// <param name="lval">key, if value not interested.</param>
		/// <param name="sval">specific part_number, if primary key  not interested.</param>
		/// <param name="CreateIfNotExist">set true if no record,
		/// create and insert row with field values blank.</param>
		/// <param name="sCurrency">currency to use.</param>
		/// <param name="iCurrencyLCID">lcid for currency to use.</param>
		private void LoadInfo(long lval, string sval , bool CreateIfNotExist , string sCurrency , int iCurrencyLCID)
		{
			if (this.IsLoaded)
			{
				// Loading another record while one is open silently saves the open record's
				// pending edits first. Use CancelUpdate or clear IsDirty beforehand to discard
				// them.
				SaveInfo();		// if changes were made, save them.
				ds.Clear();
			}
			JustLoadedRecord();		// reset parameters.
			
			// Create the data adapter.
			if (da == null)
			{
				this.da = new SqlDataAdapter("",dbString);
			}
			else
			{
				// The adapter is reused across loads. Clearing the parameters stops an @id from a
				// previous load from being sent to MParts_SELECT, or an @part_number to
				// MParts_SELECT_ID.
				da.SelectCommand.Parameters.Clear();
			}
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// Only a positive id selects by key. Zero or a negative value falls through to a
			// part-number lookup using sval, which is "" for Load(long).
			if (lval > 0)
			{
				da.SelectCommand.CommandText = "MParts_SELECT_ID";
				da.SelectCommand.Parameters.Add ("@id", SqlDbType.BigInt, 8, "id");
				da.SelectCommand.Parameters["@id"].Value = lval;
			}
			else
			{
				da.SelectCommand.CommandText = "MParts_SELECT";
				// Part numbers longer than 50 characters are truncated by the parameter size.
				da.SelectCommand.Parameters.Add ("@part_number", SqlDbType.NVarChar, 50, "part_number");
				da.SelectCommand.Parameters["@part_number"].Value = sval;
			}

			// Fill the dataset.
			da.Fill(ds);
			// IsLoaded is set even when no row was found, so the next LoadInfo will call SaveInfo
			// and Clear first.
			this.IsLoaded = true;
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist == true)
				{
					SetFieldtoBlank objBlank = new SetFieldtoBlank();
					// Add a row, then copy the proper default values.
					DataRow dr = ds.Tables[0].NewRow();
					// Column 0 is skipped because it holds the id, which must stay unset until the
					// insert assigns one.
					int i=0;
					int j = ds.Tables[0].Columns.Count;
					for (i= 1; i < j; i++)
					{	// starting in at column 1 to not change the id column or timestamp!!
						objBlank.SetField(ds, dr , i);
					}

					// These values override the blanks set by SetField above. The unit and type
					// come from the constructor's defaults.
					dr["part_number"] = sval;
					dr["class"] = "Standard";
					dr["unit_measure"] = default_unit;
					dr["list_currency"] = sCurrency;
					dr["list_currency_code"] = iCurrencyLCID;
                    dr["type"] = this.defaultType;

					ds.Tables[0].Rows.Add(dr);

					// All three flags must be set before SaveInfo. IsDirty makes SaveInfo run at
					// all, WillInsert selects the identity-capture path, and ChangedCurrencyType
					// resolves the code.
					this.IsDirty = true;
					this.WillInsert = true;
					// Set so the first save derives list_currency_code from list_currency. It is
					// cleared again at the end of LoadInfo.
					ChangedCurrencyType = true;
					SaveInfo();
					this.FoundRecord = true;
					this.DidAdd = true;
				}
				else
				{
					this.FoundRecord = false;			// does not exist.
				}
			}
			else
			{
				this.FoundRecord = true;
			}

			// This covers both paths. After a create, the row is clean because SaveInfo has
			// already stored it.
			this.IsDirty = false;		// always clean when loaded.
			if (this.FoundRecord == true)
			{
				// Every found load writes an audit entry with code 4. Inserts use 1, updates 3,
				// and deletes 2 (one entry per location).
				objSec.LogDatabaseTransaction("MParts" , ds.Tables[0].Rows[0]["id"].ToString() , "" , "" , "" , "" , "" , (int)LanraRel.Security.ActionTaken.View, glbLocNow);
			}
			// These snapshots are what SaveInfo compares against to detect renames, description
			// changes and cost changes. ManualRetail_HasChanged also compares against them.
			LoadedPart = this.PartNumber;
			this.loadedDescrip = this.Description;
            this.loadedCost = this.GeneralCost;
            this.loadedRetail = this.ManualRetail;
			this.ChangedCurrencyType = false;
		}
				
		/// <summary>
		/// Save any changes to the database.
		/// </summary>
		public void SaveInfo()
		{
			if (this.IsDirty == true)
			{
				if (this.WillDelete != true)
				{
					// On delete the row is in Deleted state, and ADO.NET throws
					// DeletedRowInaccessibleException when a deleted row's fields are written. The
					// modified stamps are therefore set only when not deleting and a row exists.
					if (ds.Tables[0].Rows.Count != 0)
					{
						Last_Modified = System.DateTime.Now;
						Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;		// Maintenance program.
						Last_Modified_User = this.lngUserID;
					}
				}

				if (this.ChangedCurrencyType == true && this.WillDelete != true)
				{
					// The code is always recomputed from the currency name when the name changed.
					// On the create path this replaces the LCID that was passed in with the one
					// matching sCurrency.
					ds.Tables[0].Rows[0]["list_currency_code"] = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString , this.ListPrice_Currency);
				}

				bool bSave = false;

				// Stored procedures used for Saving.
				SqlCommandBuilder bld = new SqlCommandBuilder(da);

				// for handling Changes to the Primary Key.
				if (this.WillInsert == true)
				{
					// OnRowUpdated is attached only for inserts, and is detached again after the
					// save. The builder's connection is kept in cn so it can be closed when the
					// insert completes.
					TableNameForPKeyGet = this.tblName;
					this.da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = bld.GetUpdateCommand().Connection;
				}

				// Update the database.
				DataSet objNew = ds.GetChanges();
				if (objNew != null)
				{
					bSave = true;
					try
					{
						// The update runs on the GetChanges copy, not on ds, so ds keeps its
						// pending row states until AcceptChanges below. Anything that must survive
						// into ds, such as the new id, has to be written back before that accept.
						this.da.Update(objNew);
						this.DidSave = true;
						if (this.WillInsert == true)
						{
							// The inserted row in ds still holds the id it had before the insert.
							// NewPKeyVal is read here as the key the database assigned, so
							// PrimaryKey and the audit entries below use the real id.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						// AcceptChanges removes a row that was marked Deleted from the table.
						// After a delete the table is empty, which is why the steps below check
						// WillDelete and Rows.Count before reading row 0.
						ds.AcceptChanges();

						if (WillDelete != true)
						{
							if (ds.Tables[0].Rows.Count > 0)
							{
								if (this.WillInsert == true)
								{
									objSec.LogDatabaseTransaction("MParts", ds.Tables[0].Rows[0]["id"].ToString() , PartNumber , "" , "" , "" , "" , (int)LanraRel.Security.ActionTaken.Add, glbLocNow);
								}
								else
								{
									objSec.LogDatabaseTransaction("MParts", ds.Tables[0].Rows[0]["id"].ToString() , LoadedPart , PartNumber , "" , "" , "" , (int)LanraRel.Security.ActionTaken.Modify, glbLocNow);
								}
							}

							// See if the part number was changed.
							try
							{
								// Any error in the rename steps is swallowed. The part row itself
								// is already saved at this point.
								if (LoadedPart != this.PartNumber)
								{
									if (this.PartNumber != "")
									{
										// During the create path LoadedPart still holds the number
										// of the record loaded before, because it is only
										// refreshed after the create save returns. This check
										// keeps an insert from renaming that other part's
										// alternate numbers and kit lines.
										if (this.WillInsert != true)
										{
											// Rename the alt part number table. A failure here
											// still lets the kit and labor lines below move.
											try { AlternateParts.RenameAlternatePartNumber(dbString , this.LoadedPart , this.PartNumber); }
											catch (Exception) { }

											// Update Kits and Labor Parts tables.
											SqlCommand cmd = new SqlCommand();
											cmd.Parameters.Add ("@old_part_number",this.LoadedPart);
											cmd.Parameters.Add ("@new_part_number",this.PartNumber);
											// The old and new numbers are both passed, so kit and
											// labor part lines move to the new number.
											AccessSP.NonQuery(dbString , "Kits_ChangedPartNumber" , cmd);
											cmd.Dispose();
											cmd = null;
										}
									}
								}
							}
							catch (Exception)
							{
							}
							// LoadedPart takes the new number even when the rename above threw and
							// was swallowed. A later save will not retry the kit and
							// alternate-number rename.
							LoadedPart = PartNumber;

							
							// See if the Description was changed, updates Kits and Labor Parts tables.
							try
							{
								// Only the part number is passed. The kit and labor lines are
								// refreshed for that number after the new description is stored.
								if (this.loadedDescrip != this.Description)
								{
									if (this.PartNumber != "")
									{
										SqlCommand cmd = new SqlCommand();
										cmd.Parameters.Add ("@part_number", this.PartNumber);
										AccessSP.NonQuery(dbString , "Kits_Labor_Parts_UpdateDescrip_OnePart" , cmd);
										cmd.Dispose();
										cmd = null;
									}
								}
							}
							catch (Exception)
							{
								//No MessageBox, to avoid confusion. (no errors should appear)
							}

                            // See if the Cost was changed AND is NOT an individual pricing location...
                            if (this.bIsIndivInspect == false &&
                                this.Log_ToStockAdjustment == true &&
                                this.loadedCost != this.GeneralCost &&
                                this.IsSerialNumber == false )	// serialized items will never have adjustments.
                            {
                                // Cost changes are logged only when all four conditions above
                                // hold. The current location is always logged, even when its stock
                                // is 0. Logged values are quantity, new cost and previous cost
                                // (loadedCost, not yet refreshed here).
                                string thisLoc = glbLocNow;
                                double thisQty = StockInfo.GetStockInfo(dbString, this.PartNumber, thisLoc, false).Qty_Stock;
                                AdjustLog.AddLog(dbString, thisLoc, this.PartNumber, 0, thisQty, this.GeneralCost, loadedCost, "" , this.objSec.UserName);

                                // An empty location id takes the single-location path: only the
                                // entry above is written.
                                if (glbLocNow != "")
                                {
                                    // Check all other locations.
                                    string other_loc = "";      // singular location
                                    double other_loc_qty;       // quantity at other location.
                                    SqlCommand cmd = new SqlCommand();
                                    DataTable dt = AccessSP.Table_SP(dbString, "Options_LocsWithNoIndivPricing", cmd);
                                    cmd.Dispose();
                                    cmd = null;

                                    // Each location returned without individual pricing is logged,
                                    // except the current one (already logged) and locations with
                                    // zero stock. For example, a change from 10 to 12.5 with stock
                                    // 4 here, 0 at B and 7 at C gives entries for here (4) and C
                                    // (7).
                                    for (int thisInd = 0; thisInd < dt.Rows.Count; thisInd++)
                                    {
                                        other_loc = dt.Rows[thisInd][0].ToString();
                                        if (other_loc != glbLocNow)     // ignore the current one...
                                        {
                                            other_loc_qty = StockInfo.GetStockInfo(dbString, PartNumber, other_loc, false).Qty_Stock;
                                            if (other_loc_qty != 0)      // if this is 0, we don't need to log anything.
                                            {
                                                AdjustLog.AddLog(dbString, other_loc, this.PartNumber, 0, other_loc_qty, this.GeneralCost, loadedCost, "", this.objSec.UserName);
                                            }
                                        }
                                    }

                                    dt.Dispose();
                                    dt = null;
                                }
                            }   // end 'if costs are different...'

                            // The snapshots are refreshed only after a successful update, so the
                            // next save compares against what was just stored. A failed save
                            // leaves them at the values from load, and the next attempt logs
                            // against the original cost.
                            if (this.loadedDescrip != this.Description)
							{
								loadedDescrip = Description;
							}

                            if (this.loadedCost != this.GeneralCost)
                            {
                                loadedCost = this.GeneralCost;
                            }

                            if (loadedRetail != this.ManualRetail)
                            {
                                loadedRetail = ManualRetail;
                            }
						} //WillDelete
					}
					catch (DBConcurrencyException objExcep)
					{
						// IsDirty is cleared before ForceSave because ForceSave goes through
						// ReloadInfoForForceSave or SaveInfoForForceSave. Both of those reach
						// SaveInfo, and a record that is still dirty would re-enter this failing
						// update.
						this.IsDirty = false;		// to prevent from causing an infinite loop on what it calls Message Box.
						// Update conflict.
						if (objExcep.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							// The database has changed since the last time we reloaded.
							// Check with the user if they want to overwrite the changes made,
							// or just retrieve the most recent data from the database.
							this.ForceSave();
						}
						else if (objExcep.Message.IndexOf("DeleteCommand") >= 0)
						{
							// Can't delete a record that isn't in the database.
							throw new ApplicationException("db669");
						}
						else
						{
							// The original message and stack trace are folded into the text of an
							// ApplicationException.
							throw new ApplicationException("Error Saving Record\r\n" + objExcep.Message + "\r\n" + objExcep.StackTrace);
						}
					}
				}


				// Finalize the save.
				if (bSave == true)
				{
					// Events:
					if (this.WillInsert == true)
					{
						// Used for when inserting.
						this.da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						// Closed only when something was saved. If GetChanges returned null, the
						// handler stays attached and WillInsert stays true.
						cn.Close();
						this.WillInsert = false;
						this.DidInsert = true;
						try
						{
							// Raising an event with no subscribers throws NullReferenceException
							// in C#. That is caught here, and so is any NullReferenceException
							// thrown inside a handler.
							Inserted_Record(this.PartNumber);
						}
						catch (NullReferenceException){}
					}
					else if (this.WillDelete == true)
					{
						this.WillDelete = false;
						try
						{
							// The row is gone by now, and PartNumber would return "". The number
							// captured in ActualDelete is passed instead.
							Deleted_Record(this.partNumDeleted);
						}
						catch (NullReferenceException){}
					}
					else
					{
						try
						{
							Updated_Record(this.PartNumber);
						}
						catch (NullReferenceException){}
					}
				}

				bld.Dispose();
				bld = null;
				if (objNew != null)
				{
					objNew.Dispose();
					objNew = null;
				}

				// Cleared on every completed pass, including the ForceSave branch and saves with
				// no changes.
				this.IsDirty = false;
			}
		}

		/// <summary>
		/// Insert a new row.
		/// </summary>
		/// <param name="val">value of primary key (usually name).</param>
		public void AddNew(string val)		 
		{
			// Override_Security bypasses only this create check. Property setters still require
			// CanEdit, and delete still requires CanDelete.
			if (this.objSec.CanCreate == false && this.bOverrideSecurity == false)
			{
				throw new ApplicationException("sec102");
			}

			// An empty number does nothing and raises no error. The caller sees FoundRecord and
			// DidAdd left as they were.
			if (val.Length > 0)
			{
                int iCurrencyLCID = LanraRel.Config.Currency_Default.GetDefault_LCID(dbString);
                string sCurrency = LanraRel.Config.Currency_Default.GetDefault(dbString);

                LoadInfo(0, val, true, sCurrency, iCurrencyLCID);
			}
		}

        /// <summary>
        /// Insert a new row.
        /// </summary>
        /// <param name="val">value of primary key (usually name).</param>
        /// <param name="sCurrencyName">currency to use.</param>
        /// <param name="iCurrencyLCID">currency id to use.</param>
        public void AddNew(string val , string sCurrencyName , int iCurrencyLCID)
        {
            if (this.objSec.CanCreate == false && this.bOverrideSecurity == false)
            {
                throw new ApplicationException("sec102");
            }

            if (val.Length > 0)
            {
                // The currency name and LCID are passed as given, but the save recomputes the code
                // from the name.
                LoadInfo(0, val, true, sCurrencyName, iCurrencyLCID);
            }
        }
		
		/// <summary>
		/// Delete the record.
		/// </summary>
		public void Delete()
		{
            ActualDelete(false);
		}

        public void Delete_Override()
        {
            ActualDelete(true);
        }

        private void ActualDelete(bool DeleteIfMLoc)
        {
            // Delete_Override only skips the other-location check. Delete permission is always
            // required.
            if (this.objSec.CanDelete == false)
            {
                throw new ApplicationException("sec101");		// no permission to delete.
            }

            // The override skips the usage check, so a part still in use at another location can
            // be deleted.
            if (DeleteIfMLoc == false)
            {
                // With an empty location id the part is treated as single-location and the usage
                // check is skipped.
                if (glbLocNow != "")
                {
                    // Make sure the part isn't used at this location.
                    if (IsPartUsedInAnotherLocation(dbString, this.PartNumber, glbLocNow) == true)
                    {
                        throw new ApplicationException("db107");		// not allowed to delete.
                    }
                }
            }

            
            // The id and part number are captured before the row is deleted. Once Delete is called
            // the row's fields can no longer be read, and after the save the row is gone. lKeepID
            // holds the same value for the audit loop and DidDeleteRecord.
            EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            // The part number is kept for Deleted_Record, the item delete log and the per-location
            // audit entries.
            partNumDeleted = PartNumber;

            // Get individual pricing information...
            // This needs to be logged so we know what the value of that part was when the
            // part was deleted.
            double[] dValPerLoc;
            double[] dQtyPerLoc;
            string[] sLocs;
            // Each TotalValueOfPart result is read as [0] quantity and [1] value. The arrays below
            // hold those per location for the audit entries written after the delete.
            double[] dQtyTotal = new double[2];
            // Single-location setup: one entry, under the empty location id.
            if (glbLocNow == "")
            {
                dQtyPerLoc = new double[1];
                dValPerLoc = new double[1];
                sLocs = new string[1];
                sLocs[0] = "";
                dQtyTotal = StockInfo.TotalValueOfPart(dbString, this.PartNumber, sLocs[0], LanraRel.Config.Options.IsIndividualInspection(dbString, ""));
                dQtyPerLoc[0] = dQtyTotal[0];
                dValPerLoc[0] = dQtyTotal[1];
            }
            else
            {
                // Multi-location setup: one entry per company row, using column 0 as the location
                // id. The individual-inspection flag is looked up per location.
                DataTable dt = LanraRel.Config.Company_MLocations.ListAllCompanies(dbString);
                dValPerLoc = new double[dt.Rows.Count];
                dQtyPerLoc = new double[dt.Rows.Count];
                sLocs = new string[dt.Rows.Count];
                for (int thisInd = 0; thisInd < dt.Rows.Count; thisInd++)
                {
                    sLocs[thisInd] = dt.Rows[thisInd][0].ToString();
                    dQtyTotal = StockInfo.TotalValueOfPart(dbString, this.PartNumber, sLocs[thisInd], LanraRel.Config.Options.IsIndividualInspection(dbString, sLocs[thisInd]));
                    dQtyPerLoc[thisInd] = dQtyTotal[0];
                    dValPerLoc[thisInd] = dQtyTotal[1];
                }
            }
            long lKeepID = NewPKeyVal;

            // These flags route the next SaveInfo to the delete branch. That branch skips the
            // stamps, the kit updates and the cost log, and raises Deleted_Record.
            DidInsert = false;
            WillInsert = false;
            WillDelete = true;

            // This only marks the row. The DELETE is sent by SaveInfo, and a
            // DBConcurrencyException there mentioning DeleteCommand becomes "db669".
            ds.Tables[0].Rows[0].Delete();
            IsDirty = true;
            this.SaveInfo();

            try
            {
                // A failure to write the delete log is swallowed, because the part is already
                // deleted at this point.
                Item_Delete_Log.AddLog(dbString, this.objSec.UserName, Item_Delete_Type.MasterPart, this.partNumDeleted);
            }
            catch (Exception)
            {
                // No error message.
            }

            // One audit entry per location, with the quantity and value the part had just before
            // deletion. An entry is written even when the quantity is 0.
            for (int thisInd = 0; thisInd < dValPerLoc.Length; thisInd++)
            {
                this.objSec.LogDatabaseTransaction("MParts", lKeepID.ToString() , this.partNumDeleted , dQtyPerLoc[thisInd].ToString() , dValPerLoc[thisInd].ToString() , "" , "" , (int)LanraRel.Security.ActionTaken.Delete, sLocs[thisInd]);
            }

            this.IsDirty = false;

            DidDeleteRecord(lKeepID);
        }

		/// <summary>
		/// Discards pending changes and reloads from database.
		/// </summary>
		public void CancelUpdate()
		{
			// IsDirty is cleared first. Otherwise Load would call SaveInfo and store the edits
			// being discarded. Reloading by LoadedPart uses the number as last loaded or saved,
			// not any edited value.
			this.IsDirty = false;
			this.Load(LoadedPart);
		}
		
		/// <summary>
		/// Determines whether access is allowed to Edit records.
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return this.objSec.CanEdit;
			}
		}

		/// <summary>
		/// Determines whether access is allowed to View records.
		/// </summary>
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			}
		}

		/// <summary>
		/// Determines whether access is allowed to Create records.
		/// </summary>
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			}
		}

		/// <summary>
		/// COMPONENT OVERRIDES.
		/// </summary>
		public void Override_Security()
		{
			bOverrideSecurity = true;
		}

		/// <summary>
		/// Determines whether user has access to Delete records.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			}
		}

        /// <summary>
        /// Create a new part with the same data of the superseeded part.
        /// </summary>
        public void CreateSupersededPart()
        {
            // Only do this if the SuperSeded Number doesn't exist AND the SuperSeded Number has a value.
            if (DoesPartNumberExist(dbString, this.SuperSeded) == false && this.SuperSeded.Length > 0)
            {
                DataSet ds_this = this.GetActualDataSet();
                // The new instance does not inherit Override_Security, so AddNew throws "sec102"
                // unless the user has create permission.
                General objMPart = new General(dbString , this.objSec.UserName , glbLocNow);
                // AddNew already inserts the superseded part with default values through the
                // create path. It leaves the record clean.
                objMPart.AddNew(this.SuperSeded);
                objMPart.SaveInfo();
                DataSet ds_other = objMPart.GetActualDataSet();

                // For some reason, it fires the 'after info is loaded' event before it saves.
                // Which shouldn't happen - AddNew() is the same as Load(), but because that's
                // not the case, see [above] event has to be redefined.
                try
                {
                    // Raised from this object, but with the new part's key and number.
                    Inserted_Record_MoreInfo(objMPart.PrimaryKey , objMPart.PartNumber);
                }
                catch (NullReferenceException){}

                // Now copy the data.
                CopyDataTable_Row.CopyData(ds_this.Tables[0].Rows[0] , ds_other.Tables[0].Rows[0] , "id" , "part_number","super");	//skip primary key columns, and SuperSeded field.
                // CopyData writes into the row, but IsDirty must be set by hand or SaveInfo would
                // skip the update.
                objMPart.IsDirty = true;
                objMPart.SaveInfo();

                // Now do that to the StockInfo as well.
                General_PerLocation objStockInfo_this = new General_PerLocation(dbString, this.objSec.UserName , glbLocNow);
                objStockInfo_this.Load(this.PartNumber);
                DataSet ds_this_stk = objStockInfo_this.GetActualDataSet();
                General_PerLocation objStockInfo_other = new General_PerLocation(dbString, this.objSec.UserName , glbLocNow);
                objStockInfo_other.Load(this.SuperSeded);

                DataSet ds_other_stk = objStockInfo_other.GetActualDataSet();
                // When the superseded number has no per-location row, a blank row is added so the
                // copy has a target.
                if (ds_other_stk.Tables[0].Rows.Count == 0)
                {
                    // A new blank row gets default values only where the table defines them.
                    ds_other_stk.Tables[0].Rows.Add( ds_other_stk.Tables[0].NewRow() );
                }
                CopyDataTable_Row.CopyData(ds_this_stk.Tables[0].Rows[0] , ds_other_stk.Tables[0].Rows[0] , "id" , "part_number" , "");	//skip primary key columns.
                objStockInfo_other.IsDirty = true;
                objStockInfo_other.SaveInfo();
                ds_other_stk.Dispose();
                ds_other_stk = null;

                ds_this_stk.Dispose();
                ds_this_stk = null;

                ds_other.Dispose();
                ds_other = null;

                ds_this.Dispose();
                ds_this = null;

                objMPart.DisposeEverything();
                objStockInfo_other.DisposeEverything();
                objStockInfo_this.DisposeEverything();
            }
        }
		#endregion

		#region listing / searching
	
		/// <summary>
		/// Finds all records.
		/// </summary>
		static public DataTable ListView_Parts(string ConnectionString , string LocationID , bool IsIndivInspection)
		{
			// These lookups pass the location as text up to 50 characters; longer ids are
			// truncated.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters.Add ("@IsIndivInspect", SqlDbType.Bit , 1);
			cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;

			DataTable dt = AccessSP.Table_SP(ConnectionString , "MParts_List" , cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}

        /// <summary>
        /// Finds all records, but gets Preferred Vendor instead of Line Code,
        /// (as they share a column).
        /// </summary>
        static public DataTable ListView_Parts_PreferredVendor(string ConnectionString, string LocationID, bool IsIndivInspection)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_List_PrefVendor", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }


		static public DataTable ListView_Inspection(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_InspectList", cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}

        /// <summary>
        /// For the EditLaborKit Label designer Part Number drop down box.
        /// </summary>
        static public DataTable List_ForLabelDesigner(string ConnectionString, string LocationID, bool IsIndivInspection)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_ListForLabelDesigner", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        /// <summary>
        /// Listing facility, search with description field.
        /// </summary>
        static public DataTable ListView_ForDescription(string ConnectionString, string LocationID, bool IsIndivInspection, string Description, bool DescripIsReallyPartialPN)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;
            cmd.Parameters.Add("@descrip", SqlDbType.VarChar, 3999);
            cmd.Parameters["@descrip"].Value = Description;
            cmd.Parameters.Add("@descripIsPartialPN", SqlDbType.Bit, 1);
            cmd.Parameters["@descripIsPartialPN"].Value = DescripIsReallyPartialPN;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_List_FindDescrip", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        /// <summary>
        /// For all parts for stock adjustments.
        /// </summary>
        static public DataTable ListStockAdjustmentList(string ConnectionString, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_StockAdjust_List", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        static public DataTable ListStockAdjustmentList_v2(string ConnectionString, string LocationID, bool IsIndivInspect,
            bool UseLoc, string Loc_Start, string Loc_End, bool UsePN, string PN_Start, string PN_End, bool UseSupplier,
            string Supplier, string Not_okd_since, bool OnlyQtyMoreThanZero)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);               // current location we are viewing.
            cmd.Parameters.Add("@is_indiv", SqlDbType.Bit, 1);                  // if true, we need to get the NEW qty field.  Otherwise the OLD qty field.
            cmd.Parameters.Add("@use_loc", SqlDbType.Bit, 1);                   // IF true, we have to go through all locations.
            cmd.Parameters.Add("@loc_start", SqlDbType.VarChar, 50);            // Include all locations IN [use_loc] ranges.
            cmd.Parameters.Add("@loc_end", SqlDbType.VarChar, 50);              // Include all locations IN [use_loc] ranges.
            cmd.Parameters.Add("@use_pn", SqlDbType.Bit, 1);                    // If true, use part number field in MParts, else use stockinfo.
            cmd.Parameters.Add("@pn_start", SqlDbType.VarChar, 50);             // Include all part numbers IN [use_pn] ranges.
            cmd.Parameters.Add("@pn_end", SqlDbType.VarChar, 50);               // Include all part numbers IN [use_pn] ranges.
            cmd.Parameters.Add("@use_supplier", SqlDbType.Bit, 1);              // Include all part numbers IN [use_supplier] ranges.
            cmd.Parameters.Add("@supplier", SqlDbType.VarChar, 50);             // Include all part numbers IN [use_supplier] ranges.
            cmd.Parameters.Add("@not_okd_since_date", SqlDbType.DateTime, 8);   // Only include inspection labels NOT inspected since this.
            cmd.Parameters.Add("@valid_qty", SqlDbType.Bit, 1);                 // Use only if qty is more than zero!
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@is_indiv"].Value = IsIndivInspect;
            cmd.Parameters["@use_loc"].Value = UseLoc;
            cmd.Parameters["@loc_start"].Value = Loc_Start;
            cmd.Parameters["@loc_end"].Value = Loc_End;
            cmd.Parameters["@use_pn"].Value = UsePN;
            cmd.Parameters["@pn_start"].Value = PN_Start;
            cmd.Parameters["@pn_end"].Value = PN_End;
            cmd.Parameters["@use_supplier"].Value = UseSupplier;
            cmd.Parameters["@supplier"].Value = Supplier;
            cmd.Parameters["@valid_qty"].Value = OnlyQtyMoreThanZero;

            // An empty or unparseable date sends DBNull, which turns the not-inspected-since
            // filter off.
            if (Not_okd_since == "" || TextFuncs.IsDate(Not_okd_since) == false)
            {
                cmd.Parameters["@not_okd_since_date"].Value = System.DBNull.Value;
            }
            else
            {
                // DateTime.Parse reads the text in the current culture. Its date part is sent as
                // a DateTime value.
                cmd.Parameters["@not_okd_since_date"].Value = System.DateTime.Parse(Not_okd_since).Date;
            }
                            

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_StockAdjust_List_v2", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        /// <summary>
        /// For the online listing, which usually is done from GarnoDor setup pages.
        /// </summary>
        static public DataTable ListForOnline(string ConnectionString , string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_ListForOnline", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

		/// <summary>
		/// Get information about the inspections.
		/// </summary>
		/// <param name="PartNumber">Part number, or empty string for all.</param>
		/// <returns>DataTable with the information.</returns>
		static public DataTable ListAllInspectionInfo(string ConnectionString, string LocationID , string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number",SqlDbType.VarChar , 50);
			cmd.Parameters["@part_number"].Value = PartNumber;
			cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			DataTable dt = AccessSP.Table_SP(ConnectionString , "MParts_Inspection_List" , cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}

		/// <summary>
		/// Find out if a part number already exists.
		/// </summary>
		/// <param name="PartNumber">part number to check.</param>
		/// <returns>true if it exists, otherwise false.</returns>
		static public bool DoesPartNumberExist(string ConnectionString , string PartNumber)
		{
			DoesItemExist objDoesItemExist = new DoesItemExist(ConnectionString , EBis_Sections.MasterParts , PartNumber);
			return objDoesItemExist.DoesRecordExist();
		}

        /// <summary>
        /// Find out the default unit measurement (e.g. SF, LF, EA, etc...)
        /// </summary>
        static public string GetDefaultUnitMeasurement (string ConnectionString)
        {
            SqlCommand cmd = new SqlCommand();
            string unitM = AccessSP.String_SP(ConnectionString, "Options_UnitOfMeasure_GetDefaultEA", cmd);
            cmd.Dispose();
            cmd = null;
            // An empty result from the options procedure falls back to "EA", so new parts never
            // get an empty unit from here.
            if (unitM == "")
            {
                unitM = "EA";
            }
            return unitM;
        }

		/// <summary>
		/// Answer if the item is a serial type of item.
		/// </summary>
		/// <param name="ConnectionString">connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>true or false</returns>
		static public bool IsPartSerialized(string ConnectionString , string PartNumber)
		{
			bool bAnswer = false;

			SqlCommand cmd = new SqlCommand();
			try
			{
				cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
				cmd.Parameters["@part_number"].Value = PartNumber;

				string val = AccessSP.String_SP(ConnectionString , "MParts_GetClass" , cmd);
				// The comparison is exact and case-sensitive against the class text "Serialized",
				// the same text IsSerialNumber checks.
				if (val == "Serialized")
				{
					bAnswer = true;
				}
				else
				{
					bAnswer = false;
				}
			}
			catch (Exception)
			{
				// Any failure, including a connection error, is reported as not serialized.
				bAnswer = false;
			}
			cmd.Dispose();
			cmd= null;

			return bAnswer;
		}

		/// <summary>
		/// Answer if the item always uses its set online prices.
		/// </summary>
		/// <param name="ConnectionString">connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>true or false</returns>
		static public bool AlwaysUseOnlinePrice(string ConnectionString , string PartNumber)
		{
			bool bAnswer = false;

			SqlCommand cmd = new SqlCommand();
			try
			{
				cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
				cmd.Parameters["@part_number"].Value = PartNumber;

				bAnswer = AccessSP.Boolean_SP(ConnectionString , "MParts_AlwaysUseSetOnlinePrices" , cmd);
			}
			catch (Exception)
			{
				bAnswer = false;
			}
			cmd.Dispose();
			cmd = null;

			return bAnswer;
		}

		/// <summary>
		/// Find out if part is at ALL used at another location.
		/// </summary>
		/// <param name="PartNumber">part number to check</param>
		/// <param name="LocationID">this location id</param>
		/// <returns>true if used, false not.</returns>
		static public bool IsPartUsedInAnotherLocation (string ConnectionString, string PartNumber , string LocationID)
		{
			bool bAnswer = false;

			SqlCommand cmd = new SqlCommand();
			try
			{
				cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
				cmd.Parameters["@part_number"].Value = PartNumber;

				cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
				cmd.Parameters["@loc_id"].Value = LocationID;

				bAnswer = AccessSP.Boolean_SP(ConnectionString , "MParts_AnyOtherLocationUsingPart" , cmd);
			}
			catch (Exception)
			{
				// Any failure is reported as not used elsewhere, which lets ActualDelete go ahead.
				bAnswer = false;
			}
			cmd.Dispose();
			cmd = null;

			return bAnswer;
		}

        /// <summary>
        /// Find the part number(s) matching the description.
        /// </summary>
        /// <param name="Description">description to search.</param>
        /// <param name="PartNumberContains">only results with this value will appear in PN</param>
        /// <param name="LocationID">location ID</param>
        /// <returns>DataTable with the list.</returns>
        static public DataTable FindByDescription_More(string ConnectionString, string Description, string PartNumberContains, string LocationID)
        {
            // The flag is looked up for the given location before delegating.
            bool IsIndiv = LanraRel.Config.Options.IsIndividualInspection(ConnectionString, LocationID);
            return FindByDescription_More(ConnectionString, Description, PartNumberContains, LocationID, IsIndiv);
        }

        /// <summary>
        /// Find the part number(s) matching the description.
        /// </summary>
        /// <param name="Description">description to search.</param>
        /// <param name="PartNumberContains">only results with this value will appear in PN</param>
        /// <returns>DataTable with the list.</returns>
        static public DataTable FindByDescription_More(string ConnectionString, string Description, string PartNumberContains, string LocationID, bool IsIndivInspection)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@descrip", SqlDbType.VarChar, 4000);
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@is_inspect", SqlDbType.Bit, 1);
            cmd.Parameters["@descrip"].Value = Description;
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@part_number"].Value = PartNumberContains;
            cmd.Parameters["@is_inspect"].Value = IsIndivInspection;

            // The result is copied before the columns are renamed. The renames are by position, so
            // the procedure must return part number, manufacturer number, description and model as
            // its first four columns.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_FindDescrip2_WithStk", cmd).Copy();
            dt.Columns[0].ColumnName = "Part Number";
            dt.Columns[1].ColumnName = "Manuf. Number";
            dt.Columns[2].ColumnName = "Description";
            dt.Columns[3].ColumnName = "Model";
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        /// <summary>
        /// Find the part number(s) matching the description.
        /// </summary>
        /// <param name="Description">description to search.</param>
        /// <returns>DataTable with the list.</returns>
        static public DataTable FindByDescription(string ConnectionString, string Description)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@descrip", SqlDbType.VarChar, 4000);
            cmd.Parameters["@descrip"].Value = Description;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_FindDescrip2", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

		/// <summary>
		/// Set the part's description.
		/// </summary>
		/// <param name="PartNumber">part number to change.</param>
		/// <param name="Description">new description value.</param>
		static public void SetDescription(string ConnectionString , string PartNumber, string Description)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;
			cmd.Parameters.Add ("@descrip", SqlDbType.VarChar, 1000);
			cmd.Parameters["@descrip"].Value = Description;
			
			AccessSP.NonQuery(ConnectionString , "MParts_UpdateDescription" , cmd);
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Update the Line Codes.
		/// </summary>
		/// <param name="PartNumber">Part Numbers to search for (array)</param>
		/// <param name="LineCode">Line Code to update to (array)</param>
		static public void UpdateLineCodes(string ConnectionString , string[] PartNumber, string[] LineCode)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters.Add ("@line_code", SqlDbType.VarChar, 10);

			string strPN = "";
			// The values are reused across iterations, and each command is reissued with the new
			// pair.
			string strLC = "";
			int ind = 0;

			// The arrays are paired by index. LineCode must be at least as long as PartNumber, or
			// an IndexOutOfRangeException stops the loop after the earlier rows were already
			// updated. Line codes are limited to 10 characters, the same as Line_Code.
			for (ind = 0; ind < PartNumber.Length; ind++)
			{
				strPN = PartNumber[ind];
				strLC = LineCode[ind];
				cmd.Parameters["@part_number"].Value = strPN;
				cmd.Parameters["@line_code"].Value = strLC;

				AccessSP.NonQuery(ConnectionString , "MParts_UpdateLineCode" , cmd);
			}

			cmd.Dispose();
			cmd = null;

		}

        /// <summary>
        /// Check for part numbers in Individual Inspection parts pricing, using
        /// existing General Cost and General Retail.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="PartNumber"></param>
        static public void SetIndivRetail_FromMainPrice(string ConnectionString, string LocationID, string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            AccessSP.NonQuery(ConnectionString, "MParts_SetIndivPrices_FromMain_Indiv", cmd);
            cmd.Dispose();
            cmd = null;
        }



        /// <summary>
        /// Removes nulls in some fields, just in case...
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        static public void RemoveNulls_JustMParts (string ConnectionString)
        {
            SqlCommand cmd = new SqlCommand();
            AccessSP.NonQuery(ConnectionString, "RemoveAllNulls_JustMParts", cmd);
            cmd.Dispose();
            cmd = null;
        }

		/// <summary>
		/// Get the description of the part number.
		/// </summary>
		/// <param name="ConnectionString">Database Connect string</param>
		/// <param name="PartNumber"></param>
		/// <returns></returns>
		static public string GetDescription(string ConnectionString, string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;
			string partnumber = AccessSP.String_SP(ConnectionString , "MParts_GetDescription" , cmd);
			cmd.Dispose();
			cmd = null;
			return partnumber;
		}

		/// <summary>
		/// Get the part number from the Manufacturer's Part number.
		/// </summary>
		/// <param name="ConnectionString">Database Connect string</param>
		/// <param name="Manuf_PartNumber"></param>
		/// <returns></returns>
		static public string GetPartNumber_FromManufacturerPartNumber(string ConnectionString, string Manuf_PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@manuf_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@manuf_number"].Value = Manuf_PartNumber;

			string PartNumber = AccessSP.String_SP(ConnectionString , "MParts_GetPartFromManufNumber" , cmd);
			cmd.Dispose();
			cmd = null;
			return PartNumber;
		}

		/// <summary>
		/// Get the Manufacturer's Part number given the GarnoDor part number.
		/// </summary>
		/// <param name="ConnectionString">Database connect string</param>
		/// <param name="PartNumber"></param>
		/// <returns></returns>
		static public string GetManufacturerPartNumber_FromPartNumber(string ConnectionString, string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			string manuf = AccessSP.String_SP(ConnectionString , "MParts_GetManufNumber" , cmd);
			cmd.Dispose();
			cmd = null;
			return manuf;
		}

		/// <summary>
		/// Find the Superseded Number given a part number.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>the Superseded number</returns>
		static public string GetSupersededNumber(string ConnectionString , 
			string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			string senumber = AccessSP.String_SP(ConnectionString , "MParts_GetSuperSeded" , cmd);
			cmd.Dispose();
			cmd = null;
			return senumber;
		}

        /// <summary>
        /// Find the supplier for a part.
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>the supplier.</returns>
        static public string GetSupplier(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            string supplier = AccessSP.String_SP(ConnectionString, "MParts_GetSupplier", cmd);
            cmd.Dispose();
            cmd = null;
            return supplier;
        }

        /// <summary>
        /// Find the Supplier AND Supplier Model for a part.
        ///           result[0] = supplier
        ///           result[1] = primary vendor
        ///           result[2] = supplier model
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>the supplier</returns>
        static public string[] GetSupplierAndModel(string ConnectionString,
            string PartNumber)
        {
            string[] result = new string[3];

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            DataTable dt = AccessSP.Table_SP (ConnectionString, "MParts_GetSupplierAndModel", cmd);

            // An unknown part gives three empty strings rather than nulls.
            if (dt.Rows.Count > 0)
            {
                result[0] = dt.Rows[0][0].ToString();
                result[1] = dt.Rows[0][1].ToString();
                result[2] = dt.Rows[0][2].ToString();
            }
            else
            {
                result[0] = "";
                result[1] = "";
                result[2] = "";
            }
            cmd.Dispose();
            cmd = null;
            return result;
        }

        /// <summary>
        /// Find the part Type for a part.
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>the part type.</returns>
        static public string GetPartType(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            string sType = AccessSP.String_SP(ConnectionString, "MParts_GetPartType", cmd);
            cmd.Dispose();
            cmd = null;
            return sType;
        }

        /// <summary>
        /// Find the Retail Unit Cost for a Part.
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <param name="LocationID">GarnoDor_ID from Options table.</param>
        /// <returns>retail unit result</returns>
        static public double GetGeneralRetail (string ConnectionString,
            string PartNumber, string LocationID)
        {
            return GetGeneralRetail(ConnectionString, PartNumber, LocationID, false);
        }

        /// <summary>
        /// Find the Retail Unit Cost for a Part.
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <param name="LocationID">GarnoDor_ID from Options table.</param>
        /// <param name="bNoExtraComparisons">(BOOLEAN) Done for invoice printing ONLY, as 
        /// that makes zero sense.  FOR.  Invoice printing.</param>
        /// <returns>retail unit result</returns>
        static public double GetGeneralRetail(string ConnectionString,
            string PartNumber, string LocationID, bool bNoExtraComparisons)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            double dAnswer = AccessSP.Double_SP(ConnectionString, "MParts_GetGeneralRetail", cmd);
            // When true, the stored general retail is returned unchanged. Otherwise, auto-pricing
            // at the location recomputes retail from cost unless the part always uses its retail.
            // Each call then makes three more database calls.
            if (bNoExtraComparisons == false)
            {
                if (AlwaysUseRetail(ConnectionString, PartNumber) == false && LanraRel.Config.Options.AutoPriceParts(ConnectionString, LocationID) == true)
                {
                    double dUnitCost = GetGeneralCost(ConnectionString, PartNumber);
                    dAnswer = LanraRel.Config.AutoPartPricing.GetAutoRetail(ConnectionString, LocationID, dUnitCost, dAnswer);
                }
            }

            cmd.Dispose();
            cmd = null;

            return dAnswer;
        }

		/// <summary>
		/// Find the general cost.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PartNumber"></param>
		/// <returns></returns>
		static public double GetGeneralCost (string ConnectionString,
			string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			// The stored cost is returned as is, with no auto-pricing applied.
			double dAnswer = AccessSP.Double_SP(ConnectionString , "MParts_GetGeneralCost" , cmd);
			cmd.Dispose();
			cmd = null;

			return dAnswer;
		}

        /// <summary>
        /// Find the online price for a Part.
        /// </summary>
        /// <param name="ConnectionString">connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>result still in [dollars cents] format (i.e)  53.34</returns>
        static public double[] GetOnlinePrice(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_GetOnlinePrice", cmd);
            double[] dAnswers = new double[2];
            dAnswers[0] = 0;
            dAnswers[1] = 0;
            // Both values stay 0 when the part has no row. Otherwise they are the first two
            // columns, in the order the procedure returns them.
            if (dt.Rows.Count > 0)
            {
                dAnswers[0] = System.Convert.ToDouble(dt.Rows[0][0]);
                dAnswers[1] = System.Convert.ToDouble(dt.Rows[0][1]);
            }
            dt.Dispose();
            dt = null;
            cmd.Dispose();
            cmd = null;

            return dAnswers;
        }

		/// <summary>
		/// Determine the core charge.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>the core charge amount</returns>
		static public double GetCoreCharge (string ConnectionString,
			string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			double dAnswer = AccessSP.Double_SP(ConnectionString , "MParts_GetCoreCharge" , cmd);
			cmd.Dispose();
			cmd = null;

			return dAnswer;
		}

		/// <summary>
		/// Find out if the Part is Core Type Part
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>true or false</returns>
		static public bool IsPartCore (string ConnectionString,
			string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			bool bAnswer = AccessSP.Boolean_SP(ConnectionString , "MParts_IsPartCore" , cmd);
			cmd.Dispose();
			cmd = null;

			return bAnswer;
		}
        
        /// <summary>
		/// Find out if the Part is Consumable Type Part... now really means
        /// 'Not Serialized' for the Scales and Beams Inspection Solution.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>true or false</returns>
        static public bool IsPartConsumable(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            bool bAnswer = AccessSP.Boolean_SP(ConnectionString, "MParts_IsConsumable", cmd);
            cmd.Dispose();
            cmd = null;

            return bAnswer;
        }

        /// <summary>
        /// Find out if the item is supposed to always use it's 'General Retail Price'..
        /// </summary>
        /// <param name="ConnectionString">database connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>true or false</returns>
        static public bool AlwaysUseRetail(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            bool bAnswer = AccessSP.Boolean_SP(ConnectionString, "MParts_AlwaysUseRetail", cmd);
            cmd.Dispose();
            cmd = null;

            return bAnswer;
        }

        /// <summary>
        /// Find out if the item's price is not to be put online.
        /// </summary>
        /// <param name="ConnectionString">database connection string</param>
        /// <param name="PartNumber">part number</param>
        /// <returns>true or false</returns>
        static public bool Do_NotUsePriceOnline(string ConnectionString,
            string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            bool bAnswer = AccessSP.Boolean_SP(ConnectionString, "MParts_DontPutPriceOnline", cmd);
            cmd.Dispose();
            cmd = null;

            return bAnswer;
        }

		/// <summary>
		/// Find the currency used for the Part.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>the list currency</returns>
		static public string GetCurrencyNameForPart (string ConnectionString, string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			string sAnswer = AccessSP.String_SP(ConnectionString , "MParts_GetCurrency" , cmd);
			cmd.Dispose();
			cmd = null;

			return sAnswer;
		}

		/// <summary>
		/// Find the unit measurement.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PartNumber"></param>
		/// <returns></returns>
		static public string UnitOfMeasurement (string ConnectionString,
			string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			string sAnswer = AccessSP.String_SP(ConnectionString , "MParts_GetUnitMeasure" , cmd);
			cmd.Dispose();
			cmd = null;

			return sAnswer;
		}

		/// <summary>
		/// Find the currency lcid used for the Part.
		/// </summary>
		/// <param name="ConnectionString">database connection string</param>
		/// <param name="PartNumber">part number</param>
		/// <returns>the list currency lcid, 1033 = US if none found</returns>
		static public int GetCurrencyIDForPart (string ConnectionString, string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			int iAnswer = AccessSP.Int_SP(ConnectionString , "MParts_GetCurrencyID" , cmd);
			cmd.Dispose();
			cmd = null;

			// A stored code of 0 means none was set.
			if (iAnswer == 0)
			{
				return 1033;
			}

			return iAnswer;
		}

		/// <summary>
		/// Markup procedure.
		/// </summary>
		/// <param name="DoNotUseMarkupFormula">(True/Yes = Old and Totally wrong formulas, ie.
		/// Cost and Mup are independent from each other (no relation).</param>
		/// <param name="Percentage">Percentage between 0.0 and 1.0</param>
		static public void MarkupAllParts (string ConnectionString , bool DoNotUseMarkupFormula , double Percentage)
		{
			// Percentage is a fraction: 0.2 means 20 percent.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@no_markup_formula", SqlDbType.Bit, 1);
			cmd.Parameters["@no_markup_formula"].Value = DoNotUseMarkupFormula;
			cmd.Parameters.Add ("@percent", SqlDbType.Float, 8);
			cmd.Parameters["@percent"].Value = Percentage;

			AccessSP.NonQuery(ConnectionString , "MParts_ManualMarkupAll" , cmd);
			cmd.Dispose();
			cmd = null;
		}

        /// <summary>
        /// Get a list of Customer ID's and a list of existing Customer ID's for a LocationID.
        /// </summary>
        static public DataTable ListCustIDs(string ConnectionString , string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_GetDistinctCustIDs", cmd);

            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Get supplier info for a particular part number.
        ///  0 = supplier
        ///  1 = discount_code
        /// </summary>
        static public string[] GetSupplierDiscountInfo(string ConnectionString, string PartNumber)
        {
            string[] sResults = new string[2];
            sResults[0] = "";
            sResults[1] = "";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_GetSupplierInfo", cmd);

            if (dt.Rows.Count > 0)
            {
                sResults[0] = dt.Rows[0]["supplier"].ToString();
                sResults[1] = dt.Rows[0]["discount_code"].ToString();
            }

            dt.Dispose();
            dt = null;
            cmd.Dispose();
            cmd = null;
            return sResults;
        }

        /// <summary>
        /// Get line code and manufacturer for a particular part number.
        ///  0 = line_code
        ///  1 = manufacturer
        /// </summary>
        static public string[] GetObberoLineCodeManufacturer(string ConnectionString, string PartNumber)
        {
            string[] sResults = new string[2];
            sResults[0] = "";
            sResults[1] = "";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_GetObberoInfo", cmd);

            if (dt.Rows.Count > 0)
            {
                sResults[0] = dt.Rows[0]["line_code"].ToString();
                sResults[1] = dt.Rows[0]["manufacturer"].ToString();
            }

            dt.Dispose();
            dt = null;
            cmd.Dispose();
            cmd = null;
            return sResults;
        }

        /// <summary>
        /// Update the supplier.
        /// </summary>
        static public void UpdateSupplierIfPartExists(string ConnectionString, string PartNumber, string Supplier)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters.Add("@supplier", SqlDbType.VarChar, 50);
            cmd.Parameters["@supplier"].Value = Supplier;

            AccessSP.NonQuery(ConnectionString, "MParts_UpdateSupplier", cmd);
            cmd.Dispose();
            cmd = null;
        }

		/// <summary>
		/// Get a list of every part number, and it's description.
		/// </summary>
		/// <returns>the list of everything.</returns>
		static public DataTable List_PartNumberAndDescrip(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();

			DataTable dt = AccessSP.Table_SP(ConnectionString , "MParts_GetPartNumDescrip" , cmd);
			cmd.Dispose();
			cmd = null;
			return dt;
		}
		#endregion

		#region Properties:
		public string PartNumber
		{
			get
			{
				// Getters return "", 0 or false when nothing is loaded. Setters index row 0
				// directly and throw IndexOutOfRangeException when no row exists.
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["part_number"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				// The length is checked before Trim, so surrounding spaces count. With the limit
				// "Length >= 50", 49 characters are accepted, but 48 characters plus two trailing
				// spaces (50) are rejected even though 48 would be stored.
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["part_number"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Description
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["descrip"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 1000)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Line_Code
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["line_code"].ToString();
			}
			set
			{
				if (value.Length >= 10)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["line_code"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Manufacturer
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["manufacturer"].ToString();
			}
			set
			{
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["manufacturer"] = value.Trim();
				IsDirty = true;
			}
		}
		public string PartClass
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["class"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["class"] = value.Trim();
				IsDirty = true;
			}
		}

        /// <summary>
        /// Return true if serialized, false if not.
        /// </summary>
        public bool IsSerialNumber
        {
            get
            {
                // Serialized parts are excluded from the cost-change stock log in SaveInfo.
                if (PartClass == "Serialized") { return true; }
                return false;
            }
        }

		public string ListPrice_Currency
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["list_currency"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["list_currency"] = value.Trim();
				IsDirty = true;
				// Flags SaveInfo to recompute list_currency_code from this name.
				ChangedCurrencyType = true;
			}
		}

        public int ListPrice_Currency_Code
        {
            get 
            {
                try
                {
                    // Falls back to 1033 when nothing is loaded or the code is null or
                    // unconvertible. Unlike the other getters, nothing is written back.
                    if (ds.Tables.Count == 0) { return 1033; }
                    if (ds.Tables[0].Rows.Count == 0) { return 1033; }
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["list_currency_code"]);
                }
                catch (Exception)
                {
                    return 1033;
                }
            }
        }

		public string SuperSeded
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["super"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["super"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Manufacturer_PartNumber
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["manuf_number"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["manuf_number"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Supplier
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["supplier"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["supplier"] = value.Trim();
				IsDirty = true;
			}
		}
		public string PartType
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["type"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["type"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Family
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["family"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["family"] = value.Trim();
				IsDirty = true;
			}
		}

        public string DiscountCode
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["discount_code"].ToString();
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                if (value.Length >= 50)
                {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["discount_code"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string ModelNo
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["model_no"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				// This check uses "> 50", so exactly 50 characters are accepted, while the other
				// 50-wide fields reject 50. Weight_Unit and Notes_Alert use the same "greater
				// than" form with their own limits.
				if (value.Length > 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["model_no"] = value.Trim();
				IsDirty = true;
			}
		}
		public string Core_Notes
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["core_notes"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 1000)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["core_notes"] = value.Trim();
				IsDirty = true;
			}
		}
		public bool Sell_OnLineServiceInvoices
		{
			get
			{
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["sell_ls"]);
                }
                catch (InvalidCastException)
                {
                    // Convert.ToBoolean throws InvalidCastException on DBNull, and false is then
                    // written into the row. That write changes the row state to Modified without
                    // setting IsDirty. The value is sent with the next dirty save, and a plain
                    // read can add it to GetChanges. The other typed getters that write back 0 or
                    // false behave the same way.
                    ds.Tables[0].Rows[0]["sell_ls"] = false;
                    return false;
                }
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				ds.Tables[0].Rows[0]["sell_ls"] = value;
				IsDirty = true;
            }
        }

        public bool HasShelfLife
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["has_shelf_life"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["has_shelf_life"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["has_shelf_life"] = value;
                IsDirty = true;
            }
        }

		public bool Core_Use
		{
			get
			{
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["core_use"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["core_use"] = false;
                    return false;
                }
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				ds.Tables[0].Rows[0]["core_use"] = value;
				IsDirty = true;
			}
		}

        public bool DoNotPutOnline
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["dont_put_online"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["dont_put_online"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["dont_put_online"] = value;
                IsDirty = true;
            }
        }

        public bool Online_AlwaysUseSetPrices
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["online_always_use"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["online_always_use"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["online_always_use"] = value;
                IsDirty = true;
            }
        }

		public double Core_Charge
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["core_charge"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["core_charge"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["core_charge"] = value;
				IsDirty = true;
			}
		}

        public bool Always_Use_Retail
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return false; }
                    if (ds.Tables[0].Rows.Count == 0) { return false; }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["always_use_retail"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["always_use_retail"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["always_use_retail"] = value;
                IsDirty = true;
            }
        }

		public string Notes
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}
		public bool HazardousPart_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0){return false;}
					if (ds.Tables[0].Rows.Count == 0){return false;}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["hazard_use"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["hazard_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				ds.Tables[0].Rows[0]["hazard_use"] = value;
				IsDirty = true;
			}
		}
		public string HazardousPart_Notes
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["hazard_notes"].ToString();
			}
			set
			{
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["hazard_notes"] = value.Trim();
				IsDirty = true;
			}
		}
		public double HazardousPart_Fee
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["hazard_fee"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["hazard_fee"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["hazard_fee"] = value;
				IsDirty = true;
			}
		}
		public string UnitOfMeasure
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["unit_measure"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["unit_measure"] = value.Trim();
				IsDirty = true;
			}
		}
		/// <summary>
		/// A stored null reads as 0 and is written back as 0, like the other numeric fields.
		/// </summary>
		public double Qty_Per_Label	// doubles were used instead of ints to allow for questionable measurements, ie 12.3456
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["qty_per_label"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty_per_label"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["qty_per_label"] = value;
				IsDirty = true;
			}
		}

        /// <summary>
        /// Now means the "Not Serialized" y/n field.  (YES = part is not serialized.)
        /// </summary>
		public bool Consumable
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return false;}
					if (ds.Tables[0].Rows.Count == 0 ){ return false;}
					return Convert.ToBoolean (ds.Tables[0].Rows[0]["consumable"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["consumable"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				ds.Tables[0].Rows[0]["consumable"] = value;
				IsDirty = true;
			}
		}

		public double GeneralCost
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["general_cost"]);
				}
				catch (InvalidCastException)
				{
					// A null general_cost reads as 0 and is written back as 0. loadedCost is read
					// through this getter at load, so the snapshot also holds 0 for such a part.
					ds.Tables[0].Rows[0]["general_cost"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["general_cost"] = value;
                IsDirty = true;
			}
		}
        public double OnlinePrice
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    if (ds.Tables[0].Rows.Count == 0) { return 0; }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["online_price"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["online_price"] = 0;
                    return 0;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                if (IsNumeric(value) == false)
                {
                    throw new ApplicationException("ui102");
                }

                ds.Tables[0].Rows[0]["online_price"] = value;
                IsDirty = true;
            }
        }
        public double OnlinePrice_Retail
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    if (ds.Tables[0].Rows.Count == 0) { return 0; }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["online_price_retail"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["online_price_retail"] = 0;
                    return 0;
                }
            }
            set
            {
                if (this.IsLocked == true)
                {
                    throw new ApplicationException("ui100");
                }

                if (this.objSec.CanEdit == false)
                {
                    throw new ApplicationException("sec100");
                }

                if (IsNumeric(value) == false)
                {
                    throw new ApplicationException("ui102");
                }

                ds.Tables[0].Rows[0]["online_price_retail"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Special: Sets markup percentage, which is used to adjust the retail price, and recalculate
        /// a new retail price based on a new cost in AfterCostEdit_AdjustRetail().
        /// </summary>
        private double dMarkupBeforeCostEdit;
        /// <summary>
        /// Set's the markup before the user does any editing...
        /// </summary>
        public void BeforeCostEdit_SetMarkup(double val)
        {
            dMarkupBeforeCostEdit = val;
        }
        /// <summary>
        /// After cost is edited by the user, call this to recalculate retail.
        /// </summary>
        /// <returns></returns>
        public double AfterCostEdit_AdjustRetail()
        {
            if (bDoNotUseMarkup == false)
            {
                // Markup is treated as margin on retail. For example, cost 60 and markup 0.25
                // gives 60 / 0.75 = 80. A markup of 1.0 divides by zero, which gives infinity in
                // double arithmetic.
                ManualRetail = this.GeneralCost / (1.0 - dMarkupBeforeCostEdit);
            }
            else
            {
                // Markup is added on top of cost. For example, cost 60 and markup 0.25 gives 60 *
                // 1.25 = 75. If BeforeCostEdit_SetMarkup was never called, the markup is 0 and
                // both branches set retail equal to cost.
                ManualRetail = this.GeneralCost * (1.0 + dMarkupBeforeCostEdit);
            }
            return this.ManualRetail;
        }

        /// <summary>
        /// Automatically uses the manual retail, or the actual retail you should charge for an item. 
        /// </summary>
        /// <param name="locationID">location ID</param>
        /// <returns>result</returns>
        public double Get_AutomaticRetailPrice(string locationID)
        {
            // When the part always uses its retail, auto-pricing is not applied at any location.
            if (Always_Use_Retail == true)
            {
                return ManualRetail;
            }
            
            return LanraRel.Config.AutoPartPricing.GetAutoRetail(dbString, locationID, this.GeneralCost, ManualRetail);
        }

        public bool ManualRetail_HasChanged
        {
            get
            {
                // Compared against the retail captured at load and refreshed after each successful
                // save.
                if (loadedRetail == ManualRetail) { return false; }
                return true;
            }
        }

        public double ManualRetail_LoadedPrice
        {
            get
            {
                // This is the retail as last loaded or saved, not the value currently being
                // edited.
                return this.loadedRetail;
            }
        }

		public double ManualRetail
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["general_retail"]);
				}
				catch (InvalidCastException)
				{
					// A null retail reads and is stored as 0, so loadedRetail also starts at 0 for
					// such a part.
					ds.Tables[0].Rows[0]["general_retail"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}
					
				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["general_retail"] = value;
				IsDirty = true;
			}
		}
		public double ListPrice
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["list_price"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["list_price"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["list_price"] = value;
				IsDirty = true;
			}
		}

		public double DealerPercent
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["dealer_percent"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["dealer_percent"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["dealer_percent"] = value;
				IsDirty = true;
			}
		}
		public double DealerPrice
		{
			// The two pricing flags come from the constructor and are not re-read while the
			// instance lives.
			get{return PricingCalcs.GetDealerPrice(bDoNotUseMarkup , bDealerIsOverCost, GeneralCost , ManualRetail , DealerPercent);}
		}
		public double Markup
		{
			get{return PricingCalcs.GetMarkup(bDoNotUseMarkup, GeneralCost , ManualRetail);}
		}
		public bool DealerPriceIsOverCost
		{
			get{return bDealerIsOverCost;}
		}
		public bool NoMarkupFormula
		{
			get{return bDoNotUseMarkup;}
		}
		public DateTime Last_Modified
		{
			// A null last_modified throws InvalidCastException to the caller, since there is no
			// fallback here.
			get{return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);}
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
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToInt64 (ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}

		}
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToInt32 (ds.Tables[0].Rows[0]["last_program"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}

			}
			set
			{
				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}

		}

		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToInt64 (ds.Tables[0].Rows[0]["id"]);
				}
				catch (System.InvalidCastException)
				{
					// A null id reads as 0 and is not written back, so ReloadInfoForForceSave then
					// loads by an empty part number.
					return 0;
				}
			}
		}

		public double Weight
		{
			get
			{
				try
				{
					if (ds.Tables.Count ==0 ){ return 0;}
					if (ds.Tables[0].Rows.Count == 0 ){ return 0;}
					return Convert.ToDouble (ds.Tables[0].Rows[0]["weight"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["weight"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (IsNumeric (value)== false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["weight"] = value;
				IsDirty = true;
			}
		}
		public string Weight_Unit
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["weight_unit"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length > 15)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["weight_unit"] = value.Trim();
				IsDirty = true;
			}
		}
		
		public string Notes_Alert
		{
			get
			{
				if (ds.Tables.Count ==0 ){ return "";}
				if (ds.Tables[0].Rows.Count == 0 ){ return "";}
				return ds.Tables[0].Rows[0]["notes_alert"].ToString();
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				}

				if (value.Length > 500)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["notes_alert"] = value.Trim();
				IsDirty = true;
			}
		}

		#endregion

        /// <summary>
        /// Special export function for a dealer's parts website.
        /// </summary>
        /// <param name="ConnectionString">database connection string</param>
        /// <returns>Same data as the Store version, but with dealer specific fields for import.</returns>
        static public DataTable Export_PiperFormat(string ConnectionString, string LocationID, string PiperDealerID, bool IsIndivInspection)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@dealer_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@dealer_id"].Value = PiperDealerID;
            // The bool is sent as 1 or 0.
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.BigInt, 8);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_PiperExport", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }

		/// <summary>
		/// Individual Pricing...
		/// </summary>
		static public int Get_NumberOfIndividualRecords(string ConnectionString , string LocationID , string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;
			int iQty = AccessSP.Int_SP(ConnectionString , "MParts_GetNumOfIndivRecords" , cmd);
			cmd.Dispose();
			cmd = null;
			return iQty;
		}

		/// <summary>
		/// For label printing 30256 type label (Zebra LP2844)
		/// </summary>
		/// <param name="LocationID"></param>
		/// <param name="PartNumber"></param>
		/// <returns></returns>
		static public DataTable MParts_GetIndivLabels_30256(string ConnectionString , string LocationID , string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add ("@part_number", SqlDbType.VarChar, 50);

			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@part_number"].Value = PartNumber;

			DataTable dt = AccessSP.Table_SP(ConnectionString , "MParts_GetIndivLabel_30256" , cmd);
			cmd.Dispose();
			cmd = null;

			return dt;
		}

        /// <summary>
        /// Find out if we really want to show the user the shelf life table...
        /// </summary>
        static public bool ShelfLife_Has (string ConnectionString , string PartNumber)
        {
            bool result = false;
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            // Whether the shelf-life table is shown comes from the procedure, not from the
            // HasShelfLife flag on the loaded row.
            result = AccessSP.Boolean_SP(ConnectionString, "MParts_DoesPartNeedShelfLife", cmd);
            cmd.Dispose();
            cmd = null;

            return result;
        }
	}
}
