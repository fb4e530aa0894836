/*
 * Reads and writes one row of a per-section custom-field table, and maps between section enum
 * values, schema section names and table names. CustomFields_Record builds a SELECT against the
 * table chosen by CustomFields_GetTableNames and loads one row, keyed by numeric fid or by string
 * fstr. It adds a default row when none exists, lets callers edit fields through names whose first
 * letter gives the type, and writes changes back through the same adapter. CustomFields_GetForWhat
 * and CustomFields_GetEnum_FromForWhat translate between the enum and the names stored in
 * Custom_Schema, which CustomFields_Schema and GetField_Type query for field labels and
 * definitions.
 */
namespace LanraRel.Customize.Fields
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using System.Data.OleDb;

	/// <summary>
	///		Stores custom field information in a dataset.
	/// </summary>
	public class CustomFields_Record
	{
		// Events /////////////////////////////////////////////
		public event UpdatedRecord Updated_Record;
		/// <summary>
		/// Only one of the two events is raised per save: the string one when the record was loaded
		/// by fstr, the numeric one otherwise.
		/// </summary>
		public event UpdatedRecord_String Updated_Record_String;

		// Local Vars /////////////////////////////////////////
		string dbString;
		string strForWhat;
		/// <summary>
		/// Written into the loc_id column of any default row that ActualLoadInfo creates.
		/// </summary>
		string loc_id;
		/// <summary>
		/// Together with strVal, this holds the key of the last load, which UpdateDB passes to the
		/// matching event; strVal stays empty for loads by ID.
		/// </summary>
		long lngID;
		string strVal = "";
		LanraRel.Records.EBis_Sections myForWhat;

		/// <summary>
		/// Recreated on every load, so it always carries the SELECT for the most recent key;
		/// UpdateDB builds its insert and update commands from it.
		/// </summary>
		SqlDataAdapter da;			//for updates
		DataSet ds;
		// Functions /////////////////////////////////////////////////
		public CustomFields_Record(string ConnectionString, string LocationID, LanraRel.Records.EBis_Sections ForWhat)
		{
			dbString = ConnectionString;
			myForWhat = ForWhat;
			loc_id = LocationID;

			// Fill names the inner table CustomFields; the set holds no table until the first
			// LoadInfo call.
			ds = new DataSet("CustomFields");
		}
		/// <summary>
		/// After this call ds is null, so every other instance member that touches it throws
		/// NullReferenceException.
		/// </summary>
		public void DisposeEverything()
		{
			dbString = "";
			dbString = null;

			strForWhat = "";
			strForWhat = null;
			
			strVal = "";			
			strVal = null;

			ds.Dispose();
			ds = null;

			if (da != null)
			{
				da.Dispose();
				da = null;
			}
		}

		private string GenerateSQLStatement(long ID)
		{
			string strTable = CustomFields_GetTableNames.GetTableName(myForWhat);


			// The numeric key needs no quoting. Example: MasterParts with ID 42 gives SELECT *
			// FROM Custom_MParts WHERE fid = 42.
			string strQuery = "SELECT * FROM " + strTable + " WHERE fid = " + ID.ToString();

			return strQuery;
		}	
		private string GenerateSQLStatement(string fstr)
		{
			string strTable = CustomFields_GetTableNames.GetTableName(myForWhat);


			// Single quotes are doubled so the value stays inside the literal, e.g. O'Neil becomes
			// 'O''Neil'.
			string strQuery = "SELECT * FROM " + strTable + " WHERE fstr = '" + fstr.Replace("'","''") + "'";

			return strQuery;

		}

		public void LoadInfo(long ID)
		{
			// The empty string sends ActualLoadInfo down the fid path, so LoadInfo("") behaves
			// like LoadInfo(0).
			ActualLoadInfo(ID, "");
		}
		public void LoadInfo(string val)
		{
			ActualLoadInfo(0,val);
		}
		private void ActualLoadInfo(long ID, string val)
		{
			// Clearing and then accepting drops the previous rows without leaving them marked as
			// deleted, so a later UpdateDB does not try to delete them.
			if (ds.Tables.Count > 0)
			{
				ds.Clear();
				ds.AcceptChanges();
			}

			lngID = ID;
			strVal = val;

			// A non-empty val selects the fstr lookup; otherwise the numeric ID is used.
			if (val != "")
				da = new SqlDataAdapter(GenerateSQLStatement(val), dbString);
			else
				da = new SqlDataAdapter(GenerateSQLStatement(ID), dbString);

			da.Fill(ds, "CustomFields");
			// Rows just read are marked unchanged, so only later edits count as changes.
			ds.AcceptChanges();

			// When no row matches, a new row is built and left in the Added state, so HasChanges
			// becomes true and the next UpdateDB inserts it.
			if (ds.Tables[0].Rows.Count == 0)
			{
				//set it up, add a "result" row
				DataRow NewRow = ds.Tables[0].NewRow();
				if (val != "")
					NewRow["fstr"] = val;
				else
					NewRow["fid"] = ID;
				NewRow["loc_id"] = loc_id;

				// Columns before index 3 are skipped. The rest get type defaults: empty text, 0,
				// DBNull for dates and false. Columns of any other type are left unset.
				for (int i = 3; i < ds.Tables[0].Columns.Count; ++i)
				{
					switch (ds.Tables[0].Columns[i].DataType.ToString())
					{
						case "System.String":
							NewRow[ds.Tables[0].Columns[i].ColumnName.ToString()] = "";
							break;
						case "System.Double":
							NewRow[ds.Tables[0].Columns[i].ColumnName.ToString()] = 0;
							break;
						case "System.DateTime":
							NewRow[ds.Tables[0].Columns[i].ColumnName.ToString()] = DBNull.Value;
							break;
						case "System.Boolean":
							NewRow[ds.Tables[0].Columns[i].ColumnName.ToString()] = false;
							break;
					}									
				}

				ds.Tables[0].Rows.Add(NewRow);
			}
		}
		public int Columns
		{
			get
			{
				// Counts only the columns from index 3 onward, matching the loop in
				// ActualLoadInfo; a table of 8 columns reports 5. Throws before the first load,
				// since no table exists yet.
				return ds.Tables[0].Columns.Count - 3;
			}
		}
		public void UpdateFieldValue_FromFieldName(string FieldName, string NewVal)
		{			
			string sc = FieldName;
			// The first character of the name picks the conversion and is case-sensitive, so a
			// name starting with any other letter changes nothing. An empty name makes Substring
			// throw.
			switch (sc.Substring(0,1))
			{
				case "s":		//string
				{
					// Text longer than 49 characters keeps only its first 49, e.g. a 60-character
					// value loses its last 11.
					if (NewVal.Length > 49)
						NewVal = NewVal.Substring(0,49);

					ds.Tables[0].Rows[0][sc] = NewVal;
					break;
				}
				case "n":		//numeric
				{
					// Text that fails the numeric check, or fails conversion, is ignored and the
					// old value stays.
					try
					{								
						if (CalvaTia.Records.BaseRecord.IsValue_Numeric(NewVal))	
							ds.Tables[0].Rows[0][sc] = Convert.ToDouble(NewVal);
					}
					catch (Exception)
					{
					}					
					break;
				}
				case "d":		//date
				{
					LanraRel.Records.LoadSaveDate.SetDate(ds,0,sc,NewVal);
					break;				
				}
				case "b":		//boolean
				{
					// Only the exact text True gives true; lower-case true or any other text
					// stores false.
					if (NewVal == "True")
						ds.Tables[0].Rows[0][sc] = true;
					else
						ds.Tables[0].Rows[0][sc] = false;

					break;
				}
			}
		}
		public void UpdateFieldValue(string TextBoxName, string NewVal)
		{
			// Control prefixes are stripped to get the column name, e.g. txtsColor gives sColor
			// and chkbActive gives bActive. Replace removes every occurrence, not just a leading
			// one.
			string FieldName = TextBoxName.Replace("txt","").Replace("c1Date","").Replace("c1Num","");
			FieldName = FieldName.Replace("chk","");

			UpdateFieldValue_FromFieldName(FieldName, NewVal);
		}
		public void UpdateDB()
		{
			try
			{
				// GetChanges returns null when nothing changed; in that case no database call is
				// made and no event fires.
				DataSet cs = ds.GetChanges();
				if (cs != null)
				{
					// The builder attaches to da and derives insert, update and delete commands
					// from its SELECT, so a load must have set da first.
					SqlCommandBuilder cb = new SqlCommandBuilder(da);
					da.Update(ds, "CustomFields");
					ds.AcceptChanges();

					try
					{
						// If no handler is attached, the event field is null and invoking it
						// throws NullReferenceException. That exception is caught, so a save that
						// succeeded is not reported as failed.
						if (strVal != "")
							Updated_Record_String(strVal);
						else
							Updated_Record(lngID);
					}
					catch (NullReferenceException)
					{
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
		public bool DoesDataSet_HaveChanges()
		{
			return ds.HasChanges();
		}

		public string GetValue(string TextBoxName)
		{
			string FieldName = TextBoxName.Replace("txt","").Replace("c1Date","").Replace("c1Num","");
			FieldName = FieldName.Replace("chk","");

			return GetValue_FromField(FieldName);
		}
		public string GetValue_FromField(string FieldName)
		{
			// Only this date check ignores case; other names are used as given to index the
			// column.
			if (FieldName.ToLower().Substring(0,1) == "d")		//date field
			{	
				return GetValue_FromDateField(FieldName);
			}
			else
			{
				// Row 0 exists after any load, because ActualLoadInfo adds a default row when none
				// matched; DBNull becomes an empty string.
				return ds.Tables[0].Rows[0][FieldName].ToString();
			}
		}
		private string GetValue_FromDateField(string FieldName)
		{			
			return LanraRel.Records.LoadSaveDate.GetDate(ds,0,FieldName);
		}

		public static string GetField_Type(string ConnectionString, string FieldName, LanraRel.Records.EBis_Sections ForWhat)
		{			
			return GetField_Type(ConnectionString, FieldName, CustomFields_GetForWhat.GetForWhat(ForWhat));
		}
		/// <summary>
		/// Returns the first character of field_def for the matching schema row, or an empty string
		/// when no row matches. Null arguments are sent as empty strings.
		/// </summary>
		public static string GetField_Type(string ConnectionString, string FieldName, string ForWhat)  //returns S,N,D
		{
			string RetVal = "";

			SqlConnection conn = new SqlConnection(ConnectionString);
			conn.Open();

			SqlCommand comm = new SqlCommand("SELECT field_def FROM Custom_Schema WHERE name = @name AND field_label = @label",conn);
			comm.Parameters.AddWithValue("@name", ForWhat ?? "");
			comm.Parameters.AddWithValue("@label", FieldName ?? "");
			SqlDataReader rdr = comm.ExecuteReader();
			// When no row came back, Read returns false and GetString throws
			// InvalidOperationException, which is caught below to give an empty result.
			rdr.Read();
			
			try
			{
				RetVal = rdr.GetString(0);
				RetVal = RetVal.Substring(0,1);
			}
			catch (InvalidOperationException)
			{
				RetVal = "";
			}
			rdr.Close();

			conn.Close();
			conn.Dispose();
			comm.Dispose();

			return RetVal;
		}
		public string GetActualColumnName(int index)
		{
			// The index counts all columns, including the three that Columns leaves out.
			return ds.Tables[0].Columns[index].ToString();
		}
	}		
	/// <summary>
	///		Returns the appropriate table name for Custom Fields For Each Section.
	/// </summary>
	public class CustomFields_GetTableNames
	{
		public CustomFields_GetTableNames()
		{
		}
		/// <summary>
		/// Custom report sections share the tables of their base sections; any section not listed
		/// gives an empty string.
		/// </summary>
		public static string GetTableName(LanraRel.Records.EBis_Sections myType)
		{
			switch(myType)
			{
				case LanraRel.Records.EBis_Sections.MasterVendors:
					return "Custom_Vendors";
				case LanraRel.Records.EBis_Sections.MasterParts:
					return "Custom_MParts";
				case LanraRel.Records.EBis_Sections.Rotables:
					return "Custom_Rotables";
				case LanraRel.Records.EBis_Sections.Tools:
					return "Custom_Tools";
				case LanraRel.Records.EBis_Sections.Customers:
					return "Custom_Customers";
				case LanraRel.Records.EBis_Sections.Aircraft_Maintenance:
					return "Custom_Maintenance";
				//custom reports
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_General:
					return "Custom_Customers";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General:
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_Stock:
					return "Custom_MParts";
				default:
					return "";
			}
		}
	}
	/// <summary>
	///		Returns Schema section name.
	/// </summary>
	public class CustomFields_GetForWhat
	{
		public CustomFields_GetForWhat()
		{
		}
		/// <summary>
		/// These strings are the name values used to query Custom_Schema by GetField_Type and
		/// CustomFields_Schema.LoadInfo; sections not listed give an empty string.
		/// </summary>
		public static string GetForWhat(LanraRel.Records.EBis_Sections ForWhat)
		{
			switch(ForWhat)
			{
				case LanraRel.Records.EBis_Sections.MasterVendors:
					return "Vendors";
				case LanraRel.Records.EBis_Sections.Tools:
					return "Tools";
				case LanraRel.Records.EBis_Sections.Customers:
					return "Customers";
				case LanraRel.Records.EBis_Sections.MasterParts:
					return "Master Parts";
				case LanraRel.Records.EBis_Sections.Aircraft_Maintenance:
					return "Maintenance";
				case LanraRel.Records.EBis_Sections.Rotables:
					return "Master Parts (Rotables)";
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_General:
					return "Customers (General)";
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_Aircraft:
					return "Customers (Aircraft)";
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_OTC:
					return "Customers (OTC)";
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_Maintenance:
					return "Customers (Maintenance)";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General:
					return "Master Parts (General)";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_Stock:
					return "Master Parts (Stock)";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_History:
					return "Master Parts (History)";
				case LanraRel.Records.EBis_Sections.CustomReports_OTC_Totals:
					return "OTC Totals";
				case LanraRel.Records.EBis_Sections.CustomReports_PO_Totals:
					return "P/O Totals";
				default:
					return "";
			}
		}
		/// <summary>
		/// Maps only five tables back to section names; Custom_Maintenance and unknown names give
		/// an empty string.
		/// </summary>
		public static string GetCustomFieldsSection(string CustomFieldTable)
		{
			switch(CustomFieldTable)
			{
				case "Custom_Vendors":
					return "Vendors";
				case "Custom_Customers":
					return "Customers";
				case "Custom_Tools":
					return "Tools";
				case "Custom_MParts":
					return "Master Parts";
				case "Custom_Rotables":
					return "Master Parts (Rotables)";
				default:
					return "";
			}			
		}
	}
	/// <summary>
	///		Returns Custom Fields Enumeration value from a string "name" (E.G. "Master Parts")
	/// </summary>
	public class CustomFields_GetEnum_FromForWhat
	{
		public CustomFields_GetEnum_FromForWhat()
		{
		}
		public static LanraRel.Records.EBis_Sections GetEnum(string ForWhat)
		{
			// Matching ignores case and covers every name GetForWhat produces, so converting a
			// section to a string and back returns the same section. Unknown names give None, and
			// a null name throws.
			switch (ForWhat.ToLower())
			{
				//Original Entries First Off
				case "master parts":
					return LanraRel.Records.EBis_Sections.MasterParts;
				case "vendors":
					return LanraRel.Records.EBis_Sections.MasterVendors;
				case "tools":
					return LanraRel.Records.EBis_Sections.Tools;
				case "maintenance":
					return LanraRel.Records.EBis_Sections.Aircraft_Maintenance;
				case "customers":
					return LanraRel.Records.EBis_Sections.Customers;
				case "master parts (rotables)":
					return LanraRel.Records.EBis_Sections.Rotables;
				case "customers (general)":
					return LanraRel.Records.EBis_Sections.CustomReports_Customers_General;
				case "customers (aircraft)":
					return LanraRel.Records.EBis_Sections.CustomReports_Customers_Aircraft;
				case "customers (otc)":
					return LanraRel.Records.EBis_Sections.CustomReports_Customers_OTC;
				case "customers (maintenance)":
					return LanraRel.Records.EBis_Sections.CustomReports_Customers_Maintenance;
				case "master parts (general)":
					return LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General;
				case "master parts (stock)":
					return LanraRel.Records.EBis_Sections.CustomReports_MasterParts_Stock;
				case "master parts (history)":
					return LanraRel.Records.EBis_Sections.CustomReports_MasterParts_History;
				case "otc totals":
					return LanraRel.Records.EBis_Sections.CustomReports_OTC_Totals;
				case "p/o totals":
					return LanraRel.Records.EBis_Sections.CustomReports_PO_Totals;
				default:
					return LanraRel.Records.EBis_Sections.None;
			}
		}			
	}
	/// <summary>
	///		Returns main table of string custom_mparts, enumeration masterparts or schema section master parts.
	/// </summary>
	public class CustomFields_GetMainTable
	{
		public CustomFields_GetMainTable()
		{
		}
		/// <summary>
		/// Several report sections share MParts or Customers as their main table; unlisted
		/// sections, None included, give an empty string.
		/// </summary>
		public static string GetMainTable(LanraRel.Records.EBis_Sections section)
		{
			switch (section)
			{
				case LanraRel.Records.EBis_Sections.MasterVendors:
					return "Vendors";
				case LanraRel.Records.EBis_Sections.MasterParts:
					return "MParts";
				case LanraRel.Records.EBis_Sections.Rotables:
					return "MParts_Rotables_Record";
				case LanraRel.Records.EBis_Sections.Tools:
					return "Tools";
				case LanraRel.Records.EBis_Sections.Customers:
					return "Customers";
				case LanraRel.Records.EBis_Sections.Aircraft_Maintenance:
					return "Aircraft_Maint";
				//custom reports
				case LanraRel.Records.EBis_Sections.CustomReports_Customers_General:
					return "Customers";
				case LanraRel.Records.EBis_Sections.CustomReports_OTC_Totals:
					return "Customers_Totals_OTC";
				case LanraRel.Records.EBis_Sections.CustomReports_PO_Totals:
					return "PO_Totals";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_History:
					return "MParts_History";
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General:
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_Stock:
					return "MParts";
				default:
					return "";
			}		
		
		}
		public static string GetMainTable(string section)
		{
			// The name goes through GetEnum first, so an unknown name becomes None and yields an
			// empty string.
			return GetMainTable(CustomFields_GetEnum_FromForWhat.GetEnum(section));
		}
	}
	/// <summary>
	///		Returns custom fields table of string custom_mparts, enumeration masterparts or schema section master parts.
	/// </summary>
	public class CustomFields_GetCustomTable
	{
		public CustomFields_GetCustomTable()
		{
		}
		public static string GetCustomTable(LanraRel.Records.EBis_Sections section)
		{
			return CustomFields_GetTableNames.GetTableName(section);
		}

		public static string GetCustomTable(string section)
		{
			return GetCustomTable(CustomFields_GetEnum_FromForWhat.GetEnum(section));
		}
	}

	/// <summary>
	///		Returns information for the Custom_Schema table.
	/// </summary>
	public class CustomFields_Schema
	{
		string dbString;
		string strForWhat;
		DataSet ds;

		public CustomFields_Schema(string ConnectionString, LanraRel.Records.EBis_Sections ForWhat)
		{
			dbString = ConnectionString;
			// The section is stored as its schema name, which LoadInfo sends to the stored
			// procedure.
			strForWhat = CustomFields_GetForWhat.GetForWhat(ForWhat);
		}

		public void LoadInfo()
		{
			// Each call builds a fresh data set from the CustomFields_GetAll procedure. ds is null
			// until then, so every other member needs this call first.
			SqlDataAdapter da = new SqlDataAdapter("CustomFields_GetAll", dbString);
			da.SelectCommand.CommandText = "CustomFields_GetAll";
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			da.SelectCommand.Parameters.Add("@name", SqlDbType.NVarChar, 25,"name");
			da.SelectCommand.Parameters["@name"].Value = strForWhat;

			ds = new DataSet();
			da.Fill(ds);
		}

		public string GetFieldName(int index)
		{
			return ds.Tables[0].Rows[index]["field_label"].ToString();
		}
		public string GetFieldDef(string fieldname)
		{
			string RetVal = "";
			// Linear search with a case-insensitive label compare; setting i to the row count ends
			// the loop at the first match. Returns an empty string when no label matches.
			for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
			{
				if (ds.Tables[0].Rows[i]["field_label"].ToString().ToLower()
					== fieldname.ToLower())
				{
					RetVal = ds.Tables[0].Rows[i]["field_def"].ToString();
					i = ds.Tables[0].Rows.Count;
				}
			}

			return RetVal;
		}
		public string GetFieldDef(int index)
		{
			return ds.Tables[0].Rows[index]["field_def"].ToString();
		}
		public string GetFieldType(string fieldname)
		{
			string RetVal = GetFieldDef(fieldname);
			// An empty definition, which GetFieldDef returns for an unknown label, makes Substring
			// in GetType throw ArgumentOutOfRangeException.
			return GetType(RetVal);
		}
		public string GetFieldType(int index)
		{
			return GetType(ds.Tables[0].Rows[index]["field_def"].ToString());
		}
		private string GetType(string fielddef)
		{
			// Only lower-case s, n, d and b are recognised; any other first character falls
			// through to string.
			string RetVal = fielddef.Substring(0,1);
			switch (RetVal)	
			{
				case "s":
				{
					return "string";
				}
				case "n":
				{
					return "double";
				}
				case "d":
				{
					return "date";
				}
				case "b":
				{
					return "boolean";
				}
			}

			return "string";
		}

		public int Count
		{
			get
			{
				return ds.Tables[0].Rows.Count;
			}
		}

		public bool Maintenance_IsSingle(int index)
		{
			// Convert.ToBoolean throws InvalidCastException when the column holds DBNull; the same
			// holds for the three flags below.
			return Convert.ToBoolean(ds.Tables[0].Rows[index]["maint_single"]);
		}
		public bool Maintenance_IsTwin(int index)
		{
			return Convert.ToBoolean(ds.Tables[0].Rows[index]["maint_twin"]);
		}
		public bool Maintenance_IsTurbine(int index)
		{
			return Convert.ToBoolean(ds.Tables[0].Rows[index]["maint_turb"]);
		}
		public bool Maintenance_IsJet(int index)
		{
			return Convert.ToBoolean(ds.Tables[0].Rows[index]["maint_jet"]);
		}
		public AircraftMaintenanceType Maintenance_NumberType(int index)
		{
			// Stored code 1 means TimeAdd and 2 means CycleAdd; any other number gives None.
			// DBNull in the column makes Convert.ToInt32 throw.
			int val = Convert.ToInt32(ds.Tables[0].Rows[index]["maint_type"]);

			switch (val)
			{
				case 1:
				{
					return AircraftMaintenanceType.TimeAdd;
				}
				case 2:
				{
					return AircraftMaintenanceType.CycleAdd;
				}
				default:
				{
					return AircraftMaintenanceType.None;
				}
			}
		}
	}
}
