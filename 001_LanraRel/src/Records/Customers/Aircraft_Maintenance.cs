/*
 * Keeps one maintenance row of table Aircraft_Maint in the inherited dataset ds. It loads that row
 * through stored procedures by id, by registration number or by work order, can create it when
 * none exists, exposes each column through a guarded property, and writes changes back in SaveInfo
 * through a SqlCommandBuilder. Callers load, change properties (each setter sets IsDirty) and then
 * call SaveInfo, Delete or CancelUpdate; LoadInfo saves pending edits before it refills. A
 * work-order row is seeded from the aircraft's own row and can be refreshed from it later by
 * UpdateLogBookValues. Static helpers add flown time or cycles by engine type, bump the matching
 * custom fields and log the update; others roll overdue annual dates forward, move the row to and
 * from XML, and wrap single stored procedures. The connection string, the new key after an insert
 * and the insert connection are static fields of the base class, so every record shares them.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using LanraRel;
using CalvaTia.Data;
using CalvaTia.Formatting;
using LanraRel.Security;
using LanraRel.Records.WO;
using LanraRel.Customize.Fields;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
	/// <summary>
	/// Record wrapper around a single Aircraft_Maint row. Every property reads or writes
	/// ds.Tables[0].Rows[0], so a loaded row is needed for writes, while most getters fall back to
	/// an empty string, zero or false when there is no table or no row.
	/// </summary>
	public class Aircraft_Maintenance : EBisGeneral_Record
	{
	
		//Events
		public event InsertedRecord Inserted_Record;
		/// <summary>
		/// Raised by SaveInfo after it writes changes to an existing row, with the id of row 0;
		/// Inserted_Record, declared just above, is raised instead after an insert and passes the
		/// key read back from the database.
		/// </summary>
		public event UpdatedRecord Updated_Record;
		/// <summary>
		/// Raised by SaveInfo after it pushes a deletion, with the key that Delete placed in
		/// EBisGeneral_Record.NewPKeyVal before marking the row deleted. Raising any of these three
		/// events with no subscriber throws NullReferenceException, which SaveInfo catches and
		/// ignores.
		/// </summary>
		public event DeletedRecord Deleted_Record;
       				
        /// <summary>
        /// Table name that SaveInfo copies into the static EBisGeneral_Record.TableNameForPKeyGet
        /// before an insert; it is set once in the constructor and cleared by DisposeEverything.
        /// </summary>
        private string tblName;
        /// <summary>
        /// Permission and logging object for the Aircraft section. The Can* properties and the edit
        /// check in the setters read it, and loads, saves and deletes log through it, so it must
        /// stay alive until the record is disposed.
        /// </summary>
        private Security_Base objSec;

        /// <summary>
        /// Registration number passed to the last LoadInfo call that ran its query; CancelUpdate
        /// reloads by it when no primary key is held. The helicopter path returns before it is
        /// updated.
        /// </summary>
        private string loadedRegNumber = "";
        
		/// <summary>
		/// Writes the connection string into the static EBisGeneral_Record.dbString, which this
		/// instance, every other record and all static helpers here read; constructing a record
		/// with a different connection string changes it for all of them. No data is read until one
		/// of the Load methods runs.
		/// </summary>
		public Aircraft_Maintenance(string ConnectionString, string UserName) 
		{
			// Starts empty; the first Fill in LoadInfo adds the table that all properties read as
			// Tables[0].
			ds = new DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
            this.Set_UserID(UserName);

            // Permissions are resolved for this user under the Aircraft section; setters throw
            // sec100 when objSec.CanEdit is false.
            objSec = new Security_Base(ConnectionString, UserName, EBis_Sections.Aircraft);			
			tblName = "Aircraft_Maint";

            // Gives the base class's ForceSave a way to reload this row by its primary key and to
            // save it through this class; SaveInfo calls ForceSave when an update command affected
            // no rows.
            this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);

		}//------------------------------------------------
				
        /// <summary>
        /// Releases the security object and the base resources. Afterwards objSec is null, so the
        /// Can* properties, every setter and the logging in LoadInfo, SaveInfo and Delete throw
        /// NullReferenceException; the instance must not be used again.
        /// </summary>
        public void DisposeEverything()
        {
            tblName = "";
            tblName = null;
            loadedRegNumber = "";
            loadedRegNumber = null;
            objSec.DisposeEverything();
            objSec = null;
            this.Dispose_Everything();
        }//end function

        /// <summary>
        /// Reloads by primary key only: with primaryKey non-zero, LoadInfo builds its query from
        /// the id and ignores the empty registration number and the zero work order.
        /// </summary>
        private void ReloadInfoForForceSave()
        {
            LoadInfo("", false, 0, this.PrimaryKey);
        }

        /// <summary>
        /// Runs this class's full SaveInfo, so a forced save stamps, logs and raises events the
        /// same way as a normal one.
        /// </summary>
        private void SaveInfoForForceSave()
        {
            SaveInfo();
        }

		/// <summary>
		/// Loads the aircraft's own row (work order 0) and creates a blank row for the registration
		/// number when none exists, saving it at once and setting DidAdd.
		/// </summary>
		public void Load(string RegistrationNumber)
		{
			LoadInfo(RegistrationNumber, true, 0, 0);			
		}

        /// <summary>
        /// Loads the row tied to a work order. Creation is allowed only with a non-empty
        /// registration number: Load(42, "") with no matching row inserts nothing and leaves
        /// FoundRecord false.
        /// </summary>
        public void Load(long ID_WorkOrder, string RegistrationNumber)
        {
            bool createIfNotExist = false;
            // An empty registration number cannot seed a new work-order row, because creation
            // copies the aircraft's row found through that number.
            if (RegistrationNumber != "")
            {
                createIfNotExist = true;
            }

            LoadInfo(RegistrationNumber, createIfNotExist, ID_WorkOrder, 0);
        }

        /// <summary>
        /// Same as the two-argument overload, except that DoNotCreate true turns creation off
        /// whatever the registration number is.
        /// </summary>
        public void Load(long ID_WorkOrder, string RegistrationNumber, bool DoNotCreate)
        {
            bool createIfNotExist = false;
            if (RegistrationNumber != "")
            {
                createIfNotExist = true;
            }
            // Checked after the registration test so that it always wins: Load(42, "N1", true)
            // only reads and never inserts.
            if (DoNotCreate == true)
            {
                createIfNotExist = false;
            }

            LoadInfo(RegistrationNumber, createIfNotExist, ID_WorkOrder, 0);
        }
		
        /// <summary>
        /// Set only when LoadInfo stops early for a helicopter; Get_ACTimeAndLandings then reads
        /// its values from Aircraft_Maint_Helicopter by this work-order id instead of from ds.
        /// </summary>
        private string _loadedRegNumberHelicopter = "";
        private long _loadedWOID = 0;

		private void LoadInfo(string sval, bool CreateIfNotExist, long ID_WorkOrder, long primaryKey)
		{
            // Reset on every call so values from an earlier helicopter load do not carry over to a
            // normal load.
            _loadedRegNumberHelicopter = "";
            _loadedWOID = 0;

			//--> save data if necessary
			if (IsLoaded)
			{
				// Pending edits are written before the rows are cleared, or they would be lost;
				// SaveInfo does nothing when IsDirty is false. DataSet.Clear removes rows but
				// keeps tables and columns, so the next Fill refills the same table.
				SaveInfo();
				ds.Clear();
			}//end if

			// Inherited hook, run before the engine-type check, so it is called on the helicopter
			// path as well.
			JustLoadedRecord();

            //might be a helicopter
            if (Aircraft.TypeOfEngine(dbString, sval) == "Helicopter")
            {
                // For a helicopter no Aircraft_Maint query runs: the registration number and work
                // order are kept for Get_ACTimeAndLandings and the method returns. FoundRecord and
                // loadedRegNumber are not set on this path, and a previously loaded row has
                // already been cleared from ds.
                CreateIfNotExist = false;
                _loadedRegNumberHelicopter = sval;
                _loadedWOID = ID_WorkOrder;
                return;
            }

			//--> load data
			if (da == null)
				da = new SqlDataAdapter("", dbString);
			else
				da.SelectCommand.Parameters.Clear();
			

            // The adapter is created once and reused; on later loads only its parameters are
            // cleared, so parameters of the previous query do not stay on the command. All three
            // queries are stored procedures.
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // An explicit primary key, as sent by the ForceSave reload and by CancelUpdate, takes
            // precedence over both the registration number and the work order.
            if (primaryKey != 0)
            {
                da.SelectCommand.CommandText = "Aircraft_Maint_Select_ByID";
                da.SelectCommand.Parameters.Add("@id", primaryKey);
            }
            else if (ID_WorkOrder == 0)
            {
                da.SelectCommand.CommandText = "Aircraft_Maint_Select";
				// Typed NVarChar(50) with source column nnumber; the RegistrationNumber setter
				// rejects values of 50 characters or more.
				da.SelectCommand.Parameters.Add("@nnumber", SqlDbType.NVarChar, 50, "nnumber");
				da.SelectCommand.Parameters["@nnumber"].Value = sval;
            }
            else
            {
                // Work-order rows are selected by wo_id alone; sval is not sent with this query.
                da.SelectCommand.CommandText = "Aircraft_Maint_Select_ForWO";
                da.SelectCommand.Parameters.Add("@wo_id", ID_WorkOrder);
            }
			// Fill puts the result into ds.Tables[0]; setting IsLoaded makes the next LoadInfo
			// save and clear before it queries again.
			da.Fill(ds);
            IsLoaded = true;
            
			//If no rows were returned, then create a new row
			if (ds.Tables[0].Rows.Count == 0)
			{
				// Creation branch. Without a work order a blank row is built and inserted; with
				// one, the aircraft's own row is copied into a new work-order row. When the
				// aircraft's row is not found either, no row is added.
				if (CreateIfNotExist)
				{	
					// SetFieldtoBlank gives each column an empty starting value before the row is
					// added.
					SetFieldtoBlank objSet = new SetFieldtoBlank();
					DataRow drowAppt = ds.Tables[0].NewRow();

                    int intCol;
                    // Work order 0 means a row for the aircraft itself, keyed only by its
                    // registration number.
                    if (ID_WorkOrder == 0)
                    {
                        //Do for all columns with the exception of the primarykey(id)
                        int intColMax = ds.Tables[0].Columns.Count;
                        // Starts at column 1, leaving column 0, taken to be the id, for the
                        // database to assign.
                        for (intCol = 1; intCol < intColMax; intCol++)
                        {
                            objSet.SetField(ds, drowAppt, intCol);
                        }


                        //Set Values
                        drowAppt["nnumber"] = sval;

                        // IsDirty and WillInsert make the following SaveInfo run an insert and
                        // write the key read back into the id column; FoundRecord and DidAdd then
                        // report the creation to callers and choose the Add log entry below.
                        ds.Tables[0].Rows.Add(drowAppt);
                        this.IsDirty = true; this.WillInsert = true;
                        SaveInfo();
                        this.FoundRecord = true; //because I just created a blank record
                        this.DidAdd = true;
                    }
                    else
                    {
                        // A second record loads the aircraft's own row by Load(string), which may
                        // itself create that row; it runs under the same user name and
                        // permissions.
                        Aircraft_Maintenance objMaint = new Aircraft_Maintenance(dbString, objSec.UserName);
                        objMaint.Load(sval);
                        if (objMaint.DidFindRecord == true)
                        {
                            //copy the existing maintenance of the aircraft
                            DataTable dTable = objMaint.GetActualDataTable();

                            //Do for all columns with the exception of the primarykey(id)
                            int intColMax = dTable.Columns.Count;
                            // Columns are copied by name, so both rows must share the
                            // Aircraft_Maint schema; skipping id leaves the key to the insert.
                            for (intCol = 0; intCol < intColMax; intCol++)
                            {
                                if (dTable.Columns[intCol].ColumnName != "id")
                                {
                                    drowAppt[dTable.Columns[intCol].ColumnName] = dTable.Rows[0][intCol];
                                }
                            }//end for				

                            //Set Values
                            drowAppt["nnumber"] = sval;
                            // Marks the copy as a work-order row: wo_id links it to the work
                            // order, is_wo true is what UpdateLogBookValues checks, and
                            // wo_engine_type records the engine type when the row is created.
                            drowAppt["wo_id"] = ID_WorkOrder;
                            drowAppt["is_wo"] = true;
                            drowAppt["wo_engine_type"] = Aircraft.TypeOfEngine(Aircraft_Maintenance.dbString, sval);

                            // The added row is the only row in ds, so it becomes Rows[0] for every
                            // property.
                            this.ds.Tables[0].Rows.Add(drowAppt);
                            this.IsDirty = true; this.WillInsert = true;
                            this.SaveInfo();
                            this.FoundRecord = true; //because I just created a blank record
                            this.DidAdd = true;
                        }//end if found the aircraft's record
                    }
				}//end if should create
				else //dont create, just set that it didnt find a record
				{
					// Nothing is inserted. ds.Tables[0] stays empty, so getters return their
					// defaults, while setters index Rows[0] and throw until a row is loaded.
					this.FoundRecord = false;
				}//end else
				
			}//end if
			else //found a record by default
				this.FoundRecord = true;

			//Dirty flag set to false
			this.IsDirty = false;

			//Make the Logs
            if (FoundRecord == true)
            {
                if (DidAdd == true)
                {
                    // DidAdd separates a creation from a plain load, so the log records Add or
                    // View against the id of row 0; after an insert that id is the key that
                    // SaveInfo wrote back.
                    this.objSec.LogDatabaseTransaction("Aircraft_Maint", ds.Tables[0].Rows[0]["id"].ToString(), "", "",
                        "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
                }
                else //load
                {
                    // A View entry is written on every successful load, including the reloads done
                    // by ForceSave and CancelUpdate.
                    this.objSec.LogDatabaseTransaction("Aircraft_Maint", ds.Tables[0].Rows[0]["id"].ToString(), "", "",
                        "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
                }
            }
            // Stored only after a completed load, for CancelUpdate.
            loadedRegNumber = sval;
		}
		
        /// <summary>
        /// Refreshes this work-order row from the aircraft's current row, found through the
        /// registration number of the given work-order overview. Every column except id, nnumber,
        /// wo_id, is_wo and wo_engine_type is copied, the engine type is looked up again, and the
        /// row is saved. Rows whose is_wo is false are left unchanged.
        /// </summary>
        public void UpdateLogBookValues(long wo_overview_id)
        {
            //this only copies values if this is a work order
            if (this.WorkOrder_IsFor == true)
            {
                string regNum = Overview.GetRegistrationNumber(dbString, wo_overview_id);
                Aircraft_Maintenance objMaint = new Aircraft_Maintenance(dbString, objSec.UserName);
                // Load(string) allows creation, so the aircraft's own row may be inserted here if
                // it is missing.
                objMaint.Load(regNum);
                if (objMaint.DidFindRecord == true)
                {
                    // Both rows are taken as Rows[0]: the source is the aircraft's row and the
                    // target is this work-order row, so neither table may be empty here.
                    DataRow drowNew = objMaint.GetActualDataTable().Rows[0];
                    DataRow drowUpdated = this.GetActualDataTable().Rows[0];

                    // The excluded columns keep this row's identity and its link to the work
                    // order; everything else is overwritten with the aircraft's values.
                    CopyDataTable_Row.CopyData(drowNew, drowUpdated, "id", "nnumber", "wo_id",
                        "is_wo", "wo_engine_type"); //copy everything albeit a few specific columns

                    // Set after the copy because wo_engine_type is excluded from it. IsDirty is
                    // set by hand since writing to the DataRow directly does not go through the
                    // setters, and SaveInfo skips clean records.
                    this.WorkOrder_EngineType = Aircraft.TypeOfEngine(dbString, regNum);
                    this.IsDirty = true;

                    this.SaveInfo();
                }
                // Disposed whether or not the aircraft's row was found.
                objMaint.DisposeEverything();
            }//end of being a work order
        }//end function

		/// <summary>
		/// Writes pending changes in ds through da, but only when IsDirty is set. It stamps the
		/// modification fields, lets a SqlCommandBuilder generate the commands, sends
		/// ds.GetChanges(), accepts the changes, logs a Modify, and raises one of the three events.
		/// IsDirty is false afterwards, including after a concurrency error is rethrown.
		/// </summary>
		public void SaveInfo()
		{
			// Set to 1 once there are changes to send; this flag, not the outcome of the update,
			// decides whether the events below are raised.
			int intSavedSuccess = 0;
			if (IsDirty) 
			{
                //update info about the saving of the record
                if (this.WillDelete == false)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        //save main info about record (date, which program, and user id)
                        this.Last_Modified = DateTime.Now;
                        this.Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
                        this.Last_Modified_User = lngUserID;
                    }
                }//end if


				//Make/Update Command Builder
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				
				//Get ID of new record if new
                if (this.WillInsert == true)
				{
					//Event Handler
                    EBisGeneral_Record.TableNameForPKeyGet = tblName;
                    // For inserts the base handler OnRowUpdated is attached, and the table name
                    // and the command's connection are handed to it through static fields.
                    // GetUpdateCommand makes the builder generate its commands at this point; the
                    // connection it returns is the adapter's.
                    this.da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                    EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
				}//end if

				//Implement the changes in the record
                DataSet dsChanges = this.ds.GetChanges();
                if (dsChanges != null)
				{
					// Marked before the update runs, so the event block below also runs after a
					// concurrency error handled through ForceSave.
					intSavedSuccess = 1;
					try
					{
						// GetChanges gives a separate DataSet, so the rows in ds keep their state
						// until AcceptChanges; this is why the new id has to be written into ds by
						// hand for inserts.
						da.Update(dsChanges);
                        DidSave = true;
                        if (this.WillInsert == true)
                        {
                            // Example: if NewPKeyVal holds 512 after the insert, row 0's id
                            // becomes 512, so PrimaryKey, the Modify log and the Inserted_Record
                            // event all see 512.
                            ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
                        }
                        // Marks ds as unchanged, so the next GetChanges finds nothing, and removes
                        // a row that was marked deleted.
                        this.ds.AcceptChanges();
                        
                        //Log to Database Transactions
                        if (this.ds.Tables[0].Rows.Count > 0)
                        {
                            // The row check matters after a delete: AcceptChanges has removed the
                            // row, so no id can be read and no Modify entry is written; Delete
                            // writes its own entry.
                            this.objSec.LogDatabaseTransaction("Aircraft_Maint", ds.Tables[0].Rows[0]["id"].ToString(), "", 
                                "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
                        }
					}//end try
					catch (DBConcurrencyException x)
					{
                        // Cleared first, so IsDirty is false even when an exception leaves this
                        // method.
                        IsDirty = false;

                        // The exception text chooses the outcome: an update that affected no rows
                        // goes to the base ForceSave, which has the reload and save handlers from
                        // the constructor; a message naming DeleteCommand throws code db669;
                        // anything else throws with the message and stack trace.
                        if (x.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                        {
                            ForceSave();
                        }
                        else if (x.Message.IndexOf("DeleteCommand") >= 0)
                        {
                            throw new System.ApplicationException("db669");
                        }
                        else
                        {
                            throw new System.ApplicationException("Error Saving Vendors\r\n" + x.Message + "\r\n" + x.StackTrace);
                        }
					}//end catch
				}//end if

				//Fire event for the update
				if (intSavedSuccess == 1)
				{
					//If success then fire event
                    if (WillInsert == true)
                    {
                        // The handler is removed with a new delegate for the same method, which
                        // works because delegates compare equal by target and method. The shared
                        // connection is closed and WillInsert cleared so that later saves run as
                        // updates.
                        da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                        EBisGeneral_Record.cn.Close();

                        // DidInsert stays true after the save so callers can tell the row was new.
                        this.WillInsert = false;
                        DidInsert = true;

                        try
                        {
                            // Only this branch passes NewPKeyVal as a new key. The catch swallows
                            // a missing subscriber, and with it any NullReferenceException thrown
                            // inside a handler.
                            Inserted_Record(EBisGeneral_Record.NewPKeyVal);
                        }
                        catch (NullReferenceException)
                        { 
                            //do nothing
                        }
                    }//end if inserted
                    else if (WillDelete == true)
                    {
                        // WillDelete is reset so a later save of this instance is not treated as a
                        // delete.
                        WillDelete = false;

                        try
                        {
                            // NewPKeyVal still holds the key that Delete stored before the row was
                            // marked deleted.
                            Deleted_Record(EBisGeneral_Record.NewPKeyVal);
                        }
                        catch (NullReferenceException)
                        {
                            //do nothing 
                        }
                    }//end else deleted
					else
					{
                        try
                        {
                            // Plain updates pass row 0's id, read after AcceptChanges.
                            Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
                        }
                        catch (NullReferenceException) { }
					}//end else updated
				}//end if

				//Dispose local variables
                cb.Dispose();
				cb = null;
                dsChanges.Dispose();
                dsChanges = null;
			}//end if dirty
			IsDirty = false;
		}//end save
		
		/// <summary>
		/// Deletes the loaded row: stores its id, marks the row deleted, logs a Delete, forces a
		/// save so da sends the delete, and then calls DidDeleteRecord with the id. Row 0 must
		/// exist, otherwise reading its id throws.
		/// </summary>
		public void Delete()
		{
            // The id is read before Delete() because a deleted row's values can no longer be read;
            // NewPKeyVal carries it to the Deleted_Record event in SaveInfo.
            EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long id = EBisGeneral_Record.NewPKeyVal;            

            // WillDelete steers SaveInfo past the modification stamps and to the delete event;
            // clearing the insert flags keeps it from taking the insert path.
            DidInsert = false; WillInsert = false; WillDelete = true;
			// DataRow.Delete only marks the row; nothing reaches the database until SaveInfo. A
			// row that was added and never saved is removed from the table at once instead.
			ds.Tables[0].Rows[0].Delete();
           
			//Log to Database Transactions
			this.objSec.LogDatabaseTransaction("Aircraft_Maint", id.ToString(), "", 
                "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");

            IsDirty = true; //IMPORTANT: this is so the SaveInfo USED below for the saving of the record is the only function that 
            //will add the record to the database after being deleted
            SaveInfo();
            // SaveInfo already leaves IsDirty false; this repeats it before the base notification
            // runs.
            IsDirty = false;
            // Inherited notification with the deleted key, called after the delete has been sent.
            this.DidDeleteRecord(id);
		}//end delete

        /// <summary>
        /// Discards pending edits. With IsDirty false, the SaveInfo inside LoadInfo does nothing,
        /// and the record is read again by its primary key when one is held, otherwise by the last
        /// registration number. Load(string) creates a record if it no longer exists.
        /// </summary>
        public void CancelUpdate()
        {
            IsDirty = false;
            if (PrimaryKey != 0)
                LoadInfo(loadedRegNumber, false, 0, PrimaryKey);
            else
                Load(loadedRegNumber);
        }//end method
		
		#region Security_Properties

        /// <summary>
        /// These four flags come straight from the Security_Base created for the Aircraft section
        /// in the constructor.
        /// </summary>
        public bool CanEdit { get { return objSec.CanEdit; } }
        public bool CanView { get { return objSec.CanView; } }
        public bool CanCreate { get { return objSec.CanCreate; } }
        public bool CanDelete { get { return objSec.CanDelete; } }

		#endregion

        #region Static Methods

        /// <summary>
        /// Returns NewTach minus CurrentTach when both pass BaseRecord.IsValue_Numeric, else 0.
        /// Example: current "1234.5" and new "1236" give 1.5; a blank or non-numeric reading gives
        /// 0, which UpdateMaintenanceInfo then ignores. A smaller new reading gives a negative
        /// amount, which the update helpers add as it is.
        /// </summary>
        public static double FigureOutAmountToAdd(string CurrentTach, string NewTach)
        {
            if (BaseRecord.IsValue_Numeric(CurrentTach)
                && BaseRecord.IsValue_Numeric(NewTach))
            {
                double dblValCurrent = Convert.ToDouble(CurrentTach);
                double dblValNew = Convert.ToDouble(NewTach);
                return dblValNew - dblValCurrent;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Adds flown time to a loaded maintenance record. The amount is rounded to two decimals
        /// and a zero result changes nothing. Otherwise the aircraft is loaded for its engine type,
        /// the matching counter update saves objMaint, time-dependent custom fields are increased,
        /// and the change is logged. Example: 0.004 rounds to 0 and returns early, while 2.5 is
        /// applied as it is.
        /// </summary>
        public static void UpdateMaintenanceInfo(string ConnectionString, string UserName, Aircraft_Maintenance objMaint, double AmountToAdd)
        {
            AmountToAdd = Math.Round(AmountToAdd, 2);

            if (AmountToAdd != 0.0)
            {
                // The Aircraft record is loaded by objMaint's registration number, so objMaint
                // must already hold a loaded row.
                Aircraft objAir = new Aircraft(ConnectionString, UserName);
                objAir.Load(objMaint.RegistrationNumber);
                // Only the lowercased texts twin, turbine and jet are matched; any other engine
                // type, including an empty one, goes through UpdateSingleTwin with IsTwin false.
                // Turbine and jet share UpdateTurbineJet, told apart by its last argument.
                switch (objAir.EngineType.ToLower())
                {
                    case "twin":
                        UpdateSingleTwin(objMaint, AmountToAdd, true);
                        break;
                    case "turbine":
                        UpdateTurbineJet(objMaint, AmountToAdd, true);
                        break;
                    case "jet":
                        UpdateTurbineJet(objMaint, AmountToAdd, false);
                        break;
                    default:
                        UpdateSingleTwin(objMaint, AmountToAdd, false);
                        break;
                }

                // Runs after the counters are saved and uses objMaint.PrimaryKey, so the record
                // must have its id; TimeAdd selects the custom fields tied to time updates.
                UpdateCustomFields(objMaint.PrimaryKey, 
                    AircraftMaintenanceType.TimeAdd, 
                    Aircraft.GetEngineType(objAir.EngineType),
                    AmountToAdd);

                // Logs the rounded amount against the registration number as a Maintenance update.
                Aircraft_Maintenance_UpdateLog.AddToLog(ConnectionString, UserName, objMaint.RegistrationNumber, 
                   TypeofTimeUpdate.Maintenance, AmountToAdd);
            }//end if
        }//end method

        /// <summary>
        /// Adds AmountToAdd to each custom field of this maintenance record that the designer ties
        /// to the given update kind and engine type, then writes all of them with UpdateDB. Blank
        /// matching fields are filled with the amount, since UpdateIfBlank is true.
        /// </summary>
        private static void UpdateCustomFields(long Maintenance_ID,
            AircraftMaintenanceType enumTimeOrCycle, MaintenanceType EngineType, double AmountToAdd)
        {
            CustomFields_Record objFlds = new CustomFields_Record(dbString, "", EBis_Sections.Aircraft_Maintenance);
            // Loads the custom-field values stored for this maintenance id under the
            // Aircraft_Maintenance section.
            objFlds.LoadInfo(Maintenance_ID);

            string strFldNum;
            string strFldLbl;
            string strAmountToAdd;

            // Visits objFlds.Columns fields, reading field i from actual column i + 3, so the
            // first three columns are never changed. Example: with 2 custom fields, columns 3 and
            // 4 are checked.
            for (int intRow = 0; intRow < objFlds.Columns; intRow++)
            {
                strFldNum = objFlds.GetActualColumnName(intRow + 3);
                // An empty label skips the field.
                strFldLbl = CustomFields_Designer.GetFieldLabel_MaintenanceUpdateDependent(dbString, strFldNum, enumTimeOrCycle);

                if (strFldLbl != "")
                {
                    // The field changes only when the designer reports that it applies to this
                    // engine type.
                    if (CustomFields_Designer.Get_Maintenance_IsForEngineType(dbString, strFldLbl, EngineType) == true)
                    {
                        strAmountToAdd = AddtoMaintenanceField(objFlds.GetValue_FromField(strFldNum), AmountToAdd, true);
                        objFlds.UpdateFieldValue_FromFieldName(strFldNum, strAmountToAdd);
                    }//end if appropriate engine type
                }//end if
            }//end for
            // All edits are written together after the loop, then the helper is disposed.
            objFlds.UpdateDB();
            objFlds.DisposeEverything();
        }

        /// <summary>
        /// Adds cycles for turbine and jet aircraft only; any other engine type returns with no
        /// change and no log. The rounded amount goes to landings when AlsoDoLandings is set, and
        /// to each engine whose Use flag is true, into TC2 when IsTC2 is set or else into TC and
        /// TCSO. The record is saved, cycle-dependent custom fields are increased, and a Cycles or
        /// Cycles2 entry is logged.
        /// </summary>
        public static void UpdateCyclesInfo(string ConnectionString, string UserName, 
            Aircraft_Maintenance objMaint, double AmountToAdd, bool AlsoDoLandings, bool IsTC2)
        {
            // Same two-decimal rounding and zero test as UpdateMaintenanceInfo, so 0.004 cycles
            // does nothing.
            AmountToAdd = Math.Round(AmountToAdd, 2);

            if (AmountToAdd != 0.0)
            {
                Aircraft objAir = new Aircraft(ConnectionString, UserName);
                objAir.Load(objMaint.RegistrationNumber);

                // The comparison is made on the lowercased engine type, so "Turbine" and "JET"
                // also qualify.
                if (objAir.EngineType.ToLower() == "turbine" || objAir.EngineType.ToLower() == "jet")
                {
                    // Landings are filled from blank, like TC.
                    if (AlsoDoLandings == true)
                        objMaint.Airframe_Landings = AddtoMaintenanceField(objMaint.Airframe_Landings, AmountToAdd, true);

                    if (objMaint.Engine1_Use == true)
                    {
                        if (IsTC2 == true)
                            objMaint.Engine1_TC2 = AddtoMaintenanceField(objMaint.Engine1_TC2, AmountToAdd, true);
                        else
                        {
                            objMaint.Engine1_TC = AddtoMaintenanceField(objMaint.Engine1_TC, AmountToAdd, true);
                            // TCSO is updated with UpdateIfBlank false, so a blank TCSO stays
                            // blank while TC is filled. Example: TC "" and TCSO "" with 3 cycles
                            // become "3" and "".
                            objMaint.Engine1_TCSO = AddtoMaintenanceField(objMaint.Engine1_TCSO, AmountToAdd, false);
                        }
                    }

                    if (objMaint.Engine2_Use == true)
                    {
                        if (IsTC2 == true)
                            objMaint.Engine2_TC2 = AddtoMaintenanceField(objMaint.Engine2_TC2, AmountToAdd, true);
                        else
                        {
                            objMaint.Engine2_TC = AddtoMaintenanceField(objMaint.Engine2_TC, AmountToAdd, true);
                            objMaint.Engine2_TCSO = AddtoMaintenanceField(objMaint.Engine2_TCSO, AmountToAdd, false);
                        }
                    }

                    if (objMaint.Engine3_Use == true)
                    {
                        if (IsTC2 == true)
                            objMaint.Engine3_TC2 = AddtoMaintenanceField(objMaint.Engine3_TC2, AmountToAdd, true);
                        else
                        {
                            objMaint.Engine3_TC = AddtoMaintenanceField(objMaint.Engine3_TC, AmountToAdd, true);
                            objMaint.Engine3_TCSO = AddtoMaintenanceField(objMaint.Engine3_TCSO, AmountToAdd, false);
                        }
                    }

                    // Saves before the custom fields, which are stored in their own record and
                    // written by UpdateDB.
                    objMaint.SaveInfo();
                    
                    UpdateCustomFields(objMaint.PrimaryKey,
                        AircraftMaintenanceType.CycleAdd,
                        Aircraft.GetEngineType(objAir.EngineType),
                        AmountToAdd);

                    //Log this Action
                    if (IsTC2 == true)
                    {
                        // IsTC2 picks both the counters changed above and the log type, so one
                        // call never mixes TC2 with TC.
                        Aircraft_Maintenance_UpdateLog.AddToLog(ConnectionString, UserName, objMaint.RegistrationNumber,
                       TypeofTimeUpdate.Cycles2, AmountToAdd);
                    }
                    else
                    {
                        Aircraft_Maintenance_UpdateLog.AddToLog(ConnectionString, UserName, objMaint.RegistrationNumber,
                       TypeofTimeUpdate.Cycles, AmountToAdd);
                    }
                }//end if
                // The Aircraft object is disposed on both the turbine and the non-turbine path.
                objAir.DisposeEverything();
            }//end if
        }

        /// <summary>
        /// Adds time to the left propeller and, when IsTwin is set, to the right one. TSN and TSPOH
        /// change only when already filled in, while TT is filled even from blank. The caller
        /// saves.
        /// </summary>
        private static void UpdatePropInfo(Aircraft_Maintenance objMaint, double AmountToAdd, bool IsTwin)
        {
            objMaint.Prop_Left_TSN = AddtoMaintenanceField(objMaint.Prop_Left_TSN, AmountToAdd);
            objMaint.Prop_Left_TSPOH = AddtoMaintenanceField(objMaint.Prop_Left_TSPOH, AmountToAdd);
            objMaint.Prop_Left_TT = AddtoMaintenanceField(objMaint.Prop_Left_TT, AmountToAdd, true);

            if (IsTwin == true)
            {
                objMaint.Prop_Right_TSN = AddtoMaintenanceField(objMaint.Prop_Right_TSN, AmountToAdd);
                objMaint.Prop_Right_TSPOH = AddtoMaintenanceField(objMaint.Prop_Right_TSPOH, AmountToAdd);
                objMaint.Prop_Right_TT = AddtoMaintenanceField(objMaint.Prop_Right_TT, AmountToAdd, true);
            }//end if
        }//end method

        /// <summary>
        /// Time update for aircraft that are neither turbine nor jet. One of Hobbs or tach is
        /// advanced, chosen by Aircraft_Hobbs_Use, then total time, airswitch, the left engine, the
        /// right engine for twins and the propellers, followed by a single SaveInfo.
        /// </summary>
        private static void UpdateSingleTwin(Aircraft_Maintenance objMaint, double AmountToAdd, bool IsTwin)
        {
            if (objMaint.Aircraft_Hobbs_Use == true)
            {
                // Exactly one meter moves: the Hobbs when Aircraft_Hobbs_Use is true, otherwise
                // the tach.
                objMaint.Aircraft_Hobbs = AddtoMaintenanceField(objMaint.Aircraft_Hobbs, AmountToAdd, true);
            }
            else
            {
                objMaint.Aircraft_Tach = AddtoMaintenanceField(objMaint.Aircraft_Tach, AmountToAdd, true);
            }
            objMaint.Aircraft_TT = AddtoMaintenanceField(objMaint.Aircraft_TT, AmountToAdd, true);
            // Airswitch, TSMOH, TSN and vacuum use the two-argument overload, so blanks stay
            // blank, while total-time fields are filled from blank. Example: Aircraft_TT "" and
            // Aircraft_Airswitch "" with 2.5 hours become "2.5" and "".
            objMaint.Aircraft_Airswitch = AddtoMaintenanceField(objMaint.Aircraft_Airswitch, AmountToAdd);

            objMaint.Engine_Left_TSMOH = AddtoMaintenanceField(objMaint.Engine_Left_TSMOH, AmountToAdd);
            objMaint.Engine_Left_TSN = AddtoMaintenanceField(objMaint.Engine_Left_TSN, AmountToAdd);
            objMaint.Engine_Left_TT = AddtoMaintenanceField(objMaint.Engine_Left_TT, AmountToAdd, true);
            objMaint.Engine_Left_Vacuum = AddtoMaintenanceField(objMaint.Engine_Left_Vacuum, AmountToAdd);

            if (IsTwin == true)
            {
                objMaint.Engine_Right_TSMOH = AddtoMaintenanceField(objMaint.Engine_Right_TSMOH, AmountToAdd);
                objMaint.Engine_Right_TSN = AddtoMaintenanceField(objMaint.Engine_Right_TSN, AmountToAdd);
                objMaint.Engine_Right_TT = AddtoMaintenanceField(objMaint.Engine_Right_TT, AmountToAdd, true);
                objMaint.Engine_Right_Vacuum = AddtoMaintenanceField(objMaint.Engine_Right_Vacuum, AmountToAdd);
            }
            // The same IsTwin decides the right propeller, so a twin's propellers move together
            // with its engines.
            UpdatePropInfo(objMaint, AmountToAdd, IsTwin);

            //complete the save
            objMaint.SaveInfo();
        }

        /// <summary>
        /// Time update for turbine and jet aircraft. The Hobbs or tach, airswitch, aircraft and
        /// airframe total time, and each used engine's TT, TSO, vacuum and HSI are advanced; engine
        /// 3 is included only for jets and propellers only for turbines. One SaveInfo writes all of
        /// it.
        /// </summary>
        private static void UpdateTurbineJet(Aircraft_Maintenance objMaint, double AmountToAdd, bool IsTurbine)
        {
            if (objMaint.Aircraft_Hobbs_Use == true)
            {
                objMaint.Aircraft_Hobbs = AddtoMaintenanceField(objMaint.Aircraft_Hobbs, AmountToAdd, true);
            }
            else
            {
                objMaint.Aircraft_Tach = AddtoMaintenanceField(objMaint.Aircraft_Tach, AmountToAdd, true);
            }
            objMaint.Aircraft_Airswitch = AddtoMaintenanceField(objMaint.Aircraft_Airswitch, AmountToAdd);
            objMaint.Aircraft_TT = AddtoMaintenanceField(objMaint.Aircraft_TT, AmountToAdd, true);

            // Airframe total time moves by the same amount as aircraft total time and is filled
            // from blank.
            objMaint.Airframe_TT = AddtoMaintenanceField(objMaint.Airframe_TT, AmountToAdd, true);

            if (objMaint.Engine1_Use == true)
            {
	            // TT and HSI are filled from blank, while TSO and vacuum keep a blank value.
	            objMaint.Engine1_TT = AddtoMaintenanceField(objMaint.Engine1_TT, AmountToAdd, true);
	            objMaint.Engine1_TSO = AddtoMaintenanceField(objMaint.Engine1_TSO, AmountToAdd);
	            objMaint.Engine1_Vacuum = AddtoMaintenanceField(objMaint.Engine1_Vacuum, AmountToAdd);
	            objMaint.Engine1_HSI = AddtoMaintenanceField(objMaint.Engine1_HSI, AmountToAdd, true);
            }

            if (objMaint.Engine2_Use == true)
            {
	            objMaint.Engine2_TT = AddtoMaintenanceField(objMaint.Engine2_TT, AmountToAdd, true);
	            objMaint.Engine2_TSO = AddtoMaintenanceField(objMaint.Engine2_TSO, AmountToAdd);
	            objMaint.Engine2_Vacuum = AddtoMaintenanceField(objMaint.Engine2_Vacuum, AmountToAdd);
	            objMaint.Engine2_HSI = AddtoMaintenanceField(objMaint.Engine2_HSI, AmountToAdd, true);
            }

            // Engine 3 is considered only when IsTurbine is false, which means engine type jet.
            if ((IsTurbine == false) && (objMaint.Engine3_Use == true)) //update other engine as well
            {
                objMaint.Engine3_TT = AddtoMaintenanceField(objMaint.Engine3_TT, AmountToAdd, true);
                objMaint.Engine3_TSO = AddtoMaintenanceField(objMaint.Engine3_TSO, AmountToAdd);
                objMaint.Engine3_Vacuum = AddtoMaintenanceField(objMaint.Engine3_Vacuum, AmountToAdd);
                objMaint.Engine3_HSI = AddtoMaintenanceField(objMaint.Engine3_HSI, AmountToAdd, true);
            }//end if

            if (IsTurbine == true)
            {
                // A non-blank right-propeller TSPOH is taken to mean two propellers; otherwise
                // only the left one is updated. Both calls leave a blank TSN or TSPOH unchanged.
                if (objMaint.Prop_Right_TSPOH != "")
                {
                    UpdatePropInfo(objMaint, AmountToAdd, true);
                }
                else //single engine
                {
                    UpdatePropInfo(objMaint, AmountToAdd, false);
                }
            }//end if

            //complete the save
            objMaint.SaveInfo();
        }

        /// <summary>
        /// Overload that never fills a blank field.
        /// </summary>
        private static string AddtoMaintenanceField(string CurrentFieldValue, double AmountToAdd)
        {
            return Aircraft_Maintenance.AddtoMaintenanceField(CurrentFieldValue, AmountToAdd, false);
        }

        /// <summary>
        /// Returns CurrentFieldValue plus AmountToAdd as text. A blank value counts as 0 and comes
        /// back as "" unless UpdateIfBlank is set; a non-blank value that is not numeric also
        /// counts as 0 and is replaced. Examples: ("120", 1.5) gives "121.5"; ("", 1.5, false)
        /// gives ""; ("", 1.5, true) gives "1.5"; ("n/a", 1.5, false) gives "1.5".
        /// </summary>
        private static string AddtoMaintenanceField(string CurrentFieldValue, double AmountToAdd, bool UpdateIfBlank)
        {
            bool IsBlank = false;
            double dblAmountCurrently = 0;
            double dblAmountAfterAdd = 0;

            if (CurrentFieldValue == "")
            {
                dblAmountCurrently = 0.0;
                IsBlank = true;
            }
            else if (BaseRecord.IsValue_Numeric(CurrentFieldValue))
                dblAmountCurrently = Convert.ToDouble(CurrentFieldValue);
            else
                dblAmountCurrently = 0.0;

            // Only a truly empty string counts as blank; a value of spaces is non-numeric and is
            // replaced by the amount.
            if (UpdateIfBlank == false)
            {
                if (IsBlank)
                    return "";
            }

            // The sum is not rounded here; the public update methods round the amount to two
            // decimals before calling.
            dblAmountAfterAdd = AmountToAdd + dblAmountCurrently;

            return Convert.ToString(dblAmountAfterAdd);
        }

        #endregion

        #region Access Fields

        //Registration Number
        public string RegistrationNumber
        {
            // Getters in this region return a default when ds has no table or the table has no
            // row, so they can be read before a load or after one that found nothing; setters
            // index Rows[0] directly and need a loaded row.
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["nnumber"].ToString();
            }
            set
            {
                // Each setter checks the lock first (ui100), then the edit permission (sec100),
                // then the length where there is one (ui101), and marks the record dirty; nothing
                // reaches the database until SaveInfo.
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                // The length is measured before trimming, so surrounding spaces count: a value of
                // 48 characters plus two spaces is rejected even though 48 would be stored.
                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["nnumber"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Date columns are read and written through LoadSaveDate with row index 0 and the column
        /// name; there is no length check on these setters.
        /// </summary>
        public string NextAnnual
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                // UpdateAnnuals rewrites this column for every row whose date is at least 30 days
                // past.
                return LoadSaveDate.GetDate(ds, 0, "next_annual");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_annual", value);
                IsDirty = true;
            }
        }

        public string NextELT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "next_elt");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_elt", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Same pattern as NextAnnual against next_corr; none of the time updates here move these
        /// due dates.
        /// </summary>
        public string NextCorrosion
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "next_corr");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_corr", value);
                IsDirty = true;
            }
        }

        public string NextO2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "next_o2");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_o2", value);
                IsDirty = true;
            }
        }

        public string NextFar411
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "next_f411");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_f411", value);
                IsDirty = true;
            }
        }

        public string NextFar413
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "next_f413");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "next_f413", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// UpdateAnnuals leaves this column alone; only next_annual is rolled forward there.
        /// </summary>
        public string RegistrationExpires
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "reg_expires");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "reg_expires", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Stored as text. The time updates parse it with BaseRecord.IsValue_Numeric and write back
        /// the sum, so a non-numeric value here is replaced by the added amount on the next update.
        /// </summary>
        public string Aircraft_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_tt"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_tt"] = value.Trim();
                IsDirty = true;
            }
        }

        public string GrossWeight
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["gross_weight"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                // Unlike the other 20-character fields, this check is > 20, so exactly 20
                // characters are accepted.
                if (value.Length > 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["gross_weight"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Advanced by the time updates only when Aircraft_Hobbs_Use is false;
        /// Get_ACTimeAndLandings shows it in that same case.
        /// </summary>
        public string Aircraft_Tach
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_tach"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_tach"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// A blank airswitch stays blank through every time update.
        /// </summary>
        public string Aircraft_Airswitch
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["airswitch"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["airswitch"] = value.Trim();
                IsDirty = true;
            }
        }

        public double Aircraft_Tach_Correction
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return 0;
				
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;

                return Convert.ToDouble(ds.Tables[0].Rows[0]["ac_tach_corr"]);
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["ac_tach_corr"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Read-only summary text. After a helicopter load (work order set, ds never filled) it
        /// lists actt, hobbs and rins from the Aircraft_Maint_Helicopter row when they are not
        /// null. Otherwise, when a row was found, it gives total time with landings for turbine and
        /// jet, with Hobbs when that is in use, else with tach. It returns "" when neither case
        /// applies.
        /// </summary>
        public string Get_ACTimeAndLandings
        {
            get
            {
                string strVal = "";
                // Both conditions are needed: _loadedWOID is set only on the helicopter path, and
                // ds.Tables.Count is 0 when no Fill has run on this instance, since the
                // constructor creates ds empty.
                if ((this._loadedWOID != 0) && (ds.Tables.Count == 0))
                {
                    DataTable dtable = Aircraft_Maint_Helicopter.LoadRecord(dbString, "", _loadedWOID, lngUserID);
                    // The result needs a row and more than one column; otherwise control falls
                    // through and "" is returned.
                    if ((dtable.Rows.Count > 0) && (dtable.Columns.Count > 1))
                    {
                        if (dtable.Rows[0]["actt"] != System.DBNull.Value)
                            strVal = "ACTT: " + dtable.Rows[0]["actt"].ToString();

                        if (dtable.Rows[0]["hobbs"] != System.DBNull.Value)
                            strVal = Formatting.AddToLine(strVal, "HOBBS: " + dtable.Rows[0]["hobbs"].ToString(), ", ");

                        if (dtable.Rows[0]["rins"] != System.DBNull.Value)
                            strVal = Formatting.AddToLine(strVal, "RINS: " + dtable.Rows[0]["rins"].ToString(), ", ");

                        return strVal;
                    }
                }
                else if (this.DidFindRecord == true)
                {
                    // Get_EngineType_Enum calls Aircraft.TypeOfEngine each time, and it may be
                    // called twice in this test.
                    if ((this.Get_EngineType_Enum() == MaintenanceType.Turbine)
                        || (this.Get_EngineType_Enum() == MaintenanceType.Jet))
                    {
                        strVal = Formatting.AddLineToString(strVal, "Current A/C TT: " + this.Aircraft_TT
                          + ", A/C Landings: " + this.Airframe_Landings);
                    }
                    else if (Aircraft_Hobbs_Use == true)
                    {
                        strVal = Formatting.AddLineToString(strVal, "Current A/C TT: " + this.Aircraft_TT
                          + ", Hobbs: " + this.Aircraft_Hobbs);
                    }
                    else
                    {
                        strVal = Formatting.AddLineToString(strVal, "Current A/C TT: " + this.Aircraft_TT
                          + ", Tach: " + this.Aircraft_Tach);
                    }
                }
                return strVal;
            }
        }

        public string Aircraft_Hobbs
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_hobbs"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_hobbs"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Boolean getters in this file catch the InvalidCastException that Convert.ToBoolean
        /// throws for a database null, write false into the column and return false. That write
        /// changes the row without setting IsDirty, so it reaches the database only with a later
        /// dirty save.
        /// </summary>
        public bool Aircraft_Hobbs_Use
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ac_use_hobbs"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ac_use_hobbs"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["ac_use_hobbs"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Same null handling as Aircraft_Hobbs_Use, applied to column tach_is_flighttime.
        /// </summary>
        public bool Aircraft_TachIsFlightTime
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;

                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tach_is_flighttime"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["tach_is_flighttime"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["tach_is_flighttime"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// The oil-change date goes through LoadSaveDate, while the matching LastOilChange_Time
        /// below is free text under 20 characters.
        /// </summary>
        public string LastOilChange_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "last_oil_date");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "last_oil_date", value);
                IsDirty = true;
            }
        }

        public string LastOilChange_Time
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["last_oil_time"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["last_oil_time"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Aircraft_WarrantyDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "ac_warranty_date");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "ac_warranty_date", value);
                IsDirty = true;
            }
        }

        public string Aircraft_BatteryDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "ac_battery_date");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "ac_battery_date", value);
                IsDirty = true;
            }
        }

                
        /// <summary>
        /// None of the static time updates in this class advance the heater Hobbs.
        /// </summary>
        public string Aircraft_HeaterHobbs
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_heaterhobbs"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_heaterhobbs"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// The 50-hour and 100-hour values are text under 20 characters and are not changed by the
        /// time updates.
        /// </summary>
        public string Aircraft_50Hour
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_50hr"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_50hr"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Aircraft_100Hour
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ac_100hr"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["ac_100hr"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// The APU fields are not touched by the time or cycle updates; model, make and serial
        /// allow up to 49 characters, the counters up to 19.
        /// </summary>
        public string APU_Make
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_make"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_make"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_model"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_model"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_serial"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_serial"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_tso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_tso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_TC
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_tc"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_tc"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_TCSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_tcso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_tcso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string APU_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["apu_tsn"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["apu_tsn"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Advanced by the turbine and jet time update, and filled from blank there.
        /// </summary>
        public string Airframe_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["airframe_tt"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["airframe_tt"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Increased by UpdateCyclesInfo only when AlsoDoLandings is set; shown by
        /// Get_ACTimeAndLandings for turbine and jet.
        /// </summary>
        public string Airframe_Landings
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["airframe_lndgs"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["airframe_lndgs"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// The _Left and _Right engine counters are the ones UpdateSingleTwin advances; the
        /// right-side ones change only when the engine type is twin.
        /// </summary>
        public string Engine_Left_TSMOH
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tsmoh_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tsmoh_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_TSMOH
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tsmoh_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tsmoh_r"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Overhaul dates are not moved by any update here; they change only through these setters
        /// or a whole-row copy.
        /// </summary>
        public string Engine_Left_OverhaulDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "eng_oh_l");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "eng_oh_l", value);
                IsDirty = true;
            }
        }

        public string Engine_Right_OverhaulDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "eng_oh_r");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "eng_oh_r", value);
                IsDirty = true;
            }
        }

        public string Engine_Left_SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_serial_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_serial_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_serial_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_serial_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Left_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tt_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tt_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tt_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tt_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Left_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_model_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_model_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_model_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_model_r"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// One TBO value serves both engines, and no time update changes it.
        /// </summary>
        public string Engine_TBO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tbo"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tbo"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Left_Vacuum
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_vac_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_vac_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_Vacuum
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_vac_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_vac_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Left_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tsn_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tsn_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Right_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_tsn_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_tsn_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine_Manufacturer
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["eng_man"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["eng_man"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Engine1 to Engine3 are the slots used by turbine and jet updates; each slot's counters
        /// change only when its Use flag is true, and a null flag reads as false and is rewritten
        /// as false.
        /// </summary>
        public bool Engine1_Use
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["trb_eng1_use"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["trb_eng1_use"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["trb_eng1_use"] = value;
                IsDirty = true;
            }
        }

        public string Engine1_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_model"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_model"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_serial"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_serial"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_Vacuum
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_vac"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_vac"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_tt"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_tt"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_tso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_tso"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// TC and TCSO are advanced together by a regular cycle update; TC2 changes only in an
        /// update with IsTC2 set.
        /// </summary>
        public string Engine1_TC
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_tc"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_tc"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_TC2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_tc2"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_tc2"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine1_TCSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_tcso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_tcso"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// HSI is advanced by time, not by cycles, and is filled from blank like TT.
        /// </summary>
        public string Engine1_HSI
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng1_hsi"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng1_hsi"] = value.Trim();
                IsDirty = true;
            }
        }

        public bool Engine2_Use
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["trb_eng2_use"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["trb_eng2_use"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["trb_eng2_use"] = value;
                IsDirty = true;
            }
        }

        public string Engine2_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_model"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_model"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_serial"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_serial"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_Vacuum
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_vac"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_vac"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_tt"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_tt"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_tso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_tso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_TC
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_tc"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_tc"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_TC2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_tc2"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_tc2"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_TCSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_tcso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_tcso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine2_HSI
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng2_hsi"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng2_hsi"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Consulted by the time update for jets only, but by the cycle update for both turbine and
        /// jet.
        /// </summary>
        public bool Engine3_Use
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["trb_eng3_use"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["trb_eng3_use"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                ds.Tables[0].Rows[0]["trb_eng3_use"] = value;
                IsDirty = true;
            }
        }

        public string Engine3_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_model"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_model"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_serial"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_serial"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_Vacuum
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_vac"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_vac"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_tt"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_tt"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_TSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_tso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_tso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_TC
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_tc"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_tc"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_TC2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_tc2"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_tc2"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_TCSO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_tcso"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_tcso"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Engine3_HSI
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["trb_eng3_hsi"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["trb_eng3_hsi"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Left_TSPOH
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tspoh_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tspoh_l"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// UpdateTurbineJet also reads this value to decide whether a turbine's right propeller
        /// gets time added.
        /// </summary>
        public string Prop_Right_TSPOH
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tspoh_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tspoh_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Left_OverhaulDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "prop_oh_l");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "prop_oh_l", value);
                IsDirty = true;
            }
        }

        public string Prop_Right_OverhaulDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds, 0, "prop_oh_r");
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                LoadSaveDate.SetDate(ds, 0, "prop_oh_r", value);
                IsDirty = true;
            }
        }

        public string Prop_Left_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_serial_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_serial_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Right_Serial
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_serial_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_serial_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Left_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tt_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tt_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Right_TT
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tt_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tt_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Left_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_model_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_model_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Right_Model
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_model_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_model_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_TBO
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tbo"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tbo"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Last-balance values are text under 20 characters; no time update touches them.
        /// </summary>
        public string Prop_Left_LastBalance
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_lastbal_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_lastbal_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Right_LastBalance
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_lastbal_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_lastbal_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Left_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tsn_l"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tsn_l"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Right_TSN
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_tsn_r"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 20)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_tsn_r"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Prop_Manufacturer
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["prop_man"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["prop_man"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Notes and GeneralNotes are left out by UpdateRecord_FromXML, so an import keeps the
        /// local text.
        /// </summary>
        public string Notes
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["maint_notes"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 1073741823)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["maint_notes"] = value.Trim();
                IsDirty = true;
            }
        }

        public string GeneralNotes
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["gen_notes"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 1073741823)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["gen_notes"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Set when a work-order row is created and refreshed by UpdateLogBookValues from
        /// Aircraft.TypeOfEngine, so it holds the engine type at that time, whereas Get_EngineType
        /// looks it up again.
        /// </summary>
        public string WorkOrder_EngineType
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";
				
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["wo_engine_type"].ToString();
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!objSec.CanEdit)
                    throw new System.ApplicationException("sec100");

                if (value.Length >= 50)
                    throw new System.ApplicationException("ui101");
                ds.Tables[0].Rows[0]["wo_engine_type"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Maps the stored work-order engine text to MaintenanceType through
        /// Aircraft.GetEngineType.
        /// </summary>
        public MaintenanceType Get_WorkOrder_EngineType_Enum
        {
            get
            {
                return Aircraft.GetEngineType(this.WorkOrder_EngineType);
            }
        }

        /// <summary>
        /// Returns 0 with no row or a null wo_id, writing 0 into a null column the same way the
        /// boolean getters write false.
        /// </summary>
        public long WorkOrder_ID
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return 0;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

                    return Convert.ToInt64(ds.Tables[0].Rows[0]["wo_id"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_id"] = 0;
                    return 0;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");
                if (!IsNumeric(value))
                    throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["wo_id"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// True marks a row created for a work order; UpdateLogBookValues does nothing unless it is
        /// true.
        /// </summary>
        public bool WorkOrder_IsFor
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                        return false;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_wo"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["is_wo"] = false;
                    return false;
                }
            }
            set
            {
                if (IsLocked)
                    throw new System.ApplicationException("ui100");

                ds.Tables[0].Rows[0]["is_wo"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Looks the type up through the current registration number on every call rather than
        /// reading a stored column; an empty result follows RegistrationNumber being empty when
        /// nothing is loaded.
        /// </summary>
        public string Get_EngineType()
        {
            return Aircraft.TypeOfEngine(dbString, RegistrationNumber);
        }

        public MaintenanceType Get_EngineType_Enum()
        {
            return Aircraft.GetEngineType(Get_EngineType());
        }

		//Insert Information Fields
		public DateTime Last_Modified
		{
			// The stamp properties are written by SaveInfo on each dirty save that is not a
			// delete, with no lock or permission check. This getter has no empty-table guard, so
			// it needs a loaded row.
			get
			{
				return Convert.ToDateTime(this.ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				this.ds.Tables[0].Rows[0]["last_modified"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// SaveInfo writes lngUserID here; a null column reads as 0 and is rewritten as 0.
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
                    if (ds.Tables.Count == 0)
                        return 0;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
                if (!IsNumeric(value))
                    throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["last_user"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Holds the program constant from LanraRel.Config.EBisPrograms that SaveInfo writes.
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
                    if (ds.Tables.Count == 0)
                        return 0;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
                if (!IsNumeric(value))
                    throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["last_program"] = value;
				this.IsDirty = true;
			}
		}

		//Primary Key
		public long PrimaryKey
		{
			// Returns 0 when nothing is loaded or id is null, as for a new row before its insert;
			// CancelUpdate treats 0 as having no key and reloads by registration number instead.
			get
			{
				try
				{
                    if (ds.Tables.Count == 0)
                        return 0;
				
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (System.InvalidCastException)
				{
					return 0;
				}
			}
		}

		#endregion
				
        #region Maintenance

        /// <summary>
        /// Returns the maintenance row for a registration number as XML. The row is loaded under an
        /// empty user name, and Load(string) creates a blank row when none exists, so exporting an
        /// unknown registration inserts one. The table is copied and renamed so that GetXml names
        /// both the root element and each row element Maintenance.
        /// </summary>
        public static string CreateXMLExport(string ConnectionString, string RegistrationNumber)
        {
            Aircraft_Maintenance objMaint = new Aircraft_Maintenance(ConnectionString, "");
            objMaint.Load(RegistrationNumber);

            //Get Data
            DataSet dsMaint = new DataSet("Maintenance");
            DataTable dtbMaint = new DataTable("Maintenance");

            // Copy is needed because a DataTable can belong to only one DataSet; adding the
            // record's own table would throw ArgumentException.
            dtbMaint = objMaint.GetActualDataSet().Tables[0].Copy();
            dtbMaint.TableName = "Maintenance";
            dsMaint.Tables.Add(dtbMaint);			
            string strData = dsMaint.GetXml();

            //Clean Up
            try
            {
                // Errors during cleanup are ignored so the XML already built is still returned.
                objMaint.DisposeEverything();
                dtbMaint.Dispose();
                dtbMaint = null;
                dsMaint.Dispose();
                dsMaint = null;
            }
            catch (Exception)
            {
                //do nothing
            }

            return strData;
        }

        /// <summary>
        /// Overwrites the stored row for a registration number with the first row of dtNew, except
        /// id, nnumber, maint_notes and gen_notes, then saves it. A column missing from dtNew
        /// raises ArgumentException and is set blank through SetFieldtoBlank.SetField_JustDS. dtNew
        /// must hold at least one row, and as in the export, loading creates the row when it does
        /// not exist.
        /// </summary>
        public static void UpdateRecord_FromXML(string ConnectionString, 
            string RegistrationNumber, DataTable dtNew)
        {
            Aircraft_Maintenance objMaint = new Aircraft_Maintenance(ConnectionString, "");
            objMaint.Load(RegistrationNumber);

            DataSet dsExisting = new DataSet();
            dsExisting = objMaint.GetActualDataSet();

            string strColName = "";
            for (int intCol = 0; intCol < dsExisting.Tables[0].Columns.Count; intCol++)
            {
                strColName = dsExisting.Tables[0].Columns[intCol].ColumnName;
                if ((strColName != "id")
                    && (strColName != "nnumber")
                    && (strColName != "maint_notes")
                    && (strColName != "gen_notes"))
                {
                    try
                    {
                        // Example: if dtNew has no ac_hobbs column, the lookup by name throws
                        // ArgumentException and ac_hobbs is blanked rather than kept.
                        dsExisting.Tables[0].Rows[0][strColName] = dtNew.Rows[0][strColName];
                    }
                    catch (ArgumentException)
                    {
                        SetFieldtoBlank.SetField_JustDS(dsExisting, strColName, 0);
                    }
                }//end if we should copy it
            }

            // Writing to the rows directly bypasses the property setters, so IsDirty has to be set
            // by hand for SaveInfo to write anything.
            objMaint.IsDirty = true;
            objMaint.SaveInfo();
            objMaint.DisposeEverything();
            dsExisting.Dispose();
            dsExisting = null;
        }

        /// <summary>
        /// Rolls each next_annual date that is at least 30 days past to its next occurrence, for
        /// all rows of Aircraft_Maint at once, then writes them and logs one Modify with record id
        /// "do all" under the Customers section. Rows whose date is null or less than 30 days past
        /// are not selected.
        /// </summary>
        public static void UpdateAnnuals(string ConnectionString, string UserName)
        {
            // The cutoff is midnight 30 days ago, so a date on exactly that day is included.
            DateTime dteCutoff = DateTime.Now.AddDays(-30).Date;
            int intThisYear = DateTime.Now.Year;
            int intDayOfYear = DateTime.Now.DayOfYear;
            
            SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
            DataSet ds = new DataSet();
			
            //----------------
            //option of selecting
            string strSql;
            // id is selected with next_annual because SqlCommandBuilder needs the key column to
            // build the UPDATE.
            strSql = "SELECT id, next_annual FROM Aircraft_Maint";
            strSql += " WHERE next_annual IS NOT NULL";
            strSql += " AND next_annual <= @cutoff";
			
            da.SelectCommand.CommandType = CommandType.Text;
            da.SelectCommand.CommandText = strSql;
            da.SelectCommand.Parameters.Add("@cutoff", SqlDbType.DateTime).Value = dteCutoff;
            da.Fill(ds);
            //----------------
            //fill in worked activities
			
            int intRow;
            DateTime dteAnnual;
            for (intRow = 0; intRow < ds.Tables[0].Rows.Count; intRow++)
            {
                dteAnnual = Convert.ToDateTime(
                    ds.Tables[0].Rows[intRow]["next_annual"]);
								
                //if the annual's day falls after today's day of the year
                if (dteAnnual.DayOfYear > intDayOfYear)
                {
                    // Worked cases with today as day 100: a past date on day 200 of an earlier
                    // year becomes the same month and day this year, which still lies ahead; a
                    // date on day 40 of this year moves to day 40 next year; a date on day 40 of
                    // an earlier year also moves to next year. The new date is passed to
                    // LoadSaveDate.SetDate as month/day/year text.
                    LoadSaveDate.SetDate(ds, intRow, "next_annual",
                        Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Month
                        + "/" + Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Day
                        + "/" + DateTime.Now.Year.ToString());
                }
                else if(dteAnnual.Year == intThisYear)
                {
                    // Reached when the day of year is not later than today's and the year is the
                    // current one; adding one to that year gives the current year plus one.
                    LoadSaveDate.SetDate(ds, intRow, "next_annual",
                        Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Month
                        + "/" + Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Day
                        + "/" + Convert.ToString(dteAnnual.Year + 1));
                }
                else
                {
                    // Older dates whose day of year is not after today's also go to next year,
                    // because this year's occurrence is today or already past.
                    LoadSaveDate.SetDate(ds, intRow, "next_annual",
                        Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Month
                        + "/" + Convert.ToDateTime(ds.Tables[0].Rows[intRow]["next_annual"]).Day
                        + "/" + Convert.ToString(DateTime.Now.Year + 1));
                }
            }

            //Execute Commands
            DataSet dsCh = ds.GetChanges();
            // GetChanges is null when no row was selected, and then nothing is sent or logged.
            if (dsCh != null)
            {
                try
                {	
                    // The builder is created on the local adapter just before Update so it can
                    // build the UPDATE from the text query.
                    SqlCommandBuilder cb = new SqlCommandBuilder(da);
                    da.Update(dsCh);

                    //Log to Security
                    Security_Base objSec = new Security_Base(ConnectionString, UserName, EBis_Sections.Customers);
                    // Unlike the instance constructor, the security object here uses the Customers
                    // section, and Load is called before logging.
                    objSec.Load();
                    objSec.LogDatabaseTransaction("Aircraft_Maint", 
                        "do all", "", "", "", "", "", 
                        (int)LanraRel.Security.ActionTaken.Modify, "");
                    objSec.DisposeEverything();	
                    
                    cb.Dispose();
                    cb = null;
                }
                catch (DBConcurrencyException x)
                {
                    // An update that affected no rows is not retried here; it throws code db668.
                    if (x.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                    {
                        throw new System.ApplicationException("db668");
                    }
                    else if (x.Message.IndexOf("DeleteCommand") >= 0)
                    {
                        throw new System.ApplicationException("db669");
                    }
                    else
                    {
                        throw new System.ApplicationException("Error Saving\r\n" + x.Message + "\r\n" + x.StackTrace);
                    }
                }
            }

            //Clean Up
            if (dsCh != null)
            {
                dsCh.Dispose();
                dsCh = null;
            }
            ds.Dispose();
            ds = null;
            da.Dispose();
            da = null;
            strSql = "";
            strSql = null;
            //------------------
        }
       
        #endregion
		
		//----------------
		//Additional Methods
		//----------------
		public static void DeleteRegNum(string ConnectionString, 
            string RegNum)
		{
			//--------------------
			//Executes
			SqlCommand cmdExec = new SqlCommand();
			// Deletes by registration number through Aircraft_Maint_Delete, outside any loaded
			// record; an instance that already holds the row is not updated.
			cmdExec.Parameters.Add("@nnumber", RegNum);
			AccessSP.NonQuery(ConnectionString, "Aircraft_Maint_Delete", cmdExec);
			cmdExec.Dispose();
            cmdExec = null;
			//--------------------
		}

        public static void DeleteWorkOrderID(string ConnectionString, 
            long WorkOrder_ID)
        {
            //--------------------
            //Executes
            SqlCommand cmdExec = new SqlCommand();
            // Deletes the rows tied to a work order through Aircraft_Maint_Delete_WOID.
            cmdExec.Parameters.Add("@wo_id", WorkOrder_ID);
            AccessSP.NonQuery(ConnectionString, "Aircraft_Maint_Delete_WOID", cmdExec);
            cmdExec.Dispose();
            cmdExec = null;
            //--------------------
        }
        
        public static string GetWarrantyDate(string ConnectionString, 
            long WO_Overview_ID)
        {
            SqlCommand cmdExec = new SqlCommand();
            // Returns the string that Aircraft_Maint_GetWarrantyDate gives for a work-order
            // overview, with no formatting applied here.
            cmdExec.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            string strVal = AccessSP.String_SP(ConnectionString, "Aircraft_Maint_GetWarrantyDate", cmdExec);
            cmdExec.Dispose();
            cmdExec = null;
            return strVal;
        }

		public static string GetACTotalTime(string ConnectionString, 
			string RegNumber)
		{
			SqlCommand cmdVal = new SqlCommand();
			// Declared VarChar(50), in line with the RegistrationNumber setter, which rejects 50
			// characters or more; the procedure's string is returned as is.
			cmdVal.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			cmdVal.Parameters["@nnumber"].Value = RegNumber;

			string strVal;
			strVal = AccessSP.String_SP(ConnectionString, "Aircraft_Maint_QuickInfo", cmdVal);
			
			cmdVal.Dispose();
			cmdVal = null;
			return strVal;
		}

		public static bool IsACHobbs(string ConnectionString, 
			string RegNumber)
		{
			SqlCommand cmdVal = new SqlCommand();
			cmdVal.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			cmdVal.Parameters["@nnumber"].Value = RegNumber;

			bool blnVal;
			// Returns the Boolean that AccessSP.Boolean_SP reads from Aircraft_Maint_IsHobbs for
			// this registration number.
			blnVal = AccessSP.Boolean_SP(ConnectionString, "Aircraft_Maint_IsHobbs", cmdVal);
			
			cmdVal.Dispose();
			cmdVal = null;
			return blnVal;
		}

		public static double[] GetCurrentEngineTime(string ConnectionString, 
            long AircraftID, int WhatEngineToDo)
		{
			double[] dblVals = new double[2];
			dblVals[0] = 0;
			dblVals[1] = 0;
            
            SqlCommand cmdVal = new SqlCommand();
            cmdVal.Parameters.Add("@AircraftID", SqlDbType.VarChar, 50);
			cmdVal.Parameters.Add("@engine_num", SqlDbType.Int, 4);

            cmdVal.Parameters["@AircraftID"].Value = AircraftID;
			cmdVal.Parameters["@engine_num"].Value = WhatEngineToDo;

            DataTable dtbl = AccessSP.Table_SP(ConnectionString, "Aircraft_GetCurrentEngineTime", cmdVal);

            cmdVal.Dispose();
            cmdVal = null;

			// The zero defaults set above stand when the procedure returns no rows.
			if (dtbl.Rows.Count > 0)
			{
                dblVals[0] = Convert.ToDouble(dtbl.Rows[0][0]);
                dblVals[1] = Convert.ToDouble(dtbl.Rows[0][1]);
			}
			
			return dblVals;
		}

		public static string[] GetACTotalTime_AndTachCorrection(string ConnectionString, 
			string RegNumber)
		{
			// Five strings, all empty unless Aircraft_Maint_QuickInfo returns a row; it is the
			// procedure GetACTotalTime also calls, read here as a table. A null column becomes ""
			// through ToString, and the result must have at least five columns.
			string[] strVal = new string[5];
			strVal[0] = "";
			strVal[1] = "";
			strVal[2] = "";
			strVal[3] = "";
			strVal[4] = "";

			SqlCommand cmdVal = new SqlCommand();
			cmdVal.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			cmdVal.Parameters["@nnumber"].Value = RegNumber;

			DataTable dtbl = AccessSP.Table_SP(ConnectionString, "Aircraft_Maint_QuickInfo", cmdVal);

			cmdVal.Dispose();
			cmdVal = null;
			if (dtbl.Rows.Count > 0)
			{
				strVal[0] = dtbl.Rows[0][0].ToString();
				strVal[1] = dtbl.Rows[0][1].ToString();
				strVal[2] = dtbl.Rows[0][2].ToString();
				strVal[3] = dtbl.Rows[0][3].ToString();
				strVal[4] = dtbl.Rows[0][4].ToString();
			}

			dtbl.Dispose();
			dtbl = null;
			return strVal;
		}//end function


	}
}
