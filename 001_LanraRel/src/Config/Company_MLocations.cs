/*
 * Loads, edits and saves one row of the Company_MLoc table at a time, and offers static lookups
 * over the same table through direct SQL and stored procedures. LoadInfo fills the inherited
 * DataSet by location name or by city, and can insert a blank row first. The typed properties read
 * and write the first row and set IsDirty, and SaveInfo checks the short identifier and then
 * writes changes back through a SqlCommandBuilder. Loading while a record is already loaded saves
 * that record first. When a save changes the company name or the location name, dependent tables
 * are updated and Changed_MultipleLocationCompanyName is raised with the old and new values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using LanraRel.Records;
using LanraRel.Security;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Formatting;

namespace LanraRel.Config
{
    /// <summary>
    /// ds, da, dbString, IsLoaded, IsDirty, WillInsert, WillDelete and the Did... flags are not
    /// declared here and come from EBisGeneral_Record. Every instance property here works on row 0
    /// of ds.Tables[0], so a fill that returns several rows exposes only the first of them.
    /// </summary>
    public class Company_MLocations : EBisGeneral_Record
    {
        /// <summary>
        /// Set true only around the inserting save in LoadInfo and the save in Delete. In both, row
        /// 0 has no usable id: a new row's id is still DBNull and a deleted row can't be read.
        /// SaveInfo therefore skips the short_id checks while it is set.
        /// </summary>
        private bool SkipUniqueCheck;
        /// <summary>
        /// Set once in the constructor. It is handed to TableNameForPKeyGet before an insert and to
        /// CompanyInfo.UpdateLocationDependentInfo when names change.
        /// </summary>
        private string tblName;

        //Event!!
        private ChangedMultipleLocationCompanyName changedMultipleLocationCompanyName;
        /// <summary>
        /// Holds always_use_po_billto as captured at the end of LoadInfo. SaveInfo compares against
        /// it, so the reset of the other locations runs only when the flag differs from its loaded
        /// value.
        /// </summary>
        private bool loadedAlwaysUseForPOs;

        /// <summary>
        /// Raised from SaveInfo with the old company name, new company name, old location name and
        /// new location name, after the dependent tables are updated. The synchronized accessors
        /// serialize subscribing and unsubscribing on this instance.
        /// </summary>
        public event ChangedMultipleLocationCompanyName Changed_MultipleLocationCompanyName
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                changedMultipleLocationCompanyName += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                changedMultipleLocationCompanyName -= value;
            }
        }

        /// <summary>
        /// These two hold the company name and location name as they stood at load or at the last
        /// propagated save. An empty value turns off the matching rename check in SaveInfo, so the
        /// save that inserts a new row never propagates.
        /// </summary>
        private string defCompanyMainCompany = "";
        private string defLocationID = "";

        //Publicly declared globals.
        public bool DoNotUpdateLocations_CompanyNames;

        //Constructor snags the database string to use.
        public Company_MLocations(string ConnectionString)
        {
            // Only the DataSet is created here and the adapter is built on each load. The
            // properties therefore throw until a load has created ds.Tables[0], and SaveInfo
            // returns early until then.
            ds = new DataSet();
            dbString = ConnectionString;

            tblName = "Company_MLoc";
        }

        public void DisposeEverything()
        {
        }

        /// <summary>
        /// Returns false when any location with a different loc_name already uses Identifier, or
        /// when Identifier is empty. For example, if short_id 'NY' is held by 'Boston', checking
        /// for 'Albany' counts 1 and returns false, while checking for 'Boston' itself counts 0 and
        /// returns true. It opens and closes its own connection.
        /// </summary>
        public static bool IsMultipleLocationIDUnique(string ConnectionString, string Identifier, string CurrentMLocName)
        {
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();

            //now we need to see if this ID is taken already for a different MLocation.
            SqlCommand mycmd = new SqlCommand("SELECT count(short_id) FROM Company_MLoc WHERE short_id = @short_id AND loc_name != @loc_name", cn);
            mycmd.Parameters.AddWithValue("@short_id", Identifier);
            mycmd.Parameters.AddWithValue("@loc_name", CurrentMLocName);
            int iCount = Convert.ToInt32(mycmd.ExecuteScalar());
            cn.Close();
            cn.Dispose();

            if (iCount > 0 || Identifier == "")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the string that Company_MLoc_GetIdentifier yields for the location name, through
        /// AccessSP.String_SP.
        /// </summary>
        public static string GetLocationIdentifier(string ConnectionString, string LocationName)
        {
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@loc_name", LocationName);

            return AccessSP.String_SP(ConnectionString, "Company_MLoc_GetIdentifier", mysql);
        }

        public static int GetID(string ConnectionString, string LocationName)
        {
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mysql.Parameters["@loc_id"].Value = LocationName;
            int iID = AccessSP.Int_SP(ConnectionString, "Company_MLoc_GetID", mysql);
            mysql.Dispose();
            mysql = null;
            return iID;
        }

        //Now we have some duplicates...to account for the skipping over of this record
        //in our case we need a new function because now we have a long identifier, not string, because
        //the user might change the name of the record.
        public static bool IsMultipleLocationIDUnique(string ConnectionString, string Identifier, long ID)
        {
            // Runs the same count as the name-based overload but excludes the row by primary key,
            // so a record whose loc_name is being edited still skips itself. ID 0 always yields
            // false. An empty Identifier is not rejected here, because SaveInfo checks for it
            // before calling.
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();

            //now we need to see if this ID is taken already for a different MLocation.
            SqlCommand mycmd = new SqlCommand("SELECT count(short_id) FROM Company_MLoc WHERE short_id = @short_id AND id != @id", cn);
            mycmd.Parameters.AddWithValue("@short_id", Identifier);
            mycmd.Parameters.AddWithValue("@id", ID);
            int iCount = Convert.ToInt32(mycmd.ExecuteScalar());
            cn.Close();
            cn.Dispose();

            if (iCount > 0 || ID == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads by location name into a throwaway instance without creating anything. It returns
        /// '' when no row matched, because the Name getter falls back to empty.
        /// </summary>
        public static string GetCompanyNameFromLocName(string ConnectionString, string loc_name)
        {
            Company_MLocations temp = new Company_MLocations(ConnectionString);
            temp.LoadInfo(loc_name, false, "");
            return temp.Name;
        }

        //Need to determine if this database uses Multiple Company stuff.
        //***Moved to this class 12-1-08 4.00***
        public static bool DoesCompanyHaveMultipleCompanies(string ConnectionString, string MainCompany, bool IsProXL)
        {
            Company_MLocations m = new Company_MLocations(ConnectionString);
            m.Load(MainCompany);
            // The returned value is exactly what VersionPermissions.IsMComp_MainCompany reports
            // for MainCompany and IsProXL.
            if (VersionPermissions.IsMComp_MainCompany(ConnectionString, MainCompany, IsProXL) == true)
            {
                return true;
            }
            return false;
        }
        
        //These are really quick, because they're such small tables!
        public static DataTable ListAllCompanies(string ConnectionString)
        {
            // Returns the Company_MLoc_GetLocationNames table as AccessSP hands it back, with no
            // filtering.
            SqlCommand mysql = new SqlCommand();
            return AccessSP.Table_SP(ConnectionString, "Company_MLoc_GetLocationNames" , mysql);
        }

        public static DataTable ListAllCompanies(string ConnectionString, string LocationNotToShow)
        {
            SqlCommand mysql = new SqlCommand();
            // Works on a copy, so rows can be removed without touching the table that AccessSP
            // returned.
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Company_MLoc_GetLocationNames", mysql).Copy();
            mysql.Dispose();
            mysql = null;
            bool bCont = true;
            // Compares column 0 case-insensitively, removes the first match and then stops. For
            // example, 'north' hides 'North', but a second 'NORTH' row would stay. With no match,
            // the full list is returned.
            for (int i = 0; i < dt.Rows.Count && bCont != false; i++)
            {
                if (dt.Rows[i][0].ToString().ToLower() == LocationNotToShow.ToLower())
                {
                    dt.Rows.RemoveAt(i);
                    bCont = false;
                }
            }
            return dt;
        }


        /// <summary>
        /// Returns location id and company id, in that order, from the first row of GetLocCompIDs.
        /// Each one stays 0 when there are no rows or when its column doesn't convert to an
        /// integer, such as an empty string.
        /// </summary>
        public static int[] GetLocationAndCompanyIDs(string ConnectionString, string LocationName, string CompanyName)
        {
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mysql.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            mysql.Parameters["@loc_id"].Value = LocationName;
            mysql.Parameters["@company_name"].Value = CompanyName;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "GetLocCompIDs", mysql).Copy();
            mysql.Dispose();
            mysql = null;

            int[] IDs = { 0, 0 };
            if (dt.Rows.Count > 0)
            {
                //try numbers, otherwise will be string.
                try
                {
                    IDs[0] = Convert.ToInt32(dt.Rows[0][0]);
                }
                catch (Exception)
                {
                    //it was the empty string.
                }

                try
                {
                    IDs[1] = Convert.ToInt32(dt.Rows[0][1]);
                }
                catch (Exception)
                {
                    //it was the empty string.
                }
            }

            dt.Dispose();
            dt = null;

            return IDs;
        }

        //Load, because we only have one function call.
        public void Load(string val)
        {
            LoadInfo(val, false, "");
        }

        /// <summary>
        /// With CreateIfNotExist true, a location that doesn't exist is inserted as a blank row
        /// carrying only loc_name.
        /// </summary>
        public void Load(string val, bool CreateIfNotExist)
        {
            LoadInfo(val, CreateIfNotExist, "");
        }

        /// <summary>
        /// Fills every row whose city matches, but the properties expose only the first. No row is
        /// created when none match.
        /// </summary>
        public void Load_ByCity(string city)
        {
            LoadInfo("", false, city);
        }

        /// <summary>
        /// This is the shared loader behind Load, Load_ByCity and AddNew. It saves and clears any
        /// loaded record, refills ds by name or city, can insert a blank row, and then records the
        /// names and PO flag that SaveInfo later compares against. If the pending record has an
        /// empty or duplicate short_id, the implicit save throws and the new load never runs.
        /// </summary>
        private void LoadInfo(string sval, bool CreateIfNotExist, string city)
        {
            //If we have a current session of this object open, then we need to save and reset!
            if (IsLoaded)
            {
                // Saving before ds.Clear keeps unsaved edits from being discarded silently. The
                // baselines are reset so the next record's values are captured fresh below.
                SaveInfo();
                ds.Clear();
                defCompanyMainCompany = "";
                defLocationID = "";
            }

            //Needed for events.
            JustLoadedRecord();

            // A new adapter is built on every load. Its SELECT text is what lets the
            // SqlCommandBuilder in SaveInfo derive the insert, update and delete commands.
            da = new SqlDataAdapter("", dbString);
            //This time we're using the straight SQL DATAADAPTER and are executing SP from it.
            da.SelectCommand.CommandType = CommandType.Text;
            // An empty city selects the lookup by loc_name, so Load_ByCity('') behaves like
            // Load('').
            if (city == "")
            {
                da.SelectCommand.CommandText = "SELECT * FROM Company_MLoc WHERE loc_name = @loc_name";
                da.SelectCommand.Parameters.AddWithValue("@loc_name", sval);
            }
            else
            {
                da.SelectCommand.CommandText = "SELECT * FROM Company_MLoc WHERE city = @city";
                da.SelectCommand.Parameters.AddWithValue("@city", city);
            }
            // The first Fill creates ds.Tables[0]; later loads refill the table that was cleared
            // above.
            da.Fill(ds);

            //Data Loaded.
            IsLoaded = true;

            //Do we need to add a new record?
            if (ds.Tables[0].Rows.Count == 0)
            {
                // Only lookups by name can reach this branch, because Load_ByCity always passes
                // false.
                if (CreateIfNotExist)
                {
                    //Now add a new record.
                    SkipUniqueCheck = true;

                    //Let's Code In A Class That Sets Everything To A Default (Or Blank)
                    SetFieldtoBlank Clean = new SetFieldtoBlank();
                    DataRow NewRow = ds.Tables[0].NewRow();
                    // Starts at column 1, so the auto id column 0 is left alone. With 5 columns,
                    // loopTo is 4, ii runs 0 to 3 and i runs 1 to 4, which covers every column
                    // except the id.
                    for (int ii = 0, loopTo = ds.Tables[0].Columns.Count - 1; ii < loopTo; ii++) // skip over the id column...that is auto
                    {
                        int i = 0;
                        i = ii + 1;
                        Clean.SetField(ds, NewRow, i);
                    }

                    //Fill in the Name
                    NewRow["loc_name"] = sval;

                    //Add That New Row In
                    ds.Tables[0].Rows.Add(NewRow);

                    //Save It
                    IsDirty = true;
                    // With WillInsert set, SaveInfo attaches OnRowUpdated and copies NewPKeyVal
                    // into the id. SkipUniqueCheck is already true, so the still-null id is never
                    // converted. Both baselines are still '', so no rename propagation runs.
                    WillInsert = true;
                    SaveInfo();
                    FoundRecord = true;
                    DidAdd = true;
                    SkipUniqueCheck = false;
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

            //All Done!
            IsDirty = false;

            // Snapshot taken after a load or an insert, which SaveInfo uses to detect renames and
            // a newly set PO bill-to flag. When nothing was found, these read as '', '' and false.
            defCompanyMainCompany = Name;
            defLocationID = Loc_name;
            loadedAlwaysUseForPOs = Always_UseThisAddress_ForPOBillTo;
        }

        /// <summary>
        /// Runs in this order: guards, short_id validation unless skipped, then, only when IsDirty,
        /// the adapter update, the key copy for inserts, rename propagation and the PO flag reset.
        /// Validation runs even when nothing is dirty, so an empty or duplicate short_id throws
        /// even if no field changed.
        /// </summary>
        public void SaveInfo()
        {
            if (ds.Tables.Count == 0)
            {
                return;
            }

            if (SkipUniqueCheck == false)
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                if (Short_id == "")
                {
                    //Error: "Please enter in a Short Per-User ID".
                    throw new ApplicationException("db200");
                }

                // Uses the id overload so the current row excludes itself, even if its loc_name
                // was edited since loading.
                if (IsMultipleLocationIDUnique(dbString, Short_id, Convert.ToInt64(ds.Tables[0].Rows[0]["id"])) == false)
                {
                    //Error: "The short identifier is not unique.  Please choose another one."
                    throw new ApplicationException("db200");
                }
            }

            //If the data changed, then update it.
            if (IsDirty)
            {
                // The builder derives its commands from da's SELECT and must exist before Update
                // runs.
                SqlCommandBuilder mycmd = new SqlCommandBuilder(da);

                if (WillInsert)
                {
                    //Official for the class.  (We'll need it for the custom constructor command that evaluates if it just hit an insert.)
                    TableNameForPKeyGet = tblName;

                    // The handler is attached only for this save and is removed in the WillInsert
                    // block at the end. cn keeps the builder's connection so that block can close
                    // it.
                    da.RowUpdated += OnRowUpdated;
                    cn = mycmd.GetUpdateCommand().Connection;
                }

                bool bDel = WillDelete; // just a dummy to call the property
                // GetChanges returns null when no row has pending changes. In that case, a dirty
                // flag without any real change skips the update, the rename checks and the PO
                // reset.
                DataSet dschanges = ds.GetChanges();
                if (dschanges != null)
                {
                    // Update runs on the change copy, so the rows in ds are marked unchanged only
                    // by AcceptChanges below. An exception here propagates with IsDirty still
                    // true.
                    da.Update(dschanges);
                    DidSave = true;

                    if (WillInsert)
                    {
                        //A New Key Needs To Be Assigned.
                        ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                    }
                    // Accepting after the key is assigned keeps that assignment from showing up as
                    // a pending edit on the next save.
                    ds.AcceptChanges();

                    // Deleted rows can't be read, so all name and flag handling is skipped for
                    // deletes. Among the renames, a company-name change is propagated only when
                    // DoNotUpdateLocations_CompanyNames is false, while a location-name change is
                    // propagated regardless of that flag.
                    if (WillDelete == false)
                    {
                        //We MUST update elsewhere the name and the ID.
                        if ((DoNotUpdateLocations_CompanyNames == false &&
                            defCompanyMainCompany != "" &&
                            defCompanyMainCompany != Name) ||
                            (defLocationID != "" &&
                            defLocationID != Loc_name))
                        {
                            //we will replace the id and/or the company name elsewhere so need to update those fields in other tables.
                            CompanyInfo.UpdateLocationDependentInfo(dbString, tblName, defCompanyMainCompany, Name, defLocationID, Loc_name);

                            //Send Event.
                            try
                            {
                                // The delegate is null when nothing is subscribed. Invoking it
                                // then throws NullReferenceException, which the catch below treats
                                // as nothing to notify.
                                changedMultipleLocationCompanyName(defCompanyMainCompany, Name, defLocationID, Loc_name);
                            }
                            catch (NullReferenceException)
                            {
                                // we got a null, meaning no event handlers are attached.  No problem.
                            }

                            //Update!  Only if we are saving and not deleting.
                            defCompanyMainCompany = Name;
                            // Moving the baselines forward stops a second save from propagating
                            // the same rename again. For example, after 'Main' became 'North',
                            // defLocationID is 'North', so the next save compares against 'North'.
                            defLocationID = Loc_name;
                        }

                        //If need be, update anyone else that's not this location.
                        if (loadedAlwaysUseForPOs != Always_UseThisAddress_ForPOBillTo)
                        {
                            // Only switching the flag on triggers the reset; switching it off
                            // leaves the other locations as they are. The comparison is against
                            // the value captured at load.
                            if (Always_UseThisAddress_ForPOBillTo)
                            {
                                //We need to set all the others to zero because of this "just checked one!".
                                string tem = "UPDATE Company_MLoc SET always_use_po_billto = 0 WHERE id <> " + ds.Tables[0].Rows[0]["id"].ToString();
                                // Clears always_use_po_billto on every other location, which
                                // leaves this one as the only location with the flag set. The id
                                // comes from the row, which for an insert was just given
                                // NewPKeyVal.
                                AccessSP.Manual_Query(dbString, tem, null);
                            }
                        }
                    }
                }

                if (WillInsert)
                {
                    // Detaches the insert-only handler, closes the builder's connection, and moves
                    // the record from pending insert to inserted.
                    da.RowUpdated -= OnRowUpdated;
                    cn.Close();
                    WillInsert = false;
                    DidInsert = true;
                }

                IsDirty = false;
                // The skip flag covers only one dirty save. Callers must set it again before each
                // save that should leave company names in other tables untouched.
                DoNotUpdateLocations_CompanyNames = false;
            }
            else
            {
                //If no data changed, no big deal...don't save it.
            }
        }

        /// <summary>
        /// An empty string is ignored. Otherwise the name is loaded and a blank row is inserted if
        /// none exists, after any loaded record is saved.
        /// </summary>
        public void AddNew(string val)
        {
            if (val.Length > 0)
            {
                LoadInfo(val, true, "");
            }
        }

        /// <summary>
        /// Needs a loaded row, because row 0's id is read first and that read throws when the
        /// lookup found nothing.
        /// </summary>
        public void Delete()
        {
            long iID = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);

            DidInsert = false;
            WillInsert = false;
            WillDelete = true;

            // Marks the row for the adapter's delete command. SkipUniqueCheck keeps SaveInfo from
            // reading short_id and id from the deleted row, and WillDelete keeps it out of the
            // rename and PO flag code.
            ds.Tables[0].Rows[0].Delete();
            IsDirty = true;
            SkipUniqueCheck = true;
            SaveInfo();
            SkipUniqueCheck = false;
            IsDirty = false;

            DidDelete = true;
        }

        //Now for the properties.
        public string Loc_name
        {

            // Getters of this kind return '' when no row was loaded, and a DBNull value becomes ''
            // through ToString.
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["loc_name"].ToString();
                }
            }

            set
            {
                // Setters of this kind write to row 0 with no row check, so setting a value before
                // a successful load or create throws. The length is checked before trimming: 50 or
                // more is rejected, so 'East ' passes as length 5 and is stored as 'East'.
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["loc_name"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Name
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["name"].ToString();
                }
            }

            set
            {
                // Accepts up to 99 characters. SaveInfo compares the new name with the loaded
                // company name and, unless DoNotUpdateLocations_CompanyNames is set, pushes it to
                // the dependent tables.
                if (value.Length >= 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["name"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Address
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["address"].ToString();
                }
            }

            set
            {
                // This check uses '>', so exactly 100 characters pass. Address2, Address3, the
                // three ship address fields and Faa use the same limit.
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["address"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Address2
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["address2"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["address2"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        public string Address3
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["address3"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["address3"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Ship_address
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["ship_address"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["ship_address"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Ship_address2
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["ship_address2"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["ship_address2"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Ship_address3
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["ship_address3"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["ship_address3"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Ship_zip
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["ship_zip"].ToString();
                }
            }

            set
            {
                // Allows 50 characters, one more than Zip, because this check uses '>'.
                if (value.Length > 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["ship_zip"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string City
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["city"].ToString();
                }
            }

            set
            {
                // Accepts at most 49 characters. The stored city is also what Load_ByCity matches
                // against.
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["city"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string TaxID
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["tax_id"].ToString();
                }
            }

            set
            {
                // Accepts at most 49 characters, the same as TaxID_Name, State, Zip, Phone, Fax,
                // Email and Country.
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["tax_id"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string TaxID_Name
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["tax_id_name"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["tax_id_name"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string State
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["state"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["state"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Zip
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["zip"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["zip"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Phone
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["phone"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["phone"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Fax
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["fax"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["fax"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Phone_OTC
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["phone_otc"].ToString();
                }
            }

            set
            {
                // Accepts up to 19 characters, a tighter limit that Fax_OTC shares.
                if (value.Length >= 20)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["phone_otc"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Fax_OTC
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["fax_otc"].ToString();
                }
            }

            set
            {
                if (value.Length >= 20)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["fax_otc"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Email
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["email"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["email"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Email_OTC
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["email_otc"].ToString();
                }
            }

            set
            {
                // Accepts up to 150 characters, the same as Email_PO, which is three times the
                // plain Email limit.
                if (value.Length > 150)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["email_otc"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Email_PO
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["email_po"].ToString();
                }
            }

            set
            {
                if (value.Length > 150)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["email_po"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Faa
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["faa"].ToString();
                }
            }

            set
            {
                if (value.Length > 100)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["faa"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Country
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["country"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["country"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public bool Show_country
        {

            // A DBNull value makes Convert.ToBoolean throw InvalidCastException. The catch then
            // writes false into the row without setting IsDirty and returns false, so the repair
            // reaches the database only with a later dirty save. With no row, false is returned
            // before the row is touched.
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_country"]);
                    }
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["show_country"] = false; // to fix the error in case they just upgraded.
                    return false;
                }
            }

            set
            {
                // Any bool is stored directly, with no validation.
                ds.Tables[0].Rows[0]["show_country"] = value;
                IsDirty = true;
            }
        }

        public bool Always_UseThisAddress_ForPOBillTo
        {

            // Handles DBNull the same way as Show_country. LoadInfo reads this value into
            // loadedAlwaysUseForPOs.
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["always_use_po_billto"]);
                    }
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["always_use_po_billto"] = false; // to fix the error in case they just upgraded.
                    return false;
                }
            }

            set
            {
                // Setting true affects the other locations only when SaveInfo runs and clears the
                // flag on all of them.
                ds.Tables[0].Rows[0]["always_use_po_billto"] = value;
                IsDirty = true;
            }
        }

        public string Short_id
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["short_id"].ToString();
                }
            }

            set
            {
                // Accepts up to 9 characters. SaveInfo separately rejects an empty value or one
                // already used under another id.
                if (value.Length >= 10)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["short_id"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Serial
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["serial"].ToString();
                }
            }

            set
            {
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["serial"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public string Serial_ExtraCompanies
        {

            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                else
                {
                    return ds.Tables[0].Rows[0]["serial_mcomp"].ToString();
                }
            }

            set
            {
                // Stored in the serial_mcomp column, with the same 49-character limit as Serial.
                if (value.Length >= 50)
                {
                    //Error: "Your entry is too long.  Please choose another name."
                    throw new ApplicationException("ui101");
                }
                else
                {
                    ds.Tables[0].Rows[0]["serial_mcomp"] = value.Trim();
                    IsDirty = true;
                }
            }
        }

        public int Extra_Companies
        {

            get
            {
                // A DBNull value makes Convert.ToInt32 throw InvalidCastException. The getter then
                // stores 0 in the row without setting IsDirty and returns 0. Any other exception
                // type from the conversion propagates.
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToInt32(ds.Tables[0].Rows[0]["extra_comp"]);
                    }
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["extra_comp"] = 0;
                    return 0;
                }
            }

            set
            {
                //Try Conversion to Int32
                if (IsNumeric(value) == false)
                {
                    //Error: "Please enter in a valid, numeric quantity."
                    throw new ApplicationException("ui102");
                }
                else
                {
                    ds.Tables[0].Rows[0]["extra_comp"] = value;
                    IsDirty = true;
                }
            }

        }

        public int Time_Clock_Adjustment
        {

            get
            {
                // Handles DBNull in time_clock_adjust the same way Extra_Companies handles
                // extra_comp.
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToInt32(ds.Tables[0].Rows[0]["time_clock_adjust"]);
                    }
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["time_clock_adjust"] = 0;
                    return 0;
                }
            }

            set
            {
                //Try Conversion to Int32
                if (IsNumeric(value) == false)
                {
                    //Error: "Please enter in a valid, numeric quantity."
                    throw new ApplicationException("ui102");
                }
                else
                {
                    ds.Tables[0].Rows[0]["time_clock_adjust"] = value;
                    IsDirty = true;
                }
            }

        }

        public static string GetFullAddressInfo(string ConnectionString, string LocationID)
        {
            // Loads the location by name into a fresh instance, so no other record gets saved on
            // the way, and formats its address fields. Returns '' when no location matched.
            string FullAddress = "";

            //Let's grab the correct stuff...
            Company_MLocations m = new Company_MLocations(ConnectionString); // for the company address
            m.Load(LocationID);
            if (m.DidFindRecord)
            {
                FullAddress = Formatting.MakeFullAddressInfo(m.Name, m.Address, m.Address2, m.Address3, m.City, m.State, m.Zip, m.Country, m.Show_country);
            }

            return FullAddress;
        }

        public static string[] GetDefaultBillingCompany_ForPOs_ProXXL(string ConnectionString)
        {
            // Returns the first two columns of the first row from
            // Company_MLoc_AlwaysUsePOBillTo_XXL as strings, or two empty strings when no rows
            // come back. Any further rows are ignored.
            string[] retstr = { "", "" };

            SqlCommand mysql = new SqlCommand();

            // first see if there is a company location marked as default.
            DataTable temp = AccessSP.Table_SP(ConnectionString, "Company_MLoc_AlwaysUsePOBillTo_XXL", mysql);
            mysql.Dispose();
            mysql = null;

            if (temp.Rows.Count > 0)
            {
                retstr[0] = temp.Rows[0][0].ToString();
                retstr[1] = temp.Rows[0][1].ToString();
            }

            temp.Dispose();
            temp = null;

            return retstr;
        }
    }
}
