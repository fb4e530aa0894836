/*
 * Wraps one row of the PO_Parts table in a DataSet so callers can load, edit, save and delete a
 * purchase-order part line. It also offers static helpers that call stored procedures for lists,
 * lookups and bulk updates on the same data. An instance loads through LoadInfo, which first saves
 * any pending edits, then fills the DataSet and can insert a new row for a given foreign id.
 * Property setters write into that row and mark it dirty, and SaveInfo pushes the changes back
 * through a command builder and then raises the insert, update or delete event. Loads that find a
 * row, adds, saved changes and deletes are logged through the security object, which also gates
 * creating, editing and deleting. SimpleAddDestinationToPO ties these together: it finds or
 * creates the part on a PO, then adds quantity to a matching destination or creates a new one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Security;
using LanraRel.Config;
using LanraRel.Records.MasterParts;
using CalvaTia.Records;

namespace LanraRel.Records.PO.Parts {
    /// <summary>
    /// Holds a single part row in ds.Tables[0].Rows[0]. The DataSet, adapter, connection string and
    /// state flags such as IsLoaded, IsDirty, WillInsert, WillDelete and NewPKeyVal come from
    /// EBisGeneral_Record, and the methods here read and set them in a fixed order.
    /// </summary>
    public class Parts: EBisGeneral_Record {
        /// <summary>
        /// Each event here uses explicit add/remove accessors over a private delegate field, so the
        /// class raises it by invoking the field directly. Invoking a field with no subscribers
        /// throws NullReferenceException, and every raise site catches and ignores that, so having
        /// no listener is not an error.
        /// </summary>
        private InsertedRecord Inserted_Record_Event;
        public event InsertedRecord Inserted_Record {
            add {
                Inserted_Record_Event += value;
            }
            remove {
                Inserted_Record_Event -= value;
            }
        }

        /// <summary>
        /// Raised by SaveInfo after a successful update, with the id read from the row after
        /// AcceptChanges.
        /// </summary>
        private UpdatedRecord Updated_Record_Event;
        public event UpdatedRecord Updated_Record {
            add {
                Updated_Record_Event += value;
            }
            remove {
                Updated_Record_Event -= value;
            }
        }

        /// <summary>
        /// Raised by SaveInfo after a delete, with the id that Delete stored in NewPKeyVal before
        /// the row was marked deleted.
        /// </summary>
        private DeletedRecord Deleted_Record_Event;
        public event DeletedRecord Deleted_Record {
            add {
                Deleted_Record_Event += value;
            }
            remove {
                Deleted_Record_Event -= value;
            }
        }

        /// <summary>
        /// Set to "PO_Parts" in the constructor and handed to the base as TableNameForPKeyGet only
        /// when SaveInfo runs an insert.
        /// </summary>
        private string tblName;

        /// <summary>
        /// Built for the PurchaseOrders section; it supplies the CanCreate, CanEdit, CanView and
        /// CanDelete flags checked by setters and operations, and it writes the audit log entries.
        /// It is set to null by DisposeEverything, so the instance can't be used after that call.
        /// </summary>
        private LanraRel.Security.Security_Base objSec;

        /// <summary>
        /// Raised only by the longer AddNew, after the part row is saved and its destinations have
        /// been added.
        /// </summary>
        private AddedPartAndDestinations Added_PartAndDestinations_Event;
        public event AddedPartAndDestinations Added_PartAndDestinations {
            add {
                Added_PartAndDestinations_Event += value;
            }
            remove {
                Added_PartAndDestinations_Event -= value;
            }
        }

        /// <summary>
        /// The DataSet is created empty here, so every getter that guards on Tables.Count returns
        /// its default until a load fills it.
        /// </summary>
        public Parts(string ConnectionString, string UserName) {
            ds = new DataSet();

            // dbString is static on the base type, so this assignment changes the connection
            // string for every record instance and for static methods that read dbString directly,
            // such as ChangePartNumberFromEditScreen_OnDestinations.
            EBisGeneral_Record.dbString = ConnectionString;
            Set_UserID(UserName);

            // Permissions are resolved once for this user and section; the object is then reused
            // for every check and log entry made by this instance.
            this.objSec = new Security_Base(ConnectionString, UserName, EBis_Sections.PurchaseOrders);
            this.tblName = "PO_Parts";

            // Subscribes the reload and save handlers below to the base's force-save events, so
            // the base can reload this record and save it again without knowing its table or load
            // logic.
            this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
        }

        /// <summary>
        /// Clears the table name, disposes and drops the security object, then lets the base
        /// release its own resources. Any later property or operation that touches objSec will
        /// throw.
        /// </summary>
        public void DisposeEverything() {
            tblName = "";
            tblName = null;
            objSec.DisposeEverything();
            objSec = null;
            this.Dispose_Everything();
        }

        /// <summary>
        /// Reloads the current row by its id; through LoadInfo this also saves pending changes
        /// first if the record is dirty.
        /// </summary>
        private void ReloadInfoForForceSave() {
            Load(this.PrimaryKey);
        }

        /// <summary>
        /// Delegates to SaveInfo, so a force-save goes through the same dirty check, audit stamping
        /// and events as a normal save.
        /// </summary>
        private void SaveInfoForForceSave() {
            SaveInfo();
        }

        #region OPERATIONS -- Load, Save, Delete

        /// <summary>
        /// Loads an existing row only: with CreateIfNotExist false, an id with no row leaves
        /// FoundRecord false and the DataSet with an empty table.
        /// </summary>
        public void Load(long id) {
            LoadInfo(id, false, 0);
        }

        /// <summary>
        /// Central loader shared by Load, CancelUpdate and AddNew. When the select returns no row
        /// and CreateIfNotExist is true with a non-zero ForeignID, it inserts a new row for that
        /// foreign id and loads it. In every case it clears IsDirty, logs a View or Add when a row
        /// is found, and records loadedValue for CancelUpdate.
        /// </summary>
        private void LoadInfo(long lval, bool CreateIfNotExist, long ForeignID) {
            // A reload never discards edits: a dirty loaded record is saved before the DataSet is
            // cleared. If that save throws, the reload stops and the old row stays in place.
            if (IsLoaded == true) {
                SaveInfo();
                ds.Clear();
            }
            JustLoadedRecord();
            // A new adapter is made on each load and kept in da, because SaveInfo builds its
            // insert, update and delete commands from this adapter's select.
            da = new SqlDataAdapter("", dbString);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "PO_Parts_Select";
            da.SelectCommand.Parameters.Add("@id", lval);
            da.Fill(ds);

            // IsLoaded is set even when no row comes back, so the next load still runs SaveInfo;
            // SaveInfo does nothing unless IsDirty is set.
            IsLoaded = true;
            // Three outcomes follow: no row and create requested inserts and loads a new row; no
            // row otherwise leaves FoundRecord false; a row found sets FoundRecord true.
            if (ds.Tables[0].Rows.Count == 0) {
                if (CreateIfNotExist == true && ForeignID != 0) {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Parameters.Add("@fid", SqlDbType.BigInt);
                    cmd.Parameters["@fid"].Value = ForeignID;
                    // Inserts through the PO_Parts_Insert procedure with only the foreign id and
                    // takes back the new identity, which is also kept in NewPKeyVal for the
                    // Inserted_Record event.
                    long idInserted = AccessSP.NonQuery_ReturnIdentity(dbString, "PO_Parts_Insert", cmd);
                    NewPKeyVal = idInserted;
                    cmd.Dispose();
                    cmd = null;

                    // Re-enters LoadInfo through Load to fill the DataSet with the new row, so
                    // ds.Tables[0].Rows[0] exists for the log call and for the setters that AddNew
                    // runs next.
                    this.Load(idInserted);

                    this.objSec.LogDatabaseTransaction("po_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Add, "");

                    this.FoundRecord = true;

                    // DidAdd makes the later log block record this load as an Add rather than a
                    // View.
                    this.DidAdd = true;
                    try {
                        // Tells listeners about the row created by the load; SaveInfo raises the
                        // same event separately for inserts done through the adapter.
                        Inserted_Record_Event(NewPKeyVal);
                    } catch (NullReferenceException) {
                        //do nothing
                    }
                } else {
                    // With no row and no creation, getters return their defaults, but setters will
                    // fail because Rows[0] does not exist.
                    this.FoundRecord = false;
                }
            } else {
                this.FoundRecord = true;
            }
            // Filling the DataSet and inserting a blank row are not user edits, so the record
            // starts clean after any load.
            IsDirty = false;

            // Only loads that end with a row are logged, under that row's id; a miss writes no log
            // entry.
            if (this.FoundRecord == true) {
                if (this.DidAdd == true) {
                    this.objSec.LogDatabaseTransaction("po_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Add, "");
                } else {
                    this.objSec.LogDatabaseTransaction("po_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.View, "");
                }
            }

            // This is the id of the loaded or created row, and it is what CancelUpdate reloads.
            loadedValue = FoundRecord ? PrimaryKey : lval;
        }

        /// <summary>
        /// Does nothing unless IsDirty is set. Otherwise it stamps the audit columns, sends
        /// ds.GetChanges through the adapter, writes back the new id on insert, accepts the changes
        /// and logs a Modify. It then raises exactly one of the inserted, deleted or updated
        /// events, according to WillInsert and WillDelete, and clears IsDirty.
        /// </summary>
        public void SaveInfo() {
            if (IsDirty == true) {
                // The audit columns are skipped for a delete because a row marked deleted can't be
                // written to. They are also skipped when there is no row. Their setters set
                // IsDirty again, which the method clears at the end.
                if (this.WillDelete == false && ds.Tables[0].Rows.Count != 0) {
                    Last_Modified = System.DateTime.Now;
                    Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
                    Last_Modified_User = lngUserID;
                }
                bool changesExist = false;
                // The builder derives the insert, update and delete commands from da's select so
                // da.Update can apply whichever row state the change set holds.
                SqlCommandBuilder cb = new SqlCommandBuilder(da);

                // For an insert, the base's OnRowUpdated handler is attached for the duration of
                // the update, and the connection of the generated command is kept in cn so it can
                // be closed after the update.
                if (this.WillInsert == true) {
                    TableNameForPKeyGet = this.tblName;
                    da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
                    cn = cb.GetUpdateCommand().Connection;
                }
                // GetChanges returns null when nothing changed; then no update runs, no event is
                // raised, and only IsDirty is cleared.
                DataSet ds2 = ds.GetChanges();
                if (ds2 != null) {
                    changesExist = true;
                    try {
                        da.Update(ds2);
                        DidSave = true;

                        if (this.WillInsert == true) {
                            // After an insert the in-memory row takes NewPKeyVal as its id, so
                            // PrimaryKey and the Modify log refer to the database row.
                            ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                        }
                        // Accepting changes resets row states so the same edits aren't sent again;
                        // a row marked deleted is removed, which leaves Rows.Count at 0 after a
                        // delete.
                        ds.AcceptChanges();

                        // The Count check matters after a delete, when AcceptChanges has already
                        // removed the row and there is no id to read.
                        if (WillDelete == false && ds.Tables[0].Rows.Count > 0) {
                            this.objSec.LogDatabaseTransaction("po_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Modify, "");
                        }
                    } catch (DBConcurrencyException concurrenceException) {
                        // IsDirty is cleared before any retry. If ForceSave reloads through Load,
                        // the SaveInfo call inside LoadInfo then returns at once instead of
                        // resending the same change set.
                        IsDirty = false;
                        // An update that matched no row goes to the base's ForceSave. A
                        // concurrency failure that names the DeleteCommand becomes an
                        // ApplicationException with its own code, and any other concurrency
                        // failure is rethrown with the original message and stack trace. Because
                        // the ForceSave branch doesn't throw, flow continues to the event block
                        // below with changesExist still true.
                        if (concurrenceException.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0) {
                            this.ForceSave();
                        } else if (concurrenceException.Message.IndexOf("DeleteCommand") >= 0) {
                            throw new System.ApplicationException("db669");
                        } else {
                            throw new ApplicationException("Error Saving Record\r\n" + concurrenceException.Message + "\r\n" + concurrenceException.StackTrace);
                        }
                    }
                }
                // Events fire only when a change set was sent. The insert and delete flags are
                // reset here so the next save on this instance is treated as a plain update.
                if (changesExist == true) {
                    if (this.WillInsert == true) {
                        // Detaching the handler keeps it from running for later updates made
                        // through the same adapter. Closing cn releases the connection kept for
                        // the insert.
                        da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
                        cn.Close();
                        this.WillInsert = false;
                        this.DidInsert = true;
                        try {
                            Inserted_Record_Event(NewPKeyVal);
                        } catch (NullReferenceException) {
                            //do nothing
                        }
                    } else if (this.WillDelete == true) {
                        this.WillDelete = false;
                        try {
                            Deleted_Record_Event(NewPKeyVal);
                        } catch (NullReferenceException) {
                            //do nothing
                        }
                    } else {
                        try {
                            // The updated id is read from the row after AcceptChanges, which is
                            // possible because an update leaves the row in place.
                            Updated_Record_Event(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
                        } catch (NullReferenceException) {
                            //do nothing
                        }
                    }
                }
                // Reached on every dirty save, including when there were no changes, so a dirty
                // flag never survives a save call that returned normally.
                IsDirty = false;
            }
        }

        /// <summary>
        /// Requires CanDelete. It marks the loaded row deleted, saves it through SaveInfo with
        /// WillDelete set, logs the delete under the saved id, then calls the base's
        /// DidDeleteRecord. A record with no loaded row fails at Rows[0] before anything is
        /// written.
        /// </summary>
        public void Delete() {
            if (objSec.CanDelete == false) {
                throw new ApplicationException("sec101");
            }
            // The id must be read before Rows[0].Delete(), because a deleted row's current values
            // can't be read and AcceptChanges in SaveInfo removes the row. NewPKeyVal carries it
            // to the Deleted_Record event and lngTemp carries it to the log.
            NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long lngTemp = NewPKeyVal;
            // Clearing the insert flags makes SaveInfo take the delete path even if this instance
            // was created by an insert earlier.
            this.DidInsert = false;
            this.WillInsert = false;
            this.WillDelete = true;
            ds.Tables[0].Rows[0].Delete();
            // Marking the record dirty is what lets SaveInfo run, since deleting a DataRow doesn't
            // set the base flag.
            IsDirty = true;
            SaveInfo();
            this.objSec.LogDatabaseTransaction("po_parts", lngTemp.ToString(), "", "", "", "", "", (int)ActionTaken.Delete, "");
            // Cleared again after logging in case anything during the save set it, so the deleted
            // record is not saved a second time by a later load.
            IsDirty = false;

            DidDeleteRecord(lngTemp);
        }

        /// <summary>
        /// Discards edits by clearing IsDirty first, so LoadInfo's save-before-reload step does
        /// nothing, then reloads the id stored as loadedValue by the last LoadInfo.
        /// </summary>
        public void CancelUpdate() {
            IsDirty = false;
            LoadInfo(loadedValue, false, 0);
        }

        /// <summary>
        /// New method for parts entry to create both parts and destinations in 1 call; programmable side function.
        /// </summary>
        /// <param name="foreignid"></param>
        /// <param name="partnumber"></param>
        /// <param name="partdescription"></param>
        /// <param name="partlocation"></param>
        /// <param name="partclass"></param>
        /// <param name="qtyorder"></param>
        /// <param name="priceeach"></param>
        /// <param name="lineNumber"></param>
        /// <param name="notes"></param>
        /// <param name="dtDestinations"></param>
        public void AddNew(long foreignid, string partnumber, string partdescription, string partlocation, string partclass, double qtyorder, double priceeach, int lineNumber, string notes, bool notes_AlwaysPrint, DataTable dtDestinations) {
            // Needs CanCreate, and the setters below also need CanEdit. A foreignid of 0 or less
            // does nothing at all, without an error and without raising the event.
            if (objSec.CanCreate == false) {
                throw new ApplicationException("sec102");
            }
            if (foreignid > 0) {
                // When the select for id 0 returns no row, LoadInfo inserts a new row tied to
                // foreignid and loads it, so the setters below fill a row that already has a
                // database id.
                LoadInfo(0, true, foreignid);
                this.PartNumber = partnumber;
                this.PartDescription = partdescription;
                this.PartLocation = partlocation;
                this.PartClass = partclass;
                this.Qty = qtyorder;
                this.Price = priceeach;
                this.LineNumber = lineNumber;
                this.Notes = notes;
                this.Notes_AlwaysPrint = notes_AlwaysPrint;
                // The part must be saved before the destinations are added so that its fields are
                // stored; the id passed to the destinations already exists from the insert in
                // LoadInfo.
                SaveInfo();

                // Every row in dtDestinations gets this part's id as its foreign id before
                // Destinations inserts them, using this record's user name and the shared
                // connection string.
                GenericDestinationTable.SetAllDestinations_ForeignID(dtDestinations, this.PrimaryKey);
                Destinations.AddRecordsFromGenericTable(dbString, this.objSec.UserName, dtDestinations);

                try {
                    // Signals that both the part and its destinations are in place; only this
                    // overload raises it.
                    Added_PartAndDestinations_Event();
                } catch (NullReferenceException) {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// New method for OTCPO to add in a row; programmable side function.
        /// </summary>
        /// <param name="foreignid"></param>
        /// <param name="partnumber"></param>
        /// <param name="partdescription"></param>
        /// <param name="partlocation"></param>
        /// <param name="partclass"></param>
        /// <param name="qtyorder"></param>
        /// <param name="priceeach"></param>
        public void AddNew(long foreignid, string partnumber, string partdescription, string partlocation, string partclass, double qtyorder, double priceeach) {
            // Same creation path as the longer AddNew without line number, notes or destinations;
            // the new row's other columns keep whatever the insert procedure gave them. Used by
            // SimpleAddDestinationToPO, which then sets the line number itself.
            if (objSec.CanCreate == false) {
                throw new ApplicationException("sec102");
            }
            if (foreignid > 0) {
                LoadInfo(0, true, foreignid);
                this.PartNumber = partnumber;
                this.PartDescription = partdescription;
                this.PartLocation = partlocation;
                this.PartClass = partclass;
                this.Qty = qtyorder;
                this.Price = priceeach;
                SaveInfo();
            }
        }

        #endregion

        #region BASE PROPERTIES

        /// <summary>
        /// These four flags pass straight through to the security object, so they reflect the user
        /// and section given to the constructor.
        /// </summary>
        public bool CanEdit {
            get {
                return objSec.CanEdit;
            }
        }

        public bool CanView {
            get {
                return objSec.CanView;
            }
        }

        public bool CanCreate {
            get {
                return objSec.CanCreate;
            }
        }

        public bool CanDelete {
            get {
                return objSec.CanDelete;
            }
        }

        /// <summary>
        /// Returns 0 when nothing is loaded. A value that can't be converted, such as a database
        /// null, is replaced by 0 in the row and returned as 0. The write-back changes the row but
        /// does not set IsDirty, so it is only sent to the database if another edit later makes the
        /// record dirty.
        /// </summary>
        public long ForeignID {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["fid"] = 0;
                    return 0;
                }
            }
            // Every editable setter checks the lock, then edit permission, then the value, before
            // writing to Rows[0]. A failed check throws and leaves the row unchanged, and with no
            // row loaded the write itself throws.
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["fid"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// The length check runs on the untrimmed value and rejects 50 or more characters, so up to
        /// 49 are accepted. For example, "AB-100 " passes and is stored as "AB-100". A null value
        /// fails when its Length is read.
        /// </summary>
        public string PartNumber {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["part_number"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["part_number"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Accepts at most 498 characters before trimming; 499 or more throws.
        /// </summary>
        public string PartDescription {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["descrip"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 499) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["descrip"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Unlike the other text setters, this one accepts exactly 500 characters and rejects 501
        /// or more, again measured before trimming.
        /// </summary>
        public string Notes {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["notes"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length > 500) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["notes"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns false when nothing is loaded. Unlike the numeric getters, it has no
        /// InvalidCastException fallback for a value that can't be converted.
        /// </summary>
        public bool Notes_AlwaysPrint {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return false;
                }
                return Convert.ToBoolean(ds.Tables[0].Rows[0]["notes_always_print"]);
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }

                ds.Tables[0].Rows[0]["notes_always_print"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Same empty and unconvertible handling as ForeignID: 0 is returned and, for an
        /// unconvertible value, 0 is written into the qty column without marking the record dirty.
        /// </summary>
        public double Qty {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["qty"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["qty"] = 0;
                    return 0;
                }
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["qty"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Reads and writes the price column with the same rules as Qty; TotalShipping_Suggested
        /// multiplies the two for the line's value.
        /// </summary>
        public double Price {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["price"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["price"] = 0;
                    return 0;
                }
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }

                ds.Tables[0].Rows[0]["price"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Stored in line_num; unconvertible values fall back to 0 and are written back as 0, like
        /// the other numeric getters.
        /// </summary>
        public int LineNumber {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["line_num"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["line_num"] = 0;
                    return 0;
                }
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }

                ds.Tables[0].Rows[0]["line_num"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Text columns below follow the same pattern: an empty string when nothing is loaded,
        /// lock, permission and length checks before writing, and trimming on write. Location_Code
        /// rejects 50 or more characters.
        /// </summary>
        public string Location_Code {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["location_code"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["location_code"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Rejects 50 or more characters before trimming.
        /// </summary>
        public string Manufacturer {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["manufacturer"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["manufacturer"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// The tightest text limit here: 10 or more characters is rejected, so at most 9 are
        /// accepted.
        /// </summary>
        public string Line_Code {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["line_code"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 10) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["line_code"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Rejects 50 or more characters before trimming.
        /// </summary>
        public string Location_City {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["location_city"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["location_city"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Filled by AddNew from the part location argument; it rejects 50 or more characters.
        /// </summary>
        public string PartLocation {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["part_location"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["part_location"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Rejects 25 or more characters, so at most 24 are accepted; SimpleAddDestinationToPO sets
        /// either "Standard" or "Serialized".
        /// </summary>
        public string PartClass {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["part_class"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 25) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["part_class"] = value.Trim();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Rejects 50 or more characters before trimming.
        /// </summary>
        public string External_ItemStatus {
            get {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["external_itemstatus"].ToString();
            }
            set {
                if (IsLocked == true) {
                    throw new ApplicationException("ui100");
                }
                if (objSec.CanEdit == false) {
                    throw new ApplicationException("sec100");
                }
                if (value.Length >= 50) {
                    throw new ApplicationException("ui101");
                }

                ds.Tables[0].Rows[0]["external_itemstatus"] = value.Trim();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Needs a loaded row, because the getter has no guard for an empty DataSet as the others
        /// do. The setter skips lock and permission checks so SaveInfo can stamp it on every save.
        /// </summary>
        public DateTime Last_Modified {
            get {
                return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
            }
            set {
                ds.Tables[0].Rows[0]["last_modified"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Like Last_Modified, the setter has no lock or permission checks, because SaveInfo sets
        /// it to the current user id just before writing.
        /// </summary>
        public long Last_Modified_User {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["last_user"] = 0;
                    return 0;
                }
            }
            set {
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["last_user"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Set by SaveInfo to the program value from the configuration enum; the getter falls back
        /// to 0 like the other numeric getters.
        /// </summary>
        public int Last_Modified_Program {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
                } catch (InvalidCastException) {
                    ds.Tables[0].Rows[0]["last_program"] = 0;
                    return 0;
                }
            }
            set {
                if (IsNumeric(value) == false) {
                    throw new ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["last_program"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Read-only. Unlike the other numeric getters, an unconvertible id returns 0 without
        /// writing anything back, so 0 means no loaded row or no usable id.
        /// </summary>
        public long PrimaryKey {
            get {
                try {
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                } catch (InvalidCastException) {
                    return 0;
                }
            }
        }

        #endregion

        #region PO OVERVIEW FUNCTIONS

        /// <summary>
        /// Gives a suggested price to be used for a shipping line item
        /// This will use Price * Qty = Total Cost, then find out what percentage
        /// Inventory occupies in the grand total, then the percentage for this part will
        /// be multiplied also by the OverAllShipping.  Very crude, and mostly used to
        /// make quick estimates on totals and sent back to the PO_Overview Class.
        /// </summary>
        /// <param name="TotalShippingForPO"></param>
        /// <returns></returns>
        public double TotalShipping_Suggested(double TotalShippingForPO) {
            // Spreads the PO's total shipping over this line by its share of the PO's parts
            // subtotal, plus a 0.01 share unless the option disables it, rounded to 2 places. For
            // example, Qty 2 at Price 5 gives 10; with a subtotal of 100 that is 0.10, plus 0.01
            // is 0.11, and 0.11 times 50 shipping gives 5.50. Zero shipping or a zero subtotal
            // returns 0. The subtotal comes from the database while Qty and Price come from this
            // instance, so unsaved edits affect only the numerator.
            if (TotalShippingForPO == 0) {
                return 0;
            }

            double totalValue = Parts.GetSimplePartsSubtotal(dbString, this.ForeignID);
            double lineItemCost = this.Qty * this.Price;

            bool DisablePOShippingPoint01 = LanraRel.Config.Options_All.DisablePOShippingPoint01(dbString);

            double shippingLineItem;
            if (totalValue == 0) {
                return 0;
            } else {
                shippingLineItem = lineItemCost / totalValue;
                shippingLineItem += (DisablePOShippingPoint01 == true ? 0 : .01);
                shippingLineItem = shippingLineItem * TotalShippingForPO;
                return System.Math.Round(shippingLineItem, 2);
            }
        }

        public System.Data.DataTable GetAllDestinations() {
            // Looks up destinations by this record's id through the shared static connection
            // string; with nothing loaded, PrimaryKey is 0.
            return LanraRel.Records.PO.Parts.Destinations.GetDestinationsForPart(EBisGeneral_Record.dbString, this.PrimaryKey);
        }

        /// <summary>
        /// Tells if a part exists on a certain PO based on PO ID & Part Number
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ID_PO_Overview"></param>
        /// <param name="PartNumber"></param>
        /// <returns></returns>
        public static bool DoesPartExistOnPO(string ConnectionString, long ID_PO_Overview, string PartNumber) {
            // True only for a positive id from GetIdOfPartOnPO, so a lookup that yields 0 counts
            // as not present.
            if (LanraRel.Records.PO.Parts.Parts.GetIdOfPartOnPO(ConnectionString, ID_PO_Overview, PartNumber) > 0) {
                return true;
            }
            return false;
        }

        public static long GetIdOfPartOnPO(string ConnectionString, long ID_PO_Overview, string PartNumber) {
            // Each static helper from here on builds a SqlCommand only to carry typed parameters,
            // passes it to an AccessSP call with a stored procedure name, then disposes it. The
            // part number is sent as varchar(50) and the PO id as bigint; SimpleAddDestinationToPO
            // treats a result of 0 as meaning the part is not yet on the PO.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@fid", SqlDbType.BigInt, 8).Value = ID_PO_Overview;
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
            long returningvalue = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "PO_Parts_GetPartNumberRecord", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Takes no connection string and uses the static dbString, so a Parts instance must have
        /// been constructed first to set it.
        /// </summary>
        public static void ChangePartNumberFromEditScreen_OnDestinations(long PartID, string OriginalPN, string NewPN) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            myCmd.Parameters.Add("@original_pn", SqlDbType.VarChar, 50);
            myCmd.Parameters.Add("@new_pn", SqlDbType.VarChar, 50);

            myCmd.Parameters["@id"].Value = PartID;
            myCmd.Parameters["@original_pn"].Value = OriginalPN;
            myCmd.Parameters["@new_pn"].Value = NewPN;

            AccessSP.NonQuery(dbString, "PO_Parts_ChangePN", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        public static System.Data.DataTable List_AllPartsForScreen(string ConnectionString, long ID_PO_Overview) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@fid", SqlDbType.BigInt, 8).Value = ID_PO_Overview;
            DataTable returningvalue = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Parts_ListForScreen", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        public static System.Data.DataTable ShippingReview_List(string ConnectionString, long ID_PO_Overview) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@id", SqlDbType.BigInt, 8).Value = ID_PO_Overview;
            DataTable returningvalue = AccessSP.Table_SP(ConnectionString, "PO_Parts_ForShipping", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Sends one value for one part and destination; the value is a float and the destination
        /// is varchar(50).
        /// </summary>
        public static void ShippingReview_Update(string ConnectionString, string Destination, long ID, double Value) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@dest", SqlDbType.VarChar, 50).Value = Destination;
            myCmd.Parameters.Add("@part_id", SqlDbType.BigInt, 8).Value = ID;
            myCmd.Parameters.Add("@val", SqlDbType.Float, 8).Value = Value;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_ShipReview_Update", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        /// <summary>
        /// The part number is trimmed before it is sent, so a trailing space doesn't keep a match
        /// from being found; a null part number fails at Trim.
        /// </summary>
        public static int FindPartOnOpenStockPO(string ConnectionString, string Loc_id, string Part_number, string Vendor) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = Loc_id;
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = Part_number.Trim();
            myCmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50).Value = Vendor;
            int returningvalue = AccessSP.Int_SP(ConnectionString, "PO_Part_Exists_Vendor", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Returns one double for the location and trimmed part number.
        /// </summary>
        public static double GetQty_OrderedForStock(string ConnectionString, string Loc_id, string Part_number) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = Loc_id;
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = Part_number.Trim();
            double returningvalue = AccessSP.Double_SP(ConnectionString, "PO_Part_OutstandingForStock", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }
        /// <summary>
        /// Table form of the lookup above, with the same parameters and the same trimming.
        /// </summary>
        public static DataTable GetQty_OrderedForStock_List(string ConnectionString, string Loc_id, string Part_number) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = Loc_id;
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = Part_number.Trim();
            DataTable returningvalue = AccessSP.Table_SP(ConnectionString, "PO_Part_OutstandingForStock_Tbl", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// The buyer id is an int, while the part id is a bigint.
        /// </summary>
        public static void UpdateBuyerID(string ConnectionString, long PO_Part_ID, int BuyerID) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@id", SqlDbType.BigInt, 8).Value = PO_Part_ID;
            myCmd.Parameters.Add("@buyer_id", SqlDbType.Int, 4).Value = BuyerID;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdateBuyerID", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }
        /// <summary>
        /// Changes the part number for one PO part row by its id; the new number is not trimmed or
        /// length-checked here, unlike the PartNumber setter.
        /// </summary>
        public static void ChangePartNumber(string ConnectionString, long PO_Part_ID, string NewPartNumber) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_part_id", SqlDbType.BigInt, 8).Value = PO_Part_ID;
            myCmd.Parameters.Add("@new_part_number", SqlDbType.VarChar, 50).Value = NewPartNumber;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdatePartNumber", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }
        /// <summary>
        /// Location code and line code go as varchar(10) while city and manufacturer go as
        /// varchar(50); the instance property Location_Code accepts longer text than this parameter
        /// size.
        /// </summary>
        public static void UpdateObbero_LocationInfo(string ConnectionString, long PO_Part_ID, string LocationCity, string LocationCode, string LineCode, string Manufacturer) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_part_id", SqlDbType.BigInt, 8).Value = PO_Part_ID;
            myCmd.Parameters.Add("@location_city", SqlDbType.VarChar, 50).Value = LocationCity;
            myCmd.Parameters.Add("@location_code", SqlDbType.VarChar, 10).Value = LocationCode;
            myCmd.Parameters.Add("@line_code", SqlDbType.VarChar, 10).Value = LineCode;
            myCmd.Parameters.Add("@manufacturer", SqlDbType.VarChar, 50).Value = Manufacturer;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdateObberoLocations", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        public static DataTable NumberOfPartsWithoutLineCodes(string ConnectionString, long PO_Overview_ID) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8).Value = PO_Overview_ID;
            DataTable returningvalue = AccessSP.Table_SP(ConnectionString, "PO_Parts_Obbero_AllLineCodes", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Same parameter shape as the helper above, for a different procedure.
        /// </summary>
        public static DataTable GetPartInfoAndBuyersID(string ConnectionString, long PO_Overview_ID) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_id", SqlDbType.BigInt, 8).Value = PO_Overview_ID;
            DataTable returningvalue = AccessSP.Table_SP(ConnectionString, "PO_Parts_GetBuyerIDInfo", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Updates the cost of one PO part row, sending the cost as a float.
        /// </summary>
        public static void UpdateCost(string ConnectionString, long PO_PartID, double Cost) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_part_id", SqlDbType.BigInt, 8).Value = PO_PartID;
            myCmd.Parameters.Add("@cost", SqlDbType.Float, 8).Value = Cost;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdateCost", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        /// <summary>
        /// Sends both a part id and a PO part id along with the destination and value, so the
        /// procedure receives two separate ids.
        /// </summary>
        public static void ShippingReview_UpdatePartCost(string ConnectionString, string Destination, long ID, long PO_PartID, double Value) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@dest", SqlDbType.VarChar, 50).Value = Destination;
            myCmd.Parameters.Add("@part_id", SqlDbType.BigInt, 8).Value = ID;
            myCmd.Parameters.Add("@po_partid", SqlDbType.BigInt, 8).Value = PO_PartID;
            myCmd.Parameters.Add("@val", SqlDbType.Float, 8).Value = Value;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_ShipReview_UpdateCosts", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        /// <summary>
        /// Feeds TotalShipping_Suggested, which returns 0 when this value is 0 rather than dividing
        /// by it.
        /// </summary>
        public static double GetSimplePartsSubtotal(string ConnectionString, long ID_PO_Overview) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@fid", SqlDbType.BigInt, 8).Value = ID_PO_Overview;
            double returningvalue = AccessSP.Double_SP(ConnectionString, "PO_Parts_GetSimpleSubtotal", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Gets a table of all parts based upon the PO_Overview ID
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ID_PO_Overview"></param>
        /// <param name="SortByLineNum"></param>
        /// <returns></returns>
        public static System.Data.DataTable List_AllPartsNotCheckedIn(string ConnectionString, long ID_PO_Overview, bool SortByLineNum) {
            // The sort flag is sent as a bit, so the procedure chooses the ordering.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@fid", SqlDbType.BigInt, 8).Value = ID_PO_Overview;
            myCmd.Parameters.Add("@sort_by_linenum", SqlDbType.Bit, 1).Value = SortByLineNum;
            DataTable returningvalue = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Parts_NotCheckedIn", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Gets the quantity assigned for a part
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="ID_PO_Part"></param>
        /// <returns></returns>
        public static double GetQtyAssignedForPart(string ConnectionString, long ID_PO_Part) {
            // Despite the @fid name, the id passed here is a PO part id.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@fid", SqlDbType.BigInt, 8).Value = ID_PO_Part;
            double returningvalue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "PO_Parts_Dest_GetQtyAssigned", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }
        /// <summary>
        /// Function to Compose the Destination Line for PO Overview
        /// </summary>
        /// <param name="DestType"></param>
        /// <param name="DestNumber"></param>
        /// <returns></returns>
        public static string MakeFullDestinationWording(string DestType, string DestNumber) {
            // Passing 0 as the item leaves off the ", Item" suffix for repair and work orders.
            return Parts.MakeFullDestinationWording(DestType, DestNumber, 0);
        }

        /// <summary>
        /// Builds display text from a destination type string that must match one produced by
        /// GetDestinationType exactly. For example, ("Repair Order", "123", 0) gives "R/O No. 123"
        /// and ("Work Order", "77", 2) gives "W/O No. 77, Item 2". Stock and Shop ignore the
        /// number, and any unmatched type gives an empty string.
        /// </summary>
        public static string MakeFullDestinationWording(string DestType, string DestNumber, int DestItem) {
            string tmpWording = "";
            switch (DestType) {
                case "Stock":
                    tmpWording = "Stock";
                    break;
                case "Stock (Owner)":
                    tmpWording = "Stock (Owner): " + DestNumber;
                    break;
                case "Shop":
                    tmpWording = "Shop";
                    break;
                case "OTC Invoice":
                    tmpWording = "OTC Invoice: " + DestNumber;
                    break;
                case "Repair Order":
                    if (DestItem == 0) {
                        tmpWording = "R/O No. " + DestNumber;
                    } else {
                        tmpWording = "R/O No. " + DestNumber + ", Item " + DestItem.ToString();
                    }
                    break;
                case "Work Order":
                    if (DestItem == 0) {
                        tmpWording = "W/O No. " + DestNumber;
                    } else {
                        tmpWording = "W/O No. " + DestNumber + ", Item " + DestItem.ToString();
                    }
                    break;
            }
            return tmpWording;
        }
        /// <summary>
        /// Function to list the pricing history of a part (the Part Number is supposed to be unique throughout the system)
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="PartNumber"></param>
        /// <returns></returns>
        public static System.Data.DataTable List_PricingHistoryForPart(string ConnectionString, string PartNumber) {
            // Searches by part number alone, across all POs.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
            DataTable returningvalue = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Parts_PricingForPart", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// For 1 given part, will refresh the count for quantity (usually to be done after checkin)
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="PO_Parts_ID"></param>
        public static void RefreshQtyForPart(string ConnectionString, long PO_Parts_ID) {
            // SimpleAddDestinationToPO calls this for an existing part after it changes or adds a
            // destination.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@po_parts_id", SqlDbType.BigInt, 8).Value = PO_Parts_ID;
            AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdateQty", myCmd);
            myCmd.Dispose();
            myCmd = null;
        }

        /// <summary>
        /// Takes the Enum "DestinationType" and makes it into a readable string/
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetDestinationType(DestinationType type) {
            // These strings are the values stored in and compared against the dest column in
            // SimpleAddDestinationToPO, and the values MakeFullDestinationWording switches on. An
            // enum value with no case gives an empty string.
            string returnThis = "";
            switch (type) {
                case DestinationType.OTC_Invoice:
                    returnThis = "OTC Invoice";
                    break;
                case DestinationType.RepairOrder:
                    returnThis = "Repair Order";
                    break;
                case DestinationType.Shop:
                    returnThis = "Shop";
                    break;
                case DestinationType.Stock:
                    returnThis = "Stock";
                    break;
                case DestinationType.Stock_Owner:
                    returnThis = "Stock (Owner)";
                    break;
                case DestinationType.WorkOrder:
                    returnThis = "Work Order";
                    break;
            }
            return returnThis;
        }


        /// <summary>
        /// Does not load any stock items, just will list everything for "IsRepairOrder"
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="LocationID"></param>
        /// <param name="CompanyName"></param>
        /// <param name="IsRepairOrder"></param>
        /// <returns></returns>
        public static DataTable List_PartsOnOrder(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder) {
            // The flag picks which destination text goes to the procedure: "Repair Order" when
            // true, "Work Order" when false.
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
            myCmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100).Value = CompanyName;
            myCmd.Parameters.Add("@dest", SqlDbType.VarChar, 50);
            if (IsRepairOrder == true) {
                myCmd.Parameters["@dest"].Value = "Repair Order";
            } else {
                myCmd.Parameters["@dest"].Value = "Work Order";
            }
            DataTable returningvalue = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Parts_OnOrderForWOorRO", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// Unlike GetQty_OrderedForStock, the part number is passed without trimming.
        /// </summary>
        public static double QtyOrdered_ForStock(string ConnectionString, string LocationID, string PartNumber) {
            SqlCommand myCmd = new SqlCommand();
            myCmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
            myCmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
            double returningvalue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "PO_Parts_InstancesForStockOnOrder", myCmd);
            myCmd.Dispose();
            myCmd = null;
            return returningvalue;
        }

        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder) {
            // Defaults to checking that the PO exists, with no cost override, no description and
            // no location fields.
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, Qty, type, DestNumber, DestItem, IsAutoOrder, false);
        }
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists) {
            // Adds the default of 0 for OverrideCost, which the main overload reads as no
            // override.
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, Qty, type, DestNumber, DestItem, IsAutoOrder, DoNotCheckIfPOExists, 0);
        }
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, string PartDescription, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists) {
            // Keeps the supplied description and defaults the cost override to 0.
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, PartDescription, Qty, type, DestNumber, DestItem, IsAutoOrder, DoNotCheckIfPOExists, 0);
        }
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists, double OverrideCost) {
            // Passes an empty description, so the stock description is used for a newly created
            // part.
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, "", Qty, type, DestNumber, DestItem, IsAutoOrder, DoNotCheckIfPOExists, OverrideCost);
        }
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, string PartDescription, Double Qty, string Destination_Type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists, double OverrideCost) {
            // Maps destination text to the enum. "Work Order", "Repair Order", "OTC Invoice" and
            // "Stock" map to their values, and any other text, including "Stock (Owner)", maps to
            // Shop. The initial Stock value is always replaced by one of these branches.
            DestinationType type = DestinationType.Stock;
            if (Destination_Type == "Work Order") {
                type = DestinationType.WorkOrder;
            } else if (Destination_Type == "Repair Order") {
                type = DestinationType.RepairOrder;
            } else if (Destination_Type == "OTC Invoice") {
                type = DestinationType.OTC_Invoice;
            } else if (Destination_Type == "Stock") {
                type = DestinationType.Stock;
            } else {
                type = DestinationType.Shop;
            }
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, PartDescription, Qty, type, DestNumber, DestItem, IsAutoOrder, DoNotCheckIfPOExists, OverrideCost);
        }
        
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, string PartDescription, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists, double OverrideCost) {
            // Defaults all four location-related strings to empty, so no location fields are
            // written.
            return SimpleAddDestinationToPO(ConnectionString, UserName, UseIndivInspection, LocationID_OfPO, PO_Overview_ID, PartNumber, PartDescription, Qty, type, DestNumber, DestItem, IsAutoOrder, DoNotCheckIfPOExists, OverrideCost, "", "", "", "");
        }
        /// <summary>
        /// A super advanced function that adds/or creates a new part and the destination for a PO.
        /// It checks for number of things occurring, and has been used in the APIs + OTC PO.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="UseIndivInspection"></param>
        /// <param name="LocationID_OfPO"></param>
        /// <param name="PO_Overview_ID"></param>
        /// <param name="PartNumber"></param>
        /// <param name="Qty"></param>
        /// <param name="type"></param>
        /// <param name="DestNumber"></param>
        /// <param name="DestItem"></param>
        /// <param name="IsAutoOrder"></param>
        /// <returns></returns>
        public static SimpleAddDestination_Info SimpleAddDestinationToPO(string ConnectionString, string UserName, bool UseIndivInspection, string LocationID_OfPO, long PO_Overview_ID, string PartNumber, string PartDescription, Double Qty, DestinationType type, string DestNumber, int DestItem, bool IsAutoOrder, bool DoNotCheckIfPOExists, double OverrideCost, string Obbero_LocationCity, string Obbero_LocationCode, string Obbero_LineCode, string Obbero_Manufacturer) {
            // Never throws to the caller: every exception is turned into a result code, and the
            // code reports success, an invalid PO, a PO that is not open, or an error. Work done
            // before a failure, such as a new part row, is not undone.
            SimpleAddDestination_Info returningvalue = SimpleAddDestination_Info.Success;
            string destinationName = LanraRel.Records.PO.Parts.Parts.GetDestinationType(type);
            long PO_PartID = 0;
            string PartClass = "Standard";
            bool SuccessfullySaved = true;
            bool DidCreateNewPart = false;
            try {
                // Unless the caller skips it, a missing PO sets InvalidPONumber and all later
                // steps are bypassed.
                if (DoNotCheckIfPOExists == false && PO_Overview.DoesPOExist(ConnectionString, PO_Overview_ID) == false) {
                    SuccessfullySaved = false;
                    returningvalue = SimpleAddDestination_Info.InvalidPONumber;
                }
                if (SuccessfullySaved == true) {
                    // The status must be exactly "Open". Throwing here jumps to the catch, which
                    // turns this message into PONotOpen. The check runs even when
                    // DoNotCheckIfPOExists skips the existence check.
                    if (PO_Overview.GetStatus(ConnectionString, PO_Overview_ID) != "Open") {
                        throw new ApplicationException("db800");
                    }
                    DidCreateNewPart = false;
                    // A part number already on the PO is reused, so repeated calls for the same
                    // number add destinations or quantity to one part line instead of creating
                    // duplicates.
                    PO_PartID = Parts.GetIdOfPartOnPO(ConnectionString, PO_Overview_ID, PartNumber);
                    if (PO_PartID == 0) { //GET NEW
                        // Stock details for the part at the PO's location supply the description,
                        // general location and cost, and mark whether the part is serialized,
                        // which changes its class from Standard to Serialized.
                        FullStockInfo stockinfo = StockInfo.GetFullStockInfo(ConnectionString, LocationID_OfPO, false, false, PartNumber, UseIndivInspection, false, "", "");
                        if (stockinfo.IsSerializedPart) PartClass = "Serialized";

                        // A non-empty description from the caller replaces the stock description
                        // before the part is created.
                        if (PartDescription != "") {
                            stockinfo.Description = PartDescription;
                        }
                        // Zero means no override, so a cost of exactly 0 cannot be forced through
                        // this parameter and the stock cost is kept.
                        if (OverrideCost != 0) { //because is 0 by default
                            stockinfo.Cost = OverrideCost;
                        }

                        string defCurCode = Currency_Default.GetDefault(ConnectionString);
                        string poCurCode = PO_Overview.GetCurrencyName(ConnectionString, PO_Overview_ID);
                        // When the PO names a currency that differs from the default, the cost is
                        // converted with the default and PO currency codes and the PO's order
                        // date. An empty PO currency is left unconverted, like the default.
                        if (poCurCode != defCurCode && poCurCode != "") {
                            string dateOrd = PO_Overview.GetDateOrdered(ConnectionString, PO_Overview_ID);
                            stockinfo.Cost = LanraRel.Config.Currency_RatePerDay.Convert_Rate(ConnectionString, stockinfo.Cost, defCurCode, poCurCode, dateOrd);
                        }
                        Parts thisPart = new Parts(ConnectionString, UserName);
                        // Creates and saves the part row through the short AddNew, which needs
                        // create and edit rights. If PO_Overview_ID is not positive, AddNew does
                        // nothing and the LineNumber assignment then fails on the empty DataSet,
                        // which the catch reports as Error.
                        thisPart.AddNew(PO_Overview_ID, PartNumber, stockinfo.Description, stockinfo.GeneralLocation, PartClass, Qty, stockinfo.Cost);
                        // The line number is set after AddNew has saved, so it is written by the
                        // SaveInfo below. The call uses the shared static connection string rather
                        // than the ConnectionString argument.
                        thisPart.LineNumber = Numbers.GetNextLineNumber_OTCPO(EBisGeneral_Record.dbString, PO_Overview_ID, 1);

                        // The four location fields are written only if at least one is non-empty;
                        // when they are written, all four are set, blanks included.
                        if (Obbero_LocationCity != "" || Obbero_LocationCode != "" || Obbero_LineCode != "" || Obbero_Manufacturer != "") {
                            thisPart.Location_City = Obbero_LocationCity;
                            thisPart.Location_Code = Obbero_LocationCode;
                            thisPart.Line_Code = Obbero_LineCode;
                            thisPart.Manufacturer = Obbero_Manufacturer;
                        }

                        thisPart.SaveInfo();
                        // Reads the id assigned by the insert inside AddNew, so the destination
                        // lookup below works on the new part.
                        PO_PartID = thisPart.PrimaryKey;
                        DidCreateNewPart = true;
                    } else if (Obbero_LocationCity != "" || Obbero_LineCode != "" || Obbero_Manufacturer != "") {
                        Parts thisPart = new Parts(ConnectionString, UserName);
                        thisPart.Load(PO_PartID);
                        thisPart.Location_City = Obbero_LocationCity;
                        thisPart.Location_Code = Obbero_LocationCode;
                        thisPart.Line_Code = Obbero_LineCode;
                        thisPart.Manufacturer = Obbero_Manufacturer;
                        thisPart.SaveInfo();
                    }
                    //GET DESTINATION
                    DataTable dt = LanraRel.Records.PO.Parts.Destinations.GetDestinationsForPart(ConnectionString, PO_PartID);
                    // Rows are read from this copy while the loop bound uses the original; both
                    // hold the same rows.
                    DataTable dtt = dt.Copy();
                    long DestinationID = 0;
                    bool SaveDestination = true;
                    // Stops at the first matching destination, because the loop condition requires
                    // DestinationID to still be 0. Stock and Shop match on the type alone, OTC
                    // Invoice and Stock (Owner) also need the destination number, and repair and
                    // work orders also need the item.
                    for (int i = 0; i < dt.Rows.Count && DestinationID == 0; i++) {
                        switch (type) {
                            case DestinationType.OTC_Invoice:
                                if (dtt.Rows[i]["dest"].ToString() == "OTC Invoice" && dtt.Rows[i]["dest_num"].ToString() == DestNumber) {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                            case DestinationType.RepairOrder:
                                // The item is compared as text: DestItem 3 matches a stored value
                                // that prints as "3", and the number must match the stored text
                                // exactly, with no trimming.
                                if (dtt.Rows[i]["dest"].ToString() == "Repair Order" && dtt.Rows[i]["dest_num"].ToString() == DestNumber && dtt.Rows[i]["dest_item"].ToString() == DestItem.ToString()) {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                            case DestinationType.WorkOrder:
                                if (dtt.Rows[i]["dest"].ToString() == "Work Order" && dtt.Rows[i]["dest_num"].ToString() == DestNumber && dtt.Rows[i]["dest_item"].ToString() == DestItem.ToString()) {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                            case DestinationType.Shop:
                                if (dtt.Rows[i]["dest"].ToString() == "Shop") {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                            case DestinationType.Stock:
                                if (dtt.Rows[i]["dest"].ToString() == "Stock") {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                            case DestinationType.Stock_Owner:
                                if (dtt.Rows[i]["dest"].ToString() == "Stock (Owner)" && dtt.Rows[i]["dest_num"].ToString() == DestNumber) {
                                    DestinationID = Convert.ToInt64(dtt.Rows[i]["id"]);
                                }
                                break;
                        }
                    }
                    dt.Dispose();
                    dt = null;
                    dtt.Dispose();
                    dtt = null;

                    // A matching destination gets the new quantity added to its own, so an
                    // existing 4 plus a request for 2 saves 6. If the load doesn't find the row,
                    // SaveDestination stays true and a new destination is created instead.
                    if (DestinationID != 0) {
                        LanraRel.Records.PO.Parts.Destinations myDest = new LanraRel.Records.PO.Parts.Destinations(ConnectionString, UserName);
                        myDest.Load(DestinationID);
                        if (myDest.DidFindRecord == true) {
                            myDest.Qty = myDest.Qty + Qty;
                            myDest.SaveInfo();
                            SaveDestination = false;
                        }
                    }
                    // Builds a one-row generic destination table tied to the part and inserts it
                    // through Destinations with the caller's user name and connection string.
                    if (SaveDestination == true) {
                        //CREATE DESTINATION
                        DataTable dt2 = GenericDestinationTable.CreateGenericDestinationTable();
                        System.Data.DataRow dr = GenericDestinationTable.CreateBlankRow(dt2);
                        dr["fid"] = PO_PartID;
                        dr["dest"] = destinationName;
                        // Stock and Shop rows get no destination number, while every row gets the
                        // item, the quantity and the auto-order flag.
                        if (destinationName != "Stock" && destinationName != "Shop") {
                            dr["dest_num"] = DestNumber;
                        }
                        dr["dest_item"] = DestItem;
                        dr["qty"] = Qty;
                        dr["is_autoorder"] = IsAutoOrder;
                        dt2.Rows.Add(dr);
                        LanraRel.Records.PO.Parts.Destinations.AddRecordsFromGenericTable(ConnectionString, UserName, dt2);
                    }
                    // A new part was created with the requested quantity already, so only an
                    // existing part has its quantity refreshed after its destinations changed.
                    if (DidCreateNewPart == false) {
                        RefreshQtyForPart(ConnectionString, PO_PartID);
                    }
                    returningvalue = SimpleAddDestination_Info.Success;
                } else {
                    returningvalue = SimpleAddDestination_Info.InvalidPONumber;
                }
            } catch (Exception ex) {
                // The message thrown by the open-status check maps to PONotOpen; any other
                // failure, including database errors and failures from the setters, maps to Error.
                if (ex.Message == "db800") {
                    returningvalue = SimpleAddDestination_Info.PONotOpen;
                } else {
                    returningvalue = SimpleAddDestination_Info.Error;
                }
                SuccessfullySaved = false;
            }
            return returningvalue;
        }

        #endregion
    }
}
