/*
 * Keeps one row of the WO_Estimate_Avtrak table in memory, holding the AvTrak due data for one
 * estimate item, and writes it back through a command builder. Load or AddNew fills the inherited
 * DataSet through a stored procedure. Property setters change row 0 and set IsDirty, and SaveInfo
 * writes the changes and raises the Inserted, Updated or Deleted event. The connection string, the
 * inserted-key value and the insert connection sit in static members of EBisGeneral_Record, so
 * every record object shares them. Two static helpers return the AvTrak item list and the AvTrak
 * aircraft ID for a work order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Summary description for Estimate_AvTrak.
	/// </summary>
	public class Estimate_AvTrak : EBisGeneral_Record
	{
		private string tblName, strUserName;

		public Estimate_AvTrak(string ConnectionString,string UserName)
		{
			ds = new DataSet();
			// Because it is assigned through the base class name, this replaces the connection
			// string for every record object, not just this one.
			EBisGeneral_Record.dbString = ConnectionString;
			strUserName = UserName;
			tblName = "WO_Estimate_Avtrak";
		}


		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			strUserName = "";
			strUserName = null;
			Dispose_Everything();
		}


		/// <summary>
		/// Loads the record for this estimate ID; if none is found, it inserts a new one whose fid
		/// is the ID.
		/// </summary>
		public void AddNew(long WO_Estimate_ID)
		{
			LoadInfo(WO_Estimate_ID,true);
		}


		public void Load(long WO_Estimate_ID)
		{
			LoadInfo(WO_Estimate_ID,false);
		}


		private void LoadInfo(long WO_Estimate_ID,bool CreateRecord)
		{
			// A create request with ID 0 is turned into a plain load, so no row with fid 0 is ever
			// inserted here.
			if (CreateRecord && WO_Estimate_ID == 0)
			{
				CreateRecord = false;
			}
			// Reloading first saves any pending edits to the held record and then clears it, which
			// lets one object be reused inside a loop.
			if (IsLoaded == true)
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();

			// The adapter is kept between loads and only its parameters are cleared, so the
			// previous @id is not sent a second time.
			if (da == null) 
			{	
				da = new SqlDataAdapter("",EBisGeneral_Record.dbString);
			}
			else {	da.SelectCommand.Parameters.Clear();	}

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// Both branches call the same procedure: creating passes an ID of 0, and loading
			// passes the given ID.
			if (CreateRecord == true) 
			{
				da.SelectCommand.CommandText = "WO_Estimate_Avtrak_Select";
				da.SelectCommand.Parameters.Add("@id",Convert.ToInt64(0));
			}
			else
			{
				da.SelectCommand.CommandText = "WO_Estimate_Avtrak_Select";
				da.SelectCommand.Parameters.Add("@id",WO_Estimate_ID);
			}
			

			da.Fill(ds);
			IsLoaded = true;
			// Example: if AddNew(500) gets no rows back, it builds a blank row, sets fid to 500,
			// inserts it at once and sets FoundRecord and DidAdd. A plain Load that gets no rows
			// only sets FoundRecord to false.
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateRecord == true)
				{
					SetFieldtoBlank StB = new SetFieldtoBlank();
					DataRow drNewRow = ds.Tables[0].NewRow();
					int iLoop = 1;
					int cCount = ds.Tables[0].Columns.Count;
					// The loop starts at column 1, leaving column 0 for the key that the insert
					// returns.
					for (iLoop = 1;iLoop < cCount;iLoop ++)
					{
						StB.SetField(ds,drNewRow,iLoop);
					}

					drNewRow["fid"] = WO_Estimate_ID;
					ds.Tables[0].Rows.Add(drNewRow);
					IsDirty = true;
					WillInsert = true;
					SaveInfo();
					FoundRecord = true;
					DidAdd = true;
				}
				else
				{
					FoundRecord = false;
				}
			}
			else { FoundRecord = true; }
			// This is cleared last so that the load itself never counts as an edit.
			IsDirty = false;
			loadedValue = PrimaryKey;
		}


		public void SaveInfo()
		{
			// Nothing is written unless a setter or Delete has marked the record dirty.
			if (IsDirty == false) {	return;	}
			bool RunAgain = false;

			SqlCommandBuilder cB = new SqlCommandBuilder(da);
			if (WillInsert == true) 
			{
				// For an insert, OnRowUpdated is hooked up so the base class can capture the new
				// key in NewPKeyVal for the table named here.
				EBisGeneral_Record.TableNameForPKeyGet = tblName;
				da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
				EBisGeneral_Record.cn = cB.GetUpdateCommand().Connection;
			}
			
			DataSet fRecord = ds.GetChanges();
			if (fRecord != null)
			{
				RunAgain = true;
				try
				{
					da.Update(fRecord);
					DidSave = true;
					
					// now ... if this was an INSERT, alter my returned DataSet, else when I call AcceptChanges, I will NULLIFY out all my INFO
					if (WillInsert == true) 
					{
						ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
					}
					ds.AcceptChanges();
				}
				catch (DBConcurrencyException odHE)
				{
					IsDirty = false;
					// An update that matched no row is retried through ForceSave. A delete
					// conflict throws code db669, and any other conflict is rethrown with its
					// message and stack trace.
					if (odHE.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
					{
						ForceSave();
					} 
					else 
					{	
						if (odHE.Message.IndexOf("DeleteCommand") >= 0)
						{
							throw new System.ApplicationException("db669");
						}
						else
						{
							throw new System.ApplicationException("Error Saving Record\r\n" + odHE.Message + "\r\n" + odHE.StackTrace);
						}
					}
				}
			}
			// Events fire only when there were changes; a NullReferenceException raised by an
			// event with no handlers is swallowed.
			if (RunAgain == true)
			{
				if (WillInsert == true) 
				{
					// Unhooking with a new delegate works because delegates for the same method
					// and target compare equal.
					da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn.Close();
					WillInsert = false;
					DidInsert = true;
					try {	Inserted_Record(EBisGeneral_Record.NewPKeyVal);	} 
					catch (NullReferenceException nX)
					{	//	nothing really happened, just Fire the event, to cascade to the rest of teh records.
					}
				} 
				else 
				{	
					if (WillDelete == true) 
					{
						WillDelete = false;
						try {	Deleted_Record(EBisGeneral_Record.NewPKeyVal);	} 
						catch (NullReferenceException nX)
						{	//	nothing really happened, just Fire the event, to cascade to the rest of teh records.
						}
					}
					else 
					{
						try {	Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));	} 
						catch (NullReferenceException nX)
						{	//	nothing really happened, just Fire the event, to cascade to the rest of teh records.
						}
					}
				}
			}
			cB.Dispose();
			cB = null;
			if (fRecord != null)
			{
				fRecord.Dispose();
				fRecord = null;
			}
			IsDirty = false;
		}


		public void Delete()
		{
			// The key is stored in NewPKeyVal first because a deleted row's values can no longer
			// be read; Deleted_Record and DidDeleteRecord both receive this key.
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long tmpPrimaryKey = EBisGeneral_Record.NewPKeyVal;
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();
			// now unload the object
			IsDirty = false;
			this.DidDeleteRecord(tmpPrimaryKey);
		}


		public void CancelUpdate()
		{
			// IsDirty is cleared before reloading so that LoadInfo does not save the edits being
			// cancelled.
			IsDirty = false;
			Load(PrimaryKey);
		}


		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;


		public long ForeignID
		{
			get
			{
				try
				{
					// Getters return 0 or an empty string when nothing is loaded, but setters
					// assume row 0 exists.
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch (InvalidCastException iCX)
				{
					// A value that cannot be converted, such as a database null, is overwritten
					// with 0 in the row without setting IsDirty, so it is saved only if another
					// field changes.
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}
		}


		public string Source_ID
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }
				return ds.Tables[0].Rows[0]["compliance_id"].ToString();
			}
			set
			{
				// Length is checked before trimming, so at most 49 characters are accepted; "  A1
				// " is stored as "A1".
				if (value.Length >= 50) 
				{	throw new System.ApplicationException("ui101");		/* Value Must be < 50 Characters */	}
				ds.Tables[0].Rows[0]["compliance_id"] = value.Trim();
				IsDirty = true;
			}
		}

		public long Aircraft_ID
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Convert.ToInt64(ds.Tables[0].Rows[0]["aircraft_id"]);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["aircraft_id"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["aircraft_id"] = value;
				IsDirty = true;
			}
		}

		public string ATA_Number
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }
				return ds.Tables[0].Rows[0]["ata_number"].ToString();
			}
			set
			{
				if (value.Length >= 50) 
				{	throw new System.ApplicationException("ui101");		/* Value Must be < 50 Characters */	}
				ds.Tables[0].Rows[0]["ata_number"] = value.Trim();
				IsDirty = true;
			}
		}

		public double Due_Cycles
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					// Values are rounded to two decimals on both read and write, so 1.236 becomes
					// 1.24.
					return Math.Round(	Convert.ToDouble(ds.Tables[0].Rows[0]["due_cycles"]),2	);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["due_cycles"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["due_cycles"] = Math.Round(value,2);
				IsDirty = true;
			}
		}

		public string Due_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }
				// Dates for row 0 are read and written as strings through LoadSaveDate.
				return LoadSaveDate.GetDate(ds,0,"due_date");
			}
			set
			{
				LoadSaveDate.SetDate(ds,0,"due_date",value);
				IsDirty = true;
			}
		}

		public double Due_Hours
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Math.Round(	Convert.ToDouble(ds.Tables[0].Rows[0]["due_hours"]),2	);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["due_hours"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["due_hours"] = Math.Round(value,2);
				IsDirty = true;
			}
		}

		public string Earliest_Due_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }
				return LoadSaveDate.GetDate(ds,0,"earliest_due_date");
			}
			set
			{
				LoadSaveDate.SetDate(ds,0,"earliest_due_date",value);
				IsDirty = true;
			}
		}

		public long Earliest_Due_Date_D
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Convert.ToInt64(ds.Tables[0].Rows[0]["earliest_due_date_d"]);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["earliest_due_date_d"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["earliest_due_date_d"] = value;
				IsDirty = true;
			}
		}

		public double Remain_Cycles
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Math.Round(	Convert.ToDouble(ds.Tables[0].Rows[0]["remain_cycles"]),2	);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["remain_cycles"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["remain_cycles"] = Math.Round(value,2);
				IsDirty = true;
			}
		}

		public double Remain_Hours
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Math.Round(	Convert.ToDouble(ds.Tables[0].Rows[0]["remain_hours"]),2	);
				}
				catch (InvalidCastException iCX)
				{
					ds.Tables[0].Rows[0]["remain_hours"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) 
				{	throw new System.ApplicationException("ui102");		/* Value Must Be Numeric */	}
				ds.Tables[0].Rows[0]["remain_hours"] = Math.Round(value,2);
				IsDirty = true;
			}
		}

		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException iCX)
				{
					// Unlike the other numeric getters, an unconvertible key is not written back
					// into the row.
					return 0;
				}
			}
		}

		/// <summary>
		/// Runs the item-list procedure for the work order and returns its rows;
		/// AvTrak_Integration.AddCompliance reads the record key from column 0.
		/// </summary>
		public static DataTable List_AvTrakItems(string ConnectionString,long WO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@wo_overview_id",WO_Overview_ID);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"WO_Estimate_GetItems_Avtrak",cmd);
		}


		/// <summary>
		/// Returns the AvTrak aircraft ID for the work order as a string, exactly as the procedure
		/// supplies it.
		/// </summary>
		public static string AvTrak_AircraftID(string ConnectionString,long WO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@wo_overview_id",WO_Overview_ID);
			return CalvaTia.Data.AccessSP.String_SP(ConnectionString,"WO_Estimate_GetACID",cmd);
		}
	}
}
