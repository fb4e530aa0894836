/*
 * Wraps one row of the WO_OutsideRepair table as an editable record that is loaded through a
 * stored procedure into the inherited DataSet and written back through a SqlDataAdapter. Load, or
 * AddNew for a new row tied to an estimate item, fills row 0 and refreshes the lock flags. The
 * typed properties read and write that single row and set IsDirty. SaveInfo pushes pending
 * changes, logs the action through the security object and raises the inserted, updated or deleted
 * event. Static helpers run standalone stored procedures for lists, PO lookups and bulk tax
 * updates without touching any instance.
 */
using CalvaTia.Records;
namespace LanraRel.Records.WO
{
    public class OSR : EBisGeneral_Record
    {
        /// <summary>
        /// Backing delegates for the three public events; each stays null until a handler
        /// subscribes, and SaveInfo invokes them directly.
        /// </summary>
        private InsertedRecord insertedRecord;
        private UpdatedRecord updatedRecord;
        private DeletedRecord deletedRecord;
        /// <summary>
        /// Kept so that AddNew and SetSecurityObject can build a new security object later without
        /// the caller passing the user again.
        /// </summary>
        private string strUserName = "";
        private string tblName;
        /// <summary>
        /// Supplies the permission checks and the transaction log; DisposeEverything sets it to
        /// null, after which only AddNew rebuilds it, so the Can* properties and the setters need a
        /// live object.
        /// </summary>
        private LanraRel.Security.Security_Base objSec;
        /// <summary>
        /// Set only by UpdateIfItemLocked; CheckCanEdit and Delete refuse with code db700 while it
        /// is true.
        /// </summary>
        private bool bItemIsLocked = false;
        private bool bWO_IsLocked = false;
        /// <summary>
        /// Raised by SaveInfo with the new key after an insert has been written; the Synchronized
        /// accessors lock the instance while a handler is added or removed.
        /// </summary>
        public event InsertedRecord Inserted_Record
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.insertedRecord = (InsertedRecord)System.Delegate.Combine(this.insertedRecord, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.insertedRecord = (InsertedRecord)System.Delegate.Remove(this.insertedRecord, value);
            }
        }
        public event UpdatedRecord Updated_Record
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.updatedRecord = (UpdatedRecord)System.Delegate.Combine(this.updatedRecord, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.updatedRecord = (UpdatedRecord)System.Delegate.Remove(this.updatedRecord, value);
            }
        }
        public event DeletedRecord Deleted_Record
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.deletedRecord = (DeletedRecord)System.Delegate.Combine(this.deletedRecord, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.deletedRecord = (DeletedRecord)System.Delegate.Remove(this.deletedRecord, value);
            }
        }

        /// <summary>
        /// Builds the record for one user; IsRepairOrder picks whether permissions come from the
        /// repair-order or the work-order general section.
        /// </summary>
        public OSR(string ConnectionString, string UserName, bool IsRepairOrder)
        {
            ds = new System.Data.DataSet();
            // dbString is assigned through the base type, so every record that reads it sees the
            // connection string of the most recently constructed instance.
            EBisGeneral_Record.dbString = ConnectionString;
            strUserName = UserName;
            Set_UserID(UserName);
            tblName = "WO_OutsideRepair";
            EBis_Sections section = EBis_Sections.WorkOrder_General;
            if (IsRepairOrder)
            {
                section = EBis_Sections.RepairOrder_General;
            }
            objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, section);
            // Hooks this record's reload and save routines to the base record's force-save events,
            // so code in the base type can reload by primary key or save without knowing this
            // table.
            ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
        }

        /// <summary>
        /// After this call objSec is null, so the permission properties, Delete and the setters
        /// cannot be used until AddNew or SetSecurityObject rebuilds it.
        /// </summary>
        public void DisposeEverything()
        {
            tblName = null;
            strUserName = null;
            objSec.DisposeEverything();
            objSec = null;
            Dispose_Everything();
        }

        private void ReloadInfoForForceSave()
        {
            Load(PrimaryKey);
        }

        private void SaveInfoForForceSave()
        {
            SaveInfo();
        }

        public void Load(long WO_OutsideRepair_ID)
        {
            LoadInfo(WO_OutsideRepair_ID, 0L, false);
        }

        /// <summary>
        /// Shared by Load and AddNew. With CreateIfNotExist false it only selects the row; with it
        /// true and an estimate id above zero, a missing row is created, saved, and then reloaded
        /// by its new key.
        /// </summary>
        private void LoadInfo(long WO_OutsideRepair_ID, long WO_Estimate_ID, bool CreateIfNotExist)
        {
            // Pending edits of the previously loaded row are saved before the DataSet is cleared,
            // so switching rows never drops unsaved changes; CancelUpdate clears IsDirty first to
            // skip this.
            if (IsLoaded)
            {
                SaveInfo();
                ds.Clear();
            }
            JustLoadedRecord();
            // The adapter is created once with empty text and reused; on later loads the old @id
            // parameter is cleared, or a second @id would be added to the call.
            if (da == null)
            {
                da = new System.Data.SqlClient.SqlDataAdapter("", EBisGeneral_Record.dbString);
            }
            else
            {
                da.SelectCommand.Parameters.Clear();
            }
            da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "WO_OutsideRepair_Select";
            da.SelectCommand.Parameters.AddWithValue("@id", WO_OutsideRepair_ID);
            da.Fill(ds);
            IsLoaded = true;
            // AddNew calls this with id 0, so the select normally returns no row and control
            // reaches the creation branch.
            if (ds.Tables[0].Rows.Count == 0)
            {
                if (CreateIfNotExist && WO_Estimate_ID > 0L)
                {
                    SetFieldtoBlank blanker = new SetFieldtoBlank();
                    System.Data.DataRow newRow = ds.Tables[0].NewRow();
                    int columnCount = ds.Tables[0].Columns.Count;
                    // Column index 0 is skipped, so the blanker fills every column except the
                    // first and leaves that one to the database on insert.
                    for (int column = 1; column < columnCount; column++)
                    {
                        blanker.SetField(ds, newRow, column);
                    }
                    newRow["fid"] = WO_Estimate_ID;
                    // The new row's labor and parts tax flags start from the work order's
                    // settings, found by going from the estimate item to its work order.
                    bool[] taxInfo = Overview.GetOSRTaxInfo(EBisGeneral_Record.dbString, Estimate.GetWorkOrderID(EBisGeneral_Record.dbString, WO_Estimate_ID));
                    newRow["tax_labor"] = taxInfo[0];
                    newRow["tax_parts"] = taxInfo[1];
                    newRow["added_by"] = lngUserID;
                    newRow["added_by_date"] = System.DateTime.Now;
                    ds.Tables[0].Rows.Add(newRow);
                    IsDirty = true;
                    WillInsert = true;
                    // SaveInfo inserts the row because WillInsert is set; GetLatestID then asks
                    // the database for the newest row for this estimate, and Load re-reads it,
                    // which also replaces the local row with the stored values.
                    SaveInfo();
                    long newID = GetLatestID(EBisGeneral_Record.dbString, WO_Estimate_ID);
                    Load(newID);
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
            // Reset even after the creation branch, because that branch has already saved and
            // reloaded the row.
            IsDirty = false;
            // For example a freshly created row is logged as Add, while a plain Load that finds
            // its row is logged as View; a missing row or disabled logging writes nothing.
            if (FoundRecord && !TurnOffIntegrationLogging)
            {
                string recordID = ds.Tables[0].Rows[0]["id"].ToString();
                if (DidAdd)
                {
                    objSec.LogDatabaseTransaction("wo_outsiderepair", recordID, "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
                }
                else
                {
                    objSec.LogDatabaseTransaction("wo_outsiderepair", recordID, "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
                }
            }
            // Remembered so that CancelUpdate can reload the same key after edits are thrown away.
            loadedValue = PrimaryKey;
            UpdateIfItemLocked();
        }

        /// <summary>
        /// Does nothing unless IsDirty is set. Only rows that ds.GetChanges reports are sent, and
        /// the event fired afterwards depends on WillInsert, then WillDelete, else an update.
        /// </summary>
        public void SaveInfo()
        {
            if (!IsDirty)
            {
                return;
            }
            // A row marked for deletion is not stamped; the Last_Modified_User and
            // Last_Modified_Program setters skip CheckCanEdit, so stamping works even when the
            // record is locked.
            if (!WillDelete && ds.Tables[0].Rows.Count != 0)
            {
                Last_Modified = System.DateTime.Now;
                Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
                Last_Modified_User = lngUserID;
            }
            bool hadChanges = false;
            System.Data.SqlClient.SqlCommandBuilder builder = new System.Data.SqlClient.SqlCommandBuilder(da);
            // With OverwriteChanges the generated UPDATE and DELETE match on the primary key only,
            // so a concurrency error here means no row with that key was affected, not that
            // another user changed a value.
            builder.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
            if (WillInsert)
            {
                EBisGeneral_Record.TableNameForPKeyGet = tblName;
                da.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                EBisGeneral_Record.cn = builder.GetUpdateCommand().Connection;
            }
            // GetChanges returns null when the DataSet has no pending changes, in which case
            // nothing is sent and no event is raised, though IsDirty is still cleared at the end.
            System.Data.DataSet changes = ds.GetChanges();
            if (changes != null)
            {
                hadChanges = true;
                try
                {
                    da.Update(changes);
                    DidSave = true;
                    if (WillInsert)
                    {
                        ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
                    }
                    // Accepting changes marks the local row unchanged, so the next GetChanges call
                    // will not send the same edits again.
                    ds.AcceptChanges();
                    if (!WillDelete && ds.Tables[0].Rows.Count > 0 && !TurnOffIntegrationLogging)
                    {
                        objSec.LogDatabaseTransaction("wo_outsiderepair", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
                    }
                }
                catch (System.Data.DBConcurrencyException ex)
                {
                    // An update that hit no row is handed to the base ForceSave; a failed delete
                    // throws code db669, and any other concurrency error is rethrown with its
                    // message and stack trace.
                    IsDirty = false;
                    if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                    {
                        ForceSave();
                    }
                    else if (ex.Message.IndexOf("DeleteCommand") >= 0)
                    {
                        throw new System.ApplicationException("db669");
                    }
                    else
                    {
                        throw new System.ApplicationException("Error Saving Record\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                    }
                }
            }
            // hadChanges is set before Update is tried, so after a ForceSave recovery the matching
            // event below is still raised.
            if (hadChanges)
            {
                if (WillInsert)
                {
                    da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                    // Closes the connection that was taken from the builder's update command for
                    // the key-capture handler.
                    EBisGeneral_Record.cn.Close();
                    WillInsert = false;
                    DidInsert = true;
                    try
                    {
                        // With no subscriber the delegate is null and the NullReferenceException
                        // is caught, so raising an event never requires a handler.
                        insertedRecord(EBisGeneral_Record.NewPKeyVal);
                    }
                    catch (System.NullReferenceException)
                    {
                    }
                }
                else if (WillDelete)
                {
                    WillDelete = false;
                    try
                    {
                        // Delete stores the removed row's id in NewPKeyVal before calling
                        // SaveInfo, so this event receives that id.
                        deletedRecord(EBisGeneral_Record.NewPKeyVal);
                    }
                    catch (System.NullReferenceException)
                    {
                    }
                }
                else
                {
                    try
                    {
                        updatedRecord(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
                    }
                    catch (System.NullReferenceException)
                    {
                    }
                }
            }
            builder.Dispose();
            if (changes != null)
            {
                changes.Dispose();
            }
            IsDirty = false;
        }

        /// <summary>
        /// Checks run in a fixed order: a locked work order, then a locked item unless the user may
        /// edit inspected items, then create permission, each throwing before anything is loaded.
        /// </summary>
        public void AddNew(long WO_Estimate_ID)
        {
            // After DisposeEverything the security object is rebuilt here from the parts section;
            // the section is chosen from the estimate of the currently loaded row, which is 0 when
            // none is loaded.
            if (objSec == null)
            {
                if (Overview.IsRepairOrder(EBisGeneral_Record.dbString, Estimate.GetWorkOrderID(EBisGeneral_Record.dbString, ForeignID_WO_Estimate_ID)))
                {
                    objSec = new LanraRel.Security.Security_Base(EBisGeneral_Record.dbString, strUserName, EBis_Sections.RepairOrder_Parts);
                }
                else
                {
                    objSec = new LanraRel.Security.Security_Base(EBisGeneral_Record.dbString, strUserName, EBis_Sections.WorkOrder_Parts);
                }
            }
            bool itemLocked = Estimate.ShouldItemBeLocked(EBisGeneral_Record.dbString, WO_Estimate_ID);
            bool workOrderLocked = Overview.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, Estimate.GetWorkOrderID(EBisGeneral_Record.dbString, WO_Estimate_ID));
            if (workOrderLocked)
            {
                throw new System.ApplicationException("db700");
            }
            if (itemLocked && !objSec.CanEditWhenInspected)
            {
                throw new System.ApplicationException("db700");
            }
            if (!objSec.CanCreate)
            {
                throw new System.ApplicationException("sec102");
            }
            // An id of 0 or less passes all checks but loads and creates nothing.
            if (WO_Estimate_ID > 0L)
            {
                LoadInfo(0L, WO_Estimate_ID, true);
            }
        }

        /// <summary>
        /// Requires a loaded row, since row 0 is read and deleted directly.
        /// </summary>
        public void Delete()
        {
            if (bItemIsLocked)
            {
                throw new System.ApplicationException("db700");
            }
            if (!objSec.CanDelete)
            {
                throw new System.ApplicationException("sec101");
            }
            // NewPKeyVal carries the id into SaveInfo so the Deleted_Record event reports it;
            // clearing the insert flags makes SaveInfo take the delete branch.
            EBisGeneral_Record.NewPKeyVal = System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long deletedID = EBisGeneral_Record.NewPKeyVal;
            DidInsert = false;
            WillInsert = false;
            WillDelete = true;
            ds.Tables[0].Rows[0].Delete();
            IsDirty = true;
            // The delete is logged before SaveInfo runs, so a save that throws still leaves the
            // log entry.
            if (!TurnOffIntegrationLogging)
            {
                objSec.LogDatabaseTransaction("wo_outsiderepair", deletedID.ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");
            }
            SaveInfo();
            IsDirty = false;
            this.DidDeleteRecord(deletedID);
        }

        /// <summary>
        /// IsDirty is cleared first so LoadInfo does not save the edits being cancelled before it
        /// re-reads the row.
        /// </summary>
        public void CancelUpdate()
        {
            IsDirty = false;
            Load(loadedValue);
        }

        public bool CanEdit
        {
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

        public bool CanEditWhenInspected
        {
            get { return objSec.CanEditWhenInspected; }
        }

        /// <summary>
        /// Replaces the security object with one for the general section, unlike AddNew, which uses
        /// the parts sections.
        /// </summary>
        public void SetSecurityObject(bool IsRepairOrder)
        {
            EBis_Sections section = EBis_Sections.WorkOrder_General;
            if (IsRepairOrder)
            {
                section = EBis_Sections.RepairOrder_General;
            }
            objSec = new LanraRel.Security.Security_Base(EBisGeneral_Record.dbString, strUserName, section);
        }

        /// <summary>
        /// Getters use this to return an empty value instead of failing when no row is loaded;
        /// setters do not check it and need a row.
        /// </summary>
        private bool HasRow
        {
            get { return ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0; }
        }

        /// <summary>
        /// Order matters for the caller's error code: item lock gives db700, the base IsLocked flag
        /// gives ui100, and missing edit permission gives sec100.
        /// </summary>
        private void CheckCanEdit()
        {
            if (bItemIsLocked)
            {
                throw new System.ApplicationException("db700");
            }
            if (IsLocked)
            {
                throw new System.ApplicationException("ui100");
            }
            if (!objSec.CanEdit)
            {
                throw new System.ApplicationException("sec100");
            }
        }

        private string GetText(string column)
        {
            if (!HasRow)
            {
                return "";
            }
            return ds.Tables[0].Rows[0][column].ToString();
        }

        /// <summary>
        /// The length check runs before Trim, so with maxLength 50 a 49-character value is stored
        /// and a 50-character value throws ui101 even if it ends in spaces.
        /// </summary>
        private void SetText(string column, string value, int maxLength)
        {
            CheckCanEdit();
            if (value.Length >= maxLength)
            {
                throw new System.ApplicationException("ui101");
            }
            ds.Tables[0].Rows[0][column] = value.Trim();
            IsDirty = true;
        }

        private double GetDouble(string column)
        {
            try
            {
                if (!HasRow)
                {
                    return 0d;
                }
                return System.Convert.ToDouble(ds.Tables[0].Rows[0][column]);
            }
            catch (System.InvalidCastException)
            {
                ds.Tables[0].Rows[0][column] = 0;
                return 0d;
            }
        }

        /// <summary>
        /// Also rejects values that IsNumeric reports as not numeric, with code ui102.
        /// </summary>
        private void SetDouble(string column, double value)
        {
            CheckCanEdit();
            if (!IsNumeric(value))
            {
                throw new System.ApplicationException("ui102");
            }
            ds.Tables[0].Rows[0][column] = value;
            IsDirty = true;
        }

        /// <summary>
        /// A value Convert.ToBoolean cannot cast, such as DBNull, is read as false and written back
        /// as false, in the same way as GetDouble.
        /// </summary>
        private bool GetBool(string column)
        {
            try
            {
                if (!HasRow)
                {
                    return false;
                }
                return System.Convert.ToBoolean(ds.Tables[0].Rows[0][column]);
            }
            catch (System.InvalidCastException)
            {
                ds.Tables[0].Rows[0][column] = false;
                return false;
            }
        }

        private void SetBool(string column, bool value)
        {
            CheckCanEdit();
            ds.Tables[0].Rows[0][column] = value;
            IsDirty = true;
        }

        /// <summary>
        /// Formatting of the date text is left entirely to LoadSaveDate, for row 0 of the DataSet.
        /// </summary>
        private string GetDateText(string column)
        {
            if (!HasRow)
            {
                return "";
            }
            return LoadSaveDate.GetDate(ds, 0, column);
        }

        private void SetDateText(string column, string value)
        {
            CheckCanEdit();
            LoadSaveDate.SetDate(ds, 0, column, value);
            IsDirty = true;
        }

        /// <summary>
        /// Holds the estimate item id stored in the fid column; UpdateIfItemLocked and AddNew use
        /// it to find the item's work order, and it reads 0 when no row is loaded.
        /// </summary>
        public long ForeignID_WO_Estimate_ID
        {
            get
            {
                try
                {
                    if (!HasRow)
                    {
                        return 0L;
                    }
                    return System.Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["fid"] = 0;
                    return 0L;
                }
            }
            set
            {
                CheckCanEdit();
                if (!IsNumeric(value))
                {
                    throw new System.ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["fid"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns one line about the P/O service assignment only when pull_po_received_by has a
        /// value; any failure, such as an unparsable received date, is swallowed and yields
        /// whatever text was built so far.
        /// </summary>
        public string Pull_Info
        {
            get
            {
                string info = "";
                // Taken outside the try, so a missing row throws here rather than returning an
                // empty string.
                System.Data.DataRow row = ds.Tables[0].Rows[0];
                try
                {
                    if (row["pull_po_received_by"] != System.DBNull.Value && row["pull_po_received_by"].ToString() != "")
                    {
                        System.DateTime received = System.DateTime.Parse(row["pull_po_received_date"].ToString());
                        info = CalvaTia.Formatting.Formatting.AddToLine(info,
                            "P/O service item assigned to: " + row["pull_po_received_by"]
                            + " on " + received.ToShortDateString()
                            + " " + received.ToShortTimeString()
                            + " by " + row["pull_po_received_ebisuser"].ToString());
                    }
                }
                catch (System.Exception)
                {
                }
                return info;
            }
        }

        public string Vendor
        {
            get { return GetText("vendor"); }
            set { SetText("vendor", value, 50); }
        }

        public string PartNumber
        {
            get { return GetText("part_number"); }
            set { SetText("part_number", value, 50); }
        }

        public string Condition
        {
            get { return GetText("condition"); }
            set { SetText("condition", value, 50); }
        }

        public string Invoice
        {
            get { return GetText("invoice"); }
            set { SetText("invoice", value, 50); }
        }

        public string Date_Due
        {
            get { return GetDateText("date_due"); }
            set { SetDateText("date_due", value); }
        }

        public string PurchaseOrder_Number
        {
            get { return GetText("po_num"); }
            set { SetText("po_num", value, 50); }
        }

        public string SerialNumber_Old
        {
            get { return GetText("old_sn"); }
            set { SetText("old_sn", value, 50); }
        }

        public string SerialNumber_New
        {
            get { return GetText("new_sn"); }
            set { SetText("new_sn", value, 50); }
        }

        public string Description
        {
            get { return GetText("descrip"); }
            set { SetText("descrip", value, 3999); }
        }

        public double Labor_Charge
        {
            get { return GetDouble("labor_charge"); }
            set { SetDouble("labor_charge", value); }
        }

        public double Labor_Cost
        {
            get { return GetDouble("labor_cost"); }
            set { SetDouble("labor_cost", value); }
        }

        public double Parts_Charge
        {
            get { return GetDouble("parts_charge"); }
            set { SetDouble("parts_charge", value); }
        }

        public double Parts_Cost
        {
            get { return GetDouble("parts_cost"); }
            set { SetDouble("parts_cost", value); }
        }

        public bool Tax_Labor
        {
            get { return GetBool("tax_labor"); }
            set { SetBool("tax_labor", value); }
        }

        public bool Tax_Parts
        {
            get { return GetBool("tax_parts"); }
            set { SetBool("tax_parts", value); }
        }

        public double Ship_In
        {
            get { return GetDouble("ship_in"); }
            set { SetDouble("ship_in", value); }
        }

        public double Ship_Out
        {
            get { return GetDouble("ship_out"); }
            set { SetDouble("ship_out", value); }
        }

        public string Inspected_By
        {
            get { return GetText("inspect_by"); }
            // Unlike SetText, an overlong value is cut instead of refused: a 60-character name is
            // shortened to its first 49 characters and then trimmed.
            set
            {
                CheckCanEdit();
                if (value.Length >= 50)
                {
                    value = value.Substring(0, 49);
                }
                ds.Tables[0].Rows[0]["inspect_by"] = value.Trim();
                IsDirty = true;
            }
        }

        public string Inspected_Date
        {
            get { return GetDateText("inspect_date"); }
            set { SetDateText("inspect_date", value); }
        }

        public bool PO_Added
        {
            get { return GetBool("po_added"); }
            set { SetBool("po_added", value); }
        }

        /// <summary>
        /// Unlike most getters it has no HasRow or cast guard, so it throws when no row is loaded
        /// or the column is DBNull.
        /// </summary>
        public System.DateTime Last_Modified
        {
            get
            {
                return System.Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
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
                    if (!HasRow)
                    {
                        return 0L;
                    }
                    return System.Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
                }
                catch (System.InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["last_user"] = 0;
                    return 0L;
                }
            }
            // No CheckCanEdit here, so SaveInfo can stamp the user on records that are locked or
            // that the user may not edit.
            set
            {
                if (!IsNumeric(value))
                {
                    throw new System.ApplicationException("ui102");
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
                    if (!HasRow)
                    {
                        return 0;
                    }
                    return System.Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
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
                {
                    throw new System.ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["last_program"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns 0 both when no row is loaded and when id cannot be cast, as before a new row has
        /// its key, without writing anything back.
        /// </summary>
        public long PrimaryKey
        {
            get
            {
                try
                {
                    if (!HasRow)
                    {
                        return 0L;
                    }
                    return System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                }
                catch (System.InvalidCastException)
                {
                    return 0L;
                }
            }
        }

        public bool Get_ItemIsLocked
        {
            get { return bItemIsLocked; }
        }

        public bool Get_WOIsLocked
        {
            get { return bWO_IsLocked; }
        }

        /// <summary>
        /// Combines three sources: the estimate's lock, a non-empty Inspected_By, and the user's
        /// right to edit inspected items. For example, with an unlocked estimate and Inspected_By
        /// set, the item is locked; if the work order is unlocked and the user has that right, it
        /// is unlocked again.
        /// </summary>
        public void UpdateIfItemLocked()
        {
            bItemIsLocked = Estimate.ShouldItemBeLocked(EBisGeneral_Record.dbString, ForeignID_WO_Estimate_ID);
            bWO_IsLocked = Overview.ShouldWorkOrderBeLocked(EBisGeneral_Record.dbString, Estimate.GetWorkOrderID(EBisGeneral_Record.dbString, ForeignID_WO_Estimate_ID));
            if (Inspected_By != "")
            {
                bItemIsLocked = true;
            }
            // This right overrides both the estimate lock and the inspection lock, but never a
            // locked work order.
            if (!bWO_IsLocked && objSec.CanEditWhenInspected)
            {
                bItemIsLocked = false;
            }
        }

        /// <summary>
        /// Returns the stored procedure's table of outside-repair rows for one estimate item.
        /// </summary>
        public static System.Data.DataTable ListForItem(string ConnectionString, long WO_Estimate_ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.AddWithValue("@wo_estimate_id", WO_Estimate_ID);
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_OutsideRepair_ListForWOItem", command);
            }
        }

        public static System.Data.DataTable ListForWO(string ConnectionString, long WO_ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.AddWithValue("@wo_id", WO_ID);
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_OutsideRepair_ListForWOAll", command);
            }
        }

        /// <summary>
        /// The result starts from ClearStructs' cleared values, and only the first returned row is
        /// used; IsOnPO becomes true only when at least one row comes back.
        /// </summary>
        public static GeneralPOInfo GetPOInfoForItem(string ConnectionString, long WO_OutsideRepair_ID)
        {
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
            command.Parameters.AddWithValue("@id", WO_OutsideRepair_ID);
            System.Data.DataTable table = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_OutsideRepair_GetPOInfoForItem", command);
            GeneralPOInfo info = new GeneralPOInfo();
            ClearStructs.ClearGeneralPOInfo(ref info);
            if (table.Rows.Count > 0)
            {
                System.Data.DataRow row = table.Rows[0];
                info.IsOnPO = true;
                info.Buyer_Name = row["created_by"].ToString();
                info.Date_Arrival = row["date_arrive"].ToString();
                info.Date_Placed = row["date_ordered"].ToString();
                info.PONumber = row["po"].ToString();
                // The quantity is always set to 0 because the procedure's columns are not read for
                // it.
                info.QtyOrdered = 0d;
                info.Ship_Method = row["ship_method"].ToString();
                info.Ship_TrackingNumber = row["tracking_number"].ToString();
                info.Vendor = row["vendor"].ToString();
                info.Vendor_Contact = row["contact"].ToString();
                info.Vendor_Phone = row["phone"].ToString();
            }
            command.Dispose();
            table.Dispose();
            return info;
        }

        /// <summary>
        /// Used right after an insert to find the key of the newest outside-repair row for the
        /// given estimate item.
        /// </summary>
        public static long GetLatestID(string ConnectionString, long WO_Estimate_ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.Add("@fid", System.Data.SqlDbType.BigInt, 8).Value = WO_Estimate_ID;
                return CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_OutsideRepair_LatestID", command);
            }
        }

        /// <summary>
        /// Looks up the row id for an estimate item and vendor pair through
        /// WO_OutsideRepair_GetIDForPOArrive.
        /// </summary>
        public static long GetID_ForServicePO_CheckIn(string ConnectionString, long WO_Estimate_ID, string Vendor)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.AddWithValue("@wo_estimate_id", WO_Estimate_ID);
                command.Parameters.AddWithValue("@vendor", Vendor);
                return CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_OutsideRepair_GetIDForPOArrive", command);
            }
        }

        /// <summary>
        /// Runs for a whole work order at once, outside any loaded record, so an instance holding
        /// one of those rows keeps its old tax flag until it is reloaded.
        /// </summary>
        public static void MakeAllTaxable_OSRLabor(string ConnectionString, long WO_Overview_ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8).Value = WO_Overview_ID;
                CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Estimate_MarkAllTaxable_OSRLabor", command);
            }
        }

        public static void MakeAllTaxable_OSRParts(string ConnectionString, long WO_Overview_ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8).Value = WO_Overview_ID;
                CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Estimate_MarkAllTaxable_OSRParts", command);
            }
        }

        public static string GetAddedByInfo(string ConnectionString, long ID)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8).Value = ID;
                return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_OSR_CREATEDBY", command);
            }
        }

        /// <summary>
        /// Both text parameters are declared as VarChar of size 50, and the procedure records who
        /// received the item and who assigned it.
        /// </summary>
        public static void PullInfo_AssignTech(string ConnectionString, long WO_OSR_ID, string GarnoDorUser, string GivenTo)
        {
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand())
            {
                command.Parameters.Add("@wo_osr_id", System.Data.SqlDbType.BigInt, 8).Value = WO_OSR_ID;
                command.Parameters.Add("@garnodor_user", System.Data.SqlDbType.VarChar, 50).Value = GarnoDorUser;
                command.Parameters.Add("@given_to", System.Data.SqlDbType.VarChar, 50).Value = GivenTo;
                CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_OSR_SetAssignTech", command);
            }
        }
    }
}
