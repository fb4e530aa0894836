/*
 * Edits one aircraft AD row, identified by id and tied to an aircraft registration number, held as
 * row 0 of a DataSet filled by the Aircraft_Ads_ID procedure. LoadInfo saves pending edits,
 * refills the shared adapter and, when asked, inserts a blank row for a new registration right
 * away. SaveInfo pushes changes with a SqlCommandBuilder and raises the insert, update or delete
 * event that fits the flags set beforehand. Property setters write straight into the row and set
 * IsDirty, so nothing reaches the database until SaveInfo runs or another Load saves first. Static
 * helpers call list, sign-off, delete and duplicate procedures directly without touching any
 * instance state, while the flags, adapter, connection and key fields belong to
 * EBisGeneral_Record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
	public class Aircraft_Ads : EBisGeneral_Record
	{	
		/// <summary>
		/// The table name assigned to the base's TableNameForPKeyGet before each insert;
		/// DisposeEverything sets it to null.
		/// </summary>
		private string tblName;

		#region "EVENTS"
		
		/// <summary>
		/// These events are raised by SaveInfo without a null check; when no handler is attached,
		/// the resulting NullReferenceException is caught and ignored.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

        /// <summary>
        /// Static, so it is shared by all instances; it is raised by AddInspectionItem only after
        /// the sign-off procedure reports affected rows.
        /// </summary>
        public static event AddedInspectionItem Ad_AddedInspector;
        		
		#endregion

		#region "CONSTRUCTORS"

		public Aircraft_Ads(string ConnectionString)
		{
			// An empty DataSet with no tables makes every getter return its default, such as "" or
			// 0, before the first load.
			ds = new DataSet();	
			// dbString is static on EBisGeneral_Record, so each new instance replaces the
			// connection string for every record class that reads it.
			EBisGeneral_Record.dbString = ConnectionString;
            tblName = "Aircraft_Ads";
			//Associate methods handlers to force save delegates
			ReloadInfo_ForForceSave+=new GeneralDelegate(ReloadInfoForForceSave);
			// These handlers, which reload by PrimaryKey and then save, are hooked to the base's
			// force-save delegates; SaveInfo calls ForceSave when an update affects zero rows.
			SaveInfo_ForForceSave+=new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Clears the table name, then leaves the rest of the cleanup to the base's
		/// Dispose_Everything.
		/// </summary>
		public void DisposeEverything()
		{
            tblName = "";
            tblName = null;
			Dispose_Everything();
		}

		#endregion

		#region "PRIVATE REQUIRED METHODS"

		private void ReloadInfoForForceSave()
		{
            // If IsDirty is false at this point, as SaveInfo leaves it before calling ForceSave,
            // LoadInfo's opening SaveInfo does nothing and the row is simply refilled from the
            // database.
            Load(PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			SaveInfo();	
		}

		#endregion

		#region "INVENTORY METHODS"

		//Primary load parameters
		public void Load(long id)
		{
            // Loads an existing row only: with CreateIfNotExist false, an unknown id just leaves
            // FoundRecord false and no row in the table.
            LoadInfo(id,"", false);
		}
		
		/// <summary>
		/// Shared by Load and AddNew: lval is the id to fetch, and sval is the registration number
		/// given to a newly created row.
		/// </summary>
		private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
		{
			if(IsLoaded)
			{
				// Pending edits to the previous row are saved before the DataSet is cleared, so
				// switching records does not drop them.
				SaveInfo();
				ds.Clear();
			}

			JustLoadedRecord();
			if(da==null)
			{
				da = new SqlDataAdapter("",EBisGeneral_Record.dbString);
			}
			else
			{
				// The adapter is reused across loads, so old parameters are removed and the select
				// always carries exactly one @id.
				da.SelectCommand.Parameters.Clear();
			}

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "Aircraft_Ads_ID";
			da.SelectCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.BigInt,8,"id"));
			da.SelectCommand.Parameters["@id"].Value = (object)lval;

			da.Fill(ds);
			IsLoaded=true;

			if(ds.Tables[0].Rows.Count==0)
			{	
				if(CreateIfNotExist)
				{
					//Set the fields to null or blank
					SetFieldtoBlank sfb = new SetFieldtoBlank();					
					DataRow dr = ds.Tables[0].NewRow();
					int col=0;
					int max = ds.Tables[0].Columns.Count;
					// The loop starts at column 1, leaving column 0 as NewRow created it; every
					// other column gets SetField's blank value.
					for(col=1;col<max;col++)
					{									
						sfb.SetField(ds,dr,col);
					}
                    // The registration number is written after the blanking loop so SetField
                    // cannot overwrite it.
                    dr["nnumber"] = sval;
                    ds.Tables[0].Rows.Add(dr);		
					IsDirty = true;		
					WillInsert = true;
					// The new row is inserted immediately. SaveInfo copies NewPKeyVal into the id
					// column, so PrimaryKey then returns the new id, which becomes lval.
					SaveInfo();
					lval = PrimaryKey;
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

			// Cleared in every branch so a freshly loaded or freshly inserted row starts clean,
			// while loadedValue keeps the id for CancelUpdate. Example: AddNew("N123") with no row
			// for id 0 inserts a row, say id 57, and loadedValue becomes 57.
			IsDirty = false;
			loadedValue = lval;
		}

		public void SaveInfo()
		{
			// Does nothing unless IsDirty is set; property setters, Delete and the insert path in
			// LoadInfo set it.
			if(IsDirty)
			{
				bool flag = false;

				// The builder derives the insert, update and delete commands from the adapter's
				// select command.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				if(WillInsert)
				{
					TableNameForPKeyGet = tblName;
					// OnRowUpdated is attached only for an insert and detached again once the
					// insert has gone through, so it does not run on later updates.
					da.RowUpdated+=new SqlRowUpdatedEventHandler(OnRowUpdated);
					// The builder's update command connection is kept in cn so it can be closed
					// after the insert.
					cn = cb.GetUpdateCommand().Connection;
				}

				// GetChanges returns null when the row has no pending changes; in that case no
				// update runs and no event is raised.
				DataSet dsChanges = ds.GetChanges();


				if(dsChanges != null)
				{
					flag = true;
					try
					{						
						da.Update(dsChanges);	
						DidSave=true;
						if(WillInsert)
						{
							// The new key is written into row 0 before AcceptChanges, so the row
							// ends unchanged and PrimaryKey reads the database id.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						ds.AcceptChanges();
					}
					catch(DBConcurrencyException e)
					{
						// The three branches match on the exception's message text. A zero-row
						// update triggers ForceSave, a message naming DeleteCommand becomes the
						// code db669, and anything else carries the message and stack trace.
						IsDirty = false;
						if(e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
						{
							this.ForceSave();
						}
						else if(e.Message.IndexOf("DeleteCommand")>=0)
						{
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Ads\r\n" + e.Message + "\r\n" + e.StackTrace);
						}
					}

				}
				// flag is true only when there were changes to send, and it selects which one
				// event to raise.
				if(flag)
				{
					if(WillInsert)
					{
						//Explicitly detach from the RowUpdated event once the insert is done
						da.RowUpdated-=new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert=false;
						DidInsert=true;					
						try
						{		
							// Inserted_Record receives NewPKeyVal, the same value written into the
							// id column above.
							Inserted_Record(NewPKeyVal);
						}
						catch(NullReferenceException)
						{
							//Do Nothing
						}						
					}
					else if(WillDelete)
					{
						WillDelete=false;
						try
						{
							// Delete sets NewPKeyVal to the deleted row's id before calling
							// SaveInfo, so handlers get that id here.
							Deleted_Record(NewPKeyVal);
						}
						catch(NullReferenceException)
						{
							//Do Nothing.
						}						
					}
					else
					{
						//The update event is fired whenever any field is saved
						try
						{
							// Raised for every successful save that is neither an insert nor a
							// delete, with the id read from row 0.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException)
						{
							//Do Nothing
						}
					}
				}

				IsDirty=false;
				dsChanges.Dispose();
				dsChanges=null;
				cb.Dispose();
				cb=null;
			}
		}
        

        public void AddNew(string RegistrationNumber)
        {
            // An empty registration number does nothing; a null one throws NullReferenceException
            // on Length.
            if (RegistrationNumber.Length > 0)
            {
                LoadInfo(0,RegistrationNumber,true);
                
            }
        }

		public void Delete()
		{
			// The id is read before Row.Delete, since a deleted DataRow's current values can no
			// longer be read.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long tempVal=NewPKeyVal;

			DidInsert=false;
			WillInsert=false;

			//Mark for Deletion
			WillDelete=true;
			//Delete Now - the id is kept in the tempVal variable
			ds.Tables[0].Rows[0].Delete();
			//Force Save - will invoke the OnDelete event
			IsDirty=true;
			// IsDirty is forced true just before this call so SaveInfo runs even though no
			// property setter was used.
			SaveInfo();
			IsDirty=false;

			// The id saved before deletion is passed to the base's DidDeleteRecord.
			this.DidDeleteRecord(tempVal);

		}

		public void CancelUpdate()
		{
            // IsDirty is cleared first so that Load's opening SaveInfo does not write the edits
            // being cancelled; the row is then refilled from loadedValue.
            IsDirty = false;
            Load(loadedValue);
		}
        

        public static DataTable ListAllAds(string ConnectionString, string RegistrationNumber)
        {
            SqlCommand cmd = new SqlCommand();
            // The parameter is added without an explicit type, so SqlClient infers it from the
            // .NET value.
            cmd.Parameters.Add("@nnumber", RegistrationNumber);
            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Aircraft_Ads_ListAll", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }


        public static DataTable ListInspectionInfo(string ConnectionString, long ForeignID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", ForeignID);
            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Aircraft_Ads_Signoff_List", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        public static void AddInspectionItem(string ConnectionString, string TechName, long ForeignID)
        {
            // Uses its own connection rather than the instance adapter, so it can be called
            // without loading a record.
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = cn;
            cmd.CommandText = ("Aircraft_Ads_Signoff_Add");
            cmd.Parameters.Add("@fid", ForeignID);
            cmd.Parameters.Add("@techname", TechName);
            int iRes = cmd.ExecuteNonQuery();
            cn.Close();
            cn.Dispose();
            cn = null;
            cmd.Dispose();
            cmd = null;

            // ExecuteNonQuery returns -1 when the procedure suppresses row counts, and in that
            // case no event is raised.
            if (iRes > 0)
            {
                try
                {
                    Ad_AddedInspector();
                }
                catch (NullReferenceException)
                {
                    //Do Nothing
                }
            }
        }

        /// <summary>
        /// Runs Aircraft_Ads_Delete for a registration number, independent of any loaded instance.
        /// </summary>
        public static void Delete(string ConnectionString, string RegNum)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber", RegNum);
            AccessSP.NonQuery(ConnectionString, "Aircraft_Ads_Delete", cmd);
            cmd.Dispose();
            cmd = null;
        }

		#endregion

		#region "PUBLIC PROPERTIES AND FUNCTIONS"

		#region "BASIC INFORMATION"

        /// <summary>
        /// Read-only; the registration number is set only when AddNew creates the row.
        /// </summary>
        public string RegistrationNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                else
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ds.Tables[0].Rows[0]["nnumber"].ToString();
                    }
                }
            }
            
        }

		public string AD_Name
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
                        return ds.Tables[0].Rows[0]["name"].ToString();

					}
				}
			}
			set
			{
				// The setters have no empty-table guard like the getters, so they need a loaded
				// row; a locked record throws ui100.
				if(this.IsLocked)
				{
					throw new ApplicationException("ui100");		
				}
				else
				{
					// Length is checked before trimming: a 52-character value with three trailing
					// spaces is rejected even though it would store 49 characters.
					if(value.Length >= 50) 
					{
                        throw new ApplicationException("ui101");			
					}
					else
					{
						ds.Tables[0].Rows[0]["name"] = value.Trim();
						IsDirty = true;
					}
				}
			}
		}

        public string AD_Number
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                else
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ds.Tables[0].Rows[0]["ad_num"].ToString();

                    }
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    else
                    {
                        ds.Tables[0].Rows[0]["ad_num"] = value.Trim();
                        IsDirty = true;
                    }
                }
            }
        }

		public string RevisionDate
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count == 0)
					{
						return "";
					}
					else
					{
                        return LoadSaveDate.GetDate(ds, 0, "revision_date");
					}
				}
			}
			set
			{
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    LoadSaveDate.SetDate(ds, 0, "revision_date", value);
                    IsDirty = true;
                }
			}
		}

        public string RecurringDate
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                else
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return LoadSaveDate.GetDate(ds, 0, "reoccur_date");
                    }
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    LoadSaveDate.SetDate(ds, 0, "reoccur_date", value);
                    IsDirty = true;
                }
            }
        }

        public float RecurringTime
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0.0f;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            return 0.0f;
                        }
                        else
                        {
                            return Convert.ToSingle(ds.Tables[0].Rows[0]["reoccur_time"]);
                        }
                    }
                }
                catch (InvalidCastException) //records imported from QB may hold a NULL value here
                {
                    // Writing 0 back marks the row as modified without setting IsDirty, so it
                    // reaches the database only with a later save that some other change triggers.
                    ds.Tables[0].Rows[0]["reoccur_time"] = 0;
                    return 0.0f;
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    if (!IsNumeric(value))
                    {
                        throw new ApplicationException("ui102");
                    }
                    else
                    {
                        ds.Tables[0].Rows[0]["reoccur_time"] = value;
                        IsDirty = true;
                    }
                }
            }
        }

        public float Landings
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0.0f;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            return 0.0f;
                        }
                        else
                        {
                            return Convert.ToSingle(ds.Tables[0].Rows[0]["landings"]);
                        }
                    }
                }
                catch (InvalidCastException) //records imported from QB may hold a NULL value here
                {
                    ds.Tables[0].Rows[0]["landings"] = 0;
                    return 0.0f;
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    if (!IsNumeric(value))
                    {
                        throw new ApplicationException("ui102");
                    }
                    else
                    {
                        ds.Tables[0].Rows[0]["landings"] = value;
                        IsDirty = true;
                    }
                }
            }
        }

        public float Cycles
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0.0f;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            return 0.0f;
                        }
                        else
                        {
                            return Convert.ToSingle(ds.Tables[0].Rows[0]["cycles"]);
                        }
                    }
                }
                catch (InvalidCastException) //records imported from QB may hold a NULL value here
                {
                    ds.Tables[0].Rows[0]["cycles"] = 0;
                    return 0.0f;
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    if (!IsNumeric(value))
                    {
                        throw new ApplicationException("ui102");
                    }
                    else
                    {
                        ds.Tables[0].Rows[0]["cycles"] = value;
                        IsDirty = true;
                    }
                }
            }
        }

        public bool AlwaysReoccuring
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return false;
                }
                else
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["always_reoccur"]);
                    }
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    ds.Tables[0].Rows[0]["always_reoccur"] = value;
                    IsDirty = true;
                }
            }
        }

        public string Notes
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                else
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ds.Tables[0].Rows[0]["notes"].ToString();

                    }
                }
            }
            set
            {
                if (this.IsLocked)
                {
                    throw new ApplicationException("ui100");
                }
                else
                {
                    // 1073741823 is 2^30 − 1, the cap checked against the untrimmed length.
                    if (value.Length >= 1073741823)
                    {
                        throw new ApplicationException("ui101");
                    }
                    else
                    {
                        ds.Tables[0].Rows[0]["notes"] = value.Trim();
                        IsDirty = true;
                    }
                }
            }
        }

        public long PrimaryKey
        {
            get
            {
                // Any failure returns 0, such as no rows in the table or a DBNull id, so 0 also
                // stands for no record.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                    }
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

		#endregion
        #region "OTHER FUNCTIONS"

        /// <summary>
        /// Passes both flags and the two registration numbers to AppliancesADs_Duplicate and
        /// returns the table it produces; no instance state is used.
        /// </summary>
        public static DataTable DuplicateAdsAppliances(string ConnectionString, long UserID, string Original_RegNumber, string New_RegNumber, bool ADs, bool Appliances)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@user_id",SqlDbType.BigInt,8);
            cmd.Parameters.Add("@old_nnum", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@new_nnum", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@ads",SqlDbType.Bit,1);
            cmd.Parameters.Add("@appliances", SqlDbType.Bit, 1);
            cmd.Parameters["@user_id"].Value = UserID;
            cmd.Parameters["@old_nnum"].Value = Original_RegNumber;
            cmd.Parameters["@new_nnum"].Value = New_RegNumber;
            cmd.Parameters["@ads"].Value = ADs;
            cmd.Parameters["@appliances"].Value = Appliances;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "AppliancesADs_Duplicate", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        #endregion
		#endregion

	}
}
