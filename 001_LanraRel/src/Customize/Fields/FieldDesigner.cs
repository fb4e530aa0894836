/*
 * Manages user-defined custom fields for one record section. Each field is a real column in a
 * per-section custom table, named by a type letter plus a number such as "n3", with a
 * Custom_Schema row that maps the column to a display label. An instance is bound to a section by
 * the three-argument constructor or by ForWhat_Set, which set both the schema name (strForWhat)
 * and the enum used to look up the custom table name. LoadItem fills the current id, column and
 * label that RenameField, Update and DeleteField then act on, and AddNewField leaves the field it
 * creates loaded. Static helpers read labels and maintenance-only settings (engine kinds and
 * update type) directly from Custom_Schema.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LanraRel.Customize.Fields
{
	public class CustomFields_Designer
	{
		/************************
		* For custom fields...
		*************************/
		private string dbString;
		private string strUsername;
		//
		private string strForWhat = "";
		//
		private long lngCurrentID;
		/// <summary>
		/// State of the loaded field: lngCurrentID (0 means nothing is loaded), its column name and
		/// its label. LoadItem and AddNewField set it, and ClearLoadedItem resets it.
		/// </summary>
		private string strCurrent_FieldDef = "";
		private string strCurrent_FieldLabel = "";
		//
		LanraRel.Records.EBis_Sections enumSection;
		//
		public CustomFields_Designer(string ConnectionString, string UserName, LanraRel.Records.EBis_Sections ForWhat)
		{
			dbString = ConnectionString;
			strUsername = UserName;

			// GetForWhat turns the section enum into the name used as @name in Custom_Schema,
			// ListProfiles and the procedures. enumSection is kept so CustomFields_GetTableNames
			// can find the custom table.
			strForWhat = CustomFields_GetForWhat.GetForWhat(ForWhat);
			enumSection = ForWhat;
		}
		/// <summary>
		/// Leaves strForWhat empty and enumSection at its default value, so listing, loading and
		/// adding use an empty name until ForWhat_Set is called.
		/// </summary>
		public CustomFields_Designer(string ConnectionString, string UserName)
		{
			dbString = ConnectionString;
			strUsername = UserName;
			strForWhat = "";
		}
		public string ForWhat
		{
			get
			{
				return strForWhat;
			}
		}
		/// <summary>
		/// Rebinds to another section without clearing the loaded field, so a later Update still
		/// uses the id loaded under the previous section.
		/// </summary>
		public void ForWhat_Set(LanraRel.Records.EBis_Sections ForWhat)
		{
			strForWhat = CustomFields_GetForWhat.GetForWhat(ForWhat);
			enumSection = ForWhat;
		}
		//
		#region "List"
		public ArrayList ListAllFields()
		{
			//Returns the labels of the defined custom fields...
			ArrayList AL_1 = new ArrayList();
			// Opens a connection of its own for the call. The first column of each row from the
			// procedure is read as a label string, in the order the rows arrive.
			SqlConnection db_con = new SqlConnection(dbString);
			db_con.Open();
			SqlCommand cmd;
			SqlDataReader dr;
			
			cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = db_con;
			cmd.CommandText = "CustomFields_ListField";
			// The fourth argument is a source-column name that only data adapters use; here the
			// value is assigned directly on the next line.
			cmd.Parameters.Add("@name", SqlDbType.NVarChar, 25, "name");
			cmd.Parameters["@name"].Value = strForWhat;
			//
			dr = cmd.ExecuteReader();
			while( dr.Read() )
			{
				AL_1.Add(dr.GetString(0));
			}
			dr.Close();
			//
			db_con.Close();
			db_con.Dispose();
			//
			return AL_1;
		}
		#endregion
		#region "Loading/Saving"
		private void ClearLoadedItem()
		{
			strCurrent_FieldDef = "";
			strCurrent_FieldLabel = "";
			lngCurrentID = 0;
		}
		public void LoadItem(string FieldName)
		{
			// Clears the previous field first, so a failed load never leaves the old id paired
			// with the new name.
			ClearLoadedItem();

			SqlConnection db_con = new SqlConnection(dbString);
			db_con.Open();
			SqlCommand cmd;
			SqlDataReader dr;
			
			cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = db_con;
			cmd.CommandText = "CustomFields_GetItem";
			cmd.Parameters.Add("@name", SqlDbType.NVarChar, 25, "name");
			cmd.Parameters["@name"].Value = strForWhat;
			cmd.Parameters.Add("@field_name", SqlDbType.NVarChar, 25, "field_name");
			cmd.Parameters["@field_name"].Value = FieldName;
			//
			dr = cmd.ExecuteReader();
			// If no row matches, Read returns false and GetInt64 throws. Any failure reading id,
			// column name and label (columns 0, 1 and 2) surfaces as ApplicationException "db100".
			try 
			{
				dr.Read();
				lngCurrentID = dr.GetInt64(0);
				strCurrent_FieldDef = dr.GetString(1);
				strCurrent_FieldLabel = dr.GetString(2);
			}
			catch
			{
				throw new System.ApplicationException("db100");
			}
			dr.Close();
			db_con.Close();
			db_con.Dispose();
			//
		}
		public string FieldName
		{
			get
			{
				return strCurrent_FieldLabel;
			}
			set
			{
				// Trims the label, so " Cost " is stored as "Cost".
				strCurrent_FieldLabel = value.Trim();
			}
		}
		public void RenameField(string NewFieldName)
		{
			// Saves the label before the setter overwrites it, so ActualUpdate can find the
			// ListProfiles rows that still use the old label.
			string OldFieldName = strCurrent_FieldLabel;

			this.FieldName = NewFieldName;
			this.ActualUpdate(true, OldFieldName);

		}
		public string FieldDefinition
		{
			get
			{
				return strCurrent_FieldDef;
			}
			set
			{
				// Trims the column name, which DeleteField later pastes into ALTER TABLE.
				strCurrent_FieldDef = value.Trim();
			}
		}
		public void Update()
		{
			// Saves only the label and leaves ListProfiles alone, because no old name is passed.
			this.ActualUpdate(false, "");
		}
		private void ActualUpdate(bool UpdateCustomLists, string OldFieldName)
		{
			// Does nothing when no field is loaded (id 0), so calling Update or RenameField before
			// LoadItem or AddNewField has no effect.
			if(lngCurrentID > 0)
			{
				SqlConnection db_con = new SqlConnection(dbString);
				db_con.Open();
			
				SqlCommand cmd;
				int i;
				//

				cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Connection = db_con;
				cmd.CommandText = "CustomFields_UpdateItem";
				cmd.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
				cmd.Parameters["@id"].Value = lngCurrentID;
				//
				cmd.Parameters.Add("@field_name", SqlDbType.NVarChar, 25, "field_name");
				// Only the id and the new label are sent; the physical column keeps its name.
				cmd.Parameters["@field_name"].Value = this.FieldName;
				i = cmd.ExecuteNonQuery();
				// If the update affects no rows, it is reported as ApplicationException "db102"
				// and ListProfiles are not touched.
				if(i == 0)
				{
					throw new System.ApplicationException("db102");
				}
				else
				{
					//Check if we should also update the list profiles...
					if(UpdateCustomLists == true)
					{
						if(OldFieldName != "")
						{
							//
							cmd.Parameters.Clear();
							cmd.CommandType = CommandType.Text;
							cmd.CommandText = "UPDATE ListProfiles SET fieldname = @new_fieldname WHERE fieldname = @old_fieldname AND name = @name";
							cmd.Parameters.AddWithValue("@new_fieldname", this.FieldName);
							cmd.Parameters.AddWithValue("@old_fieldname", OldFieldName);
							cmd.Parameters.AddWithValue("@name", strForWhat);
							cmd.ExecuteNonQuery();
							//
						}
					}
				}

				db_con.Close();
				db_con.Dispose();
			}
		}
		public void DeleteField(string FieldName)
		{
			try
			{
				// LoadItem supplies the id and column name used below. For an unknown name it
				// throws "db100", which the outer catch ignores, so nothing is deleted.
				this.LoadItem(FieldName);
				////////////////

				int i;
				SqlConnection db_con = new SqlConnection(dbString);
				SqlCommand cmd = new SqlCommand();
			
				cmd.Connection = db_con;

				db_con.Open() ;
				//
				//First and foremost we have to drop the column in the appropriate custom table...
				string TableName = CustomFields_GetTableNames.GetTableName(enumSection);
				// Identifiers can't be SQL parameters, so the table and column names are joined
				// into the text. The column is dropped before its schema row is deleted.
				string strSql = "ALTER TABLE " + TableName + " DROP COLUMN " + this.FieldDefinition;
				//
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = strSql;
				//
				i = cmd.ExecuteNonQuery();
				//
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "CustomFields_DeleteItem";
				cmd.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
				cmd.Parameters["@id"].Value = lngCurrentID;
				
				// The cleanup below runs only if the schema row was actually deleted (i > 0).
				i = cmd.ExecuteNonQuery();
				//
				
				if(i > 0)
				{
					//
					cmd.Parameters.Clear();
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = "DELETE FROM ListProfiles WHERE name = @name AND fieldname = @fieldname";
					cmd.Parameters.AddWithValue("@name", strForWhat);
					cmd.Parameters.AddWithValue("@fieldname", FieldName);
					//
					i = cmd.ExecuteNonQuery();
					//
					string OldFieldName = FieldName;
					//
					cmd.Parameters.Clear();
					cmd.CommandType = CommandType.Text;
					// Removes custom report columns with this label, limited to reports whose
					// overview row (found through fid) belongs to this section.
					cmd.CommandText = "DELETE FROM Custom_Reports WHERE (SELECT custom_reports_overview.name FROM Custom_Reports_Overview WHERE custom_reports_overview.id = custom_reports.fid) = @name AND custom_reports.fieldname = @fieldname AND custom_reports.is_custom = 1";
					cmd.Parameters.AddWithValue("@fieldname", OldFieldName);
					cmd.Parameters.AddWithValue("@name", strForWhat);
					//
					i = cmd.ExecuteNonQuery();
					//
					cmd.Parameters.Clear();
					cmd.CommandType = CommandType.Text;
					// One parameter set serves all three statements below. Each one clears and
					// disables a sort slot (1, 2 or 3) that sorted on the deleted label.
					cmd.Parameters.AddWithValue("@name", strForWhat);
					cmd.Parameters.AddWithValue("@fieldname", OldFieldName);
					//
					cmd.CommandText = "UPDATE Custom_Reports_Overview SET sort1_field = '', sort1_use = 0 WHERE name = @name AND sort1_field = @fieldname";
					//
					i = cmd.ExecuteNonQuery();
					//
					cmd.CommandText = "UPDATE Custom_Reports_Overview SET sort2_field = '', sort2_use = 0 WHERE name = @name AND sort2_field = @fieldname";
					//
					i = cmd.ExecuteNonQuery();
					//
					cmd.CommandText = "UPDATE Custom_Reports_Overview SET sort3_field = '', sort3_use = 0 WHERE name = @name AND sort3_field = @fieldname";
					//
					i = cmd.ExecuteNonQuery();
					//
				}
				
				// Reached only when every statement succeeded. An SqlException skips this line and
				// the loaded field stays in place.
				ClearLoadedItem();
				//
				cmd.Dispose();
				db_con.Close();
				db_con.Dispose();

				////////////////
			}
			catch(System.ApplicationException)
			{
			}
			catch(System.Data.SqlClient.SqlException)
			{
			}
		}
		/// <summary>
		/// Empties the section's custom table and rebuilds it. It drops the foreign key and the
		/// table, purges the section's custom list profiles, recreates the table with key columns
		/// only, re-adds the foreign key and deletes every Custom_Schema row for the section. Each
		/// DDL step ignores SqlException, so a missing table or constraint does not stop later
		/// steps. The profile purge is not wrapped and can throw.
		/// </summary>
		public void RecreateCustomTable()
		{
			string strSql;

			//
			string TableName = CustomFields_GetTableNames.GetTableName(enumSection);
			//
			SqlConnection db_con = new SqlConnection(dbString);
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.Connection = db_con;
			db_con.Open() ;
			//
			/*********************
			 * Delete custom table if is exists
			 * **/
			try
			{
				// A missing constraint raises SqlException, which is ignored here.
				strSql = "ALTER TABLE " + TableName + " DROP CONSTRAINT FK_" + TableName.ToUpper();
				cmd.CommandText = strSql;
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException)
			{
				//no need to display anything just yet
			}
			try
			{
				strSql = "DROP TABLE " + TableName;
				cmd.CommandText = strSql;
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException)
			{
				//no need to display anything just yet
			}
			/*********************
			 * Purge list profiles related to this table
			 * **/
			SqlCommand cmd2 = new SqlCommand();
			cmd2.CommandType = CommandType.Text;
			cmd2.Connection = db_con;
			// is_custom = 1 limits the purge to profile entries for custom fields, so entries for
			// built-in columns survive.
			string strSQLExecute =  "DELETE FROM ListProfiles WHERE name = @name AND is_custom = 1";
			cmd2.CommandText = strSQLExecute;
			cmd2.Parameters.AddWithValue("@name", strForWhat);
			cmd2.ExecuteNonQuery();
			/********************
			 * Create the appropriate custom table
			 * */
			try
			{
				// Custom_MParts links to its main table through a string key fstr, which
				// references part_number. Every other custom table links through a bigint fid that
				// references id.
				if(TableName == "Custom_MParts")
				{
					strSql = "CREATE TABLE " + TableName + " (id bigint IDENTITY CONSTRAINT PK" + TableName + " PRIMARY KEY, fstr nvarchar(50), loc_id nvarchar(50))";
				}
				else
				{
					strSql = "CREATE TABLE " + TableName + " (id bigint IDENTITY CONSTRAINT PK" + TableName + " PRIMARY KEY, fid bigint, loc_id nvarchar(50))";
				}
				cmd.CommandText = strSql;
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException)
			{
				//no need to display anything just yet
			}
			try
			{
				if(TableName == "Custom_MParts")
				{
					strSql = "ALTER TABLE " + TableName + " ADD CONSTRAINT FK_" + TableName + " FOREIGN KEY (fstr) REFERENCES " + strForWhat + "(part_number) ON UPDATE CASCADE ON DELETE CASCADE" ;
				}
				else
				{
					// strForWhat is used as the main table's name here, so the cascade ties custom
					// rows to the section's records.
					strSql = "ALTER TABLE " + TableName + " ADD CONSTRAINT FK_" + TableName + " FOREIGN KEY (fid) REFERENCES " + strForWhat + "(id) ON UPDATE CASCADE ON DELETE CASCADE" ;
				}
				cmd.CommandText = strSql;
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException)
			{
				//no need to display anything just yet
			}
			/********************
			 * Delete items in schema
			 * */
			try
			{
				// Every schema row for the section goes, since none of its columns exist after the
				// rebuild.
				strSql = "DELETE FROM Custom_Schema WHERE name = @name";

				cmd.CommandText = strSql;
				cmd.Parameters.AddWithValue("@name", strForWhat);
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException)
			{
				//no need to display anything just yet
			}
			//
			
			
			cmd.Dispose();
			db_con.Close();
			db_con.Dispose();
		}
		#endregion
		#region "Adding New"
		public void AddNewField(string FieldName, int FieldType)
		{
			// Leaves all engine kinds off and passes AircraftMaintenanceType.None, which is stored
			// as 0 for maintenance fields.
			this.AddNewField(FieldName, FieldType, false, false, false, false, AircraftMaintenanceType.None);
		}
		/// <summary>
		/// Adds a column to the section's custom table, registers it in Custom_Schema and leaves it
		/// as the loaded field.
		/// </summary>
		public void AddNewField(string FieldName, int FieldType, bool IsSingle, bool IsTwin, bool IsTurbine,
			bool IsJet, AircraftMaintenanceType type)
		{
			string strChar = "";
			string strCol = "";
			string strDef;
			long lngNewID = 0;
			//
			string TableName = CustomFields_GetTableNames.GetTableName(this.enumSection);
			//
			// set up the correct format and type..
			switch (FieldType)
			{
				// FieldType chooses prefix and SQL type: 2 gives "n"/FLOAT, 3 gives "d"/DATETIME,
				// 4 gives "b"/bit, and any other value gives "s"/nvarchar(50).
				case 2:		//numeric
					strChar = "n";
					strDef = "FLOAT";
					break;
				case 3:		//date
					strChar = "d";
					strDef = "DATETIME";
					break;
				case 4:		//boolean
					strChar = "b";
					strDef = "bit";
					break;
				default:	//string
					strChar = "s";
					strDef = "nvarchar(50)";
					break;
			}
			//Handle adding field def such as 'n3'
			SqlConnection db_con = new SqlConnection(dbString);
			SqlCommand cmd = new SqlCommand();

			db_con.Open();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = db_con;
			// The first column returned is read as the last number already used for this prefix in
			// this section.
			cmd.CommandText = "CustomFields_LastField";
			cmd.Parameters.Add("@name", SqlDbType.NVarChar, 25, "name");
			cmd.Parameters["@name"].Value = strForWhat;
			cmd.Parameters.Add("@field_char", SqlDbType.NVarChar, 25, "field_char");
			cmd.Parameters["@field_char"].Value = strChar;
			SqlDataReader dr = cmd.ExecuteReader();
			int lngLastNum = 0;
			//see if there are any existing/in use first...
			try
			{
				// When no row comes back, Read returns false and GetInt32 throws
				// InvalidOperationException, which is caught and counted as 0.
				dr.Read();
				lngLastNum = dr.GetInt32(0);
			}
			catch(System.InvalidOperationException)
			{
				lngLastNum = 0;
			}
			dr.Close();
			cmd.Dispose();
			// Prepare for new custom table structure field
			lngLastNum++;
			// Example: prefix "n" with last number 2 gives column "n3". With no earlier "n" column
			// it gives "n1".
			strCol = strChar.ToString() + lngLastNum.ToString();
			// create the field in the basic table
			string strSql = "ALTER TABLE " + TableName + " ADD " + strCol + " " + strDef;
			//
			SqlCommand cmd2 = new SqlCommand();
			cmd2.CommandType = CommandType.Text;
			cmd2.Connection = db_con;
			// Runs on the same connection as the lookup, which is why the reader was closed before
			// this command.
			cmd2.CommandText = strSql;
			cmd2.ExecuteNonQuery();
			cmd2.Dispose();
			// store Custom_Schema reference...
			SqlCommand cmd3 = new SqlCommand();
			cmd3.CommandType = CommandType.StoredProcedure;
			//
			//Added this for special update types...
			if(TableName == "Custom_Maintenance")
			{
				// Maintenance fields use their own procedure, which also takes the four engine
				// flags and the update type added below.
				cmd3.CommandText = "CustomFields_InsertSchema_Maintenance";
			}
			else
			{
				cmd3.CommandText = "CustomFields_InsertSchema";
			}
			//
			cmd3.Connection = db_con;
			// Added first so that index 0 is the procedure's return value, which is read
			// afterwards as the new schema id.
			cmd3.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.BigInt, 8, ParameterDirection.ReturnValue, true, ((System.Byte) (10)), ((System.Byte) (0)), "", DataRowVersion.Current, null));
			cmd3.Parameters.Add("@name", SqlDbType.NVarChar, 50, "name");
			cmd3.Parameters["@name"].Value = strForWhat;
			cmd3.Parameters.Add("@field_def", SqlDbType.NVarChar, 25, "name");
			cmd3.Parameters["@field_def"].Value = strCol;
			cmd3.Parameters.Add("@field_label", SqlDbType.NVarChar, 25, "name");
			cmd3.Parameters["@field_label"].Value = FieldName;
			//
			//Check for the special (maintenance cycle) update cases.
			if(TableName == "Custom_Maintenance")
			{
				cmd3.Parameters.Add("@is_single", SqlDbType.Bit, 1, "maint_single");
				cmd3.Parameters["@is_single"].Value = IsSingle;
				cmd3.Parameters.Add("@is_twin", SqlDbType.Bit, 1, "maint_twin");
				cmd3.Parameters["@is_twin"].Value = IsTwin;
				cmd3.Parameters.Add("@is_turb", SqlDbType.Bit, 1, "maint_turb");
				cmd3.Parameters["@is_turb"].Value = IsTurbine;
				cmd3.Parameters.Add("@is_jet", SqlDbType.Bit, 1, "maint_jet");
				cmd3.Parameters["@is_jet"].Value = IsJet;
				//
				int intMaintType = 0;
				// Here TimeAdd is stored as 1, CycleAdd as 2, and every other value (None
				// included) as 0.
				if(type == AircraftMaintenanceType.TimeAdd)
				{
					intMaintType = 1;
				}
				else if(type == AircraftMaintenanceType.CycleAdd)
				{
					intMaintType = 2;
				}
				else
				{
					intMaintType = 0;
				}
				//
				cmd3.Parameters.Add("@maint_type", SqlDbType.Int, 4, "maint_type");
				cmd3.Parameters["@maint_type"].Value = intMaintType;
			}
			//
			cmd3.ExecuteNonQuery();
			// The return value is converted through its string form to a long id.
			lngNewID = Convert.ToInt64(cmd3.Parameters[0].Value.ToString());
			//
			lngCurrentID = lngNewID;
			strCurrent_FieldDef = strCol;
			strCurrent_FieldLabel = FieldName;
			//
			cmd3.Dispose();

			db_con.Close();
			db_con.Dispose();
		}
		#endregion

		/// <summary>
		/// Looks up which schema name owns a column/label pair, across all sections. It returns the
		/// first match, or "" if there is none.
		/// </summary>
		public static string GetCustomTableName_ForField(string ConnectionString, string FieldLabel, string ActualFieldDef)
		{
			//----
			SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = CommandType.Text;
			da.SelectCommand.CommandText = "SELECT name FROM Custom_Schema WHERE field_def = @field_def AND field_label = @field_label";
			da.SelectCommand.Parameters.AddWithValue("@field_def", ActualFieldDef);
			da.SelectCommand.Parameters.AddWithValue("@field_label", FieldLabel);
			DataSet ds = new DataSet();
			da.Fill(ds);
			if(ds.Tables[0].Rows.Count == 0)
			{
				return "";
			}
			else
			{
				return ds.Tables[0].Rows[0][0].ToString();
			}
			//----
		}

		public static void Edit_SaveMaintenanceField(string ConnectionString, string FieldName, 
			bool IsSingle, bool IsTwin, bool IsTurbine, bool IsJet)
		{
			/*
			 * Because we are setting a custom field of type maintenance as a certain
			 * type of aircraft, we need to set this for all aircraft since there is only one
			 * custom field per customer/aircraft...
			 * */
			//

			int intSingle;
			// Each flag becomes 0 or 1 and is written into the SQL text; only the label goes in as
			// a parameter.
			if(IsSingle == true)
			{
				intSingle = 1;
			}
			else
			{
				intSingle = 0;
			}
			//
			int intTwin;
			if(IsTwin == true)
			{
				intTwin = 1;
			}
			else
			{
				intTwin = 0;
			}
			//
			int intTurbine;
			if(IsTurbine == true)
			{
				intTurbine = 1;
			}
			else
			{
				intTurbine = 0;
			}
			//
			int intJet;
			if(IsJet == true)
			{
				intJet = 1;
			}
			else
			{
				intJet = 0;
			}
			//
			//----
			SqlConnection dncon;
			//			
			dncon = new SqlConnection(ConnectionString);
			
			//
			// execute the update in the custom_schema table
			//
			dncon.Open();
			SqlCommand sqlDaysCommand = new SqlCommand();
			sqlDaysCommand.Connection = dncon;
			sqlDaysCommand.CommandType = CommandType.Text;
			//
			sqlDaysCommand.CommandText = "UPDATE Custom_Schema SET maint_single = " + intSingle 
				+ ", maint_twin = " + intTwin
				+ ", maint_turb = " + intTurbine
				+ ", maint_jet = " + intJet 
				+ " WHERE name = 'Maintenance' AND field_label = @field_label";
			// Matches by label within Maintenance, so every Maintenance schema row with this label
			// is updated, not a single id.
			sqlDaysCommand.Parameters.AddWithValue("@field_label", FieldName);
			sqlDaysCommand.ExecuteNonQuery();
			//
			//
			dncon.Close();



		}

		/// <summary>
		/// Sets four check boxes from the first Maintenance schema row with this label. If there is
		/// no row, all four are unchecked.
		/// </summary>
		public static void Get_Maintenance_ForWhat(string ConnectionString, string FieldName, CheckBox chkSingle,
			CheckBox chkTwin, CheckBox chkTurbine, CheckBox chkJet)
		{
			//----
			DataSet ds1 = new DataSet();
			//
			string strSelectCmd = "SELECT maint_single, maint_twin, maint_turb, maint_jet FROM Custom_Schema WHERE name = 'Maintenance' AND field_label = @field_label";
			//
			SqlDataAdapter da1 = new SqlDataAdapter(strSelectCmd, ConnectionString);
			da1.SelectCommand.Parameters.AddWithValue("@field_label", FieldName);
			da1.Fill(ds1);
			da1.Dispose();
			//
			if(ds1.Tables[0].Rows.Count == 0)
			{
				//no records exist*(shouldn't ever happen...)*
				chkSingle.Checked = false;
				chkTwin.Checked = false;
				chkTurbine.Checked = false;
				chkJet.Checked = false;
				return;
			}
			//
			chkSingle.Checked = Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_single"]);
			chkTwin.Checked = Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_twin"]);
			chkTurbine.Checked = Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_turb"]);
			chkJet.Checked = Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_jet"]);
		}
		/// <summary>
		/// Reads stored values as 1 = TimeAdd, 2 = CycleAdd, anything else = None. This is the
		/// same mapping AddNewField uses when writing.
		/// </summary>
		public static AircraftMaintenanceType Get_Maintenance_UpdateType
			(string ConnectionString, string FieldName)
		{
			//----
			DataSet ds1 = new DataSet();
			//
			string strSelectCmd = "SELECT maint_type FROM Custom_Schema WHERE name = 'Maintenance' AND field_label = @field_label";
			//
			SqlDataAdapter da1 = new SqlDataAdapter(strSelectCmd, ConnectionString);
			da1.SelectCommand.Parameters.AddWithValue("@field_label", FieldName);
			da1.Fill(ds1);
			da1.Dispose();
			//
			if(ds1.Tables[0].Rows.Count == 0)
			{
				//no records exist*(shouldn't ever happen...)*
				return AircraftMaintenanceType.None;
			}
			//
			if(ds1.Tables[0].Rows[0][0].ToString() == "1")
			{
				return AircraftMaintenanceType.TimeAdd;
			}
			else if(ds1.Tables[0].Rows[0][0].ToString() == "2")
			{
				return AircraftMaintenanceType.CycleAdd;
			}
			else
			{
				return AircraftMaintenanceType.None;
			}
		}
		/// <summary>
		/// Reads the field's four engine flags and returns the one chosen by type. No row, or a
		/// type outside the four cases, gives false.
		/// </summary>
		public static bool Get_Maintenance_IsForEngineType
			(string ConnectionString, string FieldName, LanraRel.Records.Customers.MaintenanceType type)
		{
			//----
			DataSet ds1 = new DataSet();
			//
			string strSelectCmd = "SELECT maint_single, maint_twin, maint_turb, maint_jet FROM Custom_Schema WHERE name = 'Maintenance' AND field_label = @field_label";
			//
			SqlDataAdapter da1 = new SqlDataAdapter(strSelectCmd, ConnectionString);
			da1.SelectCommand.Parameters.AddWithValue("@field_label", FieldName);
			da1.Fill(ds1);
			da1.Dispose();
			//
			if(ds1.Tables[0].Rows.Count == 0)
			{
				//no records exist*(shouldn't ever happen...)*
				return false;
			}
			//
			switch(type)
			{
				case LanraRel.Records.Customers.MaintenanceType.Single:
					return Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_single"]);
				case LanraRel.Records.Customers.MaintenanceType.Twin:
					return Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_twin"]);
				case LanraRel.Records.Customers.MaintenanceType.Turbine:
					return Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_turb"]);
				case LanraRel.Records.Customers.MaintenanceType.Jet:
					return Convert.ToBoolean(ds1.Tables[0].Rows[0]["maint_jet"]);
				default:
					return false;
			}
		}
		/// <summary>
		/// Maps a physical column name such as "n3" back to its label for the section through
		/// CustomFields_GetFieldLabel, or "" if unknown.
		/// </summary>
		public static string GetFieldLabel(string ConnectionString, LanraRel.Records.EBis_Sections section, string ActualColumnName)
		{
			string strName = CustomFields_GetForWhat.GetForWhat(section);
			//
			DataSet ds1 = new DataSet();
			SqlDataAdapter da1 = new SqlDataAdapter("", ConnectionString);
			da1.SelectCommand.CommandType = CommandType.StoredProcedure;
			da1.SelectCommand.CommandText = "CustomFields_GetFieldLabel";
			da1.SelectCommand.Parameters.AddWithValue("@name", strName);
			da1.SelectCommand.Parameters.AddWithValue("@field_def", ActualColumnName);
			da1.Fill(ds1);
			da1.Dispose();
			if(ds1.Tables[0].Rows.Count > 0)
			{
				return ds1.Tables[0].Rows[0][0].ToString();
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// The same lookup, limited to Maintenance fields whose stored update type equals the
		/// number GetMaintenanceUpdateType gives for type (0, 1 or 2).
		/// </summary>
		public static string GetFieldLabel_MaintenanceUpdateDependent(string ConnectionString, string ActualColumnName,
			AircraftMaintenanceType type)
		{
			string strName = "Maintenance";
			//
			int intMaintType = CustomFields_Designer.GetMaintenanceUpdateType(type);
			//
			DataSet ds1 = new DataSet();
			SqlDataAdapter da1 = new SqlDataAdapter("", ConnectionString);
			da1.SelectCommand.CommandType = CommandType.StoredProcedure;
			da1.SelectCommand.CommandText = "CustomFields_GetFieldLabel_MaintDepend";
			da1.SelectCommand.Parameters.AddWithValue("@name", strName);
			da1.SelectCommand.Parameters.AddWithValue("@field_def", ActualColumnName);
			da1.SelectCommand.Parameters.AddWithValue("@maint_type", intMaintType);
			da1.Fill(ds1);
			da1.Dispose();
			if(ds1.Tables[0].Rows.Count > 0)
			{
				return ds1.Tables[0].Rows[0][0].ToString();
			}
			else
			{
				return "";
			}
		}

		public static int GetMaintenanceUpdateType(AircraftMaintenanceType type)
		{
			// Same numbers AddNewField stores and Get_Maintenance_UpdateType reads back; any value
			// outside the three named cases maps to 0.
			switch(type)
			{
				case AircraftMaintenanceType.None:
					return 0;
				case AircraftMaintenanceType.TimeAdd:
					return 1;
				case AircraftMaintenanceType.CycleAdd:
					return 2;
				default:
					return 0;
			}
		}

	}
}
