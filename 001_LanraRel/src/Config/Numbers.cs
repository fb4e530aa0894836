/*
 * Keeps one options row per company and location in a DataSet and builds the next document numbers
 * from it. Load fetches the row through the Options_Numbers_Select stored procedure, or creates it
 * with default counters and inserts it at once. The properties read and write row 0 and mark it
 * dirty, and SaveInfo writes changes back through a SqlDataAdapter with a SqlCommandBuilder, then
 * raises an insert, update or delete event. The static methods call stored procedures through
 * AccessSP for counters, digit counts and prefixes, and join them into finished numbers. The
 * constructor writes the connection string and location into static fields of EBisGeneral_Record,
 * so every new instance, including those the static helpers create, changes them for all other
 * instances.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Formatting;
using LanraRel.Records;
using CalvaTia.Records;
namespace LanraRel.Config
{
	public class Numbers : EBisGeneral_Record
	{
		#region Declarations

		/// <summary>
		/// Table name that SaveInfo hands to the base class when an insert needs the new primary
		/// key.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Kept per instance, while the location goes into the shared static glbLocNow.
		/// </summary>
		private string strCompanyName;		//Company Name
		#endregion

		/// <summary>
		/// Raised by SaveInfo after a write. Subscribing is optional: a call with no handler throws
		/// NullReferenceException, and SaveInfo catches it.
		/// </summary>
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

		/// <summary>
		/// Does not load anything. Getters return empty defaults until Load runs, but setters index
		/// Rows[0] and need Load to have run first.
		/// </summary>
		public Numbers(string ConnectionString, string CompanyName, string LocationID)
		{
			ds = new DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
			tblName = "Options_Numbers";
			strCompanyName = CompanyName;
			EBisGeneral_Record.glbLocNow = LocationID;

			// Ties the base class's force-save hooks to this record, so a forced save can reload
			// and then save this row.
			this.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
		}
		private void ReloadInfoForForceSave()
		{
			this.Load();
			return;
		}
		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
			return;
		}	

		/// <summary>
		/// Always creates the row when it is missing.
		/// </summary>
		public void Load()
		{
			LoadInfo(true);
		}

		/// <summary>
		/// If a row is already loaded, any pending edits are saved first, and the DataSet is
		/// cleared so that Fill does not add a second copy of the row.
		/// </summary>
		private void LoadInfo(bool CreateIfNotExist)
		{
			if(IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();
			}
			this.JustLoadedRecord();

			// The first argument is the select text, left empty here and set on the next lines.
			// The adapter stays in da because SaveInfo builds its insert, update and delete
			// commands from it.
			da = new SqlDataAdapter("",EBisGeneral_Record.dbString);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			da.SelectCommand.CommandText="Options_Numbers_Select";
			da.SelectCommand.Parameters.Add("@company_name", strCompanyName);
			da.SelectCommand.Parameters.Add("@loc_id", EBisGeneral_Record.glbLocNow);

			// Fill builds table 0 from the procedure's result, so the column set comes from the
			// database.
			da.Fill(ds);
			IsLoaded = true;

			// No options row exists yet for this company and location, so one is built in memory
			// and inserted at once.
			if(ds.Tables[0].Rows.Count==0)
			{
				// create record
				SetFieldtoBlank sf=new SetFieldtoBlank();
				DataRow myrow=ds.Tables[0].NewRow();
				int i;
				int MaxFields=ds.Tables[0].Columns.Count;
				// Starts at index 2, so columns 0 and 1 are left as NewRow made them. Every later
				// column gets a blank value before the defaults below overwrite the known ones.
				for(i=2;i<MaxFields;i++)
				{
					sf.SetField(ds,myrow,i);
				}

				myrow["company_name"]=strCompanyName;
				myrow["loc_id"] = EBisGeneral_Record.glbLocNow;
				// Every counter starts at 100. Scheme 0 reads back as StandardNumber, and the
				// quote character defaults to Q.
				myrow["next_wo"]=100;
				myrow["next_wo_quote"]=100;
				myrow["wo_quote_char"]="Q";
				myrow["use_ro_nums"]=false;				
				myrow["next_ro"]=100;
				myrow["next_ro_quote"]=100;
				myrow["next_otc"]=100;
				myrow["next_otc_quote"]=100;
				myrow["next_po"]=100;
				myrow["next_req"]=100;
				myrow["wo_number_scheme"]=0;
				myrow["min_digits"]=4;
				ds.Tables[0].Rows.Add(myrow);
				// These flags make SaveInfo take its insert path, which catches the generated id
				// and writes it into the row.
				IsDirty=true;
				WillInsert=true;
				SaveInfo();
				FoundRecord=true;
				DidAdd=true;

			}
			else
			{
				FoundRecord=true;
			}
			// Cleared after a possible insert, so a fresh load never counts as a user edit.
			IsDirty=false;

			return;
		}
		/// <summary>
		/// Does nothing unless a setter, Delete or LoadInfo set IsDirty. The command builder must
		/// be built before the update, because it supplies the adapter's insert, update and delete
		/// commands.
		/// </summary>
		public void SaveInfo()
		{
			if(IsDirty == true)
			{
				bool IsChanged=false;

				SqlCommandBuilder cb=new SqlCommandBuilder(da);
				
				// For inserts, the static RowUpdated handler records the new key in NewPKeyVal.
				// The connection is saved in cn so the insert path can close it after the update.
				if(WillInsert)
				{
					// get next primary key
					EBisGeneral_Record.TableNameForPKeyGet = this.tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn=cb.GetUpdateCommand().Connection;
				}

				// GetChanges returns null when no row changed. In that case nothing is sent,
				// IsChanged stays false and no event fires.
				System.Data.DataSet tmpDS=ds.GetChanges();

				if(tmpDS!=null)
				{
					IsChanged = true;

					try
					{
						// Only the copy of the changes is sent, so the rows in ds keep their
						// pending state until AcceptChanges. That is why the new id is copied into
						// row 0 by hand first.
						da.Update(tmpDS);
						DidSave = true;
						if(WillInsert)
						{
							ds.Tables[0].Rows[0]["id"]=EBisGeneral_Record.NewPKeyVal;
						}
						// AcceptChanges also removes a row marked deleted, which is why Delete
						// saves the id beforehand.
						ds.AcceptChanges();
					}
					catch(DBConcurrencyException dbEx)
					{
						// can't find record
						IsDirty=false;
						
						// The cause is found by matching text in the exception message. An update
						// that touched zero rows triggers the base ForceSave, which goes through
						// the force-save hooks wired in the constructor. A failed delete becomes
						// "db669", and anything else is rethrown with its message and stack trace.
						// IsDirty is cleared before any of these.
						if(dbEx.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
						{
							this.ForceSave();
						}
						else if(dbEx.Message.IndexOf("DeleteCommand")>=0)
						{
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Record\r\n" + dbEx.Message + "\r\n" + dbEx.StackTrace);
						}
					}
				}
				
				// Runs whenever changes were sent, including after a handled concurrency error.
				// The insert branch removes the RowUpdated handler and closes the saved
				// connection, so later saves are plain updates.
				if(IsChanged)
				{
					if(WillInsert)
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
						EBisGeneral_Record.cn.Close();

						WillInsert = false;
						DidInsert = true;
						
						try
						{
							// The catch covers a missing subscriber, and it also hides a
							// NullReferenceException thrown inside a handler.
							Inserted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException NullEx)
						{
						}
					}
					else if(WillDelete)
					{
						WillDelete = false;

						try
						{
							// The row is gone after AcceptChanges, so the id comes from
							// NewPKeyVal, which Delete set.
							Deleted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException NullEx)
						{
						}
					}
					else
					{
						try
						{
							// Updates report the id still held in row 0.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException NullEx)
						{
						}
					}
				}
				// end IsDirty
				IsDirty=false;
			}

			return;
		}
		/// <summary>
		/// The id is read before the row is marked deleted, because once SaveInfo accepts the
		/// changes there is no row 0 left to read. Afterwards, any property setter would fail on
		/// the empty table until Load runs again.
		/// </summary>
		public void Delete()
		{
			EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long l = EBisGeneral_Record.NewPKeyVal;

			DidInsert=false;
			WillInsert=false;
			WillDelete=true;

			ds.Tables[0].Rows[0].Delete();
			
			IsDirty=true;
			this.SaveInfo();
			IsDirty=false;

			// Base-class notification, given the id saved before the delete.
			DidDeleteRecord(l);

			return;
		}
		/// <summary>
		/// IsDirty must be cleared before Load. Otherwise LoadInfo's save-before-reload step would
		/// write the edits this call is meant to throw away.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			this.Load();
		}


		#region Fields
		
	
		#region Company Name		
		/// <summary>
		/// Get or Set Company Name
		/// </summary>
		public string CompanyName
		{
			// Like every getter here, it returns an empty value when nothing is loaded, so it can
			// be read before Load.
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				else
				{	
					return ds.Tables[0].Rows[0]["company_name"].ToString();
				}
			}
			set
			{
				// Every setter rejects changes with ui100 while the base record is locked.
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// The length is checked before trimming, so the limit is 99 characters with any
				// padding included: 99 passes, 100 raises ui101.
				if(value.Length >= 100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["company_name"]=value.Trim();
				IsDirty=true;
			}
		}
		#endregion

		
		#region Location ID		
		/// <summary>
		/// Get or Set Location ID
		/// </summary>
		public string LocationID
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				else
				{	
					return ds.Tables[0].Rows[0]["loc_id"].ToString();
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// Same pattern as CompanyName, with a limit of 49 characters.
				if(value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["loc_id"]=value.Trim() ;
				IsDirty=true;
			}
		}
		#endregion
		
		
		#region Next_WorkOrder
		public double Next_WorkOrder
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_wo"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_wo"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// Values that fail the base IsNumeric check are rejected with ui102 before the row
				// is touched.
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_wo"]=value;
				IsDirty=true;
			}
		}
		
		#endregion

		#region Min_Digits
		public int Min_Digits
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						// Read back by the static Get_MinDigits through its own stored procedure,
						// not through this property.
						return Convert.ToInt32(ds.Tables[0].Rows[0]["min_digits"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["min_digits"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["min_digits"]=value;
				IsDirty=true;
			}
		}
		
		#endregion

		
		#region Next_WorkOrder_Quote
		
		public double Next_WorkOrder_Quote
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_wo_quote"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_wo_quote"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_wo_quote"]=value;
				IsDirty=true;
			}
		}
		
		#endregion
		
		
		#region WorkOrder_Quote_Char		
		/// <summary>
		/// Get or Set WorkOrder_Quote_Char
		/// </summary>
		public string WorkOrder_Quote_Char
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				else
				{	
					return ds.Tables[0].Rows[0]["wo_quote_char"].ToString();
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// Up to four characters, counted before trimming. A blank or whitespace-only value
				// is stored as Q, so "  " saves Q, while "  AB  " is rejected because its raw
				// length is 6.
				if(value.Length > 4) { throw new ApplicationException("ui101"); }
				if(value.Trim()=="")
				{
					ds.Tables[0].Rows[0]["wo_quote_char"]="Q";
				}
				else
				{
					ds.Tables[0].Rows[0]["wo_quote_char"]=value.Trim() ;
				}
				IsDirty=true;
			}
		}
		#endregion

		#region Prefix		
		/// <summary>
		/// Get or Set Prefix
		/// </summary>
		public string Prefix
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				else
				{	
					return ds.Tables[0].Rows[0]["prefix"].ToString();
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// Checked on the untrimmed value, so at most 10 characters including spaces.
				if(value.Length > 10) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["prefix"]=value.Trim() ;
				IsDirty=true;
			}
		}
		#endregion

		#region Use_RepairOrderNumbers

		/// <summary>
		/// Get or Set Use_RepairOrderNumbers
		/// </summary>
		public bool Use_RepairOrderNumbers
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					else
					{	
						// As with the numeric getters, a null column ends in the catch below and
						// reads as false.
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_ro_nums"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["use_ro_nums"]=false;
					return false;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				ds.Tables[0].Rows[0]["use_ro_nums"]=value;
				IsDirty=true;
			}
		}
		#endregion

		#region KeepWOROQuotes

		public bool KeepWOROQuotes
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					else
					{	
						// Reads and writes keep_woro_quote and follows the same null-to-false rule
						// as the other flags.
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["keep_woro_quote"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["keep_woro_quote"]=false;
					return false;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				ds.Tables[0].Rows[0]["keep_woro_quote"]=value;
				IsDirty=true;
			}
		}
		#endregion

		#region WOROConvertedQuote_Ident		
		/// <summary>
		/// Get or Set WOROConvertedQuote_Ident
		/// </summary>
		public string WOROConvertedQuote_Ident
		{
			get
			{
				if(ds.Tables.Count==0)
				{
					return "";
				}
				else if(ds.Tables[0].Rows.Count==0)
				{
					return "";
				}
				else
				{	
					return ds.Tables[0].Rows[0]["woro_convert_quote"].ToString();
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				// Same 10-character untrimmed limit as Prefix.
				if(value.Length > 10) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["woro_convert_quote"]=value.Trim() ;
				IsDirty=true;
			}
		}
		#endregion

		#region OTC_SameAsWOs

		public bool OTC_SameAsWOs
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return false;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return false;
					}
					else
					{	
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_same_as_wo"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["otc_same_as_wo"]=false;
					return false;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				ds.Tables[0].Rows[0]["otc_same_as_wo"]=value;
				IsDirty=true;
			}
		}
		#endregion

		#region Next_RepairOrder
		public double Next_RepairOrder
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_ro"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_ro"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_ro"]=value;
				IsDirty=true;
			}
		}
		
		#endregion

		#region Next_RepairOrder_Quote
		public double Next_RepairOrder_Quote
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_ro_quote"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_ro_quote"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_ro_quote"]=value;
				IsDirty=true;
			}
		}
		#endregion
		
		#region Next_OTC

		public double Next_OTC
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_otc"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_otc"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_otc"]=value;
				IsDirty=true;
			}
		}
		#endregion

		#region Next_LineServiceInvoice

		public double Next_LineServiceInvoice
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						// The default row sets no value for next_line, so it holds whatever
						// SetField gave it until set here.
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_line"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_line"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_line"]=value;
				IsDirty=true;
			}
		}
		#endregion
		
		#region Next_OTC_Quote

		public double Next_OTC_Quote
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_otc_quote"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_otc_quote"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_otc_quote"]=value;
				IsDirty=true;
			}
		}
		#endregion
		
		
		#region Next_PurchaseOrder
		public double Next_PurchaseOrder
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_po"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_po"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_po"]=value;
				IsDirty=true;
			}
		}
		
		#endregion
		
		
		#region Next_PullTicket
		public double Next_PullTicket
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						// Reads and writes the next_req column, which the default row starts at
						// 100.
						return Convert.ToDouble(ds.Tables[0].Rows[0]["next_req"]);
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["next_req"]=0;
					return 0;
				}
			}
			set
			{
				if(IsLocked) { throw new ApplicationException("ui100"); }
				if(IsNumeric(value)==false) { throw new ApplicationException("ui102"); }
				ds.Tables[0].Rows[0]["next_req"]=value;
				IsDirty=true;
			}
		}
		
		#endregion

		
		#region WorkOrderNumberSchemes
		public WorkOrderNumberScheme Get_WorkOrder_Number_Scheme
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return WorkOrderNumberScheme.StandardNumber;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return WorkOrderNumberScheme.StandardNumber;
					}
					else
					{	
						// Compares the column's text: "1" gives MonthAndYear, "2" gives
						// CustomNumber, and "0", empty or anything else gives StandardNumber.
						switch(ds.Tables[0].Rows[0]["wo_number_scheme"].ToString())
						{
							case "1":
								return WorkOrderNumberScheme.MonthAndYear;
							case "2":
								return WorkOrderNumberScheme.CustomNumber;
							default:
								return WorkOrderNumberScheme.StandardNumber;
						}
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["wo_number_scheme"]=0;
					return WorkOrderNumberScheme.MonthAndYear;
				}
			}
		}

		/// <summary>
		/// Stores the same codes the getter reads, 1, 2 or 0, so any other enum value saves as
		/// StandardNumber.
		/// </summary>
		public void Set_WorkOrder_Number_Scheme(WorkOrderNumberScheme scheme)
		{
			if(IsLocked) { throw new ApplicationException("ui100"); }
			switch(scheme)
			{
				case WorkOrderNumberScheme.MonthAndYear:
					ds.Tables[0].Rows[0]["wo_number_scheme"]=1;
					break;
				case WorkOrderNumberScheme.CustomNumber:
					ds.Tables[0].Rows[0]["wo_number_scheme"]=2;
					break;
				default:
					ds.Tables[0].Rows[0]["wo_number_scheme"]=0;
					break;
			}
			IsDirty=true;
		}

		#endregion

		#region Primary Key
		public long PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count==0)
					{
						return 0;
					}
					else if(ds.Tables[0].Rows.Count==0)
					{
						return 0;
					}
					else
					{	
						// Returns 0 when nothing is loaded or the id is null.
						return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
					}
				}
				catch(InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion

		#endregion

		#region Static Functions
		/// <summary>
		/// The parameters are typed VarChar(100) and VarChar(50), matching the lengths the
		/// CompanyName and LocationID setters allow.
		/// </summary>
		public static int Get_MinDigits(string ConnectionString, string CompanyName, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);

			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters["@loc_id"].Value = LocationID;

			int i = AccessSP.Int_SP(ConnectionString, "Options_Numbers_GetMinDigits", cmd);
			cmd.Dispose();
			cmd = null;

			return i;
		}
		public static string Get_Prefix(string ConnectionString, string CompanyName, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);

			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters["@loc_id"].Value = LocationID;

			string strWho = AccessSP.String_SP(ConnectionString, "Options_Numbers_GetPrefix", cmd);
			cmd.Dispose();
			cmd = null;

			return strWho;
		}

		/// <summary>
		/// Builds the number in this order: location identifier if LocationID is set, then the
		/// formatted counter, then the month-year suffix, then the company prefix. For example,
		/// with prefix "WO", identifier "A", formatted counter N and the MonthAndYear scheme in
		/// March, the result is "WOAN-03-" plus the four-digit year.
		/// </summary>
		public static string GetNext_WorkOrder(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);

			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters["@loc_id"].Value = LocationID;

			// Only the value returned by the procedure is used; this method does not touch the
			// counter in this class's DataSet.
			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextWO", cmd);

			// Each part below costs its own database call. WORO_AddMonthYearIfNeeded also builds
			// and loads a Numbers, which can insert the options row and resets the shared static
			// connection string and location.
			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			// An empty LocationID skips the location identifier lookup entirely.
			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}

			string s = MyNum.ToString();
			MyNum = WORO_AddMonthYearIfNeeded(ConnectionString, CompanyName, LocationID, s);

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}


			return MyNum;
		}

		/// <summary>
		/// The quote character goes after the location identifier and counter and in front of both,
		/// then the month-year suffix, then the prefix in front of all. With prefix "P", quote char
		/// "Q", identifier "A" and counter N the result is "PQAN", plus the suffix under
		/// MonthAndYear.
		/// </summary>
		public static string GetNext_WorkOrder_Quote(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";
			string strWOQuoteChar = "";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextWO_Quote", cmd);

			// Loading here can create the options row, which sets the quote character to "Q" if
			// the row is new.
			Numbers n = new Numbers(ConnectionString, CompanyName, LocationID);
			n.Load();
			strWOQuoteChar=n.WorkOrder_Quote_Char;
			
			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}
			
			// Covers a stored empty value, so the number always has a quote marker.
			if(strWOQuoteChar=="")
			{
				strWOQuoteChar = "Q";
			}
			MyNum = strWOQuoteChar + MyNum;

			string s = MyNum.ToString();
			MyNum = WORO_AddMonthYearIfNeeded(ConnectionString, CompanyName, LocationID, s);

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}

			return MyNum;
		}

		public static string GetNext_RepairOrder(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			// Same layout as GetNext_WorkOrder, but draws on the repair order counter procedure.
			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextRO", cmd);

			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}
			
			string s = MyNum.ToString();
			MyNum = WORO_AddMonthYearIfNeeded(ConnectionString, CompanyName, LocationID, s);

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}


			return MyNum;
		}

		/// <summary>
		/// Calls the private LoadInfo directly, which is allowed inside the class, to read the
		/// scheme. It adds a suffix only for MonthAndYear and otherwise returns the input
		/// unchanged.
		/// </summary>
		private static string WORO_AddMonthYearIfNeeded(string ConnectionString, string CompanyName, string LocationID, string ExistingNumber)
		{
			Numbers n = new Numbers(ConnectionString, CompanyName, LocationID);
			n.LoadInfo(true);
			if(n.Get_WorkOrder_Number_Scheme==WorkOrderNumberScheme.MonthAndYear)
			{
				int monthpart;
				string monthString;
				string yearString;
	
				monthpart = System.DateTime.Now.Month;
				monthString="";
				// Pads the month to two digits: 7 becomes "07", 11 stays "11". The year comes from
				// the local clock at call time, so "Q1234" in July becomes "Q1234-07-" plus the
				// year.
				if(monthpart<10)
				{
					//add leading zero
					monthString= "0" + monthpart.ToString();
				}
				else
				{
					monthString = monthpart.ToString();
				}
				yearString = System.DateTime.Now.Year.ToString();
	
				ExistingNumber = ExistingNumber + "-" + monthString + "-" + yearString;
			}
			return ExistingNumber;
		}

		public static string GetNext_RepairOrder_Quote(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";
			string strWOQuoteChar = "";

			// Unlike GetNext_WorkOrder_Quote, this loads the options, and may create them, before
			// the counter procedure runs. It uses the same wo_quote_char for repair order quotes.
			Numbers n = new Numbers(ConnectionString, CompanyName, LocationID);
			n.Load();
			strWOQuoteChar = n.WorkOrder_Quote_Char;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextRO_Quote", cmd);

			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}
			
			if(strWOQuoteChar=="")
			{
				strWOQuoteChar = "Q";
			}
			MyNum = strWOQuoteChar + MyNum;

			string s = MyNum.ToString();
			MyNum = WORO_AddMonthYearIfNeeded(ConnectionString, CompanyName, LocationID, s);

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}


			return MyNum;
		}

		/// <summary>
		/// Counter-the-shop numbers get the location identifier and prefix but never a quote
		/// character or a month-year suffix.
		/// </summary>
		public static string GetNext_OTCInvoice(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextOTC", cmd);

			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}


			return MyNum;
		}

		/// <summary>
		/// Same layout as GetNext_OTCInvoice, but uses the quote counter procedure.
		/// </summary>
		public static string GetNext_OTCQuote(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;
			string MyNum="";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextOTC_Quote", cmd);

			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			if(LocationID=="")
			{
				MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);
			}
			else
			{
				MyNum = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID).ToString() + Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits) ;
			}

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}

			return MyNum;
		}

		/// <summary>
		/// Joins the parts with dashes: department "D", location identifier "A" and counter N give
		/// "A-D-N". Without a department it gives "AN", and without a location "D-N". The company
		/// prefix then goes in front.
		/// </summary>
		public static string GetNext_PONumber(string ConnectionString, string CompanyName, string LocationID, string DepartmentPrefix)
		{
			double LastNum=0;
			string MyNum="";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextPO", cmd);
			
			int numMinDigits = Get_MinDigits(ConnectionString, CompanyName, LocationID);

			MyNum = Formatting.FormatAsNumber_WithMinLength(LastNum, numMinDigits);

			if(DepartmentPrefix!="")
			{
				MyNum = DepartmentPrefix + "-" + MyNum.ToString();
			}

			if(LocationID!="")
			{
				string strLoclDent = Company_MLocations.GetLocationIdentifier(ConnectionString, LocationID);
				if(DepartmentPrefix!="")
				{
					MyNum = strLoclDent.ToString() + "-" + MyNum.ToString();
				}
				else
				{
					MyNum = strLoclDent.ToString() + MyNum.ToString();
				}
			}

			string strPrefix="";
			strPrefix = Get_Prefix(ConnectionString, CompanyName, LocationID);
			if(strPrefix!="")
			{
				MyNum = strPrefix + MyNum;
			}


			return MyNum;
		}

		/// <summary>
		/// Returns the plain counter text, such as "101", with no padding, location or prefix.
		/// </summary>
		public static string GetNext_PullTicket(string ConnectionString, string CompanyName, string LocationID)
		{
			double LastNum=0;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			LastNum = AccessSP.Double_SP(ConnectionString, "Options_Numbers_GetNextPullTicket", cmd);
			return LastNum.ToString();
		}

		public static string GetMainCompany_FromUsingCompany(string ConnectionString, string UsingCompanyName, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@using_company", UsingCompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			return AccessSP.String_SP(ConnectionString, "Options_Numbers_GetMainCompany", cmd);
		}

		public static bool UseCustomNumbers(string ConnectionString, string CompanyName, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			return AccessSP.Boolean_SP(ConnectionString, "Options_Numbers_IsCustomNumbers", cmd);
		}

		public static bool UseSeparateNumbersForRO(string ConnectionString, string CompanyName, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company_name", CompanyName);
			cmd.Parameters.Add("@loc_id", LocationID);

			return AccessSP.Boolean_SP(ConnectionString, "Options_Numbers_UseSepForRO", cmd);
		}
		
		/// <summary>
		/// The argument order is LocationID before CompanyName, which differs from the other static
		/// methods, so callers must watch the order. Section is sent as its integer value, and the
		/// procedure's string result is returned unchanged.
		/// </summary>
		public static string ValidateNextNumberBeforeCreate(string ConnectionString, string LocationID, string CompanyName, string NextNumber, bool isQuote, enumValidateNextNum Section)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@next_num", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@is_quote", System.Data.SqlDbType.Bit, 1);
			cmd.Parameters.Add("@section", System.Data.SqlDbType.Int, 4);

			
			cmd.Parameters["@next_num"].Value = NextNumber;
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@company_name"].Value = CompanyName;
			cmd.Parameters["@is_quote"].Value = isQuote;
			cmd.Parameters["@section"].Value = Convert.ToInt32(Section);

			string strRet = AccessSP.String_SP(ConnectionString, "ValidateNextNumBeforeCreate", cmd);
			cmd.Dispose();
			cmd = null;
			
			return strRet;
		}

		/// <summary>
		/// Takes an id and a type code, both passed straight to LineNumbers_GetNext; this method
		/// adds no options lookups.
		/// </summary>
		public static int GetNextLineNumber_OTCPO(string dbString, long OVID, int Type)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@type", System.Data.SqlDbType.SmallInt, 2);

			cmd.Parameters["@id"].Value = OVID;
			cmd.Parameters["@type"].Value = Type;

			int i = AccessSP.Int_SP(dbString, "LineNumbers_GetNext", cmd);
			cmd.Dispose();
			cmd = null;

			return i;
		}

		#endregion
	}
}
