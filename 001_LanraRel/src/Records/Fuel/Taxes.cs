/*
 * Wraps single rows of a fuel tax table and a fuel tank table as BaseRecord objects that load,
 * insert, save and delete through named stored procedures via AccessSP, with typed properties over
 * the base row read and write helpers. Each constructor resolves the user's ID, reads six
 * permission flags, sets up name-based navigation, and hooks base events to private handlers.
 * Those handlers fill in new rows, remember the loaded ID for Reload, and re-raise update
 * notifications as public _OBJ events. Static helpers run list, lookup and count procedures
 * without needing a loaded record. Farm also limits navigation and new rows to one location ID and
 * stamps last-modified info before inserts and saves.
 */
using System;
using CalvaTia;
using CalvaTia.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Records.Fuel
{
	/// <summary>
	/// Record object for one tax row, whose fields are read and written through the base row
	/// helpers.
	/// </summary>
	public class Taxes : BaseRecord
	{
		private long user_id;
		/// <summary>
		/// Holds the name given to AddNew until Taxes_Before_Insert copies it into the new row.
		/// </summary>
		private string temp_forNew_1 = "";

		public Taxes(string ConnectionString, string UserName)
		{
			Set_ConnectionString(ConnectionString);
			Set_UserName(UserName);
			// Resolved once at construction and kept for the life of the object.
			user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

			// security starts here
			bool[] arr_sec = BaseRecord.Security_Get_Info(ConnectionString, "Users", "username", UserName, "fuel_setup_create", "fuel_setup_edit", "fuel_setup_delete", "fuel_setup_view", "fuel_move", "fuel_batchretailupdate");
			// The flags come back in the order the permission names were passed: indexes 0 to 2
			// (create, edit, delete) go to the base class, and 3 to 5 (view, move, batch retail
			// update) are kept in the fields below.
			base.Security_Set_Vars(arr_sec[0], arr_sec[1], arr_sec[2]);
			bSec_View = arr_sec[3];
			bSec_Move = arr_sec[4];
			bSec_BatchUpdate = arr_sec[5];
			// end of security

			Set_ForNavigation("Fuel_Taxes", "name", NavigationFieldType.String);
			// From here on the base class calls these handlers for navigation, insert, load,
			// reload and update notifications.
			Navigate_ToRecord += new GeneralDelegate_Int(this.Event_Navigate_ToRecord);
			Before_Insert += new GeneralDelegate(this.Taxes_Before_Insert);
			Loaded_Record += new GeneralDelegate(this.Event_Loaded_Record);
			Reload_Record += new GeneralDelegate(this.Reload);
            After_AnyTypeOfUpdate_ImportantField += new GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            After_AnyTypeOfUpdate += new GeneralDelegate(Event_After_AnyTypeOfUpdate);
		}

		/// <summary>
		/// Turns the base navigation query into a row count. For a statement like "SELECT TOP 1 id
		/// FROM t WHERE x ORDER BY id ASC", the text before the marker is kept, "count(id) " is put
		/// in its place, and the text after it is appended, giving "SELECT count(id) FROM t WHERE
		/// x". If the marker is not found, the statement runs unchanged.
		/// </summary>
		public int Navigation_GetNumberOfLoadedRecords()
		{
            string strSQL = base.Get_ForNavigation_FinalSQLStatement(1);
            string strTranSQL = strSQL;
            if (strSQL.IndexOf("TOP 1 id") != -1)
            {
                // The +1 skips the single character right after "TOP 1 id", normally the space
                // before FROM, because "count(id) " already ends in a space.
                strTranSQL = strSQL.Substring(0, strSQL.IndexOf("TOP 1 id")) + "count(id) " + strSQL.Substring(strSQL.IndexOf("TOP 1 id") + "TOP 1 id".Length + 1);
                // In SQL Server, ordering by id next to an aggregate count without GROUP BY is
                // rejected, so the ORDER BY clause has to be dropped.
                strTranSQL = strTranSQL.Replace(" ORDER BY id ASC", "");
                strSQL = strTranSQL;
            }
            return AccessSP.Manual_Query_Int(base.Get_ConnectionString, strSQL, null);
		}
		// start of security things

		public long Get_UserID { get { return user_id; } }
		/// <summary>
		/// Set only in the constructor from the security lookup, so a permission change needs a new
		/// object.
		/// </summary>
		private bool bSec_View;
		public bool Security_CanView { get { return bSec_View; } }
		private bool bSec_Move;
		public bool Security_CanMoveFuel { get { return bSec_Move; } }
		private bool bSec_BatchUpdate;
		public bool Security_CanBatchUpdateRetails { get { return bSec_BatchUpdate; } }
		// end of security things

        public event GeneralDelegate After_Delete_OBJ;
        /// <summary>
        /// Gets the ID of the row that was just deleted, captured before the row was cleared.
        /// </summary>
        public event GeneralDelegate_Int Deleted_Record_OBJ;
        /// <summary>
        /// These _OBJ events let outside code subscribe to the base update notifications, which are
        /// forwarded by the handlers below.
        /// </summary>
        public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
        public event GeneralDelegate_Int MarkedItemInactive;

		/// <summary>
		/// Runs when the base insert raises Before_Insert. It fills the first row with the name
		/// stored by AddNew and sets when_calc to 2, which WhenToCalculate reads back as
		/// Before_Calc_Discounts through its default branch.
		/// </summary>
		private void Taxes_Before_Insert()
		{
			dt.Rows[0]["name"] = temp_forNew_1;
			dt.Rows[0]["when_calc"] = 2;
        }


        /// <summary>
        /// Forwards the base notification. With no subscribers the null check makes it do nothing.
        /// </summary>
        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) After_AnyTypeOfUpdate_ImportantField_OBJ();
        }
        private void Event_After_AnyTypeOfUpdate()
        {
            if (After_AnyTypeOfUpdate_OBJ != null) After_AnyTypeOfUpdate_OBJ();
        }
		/// <summary>
		/// Stores the loaded key so Reload can fetch the same row again, and sets the navigation
		/// position to this record's name so the next or previous move starts from it.
		/// </summary>
		private void Event_Loaded_Record()
		{
			this.Loaded_ID = this.PrimaryKey;
			this.nav_CurrentFieldValue1 = this.Name;
		}
		/// <summary>
		/// Navigation hands over a row ID, and it is loaded the same way as an explicit Load call.
		/// </summary>
		private void Event_Navigate_ToRecord(int val)
		{
			this.Load(val);
		}

		public void AddNew(string Name)
		{
			if (!base.Security_CanAdd) throw new System.ApplicationException("ebis:This user account does not have access to add an item.");
			temp_forNew_1 = Name;

			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
			com.Parameters["@id"].Value = 0;

			Actual_InsertInfo(true, "Fuel_Taxes001", com);
		}
		/// <summary>
		/// Loads one tax row by ID through the Fuel_Taxes001 procedure, the same one AddNew uses.
		/// </summary>
		public void Load(int ID)
		{
			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
			com.Parameters["@id"].Value = ID;

			Actual_LoadInfo(true, "Fuel_Taxes001", com, false);
		}
		/// <summary>
		/// A Loaded_ID of 0 means nothing has been loaded yet, so the call does nothing.
		/// </summary>
		public void Reload()
		{
			if (this.Loaded_ID != 0) this.Load(this.Loaded_ID);
		}
		/// <summary>
		/// Skips the database entirely when nothing is dirty. On failure the new
		/// ApplicationException carries the caught message and that exception's own InnerException.
		/// </summary>
		public void Save()
		{
			if (base.Get_IsDirty)
			{
				try
				{
					Actual_SaveInfo();
                } catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
			}
		}
		/// <summary>
		/// Needs delete permission. It deletes the row, empties the local table, raises
		/// After_Delete_OBJ, Deleted_Record_OBJ, After_AnyTypeOfUpdate_OBJ and
		/// After_AnyTypeOfUpdate_ImportantField_OBJ in that order, and then clears the dirty flag.
		/// </summary>
		public void Delete()
		{
			if (!base.Security_CanDelete) throw new System.ApplicationException("sec101");
			// Read before the table is cleared, because PrimaryKey reads from the row and the ID
			// is still needed for Deleted_Record_OBJ.
			int loadedID = PrimaryKey;

			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
			com.Parameters["@id"].Value = loadedID;

			AccessSP.NonQuery(base.Get_ConnectionString, "Fuel_Taxes002", com);
			com.Dispose(); com = null;

			dt.Rows.Clear();
			// Accepting the changes after Clear leaves an empty table with no pending row states
			// for a later save.
			dt.AcceptChanges();

            if (After_Delete_OBJ != null) After_Delete_OBJ();
            if (Deleted_Record_OBJ != null) Deleted_Record_OBJ(loadedID);
            Event_After_AnyTypeOfUpdate();
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) After_AnyTypeOfUpdate_ImportantField_OBJ();
			Set_IsDirty(false);
		}

		#region Field Access properties

		/// <summary>
		/// Each property reads its column from the loaded row. Each setter wraps any failure from
		/// the base write in an ApplicationException.
		/// </summary>
		public int PrimaryKey { get { return base.Int_Read("id"); } }
		public string Name { get { return base.String_Read("name"); } set { try{base.String_Write("name", value, 50);}catch (Exception ex) {throw new ApplicationException(ex.Message, ex.InnerException); } } }
        public double Rate { get { return base.Double_Read("rate"); } set {try { base.Double_Write("rate", value); }catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }} }	// this is based on PricingType - either percentage or fixed
		public bool Use_OffRetail { get { return base.Boolean_Read("use_offretail"); } set {try { base.Boolean_Write("use_offretail", value);}catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }	// true = use the OffRetail instead of Retail price
        public double Min_Amount { get { return base.Double_Read("min_amount"); } set { try { base.Double_Write("min_amount", value); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }	// when taxing fuel at a fixed rate, this is the min amount taxed on
        public double Max_Amount { get { return base.Double_Read("max_amount"); } set { try { base.Double_Write("max_amount", value); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }	// when taxing fuel at a fixed rate, this is the max amount taxed on
		/// <summary>
		/// A stored 1 reads as Fixed, and any other value, including 0, reads as Percentage. The
		/// setter stores the enum's integer value.
		/// </summary>
		public Tax_PriceType PricingType {get {
			int intVal = base.Int_Read("type");
			if (intVal == 1) return Tax_PriceType.Fixed;
			return Tax_PriceType.Percentage;
        }
            set
            {
                try
                {
                    base.Int_Write("type", (int)value); ;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
		}
		/// <summary>
		/// A stored 4 reads as Before_Calc_SalesTax and 6 as After_Calc_SalesTax. Anything else,
		/// including the 2 written on insert, reads as Before_Calc_Discounts.
		/// </summary>
		public Tax_WhenToCalculate WhenToCalculate { get {
			int intVal = base.Int_Read("when_calc");
			switch(intVal)
			{
				case 4: return Tax_WhenToCalculate.Before_Calc_SalesTax;
				case 6: return Tax_WhenToCalculate.After_Calc_SalesTax;
				default: return Tax_WhenToCalculate.Before_Calc_Discounts;
			}
            }
            set
            {
                try
                {
                    base.Int_Write("when_calc", (int)value);
                }
                catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); }
            }
		}

		#endregion	// Field Access properties

		/// <summary>
		/// Runs Fuel_Taxes004 with no parameters and returns its result table.
		/// </summary>
		public static System.Data.DataTable List_Taxes(string ConnectionString)
		{
			SqlCommand com = new SqlCommand();
			System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Taxes004", com);
            com.Dispose(); com = null;
			return dt;
		}
		public static System.Data.DataTable List_Taxes_NotOnItem(string ConnectionString, int ItemID)
		{
			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@item", System.Data.SqlDbType.Int, 4);
			com.Parameters["@item"].Value = ItemID;
			System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Taxes004b", com);
            com.Dispose(); com = null;
			return dt;
		}
		/// <summary>
		/// True only for a positive ID, so a lookup that returns 0 or a negative value counts as
		/// not found.
		/// </summary>
		public static bool DoesNameExist(string ConnectionString, string Name)
		{
			int intVal = GetID_ForName(ConnectionString, Name);
			if (intVal > 0) return true; 
			return false;
		}
		/// <summary>
		/// Returns the integer that Fuel_Taxes003 gives for the name. DoesNameExist treats a value
		/// above 0 as a match.
		/// </summary>
		public static int GetID_ForName(string ConnectionString, string Name)
		{
			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 50);
			com.Parameters["@name"].Value = Name;
			int intVal = AccessSP.Int_SP(ConnectionString, "Fuel_Taxes003", com);
			com.Dispose(); com = null;
			return intVal;
        }

        public static void DeleteTax_OnItemsUsingIt(string ConnectionString, int TaxID)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = TaxID;
            AccessSP.NonQuery(ConnectionString, "Fuel_Taxes006", com);
            com.Dispose(); com = null;
        }

        public static int NumberOfItems_UsingTax(string ConnectionString, int TankID)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = TankID;
            int intVal = AccessSP.Int_SP(ConnectionString, "Fuel_Taxes005", com);
            com.Dispose(); com = null;
            return intVal;
        }
	}

	/// <summary>
	/// Same record pattern as Taxes, but every tank belongs to the location ID given at
	/// construction.
	/// </summary>
	public class Farm : BaseRecord	// fuel tank
	{
		private long user_id;
		private string temp_forNew_1 = "";
        /// <summary>
        /// Used both in the navigation filter and as loc_id on newly inserted rows.
        /// </summary>
        private string strLocID = "";

		public Farm(string ConnectionString, string UserName, string LocationID)
		{
			Set_ConnectionString(ConnectionString);
            // Set before the navigation filter is built below, which reads it.
            strLocID = LocationID;
			Set_UserName(UserName);
			user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

			// security starts here
			bool[] arr_sec = BaseRecord.Security_Get_Info(ConnectionString, "Users", "username", UserName, "fuel_setup_create", "fuel_setup_edit", "fuel_setup_delete", "fuel_setup_view", "fuel_move", "fuel_batchretailupdate");
			base.Security_Set_Vars(arr_sec[0], arr_sec[1], arr_sec[2]);
			bSec_View = arr_sec[3];
			bSec_Move = arr_sec[4];
			bSec_BatchUpdate = arr_sec[5];
			// end of security

			Set_ForNavigation("Fuel_Tank", "name", NavigationFieldType.String);
            // The location ID is pasted into literal SQL, so each single quote is doubled to keep
            // the value inside the string literal: O'Hare becomes 'O''Hare'.
            Set_ForNavigation_ExtraWhere("loc_id = '" + strLocID.Replace("'", "''") + "'");
			Navigate_ToRecord += new GeneralDelegate_Int(this.Event_Navigate_ToRecord);
			Before_Insert += new GeneralDelegate(this.Tank_Before_Insert);
			Loaded_Record += new GeneralDelegate(this.Event_Loaded_Record);
			Reload_Record += new GeneralDelegate(this.Reload);
			// Tanks also stamp last-modified info from user_id on every save.
			Before_Save += new GeneralDelegate(this.Event_Before_Save);
            After_AnyTypeOfUpdate_ImportantField += new GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            After_AnyTypeOfUpdate += new GeneralDelegate(Event_After_AnyTypeOfUpdate);
		}

		/// <summary>
		/// Uses the same count rewrite as in Taxes, applied to the tank navigation statement.
		/// </summary>
		public int Navigation_GetNumberOfLoadedRecords()
		{
            string strSQL = base.Get_ForNavigation_FinalSQLStatement(1);
            string strTranSQL = strSQL;
            if (strSQL.IndexOf("TOP 1 id") != -1)
            {
                strTranSQL = strSQL.Substring(0, strSQL.IndexOf("TOP 1 id")) + "count(id) " + strSQL.Substring(strSQL.IndexOf("TOP 1 id") + "TOP 1 id".Length + 1);
                strTranSQL = strTranSQL.Replace(" ORDER BY id ASC", "");
                strSQL = strTranSQL;
            }
            return AccessSP.Manual_Query_Int(base.Get_ConnectionString, strSQL, null);
        }

		// start of security things
		public long Get_UserID { get { return user_id; } }
		private bool bSec_View;
		public bool Security_CanView { get { return bSec_View; } }
		private bool bSec_Move;
		public bool Security_CanMoveFuel { get { return bSec_Move; } }
		private bool bSec_BatchUpdate;
		public bool Security_CanBatchUpdateRetails { get { return bSec_BatchUpdate; } }
		// end of security things

        public event GeneralDelegate After_Delete_OBJ;
        public event GeneralDelegate_Int Deleted_Record_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
        public event GeneralDelegate_Int MarkedItemInactive;

		/// <summary>
		/// Runs when the base save raises Before_Save and records the user from the constructor as
		/// the last modifier.
		/// </summary>
		private void Event_Before_Save()
		{
			base.Set_LastModifiedInfo(user_id);
		}

		/// <summary>
		/// Fills the new row's name from AddNew and its loc_id from the constructor, then stamps
		/// the modifier, so a new tank always lands in this object's location.
		/// </summary>
		private void Tank_Before_Insert()
		{
            dt.Rows[0]["name"] = temp_forNew_1;
            dt.Rows[0]["loc_id"] = strLocID;
			base.Set_LastModifiedInfo(user_id);
        }


        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) After_AnyTypeOfUpdate_ImportantField_OBJ();
        }
        private void Event_After_AnyTypeOfUpdate()
        {
            if (After_AnyTypeOfUpdate_OBJ != null) After_AnyTypeOfUpdate_OBJ();
        }
		private void Event_Loaded_Record()
		{
			this.Loaded_ID = this.PrimaryKey;
			this.nav_CurrentFieldValue1 = this.Name;
		}
		private void Event_Navigate_ToRecord(int val)
		{
			this.Load(val);
		}

		public void AddNew(string Name)
		{
			if (!base.Security_CanAdd) throw new System.ApplicationException("ebis:This user account does not have access to add an item.");
			temp_forNew_1 = Name;

			SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = 0;

            Actual_InsertInfo(true, "Fuel_Tank001", com);
		}
		public void Load(int ID)
		{
			SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = ID;

            // Loads by ID alone. The location ID is not passed to this procedure.
            Actual_LoadInfo(true, "Fuel_Tank001", com, false);
		}
		public void Reload()
		{
			if (this.Loaded_ID != 0) this.Load(this.Loaded_ID);
		}
		public void Save()
		{
			if (base.Get_IsDirty)
			{
				try
                {
					Actual_SaveInfo();
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
			}
		}
        /// <summary>
        /// The procedure result decides the local effect. A result of -1 raises MarkedItemInactive
        /// with the ID and keeps the row loaded, 1 clears the local table, and any other value
        /// changes neither. The events after that fire whatever the result was.
        /// </summary>
        public void Delete()
        {
            if (!base.Security_CanDelete) throw new System.ApplicationException("sec101");
            int loadedID = PrimaryKey;

            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = loadedID;

            int intResult = AccessSP.Int_SP(base.Get_ConnectionString, "Fuel_Tank002", com);
            com.Dispose(); com = null;
            if (intResult == -1)
            {
                if (MarkedItemInactive != null) MarkedItemInactive(loadedID);
            }
            else if (intResult == 1)
            {
                dt.Rows.Clear();
                dt.AcceptChanges();
            }

            // These fire even when the tank was only marked inactive or the result was neither -1
            // nor 1.
            if (After_Delete_OBJ != null) After_Delete_OBJ();
            if (Deleted_Record_OBJ != null) Deleted_Record_OBJ(loadedID);
            Event_After_AnyTypeOfUpdate();
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null) After_AnyTypeOfUpdate_ImportantField_OBJ();
			Set_IsDirty(false);
        }

		#region Field Access properties

		public int PrimaryKey { get { return base.Int_Read("id"); } }
        	/// <summary>
        	/// Read-only here. It is written only by Tank_Before_Insert when the row is created.
        	/// </summary>
        	public string Location_ID { get { return base.String_Read("loc_id"); } }	
        	public string Name { get { return base.String_Read("name"); } set { try { base.String_Write("name", value, 50); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }
        	/// <summary>
        	/// Description and Notes each allow up to 255 characters in the base write.
        	/// </summary>
        	public string Description { get { return base.String_Read("descrip"); } set { try { base.String_Write("descrip", value, 255); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }
        	public string Notes { get { return base.String_Read("notes"); } set { try { base.String_Write("notes", value, 255); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }
        	public double Capacity { get { return base.Double_Read("capacity"); } set { try { base.Double_Write("capacity", value); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }
		public bool Inactive { get { return base.Boolean_Read("inactive"); } set { try { base.Boolean_Write("inactive", value); } catch (Exception ex) { throw new ApplicationException(ex.Message, ex.InnerException); } } }

		#endregion	// Field Access properties

        /// <summary>
        /// Returns the tanks that Fuel_Tank004 lists for one location.
        /// </summary>
        public static System.Data.DataTable List_Tanks(string ConnectionString, string LocationID)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            com.Parameters["@loc_id"].Value = LocationID;
            System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Tank004", com);
            com.Dispose(); com = null;
            return dt;
        }
		/// <summary>
		/// Same location parameter as List_Tanks, but it runs Fuel_Tank007.
		/// </summary>
		public static System.Data.DataTable List_Tanks_NotUsed(string ConnectionString, string LocationID)
		{
			SqlCommand com = new SqlCommand();
			com.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			com.Parameters["@loc_id"].Value = LocationID;
			System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "Fuel_Tank007", com);
			com.Dispose(); com = null;
			return dt;
		}
        /// <summary>
        /// Name checks are per location, so the same name can exist under different location IDs.
        /// </summary>
        public static bool DoesNameExist(string ConnectionString, string LocationID, string Name)
        {
            int intVal = GetID_ForName(ConnectionString, LocationID, Name);
            if (intVal > 0) return true;
            return false;
        }
        /// <summary>
        /// Both location and name are sent as VarChar(50), and the procedure's integer is returned
        /// as the ID.
        /// </summary>
        public static int GetID_ForName(string ConnectionString, string LocationID, string Name)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            com.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 50);
            com.Parameters["@loc_id"].Value = LocationID;
            com.Parameters["@name"].Value = Name;
            int intVal = AccessSP.Int_SP(ConnectionString, "Fuel_Tank003", com);
            com.Dispose(); com = null;
            return intVal;
        }
        /// <summary>
        /// The integer ID is assigned to a parameter declared as VarChar(50), and the string from
        /// Fuel_Tank006 is returned as the name.
        /// </summary>
        public static string GetName_FromID(string ConnectionString, int ID)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.VarChar, 50);
            com.Parameters["@id"].Value = ID;
            string strVal = AccessSP.String_SP(ConnectionString, "Fuel_Tank006", com);
            com.Dispose(); com = null;
            return strVal;
        }

        /// <summary>
        /// True when Fuel_Tank005 returns a value above 0 for the tank ID.
        /// </summary>
        public static bool IsTank_OnItem(string ConnectionString, int TankID)
        {
            SqlCommand com = new SqlCommand();
            com.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            com.Parameters["@id"].Value = TankID;
            int intVal = AccessSP.Int_SP(ConnectionString, "Fuel_Tank005", com);
            com.Dispose(); com = null;
            if (intVal > 0) return true;
            return false;
        }
	}
}
