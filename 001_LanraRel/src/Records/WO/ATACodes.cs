/*
 * Wraps one row of the WO_ATACodes table for editing, and adds static helpers that run stored
 * procedures for lists, existence checks, aircraft links and an import. An instance fills its
 * DataSet through a reused SqlDataAdapter in LoadInfo and exposes the first row's columns as
 * properties whose setters mark the object dirty. SaveInfo writes the changes back through a
 * SqlCommandBuilder and then raises the inserted, updated or deleted event. Loading another record
 * first saves any pending edits, and AddNew inserts a row at once when the code is not found. The
 * connection string, the new key and the insert connection are static members of
 * EBisGeneral_Record, so every record object shares them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Config;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	public class ATACodes : EBisGeneral_Record
	{
		/// <summary>
		/// Assigned to EBisGeneral_Record.TableNameForPKeyGet in SaveInfo before each insert.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Read once in the constructor from the options. It is used for rows that AddNew creates
		/// and whenever a loaded row's depart column is empty.
		/// </summary>
		private string defDepartment;

		#region "Constructor"
		public ATACodes(string ConnectionString)
		{
			ds = new DataSet();

			// dbString is static, so constructing any record with another connection string
			// changes it for every record object that already exists.
			EBisGeneral_Record.dbString = ConnectionString;
			tblName = "WO_ATACodes";
			defDepartment = Options_All.DefaultDepartmentForWORO(EBisGeneral_Record.dbString);

			// For forcing saving/loading on concurrency errors
			this.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
		}

		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			defDepartment = "";
			defDepartment = null;
			this.Dispose_Everything();
		}

		/// <summary>
		/// Handler for the force-save path. It reloads by the key in row 0; PrimaryKey gives 0 when
		/// no row is held, and Load(long) turns that into a lookup by an empty code name.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}
		#endregion

		#region "Functions & Subs"
		#region "General Functions & Subs"
		/// <summary>
		/// Keys of 0 or below do not select by id: LoadInfo sends them to the code-name procedure
		/// with an empty name.
		/// </summary>
		public void Load(long WO_ATACodes_ID)
		{
			this.LoadInfo(WO_ATACodes_ID, "", false);
		}	// End of Load

		/// <summary>
		/// Looks up by code name only and never creates a row; AddNew is the creating path.
		/// </summary>
		public void Load(string CodeName)
		{
			this.LoadInfo(0, CodeName, false);
		}	// End of Load

		/// <summary>
		/// Loads at most the row the procedure returns into ds, and can insert a new row when
		/// CreateIfNotExist is set. Afterwards FoundRecord tells whether a row is held, IsDirty is
		/// false and loadedValue holds the key for CancelUpdate.
		/// </summary>
		private void LoadInfo(long WO_ATACodes_ID, string CodeName, bool CreateIfNotExist)
		{
			// Pending edits are saved before ds is cleared; without this, values set on the
			// previous record would be lost when the next one loads.
			if (this.IsLoaded == true)
			{
				this.SaveInfo();
				ds.Clear();
			}
			this.JustLoadedRecord();

			// The adapter is created once and kept. On reuse its parameters are cleared, because
			// Add would otherwise leave the previous @id or @code_name next to the new one.
			if (da == null)
			{
				da = new SqlDataAdapter("", EBisGeneral_Record.dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// A positive key wins over the name. For example, LoadInfo(12, "", false) runs
			// WO_ATACodes_Select with @id 12, and LoadInfo(0, "32-10", true) runs
			// WO_ATACodes_SelectByCode.
			if (WO_ATACodes_ID > 0)
			{
				da.SelectCommand.CommandText = "WO_ATACodes_Select";
				da.SelectCommand.Parameters.Add("@id", WO_ATACodes_ID);
			}
			else
			{
				da.SelectCommand.CommandText = "WO_ATACodes_SelectByCode";
				da.SelectCommand.Parameters.Add("@code_name", CodeName);
			}
			// Fill creates the table from the result schema, so later code reads ds.Tables[0] even
			// when no row came back.
			da.Fill(ds);

			this.IsLoaded = true;
			if (ds.Tables[0].Rows.Count == 0)
			{
				// Both conditions are evaluated because the operator is &. A row is only created
				// on the AddNew path and only for a non-empty name.
				if ((CreateIfNotExist == true) & (CodeName != ""))
				{
					// Add a new row
					LanraRel.Records.SetFieldtoBlank SetFB = new SetFieldtoBlank();
					DataRow NewRow = ds.Tables[0].NewRow();

					int i = 0;
					int j = 0;

					j = ds.Tables[0].Columns.Count;
					// The loop starts at column index 1, so SetField never touches the first
					// column of the new row.
					for (i = 1; i < j; i++)
					{
						SetFB.SetField(ds, NewRow, i);
					}

					// These fixed starting values are set after the SetField loop, so they
					// override whatever it wrote into those columns.
					NewRow["code_name"] = CodeName;
					NewRow["billing_method"] = "Hourly";
					NewRow["depart"] = defDepartment;

					ds.Tables[0].Rows.Add(NewRow);

					IsDirty = true;
					this.WillInsert = true;
					// The insert runs immediately, so the new row already has its database id when
					// AddNew returns.
					this.SaveInfo();

					this.FoundRecord = true;
					this.DidAdd = true;
				}
				else
				{
					this.FoundRecord = false;
				}
			}
			else
			{
				this.FoundRecord = true;
			}
			// Cleared even after the insert path, so a freshly loaded or created record starts
			// clean.
			this.IsDirty = false;

			// 0 when nothing was found. CancelUpdate reloads from this value rather than from the
			// current row.
			this.loadedValue = this.PrimaryKey;
		}	// End of LoadInfo

		/// <summary>
		/// Does nothing unless IsDirty is set. It sends only the changed rows, copies a new key
		/// back after an insert, accepts the changes and raises one of the three record events. It
		/// always ends with IsDirty false unless it throws.
		/// </summary>
		public void SaveInfo()
		{
			if(this.IsDirty == true)
			{
				bool DidChange = false;

				// This will be done for an insert statement
				SqlCommandBuilder cmdBldr = new SqlCommandBuilder(da);
				// The insert setup puts values in static members, so two records inserting at the
				// same time share TableNameForPKeyGet, cn and NewPKeyVal.
				if (this.WillInsert == true)
				{
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					// GetUpdateCommand makes the builder generate its commands now. The connection
					// stored in cn is closed after the insert below.
					EBisGeneral_Record.cn = cmdBldr.GetUpdateCommand().Connection;
				}

				DataSet tmpDS = new DataSet();
				// GetChanges returns null when no row is added, modified or deleted. In that case
				// nothing is sent and no event is raised, though IsDirty is still cleared.
				tmpDS = ds.GetChanges();
				if (tmpDS != null)
				{
					DidChange = true;
					try
					{
						// Only the change copy goes to the database, which is why ds itself needs
						// AcceptChanges below.
						da.Update(tmpDS);
						DidSave = true;

						if (this.WillInsert == true)
						{
							// The key is read from NewPKeyVal after the update has run with the
							// RowUpdated handler hooked. It must be written before AcceptChanges
							// so the row ends Unchanged with its real id.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						// Marks added and modified rows Unchanged and removes deleted ones, so the
						// next GetChanges does not send them again.
						ds.AcceptChanges();
					}
					catch (DBConcurrencyException DBCE)
					{
						// Cleared first, so the reload that ForceSave may trigger does not save
						// the failed edits through LoadInfo.
						this.IsDirty = false;
						// The branch is chosen by matching text in the exception message: an
						// update that touched no rows goes to ForceSave, and a failed delete
						// throws the db669 code.
						if (DBCE.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							this.ForceSave();
						}
						else if (DBCE.Message.IndexOf("DeleteCommand") >= 0)
						{
							ApplicationException AE = new ApplicationException("db669");
							throw AE;
						}
						else
						{
							ApplicationException AE = new ApplicationException("Error Saving Record\r\n" + DBCE.Message + "\r\n" + DBCE.StackTrace);
							throw AE;
						}
					}
				}

				// DidChange is set before the update is tried. When the concurrency branch returns
				// without throwing, the events below still run.
				if (DidChange == true)
				{
					if (this.WillInsert == true)
					{
						// Unhooked so a later insert through the same kept adapter does not run
						// the handler twice.
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						EBisGeneral_Record.cn.Close();
						
						this.WillInsert = false;
						this.DidInsert = true;
						try
						{
							// With no subscribers the event field is null, and the
							// NullReferenceException is swallowed. An exception thrown by a
							// subscriber of that type is swallowed as well.
							this.Inserted_Record.Invoke(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							// just eat it
						}
					}
					else if (this.WillDelete == true)
					{
						this.WillDelete = false;
						try
						{
							// The deleted key comes from NewPKeyVal, which Delete fills before
							// calling SaveInfo.
							this.Deleted_Record.Invoke(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{
							// just eat it
						}
					}
					else
					{
						try
						{
							// Updates report the id still held in row 0, since the row survives
							// AcceptChanges.
							this.Updated_Record.Invoke(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{
							// just eat it
						}
					}
				}	// End "Did It Change" If check

				cmdBldr.Dispose();
				cmdBldr = null;
				if (tmpDS != null)
				{
					tmpDS.Dispose();
					tmpDS = null;
				}
				this.IsDirty = false;
			}	// End of "Is Dirty" check
		}	// End of Save()

		/// <summary>
		/// Empty names do nothing. If the name already exists, that record is loaded instead of a
		/// duplicate being made. For example, AddNew("25-00") on a missing code inserts a row with
		/// billing method Hourly and the default department.
		/// </summary>
		public void AddNew(string val)
		{
			if (val.Length > 0)
			{
				this.LoadInfo(0, val, true);
			}
		}	// End of AddNew Function

		/// <summary>
		/// Needs a loaded row: Rows[0] throws when ds holds none. The key goes into the shared
		/// NewPKeyVal for the delete event, and a local copy is kept for DidDeleteRecord.
		/// </summary>
		public void Delete()
		{
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long DeletedPKeyVal = EBisGeneral_Record.NewPKeyVal;
			// Clearing the insert flags makes SaveInfo take its delete branch.
			this.DidInsert = false;
			this.WillInsert = false;
			this.WillDelete = true;
			
			// Marks the row Deleted rather than removing it, so GetChanges includes it and the
			// builder's delete command runs.
			ds.Tables[0].Rows[0].Delete();
			this.IsDirty = true;
			this.SaveInfo();
			this.IsDirty = false;

			this.DidDeleteRecord(DeletedPKeyVal);
		}	// End of Delete Function
		#endregion

		#region "Overrides"
		/// <summary>
		/// IsDirty is cleared first so that LoadInfo does not save the edits it is meant to discard
		/// before reloading.
		/// </summary>
		public void CancelUpdate()
		{
			this.IsDirty = false;
			this.Load(this.loadedValue);
		}	// End of CancelUpdate function
		#endregion

		#region "Reports"
		/// <summary>
		/// Each static helper builds a SqlCommand with only parameters, passes it to AccessSP with
		/// a procedure name and disposes it afterwards.
		/// </summary>
		public static DataTable Reports_ListAll(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();

			DataTable rtnVal = AccessSP.Table_SP(ConnectionString, "WO_ATACodes_Reports_ListAll", cmd);

			cmd.Dispose();
			cmd = null;

			return rtnVal;
		}	// End of Reports_ListAll

		public static DataTable Reports_ListForRegNumber(string ConnectionString, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@reg_number", RegNumber);

			DataTable rtnVal = AccessSP.Table_SP(ConnectionString, "WO_ATACodes_Reports_ListForRegNum", cmd);

			cmd.Dispose();
			cmd = null;

			return rtnVal;
		}	// End of Reports_ListForRegNumber
		#endregion
		#region "Static Misc Functions"
		public static bool DoesCodeExist(string ConnectionString, string CodeName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@code_name", CodeName);

			bool rtnVal = AccessSP.Boolean_SP(ConnectionString, "WO_ATACodes_DoesCodeExist", cmd);

			cmd.Dispose();
			cmd = null;

			return rtnVal;
		}	// End of DoesCodeExist

		public static DataTable ListAllCodes(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();

			DataTable rtnVal = AccessSP.Table_SP(ConnectionString, "WO_ATACodes_ListAllCodes", cmd);

			cmd.Dispose();
			cmd = null;
			return rtnVal;
		}	// End of ListAllCodes()

		public static DataTable ListAllCodes_ForAircraft(string ConnectionString, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@reg_number", RegNumber);

			DataTable rtnVal = AccessSP.Table_SP(ConnectionString, "WO_ATACodes_ListForRegNumber", cmd);

			cmd.Dispose();
			cmd = null;
			return rtnVal;
		}	// End of ListAllCodes_ForAircraft()
		#endregion
		#region "Static Aircraft Subs & Functions"
		public static DataTable ListAircraftForCode(string ConnectionString, long WO_ATACodes_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_atacodes_id", WO_ATACodes_ID);

			DataTable rtnVal = AccessSP.Table_SP(ConnectionString, "WO_ATACodes_Aircraft_ListForItem", cmd);

			cmd.Dispose();
			cmd = null;
			return rtnVal;
		}	// End of ListAircraftForCode
		
		/// <summary>
		/// The procedure returns a count; any value above 0 means the aircraft is linked to the
		/// code.
		/// </summary>
		public static bool Aircraft_DoesExistForCode(string ConnectionString, long WO_ATACodes_ID, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_atacode_id", WO_ATACodes_ID);
			cmd.Parameters.Add("@reg_number", RegNumber);
			int NumOfRows = AccessSP.Int_SP(ConnectionString, "WO_ATACodes_Aircraft_DoesACExist", cmd);
			cmd.Dispose();
			cmd = null;

			if (NumOfRows > 0)
			{
				return true;
			}
			return false;
		}	// End of Aircraft_DoesExistForCode

		public static void Aircraft_AddToCode(string ConnectionString, long WO_ATACodes_ID, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_atacodes_id", WO_ATACodes_ID);
			cmd.Parameters.Add("@reg_number", RegNumber);
			AccessSP.NonQuery(ConnectionString, "WO_ATACodes_Aircraft_Insert", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of Aircraft_AddToCode

		public static void Aircraft_DeleteFromCode(string ConnectionString, long WO_ATACodes_ID, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_atacodes_id", WO_ATACodes_ID);
			cmd.Parameters.Add("@reg_number", RegNumber);
			AccessSP.NonQuery(ConnectionString, "WO_ATACodes_Aircraft_DeleteFromNNum", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of Aircraft_DeleteFromCode

		/// <summary>
		/// This overload removes one link row by its own id, while the other overload matches by
		/// code id and registration number.
		/// </summary>
		public static void Aircraft_DeleteFromCode(string ConnectionString, long WO_ATACodes_Aircraft_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", WO_ATACodes_Aircraft_ID);
			AccessSP.NonQuery(ConnectionString, "WO_ATACodes_Aircraft_Delete", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of Aircraft_DeleteFromCode

		/// <summary>
		/// Changes a registration number in every code link in a single procedure call.
		/// </summary>
		public static void Aircraft_RenameRegNumber(string ConnectionString, string Old_RegNumber, string New_RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@old_regnum", Old_RegNumber);
			cmd.Parameters.Add("@new_regnum", New_RegNumber);
			AccessSP.NonQuery(ConnectionString, "WO_ATACodes_Aircraft_RenameRegNum", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of Aircraft_RenameRegNumber

		public static void Aircraft_DeleteAllInstancesInCodes(string ConnectionString, string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@reg_number", RegNumber);
			AccessSP.NonQuery(ConnectionString, "WO_ATACodes_Aircraft_DeleteRegNum", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of Aircraft_DeleteAllInstancesInCodes		
		#endregion
		#region "GetCode_Info Function"
		/// <summary>
		/// Reads a code through a temporary instance and copies its fields into a
		/// GeneralEstimateInfo. When the code is not found, the struct is returned as
		/// ClearGeneralEstimateInfo left it, and HasInfo is not set here.
		/// </summary>
		public static GeneralEstimateInfo GetCodeInfo(string ConnectionString, string ATACode)
		{
			GeneralEstimateInfo rtnVal = new GeneralEstimateInfo();
			ClearStructs.ClearGeneralEstimateInfo(ref rtnVal);

			ATACodes myAC = new ATACodes(ConnectionString);
			myAC.Load(ATACode);

			if (myAC.DidFindRecord == true)
			{
				rtnVal.ATA_Code = ATACode;

				rtnVal.Billing_Method = myAC.Billing_Method;
				rtnVal.Category = myAC.Category;
				rtnVal.CorrectiveAction = myAC.CorrectiveAction;
				// Reading Department can write the default department into an empty depart column
				// and mark the temporary record dirty.
				rtnVal.Department = myAC.Department;
				rtnVal.Discrepancy = myAC.Discrepancy;
				rtnVal.Estimate_Hours = myAC.Est_Hours;
				rtnVal.FlatRate = myAC.FlatRate;
				rtnVal.FlatRate_Qty = myAC.FlatRate_Qty;
				rtnVal.Grouping = myAC.Grouping;
				rtnVal.HasInfo = true;
				rtnVal.LogBook_Category = myAC.LogBook_Category;
				rtnVal.LogBook_DoNotUse = myAC.LogBook_DoNotUse;
				rtnVal.SpecialHour_Rate = myAC.SpecialHour_Rate;
				rtnVal.SpecialHour_Rate_Use = myAC.SpecialHour_Rate_Use;
				rtnVal.Warranty = myAC.Warranty;
				rtnVal.Warranty_Use = myAC.Warranty_Use;
			}
			myAC.DisposeEverything();
			myAC = null;

			return rtnVal;
		}	// End of GetCode_Info Function

		/// <summary>
		/// AddNew inserts the code or loads the existing one, so an existing code has its fields
		/// overwritten and saved as an update. With an empty name nothing is loaded, and the first
		/// setter has no table to write to.
		/// </summary>
		public static void CreateCode_FromWOItem(string ConnectionString, Estimate myEst, string ATACodeName, bool UseSpecialRate)
		{
			ATACodes myCode = new ATACodes(ConnectionString);
			myCode.AddNew(ATACodeName);

			myCode.Billing_Method = myEst.BillingMethod;
			myCode.Category = myEst.Category;
			myCode.CorrectiveAction = myEst.CorrectiveAction;
			myCode.Department = myEst.Department;
			myCode.Discrepancy = myEst.Discrepancy;
			myCode.Est_Hours = myEst.Estimate_Hours;
			myCode.FlatRate = myEst.FlatRate;
			myCode.FlatRate_Qty = myEst.FlatRate_Qty;
			myCode.Grouping = myEst.Grouping;
			myCode.Labor_Kit = myEst.LaborKit_Name;
			// Forced to false whatever the estimate holds. Code_Description, LimitToMake and
			// For_Specific_Aircraft_Only are not copied.
			myCode.LimitToMake_Use = false;
			myCode.LogBook_Category = myEst.LogBook_Category;
			myCode.LogBook_DoNotUse = myEst.LogBook_DoNotUse;
			// When UseSpecialRate is false, the row keeps its current special rate values: those
			// of the existing record, or those the new row was created with.
			if (UseSpecialRate == true)
			{
				myCode.SpecialHour_Rate = myEst.SpecialHourRate;
				myCode.SpecialHour_Rate_Use = myEst.SpecialHourRate_Use;
			}
			myCode.Warranty = myEst.Warranty;
			myCode.Warranty_Use = myEst.Warranty_Use;

			// One save writes all the copied fields. When the row was just inserted, this is an
			// update of that row.
			myCode.SaveInfo();
			myCode.DisposeEverything();
			myCode = null;
		}	// End of CreateCode_FromWOItem
		#endregion
		#region "AddUpdate_ATACode_FromCAMP"
		/// <summary>
		/// The stored procedure decides whether to add or update. This method only passes the
		/// values and does not go through an instance, so no record events are raised.
		/// </summary>
		public static void AddUpdate_ATACode_FromCAMP(string ConnectionString, string ATA_Code, string RegNumber, string Discrepancy, string CorrectiveAction, double EstimatedHours)
		{
			SqlCommand cmd = new SqlCommand();
			// The code and registration parameters have a size of 50, so SqlClient sends at most
			// 50 characters of each; the discrepancy and corrective action text is sent whole.
			cmd.Parameters.Add("@ata_code", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@discrep", System.Data.SqlDbType.VarChar, -1);
			cmd.Parameters.Add("@caction", System.Data.SqlDbType.VarChar, -1);
			cmd.Parameters.Add("@est_hours", System.Data.SqlDbType.Float, 8);
			cmd.Parameters["@ata_code"].Value = ATA_Code;
			cmd.Parameters["@nnumber"].Value = RegNumber;
			cmd.Parameters["@discrep"].Value = Discrepancy;
			cmd.Parameters["@caction"].Value = CorrectiveAction;
			cmd.Parameters["@est_hours"].Value = EstimatedHours;

			AccessSP.NonQuery(ConnectionString, "WO_ATACode_ImportFromCamp", cmd);
			cmd.Dispose();
			cmd = null;
		}	// End of AddUpdate_ATACode_FromCAMP
		#endregion
		#endregion	// End of "Functions & Subs" Region

		#region "Properties"
		#region "Event & Public Variables"
		/// <summary>
		/// Raised from SaveInfo after a database change: inserts and deletes pass NewPKeyVal,
		/// updates pass row 0's id.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;
		#endregion
		#region "Record Fields"
		/// <summary>
		/// The text getters return "" when no table or row is loaded. The setters need a loaded
		/// row, throw ui100 when IsLocked is set and ui101 when the value is too long, and store
		/// the trimmed value.
		/// </summary>
		public string Code_Name
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["code_name"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				// Length is checked before trimming. A 101-character value with trailing spaces is
				// rejected even though it would fit once trimmed, and a null value throws on
				// Length.
				if (value.Length > 100)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["code_name"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Code_Name Module

		public string Code_Description
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["code_description"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				// Accepts up to 199 characters, while Code_Name accepts up to 100.
				if (value.Length >= 200)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["code_description"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Code_Description Module

		public string Discrepancy
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["discrep"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				// Values of this length or more are rejected; anything shorter is stored trimmed.
				if (value.Length >= 1073741823)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["discrep"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Discrepancy Module

		public string CorrectiveAction
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["caction"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 1073741823)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["caction"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of CorrectiveAction Module

		public string Category
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["category"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				// At most 49 characters are accepted, as in the other 50-limit setters below.
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["category"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Category Module

		public string Department
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						// An empty depart column is filled with defDepartment and marks the record
						// dirty, so merely reading Department can cause the next SaveInfo to
						// write.
						if (ds.Tables[0].Rows[0]["depart"].ToString() == "")
						{
							ds.Tables[0].Rows[0]["depart"] = defDepartment;
							IsDirty = true;
							return defDepartment;
						}
						else
						{
							return ds.Tables[0].Rows[0]["depart"].ToString();
						}
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["depart"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Department Module

		public string LogBook_Category
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["logbook_category"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["logbook_category"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of LogBook_Category Module

		/// <summary>
		/// Boolean getters return false when nothing is loaded. A null column makes
		/// Convert.ToBoolean throw InvalidCastException, which is caught.
		/// </summary>
		public bool LogBook_DoNotUse
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return false;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return false;
						else
						{
							return Convert.ToBoolean(ds.Tables[0].Rows[0]["logbook_donotuse"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					// The default is written back into the row without setting IsDirty. The row is
					// still marked modified and is sent with the next save that does run.
					ds.Tables[0].Rows[0]["logbook_donotuse"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				ds.Tables[0].Rows[0]["logbook_donotuse"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of LogBook_DoNotUse Module

		public string Grouping
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["grouping"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["grouping"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Grouping Module

		public string LimitToMake
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["limit_make"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["limit_make"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of LimitToMake Module

		public bool LimitToMake_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return false;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return false;
						else
						{
							return Convert.ToBoolean(ds.Tables[0].Rows[0]["limit_make_use"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["limit_make_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				ds.Tables[0].Rows[0]["limit_make_use"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of LimitToMake_Use Module

		public string Labor_Kit
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["labor_kit"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["labor_kit"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Labor_Kit Module

		public string Billing_Method
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["billing_method"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["billing_method"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Billing_Method Module

		/// <summary>
		/// Numeric getters return 0 when nothing is loaded. A null column fails the conversion, and
		/// 0 is then written into the row and returned.
		/// </summary>
		public double Est_Hours
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return 0;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return 0;
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["est_hours"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["est_hours"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				// The setter passes the double to the base IsNumeric check and throws ui102 when
				// that check fails.
				if (this.IsNumeric(value) == false)
				{
					ApplicationException AE = new ApplicationException("ui102");
					throw AE;
				}
				ds.Tables[0].Rows[0]["est_hours"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of Est_Hours Module

		public double FlatRate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return 0;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return 0;
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["flat_rate"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (this.IsNumeric(value) == false)
				{
					ApplicationException AE = new ApplicationException("ui102");
					throw AE;
				}
				ds.Tables[0].Rows[0]["flat_rate"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of FlatRate Module

		public double FlatRate_Qty
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return 0;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return 0;
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate_qty"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["flat_rate_qty"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (this.IsNumeric(value) == false)
				{
					ApplicationException AE = new ApplicationException("ui102");
					throw AE;
				}
				ds.Tables[0].Rows[0]["flat_rate_qty"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of FlatRate_Qty Module

		public double SpecialHour_Rate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return 0;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return 0;
						else
						{
							return Convert.ToDouble(ds.Tables[0].Rows[0]["special_hr_rate"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["special_hr_rate"] = 0;
					return 0;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (this.IsNumeric(value) == false)
				{
					ApplicationException AE = new ApplicationException("ui102");
					throw AE;
				}
				ds.Tables[0].Rows[0]["special_hr_rate"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of SpecialHour_Rate Module

		public bool SpecialHour_Rate_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return false;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return false;
						else
						{
							return Convert.ToBoolean(ds.Tables[0].Rows[0]["special_hr_rate_use"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["special_hr_rate_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				ds.Tables[0].Rows[0]["special_hr_rate_use"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of SpecialHour_Rate_Use Module

		public string Warranty
		{
			get
			{
				if (ds.Tables.Count == 0)
					return "";
				else
				{
					if (ds.Tables[0].Rows.Count == 0)
						return "";
					else
					{
						return ds.Tables[0].Rows[0]["warranty"].ToString();
					}
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				if (value.Length >= 50)
				{
					ApplicationException AE = new ApplicationException("ui101");
					throw AE;
				}
				ds.Tables[0].Rows[0]["warranty"] = value.Trim();
				this.IsDirty = true;
			}	// End of set
		}	// End of Warranty Module

		public bool Warranty_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return false;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return false;
						else
						{
							return Convert.ToBoolean(ds.Tables[0].Rows[0]["warranty_use"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["warranty_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				ds.Tables[0].Rows[0]["warranty_use"] = value;
				this.IsDirty = true;
			}	// End of set
		}	// End of Warranty_Use Module

		/// <summary>
		/// Stored in the list_of_ac_only column; the aircraft link helpers above keep the list
		/// separately through their own procedures.
		/// </summary>
		public bool For_Specific_Aircraft_Only
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return false;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return false;
						else
						{
							return Convert.ToBoolean(ds.Tables[0].Rows[0]["list_of_ac_only"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["list_of_ac_only"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					ApplicationException AE = new ApplicationException("ui100");
					throw AE;
				}
				ds.Tables[0].Rows[0]["list_of_ac_only"] = value;
				IsDirty = true;
			}	// End of set
		}	// End of For_Specific_Aircraft_Only Module

		/// <summary>
		/// Read-only. It gives 0 with no table, no row or a null id; that 0 also reaches
		/// loadedValue and the reload handler.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
						return 0;
					else
					{
						if (ds.Tables[0].Rows.Count == 0)
							return 0;
						else
						{
							return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
						}
					}
				}
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}	// End of PrimaryKey Module
		#endregion
		#endregion	// End of "Properties Region"
	}	// End of ATACodes Class
}	// End of WO Records Namespace
