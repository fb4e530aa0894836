/*
 * Wraps one row of the Aircraft_Appliances table in a DataSet so that callers can edit an
 * appliance's fields through properties and write them back. LoadInfo fills ds through a stored
 * procedure by id, saving any pending edits first, and can create and insert a blank row for a
 * registration number. SaveInfo pushes the DataSet's changes through a SqlCommandBuilder and
 * raises the inserted, deleted or updated event. Inserts rely on static members of
 * EBisGeneral_Record (connection string, table name, new key value and connection), so the key
 * read back after an insert comes from that shared state. Static helpers list, delete and
 * duplicate appliances by registration number.
 */
using System;
using System.Data;

using LanraRel;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
    public class Aircraft_Appliances : EBisGeneral_Record
    {
        /// <summary>
        /// Raised from SaveInfo after a successful write; each call is wrapped in a
        /// NullReferenceException catch, so an event with no subscriber is skipped.
        /// </summary>
        public event InsertedRecord Inserted_Record;
        public event UpdatedRecord Updated_Record;
        public event DeletedRecord Deleted_Record;

        /// <summary>
        /// Table name handed to the base class when an insert needs the new primary key.
        /// </summary>
        string tblName;

        public Aircraft_Appliances(string ConnectionString)
        {
            ds = new DataSet();
            // dbString is set through the class name, so constructing any record with another
            // connection string changes it for all records sharing that base.
            EBisGeneral_Record.dbString = ConnectionString;
            tblName = "Aircraft_Appliances";
            // Hooks the base class's force-save delegates to reload this record by PrimaryKey and
            // to call SaveInfo.
            ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
            SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
        }

        public void DisposeEverything()
        {
            tblName = "";
            tblName = null;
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


        #region Load Information

        /// <summary>
        /// Loads by id only; a missing id leaves FoundRecord false and adds nothing.
        /// </summary>
        public void Load(long id)
        {
            LoadInfo(id, "", false);
        }

        private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
        {
            // Unsaved edits of the previous record are written before ds is emptied, so switching
            // records does not drop them; CancelUpdate clears IsDirty first precisely to make this
            // save do nothing.
            if (IsLoaded)
            {
                this.SaveInfo();
                this.ds.Clear();
            }
            JustLoadedRecord();

            // The adapter is built once and reused; later loads only clear the parameters before
            // @id is added again.
            if (da == null)
            {
                da = new System.Data.SqlClient.SqlDataAdapter("", EBisGeneral_Record.dbString);
            }
            else
            {
                da.SelectCommand.Parameters.Clear();
            }

            // SETUP THE ADAPTER
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "Aircraft_Appliances_ID";
            da.SelectCommand.Parameters.Add("@id",System.Data.SqlDbType.BigInt,8,"id");
            da.SelectCommand.Parameters["@id"].Value = lval;

            // Fill also brings the column schema, so an empty result still leaves a table whose
            // columns the create branch can build a row from.
            da.Fill(ds);
            IsLoaded = true;

            if (ds.Tables[0].Rows.Count == 0)
            {
                if (CreateIfNotExist)
                {
                    // ADD THE RECORD
                    SetFieldtoBlank sfb = new SetFieldtoBlank();
                    DataRow nrow = ds.Tables[0].NewRow();
                    int i = 0;
                    int numCols = ds.Tables[0].Columns.Count;
                    // Columns from index 1 on are blanked through SetFieldtoBlank; column 0 is
                    // left as NewRow set it.
                    for (i = 1; i < numCols; i++)
                    {
                        sfb.SetField(ds, nrow, i);
                    }
                    // The registration number is the only value supplied; for example
                    // AddNew("N123") inserts a row whose nnumber is N123 and whose other columns
                    // are blank.
                    nrow["nnumber"] = sval;
                    ds.Tables[0].Rows.Add(nrow);
                    IsDirty = true;
                    WillInsert = true;
                    // The new row is saved at once, so it exists in the database before the caller
                    // edits it, and the id that SaveInfo writes back becomes PrimaryKey.
                    this.SaveInfo();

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
            // Cleared on the create path too, because SaveInfo has already written the row.
            IsDirty = false;
            // Keeps the id that was asked for, 0 for a created row, which is why AddNew replaces
            // it with PrimaryKey afterwards.
            loadedValue = lval;
        }

        #endregion

        #region SaveInfo Methods

        /// <summary>
        /// Does nothing unless a setter, Delete, the create path or a caller set IsDirty.
        /// </summary>
        public void SaveInfo()
        {
            if (IsDirty)
            {
                bool HadChanges = false;
                // The command builder derives insert, update and delete commands from the
                // adapter's select; it is disposed at the end of every dirty save.
                System.Data.SqlClient.SqlCommandBuilder cb = new System.Data.SqlClient.SqlCommandBuilder(da);

                if (WillInsert)
                {
                    // For inserts the base class's OnRowUpdated handler is attached and given the
                    // table name and the update command's connection; both are released again once
                    // the insert event has fired.
                    EBisGeneral_Record.TableNameForPKeyGet = tblName;
                    da.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);

                    EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
                }

                // GetChanges returns null when nothing changed, so a dirty flag without real edits
                // skips the update and raises no event.
                DataSet tmp = ds.GetChanges();
                if (tmp != null)
                {
                    HadChanges = true;
                    try
                    {
                        da.Update(tmp);
                        DidSave = true;

                        if (WillInsert)
                        {
                            // The inserted row takes its key from EBisGeneral_Record.NewPKeyVal;
                            // only Rows[0] is set, since the record holds a single row.
                            ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
                        }
                        // Marks the rows unchanged so the next GetChanges starts empty.
                        ds.AcceptChanges();
                    }
                    catch (System.Data.DBConcurrencyException concurEx)
                    {
                        // IsDirty is cleared first; an update that touched no row goes to the base
                        // class's ForceSave, a failed delete becomes ApplicationException "db669",
                        // and any other concurrency error is rethrown with its message and stack
                        // trace.
                        IsDirty = false;
                        if (concurEx.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                        {
                            ForceSave();
                        }
                        else
                        {
                            if (concurEx.Message.IndexOf("DeleteCommand") >= 0)
                            {
                                throw new ApplicationException("db669");
                            }
                            else
                            {
                                throw new ApplicationException("Error Saving Appliances" + Environment.NewLine + concurEx.Message + Environment.NewLine + concurEx.StackTrace);
                            }
                        }
                    }
                }// END IF (the DataSet had changes)

                if (HadChanges)
                {
                    if (WillInsert)	// If were marked as insert, then cause our event to fire
                    {
                        da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                        EBisGeneral_Record.cn.Close();
                        WillInsert = false;
                        DidInsert = true;
                        try { Inserted_Record(EBisGeneral_Record.NewPKeyVal); }
                        catch (NullReferenceException) { }
                    }
                    else if (WillDelete)
                    {
                        WillDelete = false;
                        // Reports the key that Delete stored in NewPKeyVal before removing the
                        // row.
                        try { Deleted_Record(EBisGeneral_Record.NewPKeyVal); }
                        catch (NullReferenceException) { }
                    }
                    else
                    {
                        // The update event reads the key from the row itself.
                        try { Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"])); }
                        catch (NullReferenceException) { }
                    }
                }// END IF (the DataSet had changes)
                cb.Dispose(); cb = null;
                if (tmp != null) { tmp.Dispose(); tmp = null; }
                IsDirty = false;
            }// END if (IsDirty)
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// An empty registration number does nothing; otherwise LoadInfo is asked for id 0 and,
        /// when no row has that id, creates and inserts one.
        /// </summary>
        public void AddNew(string RegistrationNumber)
        {
            if (RegistrationNumber.Length > 0)
            {
                // CREATE A NEW RECORD AND SET IT TO THE LOADED INFORMATION
                LoadInfo(0, RegistrationNumber, true);
                loadedValue = PrimaryKey;
            }
        }

        public void Delete()
        {
            // The id goes into the shared NewPKeyVal so SaveInfo's delete event can report it, and
            // into a local for DidDeleteRecord, because the row is gone after the save.
            EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long tmpPKeyVal = EBisGeneral_Record.NewPKeyVal;

            DidInsert = false;
            WillInsert = false;
            WillDelete = true;
            ds.Tables[0].Rows[0].Delete();
            IsDirty = true;
            SaveInfo();
            IsDirty = false;    // safe way so when destructor is called it does not try to save info again

            this.DidDeleteRecord(tmpPKeyVal);
        }

        /// <summary>
        /// Clearing IsDirty first makes the save inside LoadInfo do nothing, so edits are dropped
        /// and the row is read again by the id last loaded.
        /// </summary>
        public void CancelUpdate()
        {
            IsDirty = false;
            Load(loadedValue);
        }

        #endregion

        /// <summary>
        /// Returns the table that the Aircraft_Appliances_ListAll procedure gives for the
        /// registration number.
        /// </summary>
        public static DataTable ListAllAppliances(string ConnectionString, string RegistrationNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@nnumber", RegistrationNumber);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Aircraft_Appliances_ListAll", cmd);
            cmd.Dispose(); cmd = null;
            return dt;
        }

        public static void Delete(string ConnectionString, string RegNum)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@nnumber", RegNum);
            AccessSP.NonQuery(ConnectionString, "Aircraft_Appliances_Delete", cmd);
            cmd.Dispose(); cmd = null;
        }

        #region Record Properties

        /// <summary>
        /// Getters return an empty string before a load or when no row was found. Setters need a
        /// loaded row, throw ui100 when the record is locked and ui101 when too long, and check
        /// length before trimming, so 50 characters are rejected even if trimming would shorten
        /// them; 49 is the longest accepted.
        /// </summary>
        public string RegistrationNumber
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["nnumber"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["nnumber"] = value.Trim();
                IsDirty = true;
            }
        }
        public string ApplianceName
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["name"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["name"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Manufacturer
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["man"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["man"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Model
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["model"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["model"] = value.Trim();
                IsDirty = true;
            }
        }
        public string PartNumber
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["part_number"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["part_number"] = value.Trim();
                IsDirty = true;
            }
        }
        public string SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["serial"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (value.Length >= 50) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["serial"] = value.Trim();
                IsDirty = true;
            }
        }
        public string StationAndWeight
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["station_weight"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                // This field accepts up to 100 characters, unlike the other text fields above.
                if (value.Length > 100) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["station_weight"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Notes
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return ds.Tables[0].Rows[0]["notes"].ToString();
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                // Notes accepts anything shorter than 1073741823 characters.
                if (value.Length >= 1073741823) { throw new ApplicationException("ui101"); }
                ds.Tables[0].Rows[0]["notes"] = value.Trim();
                IsDirty = true;
            }
        }
        public string LastUpdate
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                // Date text is read and written through LoadSaveDate instead of the row directly.
                return LoadSaveDate.GetDate(ds, 0, "last_update");
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                LoadSaveDate.SetDate(ds, 0, "last_update", value);
                IsDirty = true;
            }
        }
        public string DateDue
        {
            get
            {
                if (ds.Tables.Count == 0) { return ""; }
                if (ds.Tables[0].Rows.Count == 0) { return ""; }
                return LoadSaveDate.GetDate(ds, 0, "date_due");
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                LoadSaveDate.SetDate(ds, 0, "date_due", value);
                IsDirty = true;
            }
        }
        public Single TimeDue 
        {
            get
            {
                // A value Convert.ToSingle cannot cast, such as DBNull, is replaced by 0 in the
                // row itself and 0 is returned; the row changes without IsDirty being set, so that
                // 0 reaches the database only with a later dirty save.
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    if (ds.Tables[0].Rows.Count == 0) { return 0; }
                    return Convert.ToSingle(ds.Tables[0].Rows[0]["time_due"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["time_due"] = 0;
                    return 0;
                }
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
                ds.Tables[0].Rows[0]["time_due"] = value;
                IsDirty = true;
            }
        }
        public Single Cycles
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    if (ds.Tables[0].Rows.Count == 0) { return 0; }
                    return Convert.ToSingle(ds.Tables[0].Rows[0]["cycles"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["cycles"] = 0;
                    return 0;
                }  
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
                ds.Tables[0].Rows[0]["cycles"] = value;
                IsDirty = true;
            }
        }
        public Single Landings
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    if (ds.Tables[0].Rows.Count == 0) { return 0; }
                    return Convert.ToSingle(ds.Tables[0].Rows[0]["landings"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["landings"] = 0;
                    return 0;
                }  
            }
            set
            {
                if (IsLocked) { throw new ApplicationException("ui100"); }
                if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
                ds.Tables[0].Rows[0]["landings"] = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns 0 when no table is loaded or the id cannot be cast, such as a DBNull id.
        /// </summary>
        public long PrimaryKey
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0) { return 0; }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                }
                catch (InvalidCastException)
                {
                    return 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies the appliances of one registration number to another, in id order. Each pass
        /// calls Load(0), which empties ds while its schema stays, so the fresh row built from
        /// GetActualDataTable is the only row and SaveInfo inserts just that row, as long as no
        /// record has id 0.
        /// </summary>
        public static void DuplicateAppliances(string ConnectionString, string Original_RegNumber, string New_RegNumber)
        {
            string sql = "SELECT * FROM Aircraft_Appliances WHERE nnumber = @nnumber ORDER BY id ASC";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            cmd.Parameters["@nnumber"].Value = Original_RegNumber;
            DataTable dt_src = AccessSP.Manual_Query_DataSet(ConnectionString, sql, cmd).Tables[0];
            cmd.Dispose(); cmd = null;
            sql = "";
            sql = null;

            Aircraft_Appliances da = new Aircraft_Appliances(ConnectionString);
            for (int i = 0; i < dt_src.Rows.Count; i++)
            {
                da.Load(0);
                DataRow nrow = da.GetActualDataTable().NewRow();
                // id and nnumber are not copied, so the database assigns a new key and the new
                // registration number is set on the next line.
                CopyDataTable_Row.CopyData_IgnoreErrors(dt_src.Rows[i], nrow, "id", "nnumber", "", "", "");
                nrow["nnumber"] = New_RegNumber;
                da.GetActualDataTable().Rows.Add(nrow);
                // Setting WillInsert and IsDirty directly makes SaveInfo take the insert path with
                // its new-key handling; this local instance has no subscribers, so the insert
                // events are skipped.
                da.WillInsert = true;
                da.IsDirty = true;
                da.SaveInfo();
            }
            da.Dispose_Everything(); da = null;
            dt_src.Dispose(); dt_src = null;
        }
    }

}
