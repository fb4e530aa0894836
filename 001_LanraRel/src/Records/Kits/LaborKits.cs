using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Records;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// Record: labor kit overview together with its items, outside repairs, parts and tools.
	/// </summary>
	public class LaborKits : EBisGeneral_Record
	{
		#region "-- declarations --"

		//new record made
		public event InsertedRecord Inserted_Record;

		//record changed
		public event UpdatedRecord Updated_Record;

		//record deleted
		public event DeletedRecord Deleted_Record;

		//item info changed
		public event LaborKit_UpdatedItemInfo Labor_Kit_UpdatedItemInfo;

        //osr info changed
        public event LaborKit_UpdatedOSRInfo Labor_Kit_UpdatedOSRInfo;

        //parts info changed
        public event LaborKit_UpdatedPartsInfo Labor_Kit_UpdatedPartsInfo;

		//tools info changed
		public event LaborKit_UpdatedToolsInfo Labor_Kit_UpdatedToolsInfo;
		
		private string tblName; //table name

		private string strLocID;
		private string strCompName;

		public LaborKits_Item	myEstInfo;
		public LaborKits_OSR	myOSR;
        public LaborKits_Parts  myParts;
		public LaborKits_Tools	myTools;


		#endregion


        private string strLoadedKit = "";


		///<summary>
		///<para>Record: Labor Kits.  Constructor</para>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>LocationID</I> - location ID</para>
		///<para><I>CompanyName</I> - logon company</para>
		///</summary>
		public LaborKits(string ConnectionString, string LocationID, string CompanyName) : base()
		{

            //start with a blank table... actually, a table copy
            ds = new DataSet();

			//don't forget to set the DB == also important!!!
			dbString = ConnectionString;

			// SaveInfo uses this name to look up the id of a newly inserted row.
			tblName = "Kits_Labor_Overview";


			//set up override values...
			strLocID = LocationID;
			strCompName = CompanyName;

			//_-_-_-_-_-_-_-_-_-_-_-_

			myEstInfo = new LaborKits_Item(dbString, strLocID, strCompName);

			//tells this class every time a new job is made
			myEstInfo.Loaded_NewItem += new LoadedNewItem(this.myEstInfo_Loaded_NewItem);

			//**** if there are any changes!!!
			myEstInfo.Updated_Record += new UpdatedRecord(this.myEstInfo_Updated_Record);
			myEstInfo.Inserted_Record += new InsertedRecord(this.myEstInfo_Inserted_Record);
			myEstInfo.Deleted_Record += new DeletedRecord(this.myEstInfo_Deleted_Record);
			
			//_-_-_-_-_-_-_-_-_-_-_-_

			myOSR = new LaborKits_OSR(dbString);

			//**** if there are any changes!!!
			myOSR.Updated_Record += new UpdatedRecord(this.myOSR_Updated_Record);
			myOSR.Inserted_Record += new InsertedRecord(this.myOSR_Inserted_Record);
			myOSR.Deleted_Record += new DeletedRecord(this.myOSR_Deleted_Record);

            //_-_-_-_-_-_-_-_-_-_-_-_
            myParts = new LaborKits_Parts(dbString);

            //**** if there are any changes!!!
            myParts.Updated_Record += new UpdatedRecord(this.myParts_Updated_Record);
            myParts.Inserted_Record += new InsertedRecord(this.myParts_Inserted_Record);
            myParts.Deleted_Record += new DeletedRecord(this.myParts_Deleted_Record);

			//_-_-_-_-_-_-_-_-_-_-_-_

			myTools = new LaborKits_Tools(dbString);

			//**** if there are any changes!!!
			myTools.Updated_Record += new UpdatedRecord(this.myTools_Updated_Record);
			myTools.Inserted_Record += new InsertedRecord(this.myTools_Inserted_Record);
			myTools.Deleted_Record += new DeletedRecord(this.myTools_Deleted_Record);

			//used when a save has to be forced
			ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);

		}

		/// <summary>
		/// Housekeeping
		/// </summary>
		public void DisposeEverything()
		{
		}

		#region "-- reload info --"

		/// <summary>
		/// Reloads by the current Name, which may differ from the name originally loaded.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			//reload item info...
			this.Load(this.Name);
		}

		private void SaveInfoForForceSave()
		{
			//save in case
			this.SaveInfo();
		}

		#endregion

		#region "-- set proper child keys --"
		
		/// <summary>
		/// Each load or add of an item sends its id to the OSR, parts and tools children, so their
		/// rows attach to the current item.
		/// </summary>
		private void myEstInfo_Loaded_NewItem(long kit_indiv_id)
		{
			//this occurs when the estItem record does a LOAD or ADDNEW
			//we need to update the child records here!!!
			myOSR.Kit_Indiv_ID = kit_indiv_id;
            myParts.Kit_Indiv_ID = kit_indiv_id;
			myTools.Kit_Indiv_ID = kit_indiv_id;
		}


		#endregion 
		#region "-- Part/Kit Update Pass through events"

		/// <summary>
		/// The events are invoked without a null check. With no subscriber the
		/// NullReferenceException is swallowed, and so is any exception a subscriber throws; the
		/// same holds for the three methods below.
		/// </summary>
		private void FireUpdatedItemInfo()
		{
			try
			{
				Labor_Kit_UpdatedItemInfo();
			}
			catch (Exception) {}
		}

		private void FireUpdatedOSRInfo()
		{
			try
			{
				Labor_Kit_UpdatedOSRInfo();
			}
			catch (Exception) {}
		}

        private void FireUpdatedPartsInfo()
        {
            try
            {
                Labor_Kit_UpdatedPartsInfo();
            }
            catch (Exception) { }
        }

		private void FireUpdatedToolsInfo()
		{
			try
			{
				Labor_Kit_UpdatedToolsInfo();
			}
			catch (Exception) {}
		}
		
		#endregion 
		#region "-- myEsts help events --"
		
		private void myEstInfo_Updated_Record(long id)
		{
			FireUpdatedItemInfo();
		}

		private void myEstInfo_Inserted_Record(long id)
		{
			FireUpdatedItemInfo();
		}

		private void myEstInfo_Deleted_Record(long id)
		{
			FireUpdatedItemInfo();
		}

		#endregion

		#region "-- myOSR help events --"
		
		private void myOSR_Updated_Record(long id)
		{
			FireUpdatedOSRInfo();
		}

		private void myOSR_Inserted_Record(long id)
		{
			FireUpdatedOSRInfo();
		}

		private void myOSR_Deleted_Record(long id)
		{
			FireUpdatedOSRInfo();
		}

		#endregion

        #region "-- myParts help events --"

        private void myParts_Updated_Record(long id)
        {
            FireUpdatedPartsInfo();
        }

        private void myParts_Inserted_Record(long id)
        {
            FireUpdatedPartsInfo();
        }

        private void myParts_Deleted_Record(long id)
        {
            FireUpdatedPartsInfo();
        }

        #endregion

		#region "-- myTools help events --"
		
		private void myTools_Updated_Record(long id)
		{
			FireUpdatedToolsInfo();
		}

		private void myTools_Inserted_Record(long id)
		{
			FireUpdatedToolsInfo();
		}

		private void myTools_Deleted_Record(long id)
		{
			FireUpdatedToolsInfo();
		}

		#endregion


		///<summary>
		///<para>Loads an existing item.  You must use AddNew() to create new item.</para>
		///<para><i>kitName</I> - name of kit</para>
		///<para>throws exception</para>
		///</summary>
		public void Load(string kitName)
		{
			LoadInfo(kitName, false);
		}

		private void LoadInfo(string kitName, bool CreateIfNotExist)
		{
			
			// Pending edits of the kit already loaded are saved before the dataset is cleared;
			// clearing first would drop them without a trace.
			if (IsLoaded)
			{
				SaveInfo();	//just to make sure you save before you entered 
				this.ds.Clear();
			}
			
			this.JustLoadedRecord();
			
			//set up the command object used to fill the data from the Database
			da = new SqlDataAdapter("", dbString);
			
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Kits_Labor_Overview_Select";
			da.SelectCommand.Parameters.Add("@kit_name", (object)kitName);

			//get the recordset
			da.Fill(this.ds);

			IsLoaded = true;

			//this is for a record not found condition...
			if (ds.Tables[0].Rows.Count == 0)
			{
				//if we're supposed to create a new record, then do so
				if (CreateIfNotExist)
				{

					SetFieldtoBlank sfTB = new SetFieldtoBlank();

					DataRow newRow;
					newRow = this.ds.Tables[0].NewRow();

					int i; int iMax;
					iMax = this.ds.Tables[0].Columns.Count;
					// The loop starts at 1, so the first column keeps its default. After the
					// insert, the row's id is set from NewPKeyVal in SaveInfo.
					for (i = 1; i < iMax; i++)
					{
						sfTB.SetField(ds, newRow, i);
					}

					newRow["kit_name"] = kitName;

					this.ds.Tables[0].Rows.Add(newRow);

					// Both flags are needed: SaveInfo does nothing unless IsDirty is set, and it
					// takes the insert path only when WillInsert is set.
					IsDirty = true;
					base.WillInsert = true;

					//just save the darn thing together with the original try,
					//this si a lot easier and quicker
					SaveInfo();

					//So "jobs module knows that it was successful"
					FoundRecord = true;		//I found the record
					DidAdd = true;			//Note: I actually Added this record
				}
				else
				{
					//So "data module knows to check on record not found condition"
					FoundRecord = false;
				}
			}
			else
			{
				//So "jobs module knows that it was successful"
				FoundRecord = true;		//I found the record
			}

			// Cleared on every path, including the create path, so a record starts clean after any
			// load or add.
			IsDirty = false;

			//let's make sure that THIS primary key gets to everyone!!!
			//this way, stuff will knowit exists! - it won't like duplicate records...
			myEstInfo.Kit_OV_ID = this.PrimaryKey;
			// Remembered even when the kit was not found. In that case PrimaryKey is 0, and that
			// is also what the item child received as Kit_OV_ID.
			this.strLoadedKit = kitName;
		
		}

		///<summary>
		///<para>Updates the current item.  You must use AddNew() to create new item.</para>
		///<para>throws exception</para>
		///</summary>
		public void SaveInfo()
		{
			if (IsDirty)
			{
				bool DidSaveQuietly = false; //set this if you don't execute the SaveTable

				// The builder derives INSERT, UPDATE and DELETE from the adapter's select. It must
				// exist before GetUpdateCommand and Update are called.
				SqlCommandBuilder DS = new SqlCommandBuilder(da);
				
				if (WillInsert == true)
				{
					//tell function that will retrieve the new ID 
					//it needs to know the tablename
					TableNameForPKeyGet = this.tblName;
			
					//add object to retrieve the new ID of a new record
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);

					//set the connection object, so we don't clobber it - a SqlConnection object is made in the com. query 
					cn = DS.GetUpdateCommand().Connection;
					

				}

				// GetChanges returns null when nothing has changed; then nothing is written and no
				// event fires.
				DataSet dsTemp = ds.GetChanges();
				if (dsTemp != null)
				{
					
					//so we can skip the SaveTable, if this hasn't changed - DidSaveQuietly must be initialized
					DidSaveQuietly = true;

					try
					{
 						// The adapter is given a copy of the changes, not ds, so rows in ds stay
 						// Added or Modified until AcceptChanges below, and any key the database
 						// generates must be copied back by hand.
 						da.Update(dsTemp);
						
						//well, I did save it
						DidSave = true;
						
						
						if (WillInsert == true)
						{
							// NewPKeyVal is static on EBisGeneral_Record and filled by the
							// RowUpdated handler added above. Copying it into row 0 before
							// AcceptChanges is what makes PrimaryKey return the new id.
							this.ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						ds.AcceptChanges();
						this.strLoadedKit = Name;
					}
					catch (DBConcurrencyException DBCExc)
					{
						// Cleared first because a reload through Load, as ReloadInfoForForceSave
						// does, would otherwise save the same pending row again in LoadInfo before
						// clearing.
						IsDirty = false;

						// An update that touched no rows is handed to ForceSave. Any other
						// concurrency error is rethrown, with a failed delete reported as db669.
						if (DBCExc.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							//this MIGHT have been due to concurrency violation!  Force a save
							this.ForceSave();
						}
						else
						{
							if (DBCExc.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" 
									+ DBCExc.Message
									+ "\r\n" + DBCExc.StackTrace);
							}
						}
					}

				}
				// Only one event fires per save. Insert is checked first, then delete, and
				// otherwise the save counts as an update.
				if (DidSaveQuietly)
				{
					//clean up..
					if (WillInsert == true)
					{
						//reset function that will retrieve the new ID 
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						//close connection
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						//fire tell everyone that a new record was inserted
						try 
						{
							// Raising an event with no subscribers throws NullReferenceException,
							// which is swallowed here and in the two branches below.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException){}
					}
					else if (base.WillDelete)
					{
						base.WillDelete = false;

						//fire tell everyone that a record was deleted
						try 
						{
							// Delete sets NewPKeyVal to the id of the deleted row before saving,
							// so that id is reported here.
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException){}
					}
					else
					{
						//fire tell everyone that a record was updated

						try 
						{
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException){}
					}
				}
				IsDirty = false;
			}

		}

		///<summary>
		///Creates a new item.  Use then Load() if you want to edit existing item.
		///</summary>
		///<para><i>kitName</I> - name of kit</para>
		///<para>throws exception</para>
		public void AddNew(string kitName)
		{
			if (kitName != "")
			{
				LoadInfo(kitName, true);
			}
		}

		///<summary>
		///Deletes the record loaded.  Use then Load() if you want to edit existing item.
		///</summary>
		///<para>throws exception</para>
		public void Delete()
		{
			// Pending child edits are discarded so they are not saved against a kit being removed.
			// Failures here are ignored.
			try
			{
				myEstInfo.CancelUpdate();
				myOSR.CancelUpdate();
                myParts.CancelUpdate();
			}
			catch (Exception) {}
			
			//get the old ID, we'll trash the records after it was saved.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			// Copied to a local before saving because NewPKeyVal is a static shared by every
			// record, so an insert made by any record during the save's event handlers would
			// overwrite it. This line also needs a loaded row: with none, Rows[0] throws.
			long OldID = EBisGeneral_Record.NewPKeyVal;

			// WillInsert must be false because SaveInfo tests the insert branch before the delete
			// branch. Marking row 0 deleted and setting IsDirty makes SaveInfo send a DELETE
			// instead of skipping.
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;

			SaveInfo();

			// Once SaveInfo accepts the changes the deleted row leaves the table, so the getters
			// then return their empty defaults.
			IsDirty = false;

			this.DidDeleteRecord(OldID);
		}
		
		///<summary>
		///<para>Cancels current changes - restores last load or add New item.</para>
		///<para>throws exception</para>
		///</summary>
		public void CancelUpdate()
		{
			// Cleared before Load so LoadInfo does not save the edits being cancelled. The reload
			// uses strLoadedKit, not Name, because Name may hold an unsaved rename.
			IsDirty = false;
			this.Load(this.strLoadedKit);
		}


		#region "-- barrage of get/set statements...---"

		///<summary>
		///<para><i>(string, read/write)</i> - 50 chars - Kit name</para>
		///</summary>
		public string Name
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				
				return ds.Tables[0].Rows[0]["kit_name"].ToString();
			}
			// Like every setter here, this needs a loaded row; with none, Rows[0] throws.
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// The check is on the untrimmed value, so at most 49 characters are accepted. A
				// 50-character value is rejected even if trimming would shorten it.
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["kit_name"] = value.Trim();
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(string, read/write)</i> - 3999 chars - Description</para>
		///</summary>
		public string Description
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				
				return ds.Tables[0].Rows[0]["descrip"].ToString();
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Accepts at most 3998 characters, checked before trimming.
				if (value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(string, read/write)</i> - 0x40000000 chars - Notes</para>
		///</summary>
		public string Notes
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			// 0x40000000 - 1 is 1,073,741,823, so at most 1,073,741,822 characters are accepted.
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				//for now, let's allow as much as we can...
				if (value.Length >= 0x40000000 - 1)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(string, read/write)</i> - Display Options</para>
		///<para>- 'Use Preferences Setting'</para>
		///<para>- 'Combine Items into One'</para>
		///<para>- 'Show All Items'</para>
		///</summary>
		public string DisplayOptions
		{
			get
			{
				if (ds.Tables.Count == 0) return "Use Preferences Setting";
				if (ds.Tables[0].Rows.Count == 0) return "Use Preferences Setting";
				
				int i = Convert.ToInt32(ds.Tables[0].Rows[0]["display_option"]);

				// Any stored value other than the two known options reads as "Use Preferences
				// Setting".
				if (i == (int)LaborKitOptions.COMBINE_ALL_ITEMS_INTO_ONE) return "Combine Items into One";
				if (i == (int)LaborKitOptions.SHOW_ALL_ITEMS_NO_MATTER_WHAT) return "Show All Items";
				return "Use Preferences Setting";
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// The text must match exactly, case included. Any other text stores
				// USE_PREFERENCES, which keeps get and set consistent with each other.
				if (value == "Show All Items")
				{
					ds.Tables[0].Rows[0]["display_option"] = (int)LaborKitOptions.SHOW_ALL_ITEMS_NO_MATTER_WHAT;
				}
				else if (value == "Combine Items into One")
				{
					ds.Tables[0].Rows[0]["display_option"] = (int)LaborKitOptions.COMBINE_ALL_ITEMS_INTO_ONE;
				}
				else
				{
					ds.Tables[0].Rows[0]["display_option"] = (int)LaborKitOptions.USE_PREFERENCES;
				}

				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(double, read/write)</i> - labor charges</para>
		///</summary>
		public double Labor
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return 0; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return 0;
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["labor"]);
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["labor"] = value;
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(bool, read/write)</i> - add labor totals</para>
		///</summary>
		public bool Labor_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return false;
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["labor_use"]);
				}
				catch (InvalidCastException)
				{
					// A bad stored value is replaced with false in the row, but IsDirty is not
					// set, so the change is stored only if a later edit saves the record.
					ds.Tables[0].Rows[0]["labor_use"] = false;
					return false;
				}
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["labor_use"] = value;
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(double, read/write)</i> - parts charges</para>
		///</summary>
		public double Parts
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return 0; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return 0;
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["parts"]);
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["parts"] = value;
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(bool, read/write)</i> - add parts totals</para>
		///</summary>
		public bool Parts_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return false;
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_use"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["parts_use"] = false;
					return false;
				}
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["parts_use"] = value;
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(long, read)</i> - primary key of loaded kit</para>
		///</summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return 0; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return 0;
					
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}

		///<summary>
		///<para><i>(bool, read/write)</i> - if true, then this kit IS ONLY for the mentioned aircraft make</para>
		///</summary>
		public bool LimitToMake_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false; //if nothing is in the table...
					if (ds.Tables[0].Rows.Count == 0) return false;
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ac_only"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ac_only"] = false;
					return false;
				}
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["ac_only"] = value;
				IsDirty = true;
			}
		}

		///<summary>
		///<para><i>(string, read/write)</i> - 50 chars - text to limit kit to.  This is only if you use LimitKitToMake.</para>
		///</summary>
		public string LimitToMake
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				
				return ds.Tables[0].Rows[0]["ac_make"].ToString();
			}
			set
			{
				if (base.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ac_make"] = value.Trim();
				IsDirty = true;
			}
		}


		#endregion 
		#region "-- static methods --"

		///<summary>
		///<para>Returns true if the Kit Code already exists in system.</para>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>KitName</I> - name of Kit</para>
		///<para>throws exeption</para> 
		///</summary>
		public static bool DoesKitExist(string ConnectionString, string KitName)
		{
			//pass it
			SqlCommand objCmd = new SqlCommand();
			objCmd.Parameters.Add("@kit_name", (object)KitName);

			return AccessSP.Boolean_SP(ConnectionString,
				"Kits_Labor_Overview_DoesExist", objCmd);
		}


		///<summary>
		///<para>Returns Kit list</para>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>AC_Make</I> - make that user wants to list kits for</para>
		///<para><I>ListEveryKit</I> - if true, will list every make that hasn't a make</para>
		///<para>throws exeption</para> 
		///</summary>
		public static DataTable ListAllKits(string ConnectionString, string AC_Make, bool ListEveryKit)
		{
			//pass it
			SqlCommand objCmd = new SqlCommand();

			objCmd.Parameters.Add("@ac_make", SqlDbType.VarChar, 50);
			objCmd.Parameters["@ac_make"].Value = AC_Make;

			objCmd.Parameters.Add("@do_all", SqlDbType.Bit, 1);
			objCmd.Parameters["@do_all"].Value = ListEveryKit;



			//execute it
			DataTable dt = AccessSP.Table_SP(ConnectionString,
				"Kits_Labor_Overview_ListAll", objCmd);
			objCmd.Dispose(); objCmd = null;
			return dt;
		}

		///<summary>
		///<para>Returns Kit list with Descrip and Notes</para>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>AC_Make</I> - make that user wants to list kits for</para>
		///<para><I>ListEveryKit</I> - if true, will list every make that hasn't a make</para>
		///<para>throws exeption</para> 
		///</summary>
		public static DataTable ListAllKits_WithDescription(string ConnectionString, string AC_Make, bool ListEveryKit)
		{
			//pass it
			SqlCommand objCmd = new SqlCommand();

			objCmd.Parameters.Add("@ac_make", SqlDbType.VarChar, 50);
			objCmd.Parameters["@ac_make"].Value = AC_Make;

			objCmd.Parameters.Add("@do_all", SqlDbType.Bit, 1);
			objCmd.Parameters["@do_all"].Value = ListEveryKit;



			//execute it
			DataTable dt = AccessSP.Table_SP(ConnectionString,
				"Kits_Labor_Overview_ListAll_AndDescrip", objCmd);
			objCmd.Dispose(); objCmd = null;
			return dt;
		}

		
		
		/// <summary>
		/// <para>Returns kit datalist set up for kits on a WO</para>
		/// <para><I>ConnectionString</I> - database connection</para>
		/// <para><I>WO_ID</I> - WO ID to get estimate for</para>
		/// <para><I>ListEveryKit</I> - if true, will list every make</para>
		/// <para>throws exeption</para>
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="ListEveryKit"></param>
		/// <returns></returns>
		public static DataTable ListAllKits_WithDescription_ForWO(string ConnectionString, long WO_ID, bool ListEveryKit)
		{
			//pass it
			SqlCommand objCmd = new SqlCommand();

			objCmd.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
			objCmd.Parameters["@wo_id"].Value = WO_ID;

			objCmd.Parameters.Add("@do_all", SqlDbType.Bit, 1);
			objCmd.Parameters["@do_all"].Value = ListEveryKit;



			//execute it
			DataTable dt = AccessSP.Table_SP(ConnectionString,
				"Kits_Labor_Overview_ListAll_AndDescrip_WO", objCmd);
			objCmd.Dispose(); objCmd = null;
			return dt;
		}
		
		///<summary>
		///<para>Returns Kit Description</para>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>KitName</I> - name of Kit</para>
		///<para>throws exeption</para> 
		///</summary>
		public static string GetKitDescription(string ConnectionString, string KitName)
		{
			//pass it
			SqlCommand objCmd = new SqlCommand();
			objCmd.Parameters.Add("@kit_name", (object)KitName);

			return AccessSP.String_SP(ConnectionString,
				"Kits_Labor_Overview_GetDescrip", objCmd);
		}


		#endregion 
		#region "-- methods --"

		/// <summary>
		/// Returns DataTable with all ids of all individual items in kit.  Use this when
		/// you are adding the item numbers to the WO
		/// </summary>
		/// <returns></returns>
		public DataTable ListIDsForItemNumbers()
		{
			
			//lets get this all set up

			SqlCommand objCmd = new SqlCommand();
			// PrimaryKey is 0 when no kit is loaded.
			objCmd.Parameters.Add (new SqlParameter("@kit_labor_overview_id",(object)PrimaryKey));

			//execute it
			return (AccessSP.Table_SP(dbString,
				"Kits_Labor_Indiv_ListAllIds", objCmd));
		}

		/// <summary>
		/// Returns a listing of all the parts fot the currently loaded kit
		/// </summary>
		/// <returns></returns>
		public DataTable ListParts_ForKit()
		{
			
			//lets get this all set up

			SqlCommand objCmd = new SqlCommand();
			// Looks up by the name in the loaded row, so an unsaved rename queries under the new
			// name, and "" is used when nothing is loaded.
			objCmd.Parameters.Add (new SqlParameter("@kit_name",(object)Name));

			//execute it
			return (AccessSP.Table_SP(dbString,
				"Kits_Labor_Parts_ListForKit", objCmd));
		}

		/// <summary>
		/// Returns datatable filled with <BR/>
		/// part_number (S, 50)<BR/>
		/// descrip (S, descrip) or (K, descrip)<BR/>
		/// qty needed (double)<BR/>
		/// qty in stock (double)<BR/>
		/// if is a part (S) or kit (K)
		/// </summary>
		/// <returns></returns>
		public DataTable ListParts_Needed(string LocationID, bool IsIndivInspection)
		{
			//part vars
			double Qty = 0.0;
			double QtyStock = 0.0;
			string PN = "";
			bool IsAKit = false;

			//table structure
			DataTable dt = new DataTable("Parts_Needed");
			dt.Columns.Add("part_number", System.Type.GetType("System.String"));
			dt.Columns.Add("descrip", System.Type.GetType("System.String"));
			dt.Columns.Add("qty", System.Type.GetType("System.Double"));
			dt.Columns.Add("qty_stock", System.Type.GetType("System.Double"));
			dt.Columns.Add("is_kit", System.Type.GetType("System.Boolean"));
			
			DataTable dtParts = this.ListParts_ForKit();
			for (int i=0; i < dtParts.Rows.Count; i++)
			{
				PN = dtParts.Rows[i]["part_number"].ToString();
				Qty = (double)dtParts.Rows[i]["qty"];

				IsAKit = Convert.ToBoolean(dtParts.Rows[i]["is_kit"]);
				// Kits take their stock from PartsKits and single parts from MasterParts, both for
				// the given location.
				if (IsAKit)
				{
					QtyStock = PartsKits.StockQtyForKit(dbString, LocationID, PN, IsIndivInspection);
				}
				else
				{	//we're a part
					QtyStock = MasterParts.StockInfo.GetStockInfo(dbString, PN, LocationID, IsIndivInspection).Qty_Stock;
				}

				// Only lines short of stock are listed. For example, qty 3 with stock 3 is left
				// out, while stock 2 is listed.
				if (Qty > QtyStock)
				{
					//let's add it to the datatable
					DataRow dr = dt.NewRow();
					dr["part_number"] = PN;
					dr["descrip"] = dtParts.Rows[i]["descrip"].ToString();
					dr["qty"] = Qty;
					dr["qty_stock"] = QtyStock;
					dr["is_kit"] = IsAKit;

					dt.Rows.Add(dr);

				}
				
			}
			// Accepted so the caller receives rows in the Unchanged state.
			dt.AcceptChanges();
	
			return dt;
		}

		///<summary>
		/// Duplicates ALL records of a kit from one KitName to another
		/// Returns primary key of new kit if successful, else returns 0
		///</summary>
		///<para><I>ConnectionString</I> - database connection</para>
		///<para><I>CurrentKit</I> - name of kit to copy</para>
		///<para><I>NewKitName</I> - name to save new kit as</para>
		public static long DuplicateKit(string ConnectionString, string CurrentKit, string NewKitName)
		{
			//wait, see if the new kit name does not already exist
			if ((LaborKits.DoesKitExist(ConnectionString, NewKitName) == false) && (LaborKits.DoesKitExist(ConnectionString, CurrentKit) == true))
			{
				//get a listing of all the records needed...
				int i = 0;
				long lngId = 0;
				long lngDupId = 0;  
				DataTable dtOld = new DataTable();
				DataTable dtNew = new DataTable();
				DataTable dtList = new DataTable();
				DataTable dtLimList = new DataTable();
				DataTable dtOSRList = new DataTable();

				// The copies get empty location and company, which are only handed on to the item
				// child.
				LaborKits oldKit = new LaborKits(ConnectionString, "", "");

				LaborKits newKit = new LaborKits(ConnectionString, "", "");

				//used to get picture directory
				string PicsLocation = LanraRel.Config.Options_All.Get_PicsLocation(ConnectionString);
				string strOldDir = "";
				string strNewDir = "";
				string qry = "";
				
				//load picture object so we can get picture directories
				LanraRel.Records.WO.Files KitPics = new LanraRel.Records.WO.Files(ConnectionString, "", PicsLocation);
				CalvaTia.FileIO.FilesInDirectory picFile = new FilesInDirectory();

				KitPics.LaborKitMode = true;

				oldKit.Load(CurrentKit);  
				// AddNew inserts and saves the overview row immediately, so the new kit exists
				// even if a later step throws.
				newKit.AddNew(NewKitName);

				newKit.Description = oldKit.Description;
				newKit.Labor = oldKit.Labor;
				newKit.Labor_Use = oldKit.Labor_Use;
				newKit.Parts = oldKit.Parts;
				newKit.Parts_Use = oldKit.Parts_Use;
				newKit.Notes = oldKit.Notes;

				// Writes the fields copied above onto the row AddNew already inserted.
				newKit.SaveInfo();

				//list items...
				dtList = oldKit.myEstInfo.ListItems();
				for (i = 0; i < dtList.Rows.Count; i++)
				{
					dtOld.Clear();
					dtNew.Clear();

					dtLimList.Clear();
					dtOSRList.Clear();

					lngId = Convert.ToInt64(dtList.Rows[i]["id"]);

					oldKit.myEstInfo.Load(lngId);
					
					newKit.myEstInfo.AddNew();
					
					dtOld = oldKit.myEstInfo.GetActualDataTable();
					dtNew = newKit.myEstInfo.GetActualDataTable();

					CopyDataTable_Row.CopyData(dtOld.Rows[0], dtNew.Rows[0], "id", "fid", "");

					// The copy goes straight into the DataTable rather than through the setters,
					// so the dirty flag has to be set by hand or SaveInfo would skip it.
					newKit.myEstInfo.IsDirty = true;
					newKit.myEstInfo.SaveInfo();

                    // Listed after oldKit.myEstInfo.Load, which passes the old item's id to
                    // oldKit's children through Loaded_NewItem, so these lists hold only this
                    // item's parts and OSRs. The AddNew calls below attach to the item just added
                    // to newKit, by the same route.
                    dtLimList = oldKit.myParts.ListParts();
                    dtOSRList = oldKit.myOSR.ListItems();

					//so set up child record sources...
					
					for  (int j = 0; j < dtLimList.Rows.Count; j++)
					{
						lngDupId = (long)dtLimList.Rows[j]["id"];
						
						//old ones...
						oldKit.myParts.Load(lngDupId);
						
						//new ones...
						newKit.myParts.AddNew(oldKit.myParts.PartNumber, oldKit.myParts.Description, oldKit.myParts.Qty, 
							oldKit.myParts.Is_Kit, oldKit.myParts.Price, oldKit.myParts.Price_Use,
							oldKit.myParts.No_AutoUpdate_Description);
					}
					
					for  (int j = 0; j < dtOSRList.Rows.Count; j++)
					{
						lngDupId = (long)dtOSRList.Rows[j]["id"];
						
						//old ones...
						oldKit.myOSR.Load(lngDupId);
						
						//new ones...
						newKit.myOSR.AddNew();

						dtOld = oldKit.myOSR.GetActualDataTable();
						dtNew = newKit.myOSR.GetActualDataTable();

						CopyDataTable_Row.CopyData(dtOld.Rows[0], dtNew.Rows[0], "id", "fid", "");
						newKit.myOSR.IsDirty = true;
						newKit.myOSR.SaveInfo();
					}


					//last, see if we're still dealing with a picture directory
					if (PicsLocation != "")						
					{
						try
						{
							//let's grab the picture directories
							strOldDir = KitPics.Get_Directory(oldKit.myEstInfo.PrimaryKey);							
							strNewDir = KitPics.Get_Directory(newKit.myEstInfo.PrimaryKey);

							//let's copy all pics from the old item directory to the new item directory
							picFile.CopyAllFiles(strOldDir, strNewDir);
							
							//copy the picture definitions of the old item to the new item
							qry = "INSERT INTO Kits_Labor_Pics (fid, filename, caption, order_num) SELECT @new_fid, filename, caption, order_num FROM Kits_Labor_Pics WHERE fid = @old_fid";
							// Picture rows of the old item are inserted under the new item's id,
							// keeping file name, caption and order.
							SqlCommand objCmdXY = new SqlCommand();
							objCmdXY.Parameters.Add(new SqlParameter("@new_fid", SqlDbType.BigInt, 8));						
							objCmdXY.Parameters.Add(new SqlParameter("@old_fid", SqlDbType.BigInt, 8));						
							objCmdXY.Parameters["@new_fid"].Value = newKit.myEstInfo.PrimaryKey;						
							objCmdXY.Parameters["@old_fid"].Value = oldKit.myEstInfo.PrimaryKey;			
							
							AccessSP.Manual_Query(ConnectionString,	qry, objCmdXY);  //returns rec aff
							objCmdXY.Dispose(); objCmdXY = null;						
						}
						catch(Exception){}
					}
				}

				// Runs once after all items are copied and works on the two overview ids, not item
				// ids.
				SqlCommand objCmd = new SqlCommand();
				objCmd.Parameters.Add(new SqlParameter("@old_kit", SqlDbType.BigInt, 8));
				objCmd.Parameters.Add(new SqlParameter("@new_kit", SqlDbType.BigInt, 8));
				
				objCmd.Parameters["@old_kit"].Value = oldKit.PrimaryKey;
				objCmd.Parameters["@new_kit"].Value = newKit.PrimaryKey;

				//add new records...
				AccessSP.NonQuery(ConnectionString, "Kits_Labor_DuplicateLimits", objCmd);
				objCmd.Dispose(); objCmd = null;

				//return the new primary key...
				return newKit.PrimaryKey;
			}
			else
			{
				// Reached when NewKitName already exists or CurrentKit does not; nothing has been
				// written.
				return 0;
			}

		}

		/// <summary>
		/// Returns values for Parts of this kit...
		/// returns array [0] = quantity
		/// returns array [1] = price
		/// Will return 0, if no record is found.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="KitName"></param>
		/// <returns></returns>
		public static double[] PartsValues(string ConnectionString, string KitName)
		{
			double[] sngReturn = new double[2];
			sngReturn[0] = 0; sngReturn[1] = 0;

			SqlCommand objCmd = new SqlCommand();

			objCmd.Parameters.Add("@kit_name", (object)KitName);

			DataTable dt = AccessSP.Table_SP(ConnectionString,
				"Kits_Labor_Overview_MPartsPricing", objCmd);
			
			// With no row returned both values stay 0.
			if (dt.Rows.Count > 0)
			{
				sngReturn[0] = Convert.ToDouble(dt.Rows[0][0]);
				sngReturn[1] = Convert.ToDouble(dt.Rows[0][1]);
			}

			return sngReturn;
		}

		/// <summary>
		/// Returns an array with totals based off of a customer for this kit
		/// 
		/// [0] Parts
		/// [1] Labor
		/// [2] OSR
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="KitName"></param>
		/// <param name="LocationID"></param>
		/// <param name="CompanyName"></param>
		/// <returns></returns>
		public static double[] GetRetailsForKit(string ConnectionString, string KitName, string LocationID, string CompanyName)
		{
			double[] sngReturn = new double[3];
			sngReturn[0] = 0; sngReturn[1] = 0; sngReturn[2] = 0;

			SqlCommand objCmd = new SqlCommand();
			objCmd.Parameters.Add("@kit_name", (object)KitName);
			objCmd.Parameters.Add("@loc_id", (object)LocationID);
			objCmd.Parameters.Add("@company_name", (object)CompanyName);

			DataTable dt = AccessSP.Table_SP(ConnectionString,
				"Kits_Labor_GetTotalsForCustomer", objCmd);
			
			// With no row returned all three totals stay 0.
			if (dt.Rows.Count > 0)
			{
				sngReturn[0] = Convert.ToDouble(dt.Rows[0][0]);
				sngReturn[1] = Convert.ToDouble(dt.Rows[0][1]);
				sngReturn[2] = Convert.ToDouble(dt.Rows[0][2]);
			}
			dt.Dispose(); dt = null;
			objCmd.Dispose(); objCmd = null;

			return sngReturn;
		}


		#endregion
	}
}
