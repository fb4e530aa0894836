using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The logbook layout settings of a location (Options_LogBook): the characters that separate
	/// the items, and whether items carry their numbers.
	/// </summary>
	public class LogBook
	{
		private string dbString;
		private DataTable dt = new DataTable();

		public LogBook(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		public void Load(string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			dt = AccessSP.Manual_Query_DataSet(dbString, "SELECT * FROM Options_LogBook WHERE loc_id = @loc_id", cmd).Tables[0];
		}

		public string LogBook_SeparatorCharacters
		{
			get { return (dt.Rows.Count == 0) ? "" : dt.Rows[0]["separator_characters"].ToString(); }
		}

		public bool Show_Item_Numbers
		{
			get { return dt.Rows.Count > 0 && dt.Rows[0]["show_item_numbers"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["show_item_numbers"]); }
		}
	}
}
