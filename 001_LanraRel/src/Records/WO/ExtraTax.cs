using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;
using LanraRel.Security;

namespace LanraRel.Records.WO
{
	public class ExtraTax : EBisGeneral_Record
	{
		// Event Handler to tell the rest of the world that a new
		// record was added to the database.
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;
		public event LoadedRecord Loaded_Record;

		// Table name
		private string tblName;

		// Security object
		private LanraRel.Security.Security_Base objSec;
		private string strUserName;
		private bool bIsLocked;

		// ID of the work order this is stored on
		private long lngWOID;


		public ExtraTax(String ConnectionString, string UserName) : base()
		{
			// Create the dataset
			ds = new DataSet();

			// Store the strings
			dbString = ConnectionString;
			strUserName = UserName;

			// Initialize table name
			tblName = "WO_ExtraTax";

			// Hook in the force save best effort
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			// These handlers reload by the current key and save again. They are attached to the
			// base class's force-save hooks.
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		// This function disposes of everything held in this class
		public void DisposeEverything()
		{
			// Clear and null out string objects
			tblName = "";
			tblName = null;
			strUserName = "";
			strUserName = null;

			// Get rid of the security object
			if (objSec != null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}

			// Get rid of the base-general class
			this.Dispose_Everything();
		}

		// This function will reload the data
		void ReloadInfoForForceSave()
		{
			// reload the information
			this.Load(PrimaryKey);
		}

		void SaveInfoForForceSave()
		{
			// Save the information
			this.SaveInfo();
		}


		// This function initializes all the info
		public void InitializeInfo(bool IsRepairOrder, long WO_Overview_ID)
		{
			// The lock state is read once below and is not refreshed until InitializeInfo runs
			// again.
			lngWOID = WO_Overview_ID;

			EBis_Sections WhichSection = EBis_Sections.MasterVendors;

			// Look up section to use
			WhichSection = EBis_Sections.WorkOrder;
			// Repair orders are checked against the RepairOrder section, all other orders against
			// WorkOrder.
			if (IsRepairOrder)
			{
				WhichSection = EBis_Sections.RepairOrder;
			}

			// Initialize security
			objSec = new LanraRel.Security.Security_Base(dbString, strUserName, WhichSection);

			// Check Lock
			bIsLocked = WO.Overview.ShouldWorkOrderBeLocked(dbString, WO_Overview_ID);
		}


		private void LoadSecurityIfNeeded(long WO_Overview_ID)
		{
			// lngWOID starts at 0 and changes only through InitializeInfo. Security and the lock
			// flag are therefore rebuilt only when a different order id is passed.
			if (lngWOID != WO_Overview_ID)
			{
				// Check for repair order
				bool IsRepairOrder = WO.Overview.IsRepairOrder(dbString, WO_Overview_ID);
				// Initialize info
				this.InitializeInfo(IsRepairOrder, WO_Overview_ID);
			}
		}



		// This function will load up the record based on the value passed
		// into it
		public void Load(long ID)
		{
			LoadInfo(ID, "", 0, false);
		}


		// This is the private function that does the loading of the data.
		private void LoadInfo(long lval, string name, long WO_Overview_ID, bool CreateRecord)
		{
			if (IsLoaded)
			{
				// Pending edits are saved before the rows are cleared. Clearing keeps the tables,
				// so after Fill, Rows[0] is always the newly selected row.
				SaveInfo();
				ds.Clear();
			}

			// Clear everything out and recalculate on reload
			this.JustLoadedRecord();

			// Check for existing data adapter
			if (da == null)
			{
				// We have to create it
				da = new SqlDataAdapter("", dbString);
			}
			else
			{
				// The adapter is reused across loads, so the previous @id parameter has to be
				// removed before a new one is added.
				da.SelectCommand.Parameters.Clear();				// start over
			}

			// Setup procedure
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			// Blank out if we're creating
			if (CreateRecord)
			{
				// A create always selects with key 0. A row is built below only when that select
				// returns nothing.
				lval = 0;
			}

			// Go get the data
			da.SelectCommand.CommandText = "WO_ExtraTax_Select";
			da.SelectCommand.Parameters.Add("@id", lval);
			da.Fill(ds);

			IsLoaded = true;

			// An empty result with a valid create request builds a new row. Any other empty result
			// leaves FoundRecord false, and the properties then return their defaults.
			if (ds.Tables[0].Rows.Count == 0)
			{
				// Check for an insert
				if (CreateRecord && WO_Overview_ID > 0 && name != "")
				{
					// Create a new row of type FillTable
					SetFieldtoBlank Blanker = new SetFieldtoBlank();
					DataRow dr = ds.Tables[0].NewRow();

					// Setup the defaults - start at 1 because we don't want to set the row ID value to blank
					int i = 0;
					int iEnd = ds.Tables[0].Columns.Count;
					for (i=1; i < iEnd; i++)
					{
						Blanker.SetField(ds, dr, i);
					}

					// Set after the blanking loop so these values are not overwritten by it.
					dr["fid"] = WO_Overview_ID;
					dr["name"] = name;

					// Add the row
					ds.Tables[0].Rows.Add(dr);

					// Save the changes
					IsDirty = true;
					WillInsert = true;
					// With WillInsert set, SaveInfo captures the new key and writes it into the
					// row, so the log entry and loadedValue below see the real id.
					SaveInfo();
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

			// Clear dirty flag
			IsDirty = false;

			// Log access
			if (FoundRecord && strUserName != "")
			{
				// DidAdd marks this load as a creation, logged as Added rather than Opened.
				// Nothing is logged when there is no user name.
				if (DidAdd)
				{
					objSec.LogDatabaseTransaction("WO_ExtraTax",
						ds.Tables[0].Rows[0]["id"].ToString(),
						"", "", "", "", "", (int)ActionTaken.Add, "");
				}
				else
				{
					objSec.LogDatabaseTransaction("WO_ExtraTax",
						ds.Tables[0].Rows[0]["id"].ToString(),
						"", "", "", "", "",
						(int)ActionTaken.View, "");
				}
			}

			// Force proper primary key loading
			loadedValue = this.PrimaryKey;

			// Tell the world we loaded a record
			try
			{
				// Loaded_Record is null when nobody has subscribed. Every exception is swallowed
				// here, including those thrown by handlers.
				Loaded_Record();
			}
			catch (Exception)
			{
				// do nothing
			}
		}


		// This function will save all of the information
		public void SaveInfo()
		{
			// Check for a dirty record
			if (IsDirty == true)
			{
				// Setup  a flag to know whether or not to update the record
				bool UpdatedDataRecord = false;

				//Create command builder to generate the sql statements or commands
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				// Check if we need to  get a new primary key value
				if (WillInsert == true)
				{
					TableNameForPKeyGet = tblName;
					// Hooked before Update so that OnRowUpdated can capture the new key into
					// NewPKeyVal during the insert. The handler is removed and the connection
					// closed once the save has finished.
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}

				// See if this will help the 'Already Closed' error the users receive
				DataSet ds2 = ds.GetChanges();

				// Check for changes AND if there are no errors
				if (ds2 != null)
				{
					// Indicate that we did update something out there
					UpdatedDataRecord = true;

					try
					{
						//Let the data adapter make the database changes
						da.Update(ds2);
						DidSave = true;

						// Update PK
						if (WillInsert == true)
						{
							// Writing the new key changes the row after Update. AcceptChanges
							// right below clears that change, so the next save does not treat the
							// row as modified.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						// Accept changes
						ds.AcceptChanges();

						// log save
						if (!WillDelete && ds.Tables[0].Rows.Count > 0 && objSec != null)
						{
							objSec.LogDatabaseTransaction("WO_ExtraTax",
								ds.Tables[0].Rows[0]["id"].ToString(),
								"", "", "", "", "",
								(int)ActionTaken.Modify, "");
						}
					}
					catch (System.Data.DBConcurrencyException e)
					{
						// Reset dirty flag
						IsDirty = false;

						// IsDirty was cleared just above, so any Load run during ForceSave finds
						// nothing dirty and its SaveInfo call does not resubmit these failed
						// changes. An update that touched 0 rows goes to ForceSave. A failed
						// delete reports code db669. Anything else is rethrown with the message
						// and stack trace.
						if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >=0)
						{
							ForceSave();
						}
						else if (e.Message.IndexOf("DeleteCommand") >= 0)
						{
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Record\r\n" + e.Message + "\r\n" + e.StackTrace);
						}
					}
				}

				// Only finish this stuff if we made a save
				if (UpdatedDataRecord == true)
				{
					// Check if we need to  get a new primary key value
					if (WillInsert == true)
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						// Tell the world we inserted a record
						try
						{
							// Only NullReferenceException is caught, which covers an event with no
							// subscribers. Other exceptions from handlers propagate to the caller.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							// do nothing
						}
					}
					else if (WillDelete == true)
					{
						WillDelete = false;

						// Tell the world we deleted a record
						try
						{
							// NewPKeyVal holds the deleted row's id, set by Delete before the row
							// was removed.
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							// do nothing
						}
					}
					else
					{
						// Tell the world we saved/updated the record
						try
						{
							Updated_Record(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{
							// do nothing
						}
					}
				}

				//Dispose of the command builder so no harm done
				cb.Dispose();
				cb = null;

				// Get rid of dataset
				if (ds2 != null)
				{
					ds2.Dispose();
					ds2 = null;
				}

				//Reset the dirty flag
				IsDirty = false;
			}
		}


		// This function will add a new row to the database
		public void AddNew(string name, long WO_Overview_ID)
		{
			// Check security
			LoadSecurityIfNeeded(WO_Overview_ID);

			if (bIsLocked)
			{
				throw new ApplicationException("db700");
			}

			// Check Security
			if (!objSec.CanEdit)
			{
				throw new ApplicationException("sec100");
			}

			// An empty name or an order id of 0 or less passes the checks above but creates
			// nothing, and DidAdd is left as it was.
			if (name != "" && WO_Overview_ID > 0)
			{
				LoadInfo(0, name, WO_Overview_ID, true);
			}
		}


		// This function will add a new field from an information structure
		public void AddNew(ExtraTaxInfo i, long WO_Overview_ID)
		{
			// Check security
			LoadSecurityIfNeeded(WO_Overview_ID);

			if (bIsLocked)
			{
				throw new ApplicationException("db700");
			}

			// Check Security
			if (!objSec.CanEdit)
			{
				throw new ApplicationException("sec100");
			}

			// Actually create the record
			AddNew(i.NameOfTax, WO_Overview_ID);

			// Now set the values
			if (DidAdd)
			{
				// Values are applied only when a row was actually created. SetInfo goes through
				// the property setters, so every check runs again, and Name is trimmed and
				// length-checked.
				SetInfo(i);
				SaveInfo();
			}
		}


		// This function will delete the current row being viewed in the database
		public void Delete()
		{
			// Unlike AddNew, this does not call LoadSecurityIfNeeded. objSec must already be set
			// by InitializeInfo or AddNew.
			if (bIsLocked)
			{
				throw new ApplicationException("db700");
			}

			// Check Security
			if (!objSec.CanEdit)
			{
				throw new ApplicationException("sec100");
			}

			// The key is read before Delete, because the fields of a deleted row can no longer be
			// read through its current version. NewPKeyVal also gives Deleted_Record this id.
			NewPKeyVal = System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long DeletedID = NewPKeyVal;

			// Perform actual row removal
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();

			// log deletion
			if (ds.Tables[0].Rows.Count > 0)
			{
				// A loaded row marked with Delete stays in Rows until changes are accepted, so the
				// count above still includes it.
				objSec.LogDatabaseTransaction("WO_ExtraTax",
					DeletedID.ToString(),
					"", "", "", "", "",
					(int)ActionTaken.Delete, "");
			}

			// Do the update to disk
			IsDirty = true;
			// WillDelete sends SaveInfo down the delete branch and raises Deleted_Record. SaveInfo
			// clears the flag afterwards.
			SaveInfo();
			IsDirty = false;

			this.DidDeleteRecord(DeletedID);
		}


		// This function rejects any pending updates
		public void CancelUpdate()
		{
			IsDirty = false;
			// IsDirty must be cleared before reloading. Otherwise LoadInfo would call SaveInfo and
			// write the very edits being cancelled. loadedValue is the key captured at the end of
			// the last load.
			this.Load(this.loadedValue);
		}


		// ID
		public long ForeignID_WO_Overview_ID
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["fid"] = 0;

					// Convert.ToInt64 throws InvalidCastException on DBNull. The 0 written above
					// changes the row in the DataSet without setting IsDirty, so it reaches the
					// database only together with a later save.
					return 0;
				}
			}

			set
			{
				// The order lock (db700) is tested first, then the record lock (ui100), then edit
				// rights (sec100), and this order decides which code the caller sees. objSec must
				// already be set. Like every setter here, this writes Rows[0] and so needs a
				// loaded row.
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// verify
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["fid"] = value;

				IsDirty = true;
			}
		}


		// Name of the tax
		public string Name
		{
			get
			{
				// Check for non-existant dataset
				if (ds.Tables.Count == 0)
				{
					return "";
				}

				// Check for non-existant record
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["name"].ToString();
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Verify
				if (value.Length >= 50)
				{
					// The length is checked before trimming. A 50-character value with surrounding
					// spaces is rejected even though the stored text would be shorter; up to 49
					// characters pass.
					throw new ApplicationException("ui101");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["name"] = value.Trim();

				IsDirty = true;
			}
		}


		// Always Tax Flag
		public bool Always_Tax
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["always_tax"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["always_tax"] = false;

					// Same handling as ForeignID_WO_Overview_ID: Convert.ToBoolean throws on
					// DBNull, and the default written back is saved only with a later edit.
					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["always_tax"] = value;

				IsDirty = true;
			}
		}


		// Tax the Labor Shop
		public bool Tax_Labor
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["labor"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["labor"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["labor"] = value;

				IsDirty = true;
			}
		}


		// Tax the Parts Shop
		public bool Tax_Parts
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["parts"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["parts"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["parts"] = value;

				IsDirty = true;
			}
		}


		// Tax the Labor OSR
		public bool Tax_Labor_OSR
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["labor_osr"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["labor_osr"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["labor_osr"] = value;

				IsDirty = true;
			}
		}


		// Tax the Parts OSR
		public bool Tax_Parts_OSR
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_osr"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["parts_osr"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["parts_osr"] = value;

				IsDirty = true;
			}
		}


		// Tax the Ship In
		public bool Tax_ShipIn
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["ship_in"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["ship_in"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["ship_in"] = value;

				IsDirty = true;
			}
		}


		// Tax the Ship Out
		public bool Tax_ShipOut
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["ship_out"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["ship_out"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["ship_out"] = value;

				IsDirty = true;
			}
		}


		// Tax the EPA Charges
		public bool Tax_EPACharges
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["epa"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["epa"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["epa"] = value;

				IsDirty = true;
			}
		}


		// Tax the Oil Analysis
		public bool Tax_OilAnalysis
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["oil"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["oil"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["oil"] = value;

				IsDirty = true;
			}
		}


		// Tax Pilot Services
		public bool Tax_PilotServices
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["pilot"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["pilot"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["pilot"] = value;

				IsDirty = true;
			}
		}


		// Tax the Shop Supplies
		public bool Tax_ShopSupplies
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["shop"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["shop"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["shop"] = value;

				IsDirty = true;
			}
		}


		// Tax the Misc Charges
		public bool Tax_MiscCharges
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["misc"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["misc"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["misc"] = value;

				IsDirty = true;
			}
		}


		// Tax Fuel
		public bool Tax_Fuel
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["fuel"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["fuel"] = value;

				IsDirty = true;
			}
		}


		// Tax Tire Disposal
		public bool Tax_TireDisposal
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}

					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["tire"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["tire"] = false;

					return false;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["tire"] = value;

				IsDirty = true;
			}
		}


		// Tax Percentage
		public double Tax_Percentage
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["tax_percent"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["tax_percent"] = 0;

					return 0;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// verify
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["tax_percent"] = value;

				IsDirty = true;
			}
		}


		// Tax Minimum Amount
		public double Tax_MinAmount
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["min_amount"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["min_amount"] = 0;

					return 0;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// verify
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["min_amount"] = value;

				IsDirty = true;
			}
		}


		// Tax Maximum Amount
		public double Tax_MaxAmount
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToDouble(ds.Tables[0].Rows[0]["max_amount"]);
				}
				catch (InvalidCastException)
				{
					// blank out the record
					ds.Tables[0].Rows[0]["max_amount"] = 0;

					return 0;
				}
			}

			set
			{
				if (bIsLocked)
				{
					throw new ApplicationException("db700");
				}

				// Check for locking
				if (this.IsLocked)
				{
					throw new ApplicationException("ui100");
				}

				// Check Security
				if (!objSec.CanEdit)
				{
					throw new ApplicationException("sec100");
				}

				// verify
				if (IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				// Actually modify the data
				ds.Tables[0].Rows[0]["max_amount"] = value;

				IsDirty = true;
			}
		}


		// Returns the primary key ofthe tax
		public long PrimaryKey
		{
			get
			{
				try
				{
					// Check for non-existant dataset
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					// Check for non-existant record
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException)
				{
					// Unlike the field getters, nothing is written back here. A null key simply
					// reads as 0.
					return 0;
				}
			}
		}


		// This function will calculate the actual tax amount
		public double CalculateTax(double Labor_Shop, double Labor_OSR, double Parts_Shop, double Parts_OSR,
			double ShipIn, double ShipOut, double EPA, double Oil, double Pilot, double ShopSupplies,
			double MiscCharges, double Fuel, double TireDisposal)
		{
			// variable for calculations
			double Taxable = 0;

			// Add selected ammounts
			Taxable += ActualCalculateTax(Tax_EPACharges, EPA);
			Taxable += ActualCalculateTax(Tax_Fuel, Fuel);
			Taxable += ActualCalculateTax(Tax_Labor, Labor_Shop);
			Taxable += ActualCalculateTax(Tax_Labor_OSR, Labor_OSR);
			Taxable += ActualCalculateTax(Tax_MiscCharges, MiscCharges);
			Taxable += ActualCalculateTax(Tax_OilAnalysis, Oil);
			Taxable += ActualCalculateTax(Tax_Parts, Parts_Shop);
			Taxable += ActualCalculateTax(Tax_Parts_OSR, Parts_OSR);
			Taxable += ActualCalculateTax(Tax_PilotServices, Pilot);
			Taxable += ActualCalculateTax(Tax_ShipIn, ShipIn);
			Taxable += ActualCalculateTax(Tax_ShipOut, ShipOut);
			Taxable += ActualCalculateTax(Tax_ShopSupplies, ShopSupplies);
			Taxable += ActualCalculateTax(Tax_TireDisposal, TireDisposal);

			// Convert to percentage
			Taxable *= Tax_Percentage;
			// The summed amount is multiplied by Tax_Percentage as stored, with no division by
			// 100. Example: Tax_Labor and Tax_Parts set, every other flag clear, Labor_Shop 100
			// and Parts_Shop 50 give 150; a stored percentage of 0.05 then gives 7.5 before the
			// limits.
			Taxable = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(Taxable);

			// Factor in the min/max amounts
			if (Taxable > Tax_MaxAmount && Tax_MaxAmount > 0)
			{
				Taxable = Tax_MaxAmount;
			}
			else if (Taxable < Tax_MinAmount && Tax_MinAmount > 0)
			{
				Taxable = Tax_MinAmount;
			}

			// Math.Round with two decimals rounds half to even by default, so a limit of 5.125
			// comes out as 5.12.
			return System.Math.Round(Taxable, 2);
		}


		// This just checks the flag and returns the calculated amount of tax
		// if the flag is set
		private double ActualCalculateTax(bool bTax, double amountToTax)
		{
			// Unselected charge types add 0, so the amounts passed for them are ignored.
			if (bTax)
			{
				return amountToTax;
			}

			return 0;
		}


		// Returns all the interesting pieces of information in a structure
		public ExtraTaxInfo ReturnInfo()
		{
			ExtraTaxInfo Info	=	new ExtraTaxInfo();

			Info.EPACharges = Tax_EPACharges;
			Info.Fuel = Tax_Fuel;
			Info.Labor = Tax_Labor;
			Info.Labor_OSR = Tax_Labor_OSR;
			Info.MaxAmount = Tax_MaxAmount;
			Info.MinAmount = Tax_MinAmount;
			Info.MiscCharges = Tax_MiscCharges;
			Info.NameOfTax = Name;
			Info.OilAnalysis = Tax_OilAnalysis;
			Info.Parts = Tax_Parts;
			Info.Parts_OSR = Tax_Parts_OSR;
			Info.Percentage = Tax_Percentage;
			Info.PilotServices = Tax_PilotServices;
			Info.ShipIn = Tax_ShipIn;
			Info.ShipOut = Tax_ShipOut;
			Info.ShopSupplies = Tax_ShopSupplies;
			Info.TireDisposal = Tax_TireDisposal;
			Info.AlwaysTax = Always_Tax;

			return Info;
		}


		// Sets all the interesting pieces of information in a structure
		public void SetInfo(ExtraTaxInfo i)
		{
			// Each assignment goes through its setter and that setter's checks. A failure part way
			// through leaves the fields assigned before it already changed in the row.
			Tax_EPACharges = i.EPACharges;
			Tax_Fuel = i.Fuel;
			Tax_Labor = i.Labor;
			Tax_Labor_OSR = i.Labor_OSR;
			Tax_MaxAmount = i.MaxAmount;
			Tax_MinAmount = i.MinAmount;
			Tax_MiscCharges = i.MiscCharges;
			Name = i.NameOfTax;
			Tax_OilAnalysis = i.OilAnalysis;
			Tax_Parts = i.Parts;
			Tax_Parts_OSR = i.Parts_OSR;
			Tax_Percentage = i.Percentage;
			Tax_PilotServices = i.PilotServices;
			Tax_ShipIn = i.ShipIn;
			Tax_ShipOut = i.ShipOut;
			Tax_ShopSupplies = i.ShopSupplies;
			Tax_TireDisposal = i.TireDisposal;
			Always_Tax = i.AlwaysTax;
		}


		// This function checks to see if a certain tax already exists on a work order
		public static bool DoesNameExist(string ConnectionString,
			string Name, long WO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();
			bool RetVal;

			cmd.Parameters.Add("@fid", WO_Overview_ID);
			cmd.Parameters.Add("@name", Name);

			// AddNew does not check for duplicate names itself, so callers can use this before
			// adding.
			RetVal = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_ExtraTax_DoesExist", cmd);

			// Clean up a wee bit
			cmd.Dispose();
			cmd = null;

			// Return our value
			return RetVal;
		}


		// This function returns a resultset of all the taxes on the work order
		public static DataTable ListNames(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable RetVal;

			cmd.Parameters.Add("@fid", WO_Overview_ID);

			// One row per tax on the order, as returned by WO_ExtraTax_List.
			RetVal = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_ExtraTax_List", cmd);

			// Clean up a wee bit
			cmd.Dispose();
			cmd = null;

			// Return our value
			return RetVal;
		}
	}
}
