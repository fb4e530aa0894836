using System;
using System.Data;

namespace LanraRel.Records.PO.Parts
{
	/// <summary>
	/// The table of destinations that Destinations.AddRecordsFromGenericTable reads: one row for
	/// each share of a part line's quantity (fid is the PO part line, dest the destination type,
	/// dest_num and dest_item the order and item it goes to).
	/// </summary>
	public class GenericDestinationTable
	{
		public static DataTable CreateGenericDestinationTable()
		{
			DataTable dt = new DataTable("Destinations");
			dt.Columns.Add("fid", typeof(long));
			dt.Columns.Add("dest", typeof(string));
			dt.Columns.Add("dest_num", typeof(string));
			dt.Columns.Add("dest_item", typeof(int));
			dt.Columns.Add("qty", typeof(double));
			dt.Columns.Add("consumable", typeof(bool));
			dt.Columns.Add("is_autoorder", typeof(bool));
			return dt;
		}

		/// <summary>
		/// A new row, not yet added, with no line, empty text, zero quantity and both flags false.
		/// </summary>
		public static DataRow CreateBlankRow(DataTable dt)
		{
			DataRow dr = dt.NewRow();
			dr["fid"] = 0;
			dr["dest"] = "";
			dr["dest_num"] = "";
			dr["dest_item"] = 0;
			dr["qty"] = 0;
			dr["consumable"] = false;
			dr["is_autoorder"] = false;
			return dr;
		}

		/// <summary>
		/// Points every row at the PO part line, once that line has been saved and has its key.
		/// </summary>
		public static void SetAllDestinations_ForeignID(DataTable dt, long ForeignID)
		{
			foreach(DataRow dr in dt.Rows)
			{
				dr["fid"] = ForeignID;
			}
		}
	}
}
