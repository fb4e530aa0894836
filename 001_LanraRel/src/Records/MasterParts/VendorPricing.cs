/*
 * Lists, adds, deletes and counts vendor price rows for a part through AccessSP, each method using
 * one of the numbered MParts_VendorPricing procedures. Every method declares its parameters with
 * an explicit SQL type and size, assigns their values by parameter name, makes the call, and
 * disposes the command only after AccessSP has returned.
 */
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Summary description for VendorPricing.
	/// </summary>
	public class VendorPricing
	{
		public VendorPricing()
		{

		}

		/// <summary>
		/// Returns the table that AccessSP.Table_SP gives back for MParts_VendorPricing002, with
		/// the part number as the only parameter.
		/// </summary>
		public static DataTable ListPrices(string ConnectionString, string PartNumber)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);

			myCommand.Parameters["@part_number"].Value = PartNumber;

			DataTable _table = AccessSP.Table_SP(ConnectionString, "MParts_VendorPricing002", myCommand);
			myCommand.Dispose();
			myCommand = null;

			return _table;
		}

		/// <summary>
		/// Cost, core charge and quantity are sent as SQL float. Notes are declared at 250
		/// characters, while the other text fields are declared at 50.
		/// </summary>
		public static void AddPrice(string ConnectionString, string PartNumber, string VendorName, double Cost,
			string Contact, string Notes, string Condition, string LeadTime, double Core_Charge, double Qty)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@vendor", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@cost", System.Data.SqlDbType.Float, 8);
			myCommand.Parameters.Add("@contact", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@notes", System.Data.SqlDbType.VarChar, 250);
			myCommand.Parameters.Add("@condition", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@lead_time", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@core_charge", System.Data.SqlDbType.Float, 8);
			myCommand.Parameters.Add("@qty", System.Data.SqlDbType.Float, 8);

			myCommand.Parameters["@part_number"].Value = PartNumber;
			myCommand.Parameters["@vendor"].Value = VendorName;
			myCommand.Parameters["@cost"].Value = Cost;
			myCommand.Parameters["@contact"].Value = Contact;
			myCommand.Parameters["@notes"].Value = Notes;
			myCommand.Parameters["@condition"].Value = Condition;
			myCommand.Parameters["@lead_time"].Value = LeadTime;
			myCommand.Parameters["@core_charge"].Value = Core_Charge;
			myCommand.Parameters["@qty"].Value = Qty;

			AccessSP.NonQuery(ConnectionString, "MParts_VendorPricing001", myCommand);

			myCommand.Dispose();
			myCommand = null;
		}

		/// <summary>
		/// ID is sent as a 4-byte int to MParts_VendorPricing003.
		/// </summary>
		public static void DeletePrice(string ConnectionString, int ID)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);

			myCommand.Parameters["@id"].Value = ID;

			AccessSP.NonQuery(ConnectionString, "MParts_VendorPricing003", myCommand);

			myCommand.Dispose();
			myCommand = null;
		}

		/// <summary>
		/// The count comes straight from AccessSP.Int_SP rather than from the rows of a table.
		/// </summary>
		public static int NumberOfRecords(string ConnectionString, string PartNumber)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);

			myCommand.Parameters["@part_number"].Value = PartNumber;

			int _num = AccessSP.Int_SP(ConnectionString, "MParts_VendorPricing005", myCommand);
			myCommand.Dispose();
			myCommand = null;

			return _num;
		}
	}
}
