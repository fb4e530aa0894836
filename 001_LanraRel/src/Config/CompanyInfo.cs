/*
 * Holds the single row of the company settings table in a DataSet, lets callers edit it through
 * length-checked properties, and writes the edits back with a command builder. Call Load first:
 * every setter writes to row 0 and needs a loaded row, while getters return "", 0 or false when
 * the table is empty. SaveInfo writes pending changes and, when the company name changed, renames
 * that company in dependent tables through UpdateLocationDependentInfo. Static helpers build
 * printable address blocks, look up repair station numbers, export the company tables as XML, and
 * import serial and license data from an XML block into this record and its location records.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Formatting;
using CalvaTia.Text;
using LanraRel.Records;

namespace LanraRel.Config
{
	public class CompanyInfo : EBisGeneral_Record
	{
		/// <summary>
		/// When true, the next SaveInfo that has changes skips the rename in dependent tables and
		/// the Changed_CompanyName event. SaveInfo sets it back to false after such a save, so it
		/// covers one save only.
		/// </summary>
		public bool DoNotUpdateLocations_CompanyNames;
		/// <summary>
		/// Every serial, license count and valid support-end setter sets this. Load and SaveInfo
		/// never clear it; only the DidChangeSerialNumber setter can.
		/// </summary>
		private bool DidChangeSN;
		/// <summary>
		/// Always "Company". SaveInfo hands it to the base class as the table for fetching a new
		/// key, and to UpdateLocationDependentInfo, where it selects the Company branch.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Raised with the old and new names after a save that renamed the company. With no
		/// subscribers, the resulting NullReferenceException is caught, so saving goes on.
		/// </summary>
		public event ChangedCompanyName Changed_CompanyName;
		/// <summary>
		/// Only prepares an empty DataSet and keeps the connection string; no database access
		/// happens until Load.
		/// </summary>
		public CompanyInfo(string ConnectionString)
		{
			ds=new DataSet();
			dbString=ConnectionString;
			tblName="Company";
		}
		public void DisposeEverything(){

		}
		/// <summary>
		/// With no row in the table, FoundRecord ends up false and no row is created, so any
		/// property setter called afterwards fails on Rows[0].
		/// </summary>
		public void Load()
		{
			LoadInfo(false);
		}
		public void Load(bool CreateIfNotExist)
		{
			LoadInfo(CreateIfNotExist);			
		}
		/// <summary>
		/// Reads the company row through the Company_Select stored procedure. When the table is
		/// empty and CreateIfNotExist is true, it inserts a blank row at once. It ends with the
		/// record clean and the current name remembered for rename detection.
		/// </summary>
		private void LoadInfo(bool CreateIfNotExist)
		{
			// On a reload, pending edits are written before the DataSet is cleared, so unsaved
			// changes are stored rather than thrown away.
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();
			
			// The select result also sets the table schema that SaveInfo's SqlCommandBuilder uses
			// to generate insert and update commands, so this adapter must stay the one SaveInfo
			// works with.
			da=new System.Data.SqlClient.SqlDataAdapter("",dbString);
			da.SelectCommand.CommandType=CommandType.StoredProcedure;
			da.SelectCommand.CommandText="Company_Select";

			try
			{
				da.Fill(ds);
			}
			catch(Exception db)
			{
				// The new exception carries the original message, but its inner exception is the
				// original's inner exception, not the original exception itself.
				throw new ApplicationException(db.Message,db.InnerException);
			}
			IsLoaded=true;
			
			if (ds.Tables[0].Rows.Count==0)
			{
				if (CreateIfNotExist)
				{
					SetFieldtoBlank fb=new SetFieldtoBlank();
					DataRow nr=ds.Tables[0].NewRow();
					int cols=ds.Tables[0].Columns.Count;
					
					int it;
					// Starts at 1, so column 0 is left untouched and every other column gets a
					// blank value before the row is added.
					for (it=1;it<cols;it++)
					{
						fb.SetField(ds,nr,it);
					}
					// A newly created record starts with a license count of 1, not the blank value
					// the loop gave it.
					nr["licensed"]=(int)1;
					ds.Tables[0].Rows.Add(nr);
					// Setting both flags makes the following SaveInfo insert the row now, so the
					// record exists in the database before any caller edits it.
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
			// The record counts as clean after loading, even after an insert. Keeping the name
			// here lets SaveInfo tell later whether it was renamed.
			IsDirty=false;
			defCompanyName=CompanyName;
		}
		/// <summary>
		/// Does nothing unless a setter or LoadInfo marked the record dirty. Inserts take the new
		/// key from the database; updates go through the builder's generated commands. A rename
		/// then spreads to dependent tables.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty)
			{
				// The builder derives insert and update statements from the adapter's select
				// command; it must exist before da.Update is called.
				SqlCommandBuilder cb=new SqlCommandBuilder(da);
						 
				if (WillInsert)
				{
					// For an insert, the row-updated handler is attached so the base class can
					// pick up the new key. The connection of the generated command is kept so it
					// can be closed afterwards.
					TableNameForPKeyGet=tblName;
					da.RowUpdated+=new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn=cb.GetUpdateCommand().Connection;
				}
				// GetChanges returns null when no row differs from its accepted state. In that
				// case nothing is sent and no rename is spread, but the dirty flags are still
				// reset below.
				DataSet mds=ds.GetChanges();
				if (mds!=null)
				{
					da.Update(mds);
					DidSave=true;
					if (WillInsert)
					{
						// The database-assigned key is written into row 0 before AcceptChanges, so
						// later saves update the stored row instead of inserting again.
						ds.Tables[0].Rows[0]["id"]=NewPKeyVal;
					}
					// Marks the row unchanged, so the next save sends only edits made after this
					// point.
					ds.AcceptChanges();
					if (!DoNotUpdateLocations_CompanyNames)
					{
						// Spreads only a real rename from a non-empty name. For example, a rename
						// from Alpha to Beta changes main_comp in Company_Profiles, then sets
						// company_name in each listed table where loc_id is "" and company_name is
						// Alpha. The location-ID steps are skipped because both IDs are "".
						if (defCompanyName!="" && defCompanyName!=CompanyName)
						{
							UpdateLocationDependentInfo(dbString,tblName,defCompanyName,CompanyName,"","");
							try
							{
								Changed_CompanyName(defCompanyName,CompanyName);
							}
							catch(NullReferenceException){}
							// Moving the snapshot forward stops a second save from spreading the
							// same rename again.
							defCompanyName=CompanyName;
						}
					}
				}

				// Undoes the insert setup: it detaches the handler so later updates do not trigger
				// key capture, and closes the connection it took.
				if (WillInsert)
				{
					da.RowUpdated-=new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn.Close();
					WillInsert=false;
					DidInsert=true;
				}
				IsDirty=false;
				DoNotUpdateLocations_CompanyNames=false;
			}
		}
		/// <summary>
		/// Runs the Company_HasRO stored procedure with no parameters and returns the boolean from
		/// the AccessSP helper.
		/// </summary>
		public static bool Company_HasRO(string ConnectionString)
		{
			SqlCommand cmd=new SqlCommand();
			bool DidWork=AccessSP.Boolean_SP(ConnectionString,"Company_HasRO",cmd);
			cmd.Dispose();
			cmd=null;
			return DidWork;
		}
		/// <summary>
		/// Runs every UPDATE over one open connection through the same command object, clearing and
		/// setting its parameters before each statement. Each statement's failure is caught on its
		/// own, so one table that fails does not stop the rest.
		/// </summary>
		public static void UpdateLocationDependentInfo(string ConnectionString,string TableNameToUpdate,string Old_CompanyName,string New_CompanyName, string Old_LocationID,string New_LocationID)
		{
			// With either name empty nothing runs, not even the location-ID steps. Callers that
			// change only a location must still pass both names.
			if (Old_CompanyName=="" || New_CompanyName=="")
			{
				return;
			}
			SqlConnection cn=new SqlConnection(ConnectionString);
			cn.Open();
			SqlCommand cmd1=new SqlCommand();
			
			cmd1.Connection=cn;
			
			cmd1.CommandType=CommandType.Text;
			string SQLin="";
			// The caller's table picks the extra Company_Profiles update. Company_MLoc moves
			// main_comp by location ID, Company moves it by company name, and Company_Profiles
			// adds no statement here.
			if (TableNameToUpdate=="Company_Profiles")
			{
				
			}
			else if (TableNameToUpdate=="Company_MLoc")
			{
				SQLin="UPDATE Company_Profiles SET main_comp = @new_value WHERE main_comp = @old_value";
				cmd1.Parameters.Clear();
				cmd1.Parameters.AddWithValue("@new_value",New_LocationID);
				cmd1.Parameters.AddWithValue("@old_value",Old_LocationID);
				cmd1.CommandText=SQLin;
				try
				{
					cmd1.ExecuteNonQuery();
				}
				catch(Exception){}
			}
			else if (TableNameToUpdate=="Company")
			{
				SQLin="UPDATE Company_Profiles SET main_comp = @new_value WHERE main_comp = @old_value";
				cmd1.Parameters.Clear();
				cmd1.Parameters.AddWithValue("@new_value",New_CompanyName);
				cmd1.Parameters.AddWithValue("@old_value",Old_CompanyName);
				cmd1.CommandText=SQLin;
				try
				{
					cmd1.ExecuteNonQuery();
				}
				catch(Exception){}


			}
			// Each table below moves only rows whose loc_id and company_name both match the old
			// values, and it writes the new pair into them.
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Company_Logo");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Options_Numbers");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"OTC_Overview");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Parts_Labels_POs");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"PO_Overview");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"PO_PreOrder");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Cores");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Options_Instructions");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"Options_WORO_Rates");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"WO_Item_Status_Rate");
			Update_LocID_CompanyName(cmd1,Old_LocationID,New_LocationID,Old_CompanyName,New_CompanyName,"WO_Overview");
			
			// Runs only when the location ID changed. It catches rows that still carry the old
			// loc_id under a different company name, since the pass above already moved the rows
			// that matched both old values.
			if (Old_LocationID!=New_LocationID)
			{
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Company_Logo");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Numbers");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"OTC_Overview");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Parts_Labels_POs");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"PO_Overview");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"PO_PreOrder");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Cores");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Instructions");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_WORO_Rates");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"WO_Item_Status_Rate");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"WO_Overview");
			}
			// These tables are keyed by location only, so they are updated just when the ID
			// changes and their company names are left alone.
			if (Old_LocationID!=New_LocationID)
			{
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_QtyHistory");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_PerLoc");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_PerLoc_CoreHistory");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_LostSales");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_Request");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_Serial");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"MParts_Usage");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_AutoPartPricing");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_County");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_OutsidePartInfo");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_PO_Departments");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Tax");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Tools");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Users");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_AddCharges");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Departs_WORO");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_ExtraTax");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_LogBook");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_LogBook_Statements");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_OTCUsageTax");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_RO_Statements");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Accounting_PODeparts");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Accounting_OTC");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Accounting_WO");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_AutoPartPricing");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_AutoPartPricing_Online");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Options_Departs_WORO");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Fuel_Items");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Fuel_Truck");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Fuel_Tank");
				Update_LocID(cmd1,Old_LocationID,New_LocationID,"Fuel_Invoice_Ov");
			}
			
			
			cn.Close();
			cn.Dispose();
			cn=null;
		}
		/// <summary>
		/// A table name cannot be a SQL parameter, so it is spliced into the text with Replace,
		/// while all four values go in as parameters. Any error, such as a missing table or column,
		/// is swallowed.
		/// </summary>
		private static void Update_LocID_CompanyName(SqlCommand cmd1, string Old_LocationID,string New_LocationID,string Old_UsingCompanyName,string New_UsingCompanyName, string TableName)
		{
			string SQLin="UPDATE [INSERTHERE] SET loc_id = @new_loc_id, company_name = @new_company_name WHERE loc_id = @old_loc_id AND company_name = @old_company_name";
			SQLin=SQLin.Replace("[INSERTHERE]",TableName);
			cmd1.Parameters.Clear();
			cmd1.Parameters.AddWithValue("@new_loc_id",New_LocationID);
			cmd1.Parameters.AddWithValue("@new_company_name",New_UsingCompanyName);
			cmd1.Parameters.AddWithValue("@old_loc_id",Old_LocationID);
			cmd1.Parameters.AddWithValue("@old_company_name",Old_UsingCompanyName);
			cmd1.CommandText=SQLin;
			try
			{
				cmd1.ExecuteNonQuery();
			}
			catch(Exception){}
		}
		/// <summary>
		/// Same pattern as the method above, but it matches and sets loc_id only.
		/// </summary>
		private static void Update_LocID(SqlCommand cmd1, string Old_LocationID,string New_LocationID, string TableName)
		{
			string SQLin="UPDATE [INSERTHERE] SET loc_id = @new_loc_id WHERE loc_id = @old_loc_id";
			SQLin=SQLin.Replace("[INSERTHERE]",TableName);
			cmd1.Parameters.Clear();
			cmd1.Parameters.AddWithValue("@new_loc_id",New_LocationID);
			cmd1.Parameters.AddWithValue("@old_loc_id",Old_LocationID);
			cmd1.CommandText=SQLin;
			try
			{
				cmd1.ExecuteNonQuery();
			}
			catch(Exception){}
		}

		/// <summary>
		/// Getters check for an empty table, but setters write Rows[0] directly and need a loaded
		/// row. The length check runs before trimming: with &gt;= 100 the longest accepted value is
		/// 99 characters, spaces included.
		/// </summary>
		public string CompanyName
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["name"].ToString();
			}
			set 
			{
                if (value.Length >= 100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["name"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Loads a fresh VersionPermissions object on every read and returns the company name only
		/// when IsMaintenance is true; otherwise it returns "".
		/// </summary>
		public string CompanyName_IfValid
		{
			get 
			{
				VersionPermissions p=new VersionPermissions(dbString);
				p.Load();
				if (p.IsMaintenance) return CompanyName;
				return "";
			}
		}
		/// <summary>
		/// This limit uses &gt; 100, so exactly 100 characters pass, while CompanyName rejects 100.
		/// Limits in this class differ between &gt; and &gt;=.
		/// </summary>
		public string Address
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["address"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["address"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Address2
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["address2"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["address2"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Address3
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["address3"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["address3"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Ship_address
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["ship_address"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_address"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Ship_address2
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["ship_address2"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_address2"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Ship_address3
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["ship_address3"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_address3"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Uses &gt; 50, so a 50-character zip passes here, while Zip below rejects 50 with &gt;=
		/// 50.
		/// </summary>
		public string Ship_zip
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["ship_zip"].ToString();
			}
			set 
			{
				if (value.Length>50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["ship_zip"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Rejects 50 or more characters before trimming, so at most 49 are stored.
		/// </summary>
		public string City
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["city"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["city"]=value.Trim();
				IsDirty=true;
			}
		}
		public string State
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["state"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["state"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Zip
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["zip"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["zip"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Country
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["country"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["country"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Stored in the loc_id_accnt column. The &gt;= 5 test allows at most 4 characters.
		/// </summary>
		public string AirportIdentifier
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["loc_id_accnt"].ToString();
			}
			set 
			{
				if (value.Length >= 5) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["loc_id_accnt"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// A value that Convert.ToBoolean cannot cast, such as DBNull, throws InvalidCastException.
		/// The getter then writes false into the row without setting IsDirty, so the fix reaches
		/// the database only with a later save that has changes.
		/// </summary>
		public bool Show_country
		{
			get 
			{
                try
                {
                    if (ds.Tables[0].Rows.Count == 0) return false;
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_country"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["show_country"] = false;
                    return false;
                }
			}
			set 
			{
                ds.Tables[0].Rows[0]["show_country"] = value;
				IsDirty=true;
			}
		}
		public string TaxID
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["tax_id"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tax_id"]=value.Trim();
				IsDirty=true;
			}
		}
		public string TaxID_Name
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["tax_id_name"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["tax_id_name"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Phone
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["phone"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["phone"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// The OTC phone allows at most 19 characters, while Phone allows 49.
		/// </summary>
		public string Phone_OTC
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["phone_otc"].ToString();
			}
			set 
			{
				if (value.Length >= 20) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["phone_otc"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Fax
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["fax"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["fax"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Fax_OTC
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["fax_otc"].ToString();
			}
			set 
			{
				if (value.Length >= 20) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["fax_otc"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Faa
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["faa"].ToString();
			}
			set 
			{
				if (value.Length>100) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["faa"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Webpage
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["webpage"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["webpage"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Email
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["email"].ToString();
			}
			set 
			{
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["email"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Uses &gt; 150, so up to 150 characters are accepted, much more than Email's 49.
		/// </summary>
		public string Email_OTC
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["email_otc"].ToString();
			}
			set 
			{
				if (value.Length > 150) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["email_otc"]=value.Trim();
				IsDirty=true;
			}
		}
		
		public string Email_PO
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["email_po"].ToString();
			}
			set 
			{
				if (value.Length > 150) { throw new ApplicationException("ui101"); }
				ds.Tables[0].Rows[0]["email_po"]=value.Trim();
				IsDirty=true;
			}
		}
		
		/// <summary>
		/// The serial setters all cap input at 24 characters and set DidChangeSN, even when the
		/// value is the same as before.
		/// </summary>
		public string Serial
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial"]=value.Trim();
				IsDirty=true;
			}
		}
        public string Serial_ProX
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_x"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_x"]=value.Trim();
				IsDirty=true;
			}
		}
        public string Serial_ProXL
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_xl"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_xl"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_MultipleCompanies
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_mcomp"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_mcomp"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_OTC
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_otc"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_otc"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_FingerPrint
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_finger"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_finger"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Unlike the other serial properties, this one is stored in the line_services column with
		/// no serial_ prefix.
		/// </summary>
		public string Serial_LineServices
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["line_services"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["line_services"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_TimeClock
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_timeclock"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_timeclock"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_PartsLE
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_partsle"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_partsle"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_QuickBooks
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_qbooks"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_qbooks"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_IntegrationLogging
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_logging"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_logging"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_GreatPlains
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_gplains"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_gplains"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_RepairOrder
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_ro"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_ro"]=value.Trim();
				IsDirty=true;
			}
		}
		public string Serial_Scheduler
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["serial_sch"].ToString();
			}
			set 
			{
				if (value.Length >= 25) { throw new ApplicationException("ui101"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["serial_sch"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// An unreadable stored value is replaced with 0 in the row, without setting IsDirty, as
		/// Show_country does. The setter counts as a serial change.
		/// </summary>
		public int Licensed
		{
			get 
			{
                try
                {
                    if (ds.Tables[0].Rows.Count == 0) return 0;
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["licensed"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["licensed"] = 0;
                    return 0;
                }
			}
			set 
			{
				if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["licensed"]=value;
				IsDirty=true;
			}
		}
		public int Extra_Companies
		{
			get 
			{
                try
                {
                    if (ds.Tables[0].Rows.Count == 0) return 0;
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["extra_comp"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["extra_comp"] = 0;
                    return 0;
                }
			}
			set 
			{
				if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["extra_comp"]=value;
				IsDirty=true;
			}
		}
		public int MLocCompanies
		{
			get 
			{
                try
                {
                    if (ds.Tables[0].Rows.Count == 0) return 0;
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["num_mloc"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["num_mloc"] = 0;
                    return 0;
                }
			}
			set 
			{
				if (!IsNumeric(value)) { throw new ApplicationException("ui102"); }
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["num_mloc"]=value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns "" unless use_support_end is true; otherwise it returns the stored text up to
		/// its first space, which drops a time part after the date. A cast failure blanks both
		/// columns in the row and returns "".
		/// </summary>
		public string Support_end
		{
			get 
			{
                try
                {
                    if (ds.Tables[0].Rows.Count == 0) return "";
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["use_support_end"]))
                    {
                        string dt = Convert.ToString(ds.Tables[0].Rows[0]["support_end"]);
                        if (dt.IndexOf(" ") >= 0)
                        {
                            dt = dt.Substring(0, dt.IndexOf(" "));
                        }
                        return dt;
                    }
                    else
                    {
                        return "";
                    }
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["support_end"] = "";
                    ds.Tables[0].Rows[0]["use_support_end"] = false;
                    return "";
                }
			}
			set 
			{
				// Any value IsDate rejects, including "", turns use_support_end off and returns
				// early. It leaves support_end, IsDirty and DidChangeSN as they were, so that
				// change is saved only if something else marks the record dirty.
				if (!IsDate(value))
				{
					ds.Tables[0].Rows[0]["use_support_end"]=false;
					return;
				}
				DidChangeSN=true;
				ds.Tables[0].Rows[0]["use_support_end"]=true;
				ds.Tables[0].Rows[0]["support_end"]=value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// The only text setter with no length check.
		/// </summary>
		public string Support_Notes
		{
			get 
			{
				if (ds.Tables[0].Rows.Count==0) return "";
				return ds.Tables[0].Rows[0]["support_notes"].ToString();
			}
			set 
			{
				ds.Tables[0].Rows[0]["support_notes"]=value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// The name as of the last load or spread rename. While it is "", SaveInfo never spreads a
		/// rename.
		/// </summary>
		private string defCompanyName="";
		/// <summary>
		/// The only way to clear DidChangeSN, which Load and SaveInfo leave as it is.
		/// </summary>
		public bool DidChangeSerialNumber
		{
			get 
			{
				return DidChangeSN; 
			}
			set 
			{
				DidChangeSN=value;
			}
		}
		/// <summary>
		/// Chooses the location type: 2 when the ProXL version is active and a location is given, 1
		/// for a location without it, 0 otherwise. GetCompanyInformation treats 1 the same as 0 and
		/// reads the main Company row. The ship-to address is used only when its first line is
		/// filled, and its zip falls back to the main zip when blank.
		/// </summary>
		public static string GetAddressInfo(string ConnectionString,string CompanyName,string LocationName,bool UseShippingAddress)
		{
			bool IsPXL=VersionPermissions.IsProXL_Version(ConnectionString);
			int glb_LocType=0;
			if (IsPXL && LocationName!="")
			{
				glb_LocType=2;
			}
			else if (LocationName!="")
			{
				glb_LocType=1;
			}
			else
			{
				glb_LocType=0;
			}
			CompanyInformation myinfo=GetCompanyInformation(ConnectionString,CompanyName,glb_LocType,LocationName,false);
			string Address1="";
			string Address2="";
			string Address3="";
			string Zip="";
			if (UseShippingAddress && myinfo.Address1_ShipTo!="")
			{
				Address1=myinfo.Address1_ShipTo;
				Address2=myinfo.Address2_ShipTo;
				Address3=myinfo.Address3_ShipTo;
				Zip=(myinfo.Zip_ShipTo!="") ? myinfo.Zip_ShipTo : myinfo.Zip;
			}
			else
			{
				Address1=myinfo.Address1;
				Address2=myinfo.Address2;
				Address3=myinfo.Address3;
				Zip=myinfo.Zip;
			}
			return Formatting.MakeFullAddressInfo(CompanyName,Address1,Address2,Address3,myinfo.City,myinfo.State,Zip,myinfo.Country,true);
		}
		/// <summary>
		/// Same as the full overload with no phone and email line.
		/// </summary>
		public static string GetAddressInfo(string ConnectionString,string CompanyName,string LocationName,bool UseShippingAddress,string RepairStation_Label)
		{
			return GetAddressInfo(ConnectionString, CompanyName, LocationName, UseShippingAddress, RepairStation_Label, false, false);
		}
		/// <summary>
		/// Builds the same address block as the four-argument overload. It can add a repair station
		/// line under the name and a phone and email line after it.
		/// </summary>
		public static string GetAddressInfo(string ConnectionString,string CompanyName,string LocationName,bool UseShippingAddress,string RepairStation_Label, bool ExtraLineWithPhoneAndEmail, bool ExtraLineWithPhoneAndEmail_PutAfterZip)
		{
			bool IsPXL=VersionPermissions.IsProXL_Version(ConnectionString);
			int glb_LocType=0;
			if (IsPXL && LocationName!="")
			{
				glb_LocType=2;
			}
			else if (LocationName!="")
			{
				glb_LocType=1;
			}
			else
			{
				glb_LocType=0;
			}
			CompanyInformation myinfo=GetCompanyInformation(ConnectionString,CompanyName,glb_LocType,LocationName,false);
			string Address1="";
			string Address2="";
			string Address3="";
			string Zip="";
			if (UseShippingAddress && myinfo.Address1_ShipTo!="")
			{
				Address1=myinfo.Address1_ShipTo;
				Address2=myinfo.Address2_ShipTo;
				Address3=myinfo.Address3_ShipTo;
				Zip=(myinfo.Zip_ShipTo!="") ? myinfo.Zip_ShipTo : myinfo.Zip;
			}
			else
			{
				Address1=myinfo.Address1;
				Address2=myinfo.Address2;
				Address3=myinfo.Address3;
				Zip=myinfo.Zip;
			}
			// Both the label and a found station number must be non-empty. The label is placed
			// straight before the number on a new line under the company name.
			if (RepairStation_Label!="" && myinfo.RepairStation!="")
			{
				CompanyName=CompanyName + "\r\n" + RepairStation_Label + myinfo.RepairStation;
			}
			string FullAddress=Formatting.MakeFullAddressInfo(CompanyName,Address1,Address2,Address3,myinfo.City,myinfo.State,Zip,myinfo.Country,true);
			// Phone and email are joined with ", " as separator. When both flags are true, the
			// after-zip placement wins: the text is attached to the block with five spaces instead
			// of as a new line.
			if (ExtraLineWithPhoneAndEmail || ExtraLineWithPhoneAndEmail_PutAfterZip)
			{
				string s="";
				s=Formatting.AddToLine(s,myinfo.Phone);
				s=Formatting.AddToLine(s,myinfo.Email,", ");
				if (ExtraLineWithPhoneAndEmail_PutAfterZip)
				{
					FullAddress=Formatting.AddToLine(FullAddress,s,"     ");
				}
				else
				{
					FullAddress=Formatting.AddLineToString(FullAddress,s);
				}
			}
			return FullAddress;
		}
		/// <summary>
		/// Type 2 reads the Company_MLocations record for the location; any other type reads the
		/// main Company row. When the requested name differs from that record's name, tax ID is
		/// cleared and phone, fax and tax ID come from the matching Company_MCompanies record if
		/// one is found. Addresses and email always stay those of the location or main record.
		/// </summary>
		public static CompanyInformation GetCompanyInformation(string ConnectionString,string CompanyName,int glb_LocType,string LocationName,bool IsForOTC)
		{
			CompanyInformation mCompanyInfo=new CompanyInformation();
			mCompanyInfo.TaxIDInfo="";
			if (glb_LocType==2)
			{
				Company_MLocations myComp=new Company_MLocations(ConnectionString);
				myComp.Load(LocationName);
				mCompanyInfo.CompanyName=CompanyName;
				mCompanyInfo.Address1=myComp.Address;
				mCompanyInfo.Address2=myComp.Address2;
				mCompanyInfo.Address3=myComp.Address3;
				mCompanyInfo.Address1_ShipTo=myComp.Ship_address;
				mCompanyInfo.Address2_ShipTo=myComp.Ship_address2;
				mCompanyInfo.Address3_ShipTo=myComp.Ship_address3;
				mCompanyInfo.City=myComp.City;
				mCompanyInfo.State=myComp.State;
				mCompanyInfo.Zip=myComp.Zip;
				mCompanyInfo.Zip_ShipTo=myComp.Ship_zip;
				if (IsForOTC)
				{
					mCompanyInfo.Phone=myComp.Phone_OTC;
					mCompanyInfo.Fax=myComp.Fax_OTC;
				}
				else
				{
					mCompanyInfo.Phone=myComp.Phone;
					mCompanyInfo.Fax=myComp.Fax;
				}
				mCompanyInfo.Email=myComp.Email;
				mCompanyInfo.Email_OTC=myComp.Email_OTC;
				mCompanyInfo.Email_PO=myComp.Email_PO;
				// Tax info is set only when both the ID and its label are filled, and it reads as
				// label, a colon and a space, then the ID.
				if (myComp.TaxID!="" && myComp.TaxID_Name!="")
				{
					mCompanyInfo.TaxIDInfo=myComp.TaxID_Name + ": " + myComp.TaxID;
				}
				if (CompanyName!=myComp.Name)
				{
					mCompanyInfo.TaxIDInfo="";
					Company_MCompanies myComp2=new Company_MCompanies(ConnectionString);
					// For a location the second-company record is keyed by the location name; in
					// the main-company branch it is keyed by the main company's name.
					myComp2.Load(LocationName,CompanyName);
					if (myComp2.DidFindRecord)
					{
						if (IsForOTC)
						{
							mCompanyInfo.Phone=myComp2.Phone_OTC;
							mCompanyInfo.Fax=myComp2.Fax_OTC;
						}
						else
						{
							mCompanyInfo.Phone=myComp2.Phone;
							mCompanyInfo.Fax=myComp2.Fax;
						}
						if (myComp2.TaxID!="" && myComp2.TaxID_Name!="")
						{
							mCompanyInfo.TaxIDInfo=myComp2.TaxID_Name + ": " + myComp2.TaxID;
						}
					}
					myComp2=null;
				}
				// Country is left blank unless the record's Show_country flag is set, so the
				// printed address shows a country only when asked.
				if (myComp.Show_country)
				{
					mCompanyInfo.Country=myComp.Country;
				}
				else
				{
					mCompanyInfo.Country="";
				}
			}
			else
			{
				CompanyInfo myComp=new CompanyInfo(ConnectionString);
				myComp.Load();
				mCompanyInfo.CompanyName=CompanyName;
				mCompanyInfo.Address1=myComp.Address;
				mCompanyInfo.Address2=myComp.Address2;
				mCompanyInfo.Address3=myComp.Address3;
				mCompanyInfo.Address1_ShipTo=myComp.Ship_address;
				mCompanyInfo.Address2_ShipTo=myComp.Ship_address2;
				mCompanyInfo.Address3_ShipTo=myComp.Ship_address3;
				mCompanyInfo.City=myComp.City;
				mCompanyInfo.State=myComp.State;
				mCompanyInfo.Email=myComp.Email;
				mCompanyInfo.Email_OTC=myComp.Email_OTC;
				mCompanyInfo.Email_PO=myComp.Email_PO;
				mCompanyInfo.Zip=myComp.Zip;
				mCompanyInfo.Zip_ShipTo=myComp.Ship_zip;
				if (myComp.TaxID!="" && myComp.TaxID_Name!="")
				{
					mCompanyInfo.TaxIDInfo=myComp.TaxID_Name + ": " + myComp.TaxID;
				}
				if (IsForOTC)
				{
					mCompanyInfo.Phone=myComp.Phone_OTC;
					mCompanyInfo.Fax=myComp.Fax_OTC;
				}
				else
				{
					mCompanyInfo.Phone=myComp.Phone;
					mCompanyInfo.Fax=myComp.Fax;
				}
				if (CompanyName!=myComp.CompanyName)
				{
					mCompanyInfo.TaxIDInfo="";
					Company_MCompanies myComp2=new Company_MCompanies(ConnectionString);
					myComp2.Load(myComp.CompanyName,CompanyName);
					if (myComp2.DidFindRecord)
					{
						if (IsForOTC)
						{
							mCompanyInfo.Phone=myComp2.Phone_OTC;
							mCompanyInfo.Fax=myComp2.Fax_OTC;
						}
						else
						{
							mCompanyInfo.Phone=myComp2.Phone;
							mCompanyInfo.Fax=myComp2.Fax;
						}
						if (myComp2.TaxID!="" && myComp2.TaxID_Name!="")
						{
							mCompanyInfo.TaxIDInfo=myComp2.TaxID_Name + ": " + myComp2.TaxID;
						}
					}
					myComp2=null;
				}
				if (myComp.Show_country)
				{
					mCompanyInfo.Country=myComp.Country;
				}
				else
				{
					mCompanyInfo.Country="";
				}
			}
			mCompanyInfo.RepairStation=GetRSNNumberForCompany(ConnectionString,CompanyName,glb_LocType,LocationName);
			return mCompanyInfo;
		}	
	
		/// <summary>
		/// Passes location, company and purpose to the Company_RSN_GetInfo stored procedure and
		/// returns its string result from AccessSP.
		/// </summary>
		public static string GetOnlyProperRSNNumber(string ConnectionString,string LocationName,string CompanyName,string ForWhat)
		{
			SqlCommand cmd=new SqlCommand();

			
			cmd.Parameters.Add("@loc_id",SqlDbType.VarChar,50);
			cmd.Parameters.Add("@company_name",SqlDbType.VarChar,50);
			cmd.Parameters.Add("@type",SqlDbType.VarChar,20);

			cmd.Parameters["@type"].Value=ForWhat;

			cmd.Parameters["@loc_id"].Value=LocationName;
			cmd.Parameters["@company_name"].Value=CompanyName;
			string DidWork=AccessSP.String_SP(ConnectionString,"Company_RSN_GetInfo",cmd);
			cmd.Dispose();
			cmd=null;
			
			return DidWork;

		
		}
		/// <summary>
		/// Type 2 looks up the location's main company and number in Company_MLoc; every other type
		/// reads the first Company row. When the names match, ignoring case, that row's faa value
		/// is returned; otherwise the number comes from Company_Profiles under that main company.
		/// With no row at all the result is "".
		/// </summary>
		public static string GetRSNNumberForCompany(string ConnectionString,string CompanyName,int LocType,string LocationName)
		{
			string rsn="";
			SqlCommand cmd=new SqlCommand();

			if (LocType==2)
			{
				cmd.Parameters.Add("@loc_name",LocationName);
				DataTable myDT=AccessSP.Manual_Query_DataSet(ConnectionString,"SELECT name, faa FROM Company_MLoc WHERE loc_name = @loc_name",cmd).Tables[0];
				if (myDT.Rows.Count > 0)
				{
					if (myDT.Rows[0][0].ToString().ToLower()==CompanyName.ToLower())
					{
						rsn=myDT.Rows[0][1].ToString();
					}
					else
					{
						rsn=GetFAA_ForSecondCompany(ConnectionString,myDT.Rows[0][0].ToString(),CompanyName);
					}
				}
				myDT.Dispose();
				myDT=null;
			}
			else
			{
				DataTable myDT2=AccessSP.Manual_Query_DataSet(ConnectionString,"SELECT name, faa FROM Company",cmd).Tables[0];
				if (myDT2.Rows.Count > 0)
				{
					if (myDT2.Rows[0][0].ToString().ToLower()==CompanyName.ToLower())
					{
						rsn=myDT2.Rows[0][1].ToString();
					}
					else
					{
						rsn=GetFAA_ForSecondCompany(ConnectionString,myDT2.Rows[0][0].ToString(),CompanyName);
					}
				}
				myDT2.Dispose();
				myDT2=null;
			}
			cmd.Dispose();
			cmd=null;
			return rsn;
		}
		/// <summary>
		/// Returns the faa of the first Company_Profiles row whose name and main company both
		/// match, or "" when none does.
		/// </summary>
		private static string GetFAA_ForSecondCompany(string ConnectionString,string MainCompany,string CompanyName)
		{
			string rsn="";
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@name",CompanyName);
			cmd.Parameters.Add("@main_comp",MainCompany);
			DataTable myDT=AccessSP.Manual_Query_DataSet(ConnectionString,"SELECT faa FROM Company_Profiles WHERE name = @name AND main_comp = @main_comp",cmd).Tables[0];
			cmd.Dispose();
			cmd=null;
			if (myDT.Rows.Count>0)
			{
				rsn=myDT.Rows[0][0].ToString();
			}
			myDT.Dispose();
			myDT=null;
			return rsn;
		}
		/// <summary>
		/// Returns the raw support_end of one row without checking use_support_end, unlike the
		/// Support_end property, and without the date-only trimming.
		/// </summary>
		public static string GetSupportExpirationDate(string ConnectionString)
		{
			string dt="";
			dt=AccessSP.Manual_Query_String(ConnectionString,"SELECT TOP 1 support_end FROM Company",null);
			return dt;
		}
		public static string GetAirportIdentifier(string ConnectionString)
		{
			SqlCommand cmd=new SqlCommand();

			string s=AccessSP.String_SP(ConnectionString,"Company_GetLocIDAccnt",cmd);

			cmd.Dispose();
			cmd=null;
			return s;
		}
		/// <summary>
		/// Loads the full row through Company_Select; the variant below asks a dedicated stored
		/// procedure for the name alone.
		/// </summary>
		public static string GetMainCompanyName(string ConnectionString)
		{
			CompanyInfo comp=new CompanyInfo(ConnectionString);
			comp.Load();
			return comp.CompanyName;
		}
		public static string GetMainCompanyName_FromSP(string ConnectionString)
		{
			SqlCommand cmd=new SqlCommand();
			string compName="";

			compName=AccessSP.String_SP(ConnectionString,"Company_GetMainName",cmd);

			cmd.Dispose();
			cmd=null;
			return compName;
		}

		/// <summary>
		/// Serializes the Company and Company_MLoc query results into one XML string and returns
		/// it; this method transmits nothing itself.
		/// </summary>
		public static string SendCompanyInformationToTelralixMedia(string ConnectionString)
		{
			string SQLin="SELECT * FROM Company; SELECT * FROM Company_MLoc";
			DataSet ds=AccessSP.Manual_Query_DataSet(ConnectionString,SQLin,null);
			System.IO.StringWriter sw=new System.IO.StringWriter();
			ds.WriteXml(sw);
			string FullXMLData=sw.ToString();
			ds.Dispose();
			ds=null;
			sw.Close();
			sw=null;
			return FullXMLData;
		}
		/// <summary>
		/// Cuts the text from the first opening EBisSerialInfo tag through the end of the first
		/// closing one. For example, an opening tag at index 10 and a closing tag at 200 give
		/// length 200-10+17 = 207. It reads that as a DataSet, creates the company row if needed,
		/// and copies the GeneralInfo values in.
		/// </summary>
		public static void UpdateSerialInformation(string ConnectionString,string FullXMLText)
		{
			int i=0;
			int i_end=0;
			int WhatLength=0;
			WhatLength="</EBisSerialInfo>".Length;
			i=FullXMLText.IndexOf("<EBisSerialInfo>");
			i_end=FullXMLText.IndexOf("</EBisSerialInfo>");
			if (i==-1 || i_end==-1)
			{
				throw new ApplicationException("The information selected is not a valid XML document.  Please retry after reselecting the data.");
			}
			FullXMLText=FullXMLText.Substring(i,i_end-i+WhatLength);
			DataSet FullDataSet=new DataSet();
			System.IO.StringReader sr=new System.IO.StringReader(FullXMLText);
			FullDataSet.ReadXml(sr);
			sr.Close();
			sr=null;
			CompanyInfo myComp=new CompanyInfo(ConnectionString);
			myComp.LoadInfo(true);
			DataRow dr=FullDataSet.Tables["GeneralInfo"].Rows[0];
			myComp.CompanyName=dr["name"].ToString();
			myComp.City=dr["city"].ToString();
			myComp.Serial=dr["serial"].ToString();
			myComp.Serial_MultipleCompanies=dr["extra_company"].ToString();
			myComp.Serial_OTC=dr["otc"].ToString();
			myComp.Serial_RepairOrder=dr["ro"].ToString();
			myComp.Serial_Scheduler=dr["sched"].ToString();
			myComp.Licensed=Convert.ToInt32(dr["licenses"]);
			myComp.Extra_Companies=Convert.ToInt32(dr["extra_comp"]);
            myComp.Serial_IntegrationLogging = dr["accounting"].ToString();
			myComp.Serial_TimeClock=dr["timeclock"].ToString();
			myComp.Serial_PartsLE=dr["parts_le"].ToString();
            myComp.Serial_ProX = dr["pro_x"].ToString();
            myComp.Serial_ProXL = dr["pro_xl"].ToString();
			// Indexing a missing column raises an exception, so older data without these columns
			// leaves the serials blank instead of failing the import.
			try
			{
				myComp.Serial_FingerPrint=dr["fingerprint"].ToString();
			}
			catch(Exception){myComp.Serial_FingerPrint="";}
			try
			{
				myComp.Serial_LineServices=dr["line_services"].ToString();
			}
			catch(Exception){myComp.Serial_LineServices="";}
			myComp.MLocCompanies=Convert.ToInt32(dr["pro_num"]);
			// Clearing first turns use_support_end off, so support end stays off if neither expiry
			// column gives a date. The newer expires_new column wins when present, and expires is
			// tried again if it fails.
			myComp.Support_end="";
			try
			{
				if (FullDataSet.Tables["GeneralInfo"].Columns.Contains("expires_new"))
				{
					myComp.Support_end=Convert.ToDateTime(dr["expires_new"]).ToShortDateString();
				}
				else
				{
					myComp.Support_end=Convert.ToDateTime(dr["expires"]).ToShortDateString();
				}
			}
			catch(Exception)
			{
				try
				{
					myComp.Support_end=Convert.ToDateTime(dr["expires"]).ToShortDateString();
				}
				catch(Exception){}
			}
			string greatplains="";
			try
			{
				greatplains=dr["gplains"].ToString();
				myComp.Serial_GreatPlains=greatplains;
			}
			catch(Exception){}
			// A filled name2 marks an extra company and saves its combined record with the main
			// name right away, before the main record is saved. It also overrides the
			// extra-company count read above with 1.
			if (dr["name2"].ToString()!="")
			{
				myComp.Extra_Companies=1;
				//:::combo of both companies
				Company_MCompanies cpmb1=new Company_MCompanies(ConnectionString);
				cpmb1.Load(dr["name"].ToString(),dr["name2"].ToString(),true);
				cpmb1.Serial=dr["name2_serial"].ToString();
				cpmb1.SaveInfo();
				cpmb1=null;
			}
			// The import sets names directly, so the rename spread to dependent tables is turned
			// off for this save.
			myComp.DoNotUpdateLocations_CompanyNames=true;
			myComp.SaveInfo();
			// Each ProXXL row updates the location record with the same city, or adds one. A blank
			// short ID is filled from the first 8 characters of the city with spaces removed; for
			// example, Lake View Park gives LakeView.
			if (FullDataSet.Tables.Count>1)
			{
				Company_MLocations MLocs1=new Company_MLocations(ConnectionString);
				for (int i2=0;i2<FullDataSet.Tables["ProXXL"].Rows.Count;i2++)
				{
					DataRow dr2=FullDataSet.Tables["ProXXL"].Rows[i2];
					MLocs1.Load_ByCity(dr2["city"].ToString());
					if (!MLocs1.DidFindRecord)
					{
						MLocs1.AddNew(dr2["city"].ToString());
					}
					MLocs1.Name=dr2["name"].ToString();
					MLocs1.City=dr2["city"].ToString();
					MLocs1.Serial=dr2["serial"].ToString();
					MLocs1.Serial_ExtraCompanies=dr2["extra_company"].ToString();
					if (MLocs1.Short_id=="")
					{
						MLocs1.Short_id=TextFuncs.Left(dr2["city"].ToString().Replace(" ",""),8);
					}
					if (MLocs1.Serial_ExtraCompanies!="")
					{
						MLocs1.Extra_Companies=1;
						//:::combo of both companies
						Company_MCompanies cpmb1=new Company_MCompanies(ConnectionString);
						cpmb1.Load(MLocs1.Loc_name,dr2["name2"].ToString(),true);
						cpmb1.Serial=dr2["name2_serial"].ToString();
						cpmb1.DoNotUpdateLocations_CompanyNames=true;
						cpmb1.SaveInfo();
						cpmb1=null;
					}
					MLocs1.DoNotUpdateLocations_CompanyNames=true;
					MLocs1.SaveInfo();
					dr2=null;
				}
				MLocs1.DisposeEverything();
				MLocs1=null;
			}
			myComp.DisposeEverything();
			myComp=null;
			FullDataSet.Dispose();
			FullDataSet=null;
		}
	}
}
