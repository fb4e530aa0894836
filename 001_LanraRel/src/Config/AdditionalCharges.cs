using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for Additional_Charges.
	/// </summary>
	public class AdditionalCharges : LanraRel.Records.EBisGeneral_Record
	{
		/// <summary>
		/// This delegate is called if a new record is created when the user clicks the Save Record Button.
		/// </summary>
		public event LanraRel.Records.InsertedRecord Inserted_Record;

		/// <summary>
		/// This delegate is called if an existing record is saved when the user clicks the Save Record Button.
		/// </summary>
		public event LanraRel.Records.UpdatedRecord Updated_Record;

		/// <summary>
		/// This delegate is called after a record is deleted when the user clicks the Delete Record Button.
		/// </summary>
		public event LanraRel.Records.DeletedRecord Deleted_Record;

		#region internal variables
		string tblName;
		string strLoadedVal="";
		#endregion

		#region constructor
		/// <summary>
		/// Acts as a constructor for the Additional_Charges object.
		/// </summary>
		public AdditionalCharges(string ConnectionString)
		{
			ds=new DataSet();
			dbString=ConnectionString;

			tblName="Options_AddCharges";

			// Lets the base class's ForceSave reload and save this record.
			this.ReloadInfo_ForForceSave+=new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave+=new GeneralDelegate(this.SaveInfoForForceSave);
		}
		#endregion

		#region destructor
		/// <summary>
		/// This method destroys all internal variables on this object when it is called.
		/// </summary>
		public void		DisposeEverything()
		{
			tblName="";
			tblName=null;

			strLoadedVal="";
			strLoadedVal=null;

			Dispose_Everything();
		}
		#endregion

		#region forcesave
		void	ReloadInfoForForceSave()
		{
			// ForceSave runs with IsDirty already cleared, so the SaveInfo inside LoadInfo writes
			// nothing before the reload.
			Load(LocationID);
		}

		void	SaveInfoForForceSave()
		{
			SaveInfo();
		}
		#endregion

		#region load
		/// <summary>
		/// This method loads information from the database into the Additional_Charges instance based on location ID.
		/// </summary>
		public void		Load(string locationid)
		{
			// Always passes true, so loading a location with no row inserts a default row for it
			// at once.
			LoadInfo(locationid, true);
		}
		void	LoadInfo(string locationid, bool CreateIfNotExist)
		{
			// Pending edits to the record already held are written before the dataset is emptied
			// and refilled, so switching location never drops them.
			if (IsLoaded) 
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();

			da=new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			da.SelectCommand.CommandText="Options_AddCharges_Select";
			da.SelectCommand.Parameters.Add("@loc_id", locationid);

			da.Fill(ds);

			IsLoaded=true;
			// No row for the location: either a default row is built and inserted here, or
			// FoundRecord is false and the property getters return their empty values.
			if (ds.Tables[0].Rows.Count==0) 
			{
				if (CreateIfNotExist)
				{
					LanraRel.Records.SetFieldtoBlank sfb=new LanraRel.Records.SetFieldtoBlank();
					DataRow newrow=ds.Tables[0].NewRow();
					int i;
					int NumCols=ds.Tables[0].Columns.Count;
					// Starts at 1, so column 0 is not passed to SetField.
					for (i=1; i<NumCols; i++)
					{
						sfb.SetField(ds, newrow, i);
					}

					// These defaults are set after the blanking loop so that SetField cannot
					// overwrite them.
					newrow["loc_id"]=locationid;
					newrow["shop_supp_method"]="Do Not Automatically Charge";
					newrow["shop_supp_percent_method"]="Use Standard %";

					ds.Tables[0].Rows.Add(newrow);

					// SaveInfo does nothing unless IsDirty is set, and WillInsert sends it down
					// the insert path, so both must be set before this call.
					IsDirty=true;
					WillInsert=true;
					SaveInfo();
					FoundRecord=true;
					DidAdd=true;
				}
				else
				{
					FoundRecord=false;
				}
			}
			else
			{
				FoundRecord=true;
			}
			// Cleared after any insert so the freshly loaded or created record does not count as
			// an unsaved change.
			IsDirty=false;

			// Kept so CancelUpdate can reload the same location.
			strLoadedVal=LocationID;
		}
		#endregion		

		#region save
		/// <summary>
		/// This method saves the record contained in the instance into the database.
		/// </summary>
		public void		SaveInfo()
		{
			if (IsDirty) 
			{
				bool	HasChanges=false;

				// The builder supplies the insert, update and delete commands that da.Update uses.
				SqlCommandBuilder	cb=new SqlCommandBuilder(da);

				if (WillInsert) 
				{
					// Only inserts hook OnRowUpdated, and it is unhooked again below after changes
					// were written; TableNameForPKeyGet is set first.
					TableNameForPKeyGet=tblName;
					da.RowUpdated+=new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn=cb.GetUpdateCommand().Connection;
				}

				// GetChanges returns null when no row was added, changed or deleted; then no event
				// fires, but IsDirty is still cleared at the end.
				DataSet	changeDS=ds.GetChanges();

				if (changeDS!=null) 
				{
					HasChanges=true;

					try 
					{
						// Update runs on the change copy, not on ds, so ds has to be given the new
						// key and accepted separately.
						da.Update(changeDS);
						DidSave=true;

						if (WillInsert) 
						{
							// Copies the key of the inserted row back into ds, whose row did not
							// take part in the update.
							ds.Tables[0].Rows[0]["id"]=NewPKeyVal;
						}

						// Without this the next GetChanges would send the same rows again.
						ds.AcceptChanges();
					} 
					catch (DBConcurrencyException e) 
					{
						IsDirty=false;	// force the ForceSave to save because data is broke
						// The kind of failure is told apart only by the message text.
						if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0) 
						{
							ForceSave();
						} 
						else 
						{
							if (e.Message.IndexOf("DeleteCommand")>=0)
							{
								// A failed delete is reported as "db669"; every other failure is
								// rethrown with its message and stack trace.
								throw new ApplicationException("db669");
							}

							throw new ApplicationException("Error Saving Record\r\n"+e.Message+"\r\n"+e.StackTrace);
						}
					}
				}

				if (HasChanges) 
				{
					if (WillInsert) 
					{
						da.RowUpdated-=new SqlRowUpdatedEventHandler(OnRowUpdated);
						// Closes the connection that was taken from the update command when the
						// insert began.
						cn.Close();

						WillInsert=false;
						DidInsert=true;

						try 
						{
							// Raising an event with no subscribers throws NullReferenceException,
							// which is caught and ignored here.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							//this means that the delegate is not pointing to anything
						}
					} 
					else if (WillDelete) 
					{
						WillDelete=false;
						
						try 
						{
							// NewPKeyVal holds the id that Delete read before removing the row.
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							// no delegate to a function
						}
					} 
					else 
					{
						try 
						{
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{
							// no delegate to a function
						}
					}
				}

				IsDirty=false;
			}
		}
		#endregion

		#region delete record
		/// <summary>
		/// This method deletes the database entry corresponding to the current record.
		/// </summary>
		public void		Delete()
		{
			// The id must be read before Delete(), because a deleted row's current values can no
			// longer be read.
			NewPKeyVal=Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long ExRecordID=NewPKeyVal;

			// Clearing the insert flags and setting WillDelete makes SaveInfo raise
			// Deleted_Record, not Inserted_Record.
			DidInsert=false;
			WillInsert=false;
			WillDelete=true;
			ds.Tables[0].Rows[0].Delete();
			
			IsDirty=true;

			SaveInfo();

			IsDirty=false;	// make sure we don't save again if they do another action
			DidDeleteRecord(ExRecordID);
		}
		#endregion

		#region canceling an update
		public void		CancelUpdate()
		{
			// Load calls SaveInfo because the record is loaded; with IsDirty cleared that save
			// does nothing, so edits are dropped and the stored row is read back.
			IsDirty=false;			// we don't have to save nothin now cause we already did...we're gonna reload
			Load(strLoadedVal);
		}
		#endregion

		#region properties
		/// <summary>
		/// This property gets or sets the location this record is associated with.
		/// </summary>
		public string		LocationID
		{
			get 
			{
				// Returns "" when nothing is loaded or no row was found, so CancelUpdate would
				// then load with an empty location.
				if (ds.Tables.Count==0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["loc_id"].ToString();
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100"); 
				}
				// Length is checked before trimming, so at most 49 characters are accepted,
				// counting spaces.
				if (value.Length>=50)
				{
					throw new ApplicationException("ui101");
				}
				// Setters write to row 0 and throw if no row is loaded.
				ds.Tables[0].Rows[0]["loc_id"]=value.Trim();
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the EPA charge amount.
		/// </summary>
		public double		EPA_Amount
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0) 
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["epa_amount"]);
				} 
				catch (InvalidCastException)
				{
					// A null column makes Convert throw InvalidCastException; 0 is written into
					// the row so later reads succeed. This marks the row changed without setting
					// IsDirty, so it is saved only along with some other change.
					ds.Tables[0].Rows[0]["epa_amount"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["epa_amount"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge this amount on work orders
		/// or not.
		/// </summary>
		public bool		EPA_Charge_WorkOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["epa_charge_wo"]);
				}
				catch (InvalidCastException)
				{
					// The same repair as for amounts: a null flag reads as false and false is
					// written into the row.
					ds.Tables[0].Rows[0]["epa_charge_wo"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["epa_charge_wo"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge this amount on Repair orders
		/// or not.
		/// </summary>
		public bool		EPA_Charge_RepairOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["epa_charge_ro"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["epa_charge_ro"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["epa_charge_ro"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the oil charge amount.
		/// </summary>
		public double		Oil_Amount
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["oil_amount"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["oil_amount"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["oil_amount"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the oil amount on work orders or not.
		/// </summary>
		public bool		Oil_Charge_WorkOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["oil_charge_wo"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["oil_charge_wo"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["oil_charge_wo"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the oil amount on repair orders or not.
		/// </summary>
		public bool		Oil_Charge_RepairOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["oil_charge_ro"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["oil_charge_ro"]=false;
					return false;
				}
			}		
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["oil_charge_ro"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the tire fee amount.
		/// </summary>
		public double		Tire_Amount
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tire_amount"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tire_amount"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["tire_amount"]=value;
				IsDirty=true;
			}
		}		

		/// <summary>
		/// This property gets or sets whether to charge the tire fee amount or not.
		/// </summary>
		public bool		Tire_Charge_WorkOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["tire_charge_wo"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tire_charge_wo"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["tire_charge_wo"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the tire fee amount on repair orders or not.
		/// </summary>
		public bool		Tire_Charge_RepairOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["tire_charge_ro"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tire_charge_ro"]=false;
					return false;
				}
			}		
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["tire_charge_ro"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the fuel fee amount on work orders or not.
		/// </summary>
		public bool		Fuel_Charge_WorkOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_charge_wo"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_charge_wo"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["fuel_charge_wo"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the fuel fee amount on repair orders or not.
		/// </summary>
		public bool		Fuel_Charge_RepairOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_charge_ro"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_charge_ro"]=false;
					return false;
				}
			}		
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["fuel_charge_ro"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the pilot fee on work orders or not.
		/// </summary>
		public bool		Pilot_Charge_WorkOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["pilot_charge_wo"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["pilot_charge_wo"]=false;
					return false;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["pilot_charge_wo"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets whether to charge the pilot fee on repair orders or not.
		/// </summary>
		public bool		Pilot_Charge_RepairOrder
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return false;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["pilot_charge_ro"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["pilot_charge_ro"]=false;
					return false;
				}
			}		
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				ds.Tables[0].Rows[0]["pilot_charge_ro"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the shop supplies method.  There are three shop supplies methods: "Do Not Automatically Charge", "Charge Where Needed", and "Charge on All Repair Orders".
		/// </summary>
		public string		ShopSupplies_Method
		{
			get 
			{
				if (ds.Tables.Count==0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["shop_supp_method"].ToString();
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100"); 
				}
				// Any string under 50 characters is accepted; the three method names are not
				// checked here.
				if (value.Length>=50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["shop_supp_method"]=value.Trim();
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the savestring for the shop supplies percentage calculation.  There are three options for shop supplies percentage calculation:  "Use Standard %", "Use Above/Below", and "Use Breakoff".
		/// </summary>
		public string		ShopSupplies_Percent_Method
		{
			get 
			{
				if (ds.Tables.Count==0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				return ds.Tables[0].Rows[0]["shop_supp_percent_method"].ToString();
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100"); 
				}
				if (value.Length>=50)
				{
					throw new ApplicationException("ui101");
				}
				ds.Tables[0].Rows[0]["shop_supp_percent_method"]=value.Trim();
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the standard shop supplies percentage.
		/// </summary>
		public double		ShopSupplies_Percent_Standard
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_standard"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["shop_supp_percent_standard"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["shop_supp_percent_standard"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the maximum value at which a normal shop supplies percentage is applied for the above/below shop supplies option.
		/// </summary>
		public double		ShopSupplies_Percent_Above
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_above"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["shop_supp_percent_above"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["shop_supp_percent_above"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the minimum value at which the max shop supplies charge.
		/// </summary>
		public double		ShopSupplies_Percent_Below
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_below"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["shop_supp_percent_below"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["shop_supp_percent_below"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This property gets or sets the breakoff amount for the shop supplies charges.  When RO charges exceed this amount, the shop supplies charge will be held at a maximum value.
		/// </summary>
		public double		ShopSupplies_Percent_Breakoff
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]);
				} 
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]=0;
					return 0;
				}
			}
			set 
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]=value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// This read-only property gets the primary key of the additional charges record.
		/// </summary>
		public long PrimaryKey
		{
			get 
			{
				try 
				{
					if (ds.Tables.Count==0)
					{
						return 0;
					}
					if (ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				} 
				catch (InvalidCastException)
				{
					// A row whose id is still null reads as 0, and nothing is written back.
					return 0;
				}
			}
		}
		#endregion
	}
}
