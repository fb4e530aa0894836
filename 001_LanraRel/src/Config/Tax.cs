using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The tax settings of one location (Options_Tax, one row per loc_id): the method and rates
	/// that new work orders copy (same column names as WO_Overview), which charges are taxed, the
	/// purchase order tax flags, and the tax calculation itself. Rates are fractions: 0.075 is
	/// 7.5%.
	/// </summary>
	public class Tax
	{
		private string dbString;
		private string strLocationID;
		private DataTable dt = new DataTable();

		public Tax(string ConnectionString, string LocationID)
		{
			dbString = ConnectionString;
			strLocationID = LocationID;
		}

		public void DisposeEverything()
		{
			dt.Dispose();
		}

		public void Load()
		{
			dt = Select(dbString, strLocationID);
		}

		private static DataTable Select(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			return AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT * FROM Options_Tax WHERE loc_id = @loc_id", cmd).Tables[0];
		}

		// With no row for the location, flags read false, rates 0 and text "".
		private bool Flag(string Column)
		{
			if (dt.Rows.Count == 0 || dt.Rows[0][Column] == DBNull.Value) return false;
			return Convert.ToBoolean(dt.Rows[0][Column]);
		}

		private double Rate(string Column)
		{
			if (dt.Rows.Count == 0 || dt.Rows[0][Column] == DBNull.Value) return 0;
			return Convert.ToDouble(dt.Rows[0][Column]);
		}

		private string Text(string Column)
		{
			if (dt.Rows.Count == 0) return "";
			return dt.Rows[0][Column].ToString();
		}

		#region Location settings
		public string TaxMethod { get { return Text("tax_method"); } }
		public double TaxRate { get { return Rate("tax_rate"); } }
		public double TaxRate_Above { get { return Rate("tax_above"); } }
		public double TaxRate_Below { get { return Rate("tax_below"); } }
		public double TaxRate_BreakoffAmount { get { return Rate("tax_break"); } }
		public bool UseIndividualTaxRate { get { return Flag("use_individual_rates"); } }

		public bool Labor { get { return Flag("tax_labor"); } }
		public bool Labor_OSR { get { return Flag("tax_labor_osr"); } }
		public bool Parts { get { return Flag("tax_parts"); } }
		public bool Parts_OSR { get { return Flag("tax_parts_osr"); } }
		public bool ShipOut { get { return Flag("tax_shipout"); } }
		public bool ShipIn { get { return Flag("tax_shipin"); } }
		public bool ShipOut_OSR { get { return Flag("tax_ship_out_osr"); } }
		public bool ShipIn_OSR { get { return Flag("tax_ship_in_osr"); } }
		public bool EPACharges { get { return Flag("tax_epa"); } }
		public bool OilAnalysis { get { return Flag("tax_oil"); } }
		public bool PilotServices { get { return Flag("tax_pilot"); } }
		public bool MiscCharges { get { return Flag("tax_misc"); } }
		public bool ShopSupplies { get { return Flag("tax_shop"); } }
		public bool Fuel { get { return Flag("tax_fuel"); } }
		public bool TireDisposal { get { return Flag("tax_tire"); } }
		public bool Cores { get { return Flag("tax_cores"); } }
		public bool Cores_OnCredit { get { return Flag("tax_cores_credit"); } }

		public bool Tax_POS_Labor { get { return Flag("tax_pos_labor"); } }
		public bool Tax_POS_Parts { get { return Flag("tax_pos_parts"); } }
		public bool Tax_POS_ShippingIn { get { return Flag("tax_pos_shipin"); } }
		public bool Tax_POS_ShippingOut { get { return Flag("tax_pos_shipout"); } }
		public bool Tax_POP_Parts { get { return Flag("tax_pop_parts"); } }
		public bool Tax_POP_Shipping { get { return Flag("tax_pop_ship"); } }
		public string Rename_PO_Tax { get { return Text("rename_po_tax"); } }
		#endregion

		public static bool UsingIndividualTaxRates(string ConnectionString, string LocationID)
		{
			Tax t = new Tax(ConnectionString, LocationID);
			t.Load();
			return t.UseIndividualTaxRate;
		}

		/// <summary>
		/// Whether a work order that is not taxable is to be pointed out to the user.
		/// </summary>
		public static bool Show_Tax_Warning(string ConnectionString, string LocationID)
		{
			Tax t = new Tax(ConnectionString, LocationID);
			t.Load();
			return t.Flag("show_tax_warning");
		}

		/// <summary>
		/// "Standard" (or no method) taxes the whole amount at Rate. Any other method is tiered:
		/// Rate on the whole amount, plus Below on the part up to Breakoff and Above on the part
		/// over it. With Below, Above and Breakoff at 0 both give Amount * Rate.
		/// </summary>
		public static double FigureOutActualTax(double Amount, string Method, double Rate, double Below, double Above, double Breakoff)
		{
			double tax = Amount * Rate;
			if (Method == "Standard" || Method == "")
			{
				return tax;
			}
			tax += Math.Min(Amount, Breakoff) * Below;
			if (Amount > Breakoff)
			{
				tax += (Amount - Breakoff) * Above;
			}
			return tax;
		}

		/// <summary>
		/// The rate as a percentage with only the decimals it needs: 0.0825 gives "8.25%" and 0.07
		/// gives "7%".
		/// </summary>
		public static string FormatTaxAsPercentage(double Rate)
		{
			return Math.Round(Rate * 100, 4).ToString("0.####") + "%";
		}
	}
}
