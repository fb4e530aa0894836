/*
 * Keeps one row of the Options_Currency table in a DataSet and writes changes back through a
 * SqlDataAdapter, raising insert, update or delete events afterwards. LoadInfo fills the set from
 * the select stored procedure, saving any pending edits of the previously loaded row first.
 * Property setters edit row 0 and mark it dirty, and SaveInfo then pushes the changes with a
 * command builder. AddNew stages a regional name and a symbol in fields that LoadInfo and SaveInfo
 * read, so the staging must happen before the load. Static helpers call other stored procedures
 * and map culture English names to LCIDs, falling back to 1033.
 */
using System;
using System.Web;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.CompilerServices;
using CalvaTia;
using LanraRel.Records;
using CalvaTia.Records;

namespace LanraRel.Config
{
	public class Currency : EBisGeneral_Record
	{
		/// <summary>
		/// Null while no handler is attached; SaveInfo calls it inside a try that swallows the
		/// resulting NullReferenceException.
		/// </summary>
		private InsertedRecord insertedRecord;
		public event InsertedRecord Inserted_Record
		{
			// Synchronized accessors lock the instance, so concurrent subscribers do not lose each
			// other's delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				insertedRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				insertedRecord -= value;
			}
		}

		private UpdatedRecord updatedRecord;
		public event UpdatedRecord Updated_Record
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				updatedRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				updatedRecord -= value;
			}
		}

		private DeletedRecord deletedRecord;
		public event DeletedRecord Deleted_Record
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				deletedRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				deletedRecord -= value;
			}
		}

		#region VARIABLES (PRIVATE)	

		/// <summary>
		/// Handed to the base class as TableNameForPKeyGet before an insert.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Staged by AddNew; when non-empty, SaveInfo writes the LCID of the culture with this
		/// English name into int_id.
		/// </summary>
		private string strRegionalNameForSave = "";
		/// <summary>
		/// Copied into exchange_id of a row that LoadInfo creates.
		/// </summary>
		private string strSymbolForSave = "";

		#endregion

		#region CTOR
		public Currency(string ConnectionString)
		{
			ds = new DataSet();
			// dbString is static on the base class, so the last constructed record's connection
			// string is used by every instance.
			LanraRel.Records.EBisGeneral_Record.dbString = ConnectionString;
			tblName = "Options_Currency";
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// IsLoaded is already true here, so LoadInfo saves pending changes before re-reading the
		/// row by its current name.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(this.Currency_Name);
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}
		#endregion
		#region PUBLIC METHODS AND PROPERTIES
		public void Load(string currencyname)
		{
			this.LoadInfo(currencyname, false);
		}

		#region LOAD/SAVE/ADD/DELETE/
		private void LoadInfo(string currencyname, bool CreateIfNotExist)
		{
			// Only the create path keeps the staged values, because AddNew sets them just before
			// calling in.
			if(!CreateIfNotExist)
			{
				strRegionalNameForSave = "";
				strSymbolForSave="";
			}

			// Saving first keeps edits from being lost when switching records; clearing makes the
			// fill replace the old row instead of appending.
			if (IsLoaded)
			{
				SaveInfo();
				//Clear the dataset
				ds.Clear();
			}
			JustLoadedRecord();
			//Build the DataAdapter Commands
			da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Options_Currency_Select";

			//Parameters:
			da.SelectCommand.Parameters.Add("@currency_name", currencyname);

			//Get it
			da.Fill(ds);
			IsLoaded = true;
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					SetFieldtoBlank fieldToBlank = new SetFieldtoBlank();
					DataRow r = ds.Tables[0].NewRow();
					// Column 0 is skipped; every other column is given a blank value by
					// SetFieldtoBlank.
					for (int i=1;i<ds.Tables[0].Columns.Count;i++)
					{
						fieldToBlank.SetField(ds, r, i);
					}
					r["currency_name"] = currencyname;
					r["exchange_id"] = strSymbolForSave;
					ds.Tables[0].Rows.Add(r);
					IsDirty = true;
					WillInsert = true;
					// The row is inserted at once; SaveInfo also fills int_id from the staged
					// regional name before sending it.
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
			// Leaves the record clean after a plain load or an immediate insert.
			IsDirty = false;
		}

		public void SaveInfo()
		{
			if (this.IsDirty)
			{
				// A deleted row cannot be written to, so int_id is only refreshed when not
				// deleting.
				if(!WillDelete)
				{
					if (Currency_Name != "")
					{
						if (strRegionalNameForSave != "")
						{
							ds.Tables[0].Rows[0]["int_id"] = GetCurrencyID_FromEnglishName(strRegionalNameForSave);
						}
					}
				}
				bool Changed = false;
				//B. Update/Insert/Delete the Header 
				// Build the SqlCommand for Update
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				// The base handler on RowUpdated is registered for inserts only; after the update,
				// NewPKeyVal is copied into the row's id column.
				if(WillInsert)
				{
					LanraRel.Records.EBisGeneral_Record.TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated);
					LanraRel.Records.EBisGeneral_Record.cn  = cb.GetUpdateCommand().Connection;
					
				}

				//If some changes has been made:
				System.Data.DataSet changedDataSet = ds.GetChanges();
				// GetChanges returns null when nothing changed, so no database call and no event
				// happen.
				if(changedDataSet != null)
				{
					//B.1 Update the Changes.
					Changed = true;
					try
					{
						da.Update(changedDataSet);
						DidSave = true;
						if(WillInsert)
						{
							ds.Tables[0].Rows[0]["id"] = LanraRel.Records.EBisGeneral_Record.NewPKeyVal;
						}
						// Accepting changes resets row states so the next GetChanges does not
						// resend the same edits.
						ds.AcceptChanges();
					}
					catch(DBConcurrencyException dcex)
					{
						// An update that matched zero rows is retried through ForceSave; failures
						// whose message mentions DeleteCommand become "db669", and all others are
						// rethrown with the original message and stack trace.
						IsDirty = false;							
						if (dcex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (dcex.Message.IndexOf("DeleteCommand")>=0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException(string.Concat("Error Saving Record",Environment.NewLine,dcex.Message,Environment.NewLine,dcex.StackTrace) );
							}
						}
					}
				}
				// Changed is set before the try, so the event still fires after a concurrency
				// failure handled by ForceSave.
				if (Changed)
				{
					#region POST PROCESSING
					if(WillInsert)
					{
						// Refresh listener 
						da.RowUpdated -= new SqlRowUpdatedEventHandler(LanraRel.Records.EBisGeneral_Record.OnRowUpdated);
						// Closes the static connection taken from the builder's update command.
						LanraRel.Records.EBisGeneral_Record.cn.Close();

						WillInsert = false;
						DidInsert =true;
						try
						{
							insertedRecord(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException){}
					}
					else if(WillDelete)
					{
						WillDelete = false;
						try
						{
							// Delete stored the removed row's id in NewPKeyVal before calling
							// SaveInfo, so that id is what listeners receive.
							deletedRecord(LanraRel.Records.EBisGeneral_Record.NewPKeyVal);
						}
						catch(NullReferenceException){}
					} 
					else
					{
						try
						{
							updatedRecord(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException){}
					}
					#endregion
				}
				IsDirty = false;
			}
		}

		/// <summary>
		/// An empty currency name does nothing, but the staged values stay until the next plain
		/// Load clears them.
		/// </summary>
		public void AddNew(string currencyname, string regionalsettingname, string exchangesymbol)
		{
			strRegionalNameForSave = regionalsettingname;
			strSymbolForSave = exchangesymbol;
			if (currencyname.Length >0)
			{
				this.LoadInfo(currencyname, true);
			}
		}

		/// <summary>
		/// Clearing the insert flags and setting WillDelete makes SaveInfo take its delete branch;
		/// DidDeleteRecord is then told the removed id.
		/// </summary>
		public void Delete()
		{
			//Take note of the Key:
			LanraRel.Records.EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long ID_tobe_deleted = LanraRel.Records.EBisGeneral_Record.NewPKeyVal;
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();
			IsDirty = false;
			DidDeleteRecord(ID_tobe_deleted);
		}

		#endregion

		#region PROPERTIES
		/// <summary>
		/// Reads return "" when nothing is loaded; writes need a loaded row, since Rows[0] throws
		/// IndexOutOfRangeException on an empty table.
		/// </summary>
		public string Currency_Name
		{
			get
			{
				if (ds.Tables.Count==0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count==0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["currency_name"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					// The length is checked before trimming, so a 50-character value padded with
					// spaces is still rejected with "ui101".
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}
					else
					{
						ds.Tables[0].Rows[0]["currency_name"] = value.Trim();
						IsDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Same rules as Currency_Name: "" when empty, "ui100" when locked, "ui101" at 50
		/// characters or more.
		/// </summary>
		public string Exchange_ID
		{
			get
			{
				if (ds.Tables.Count==0)
				{
					return "";
				}
				else
				{
					if(ds.Tables[0].Rows.Count==0)
					{
						return "";
					}
					else
					{
						return ds.Tables[0].Rows[0]["exchange_id"].ToString();
					}
				}
			}
			set
			{
				if (IsLocked)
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
						ds.Tables[0].Rows[0]["exchange_id"] = value.Trim();
						IsDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Falls back to 1033 when no row is loaded; otherwise returns the stored int_id.
		/// </summary>
		public int ActualGlobizationalCode
		{
			get
			{
				if (ds.Tables.Count==0)
				{
					return 1033;
				}
				else
				{
					if(ds.Tables[0].Rows.Count==0)
					{
						return 1033;
					}
					else
					{
						return Convert.ToInt32(ds.Tables[0].Rows[0]["int_id"]);
					}
				}
			}
		}

		public double Rate
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0)
					{
						return 0.0;
					}
					else
					{
						if(ds.Tables[0].Rows.Count==0)
						{
							return 0.0;
						}
						else
						{
							// if the field value is not convertible/default to 0.0;
							return Convert.ToDouble(ds.Tables[0].Rows[0]["rate"]);
						}
					}
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["rate"] = 0;
					return 0.0;
				}
			}
			set
			{
				if (IsLocked)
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
						ds.Tables[0].Rows[0]["rate"] = value;
						IsDirty = true;
					}
				}
			}
		}
		#endregion
		#endregion

		#region STATIC METHODS
		public static System.Data.DataTable ListAllCurrencies(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Options_GetAllCurrencies",cmd);
		}

		public static bool IsCurrencyAlreadyAdded(string ConnectionString, string Currency_Name)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@currency_name",Currency_Name);
			return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,"Options_Currency_IfExist",cmd);
		}

		public static string GetSymbol_FromCurrencyName(string ConnectionString, string CurrencyName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@currency_name",CurrencyName);
			return CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Options_Currency_GetSymbol",cmd);
		}

		/// <summary>
		/// Scans every culture and returns the LCID of the first case-sensitive EnglishName match;
		/// "English (United States)" gives 1033, and no match or an empty name also gives 1033.
		/// </summary>
		public static int GetCurrencyID_FromEnglishName(string EnglishName)
		{
			if (EnglishName != "")
			{
				CultureInfo[] SysCult = CultureInfo.GetCultures(CultureTypes.AllCultures);
				foreach(CultureInfo culInfo in SysCult)
				{
					if (culInfo.EnglishName == EnglishName)
					{
						return (culInfo.LCID);
					}
				}
				return (1033);
			}
			else
				//we couldn't find it
				return (1033);
		}

		public static string GetDecimalSeparator(int CurrencyLCID)
		{
			// 0 is treated as 1033; any other LCID that CultureInfo does not know throws.
			if (CurrencyLCID == 0)
			{
				CurrencyLCID = 1033;
			}
			CultureInfo CngCurInfo = new CultureInfo(CurrencyLCID);
			return CngCurInfo.NumberFormat.CurrencyDecimalSeparator;
		}

		public static double GetConversionRate_ForCurrencyID(string ConnectionString, int CurrencyID)
		{
			System.Data.SqlClient.SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@int_id",CurrencyID);
			return CalvaTia.Data.AccessSP.Double_SP(ConnectionString,"Options_Currency_GetRate_FromLCID",cmd);
		}

		public static int GetCurrencyID_FromCurrencyName(string ConnectionString, string CurrencyName)
		{
			int retVal;
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@currency_name", CurrencyName);
			System.Data.DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Options_Currency_Select",cmd);
			// A name with no row maps to 1033, matching the other fallbacks.
			if (tbl.Rows.Count == 0)
			{
				retVal = 1033;
			}
			else
			{
				retVal = Convert.ToInt32(tbl.Rows[0]["int_id"]);
			}
			tbl.Dispose();
			cmd.Dispose();
			return retVal;
		}

		public static string GetCurrencyName_FromLCID(string ConnectionString, int LCID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@int_id", LCID);
			string s = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Options_Currency_SelectFromLCID",cmd);
			cmd.Dispose();
			return s;
		}
		/// <summary>
		/// One row per installed culture, in GetCultures order, with no deduplication of English
		/// names.
		/// </summary>
		public static System.Data.DataTable GetAllCultures()
		{
			System.Data.DataTable dt = new DataTable("Cultures");
			dt.Columns.Add("name",Type.GetType("System.String"));
			DataRow newRow;
			CultureInfo[] SysCult = CultureInfo.GetCultures(CultureTypes.AllCultures);
			foreach(CultureInfo culInfo in SysCult)
			{
				newRow = dt.NewRow();
				newRow[0] = culInfo.EnglishName;
				dt.Rows.Add(newRow);
			}
			return dt;
		}

		/// <summary>
		/// Standard .NET numeric format strings: "c" formats with the current culture's currency
		/// symbol, "n" as a plain grouped number.
		/// </summary>
		public static string GetCurrencyFormat_CurrentCulture()
		{
			return "c";
		}

		public static string GetCurrencyFormat_CurrentCulture_NoSymbol()
		{
			return "n";
		}

		public static string[] GetCompany_DefaultCurrency(string ConnectionString, string LocationNow)
		{
			return Currency_Default.GetDefaults(ConnectionString);
		}

		public static string BankInfo_Update(string ConnectionString, string Currency, string Info)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@currency",System.Data.SqlDbType.VarChar,50);
			// A VarChar size of -1 makes SqlClient send the parameter as varchar(max).
			cmd.Parameters.Add("@info",System.Data.SqlDbType.VarChar,-1);

			cmd.Parameters["@currency"].Value = Currency;
			cmd.Parameters["@info"].Value = Info;

			string retVal = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Options_Currency_BankInfo_Update",cmd);
			cmd.Dispose();
			cmd = null;

			return retVal;
		}

		public static string BankInfo_Get(string ConnectionString, string Currency)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@currency",System.Data.SqlDbType.VarChar,50);
			
			cmd.Parameters["@currency"].Value = Currency;

			string retVal = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Options_Currency_BankInfo_Get",cmd);
			
			cmd.Dispose();
			cmd = null;

			return retVal;
		}

		#endregion
	}
}
