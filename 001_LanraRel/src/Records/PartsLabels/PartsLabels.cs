/*
 * Records one part label row by calling the Parts_Labels_Insert stored procedure with the given
 * location, company, part, PO, serial, lot and location values.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using CalvaTia.Data;

namespace LanraRel.Records.PartsLabels
{
	/// <summary>
	/// Stores part label records.
	/// </summary>
	public class PartsLabels
	{
		public PartsLabels()
		{
		}

		/// <summary>
		/// Each parameter is added by name and value, so its SQL type is inferred from the string
		/// argument rather than declared.
		/// </summary>
		public static void AddPartsLabelRecord(string ConnectionString, string LocationID,
			string CompanyName, string PartNumber,
			string PONumber, string Serial, string Lot, string Location)
		{
			SqlCommand DBCommand = new SqlCommand();
			DBCommand.Parameters.Add("@loc_id", LocationID);
			DBCommand.Parameters.Add("@company_name", CompanyName);
			DBCommand.Parameters.Add("@part_number", PartNumber);
			DBCommand.Parameters.Add("@po_num", PONumber);
			DBCommand.Parameters.Add("@serial", Serial);
			DBCommand.Parameters.Add("@lot", Lot);
			DBCommand.Parameters.Add("@location", Location);
			AccessSP.NonQuery(ConnectionString, "Parts_Labels_Insert", DBCommand);
		}
	}
}
