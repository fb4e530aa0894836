using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Records;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// Class Obbero holds the per-location connection settings for Obbero.
	/// </summary>
	public class Obbero : BaseRecord
	{
		private string		locID	 = "";
		private string		strClosestCityCode = "";

		/// <summary>
		/// Method Constructor requires an input of the connection string.
		/// </summary>
		public Obbero (string ConnectionString) 
		{
			Set_ConnectionString(ConnectionString);
			base.Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
			base.Before_Insert += new GeneralDelegate(Obbero_Before_Insert);
			// f_id is left out of automatic setting because it is filled in by
			// Obbero_Before_Insert from the location id just before a new row is written.
			base.AddColumnName_NoAutoSet("f_id");
		}

		#region Event Procedues ----------------------------------------

		private void Event_Loaded_Record() {
			// Loaded_ID takes the id column of the row just loaded, so the key seen after a load
			// matches the record that was read.
			Loaded_ID = Convert.ToInt32(PrimaryKey);
		}

		private void Obbero_Before_Insert() {
			int id = 0;

			//If the locid has changed then get the correct id for the database.
			if (locID != "") {
				id = Company_MLocations.GetID(this.Get_ConnectionString, locID);
				// Only the first row of the table is touched, so this record type holds a single
				// settings row per location.
				dt.Rows[0]["f_id"] = id;
			}
		}
		#endregion

		#region Local User Methods -------------------------------

		/// <summary>
		/// Method Load is used to fill in the program with the necessary
		/// location information for the Obbero connections.
		/// </summary>
		public void Load(string LocationID) {
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar	   ,50);
			cmd.Parameters["@loc_id"].Value	 = LocationID;

			//Load the entered setting or the default.
			locID = LocationID;
			// The stored procedure returns either the saved settings for the location or a default
			// row, as the comment above states.
			base.Actual_LoadInfo (true, "Options_ExtraPInfo001", cmd, true);

			//Find the closest city code.
			SqlCommand cmd2 = new SqlCommand();
			cmd2.Parameters.Add("@loc_id", SqlDbType.VarChar	   ,50);
			cmd2.Parameters["@loc_id"].Value	 = LocationID;
			// The closest city code is fetched separately and kept only in memory. It is not part
			// of the saved record.
			strClosestCityCode = AccessSP.String_SP(this.Get_ConnectionString, "Obbero_Locations_GetClosest", cmd2);
			cmd2.Dispose();
			cmd2 = null;
		}

		/// <summary>
		/// Method Save used to save out the information that has been
		/// setup in this class.
		/// </summary>
		public void Save() {
			try {base.Actual_SaveInfo();}
			catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Method PrimaryKey returns the internal key of the record.
		/// </summary>
		public int PrimaryKey {
			get {return base.Int_Read("id");}
		}

		/// <summary>
		/// Method AccountID returns the Obbero account id of the user.
		/// </summary>
		public string AccountID {
			get {return base.String_Read("av_accountid");}
			set {
				// The value is written with a limit of 20 characters. The other text settings
				// below use 50, and PartyID uses 100.
				try {base.String_Write("av_accountid", value, 20);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}

		/// <summary>
		/// Method PartyID returns the ObberoID of the user.
		/// </summary>
		public string PartyID {
			get {return base.String_Read("av_compcode");}
			set {
				try {base.String_Write("av_compcode", value, 100);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}

		/// <summary>
		/// Method ConnectionInfo_FromID returns the party id of the connection info.
		/// </summary>
		public string ConnectionInfo_FromID {
			get {return base.String_Read("av_connect_partyid");}
			set {
				try {base.String_Write("av_connect_partyid", value, 50);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}
		
		/// <summary>
		/// Method ConnectionInfo_CPAID returns the CPA id of the connection info.
		/// </summary>
		public string ConnectionInfo_CPAID {
			get {return base.String_Read("av_connect_cpaid");}		
			set {
				try {base.String_Write("av_connect_cpaid", value, 50);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}

		/// <summary>
		/// Method ConnectionInfo_Username returns the username of the connection info.
		/// </summary>
		public string ConnectionInfo_Username {
			get {return base.String_Read("av_connect_username");}
			set {
				try {base.String_Write("av_connect_username", value, 50);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}

		/// <summary>
		/// Method ConnectionInfo_Password returns the password of the connection info.
		/// </summary>
		public string ConnectionInfo_Password {
			get {return base.String_Read("av_connect_password");}
			set {
				try {base.String_Write("av_connect_password", value, 50);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}
		
		/// <summary>
		/// Method Use_Test_Server returns whether or not this is the test or 
		/// production server.
		/// </summary>
		public bool Use_Test_Server {
			get {return base.Boolean_Read("av_use_test");}
			set {
				try {base.Boolean_Write("av_use_test", value);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}
		
		/// <summary>
		/// Method Use_LineCode_V3 returns whether or not the V3 line code 
		/// method is used.
		/// </summary>
		public bool Use_LineCode_V3 {
			get {return base.Boolean_Read("av_use_linecode_v3");}
			set {
				try {base.Boolean_Write("av_use_linecode_v3", value);}
				catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException);}
			}
		}

		/// <summary>
		/// Method MaxNum_Locations returns the maximum number of locations.
		/// </summary>
		public int MaxNum_Locations {
			// This is a fixed limit that does not depend on the loaded record or the location.
			get {return 5;}
		}
		
		/// <summary>
		/// Method Suggest_Alternates will return whether or not Obbero will suggest 
		/// alternate location codes.
		/// </summary>
		public bool Suggest_Alternates {
			// This always returns true and does not depend on any stored setting.
			get {return true;}
		}

		/// <summary>
		/// Method LocationCode_Closest returns the closest location code from 
		/// Obbero listing of location codes.
		/// </summary>
		public string LocationCode_Closest {
			// The value stays empty until Load has been called.
			get {return strClosestCityCode;}
		}

		/// <summary>
		/// Method CompanyName returns the name of the company the account belongs to.
		/// </summary>
		public string CompanyName {
			get {return CompanyInfo.GetMainCompanyName_FromSP(this.Get_ConnectionString);}
		}
		#endregion

		#region Support functions

		/// <summary>
		/// Method HasValidCompanyInfo is static routine that is called to see if the company 
		/// information is valid.
		/// </summary>
		public static bool HasValidCompanyInfo (string ConnectionString, string LocationID) {
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar	   ,50);
			cmd.Parameters["@loc_id"].Value	 = LocationID;
			// Zero or a negative count both mean the company information is not valid for this
			// location.
			int intReturnValue = AccessSP.Int_SP(ConnectionString, "Options_ExtraPInfo002", cmd);
			cmd.Dispose();
			cmd = null;			

			//See if return value has a value greater than zero then available.
			if (intReturnValue > 0) {
				return true;
			} else {
				return false;
			}
		}


		/// <summary>
		/// Method ListsForSetup returns a dataset with the lists used
		/// by the setup.
		/// </summary>
		public static DataSet ListsForSetup(string ConnectionString, string LocationID) {
			SqlCommand cmd = new SqlCommand();

			//Setup the Locationid
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar	   ,50);
			cmd.Parameters["@loc_id"].Value	 = LocationID;

			//Use SP to collect the values.
			DataSet dsTempHolder = AccessSP.DataSet_SP(ConnectionString, "Lists_ForObberoSetup", cmd);
			cmd.Dispose();
			cmd = null;

			return dsTempHolder;
		}

		/// <summary>
		/// Method GetAvailabilityLocations returns all the locations that Obbero
		/// has been entered for.
		/// </summary>
		public static DataTable GetAvailabilityLocations(string ConnectionString, string LocationID) {
			SqlCommand cmd = new SqlCommand();

			//Setup the Locationid
			cmd.Parameters.Add("@loc_name", SqlDbType.VarChar	   ,50);
			cmd.Parameters["@loc_name"].Value	 = LocationID;
			
			DataTable dtTemp = AccessSP.Table_SP(ConnectionString, "Obbero_Locations001", cmd);
			cmd.Dispose();
			cmd = null;

			return dtTemp;
		}

		/// <summary>
		/// Method Use__LineCode_V3 returns the true/false value if they're to use
		/// the new pricing method for the Obbero.  They're using this connection to see the 
		/// method of communication. V3
		/// </summary>
		public static bool Use__LineCode_V3(string ConnectionString, string LocationID) {
			SqlCommand cmd = new SqlCommand();

			//Setup the Locationid
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar	   ,50);
			cmd.Parameters["@loc_id"].Value	 = LocationID;

			//Run the SP
			bool blnReturnValue = AccessSP.Boolean_SP(ConnectionString, "Obbero_UseItemInq_v3", cmd);
			cmd.Dispose();
			cmd = null;

			return blnReturnValue;
		}
		#endregion
	}
}
