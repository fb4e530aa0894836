#region Using directives

using LanraRel.Reports;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using CalvaTia.Records;

#endregion

namespace LanraRel.Records.Vendors
{
	/*
		TABLE Vendors
		-------------
		id		- bigint - IDENTITY SET number
		vendor - varchar - of Vendor, NOT NULL
	*/

	/// <summary>
	/// Summary description for Vendor.
	/// </summary>
	public class Vendor
		: EBisGeneral_Record
	{
		#region Internal Interface

		/// <summary>
		/// Edit, create and delete checks and all transaction logging in this class go through this
		/// object.
		/// </summary>
		private LanraRel.Security.Security_Base objSec = null;

		#endregion

		#region External Interface

		// Database stuff
		string tblName = null;		// table name or view name this class is for
		/// <summary>
		/// The name as last loaded or saved; SaveInfo compares VendorName with it to detect a
		/// rename.
		/// </summary>
		string loadedName = "";

		// Events
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;
		public event GeneralDelegate Currency_Changed;

		// Constructor which creates the connection for us
		public Vendor(string ConnectionString, string UserName)
		{
			// create small dataset to be connected to adata table in the database
			ds = new DataSet();

			// Set up the connection information for the child classes
			dbString = ConnectionString;

			// Get UserID for saving last modified information
			this.Set_UserID(UserName);

			// Security_Base returns roll-ups of rights for the Class names that it's passed.
			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterVendors);

            tblName = "Vendors";
            Set_ForNavigation("Vendors", "vendor");

			// Navigation requests load the record by id, which saves any pending edits on the
			// current record first.
			Navigate_ToRecord += new NavigateToRecord(this.Goto_Navigate_ToRecord);

            // declare the method that is going to get called if the database was changed
            this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            // These two handlers let the base class reload this record by PrimaryKey and save it
            // through SaveInfo when a save is forced.
            this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Put a Using attribute in the UsingState for any class
		/// which will free up all object resources and sets the
		/// object to null.
		/// </summary>
		public void DisposeEverything()
		{
            tblName = "";
			tblName = null;
            loadedName = "";
			loadedName = null;

			// After this objSec is null. The rights properties, the edit checks in the setters and
			// the logging in LoadInfo and SaveInfo then throw NullReferenceException on this
			// instance.
			if (objSec != null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}
            
			Dispose_Everything();
		}

        /// <summary>
        /// Reloads data from database if database has
        /// been changed for this record
        /// </summary>
        private void ReloadInfoForForceSave()
        {
            // With no row loaded PrimaryKey is 0, which LoadInfo treats as a lookup by an empty
            // name.
            Load(PrimaryKey);
        }

        /// <summary>
        /// Saves info to database if database has
        /// been changed for this record
        /// </summary>
        private void SaveInfoForForceSave()
        {
            SaveInfo();
        }

        /// <summary>
        /// Request that this control Navigate to this record
        /// </summary>
        private void Goto_Navigate_ToRecord(long id)
        {
            Load(id);
        }

        /// <summary>
        /// Loads a dataset with primary keys and the vendor names
        /// for drop down lists.
        /// </summary>
        public void LoadDropDownInfo()
        {
            LoadDropDownInfo("Vendors_GetNames", 1);
        }

		/// <summary>
		/// Loads the record by Name from the database.
		/// </summary>
		public void Load(string val)
		{
			LoadInfo(0, val, false);
		}

		/// <summary>
		/// Loads the record by Name from the database.
		/// </summary>
		/// <param name="CreateIfNotExist">true to automatically create
		/// the record if it doesn't exist, false field exists</param>
		public void Load(string val, bool CreateIfNotExist)
		{
			LoadInfo(0, val, CreateIfNotExist);
		}

		/// <summary>
		/// Loads the record by ID from the database.
		/// </summary>
		public void Load(long val)
		{
			LoadInfo(val, "", false);
		}

		/// <summary>
		/// Loads the record by ID from the database.
		/// </summary>
		/// <param name="CreateIfNotExist">true to automatically create
		/// the record if it doesn't exist, false field exists</param>
		public void Load(long val, bool CreateIfNotExist)
		{
			LoadInfo(val, "", CreateIfNotExist);
		}

		// Internal use only
		private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
		{
			// if the current one is loaded, then save it first and clear the dataset
			if (IsLoaded)
			{
				// Pending edits on the current record are saved before the DataSet is cleared.
				// Clearing first would lose them.
				SaveInfo();
				// clear dataset if loaded
				// -----------------------
				ds.Clear();
			}

			JustLoadedRecord();

			// open a data adapter
			da = new SqlDataAdapter("", dbString);
			// da is kept in the field because SaveInfo builds its commands from this select.
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// An id of zero or less means a lookup by name. Load(long) passes an empty name, so
			// Load(0) searches for the vendor named "".
			if (lval > 0)
			{
				da.SelectCommand.CommandText = "Vendors_SELECT_ID";
                da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
                da.SelectCommand.Parameters["@id"].Value = lval; 
			}
			else
			{
				da.SelectCommand.CommandText = "Vendors_SELECT";
				da.SelectCommand.Parameters.Add("@vendor", SqlDbType.NVarChar, 50, "vendor");
				da.SelectCommand.Parameters["@vendor"].Value = sval;
			}
			da.Fill(ds);

			IsLoaded = true;

			// if there are no records found, set found to false
			if (ds.Tables[0].Rows.Count == 0)
			{
				// determine if the program wants to create a new one
				if (CreateIfNotExist)
				{
					// Column 0 is skipped so the id is left for the database to assign. Every
					// other column gets a blank value before the name is set.
					SetFieldtoBlank setToBlank = new SetFieldtoBlank();
					DataRow row = ds.Tables[0].NewRow();

					// Set to blank
					for(int i = 1; i < ds.Tables[0].Columns.Count; i++)
					{
						setToBlank.SetField(ds, row, i);
					}
					
					// Set names
					row["vendor"] = sval;

					ds.Tables[0].Rows.Add(row);

					IsDirty = true;
					WillInsert = true;
					// The insert goes through SaveInfo, then Load(sval) reads the row back by
					// name. In that nested load IsLoaded is true, but SaveInfo has already cleared
					// IsDirty, so nothing is saved twice.
					SaveInfo();
					Load(sval);
					
					// Set after the nested Load so that this call reports the row as both found
					// and added.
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

			// The row now matches the database, so nothing is pending.
			IsDirty = false;

			if (FoundRecord && !TurnOffIntegrationLogging)
			{
                // One log entry per load: an add when this call created the row, otherwise an
                // open.
                if (DidAdd)
                {
                    // log add because there was no record before
                    objSec.LogDatabaseTransaction("vendors", ds.Tables[0].Rows[0]["id"].ToString(),
                        sval, "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");
                }
                else
                {
                    // just opening the record
                    objSec.LogDatabaseTransaction("vendors", ds.Tables[0].Rows[0]["id"].ToString(),
                        "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
                }
			}

            // loadedValue keeps the id of the loaded or created row and is what CancelUpdate
            // reloads. loadedName is the name the rename check in SaveInfo compares against.
            loadedValue = FoundRecord ? PrimaryKey : lval;
            loadedName = VendorName;

            // reopen the record if they just added because we make
            // sure there are no puts or gets that are web services calls
            // from the client when they are just adding a record
            if (DidAdd)
            {
                // We do not want to log following
                bool tempLogging = this.TurnOffIntegrationLogging;
                // The reload after an add runs with logging off, so it does not write an
                // open-record entry after the add entry. The previous setting is restored
                // afterwards, not forced back on.
                this.TurnOffIntegrationLogging = true;

                Load(PrimaryKey);
                // DidAdd is set again after the nested load so callers still see that this load
                // created the record.
                DidAdd = true;

                // restart logging
                this.TurnOffIntegrationLogging = tempLogging;
            }
		}


		/// <summary>
		/// Saves the record to the database.
		/// </summary>
		public void SaveInfo()
		{
			// save changes if dirty
			if (IsDirty)
			{
				// update the last modified information
				if (WillDelete == false && ds.Tables[0].Rows.Count != 0)
				{
					// The stamps are skipped for a delete, because the row in ds is already
					// deleted and its fields can no longer be written. They are also skipped when
					// there is no row. These setters mark the record dirty, which it already is.
					Last_Modified = System.DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = lngUserID;
				}

                bool FlagForFiring = false;

				// SqlCommandBuilder derives the insert, update and delete commands from the select
				// command of da. So da must still be the adapter from the last LoadInfo, and its
				// select must return the key column id.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				// add delegate on insert so we can get the ID from the
				// row that was updated into the database
                if (WillInsert)
                {
                    // OnRowUpdated is attached only for an insert and removed after the save, so
                    // it does not run for later updates through the same adapter.
                    // TableNameForPKeyGet tells it which table the row went into.
                    TableNameForPKeyGet = tblName;
                    da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);

                    // The builder's connection is kept so it can be closed once the insert has
                    // gone through.
                    cn = cb.GetUpdateCommand().Connection;
                }

                // GetChanges returns null when nothing in the DataSet changed. In that case no
                // update runs, FlagForFiring stays false and no record event fires, even though
                // IsDirty was set.
                DataSet TempDS = ds.GetChanges();
                if (TempDS != null)
                {
                    FlagForFiring = true;
                    try
                    {
                        // Update writes to the copy made by GetChanges, not to ds. The rows in ds
                        // keep their Added, Modified or Deleted state until AcceptChanges below.
                        int UpdateCount = da.Update(TempDS);

                        DidSave = true;

                        if (WillInsert)
                        {
                            // On insert the new identity is copied into ds before AcceptChanges.
                            // PrimaryKey and later updates then use the database id rather than
                            // the value the unsaved row held.
                            ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                        }
                        // Without this the next GetChanges would send the same insert, update or
                        // delete again.
                        ds.AcceptChanges();

 
                        // Renames are carried through only on a plain update. An insert or a
                        // delete skips this block.
                        if ((WillDelete == false) &&
                            (WillInsert == false))
                        {
                            // loadedName holds the name as it was loaded or last saved, so a
                            // different VendorName here means a rename. Parts always get the new
                            // reorder vendor name. Purchase orders are renamed only when the new
                            // name is not empty. loadedName then moves on so a second save does
                            // not repeat the cascade.
                            if (loadedName != this.VendorName)
                            {
                                this.UpdatePreferredVendor(loadedName, this.VendorName);
                                if (this.VendorName != "")
                                {
                                    this.UpdateVendorNameOnPOs(loadedName, this.VendorName);
                                }
                                loadedName = this.VendorName;
                            }
                        }

                        // Log the action if we are changing
                        if ((WillDelete == false) && (ds.Tables[0].Rows.Count > 0))
                        {
                            objSec.LogDatabaseTransaction("vendors", ds.Tables[0].Rows[0]["id"].ToString(),
                                loadedName, this.VendorName, "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
                        }

                    }
                    catch (DBConcurrencyException ex)
                    {
                        // IsDirty is cleared first, so a SaveInfo reached from ForceSave does
                        // nothing unless something marks the record dirty again.
                        IsDirty = false;

                        // The choice rests on the wording of the framework's exception message. A
                        // message worded differently falls through to the generic error below.
                        if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                        {
                            // Two users are trying to save this balance
                            // flag force save and get latest data
                            ForceSave();
                        }
                        else
                        {
                            if (ex.Message.IndexOf("DeleteCommand") >= 0)
                            {
                                // A failed delete is reported only by the message code db669, not
                                // by the exception text.
                                throw new ApplicationException("db669");
                            }
                            else
                            {
                                throw new ApplicationException("Error Saving Vendors\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                            }
                        }
                    }
                }

                if (FlagForFiring)
                {
                    if (WillInsert)
                    {
                        da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);

						cn.Close();
                        WillInsert = false;
                        DidInsert = true;

                        // Fire an event to the form for newly inserted
                        // Primary Key to do somegthing with it
                        try
                        {
                            // Raising an event with no subscriber throws NullReferenceException,
                            // which is caught here to mean nobody is listening. A
                            // NullReferenceException thrown inside a handler is swallowed the same
                            // way.
                            Inserted_Record(NewPKeyVal);
                        }
                        catch (NullReferenceException)
                        {}
                    }
                    else if (WillDelete)
                    {
                        WillDelete = false;

                        // Fire this record deleted event.
                        try
                        {
                            // NewPKeyVal was set by Delete before the row was removed, since a
                            // deleted row's id cannot be read any more.
                            Deleted_Record(NewPKeyVal);
                        }
                        catch (NullReferenceException)
                        {}
                    }
                    else
                    {
                        // Fire update event.
                        try
                        {
                            Updated_Record(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
                        }
                        catch (NullReferenceException)
                        {}
                    }
                }


				// Cleared on every path through a dirty save, including when GetChanges found
				// nothing.
				IsDirty = false;
			}
		}

		/// <summary>
		/// Carries a vendor rename into the reorder vendor on parts. Both names go in as
		/// 50-character varchar parameters. Delete calls this with an empty new name.
		/// </summary>
		private void UpdatePreferredVendor(string CurrentVendorName, string NewVendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@current", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@new", SqlDbType.VarChar, 50);
			cmd.Parameters["@current"].Value = CurrentVendorName;
			cmd.Parameters["@new"].Value = NewVendorName;
			CalvaTia.Data.AccessSP.NonQuery(dbString, "MParts_UpdateReorderVendor", cmd);
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Carries a vendor rename onto purchase orders. SaveInfo calls it only when the new name
		/// is not empty.
		/// </summary>
		private void UpdateVendorNameOnPOs(string CurrentVendorName, string NewVendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@current", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@new", SqlDbType.VarChar, 50);
			cmd.Parameters["@current"].Value = CurrentVendorName;
			cmd.Parameters["@new"].Value = NewVendorName;
			CalvaTia.Data.AccessSP.NonQuery(dbString, "PO_UpdateVendorName", cmd);
			cmd.Dispose();
			cmd = null;
		}

		public void OverrideSecurity()
		{
			// Passes true to SetAllSecurity on this instance's objSec, which every rights check in
			// this class reads from.
			objSec.SetAllSecurity(true);
		}

		/// <summary>
		/// Add a new record to the table
		/// </summary>
		public void AddNew(string val)
		{
			// make sure they have the security to create a vendor
			if (objSec.CanCreate == false)
			{
				// create error message ID for language translations
				throw new ApplicationException("sec102");
			}

			// check to make sure they entered data
			if (val.Length > 0)
			{
				// Needs create rights. An empty name does nothing and raises nothing. A name that
				// already exists is loaded rather than added a second time.
				LoadInfo(0, val, true);
			}
		}

		/// <summary>
		/// Delete a record from the table
		/// </summary>
		public void Delete()
		{
			// The name and id are read before the row is deleted, because a deleted DataRow's
			// fields cannot be read afterwards.
			string DeleteName = VendorName;

			// make sure they have the security to delete a vendor
			if (objSec.CanDelete == false)
			{
				// create error message ID for language translations
				throw new ApplicationException("sec101");
			}

			// Set Primary Key for Delete and Log messages
			NewPKeyVal = System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long TempPKey = NewPKeyVal;
            string TempVendorName = VendorName;

			// Make the code think we are loading the
			// record because we are only deleting
			loadedName = VendorName;

			// Both insert flags are cleared so SaveInfo takes the delete path and does not attach
			// the insert handler.
			DidInsert = false;
			WillInsert = false;

			// Flag will delete for upcoming SaveInfo() call
			WillDelete = true;

			// delete the row
			ds.Tables[0].Rows[0].Delete();

			// set to dirty to ensure save on close of form
			IsDirty = true;
			// The delete is saved straight away rather than left pending for a later save.
			SaveInfo();

            // Parts that named this vendor for reordering are given an empty vendor name.
            UpdatePreferredVendor(TempVendorName, "");

            objSec.LogDatabaseTransaction("vendors", TempPKey.ToString(),
                TempVendorName, "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");

			// A failure writing the delete log is ignored, so it cannot block a delete that has
			// already been saved.
			try
			{
				Item_Delete_Log.AddLog(dbString, objSec.UserName,
					Item_Delete_Type.Vendor, DeleteName);
			}
			catch (Exception){}

			// Reset because ds no longer holds a current row once the deleted row is accepted.
			IsDirty = false;
			FoundRecord = false;
			DidDeleteRecord(TempPKey);
		}

		/// <summary>
		/// Cancels any changes/additions and clear the record
		/// and disables anything that can be added.
		/// </summary>
		public void CancelUpdate()
		{
			// Cleared first because LoadInfo saves a dirty loaded record before reloading. Without
			// this the cancelled edits would be written.
			IsDirty = false;
			// reload the record in case of canceling an addition
            Load(loadedValue);
		}

		#endregion


		#region Static Attributes


		public static DataTable ListView_Vendors(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();

			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_List", cmd);
		}


		/// <summary>
		/// Perform a ListView based on Find
		/// </summary>
		public static DataTable ListView_Vendors_Find(string ConnectionString, string FindText)
		{
			// Returns up to list of 50 or so vendors to use with the finding 
			// vendors function

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@find", SqlDbType.VarChar, 50);
			cmd.Parameters["@find"].Value = FindText;
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_List_Find", cmd);
		}

		public static DataSet ListAll_JustVendors(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Vendors_GetJustNames", cmd);
			cmd.Dispose();
			return ds;
		}

		public static DataSet ListAll_JustVendors_Obbero(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Vendors_GetJustNames2", cmd);
			cmd.Dispose();
			return ds;
		}

        public static DataTable ListAll_JustVendors_ToolCalib(string ConnectionString)
        {
            SqlCommand cmd = new SqlCommand();
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_ListToolCalibrations", cmd);
        }

		/// <summary>
		/// Joins the first column of every row with a "|" before each item. For example, rows "A"
		/// and "B" give "|A|B", and no rows give "".
		/// </summary>
		public static string ListAll_JustVendors_ForC1Flex(string ConnectionString)
		{
			DataTable dt = ListAll_JustVendors(ConnectionString).Tables[0];
			string ReturnString = "";
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				ReturnString = ReturnString + "|" + dt.Rows[i][0].ToString();
			}
			return ReturnString;
		}

		public static DataTable ListAll_OSR_Vendors(string ConnectionString)
		{
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Vendors_GetOSRNames";

			da.Fill(ds);

			return ds.Tables[0];
		}

		public static DataTable ListAllClasses(string ConnectionString)
		{
			DataSet ds = new DataSet();
			SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Vendors_GetDistinctClass";

			da.Fill(ds);

			return ds.Tables[0];
		}
		#endregion

		#region Properties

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

		/// <summary>
		/// SaveInfo sets this and the two properties below on every dirty save. They skip the lock
		/// and edit-rights checks that the other setters make.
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
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (InvalidCastException)
				{
					// The 0 written back for a null or unconvertible value changes the row in ds
					// and marks it modified there, without setting IsDirty.
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}

			set
			{
				if (IsNumeric(value) == false)
				{
					// not a valid numeric value, error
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
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}

			set
			{
				if (IsNumeric(value) == false)
				{
					// not a valid numeric value, error
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}

		public int Cores_Due_Days
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt32(ds.Tables[0].Rows[0]["cores_due"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["cores_due"] = 0;
					return 0;
				}
			}

			set
			{
				if (IsNumeric(value) == false)
				{
					// not a valid numeric value, error
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["cores_due"] = value;
				IsDirty = true;
			}
		}


		/// <summary>
		/// Returns 0 when no row is loaded or the id is still null, as on a new row before its
		/// insert.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(InvalidCastException)
				{
					return 0;
				}
			}
		}


		public string VendorName
		{
			get
			{
				// Every text getter returns "" when there is no row. The setters assume row 0
				// exists and throw if it does not.
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["vendor"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 100)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				// The length is checked before trimming, so surrounding spaces count toward the
				// limit. With ">= 100" a name may hold at most 99 characters, spaces included. The
				// trimmed value is what gets stored, and a null value throws at the length check.
				ds.Tables[0].Rows[0]["vendor"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Contact
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["contact"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				// As with the other text fields, ">= 50" allows at most 49 characters before
				// trimming.
				ds.Tables[0].Rows[0]["contact"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Address
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["address"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["address"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Address2
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["address2"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["address2"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Translate_To
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["translate_to"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length > 50)
				{
					// data too long, error
					throw new ApplicationException("translate_to");
				}

				// Here the limit is "> 50", so 50 characters are accepted. A value that is too
				// long raises the message "translate_to" instead of ui101.
				ds.Tables[0].Rows[0]["translate_to"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Website
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["website"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length > 255)
				{
					// data too long, error
					throw new ApplicationException("website");
				}

				// The limit is "> 255", so 255 characters are accepted. A value that is too long
				// raises the message "website".
				ds.Tables[0].Rows[0]["website"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Website_Notes
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["website_notes"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length > 255)
				{
					// data too long, error
					throw new ApplicationException("website_notes");
				}

				ds.Tables[0].Rows[0]["website_notes"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Ship_add
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["ship_add"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ship_add"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Ship_add2
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["ship_add2"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ship_add2"] = value.Trim();
				IsDirty = true;
			}
		}

		public string City
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["city"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["city"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Ship_city
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["ship_city"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ship_city"] = value.Trim();
				IsDirty = true;
			}
		}


		public string State
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["state"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["state"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Ship_state
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["ship_state"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ship_state"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Zip
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["zip"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["zip"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Ship_zip
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["ship_zip"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ship_zip"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Phone
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["phone"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["phone"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Alt_phone
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["alt_phone"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["alt_phone"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Alt_phone2
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["alt_phone2"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["alt_phone2"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Fax
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["fax"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["fax"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Email
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["email"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["email"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Terms
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["terms"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["terms"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Class1
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["class"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["class"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Account
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["account"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["account"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Notes
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 1073741823)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}

		public double PO_TaxRate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["tax_rate"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tax_rate"] = 0;
					return 0;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				if (IsNumeric(value) == false)
				{
					// not a valid numeric value, error
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["tax_rate"] = value;
				IsDirty = true;
			}
		}

		public bool Osr
		{
			get
			{
				try
				{
					if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["osr"]);
				}
				catch (InvalidCastException)
				{
					// Convert.ToBoolean throws InvalidCastException on a database null. That lands
					// here, which stores false in the row.
					ds.Tables[0].Rows[0]["osr"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["osr"] = value;
				IsDirty = true;
			}
		}

		public bool Is_Approved
		{
			get
			{
				try
				{
					if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_approved"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["is_approved"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["is_approved"] = value;
				IsDirty = true;
			}
		}


        public string Approval_Expires
		{
			get
			{
                if (ds.Tables.Count == 0)
                {
                    return "";
                }

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

				// The date is read and written as a string through LoadSaveDate on row 0.
				return LoadSaveDate.GetDate(ds, 0, "approval_expires");
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

                LoadSaveDate.SetDate(ds, 0, "approval_expires", value);
				IsDirty = true;
			}
		}


		public bool Is_Not_Approved
		{
			get
			{
				try
				{
					if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["non_approved"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["non_approved"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				// Stored in its own column, non_approved. Nothing in this class keeps it opposite
				// to Is_Approved.
				ds.Tables[0].Rows[0]["non_approved"] = value;
				IsDirty = true;
			}
		}


		public bool Has_sep
		{
			get
			{
				try
				{
					if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["has_sep"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["has_sep"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["has_sep"] = value;
				IsDirty = true;
			}
		}


		public string Country
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["country"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["country"] = value.Trim();
				IsDirty = true;
			}
		}


		public string Country_ship
		{
			get
			{
				if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["country_ship"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}
				
				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				
				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}
				
				ds.Tables[0].Rows[0]["country_ship"] = value.Trim();
				IsDirty = true;
			}
		}


		public bool Show_country
		{
			get
			{
				try
				{
					if ((ds.Tables[0].Rows.Count == 0) || (ds.Tables.Count == 0))
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_country"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["show_country"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["show_country"] = value;
				IsDirty = true;
			}
		}


		public string Currency
		{
			get
			{
                if (ds.Tables.Count == 0)
                {
                    return "";
                }

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }

                return ds.Tables[0].Rows[0]["currency"].ToString();
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}

				// check for field length
				if (value.Length >= 50)
				{
					// data too long, error
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["currency"] = value.Trim();

                // Fires after the new value is stored, so handlers read the new Currency. IsDirty
                // is set only after they return.
                if (Currency_Changed != null)
                {
                    Currency_Changed();
                }
                
				IsDirty = true;
			}
		}


		public bool Currency_Use
		{
			get
			{
				try
				{
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }

                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["currency_use"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["currency_use"] = false;
					return false;
				}
			}

			set
			{
				if (this.IsLocked)
				{
					// no changing of fields
					throw new ApplicationException("ui100");
				}

				// making sure userhas security
				if (objSec.CanEdit == false)
				{
					// Cannot edit security, error
					throw new ApplicationException("sec100");
				}
				ds.Tables[0].Rows[0]["currency_use"] = value;
				IsDirty = true;
			}
		}

        public bool Does_Tools_Calibration
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }

                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_tools"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["is_tools"] = false;
                    return false;
                }
            }

            set
            {
                if (this.IsLocked)
                {
                    // no changing of fields
                    throw new ApplicationException("ui100");
                }

                // making sure userhas security
                if (objSec.CanEdit == false)
                {
                    // Cannot edit security, error
                    throw new ApplicationException("sec100");
                }
                ds.Tables[0].Rows[0]["is_tools"] = value;
                IsDirty = true;
            }
        }
		#endregion


		#region Miscellaneous Functions

		/// <summary>
		/// Returns true if the vendor already exists in the database
		/// </summary>
		public static bool DoesVendorExist(string ConnectionString, string VendorName)
		{
			// Create a package of Parameters
			SqlCommand cmd = new SqlCommand();
			// The parameter type is inferred from the value passed.
			cmd.Parameters.Add("@vendor", VendorName);

			return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Vendors_IfExist", cmd);
		}

		public static int Cores_DueDate(string ConnectionString, string VendorName)
		{
			// Create a package of Parameters
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = VendorName;
			int No_Days = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Vendors_GetCoresNoDays", cmd);
			cmd.Dispose();
			cmd = null;
			return No_Days;
		}

        public static string Approval_Expired(string ConnectionString, string VendorName)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
                cmd.Parameters["@vendor"].Value = VendorName;
                string Result = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Vendor_HasExpired", cmd);
                cmd.Dispose();
                cmd = null;
                return Result;
            }
            catch (Exception)
            {
                // Any exception, including a failed connection, returns the literal "ok".
                return "ok";
            }
        }

		/// <summary>
		/// Turns the first three columns of the first row into a one-column table, with one row per
		/// non-empty number in column order. For example, "555", "" and "777" give two rows. No
		/// vendor row gives an empty table.
		/// </summary>
		public static DataTable GetVendorPhoneNumbers(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", VendorName);

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendor_GetPhoneNumbers", cmd);

			DataTable dtPhones = new DataTable("PhoneNumbers");
			dtPhones.Columns.Add("phone", System.Type.GetType("System.String"));
			if (dt.Rows.Count > 0)
			{
				if (dt.Rows[0][0].ToString() != "")
				{
					DataRow dr = dtPhones.NewRow();
					dr[0] = dt.Rows[0][0].ToString();
					dtPhones.Rows.Add(dr);
				}
				if (dt.Rows[0][1].ToString() != "")
				{
					DataRow dr = dtPhones.NewRow();
					dr[0] = dt.Rows[0][1].ToString();
					dtPhones.Rows.Add(dr);
				}
				if (dt.Rows[0][2].ToString() != "")
				{
					DataRow dr = dtPhones.NewRow();
					dr[0] = dt.Rows[0][2].ToString();
					dtPhones.Rows.Add(dr);
				}
			}
			return dtPhones;
		}

		public static string GetDefaultTerms(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", VendorName);
			return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Vendor_GetTerms", cmd);
		}
		
		/// <summary>
		/// Returns the first two columns of the first row as strings, or "0" and "" when the
		/// procedure returns no row.
		/// </summary>
		public static string[] Get_ObberoVendorID(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Obbero_GetVendorID", cmd);
			cmd.Dispose();
			cmd = null;
			
			string[] ReturnVal = new string[2];
			ReturnVal[0] = "0";
			ReturnVal[1] = "";
			if (dt.Rows.Count > 0)
			{
				ReturnVal[0] = dt.Rows[0][0].ToString();
				ReturnVal[1] = dt.Rows[0][1].ToString();
			}
			dt.Dispose();
			dt = null;
			return ReturnVal;
		}

		public static string GetVendorAddress(string ConnectionString, string VendorName)
		{
			// Defaults to the billing address, with no phone or fax lines.
			return GetVendorAddress(ConnectionString, VendorName, false, false, false);
		}

		public static string GetVendorEmail(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = VendorName;
			string temp = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Vendors_GetEmailAddress", cmd);
			cmd.Dispose();
			cmd = null;
			return temp;
		}

		public static string GetVendorAccount(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = VendorName;
			string temp = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Vendors_GetAccount", cmd);
			cmd.Dispose();
			cmd = null;
			return temp;
		}

		public static string GetVendorAddress(string ConnectionString, string VendorName, bool ShowPhoneNumber, bool ShowFaxNumber, bool UseShipToAddress)
		{
			// Loads a full Vendor record, so the open-record logging in LoadInfo applies to each
			// call. Returns "" when no vendor has this name.
			Vendor ven = new Vendor(ConnectionString, "");
			ven.Load(VendorName);

            if (ven.DidFindRecord)
			{
				string Temp;
                // The ship-to fields replace the billing ones. Show_country applies to both.
                if (UseShipToAddress)
                {
					Temp = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(ven.VendorName,
                        ven.Ship_add, ven.Ship_add2, "", ven.Ship_city, ven.Ship_state, ven.Ship_zip, ven.Country_ship, ven.Show_country);
                }
                else
                {
					Temp = CalvaTia.Formatting.Formatting.MakeFullAddressInfo(ven.VendorName,
                        ven.Address, ven.Address2, "", ven.City, ven.State, ven.Zip, ven.Country, ven.Show_country);
                }

					// Phone and fax each go on their own line, and only when asked for and not
					// empty.
					if ((ShowPhoneNumber) && (ven.Phone != ""))
				{
					Temp += "\r\nPhone: " + ven.Phone;
				}
				if ((ShowFaxNumber) && (ven.Fax != ""))
				{
					Temp += "\r\nFax: " + ven.Fax;
				}
				return Temp;
			}
			return "";
		}

		public static double GetAmountSpent(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", VendorName);
			return CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Vendor_GetAmountSpent", cmd);
		}

		public static DataTable GetPartsForVendor(string ConnectionString, string VendorName, string LocationID, string CompanyName)
		{
			SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@vendor", VendorName);
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_GetPOParts_ForVendor", cmd);
		}

		public static string GetVendorName_FromID(string ConnectionString, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = ID;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_SELECT_ID", cmd);
			string temp = (dt.Rows.Count > 0) ? dt.Rows[0]["vendor"].ToString() : "";
			cmd.Dispose();
			cmd = null;
			return temp;
		}

		public static long GetVendorID_FromName(string ConnectionString, string Name)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			cmd.Parameters["@name"].Value = Name;
			long temp = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Vendors_GetID", cmd);
			cmd.Dispose();
			cmd = null;
			return temp;
		}
        
        public static DataTable GetOSRForVendor(string ConnectionString, string VendorName, string LocationID, string CompanyName)
		{
        	SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@vendor", VendorName);
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_GetPOService_ForVendor", cmd);
		}

		public static string DefaultCurrencyForVendor(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor"].Value = VendorName;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendor_GetCurrencyInfo", cmd);

			// Column 0 is the currency and column 1 its use flag. The currency is returned only
			// when the flag is true, otherwise "". A null flag throws InvalidCastException from
			// Convert.ToBoolean.
			if (dt.Rows.Count == 0)
			{
				return "";
			}
			else
			{
				if (Convert.ToBoolean(dt.Rows[0][1]) == false)
				{
 					return "";
				}
				else
				{
					return dt.Rows[0][0].ToString();
 				}
			}
		}

        public static string IsVendorApproved(string ConnectionString, long VendorID, string VendorName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@vendor_name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@vendor_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@vendor_id"].Value = VendorID;
            cmd.Parameters["@vendor_name"].Value = VendorName;
            // Sends both the id and the name, and returns the procedure's string result unchanged.
            string Result = CalvaTia.Data.AccessSP.NonQuery_ReturnStringResult(ConnectionString, "Vendor_IsApproved", cmd);
            cmd.Dispose();
            cmd = null;
            return Result;
        }

		private static string ProcessCurrencyInfo(DataTable dt)
		{
			if (dt.Rows.Count == 0)
			{
				return "";
			}
			else
			{
				if (Convert.ToBoolean(dt.Rows[0][1]) == false)
				{
 					return "";
				}
				else
				{
					return dt.Rows[0][0].ToString();
 				}
			}
		}

		public static DataTable GetInfoForPrintouts(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Vendors_Print_List", cmd);
		}

		public static string GetTranslateTo(string ConnectionString, string VendorName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@vendor_name", SqlDbType.VarChar, 50);
			cmd.Parameters["@vendor_name"].Value = VendorName;
			string temp = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Vendors_GetLanguage", cmd);
			cmd.Dispose();
			cmd = null;
			return temp;
		}
		#endregion
	}
}
