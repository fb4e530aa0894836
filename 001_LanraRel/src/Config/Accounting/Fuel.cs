/*
 * Holds one fuel accounting settings record for a location in memory. Load runs a select stored
 * procedure by location and name and keeps the returned table. The properties read and write
 * columns of that table's first row, and Save sends the row's current values to a save stored
 * procedure and returns its status text. Load must run before any property or Save, since each one
 * indexes row zero of the loaded table. DisposeEverything releases the table and clears the
 * connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Config.Accounting {

	public class Fuel  {

		private string dbString;
		private SqlDataAdapter da;
		/// <summary>
		/// Filled only by Load; if the select returns no rows, every property and Save fail on the
		/// row zero lookup.
		/// </summary>
		private DataTable dt;

		public Fuel(string ConnectionString) {
			this.dbString = ConnectionString;
		}

		public void DisposeEverything()  {
			dbString = "";
			dbString = null;
			if (da != null)
				da.Dispose();
			da = null;
			if (dt != null)
				dt.Dispose();
			dt = null;
		}

		/// <summary>
		/// Each call replaces the held table, so property values always reflect the most recent
		/// Load.
		/// </summary>
		public void Load(string Name, string LocationID) {

			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar, 50);

			sqlCmd.Parameters["@loc_id"].Value = LocationID;
			sqlCmd.Parameters["@name"].Value = Name;

			dt = AccessSP.Table_SP(dbString, "Options_Accounting_Fuel_Select", sqlCmd);

			sqlCmd.Dispose();
			sqlCmd = null;
		}

		/// <summary>
		/// Every value is read back through the properties, so edits made with the setters since
		/// Load are what gets saved.
		/// </summary>
		public string Save() {

			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@fuel_generic",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@fuel_generic_tax",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@parts",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@other_items",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@tax_other",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@nontax_account",System.Data.SqlDbType.VarChar, 50);
			sqlCmd.Parameters.Add("@use_as_refnum",System.Data.SqlDbType.Bit, 1);
			sqlCmd.Parameters.Add("@prepaid_as_payment",System.Data.SqlDbType.Bit, 1);
			sqlCmd.Parameters.Add("@inv_prepaid_item", System.Data.SqlDbType.VarChar, 50);

			// LocationID has no setter, so the location saved is always the one the row was loaded
			// with.
			sqlCmd.Parameters["@loc_id"].Value = LocationID;
			sqlCmd.Parameters["@name"].Value = Name;
			sqlCmd.Parameters["@fuel_generic"].Value = FuelGeneric;
			sqlCmd.Parameters["@fuel_generic_tax"].Value = FuelGenericTax;
			sqlCmd.Parameters["@parts"].Value = Parts;
			sqlCmd.Parameters["@other_items"].Value = OtherItems;
			sqlCmd.Parameters["@tax_other"].Value = TaxOther;
			sqlCmd.Parameters["@nontax_account"].Value = NonTaxAccount;
			sqlCmd.Parameters["@use_as_refnum"].Value = UseGarnoDorNo;
			sqlCmd.Parameters["@prepaid_as_payment"].Value = PrepaidAsPayment;
			sqlCmd.Parameters["@inv_prepaid_item"].Value = InvoicePrepaidItem;


			// The status text from the procedure is returned to the caller unchanged, not
			// interpreted here.
			string status = AccessSP.String_SP(dbString, "Options_Accounting_Fuel_Save", sqlCmd);

			sqlCmd.Dispose();
			sqlCmd = null;

			return status;
		}

		public string Name {
			get{return dt.Rows[0]["name"].ToString();}
			set{dt.Rows[0]["name"] = value;}
		}

		public string FuelGeneric {
			get{return dt.Rows[0]["fuel_generic"].ToString();}
			set{dt.Rows[0]["fuel_generic"] = value;}
		}

		public string FuelGenericTax {
			get{return dt.Rows[0]["fuel_generic_tax"].ToString();}
			set{dt.Rows[0]["fuel_generic_tax"] = value;}
		}

		public string Parts {
			get{return dt.Rows[0]["parts"].ToString();}
			set{dt.Rows[0]["parts"] = value;}
		}

		public string OtherItems {
			get{return dt.Rows[0]["other_items"].ToString();}
			set{dt.Rows[0]["other_items"] = value;}
		}

		public string TaxOther {
			get{return dt.Rows[0]["tax_other"].ToString();}
			set{dt.Rows[0]["tax_other"] = value;}
		}

		public string NonTaxAccount {
			get{return dt.Rows[0]["nontax_account"].ToString();}
			set{dt.Rows[0]["nontax_account"] = value;}
		}

		public string InvoicePrepaidItem {
			get{return dt.Rows[0]["inv_prepaid_item"].ToString();}
			set{dt.Rows[0]["inv_prepaid_item"] = value;}
		}

		public bool UseGarnoDorNo {
			// The bit column is turned into its text form, such as "True", and then parsed back
			// into a bool.
			get{return Convert.ToBoolean(dt.Rows[0]["use_as_refnum"].ToString());}
			set{dt.Rows[0]["use_as_refnum"] = value;}
		}

		public bool PrepaidAsPayment {
			get{return Convert.ToBoolean(dt.Rows[0]["prepaid_as_payment"].ToString());}
			set{dt.Rows[0]["prepaid_as_payment"] = value;}
		}

		/// <summary>
		/// Read-only, so the location of a loaded record can't be changed through this class.
		/// </summary>
		public string LocationID {
			get{return dt.Rows[0]["loc_id"].ToString();}
		}
	}
}
