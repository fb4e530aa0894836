/*
 * Wraps one row of the Tools table in a DataSet. The row is loaded through the Tools_SELECT_ID
 * stored procedure, each column is exposed as a validated property, and changes are written back
 * through an adapter whose commands a SqlCommandBuilder generates. Load, AddNew, Delete and
 * CancelUpdate all go through LoadInfo and SaveInfo, which share the inherited ds, da and
 * dirty/insert/delete flags, so a pending edit is saved before another row is loaded. Each column
 * setter first checks IsLocked and the edit permission of a Security_Base object created for the
 * Tools section. The static helpers run list, lookup and certification stored procedures without
 * needing a loaded record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Security;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Tools
{ /// <summary>
	/// Wrap a record
	/// </summary>
	public class Tool : EBisGeneral_Record
	{
		/// <summary>
		/// Backing delegates for the public events below; each stays null until a handler is added,
		/// and SaveInfo invokes the inserted, updated and deleted ones directly.
		/// </summary>
		private InsertedRecord 	Inserted_Record_Event;
		private UpdatedRecord 	Updated_Record_Event;
		private DeletedRecord 	Deleted_Record_Event;
		private LoadedRecord	Loaded_Record_Event;

		/// <summary>
		/// Table name handed to the static primary-key lookup before an insert.
		/// </summary>
		private	string			tblName;
		/// <summary>
		/// Permission source for the setters, AddNew and Delete, and the object that writes the
		/// transaction log.
		/// </summary>
		private Security_Base	objSec;
		private string			strLocNow;

		public event InsertedRecord Inserted_Record
		{
			add{Inserted_Record_Event+=value;}
			remove{Inserted_Record_Event-=value;}
		}

		public event UpdatedRecord Updated_Record
		{
			add{Updated_Record_Event+=value;}
			remove{Updated_Record_Event-=value;}
		}

		public event DeletedRecord Deleted_Record
		{
			add{Deleted_Record_Event+=value;}
			remove{Deleted_Record_Event-=value;}
		}

		public event LoadedRecord Loaded_Record
		{
			add{Loaded_Record_Event+=value;}
			remove{Loaded_Record_Event-=value;}
		}


		/// <summary>
		/// Creates an empty DataSet so the getters return defaults before any Load, then subscribes
		/// to the force-save callbacks inherited from the base class.
		/// </summary>
		public Tool(string ConnectionString, string UserName,string LocationNow)
		{
			ds=new DataSet();
			dbString = ConnectionString;
			objSec = new Security_Base(dbString, UserName, EBis_Sections.Tools);
			this.strLocNow = LocationNow;
			this.tblName="Tools";
			ReloadInfo_ForForceSave +=new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave   +=new GeneralDelegate(SaveInfoForForceSave);

		}

		public void DisposeEverything()
		{
		}

		/// <summary>
		/// Force-save callback: reads the current row again by its id.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}
		/// <summary>
		/// Force-save callback: writes the pending changes.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		/// <summary>
		/// Loads the tool with the given id; if no row matches, FoundRecord is false and the
		/// getters return empty values.
		/// </summary>
		public void Load(long val)
		{
			LoadInfo(val,"",false,"");
		}

		/// <summary>
		/// Shared loader for Load and AddNew: it saves and discards any open row and fetches by id.
		/// When CreateRecord is set and nothing is found, it builds and inserts a new row before
		/// logging an Add or a View.
		/// </summary>
		private void LoadInfo(long lval,string sval,bool CreateRecord, string LocationID)
		{
			// if a record was already open, save it
			if (IsLoaded)
			{
				// Pending edits are saved before Clear so that switching records does not drop
				// them; SaveInfo does nothing when IsDirty is false.
				SaveInfo();
				ds.Clear();
			}

			//record is now loaded, insert it, or find a record
			JustLoadedRecord();

			// A fresh adapter is built for each load; SaveInfo later builds its insert, update and
			// delete commands from this adapter's select, so da must be the adapter that filled
			// ds.
			da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType 				= CommandType.StoredProcedure;
			// Creating forces the lookup id to 0, so a new record is built only when the select
			// for id 0 returns no rows.
			if (CreateRecord)
				lval=0;
			da.SelectCommand.CommandText				= "Tools_SELECT_ID";
			da.SelectCommand.Parameters.Add("@id",SqlDbType.BigInt,8,"id");
			da.SelectCommand.Parameters["@id"].Value	=lval;
			da.Fill(ds);

			IsLoaded = true;


			if (ds.Tables[0].Rows.Count==0)
			{
				if (CreateRecord)
				{
					SetFieldtoBlank mySetBlanks = new SetFieldtoBlank();
					DataRow newRow							= ds.Tables[0].NewRow();

					int i=0;
					int iColCount = ds.Tables[0].Columns.Count;
					// Starts at column 1, so column 0 is left untouched while every other column
					// index is passed to SetField.
					for (i=1;i<iColCount;i++)
						mySetBlanks.SetField(ds,newRow,i);

					// Name and location come from AddNew; certification starts as "Reference
					// Only".
					newRow["tool_name"]						= sval;
					newRow["loc_id"]						= LocationID;
					newRow["certification"]					= "Reference Only";

					ds.Tables[0].Rows.Add(newRow);
					// Setting IsDirty and WillInsert makes the following SaveInfo send an INSERT
					// and copy the new key into the row.
					IsDirty		= true;
					WillInsert	= true;
					SaveInfo();
					FoundRecord=true;
					DidAdd=true;
				}
				else
					FoundRecord=false;
			}
			else
				FoundRecord = true;

			// Cleared after any insert so that a freshly loaded or created row starts clean.
			IsDirty = false;
			if (FoundRecord)
			{
				// Logs an Add after a creation and a View otherwise, using the id read from the
				// row.
				if (DidAdd)
					objSec.LogDatabaseTransaction("tools",ds.Tables[0].Rows[0]["id"].ToString(), "","","","","",(int)ActionTaken.Add,"");
				else
					objSec.LogDatabaseTransaction("tools",ds.Tables[0].Rows[0]["id"].ToString(), "","","","","",(int)ActionTaken.View,"");
			}

			// Remembered for CancelUpdate: the new key after an insert, otherwise the requested
			// id.
			loadedValue = CreateRecord ? this.PrimaryKey : lval;

		}

		/// <summary>
		/// Writes pending changes through the adapter only when IsDirty is set. It then raises the
		/// inserted, deleted or updated event, chosen by the WillInsert and WillDelete flags.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty)
			{
				bool NeedtoSave	= false;
				// The command builder generates the INSERT, UPDATE and DELETE commands from da's
				// select command.
				SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(da);
				if (WillInsert)
				{
					// For an insert, the table name, RowUpdated handler and connection are set up
					// so that OnRowUpdated can fetch the new key into NewPKeyVal. These are static
					// members, shared by every record object, so they must be set right before
					// this Update.
					EBisGeneral_Record.TableNameForPKeyGet		= tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					EBisGeneral_Record.cn = cmdBuilder.GetUpdateCommand().Connection;
				}
				// GetChanges returns null when nothing differs since the last AcceptChanges; in
				// that case no update, log or event happens.
				System.Data.DataSet dsChanges = ds.GetChanges();
				if (dsChanges!=null)
				{
					NeedtoSave = true;
					try
					{
						da.Update(dsChanges);
						DidSave = true;
						// Copies the generated key into the row before AcceptChanges so that
						// PrimaryKey reports it.
						if (WillInsert)
							ds.Tables[0].Rows[0]["id"]=EBisGeneral_Record.NewPKeyVal;

						ds.AcceptChanges();
						// Deletes are logged by Delete itself; the row count check covers a row
						// that has been removed.
						if (!WillDelete)
						{
							if (ds.Tables[0].Rows.Count > 0)
								objSec.LogDatabaseTransaction("tools",ds.Tables[0].Rows[0]["id"].ToString(), "","","","","",(int)ActionTaken.Modify,"");
						}
					}
					catch (System.Data.DBConcurrencyException dbex)
					{
						IsDirty = false;
						// An UPDATE that matched zero rows is handed to the inherited ForceSave; a
						// failed DELETE, or any other concurrency failure, becomes an
						// ApplicationException.
						if (dbex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
							ForceSave();
						else
						{
							if (dbex.Message.IndexOf("DeleteCommand")>=0)
								throw new System.ApplicationException("db669");
							else
								throw new System.ApplicationException("Error Saving Vendors\r\n" + dbex.Message +"\r\n"+dbex.StackTrace);
						}
					}
				}


				// NeedtoSave is true whenever there were changes, including after the ForceSave
				// path, so the events still fire in that case.
				if (NeedtoSave)
				{
					if (WillInsert)
					{
						// Removing a new delegate instance works because delegates for the same
						// method and target compare equal; the static cn used for the key lookup
						// is closed here.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert	= false;
						DidInsert	= true;
						try
						{
							// Invoking the delegate with no subscribers throws
							// NullReferenceException, which is swallowed so the save completes
							// without listeners; this also hides a NullReferenceException thrown
							// inside a handler.
							this.Inserted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException) {}

					}
					else if (WillDelete)
					{
						WillDelete	=false;
						try
						{
							// Passes the id that Delete stored in the static NewPKeyVal.
							this.Deleted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException) {}

					}
					else
					{
						try
						{
							// Updates pass the row's own id.
							this.Updated_Record_Event(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException){}
					}

				}

				IsDirty = false;
			}

		}

		/// <summary>
		/// Creates and saves a new tool named ToolName at LocationID. It throws when the user lacks
		/// create permission and does nothing for an empty name.
		/// </summary>
		public void AddNew(string ToolName,string LocationID)
		{
			if (!this.objSec.CanCreate)
				throw new System.ApplicationException("sec102");
			if (ToolName.Length > 0)
				LoadInfo(0,ToolName,true,LocationID);
		}

		public void Delete()
		{

			// The description is read before the row is marked deleted, because a deleted
			// DataRow's current values can no longer be read.
			string DeleteDesc = "Tool: " + Tool_name;

			if (!this.objSec.CanDelete)
				throw new System.ApplicationException("sec101");

			// The id goes into the static NewPKeyVal for the Deleted event and into a local copy
			// for the log, so the log does not depend on the static value after SaveInfo.
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long NewPKeyValForLog = EBisGeneral_Record.NewPKeyVal;


			DidInsert	= false;
			WillInsert	= false;
			WillDelete	= true;
			// Marks the row deleted so SaveInfo sends a DELETE; a failing DELETE surfaces as an
			// exception from SaveInfo.
			ds.Tables[0].Rows[0].Delete();
			IsDirty		= true;
			SaveInfo();

            objSec.LogDatabaseTransaction("tools",NewPKeyValForLog.ToString(), "","","","","",(int)ActionTaken.Delete,"");
			// Failures while writing the delete log are ignored, so they cannot undo a delete that
			// has already completed.
			try
			{
				Item_Delete_Log.AddLog(dbString,objSec.UserName,Item_Delete_Type.Tool,DeleteDesc);
			}
			catch (Exception)
			{
			}


			IsDirty		= false;
			// Notifies the base class with the removed id.
			this.DidDeleteRecord(NewPKeyValForLog);

		}

		/// <summary>
		/// Discards edits: IsDirty is cleared first so the reload inside LoadInfo does not save
		/// them, then the id loaded or created last is read again.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty			= false;
			Load(this.loadedValue);
		}

		/// <summary>
		/// Lists tools through Tools_List for one location, or for all locations when
		/// ViewAllLocations is true.
		/// </summary>
		public static DataTable ListView_Tools(string ConnectionString,string LocationID,bool ViewAllLocations)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@view_all", ViewAllLocations);
			dbc.Parameters.Add("@loc_id", LocationID);
			return AccessSP.Table_SP(ConnectionString, "Tools_List",dbc);
		}

		/// <summary>
		/// The same list, limited to LocationID only.
		/// </summary>
		public static DataTable ListView_Tools(string ConnectionString, string LocationID)
		{
			return ListView_Tools(ConnectionString, LocationID,false);
		}

		public static DataTable ListView_Tools_Find(string ConnectionString,string LocationID,bool ViewAllLocations, string Description)
		{
			SqlCommand dbc = new SqlCommand();

			dbc.Parameters.Add("@view_all",SqlDbType.Bit);
			dbc.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
			dbc.Parameters.Add("@find",SqlDbType.VarChar,50);

			dbc.Parameters["@view_all"].Value			= ViewAllLocations;
			dbc.Parameters["@loc_id"].Value				= LocationID;
			dbc.Parameters["@find"].Value				= Description;

			return AccessSP.Table_SP(ConnectionString, "Tools_List",dbc);
		}

		// Properties
		public bool CanEdit
		{
			// The permission flags pass straight through to the Security_Base object created for
			// the Tools section.
			get
			{
				return this.objSec.CanEdit;
			}
		}
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			}
		}
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			}
		}
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			}
		}

		/// <summary>
		/// The column properties share one pattern. Getters return an empty value when no table or
		/// row is loaded. Setters require a loaded row, throw when IsLocked or the user cannot
		/// edit, reject over-long input, then store the trimmed value and set IsDirty.
		/// </summary>
		public string Tool_name
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["tool_name"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				// Length is tested before trimming, so 149 characters pass and 150 fail even when
				// some of them are trailing spaces.
				if (value.Length>=150)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["tool_name"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Description
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["descrip"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=1073741823)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["descrip"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Calibration_Schedule
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["calib_schedule"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=20)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["calib_schedule"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Calibration_Status
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["calibration_status"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=30)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["calibration_status"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Manufacturer
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["manuf"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["manuf"]=value.Trim();
				IsDirty=true;

			}
		}

		public string GeneralLocation
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["general_loc"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				// This check uses greater-than: exactly 100 characters are accepted, while 101
				// throw an exception whose message is the column name.
				if (value.Length>100)
					throw new System.ApplicationException("general_loc");

				ds.Tables[0].Rows[0]["general_loc"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Model
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["model"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["model"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Serial
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["serial"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["serial"]=value.Trim();
				IsDirty=true;

			}
		}



		public string Location
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["location"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["location"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Calibration_Date
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				// Date columns are read and written through LoadSaveDate on row 0, with no length
				// check.
				return LoadSaveDate.GetDate(ds,0,"cal_date");

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				LoadSaveDate.SetDate(ds,0,"cal_date",value);
				IsDirty=true;

			}
		}
		public string DatePurchased
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return LoadSaveDate.GetDate(ds,0,"date_purchased");

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				LoadSaveDate.SetDate(ds,0,"date_purchased",value);
				IsDirty=true;

			}
		}

		public string Calibration_Due_Date
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return LoadSaveDate.GetDate(ds,0,"due_date");

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				LoadSaveDate.SetDate(ds,0,"due_date",value);
				IsDirty=true;

			}
		}

		public string Label_Date
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return LoadSaveDate.GetDate(ds,0,"label_date");

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				LoadSaveDate.SetDate(ds,0,"label_date",value);
				IsDirty=true;

			}
		}

		public string Certification
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["certification"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["certification"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Vendor
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["vendor"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["vendor"]=value.Trim();
				IsDirty=true;

			}
		}

		public string CompanyLocation
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["loc_id"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");
				if (value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["loc_id"]=value.Trim();
				IsDirty=true;

			}
		}

		public string Notes
		{
			get
			{
				if (ds.Tables.Count==0)
					return "";
				if (ds.Tables[0].Rows.Count==0)
					return "";
				return ds.Tables[0].Rows[0]["notes"].ToString();

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				// Notes is stored without any length check.
				ds.Tables[0].Rows[0]["notes"]=value.Trim();
				IsDirty=true;

			}
		}

		/// <summary>
		/// Returns 0 when nothing is loaded or the id cannot be converted, as for a null id on a
		/// newly built row before its insert.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0)
						return 0;
					if (ds.Tables[0].Rows.Count==0)
						return 0;
					return  Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException)
				{
					return 0;
				}

			}

		}

		public bool Inactive
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0)
						return false;
					if (ds.Tables[0].Rows.Count==0)
						return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["inactive"]);
				}
				catch (InvalidCastException)
				{
					// A value that cannot be converted, such as a database null, is replaced with
					// false in the row without setting IsDirty, and false is returned.
					ds.Tables[0].Rows[0]["inactive"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["inactive"] = value;
				IsDirty=true;

			}
		}

		public double Cost
		{
			get
			{

				try
				{
					if (ds.Tables.Count==0)
						return 0;
					if (ds.Tables[0].Rows.Count==0)
						return 0;
					// Rounded to two places, so a stored 3.14159 reads as 3.14; a value that
					// cannot be converted is overwritten with 0 in the row.
					return Math.Round( Convert.ToDouble(ds.Tables[0].Rows[0]["cost"]),2);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["cost"] = 0;
					return 0;
				}

			}
			set
			{
				if (IsLocked)
					throw new System.ApplicationException("ui100");


				if (!this.objSec.CanEdit)
					throw new System.ApplicationException("sec100");


				// Values rejected by the inherited IsNumeric throw before anything is stored;
				// stored values are rounded to two places as well.
				if (!this.IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["cost"] = Math.Round(value,2);
				IsDirty=true;

			}
		}

		/// <summary>
		/// Counts the tools with the given name at a location through Tools_NumInstancesForTool.
		/// </summary>
		public static int InstancesOfTool_ForLocation(string ConnectionString, string LocationID, string ToolName)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@loc_id", LocationID);
			dbc.Parameters.Add("@tool_name",ToolName);
			return AccessSP.Int_SP(ConnectionString, "Tools_NumInstancesForTool",dbc);
		}

		/// <summary>
		/// Maps the integer from Tools_IsPartCertificationValid: 2 gives IsCertified_DateNotOK, 3
		/// gives IsCertified_DateOK, and any other value, such as 0 or 1, gives IsNotCertified.
		/// </summary>
		public static Certification_Result CanToolBeAddedToWO(string ConnectionString, long ID)
		{
			Certification_Result iRetVal=Certification_Result.IsNotCertified;
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@id",ID);
			int resultVal = 0;
			resultVal = AccessSP.Int_SP(ConnectionString, "Tools_IsPartCertificationValid",dbc);

			if (resultVal ==2)
				iRetVal=Certification_Result.IsCertified_DateNotOK;
			else if (resultVal==3)
				iRetVal=Certification_Result.IsCertified_DateOK;
			else
				iRetVal=Certification_Result.IsNotCertified;

			return iRetVal;
		}

		/// <summary>
		/// Tool names for all locations, with no parameters.
		/// </summary>
		public static DataTable ListJustToolNames(string ConnectionString)
		{
			SqlCommand dbc = new SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Tools_ListJustNames",dbc);
		}

		public static DataTable ListJustToolNames_ForLocation(string ConnectionString, string LocationID)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@loc_id",SqlDbType.VarChar,50);

			dbc.Parameters["@loc_id"].Value			= LocationID;

			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Tools_ListJustNames_ForLocation",dbc);
		}
		/// <summary>
		/// Lists names with certification data for one location; the command is disposed after the
		/// table is read.
		/// </summary>
		public static DataTable ListNamesAndDueDates_ForLocation(string ConnectionString, string LocationID)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@loc_id",SqlDbType.VarChar,50);

			dbc.Parameters["@loc_id"].Value			= LocationID;

			DataTable dt = AccessSP.Table_SP(ConnectionString,"Tools_ListNamesAndCert_ForLocation",dbc);
			dbc.Dispose();
			dbc=null;
			return dt;
		}

		public static DataTable ListInstancesOfTool_ForLocation(string ConnectionString, string LocationID, string ToolName)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@loc_id", LocationID);
			dbc.Parameters.Add("@tool_name",ToolName);
			return AccessSP.Table_SP(ConnectionString, "Tools_ListInstancesForTool",dbc);
		}

		/// <summary>
		/// Looks up a tool's id by location and name through Tools_GetIDForTool.
		/// </summary>
		public static long GetIDForTool(string ConnectionString, string LocationID, string ToolName)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@loc_id", LocationID);
			dbc.Parameters.Add("@tool_name",ToolName);
			return AccessSP.Long_SP(ConnectionString, "Tools_GetIDForTool",dbc);
		}

		/// <summary>
		/// Lists the rows from Tools_ListWOs that match a tool name and serial, each sent as
		/// VarChar(50).
		/// </summary>
		public static DataTable ListToolHistory(string ConnectionString, string ToolName,string SerialNumber)
		{
			SqlCommand dbc = new SqlCommand();
			dbc.Parameters.Add("@tool_name",SqlDbType.VarChar,50);
			dbc.Parameters.Add("@serial",SqlDbType.VarChar,50);
			dbc.Parameters["@tool_name"].Value		= ToolName;
			dbc.Parameters["@serial"].Value			= SerialNumber;

			DataTable dt = AccessSP.Table_SP(ConnectionString,"Tools_ListWOs",dbc);
			dbc.Dispose();
			dbc=null;
			return dt;
		}
	}
}
