using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The tax rates of one county at a location (Options_County: loc_id, name and the same rate
	/// columns as Options_Tax), used for customers whose county has its own rates.
	/// </summary>
	public class County
	{
		private string dbString;
		private string strLocationID;
		private DataTable dt = new DataTable();

		public County(string ConnectionString, string LocationID)
		{
			dbString = ConnectionString;
			strLocationID = LocationID;
		}

		public void DisposeEverything()
		{
			dt.Dispose();
		}

		public void Load(string CountyName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", strLocationID);
			cmd.Parameters.AddWithValue("@name", CountyName);
			dt = AccessSP.Manual_Query_DataSet(dbString, "SELECT * FROM Options_County WHERE loc_id = @loc_id AND name = @name", cmd).Tables[0];
		}

		private double Rate(string Column)
		{
			if (dt.Rows.Count == 0 || dt.Rows[0][Column] == DBNull.Value) return 0;
			return Convert.ToDouble(dt.Rows[0][Column]);
		}

		public bool DidFindRecord { get { return dt.Rows.Count > 0; } }
		public string TaxMethod { get { return (dt.Rows.Count == 0) ? "" : dt.Rows[0]["tax_method"].ToString(); } }
		public double TaxRate_Standard { get { return Rate("tax_rate"); } }
		public double TaxRate_Above { get { return Rate("tax_above"); } }
		public double TaxRate_Below { get { return Rate("tax_below"); } }
		public double TaxRate_Breakoff { get { return Rate("tax_break"); } }

		/// <summary>
		/// The county's method and rates; an unknown county gives an empty method and zero rates.
		/// </summary>
		public static TaxedInfo GetCountyTaxRate(string ConnectionString, string LocationID, string CountyName)
		{
			County c = new County(ConnectionString, LocationID);
			c.Load(CountyName);
			TaxedInfo t = new TaxedInfo();
			t.TaxMethod = c.TaxMethod;
			t.TaxRate = c.TaxRate_Standard;
			t.TaxRate_Above = c.TaxRate_Above;
			t.TaxRate_Below = c.TaxRate_Below;
			t.TaxRate_Break = c.TaxRate_Breakoff;
			c.DisposeEverything();
			return t;
		}
	}
}
