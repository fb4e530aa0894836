/*
 * Stores, lists and deletes engine cylinder compression readings for an aircraft, keyed by a
 * registration number. Every method is static, shares no state and builds its own command from a
 * connection string. The first AddCompression shortens its text inputs, opens its own connection
 * and runs a stored procedure. The other methods hand a parameter-only command to
 * CalvaTia.Data.AccessSP helpers. The DataRow overload of AddCompression inserts through a data
 * adapter instead.
 */
using CalvaTia.Text;


namespace LanraRel.Records.Customers
{
	/// <summary>
	/// Summary description for Cylinders.
	/// </summary>
	public class Cylinders
	{
		public Cylinders()
		{
		}

		public static void AddCompression( 
			string ConnectionString, 
			string RegistrationNumber, string Date, 
			string Eng1_CylName,			string Eng1_1, string Eng1_2, string Eng1_3,
			string Eng1_4, string Eng1_5, string Eng1_6,
			string Eng2_CylName,			string Eng2_1, string Eng2_2,
			string Eng2_3, string Eng2_4, string Eng2_5,string Eng2_6)
		{
			// Check the lengths
			if( Eng1_CylName.Length > 25) {Eng1_CylName = Eng1_CylName.Substring(0, 25);}
			
			// Each cylinder reading is cut to its first 4 characters, so "123.5" becomes "123.". A
			// null argument throws here on .Length, before any connection is opened.
			if( Eng1_1.Length > 4) {Eng1_1 = Eng1_1.Substring(0, 4);}
			if( Eng1_2.Length > 4) {Eng1_2 = Eng1_2.Substring(0, 4);}
			if( Eng1_3.Length > 4) {Eng1_3 = Eng1_3.Substring(0, 4);}
			if( Eng1_4.Length > 4) {Eng1_4 = Eng1_4.Substring(0, 4);}
			if( Eng1_5.Length > 4) {Eng1_5 = Eng1_5.Substring(0, 4);}
			if( Eng1_6.Length > 4) {Eng1_6 = Eng1_6.Substring(0, 4);}

			// The second engine's name gets the same 25-character limit as the first engine's
			// name.
			if( Eng2_CylName.Length > 25) {Eng2_CylName = Eng2_CylName.Substring(0, 25);}

			
			if( Eng2_1.Length > 4) {Eng2_1 = Eng2_1.Substring(0, 4);}
			if( Eng2_2.Length > 4) {Eng2_2 = Eng2_2.Substring(0, 4);}
			if( Eng2_3.Length > 4) {Eng2_3 = Eng2_3.Substring(0, 4);}
			if( Eng2_4.Length > 4) {Eng2_4 = Eng2_4.Substring(0, 4);}
			if( Eng2_5.Length > 4) {Eng2_5 = Eng2_5.Substring(0, 4);}
			if( Eng2_6.Length > 4) {Eng2_6 = Eng2_6.Substring(0, 4);}
            
			// Create the connection
			System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(ConnectionString);
			cn.Open();

			// Add the data
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

			cmd.Connection = cn;
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandText = "Aircraft_AddCompression";
			// The two-argument Add infers each parameter's type from its string value. Only @date
			// is given an explicit type.
			cmd.Parameters.Add( "@nnumber", RegistrationNumber);
			cmd.Parameters.Add( "@eng1_cyl", Eng1_CylName);
			cmd.Parameters.Add( "@eng1_cyl_1", Eng1_1);
			cmd.Parameters.Add( "@eng1_cyl_2", Eng1_2);
			cmd.Parameters.Add( "@eng1_cyl_3", Eng1_3);
			cmd.Parameters.Add( "@eng1_cyl_4", Eng1_4);
			cmd.Parameters.Add( "@eng1_cyl_5", Eng1_5);
			cmd.Parameters.Add( "@eng1_cyl_6", Eng1_6);

			cmd.Parameters.Add( "@eng2_cyl", Eng2_CylName);
			cmd.Parameters.Add( "@eng2_cyl_1", Eng2_1);
			cmd.Parameters.Add( "@eng2_cyl_2", Eng2_2);
			cmd.Parameters.Add( "@eng2_cyl_3", Eng2_3);
			cmd.Parameters.Add( "@eng2_cyl_4", Eng2_4);
			cmd.Parameters.Add( "@eng2_cyl_5", Eng2_5);
			cmd.Parameters.Add( "@eng2_cyl_6", Eng2_6);

			cmd.Parameters.Add( "@date", System.Data.SqlDbType.DateTime, 8);
			// An empty or unparseable date is stored as NULL rather than failing the insert. A
			// valid string is assigned as is and converted to DateTime when the command runs.
			if( Date == string.Empty || !TextFuncs.IsDate( Date) )
			{
				cmd.Parameters["@date"].Value = System.DBNull.Value;
			}
			else
			{
				cmd.Parameters["@date"].Value = Date;
			}

			cmd.ExecuteNonQuery();
            
			cn.Close();

			cn.Dispose();
			cn = null;

			// dispose of command
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// The command carries only the parameter. Table_SP receives the connection string and
		/// procedure name and returns the result set as a DataTable.
		/// </summary>
		public static System.Data.DataTable GetCompressionList( string ConnectionString, string RegistrationNumber)
		{
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.Parameters.Add( "@nnumber", RegistrationNumber);
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP( ConnectionString, "Aircraft_ListCompressions", cmd);
			cmd.Dispose();
			cmd = null;

			return dt;
		}

        /// <summary>
        /// Remove all compression results for an aircraft
        /// </summary>
        public static void Delete(string ConnectionString, string RegNum)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            // Every compression record for this registration number is removed, not only old ones.
            cmd.Parameters.Add("@nnumber", RegNum);
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Aircraft_Cylinder_Delete", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Removes only compressions that are older than a certain date.
        /// </summary>
		public static void DeleteOldCompressions( string ConnectionString, string RegNum, string Date )
		{
            //Clean the date
            System.DateTime cDate = System.DateTime.Parse(Date);

            //Build command
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.Parameters.Add( "@nnumber", RegNum);
			// Unlike AddCompression, an unparseable date string makes DateTime.Parse throw. .Date
			// drops the time of day, so a time of 14:30 becomes midnight of that day before it is
			// used as the cut-off.
			cmd.Parameters.Add( "@before_date", cDate.Date);
			CalvaTia.Data.AccessSP.NonQuery( ConnectionString, "Aircraft_Cylinder_RemoveOld", cmd);

            //Clean the rest
			cmd.Dispose();
			cmd = null;
        }

        /// <summary>
        /// Removes a single, specific compression record with the given ID
        /// </summary>
        public static void DeleteOldCompressions(string ConnectionString, long Compression_ID)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            // The parameter is typed BigInt to match the long ID. The earlier methods let the type
            // be inferred instead.
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = Compression_ID;
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Aircraft_Cylinder_RemoveRecord", cmd);

            cmd.Dispose();
            cmd = null;

        }


        /// <summary>
        /// Add a compression result to the cylinders table.
        /// Requires a DataRow with all fields that need to be added to the records.
        /// Will automatically subtract ID field.
        /// </summary>
        public static void AddCompression(string ConnectionString, System.Data.DataRow drWithInfo)
        {

            System.Data.DataTable dt = new System.Data.DataTable();

            // Filling from this query loads the Aircraft_Cylinder columns into dt. Rows loaded by
            // Fill are unchanged, so Update inserts only the row added below.
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("SELECT * FROM Aircraft_Cylinder WHERE id = 0", ConnectionString);
            da.SelectCommand.CommandType = System.Data.CommandType.Text;
            da.Fill(dt);

            System.Data.DataRow dr = dt.NewRow();

            // The "id" column is passed so it is left out of the copy.
            CalvaTia.Data.CopyDataTable_Row.CopyData( drWithInfo, dr, "id", "", "");

            dt.Rows.Add(dr);

            System.Data.SqlClient.SqlCommandBuilder dar = new System.Data.SqlClient.SqlCommandBuilder(da);	//builds all the commands automatically - has to have primary key
            da.Update(dt);      


            dt.Dispose();
            dt = null;

            da.Dispose();
            da = null;

            
        }
	}
}
