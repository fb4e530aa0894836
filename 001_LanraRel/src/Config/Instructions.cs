using System;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using CalvaTia.Data;
using LanraRel.Records;
using CalvaTia.Records;

namespace LanraRel.Config
{
	/// <summary>
	/// Description of Instructions.
	/// </summary>
	public class Instructions : EBisGeneral_Record
	{
		public event InsertedRecord   Inserted_Record;  //Call back event, to send the new ID, after an insert, to the form that is using this record
		public event UpdatedRecord    Updated_Record;   //Call back event, to send the updated ID, after an update, to the form that is using this record
		public event DeletedRecord    Deleted_Record;   //Call back event, to send the deleted ID, after an delete, to the form that is using this record
		
		private string            tblName;          //Name of the table in the database
		private string			  strCompanyName = "";
		
		/// <summary>
		/// The constructor does not load anything, so Load must run before any setter; the setters
		/// index Rows[0] directly.
		/// </summary>
		public Instructions(string ConnectionString, string UserName , string LocationID, string Company_Name)
		{
			ds                                    = new DataSet();
			dbString                              = ConnectionString;  //Assign the connection to the database, needed to be able to load/save this object
			tblName                               = "Options_Instructions";  
			glbLocNow = LocationID;
			strCompanyName = Company_Name;
						
			// These hooks let the ForceSave logic reload this record and then save it again.
			this.ReloadInfo_ForForceSave         += new GeneralDelegate(this.ReloadInfoForForceSave);	//Connects to the Data Integrity inner workings, this is what is called to reload the info, when an in use record is saved
			this.SaveInfo_ForForceSave           += new GeneralDelegate(this.SaveInfoForForceSave);	    //Connects to the Data Integrity inner workings, this is needed if you are going to be doing inserts in the ForceSave
		}
		
		//this is what is called to reload the infom, when an in use record is saved
		private void ReloadInfoForForceSave()
		{
			Load();
		}

		
		//this is what is called to resave the info after being reloaded, when an in use record is saved
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}
	
		/// <summary>
		/// This is the routine that is directly tied to the form or interface that is attempting to load this record. 
		/// It needs to match the exact format (including variable name specified below),
		/// because I have used a delegate to connect to this routine, so anytime the system needs to load these records
		/// it will access this routine automatically
		/// 	 
		/// IsLoaded = false, never loaded, means in blended mode, and loading from database
		/// IsLoaded = true,  because overwriting an existing record 
		///  Some programs (no records) will hard code IsLoaded
		/// </summary>
		public void Load()   //Used by the form or interface using this record The exact spelling, case also, is needed for it to work correctly
		{
			LoadInfo();
		}

	
		/// <summary>
		/// Loads the table into a Datatable, using the SqlDataAdapter 
		/// </summary>
		private void LoadInfo()
		{
			// When a record is already loaded, its pending edits are saved before the new info
			// replaces it.
			if(IsLoaded)         //if the user is overwriting an existing record, this next line will save that record before loading the new info into it
			{
				SaveInfo();      //this line saves the old record
				// Clear must follow the save, because Fill appends to rows that are already
				// present and every property reads only Rows[0]; without it Rows[0] would still be
				// the old record.
				ds.Clear();
			}
	
			JustLoadedRecord();  //used to mark the record with a delimiting color in the tabs in the interface.
			
			//load info as datatable, from SQL server
			da = new SqlDataAdapter("", dbString);
			// The procedure filters on both location and company. Only the first row of the first
			// table is ever used.
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Options_Instructions_Select";
			da.SelectCommand.Parameters.Add("@loc_id", glbLocNow);
			da.SelectCommand.Parameters.Add("@company_name", strCompanyName);
							
			da.Fill(ds); //add the table (in this case only one row) to the dataset
			// IsLoaded is set here, so any later Load call saves this record before refilling.
			IsLoaded = true;
		
			// When no row exists for this location and company, a default row is built and
			// inserted at once, so every later property can index Rows[0]. The setters rely on
			// this, because they index Rows[0] without the empty checks the getters make.
			if (ds.Tables[0].Rows.Count == 0 )  //the table that is supposed to have one row... is actually empty, so this builds it new
			{
				SetFieldtoBlank translate     = new SetFieldtoBlank();
				DataRow addRow                = ds.Tables[0].NewRow();
				int colNumb                   = 0;
				int maxCols                   = ds.Tables[0].Columns.Count;
				//skip first col because it's id col, assumed true, your name of colmn not relevant
				
				for (colNumb = 1; colNumb < maxCols; colNumb++) //start at 1, skipping the id column
				{
					// Each column from index 1 onward gets a starting value from SetField. loc_id,
					// company_name and pitot_info are assigned after the loop, so the loop cannot
					// overwrite them.
					translate.SetField(ds, addRow, colNumb);
				}
			
				addRow["loc_id"] = glbLocNow;
				addRow["company_name"] = strCompanyName;
				
				// The default text holds the placeholders [*Date*] (twice), [*Reg Num*] and [*Work
				// Order*], which AfterMarkupTranslation fills. String.Replace changes every
				// occurrence, so both dates get the same value.
				addRow["pitot_info"] =@"ALTIMETER AND STATIC SYSTEMS REQUIRED BY F.A.R. 91.411.
F.A.R. Part 43 Appendix E: PERFORMED ON THIS AIRCRAFT.
DATE [*Date*] STATIC____ ALTIMETER________
CERTIFIED TO:________________FEET
ALTIMETER: NEW:_______O/H________________
CERT ONLY:____________ REG# [*Reg Num*]
SIGNED:___________________________________

THE TRANSPONDER AND ALTITUDE REPORTING SYSTEM IN THIS AIRCRAFT WERE TESTED AND INSPECTED AS REQUIRED IN F.A.R. 91.413 F.A.R. 43 APPENDIX F.
W/O# [*Work Order*]
MANUF:________MODEL__________S/N__________
Date: [*Date*] INSPECTOR_________________";
				
				ds.Tables[0].Rows.Add(addRow);
				
				// IsDirty and WillInsert must be set before SaveInfo, which does nothing unless
				// IsDirty is true and only takes the insert path when WillInsert is true.
				IsDirty      = true;
				WillInsert   = true;
				SaveInfo();
				FoundRecord  = true;   //the row has been saved, no need for future saves to insert
				DidAdd       = true;
			}
			else
			{
				FoundRecord = true;
			}
						
			// This runs after both branches, so a record that was just loaded or just created
			// reports no unsaved edits.
			IsDirty = false;
		}

		/// <summary>
		/// Saves the information using the datatable, to the actual SQL table that has been connected to.
		/// Uses some of the connection, but not all.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty)         //we want anything that has been changed, but not saved yet... so save it..
			{
				bool noError          = false;
				
				SqlCommandBuilder cmd = new SqlCommandBuilder(da);  //builds the commands automatically
				
				if (WillInsert) //by default we use an update for everything, we only change to insert, when needed, and this is how we test that
				{
					// TableNameForPKeyGet and cn must be set before da.Update, because
					// OnRowUpdated is hooked here and runs during that call. The handler is
					// removed again after a save without errors.
					TableNameForPKeyGet  = tblName;
					//this will just get the next unique primary key
					da.RowUpdated       += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn                   = cmd.GetUpdateCommand().Connection;  // After Save is completed, close connection - We need to create this connection, to get the PKey from the database.
				}
				
				// GetChanges returns null when nothing has changed. In that case noError stays
				// false, no callback fires, and the insert flags and connection are left as they
				// are.
				DataSet tempChgsDs    = ds.GetChanges();       //just gets the changes that need to be updated, the row modified bit is set true
				
				if (tempChgsDs != null)
				{
					noError  = true;
					try
					{
						da.Update(tempChgsDs); //the actual save
						DidSave = true;
						
						if (WillInsert)
						{
							// The insert ran on the copy returned by GetChanges, so the key is
							// written back into row 0 of ds by hand, and this happens before
							// AcceptChanges so the row is not left marked as modified. Without it
							// PrimaryKey would keep returning 0 after an insert.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						
						ds.AcceptChanges(); //still got to accept the new change, so that the the row is not still marked as modified(true) 
					}
					catch (DBConcurrencyException conColl) //the return error of attempting to insert or update a record that is already in use, meaning the content has changed since this program was told about the info
					{
						// Clearing IsDirty before ForceSave matters because the reload wired to
						// ReloadInfoForForceSave goes through LoadInfo, which calls SaveInfo while
						// IsLoaded is true; with IsDirty false that inner save returns at once
						// instead of saving the stale edits again.
						IsDirty  = false;
						
						// This matches the exact English text of the ADO.NET exception message.
						// noError was already set true, so after ForceSave returns, the updated
						// callback below still fires.
						if (conColl.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else if(conColl.Message.IndexOf("DeleteCommand") >= 0)
						{
							throw new ApplicationException( "db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Record\r\n" 
							                               + conColl.Message + "\r\n" + conColl.StackTrace);
						}
					}  
					
				}  //end of saving routine
				
				if (noError)
				{
					if (WillInsert)
					{
						// Unhooking matters because da lives on, and later saves on this adapter
						// must not run OnRowUpdated.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert  = true;
						
						try
						{
							// Raising an event that has no subscriber throws
							// NullReferenceException, so the catch makes the callback optional for
							// the form.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)	{}//no event linked up, so we do nothing							
					}
					else if (WillDelete)
					{
						WillDelete = false;
						
						try
						{
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)	{}//no event linked up, so we do nothing							
					}
					else
					{
						try
						{
							// For an update, the callback receives the id of the row currently
							// loaded.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)	{}//no event linked up, so we do nothing							
					}
						
				}

				IsDirty = false;
			}

		}
		
		
		/// <summary>
		/// This is the method used to undo any edits made to the currently loaded object, and simply
		/// reload the old information, effectively undoing any current changes
		/// </summary>
		public void CancelUpdate()
		{
			// IsDirty is cleared before Load, so the save that LoadInfo makes before reloading
			// does nothing and the edits are dropped.
			IsDirty = false;
			Load();
		}
		
		//Optional routine, . This span of routine, do not show up in Microsoft Visual Studio's intellisense, until after you have built the project.
		//variable lables, specific to the Table in the database.
		
		#region Variable Properties
		
		public string LineService_Invoice
		{	
			get 
			{ 
				// Getters return an empty string when nothing has been loaded, so reading before
				// Load is allowed.
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
						
				return ds.Tables[0].Rows[0]["line_invoice"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				// A locked record rejects every edit with code ui100 before any other check.
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// The length is checked before trimming, so surrounding spaces count. The largest
				// accepted length is 1073741822. A null value fails at value.Length.
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				// The stored text is trimmed, so reading it back can return a shorter string than
				// the one assigned.
				ds.Tables[0].Rows[0]["line_invoice"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_Estimate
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
						
				return ds.Tables[0].Rows[0]["wo_quote"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_quote"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_Quote_Estimate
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
						
				return ds.Tables[0].Rows[0]["wo_quote_est"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_quote_est"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_Invoice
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
						
				return ds.Tables[0].Rows[0]["wo_invoice"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_invoice"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_Warranty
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
						
				return ds.Tables[0].Rows[0]["wo_warranty"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_warranty"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_PartsEstimate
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
						
				return ds.Tables[0].Rows[0]["wo_part_estimate"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_part_estimate"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string PurchaseOrder_Service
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
						
				return ds.Tables[0].Rows[0]["po_service"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["po_service"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string PurchaseOrder_RequestPricing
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
						
				return ds.Tables[0].Rows[0]["po_requestpricing"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["po_requestpricing"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string PurchaseOrder_RequestPricing_Bold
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
						
				return ds.Tables[0].Rows[0]["po_requestpricing_bold"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// This setter accepts at most 149 characters; 150 or more is rejected with ui101.
				if (value.Length >= 150)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["po_requestpricing_bold"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string PurchaseOrder_Parts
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
						
				return ds.Tables[0].Rows[0]["po_parts"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["po_parts"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkOrder_PartsInvoice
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
						
				return ds.Tables[0].Rows[0]["wo_part_invoice"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["wo_part_invoice"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string OTC_Quote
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
						
				return ds.Tables[0].Rows[0]["otc_quote"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["otc_quote"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RepairOrder_DefaultStatement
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
						
				return ds.Tables[0].Rows[0]["default_ro_statement"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// This setter accepts at most 49 characters, the same limit used for loc_id and
				// company_name.
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["default_ro_statement"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string OTC_Invoice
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
						
				return ds.Tables[0].Rows[0]["otc_invoice"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["otc_invoice"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string OTC_PackingSlip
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
						
				return ds.Tables[0].Rows[0]["otc_pack"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["otc_pack"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string OTC_Return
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
						
				return ds.Tables[0].Rows[0]["otc_return"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["otc_return"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string Cores_Invoice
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
						
				return ds.Tables[0].Rows[0]["cores_invoice"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["cores_invoice"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}

		public string PitotStatic_Disclaimer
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
						
				return ds.Tables[0].Rows[0]["pitot_disclaim"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["pitot_disclaim"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string PitotStatic_Info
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
						
				return ds.Tables[0].Rows[0]["pitot_info"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["pitot_info"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RepairOrder_Quote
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
						
				return ds.Tables[0].Rows[0]["ro_quote"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ro_quote"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string Get_RepairOrderDisclaimer(string DisclaimerName)
		{
			// This uses LocationID read from the loaded row rather than the value passed to the
			// constructor, so before Load it passes an empty string.
			return RO_Disclaimers.GetActualStatement(dbString, this.LocationID, DisclaimerName);
		}

		
		public string LocationID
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
						
				return ds.Tables[0].Rows[0]["loc_id"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["loc_id"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string CompanyName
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
						
				return ds.Tables[0].Rows[0]["company_name"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["company_name"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		//Required Implimentation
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
							
					// A row that has never been inserted can hold DBNull in id. Convert.ToInt64
					// then throws InvalidCastException, which is reported as 0.
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);  // Makes a connection between the datatable and the variable property
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}
		
		public string RO_PackingSlip_ConformityHeader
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
						
				return ds.Tables[0].Rows[0]["ro_pslip_conformity_title"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// This setter accepts at most 99 characters, because the test uses >=.
				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ro_pslip_conformity_title"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RO_PackingSlip_ConformityText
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
						
				return ds.Tables[0].Rows[0]["ro_pslip_conformity_text"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// This setter uses > rather than >=, so exactly 32000 characters is still
				// accepted.
				if (value.Length > 32000)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ro_pslip_conformity_text"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RO_PackingSlip_DeliveryHeader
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
						
				return ds.Tables[0].Rows[0]["ro_pslip_delivery_title"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ro_pslip_delivery_title"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RO_PackingSlip_DeliveryText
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
						
				return ds.Tables[0].Rows[0]["ro_pslip_delivery_text"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length > 32000)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["ro_pslip_delivery_text"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkRequest_Name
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
						
				return ds.Tables[0].Rows[0]["workrequest_name"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				// This setter also uses >, so up to 100 characters are accepted here, one more
				// than the 100-based titles above.
				if (value.Length > 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["workrequest_name"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkRequest_Header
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
						
				return ds.Tables[0].Rows[0]["workrequest_statement_header"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length > 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["workrequest_statement_header"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string WorkRequest_Disclaimer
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
						
				return ds.Tables[0].Rows[0]["workrequest_statement"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["workrequest_statement"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RepairRequest_Name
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
						
				return ds.Tables[0].Rows[0]["repairrequest_name"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length > 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["repairrequest_name"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RepairRequest_Header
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
						
				return ds.Tables[0].Rows[0]["repairrequest_statement_header"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length > 100)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["repairrequest_statement_header"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		public string RepairRequest_Disclaimer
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
						
				return ds.Tables[0].Rows[0]["repairrequest_statement"].ToString();  // Makes a connection between the datatable and the variable property

			} 
			set 
			{ 
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
	
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["repairrequest_statement"] = value.Trim();  // Makes a connection between the datatable and the variable property
				IsDirty = true;
			} 
		}
		
		#endregion

		//Required Implimentation
		#region Functions
		
		public static string AfterMarkupTranslation(string ConnectionString, int LocType, string LocationID, string CompanyName,
		                                            string val, string WorkOrderOrRepairOrderNumber, 
		                                            string RegNumber, string OTCInvoiceOrQuote, bool IsRepairOrder, bool IsQuote,
		                                            string DateToUse)
		{
			// The RSN lookup runs on every call, whether or not val contains [*RSN Num*].
			string RSNNum = CompanyInfo.GetRSNNumberForCompany(ConnectionString, CompanyName, LocType, LocationID);
	   		string WordAddOn = "";
			
			if (IsQuote)
			{
				WordAddOn = " Quote";
			}
			
			// Work order and repair order placeholders both receive the same number, and both reg
			// and license placeholders receive RegNumber.
			val = val.Replace("[*Work Order*]", WorkOrderOrRepairOrderNumber);
			val = val.Replace("[*Repair Order*]", WorkOrderOrRepairOrderNumber);
			val = val.Replace("[*Reg Num*]", RegNumber);
			val = val.Replace("[*License Num*]", RegNumber);
			
			if (Options_All.UseMonthNameWhenPossible(ConnectionString))
			{
				// An empty DateToUse means today's date. "dd MMMM, yyyy" gives a two-digit day,
				// the full month name for the current culture, a comma and a four-digit year.
				if (DateToUse == "")
				{
					val = val.Replace("[*Date*]", System.DateTime.Now.ToString("dd MMMM, yyyy"));
				}
				else
				{
					try
					{
						// DateTime.Parse reads DateToUse with the current culture. Text it cannot
						// parse is inserted into val exactly as given.
						val = val.Replace("[*Date*]", DateTime.Parse(DateToUse).ToString("dd MMMM, yyyy"));
					}
					catch (Exception)
					{
						//date passed is Newdate
						val = val.Replace("[*Date*]", DateToUse);
					}
				}
			}
			else
			{
				if (DateToUse == "")
				{
					val = val.Replace("[*Date*]", System.DateTime.Now.ToShortDateString());
				}
				else
				{
					// Without month names, a supplied date is inserted verbatim, with no parsing
					// or reformatting.
					val = val.Replace("[*Date*]", DateToUse);
				}
			}
			
			
			
			val = val.Replace("[*Company Name*]", CompanyName);
			val = val.Replace("[*RSN Num*]", RSNNum);
			val = val.Replace("[*OTC Quote*]", OTCInvoiceOrQuote);
			val = val.Replace("[*OTC Invoice*]", OTCInvoiceOrQuote);
			
			// The suffix combines with the order type. IsRepairOrder with IsQuote gives "Repair
			// Order Quote", and neither flag gives "Work Order". "[*Work Order*]" is not a
			// substring of "[*Work Order Words*]", so the earlier Replace leaves this placeholder
			// intact.
			if (IsRepairOrder)
			{
				val = val.Replace("[*Work Order Words*]", "Repair Order" + WordAddOn);
			}
			else
			{
				val = val.Replace("[*Work Order Words*]", "Work Order" + WordAddOn);
			}
			
			return val;
		}
		
		public static string AfterMarkupTranslation_CurrencyOnly(string ConnectionString, 
		                                                         string val, string CurrencyName,
		                                                         string DateToUse)
		{
			// The rate is looked up only when one of the two currency placeholders is present, so
			// text without them needs no rate lookup.
			if (val.IndexOf("[*Exchange Rate*]") != -1 || val.IndexOf("[*Currency Override*]") != -1)
			{
				double dblExchRate = Currency_RatePerDay.Get_Rate(ConnectionString, CurrencyName, DateToUse);
				// Format "p" multiplies by 100 and adds the culture's percent sign. Under en-US, a
				// rate of 1.25 prints as "125.00 %".
				val = val.Replace("[*Exchange Rate*]", dblExchRate.ToString("p"));
				val = val.Replace("[*Currency Override*]", CurrencyName);
			}
			
			
	
			return val;
		}
		
		public static string GetDefault_ROStatement(string ConnectionString, string LocationID)
		{
			SqlCommand cmd                    = new SqlCommand();
			// The default statement is looked up by location alone; company is not passed to the
			// procedure.
			cmd.Parameters.Add("@loc_id", LocationID);
			
			return AccessSP.String_SP(ConnectionString, "Instructions_GetDefaultRO", cmd);
		}
	
		#endregion
	}
}
