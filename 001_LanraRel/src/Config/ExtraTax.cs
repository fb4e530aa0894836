using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Records;

namespace LanraRel.Config
{
	/// <summary>
	/// The extra (user defined) taxes set up for a location (Options_ExtraTax), which new work
	/// orders copy into their own extra taxes. The columns are those of the work order's copy.
	/// </summary>
	public class ExtraTax
	{
		private string dbString;
		private DataTable dt = new DataTable();

		public ExtraTax(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		public void Load(long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@id", ID);
			dt = AccessSP.Manual_Query_DataSet(dbString, "SELECT * FROM Options_ExtraTax WHERE id = @id", cmd).Tables[0];
		}

		private bool Flag(string Column)
		{
			if (dt.Rows.Count == 0 || dt.Rows[0][Column] == DBNull.Value) return false;
			return Convert.ToBoolean(dt.Rows[0][Column]);
		}

		private double Amount(string Column)
		{
			if (dt.Rows.Count == 0 || dt.Rows[0][Column] == DBNull.Value) return 0;
			return Convert.ToDouble(dt.Rows[0][Column]);
		}

		public ExtraTaxInfo ReturnInfo()
		{
			ExtraTaxInfo Info = new ExtraTaxInfo();
			Info.NameOfTax = (dt.Rows.Count == 0) ? "" : dt.Rows[0]["name"].ToString();
			Info.Labor = Flag("labor");
			Info.Labor_OSR = Flag("labor_osr");
			Info.Parts = Flag("parts");
			Info.Parts_OSR = Flag("parts_osr");
			Info.ShipIn = Flag("ship_in");
			Info.ShipOut = Flag("ship_out");
			Info.EPACharges = Flag("epa");
			Info.OilAnalysis = Flag("oil");
			Info.PilotServices = Flag("pilot");
			Info.ShopSupplies = Flag("shop");
			Info.MiscCharges = Flag("misc");
			Info.Fuel = Flag("fuel");
			Info.TireDisposal = Flag("tire");
			Info.AlwaysTax = Flag("always_tax");
			Info.Percentage = Amount("tax_percent");
			Info.MinAmount = Amount("min_amount");
			Info.MaxAmount = Amount("max_amount");
			return Info;
		}

		/// <summary>
		/// The extra taxes of the location: id in column 0, then name.
		/// </summary>
		public static DataTable ListNames(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			return AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT id, name FROM Options_ExtraTax WHERE loc_id = @loc_id ORDER BY name", cmd).Tables[0];
		}
	}
}
