/*
 * Loads, edits and saves one row of the Company_Profiles table, found by company name and main
 * company, through a DataSet and a SqlDataAdapter. Static helpers beside it list company names in
 * several ways. Load or AddNew goes through LoadInfo, which saves and clears any record already
 * held, fills the DataSet and can insert a blank row at once. The property setters check the
 * length, trim the value, write it into row 0 and set IsDirty. SaveInfo then writes the pending
 * changes, captures a new identity key on insert and, when the name changed, passes the rename on
 * to dependent location data.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Records;
using CalvaTia.Records;

namespace LanraRel.Config
{
	public class Company_MCompanies:  EBisGeneral_Record
	{
		/// <summary>
		/// Table name handed to the static key lookup on insert and to the rename propagation in
		/// SaveInfo.
		/// </summary>
		private string tblName;
		/// <summary>
		/// When true, the next dirty SaveInfo skips rename propagation; that save sets it back to
		/// false.
		/// </summary>
		public bool DoNotUpdateLocations_CompanyNames;
		/// <summary>
		/// Company name as of the last load or save; SaveInfo compares it with the current name to
		/// detect a rename, and an empty value turns that check off.
		/// </summary>
		private string defCompanyName = "";
		private string defCompanyMainCompany = "";

		public Company_MCompanies(string ConnectionString)
			: base()
		{
			ds = new DataSet();
			dbString = ConnectionString;
			tblName = "Company_Profiles";

			// For a force-save, the record reloads by the names in its current row, and the save
			// goes through SaveInfo.
			this.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
		}

		// -----------------------------------------------------------------------
		// ---------------------- ForForceSave delegate methods ------------------
		// -----------------------------------------------------------------------
		
		private void ReloadInfoForForceSave()
		{
			// Both names are read before LoadInfo clears the DataSet; with no row loaded they are
			// "", so the reload looks for an empty name and an empty main company.
			this.Load( this.MainCompanyName, this.CompanyName );
		}

		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}

		// ----------------------------------------------------
		// ---------------------- Checkers --------------------
		// ----------------------------------------------------

		public static ArrayList ListAllCompanies_ForMain(string ConnectionString, string MainCompany)
		{
			// Returns the sorted, non-empty names under one main company; the reader is closed
			// before its connection.
			ArrayList ret = new ArrayList();
			SqlConnection cn = new SqlConnection( ConnectionString );
			cn.Open();
			SqlCommand cmd = new SqlCommand( "SELECT name FROM Company_Profiles WHERE name != '' AND main_comp = @main_comp ORDER BY name ASC", cn );
			cmd.Parameters.AddWithValue( "@main_comp", MainCompany );
			SqlDataReader dr = cmd.ExecuteReader();
			while ( dr.Read() )
			{
				// name != '' also excludes NULL names under standard SQL NULL comparison, so
				// GetString never reads a NULL here.
				ret.Add( dr.GetString(0) );
			}
			dr.Close();
			cn.Close();
			cn.Dispose();
			return ret;
		}

		public static DataTable ListAllCompanies_ForMain_DT(string ConnectionString, string MainCompany)
		{
			// The main company is inlined with each quote doubled, so Bob's Air becomes 'Bob''s
			// Air' in the SQL text.
			string commandString = @"SELECT name FROM Company_Profiles WHERE name != '' AND main_comp = '" + MainCompany.Replace("'","''") + "' ORDER BY name ASC";

			SqlCommand cmd = new SqlCommand();

			DataSet ds = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, commandString, cmd);
			DataTable dt = ds.Tables[0];
			cmd.Dispose();
			cmd = null;
			return dt;
		}

		public static ArrayList ListAllCompanies_ForAll(string ConnectionString)
		{
			ArrayList ret = new ArrayList();
			SqlConnection cn = new SqlConnection( ConnectionString );
			cn.Open();
			SqlCommand cmd = new SqlCommand( "SELECT name FROM Company_Profiles WHERE name != '' ORDER BY name ASC", cn );
			SqlDataReader dr = cmd.ExecuteReader();
			while ( dr.Read() )
			{
				ret.Add( dr.GetString(0) );
			}
			dr.Close();
			cn.Close();
			cn.Dispose();
			return ret;
		}

		public static ArrayList ListAllCompanies_JustMain(string ConnectionString)
		{
			string commandString;
			bool IsProXL_Version_Val;
			ArrayList ret = new ArrayList();
			
			// The multi-company and single-company versions find main companies in different
			// tables.
			IsProXL_Version_Val = VersionPermissions.IsProXL_Version(ConnectionString);
			if ( IsProXL_Version_Val )		// Multiple Company app
			{
				Company_MLocations MLocationSettings = new Company_MLocations(ConnectionString);
				commandString = @"SELECT loc_name FROM Company_MLoc ORDER BY loc_name ASC";

				SqlConnection cn = new SqlConnection( ConnectionString );
				cn.Open();
				SqlCommand cmd = new SqlCommand( commandString, cn );
				SqlDataReader dr = cmd.ExecuteReader();
				while( dr.Read() )
				{
					// One Company_MLocations object is reused for every row; each Load overwrites
					// it, and Loc_name is read back from that loaded object.
					MLocationSettings.Load(dr.GetString(0)); 
					if (VersionPermissions.IsMComp_MainCompany(ConnectionString, MLocationSettings.Loc_name, true))
					{
						ret.Add( MLocationSettings.Loc_name );
					}
				}
				dr.Close();
				cn.Close();
				cn.Dispose();
			}
			else		// Single Company app
			{
				CompanyInfo CompanySettings = new CompanyInfo(ConnectionString);
				CompanySettings.Load();
				// The single-company branch returns a list with zero or one name.
				if (VersionPermissions.IsMComp_MainCompany(ConnectionString, CompanySettings.CompanyName, false))
				{
					ret.Add( CompanySettings.CompanyName );
				}
			}

			return ret;
		}

		public static int NumberofAllCompanies_JustMain(string ConnectionString)
		{
			// Every call reruns the full lookup and discards the names.
			ArrayList val = ListAllCompanies_JustMain(ConnectionString);
			return val.Count;
		}
		
		// ---------------------------------------------------
		// ---------------------- Loaders --------------------
		// ---------------------------------------------------
		
		public void Load(string MainCompanyName, string CompanyNameWanted)
		{
			this.LoadInfo(MainCompanyName, CompanyNameWanted, false);
		}

		public void Load(string MainCompanyName, string CompanyNameWanted, bool CreateIfNotExist)
		{
			this.LoadInfo(MainCompanyName, CompanyNameWanted, CreateIfNotExist);
		}
		
		private void LoadInfo(string mainCompanyName, string companyNameWanted, bool CreateIfNotExist)
		{
			DataRow ar;
			SetFieldtoBlank setField;
			int i, j;

			// Pending edits on a held record are saved first, and the table is cleared because
			// Fill would otherwise add the new row beside the old one.
			if ( this.IsLoaded )
			{
				this.SaveInfo();			// check for dirty fields inside
				ds.Clear();
			}
			this.JustLoadedRecord();
			// A new adapter per load means the SqlCommandBuilder in SaveInfo derives its commands
			// from this SELECT.
			da = new SqlDataAdapter();
			da.SelectCommand = new SqlCommand();
			da.SelectCommand.Connection = new SqlConnection( dbString );
			da.SelectCommand.CommandText = "SELECT * FROM Company_Profiles WHERE name = @name AND main_comp = @main_comp";
			da.SelectCommand.Parameters.AddWithValue( "@name", companyNameWanted );
			da.SelectCommand.Parameters.AddWithValue( "@main_comp", mainCompanyName );
			da.SelectCommand.CommandType = CommandType.Text;
			da.Fill( ds );
			// IsLoaded is set even when no row matches, so a later load still clears the table.
			this.IsLoaded = true;
			if ( ds.Tables[0].Rows.Count == 0 )
			{																// Not found yet... should we create new one?
				if ( CreateIfNotExist )
				{
					setField = new SetFieldtoBlank();
					ar = ds.Tables[0].NewRow();
					i = 0;
					j = ds.Tables[0].Columns.Count;
					// Column 0 is left unset; every other column is blanked before name and main
					// company are filled in.
					for ( i=1; i < j; i++ )
					{
						setField.SetField( ds, ar, i );
					}
					ar["name"] = companyNameWanted;
					ar["main_comp"] = mainCompanyName;
					ds.Tables[0].Rows.Add( ar );
					this.IsDirty = true;
					this.WillInsert = true;
					// Cleared so the insert save that follows is not taken for a rename.
					defCompanyName = "";
					// The new row is written to the database before the method returns.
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
			this.IsDirty = false;
			// With no row found, both remembered names become "".
			defCompanyName = this.CompanyName;
			defCompanyMainCompany = this.MainCompanyName;
		}
		

		// ------------------------------------------------------
		// ---------------------- Saver ---------------------
		// ------------------------------------------------------
		public void SaveInfo()
		{
			// Does nothing unless a setter, a create or Delete set IsDirty.
			if ( this.IsDirty )
			{
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				if ( this.WillInsert )
				{
					// AddSelectIdentity() will not work on SQLExpress since there is not a transaction on the connection
					// this method will also give backwards compatibility to SQL2000 and MSDE
					// but _ONLY_ on a single insert statement at a time!
					EBisGeneral_Record.TableNameForPKeyGet = tblName;
					// The handler and the table name and connection it uses are static, so they
					// are shared by every record; they are detached and closed again after the
					// update.
					da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
				}

				DataSet dsC = ds.GetChanges();
				// GetChanges gives null when no row is pending, and then no update is sent.
				if ( dsC != null )
				{
					try 
					{
						da.Update( dsC );
						this.DidSave = true;
						if ( this.WillInsert )
						{
							// The new key goes into row 0 before AcceptChanges, so the row is not
							// left with a pending change.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						ds.AcceptChanges();
					}
					catch ( DBConcurrencyException e )
					{
						this.IsDirty = false;
						// An update that matched no row goes to ForceSave; a failed delete raises
						// code "db669", and other concurrency errors are wrapped with their
						// message and stack trace.
						if ( e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0 )
						{
							this.ForceSave();
						}
						else 
						{
							if ( e.Message.IndexOf("DeleteCommand") >= 0 )
							{
								throw new System.ApplicationException( "db669" );
							}
							else
							{
								throw new System.ApplicationException( "Error Saving Record\r\n" + e.Message + "\r\n" + e.StackTrace );
							}
						}
					}
					// Example: a record loaded as "North" and saved as "North Field" passes both
					// names to UpdateLocationDependentInfo, then remembers "North Field" so the
					// next save does not repeat it.
					if ( defCompanyName != "" )
					{
						if ( defCompanyName != this.CompanyName )
						{
							string valMCompName = "";
							// The main company is passed on only in the multi-company version;
							// otherwise it stays "".
							if ( VersionPermissions.IsProXL_Version(dbString) )
							{
								valMCompName = this.MainCompanyName;
							}
							if ( !this.DoNotUpdateLocations_CompanyNames )
							{
								CompanyInfo.UpdateLocationDependentInfo( dbString, tblName, defCompanyName, this.CompanyName, valMCompName, valMCompName ); 
							}
							defCompanyName = this.CompanyName;
							defCompanyMainCompany = this.MainCompanyName;
						}
					}
				}
				// This cleanup runs even when no changes were sent.
				if ( this.WillInsert )
				{
					da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn.Close();
					this.WillInsert = false;
					this.DidInsert = true;
				}
				this.IsDirty = false;
				this.DoNotUpdateLocations_CompanyNames = false;
			}
		}

		// -------------------------------------------------------
		// ---------------------- Workers ------------------------
		// -------------------------------------------------------
		public void AddNew( string MainCompanyName, string CompanyNameWanted )
		{
			// An empty name or main company makes this a no-op; an existing matching row is
			// loaded, not duplicated.
			if ( MainCompanyName.Length > 0 && CompanyNameWanted.Length > 0 )
			{
				this.LoadInfo ( MainCompanyName, CompanyNameWanted, true );
			}
		}

		public void Delete()
		{
			Convert.ToInt64( ds.Tables[0].Rows[0]["id"] );
			this.DidInsert = false;
			this.WillInsert = false;
			// Needs a loaded row, or Rows[0] throws; after a successful save, AcceptChanges
			// removes the deleted row, so the getters return "".
			ds.Tables[0].Rows[0].Delete();
			this.IsDirty = true;
			this.SaveInfo();
			this.IsDirty = false;
			this.DidDelete = true;
		}

		// -------------------------------------------------------------
		// ---------------------- Public Get/Set methods ---------------
		// -------------------------------------------------------------

		public string CompanyName
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["name"].ToString();
				}
			}
			set
			{
				// Length is checked before trimming, so padding can cause a rejection; names must
				// be under 100 characters.
				if ( value.Length >= 100 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["name"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string RepairStation
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["faa"].ToString();
				}
			}
			set
			{
				// Uses >, so exactly 100 characters are accepted, unlike the other fields.
				if ( value.Length > 100 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["faa"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string Serial
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["serial"].ToString();
				}
			}
			set
			{
				// Serial must be under 25 characters.
				if ( value.Length >= 25 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["serial"] = value.Trim();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Private; read to reload the record and to pass the main company along on renames.
		/// </summary>
		private string MainCompanyName
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["main_comp"].ToString();
				}
			}
			set
			{
				if ( value.Length >= 100 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["main_comp"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string Phone
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["phone_reg"].ToString();
				}
			}
			set
			{
				// Phone and fax fields must be under 20 characters.
				if ( value.Length >= 20 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["phone_reg"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string Fax
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["fax_reg"].ToString();
				}
			}
			set
			{
				if ( value.Length >= 20 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["fax_reg"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string Phone_OTC
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["phone_otc"].ToString();
				}
			}
			set
			{
				if ( value.Length >= 20 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["phone_otc"] = value.Trim();
				this.IsDirty = true;
			}
		}

		public string Fax_OTC
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["fax_otc"].ToString();
				}
			}
			set
			{
				if ( value.Length >= 20 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["fax_otc"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public string TaxID
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["tax_id"].ToString();
				}
			}
			set
			{
				// The tax fields must be under 50 characters.
				if ( value.Length >= 50 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["tax_id"] = value.Trim();
				this.IsDirty = true;
			}
		}
		public string TaxID_Name
		{
			get 
			{
				if ( ds.Tables[0].Rows.Count == 0 )
				{
					return "";
				}
				else
				{
					return ds.Tables[0].Rows[0]["tax_id_name"].ToString();
				}
			}
			set
			{
				if ( value.Length >= 50 )
				{
					throw new System.ApplicationException( "ui101" );
				}
				ds.Tables[0].Rows[0]["tax_id_name"] = value.Trim();
				this.IsDirty = true;
			}
		}
	}
}
