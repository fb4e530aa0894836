/*
 * Loads, edits, saves and deletes one labor line of a kit, held as row 0 of a one-table DataSet
 * that the Kits_Labor_Indiv_Select procedure fills and a SqlDataAdapter writes back. LoadInfo
 * saves any pending edits before it reloads. It then either finds the row or, when adding under a
 * kit, builds a row with defaults and inserts it at once. Property setters write into row 0 and
 * set IsDirty. SaveInfo sends only the changed rows and raises the insert, update or delete event.
 * Static helpers list a kit's items and get the next item number through AccessSP.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;


using LanraRel;
using LanraRel.Records;


using LanraRel.Records.WO;
using CalvaTia.Records;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// ds, da, dbString, IsDirty, WillInsert, NewPKeyVal and the other state used here are not
	/// declared in this class and come from EBisGeneral_Record.
	/// </summary>
	public class LaborKits_Item : EBisGeneral_Record
	{
		#region Implementation of RII List

		/// <summary>
		/// Raised by SaveInfo after a write succeeds. Each call sits in a try that catches
		/// NullReferenceException, so an event with no subscriber is skipped without error.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;



		#endregion


		#region Implmentation of Additional functionality

		/// <summary>
		/// Loaded_NewItem fires at the end of every LoadInfo with the current key. The Category
		/// setter fires Updated_SpecialRateForItem when it finds a category rate. The Warranty and
		/// Warranty_Use setters fire Changed_WarrantyInfo.
		/// </summary>
		public event LoadedNewItem Loaded_NewItem;
		public event GeneralDelegate Updated_SpecialRateForItem;
		public event GeneralDelegate Changed_WarrantyInfo;



		#endregion
		#region Delegate handlers

		/// <summary>
		/// Hooked in the constructor to ReloadInfo_ForForceSave; it re-reads the currently loaded
		/// key from the database.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			//this is the functionality to actually save a record
			SaveInfo();
		}


		#endregion

		#region Internal Variables

		/// <summary>
		/// Handed to TableNameForPKeyGet before an insert.
		/// </summary>
		private string tblName;

		/// <summary>
		/// Id of the parent kit, which the caller sets directly. AddNew does nothing while it is 0
		/// or less, new rows take it as fid, and ListItems filters by it.
		/// </summary>
		public long Kit_OV_ID;
		/// <summary>
		/// Read once in the constructor. New rows take it, and the Department getter falls back to
		/// it when the column is empty.
		/// </summary>
		private string defDepartment;

		/// <summary>
		/// Passed to the category rate lookup in the Category setter; an empty company name skips
		/// that lookup.
		/// </summary>
		private string strLocID;
		private string strCompName;

		#endregion


		#region Constructors
		/// <summary>
		/// The constructor loads nothing. Call Load or AddNew before using the properties: the
		/// getters check for a missing table or row, but the setters index row 0 directly and throw
		/// if there is none.
		/// </summary>
		public LaborKits_Item(string ConnectionString, string LocationID, string CompanyName)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			tblName = "Kits_Labor_Indiv";
			this.defDepartment = LanraRel.Config.Options_All.DefaultDepartmentForWORO(dbString);
			
			this.strLocID = LocationID;
			this.strCompName = CompanyName;

			ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);

		}

		#endregion
		#region Loading and Saving info

		public void Load(long ID)
		{
			LoadInfo(ID,false);
		}


		/// <summary>
		/// With CreateRecord true and a positive Kit_OV_ID, this inserts a new row. Otherwise it
		/// loads the row whose id is ID.
		/// </summary>
		private void LoadInfo(long ID, bool CreateRecord)
		{
			// Edits to the previous record are saved before the dataset is cleared, so switching
			// records keeps them. If that save throws, the reload never happens.
			if(IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();
			}

			this.JustLoadedRecord();

			// The adapter is built once and reused on later loads; only its command parameters are
			// reset each time.
			if(da == null)
				da = new SqlDataAdapter("",dbString);
			else
			{
				da.SelectCommand.Parameters.Clear();
			}
			// When creating, the select runs with @id 0 instead of ID. The new row is built only
			// if that fill returns no rows.
			if(CreateRecord && Kit_OV_ID > 0)
			{
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Kits_Labor_Indiv_Select";
			
				da.SelectCommand.Parameters.Clear();
				da.SelectCommand.Parameters.Add ("@id",Convert.ToInt64(0));
				
			}
			else
			{
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Kits_Labor_Indiv_Select";

				da.SelectCommand.Parameters.Clear();
				da.SelectCommand.Parameters.Add ("@id",ID);
				
			}			

			da.Fill(ds);

			this.IsLoaded = true;
            // With no rows, a blank row is made only in create mode. In load mode FoundRecord
            // becomes false, and nothing is thrown.
            if(ds.Tables[0].Rows.Count == 0)
			{
				if(CreateRecord && Kit_OV_ID > 0)
				{
					SetFieldtoBlank SFB = new SetFieldtoBlank();
					DataRow dr = ds.Tables[0].NewRow();
					
				
					int i=0;
					int ColCount = ds.Tables[0].Columns.Count;
					// Starts at 1, so SetField never touches column 0.
					for(i=1;i<ColCount;i++)
					{
						SFB.SetField(ds,dr,i);
					}

					// For example, with Kit_OV_ID 42 the row gets fid 42, the number from
					// Kits_Labor_Indiv_GetNextNum, billing "Hourly" and the default department.
					dr["fid"] = Kit_OV_ID;
					dr["item_num"] = GetNextItemNumber(dbString,Kit_OV_ID);
					dr["billing_method"] = "Hourly";
					dr["depart"] = this.defDepartment;

					ds.Tables[0].Rows.Add(dr);

					// With IsDirty and WillInsert set, the SaveInfo call just below inserts the
					// row right away, so the new item has a database id as soon as AddNew returns.
					IsDirty = true;
					WillInsert = true;

					SaveInfo();

					this.FoundRecord = true;
					this.DidAdd = true;

			
				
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

			// Cleared after every load, including the insert path, so unchanged data is not
			// written again by the next SaveInfo.
			IsDirty = false;

			// The event is invoked without a null check. With no subscriber, the
			// NullReferenceException lands in the empty catch, which also swallows any handler
			// exception.
			try
			{
				this.Loaded_NewItem(this.PrimaryKey);
			}
			catch(Exception){}

			// CancelUpdate reloads this key; after an insert it holds the new id.
			this.loadedValue = this.PrimaryKey;
		}


		/// <summary>
		/// Does nothing unless IsDirty is set. IsDirty is cleared before this returns, or before it
		/// throws from the concurrency catch.
		/// </summary>
		public void SaveInfo()
		{
		
		
			if(IsDirty)
			{
				bool SaveSomething = false;
				// The command builder generates the insert, update and delete commands from the
				// adapter's select.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				
				// For an insert, OnRowUpdated is attached to the adapter for this update and the
				// update command's connection is kept, so it can be closed afterwards.
				if(WillInsert)
				{
					TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}
				
				// GetChanges returns null when no row changed; then nothing is written and no
				// event fires.
				DataSet dsTemp = ds.GetChanges();

				if(dsTemp != null)
				{
					SaveSomething = true;
			
					try
					{
						da.Update(dsTemp);
						this.DidSave = true;

						if(WillInsert)
						{
							// The new key is copied into the id column before AcceptChanges, so
							// PrimaryKey returns it from then on.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						// Marks rows unchanged. For a delete it removes row 0, so Tables[0] ends
						// up empty.
						ds.AcceptChanges();

							
					}
					catch(DBConcurrencyException SaveException)
					{
						IsDirty = false;

						// The path is chosen by matching the exception's message text. "Affected
						// 0" on an update goes to ForceSave; a failed delete becomes "db669";
						// anything else is rethrown with the message and stack trace. On the
						// ForceSave path, SaveSomething is still true and the events below still
						// fire.
						if(SaveException.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							this.ForceSave();
						}
						else
						{
							if(SaveException.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record"+"\r\n"+SaveException.Message+"\r\n"+SaveException.StackTrace);
							}
						}
					}
				
				}

				if(SaveSomething)
				{
					if(WillInsert)
					{
						// Detaching the handler stops the next insert from attaching a second
						// copy. The connection kept above is closed here.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();	
						this.WillInsert = false;
						this.DidInsert = true;
				
						try
						{
							Inserted_Record(NewPKeyVal);
						}
						catch(NullReferenceException){                               }
					}
					else if(WillDelete)
					{
						WillDelete = false;
						try
						{
							// NewPKeyVal holds the deleted row's id, which Delete set before
							// removing the row.
							this.Deleted_Record(NewPKeyVal);
						}
						catch(NullReferenceException){}
					}
					else
					{
						try
						{
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException){}
					}
				}

			
		
			
				IsDirty = false;
			}
		}


		/// <summary>
		/// Ignored while Kit_OV_ID is 0 or less. Otherwise pending edits are saved, and a new row
		/// is inserted and left loaded.
		/// </summary>
		public void AddNew()
		{
			if(Kit_OV_ID > 0)
			{
				LoadInfo(0,true);
			}
		}

		/// <summary>
		/// Needs a loaded row, or the indexing throws. It marks row 0 deleted and saves through the
		/// generated delete command. It raises Deleted_Record and then DidDeleteRecord with the
		/// same key. Afterwards the table is empty and every getter returns its default.
		/// </summary>
		public void Delete()
		{
		
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long pk = NewPKeyVal;
		
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			
			ds.Tables[0].Rows[0].Delete(); 
			
	
			IsDirty = true;
			
			this.SaveInfo();
			IsDirty=false;

			this.DidDeleteRecord(pk);
		}


		/// <summary>
		/// IsDirty is cleared first so that LoadInfo's save-before-reload step skips the pending
		/// edits. Those edits are thrown away when loadedValue is read back.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			this.Load(this.loadedValue);
		}

		/// <summary>
		/// The same as CancelUpdate: the row is re-read from the database and unsaved edits are
		/// lost.
		/// </summary>
		public void RefreshItem()
		{
			CancelUpdate();
		}

		#endregion

		#region Information Access
	
		public long ForeignID_Kit_OV_ID
		{
			get
			{
				// The numeric and bool getters follow one pattern. With no table or row they
				// return 0 or false. A DBNull in the column makes Convert throw
				// InvalidCastException; the getter then writes 0 or false into the row and returns
				// it, without setting IsDirty.
				try
				{
					if(ds.Tables.Count == 0)
						return 0;
					
					if(ds.Tables[0].Rows.Count == 0)
						return 0;
					
					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch(InvalidCastException){
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;}
			}
			set
			{
				// Every setter throws "ui100" while IsLocked is set. The numeric ones also throw
				// "ui102" when IsNumeric rejects the value.
				if(this.IsLocked) throw new ApplicationException("ui100");
				if(!this.IsNumeric(value)) throw new ApplicationException("ui102");

				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}
		}

		public int ItemNumber
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
						return 0;
					
					if(ds.Tables[0].Rows.Count == 0)
						return 0;
					
					return Convert.ToInt32(ds.Tables[0].Rows[0]["item_num"]);
				}
				catch(InvalidCastException){
					ds.Tables[0].Rows[0]["item_num"] = 0;
					return 0;}
			}
			set
			{
				if(this.IsLocked) throw new ApplicationException("ui100");
				if(!this.IsNumeric(value)) throw new ApplicationException("ui102");

				ds.Tables[0].Rows[0]["item_num"] = value;
				IsDirty = true;
			}
		}

		public string Discrepancy
		{
			// The string getters return "" with no table or row, and a DBNull column also comes
			// back as "" through ToString.
			get
			{
				if(ds.Tables.Count == 0)
					return "";
					
				if(ds.Tables[0].Rows.Count == 0)
					return "";
					
				return ds.Tables[0].Rows[0]["discrep"].ToString();
			}
			set
			{
				if(this.IsLocked) throw new ApplicationException("ui100");
				// The length is checked before Trim, so a value just at the limit is rejected even
				// if trimming would shorten it.
				if(value.Length >= 1073741823) throw new ApplicationException("ui101");

				ds.Tables[0].Rows[0]["discrep"] = value.Trim();
				IsDirty = true;
			}
		}

		public string CorrectiveAction
		{
			get
			{
				if(ds.Tables.Count == 0)
					return "";
					
				if(ds.Tables[0].Rows.Count == 0)
					return "";
					
				return ds.Tables[0].Rows[0]["caction"].ToString();
			}
			set
			{
				if(this.IsLocked) throw new ApplicationException("ui100");
				if(value.Length >= 1073741823) throw new ApplicationException("ui101");

				ds.Tables[0].Rows[0]["caction"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Category
		{
			get
			{
				if(ds.Tables.Count == 0)
					return "";
					
				if(ds.Tables[0].Rows.Count == 0)
					return "";
					
				return ds.Tables[0].Rows[0]["category"].ToString();
			}
			set
			{
				if(this.IsLocked) throw new ApplicationException("ui100");
				// Values of 50 characters or more are rejected, so the limit here is 49. ATA_Code
				// below allows up to 100.
				if(value.Length >= 50) throw new ApplicationException("ui101");

				string OldCategory = ds.Tables[0].Rows[0]["category"].ToString();

				bool SaveIt = SpecialHourRate_Use;

				ds.Tables[0].Rows[0]["category"] = value.Trim();


				// Category is read again here, so the trimmed new value is compared with the old
				// one. For example, changing "A" to "B" when the lookup returns 85 sets
				// SpecialHourRate to 85, turns SpecialHourRate_Use on and fires
				// Updated_SpecialRateForItem. A rate of 0 or less leaves the special rate as it
				// was.
				if(OldCategory != Category && Category != "" && strCompName != "")
				{
					double SpecialRate = LanraRel.Records.WO.Categories_Rates.GetUniqueRateForCategory(dbString,strCompName,strLocID,this.Category);

					if(SpecialRate > 0)
					{
						SpecialHourRate = SpecialRate;
						SpecialHourRate_Use = true;
						if(Updated_SpecialRateForItem != null)
							Updated_SpecialRateForItem();
					}

				}

				IsDirty = true;
			}
		}

		public string ATA_Code
		{
			get
			{
				if(ds.Tables.Count == 0)
					return "";
					
				if(ds.Tables[0].Rows.Count == 0)
					return "";
					
				return ds.Tables[0].Rows[0]["ata_code"].ToString();
			}
			set
			{
				if(this.IsLocked) throw new ApplicationException("ui100");
				if(value.Length > 100) throw new ApplicationException("ui101");

				ds.Tables[0].Rows[0]["ata_code"] = value.Trim();
				IsDirty = true;
			}
		}

		    public string Grouping
		    {
			    get
			    {
				    if(ds.Tables.Count == 0)
					    return "";
					
				    if(ds.Tables[0].Rows.Count == 0)
					    return "";
					
				    return ds.Tables[0].Rows[0]["grouping"].ToString();
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(value.Length >= 50) throw new ApplicationException("ui101");

				    ds.Tables[0].Rows[0]["grouping"] = value.Trim();
				    IsDirty = true;
			    }
		    }

            public string Department
			{
				get
				{
					if(ds.Tables.Count == 0)
						return "";
					
					if(ds.Tables[0].Rows.Count == 0)
						return "";
					
					// A read can change the record: an empty depart is filled with the default and
					// IsDirty is set, so the next SaveInfo writes it.
					if(ds.Tables[0].Rows[0]["depart"].ToString() == "")
					{
						ds.Tables[0].Rows[0]["depart"] = this.defDepartment;
						this.IsDirty = true;
						return this.defDepartment;
					}

					return ds.Tables[0].Rows[0]["depart"].ToString();
				}
				set
				{
					if(this.IsLocked) throw new ApplicationException("ui100");
					if(value.Length >= 50) throw new ApplicationException("ui101");

					ds.Tables[0].Rows[0]["depart"] = value.Trim();
					IsDirty = true;
				}
			}

		    public string LogBook_Category
		    {
			    get
			    {
				    if(ds.Tables.Count == 0)
					    return "";
					
				    if(ds.Tables[0].Rows.Count == 0)
					    return "";
					
				    return ds.Tables[0].Rows[0]["logbook_category"].ToString();
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(value.Length >= 50) throw new ApplicationException("ui101");

				    ds.Tables[0].Rows[0]["logbook_category"] = value.Trim();
				    IsDirty = true;
			    }
		    }

		    public bool LogBook_DoNotUse
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return false;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return false;
					
					    return Convert.ToBoolean(ds.Tables[0].Rows[0]["logbook_donotuse"]);
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["logbook_donotuse"] = false;
    
					    return false;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");


				    ds.Tables[0].Rows[0]["logbook_donotuse"] = value;
				    IsDirty = true;
			    }
		    }

		    public bool Requires_RII
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return false;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return false;
					
					    return Convert.ToBoolean(ds.Tables[0].Rows[0]["rii"]);
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["rii"] = false;
    
					    return false;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");


				    ds.Tables[0].Rows[0]["rii"] = value;
				    IsDirty = true;
			    }
		    }

		    public string Labor_Kit
		    {
			    get
			    {
				    if(ds.Tables.Count == 0)
					    return "";
					
				    if(ds.Tables[0].Rows.Count == 0)
					    return "";
					
				    return ds.Tables[0].Rows[0]["labor_kit"].ToString();
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(value.Length >= 50) throw new ApplicationException("ui101");

				    ds.Tables[0].Rows[0]["labor_kit"] = value.Trim();
				    IsDirty = true;
			    }
		    }

		    public string BillingMethod
		    {
			    get
			    {
				    if(ds.Tables.Count == 0)
					    return "";
					
				    if(ds.Tables[0].Rows.Count == 0)
					    return "";
					
				    return ds.Tables[0].Rows[0]["billing_method"].ToString();
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(value.Length >= 50) throw new ApplicationException("ui101");

				    ds.Tables[0].Rows[0]["billing_method"] = value.Trim();
				    IsDirty = true;
			    }
		    }

		    public double Estimate_Hours
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return 0;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return 0;
					
					    return Convert.ToDouble(ds.Tables[0].Rows[0]["est_hours"]); 
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["est_hours"] = 0;
    
					    return 0;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(!this.IsNumeric(value)) throw new ApplicationException("ui102");
    
				    ds.Tables[0].Rows[0]["est_hours"] = value;
				    IsDirty = true;
			    }
		    }

		    public double FlatRate
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return 0;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return 0;
					
					    return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate"]); 
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["flat_rate"] = 0;
    
					    return 0;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(!this.IsNumeric(value)) throw new ApplicationException("ui102");
    
				    ds.Tables[0].Rows[0]["flat_rate"] = value;
				    IsDirty = true;
			    }
		    }

		    public double FlatRate_Qty
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return 0;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return 0;
					
					    return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate_qty"]); 
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["flat_rate_qty"] = 0;
    
					    return 0;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(!this.IsNumeric(value)) throw new ApplicationException("ui102");
    
				    ds.Tables[0].Rows[0]["flat_rate_qty"] = value;
				    IsDirty = true;
			    }
		    }

		    public double SpecialHourRate
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return 0;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return 0;
					
					    return Convert.ToDouble(ds.Tables[0].Rows[0]["special_hr_rate"]); 
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["special_hr_rate"] = 0;
    
					    return 0;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(!this.IsNumeric(value)) throw new ApplicationException("ui102");

				    ds.Tables[0].Rows[0]["special_hr_rate"] = value;
				    IsDirty = true;
			    }
		    }

		    public bool SpecialHourRate_Use
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return false;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return false;
					
					    return Convert.ToBoolean(ds.Tables[0].Rows[0]["special_hr_rate_use"]);
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["special_hr_rate_use"] = false;
    
					    return false;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");


				    ds.Tables[0].Rows[0]["special_hr_rate_use"] = value;
				    IsDirty = true;
			    }
		    }

		    public string Warranty
		    {
			    get
			    {
				    if(ds.Tables.Count == 0)
					    return "";
					
				    if(ds.Tables[0].Rows.Count == 0)
					    return "";
					
				    return ds.Tables[0].Rows[0]["warranty"].ToString();
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");
				    if(value.Length >= 50) throw new ApplicationException("ui101");

				    ds.Tables[0].Rows[0]["warranty"] = value.Trim();
				    IsDirty = true;
				    // Fires after every set, even when the value is the same as before.
				    if(this.Changed_WarrantyInfo != null)
					    this.Changed_WarrantyInfo();
			    }
		    }

		    public bool Warranty_Use
		    {
			    get
			    {
				    try
				    {
					    if(ds.Tables.Count == 0)
						    return false;
					
					    if(ds.Tables[0].Rows.Count == 0)
						    return false;
					
					    return Convert.ToBoolean(ds.Tables[0].Rows[0]["warranty_use"]);
				    }
			    
				    catch(InvalidCastException){
					    ds.Tables[0].Rows[0]["warranty_use"] = false;
    
					    return false;}
			    }
			    set
			    {
				    if(this.IsLocked) throw new ApplicationException("ui100");


				    ds.Tables[0].Rows[0]["warranty_use"] = value;
				    IsDirty = true;
				    if(this.Changed_WarrantyInfo != null)
					    this.Changed_WarrantyInfo();
			    }
		    }




		/// <summary>
		/// Returns 0 with no row or when id is DBNull, as on a row not yet inserted. Unlike the
		/// other getters, it writes nothing back.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
						return 0;
					
					if(ds.Tables[0].Rows.Count == 0)
						return 0;
					
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion

		#region Functionality
		
		/// <summary>
		/// Will fill a GeneralEstimateInfo struct with all information that is currently visible
		/// </summary>
		public void GetAllInfoForItem(ref LanraRel.Records.WO.GeneralEstimateInfo i)
		{
			// The struct is cleared first, so when no record was found the caller gets the cleared
			// values. fid and item_num are not copied. Reading Department here can set IsDirty.
			LanraRel.Records.WO.ClearStructs.ClearGeneralEstimateInfo(ref i);

			if(this.DidFindRecord)
			{
				i.ATA_Code = this.ATA_Code;
				i.Billing_Method = this.BillingMethod;
				i.Category = this.Category;
				i.CorrectiveAction = this.CorrectiveAction;
				i.Department = this.Department;
				i.Discrepancy = this.Discrepancy;
				i.Grouping = this.Grouping;
				i.Estimate_Hours = this.Estimate_Hours;
				i.FlatRate = this.FlatRate;
				i.FlatRate_Qty = this.FlatRate_Qty;
				i.HasInfo = true;
				i.LogBook_Category = this.LogBook_Category;
				i.LogBook_DoNotUse = this.LogBook_DoNotUse;
				i.SpecialHour_Rate = this.SpecialHourRate;
				i.SpecialHour_Rate_Use = this.SpecialHourRate_Use;
				i.Warranty = this.Warranty;
				i.Warranty_Use = this.Warranty_Use;
				i.RequiresRII = this.Requires_RII;

			}
		
		}

		#endregion

        /// <summary>
        /// Keyed by PrimaryKey, which is 0 when nothing is loaded.
        /// </summary>
        public DataTable ListIDsForParts()
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@kit_labor_indiv_id", PrimaryKey);

            return AccessSP.Table_SP(dbString, "Kits_Labor_Parts_ListAllIds", cmd);
        }

        public DataTable ListIDsForOutsideRepair()
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@kit_labor_indiv_id", PrimaryKey);
            
            return AccessSP.Table_SP(dbString, "Kits_Labor_OSR_ListAllIds", cmd);
        }
        /// <summary>
        /// Pending edits are saved first, because RefreshItem below discards unsaved changes. After
        /// the swap procedure runs, this item is re-read so it shows the new order. Updated_Record
        /// then fires with the first id, and any exception from it is swallowed.
        /// </summary>
        public void SwapItemOrder(long Indiv_ID_1, long Indiv_ID_2)
        {
            SaveInfo();

            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@id1", Indiv_ID_1);
            cmd.Parameters.Add("@id2", Indiv_ID_2);

             AccessSP.NonQuery(dbString, "Kits_Labor_Indiv_SwapItems", cmd);


             RefreshItem();

             try
             {
                 this.Updated_Record(Indiv_ID_1);
             }
			catch(Exception){}
        }
        
        /// <summary>
        /// Uses the Kit_OV_ID field, so set it first.
        /// </summary>
        public DataTable ListItems()
        {
            return ListAllItems(dbString, Kit_OV_ID);
        }

        /// <summary>
        /// The number comes from the Kits_Labor_Indiv_GetNextNum procedure for the given kit;
        /// LoadInfo calls this when it builds a new row.
        /// </summary>
        private static int GetNextItemNumber(string ConnectionString, long kit_OV_ID)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@kit_ov_id", kit_OV_ID);

            return AccessSP.Int_SP(ConnectionString, "Kits_Labor_Indiv_GetNextNum", cmd);
        }
        
        
        public static DataTable ListAllItems(string ConnectionString, long kit_OV_ID)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@kit_ov_id", SqlDbType.BigInt, 8);

            cmd.Parameters["@kit_ov_id"].Value = kit_OV_ID;

            return AccessSP.Table_SP(ConnectionString, "Kits_Labor_Indiv_ListDiscrepCAction", cmd);
        }

        public static DataTable ListAllItems_JustIDDiscrep(string ConnectionString, long kit_OV_ID, long OnItem)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@on_item", SqlDbType.BigInt, 8);

            // The kit id is sent as @id, and OnItem as @on_item.
            cmd.Parameters["@id"].Value = kit_OV_ID;
            cmd.Parameters["@on_item"].Value = OnItem;

            return AccessSP.Table_SP(ConnectionString, "Kits_Labor_ListItems", cmd);
        }

	}
}
