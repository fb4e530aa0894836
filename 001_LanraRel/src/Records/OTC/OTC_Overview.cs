/*
 * Holds one sale's row in a DataTable that LoadFromID fills through a parameterized query. Every
 * instance property reads the first row through Field, which gives DBNull when there is no table,
 * no row or no such column. Text, Flag and Number then turn DBNull into "", false or 0. The markup
 * option is read once per load and cached. The static look-ups query the same table without an
 * instance: each builds a SqlCommand only to carry parameters, passes it to AccessSP and disposes
 * it. Construct, call LoadFromID, then read properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.OTC
{
	/// <summary>
	/// The head of one over-the-counter sale (quote, invoice or return): one row of the table
	/// OTC_Overview, read by LoadFromID. An invoice stays open until it is processed (date_proc set).
	/// </summary>
	public class OTC_Overview
	{
		/// <summary>
		/// The connection string for LoadFromID and for the location's markup option.
		/// </summary>
		private string dbString;
		/// <summary>
		/// Starts as an empty table, so every property reads its default before any load.
		/// LoadFromID replaces it with the query's first table.
		/// </summary>
		private DataTable dt = new DataTable();
		/// <summary>
		/// Cached at load time so that DoNotUseMarkupFormula does not run a query on each read.
		/// </summary>
		private bool bNoMarkupFormula = false;

		/// <summary>
		/// Only stores the connection string; nothing is queried until LoadFromID.
		/// </summary>
		public OTC_Overview(string ConnectionString, string UserName)
		{
			dbString = ConnectionString;
		}

		/// <summary>
		/// Field checks dt for null, so properties that go through Text, Flag or Number still
		/// return "", false or 0 after this.
		/// </summary>
		public void DisposeEverything()
		{
			dt.Dispose();
			dt = null;
			dbString = null;
		}

		/// <summary>
		/// Loads the sale with this id; with no such row every property reads as blank, false or 0.
		/// </summary>
		public void LoadFromID(long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = ID;
			// Only Rows[0] is ever read; if more than one row matched, the others are ignored.
			dt = AccessSP.Manual_Query_DataSet(dbString, "SELECT * FROM OTC_Overview WHERE id = @id", cmd).Tables[0];
			// The command only carries the parameter to AccessSP, so it is disposed right after
			// the query.
			cmd.Dispose();

			// The markup choice is the location's parts option.
			bNoMarkupFormula = LanraRel.Config.Options.DoNotUseMarkup(dbString, LocationID);
		}

		public DataTable GetActualDataTable()
		{
			return dt;
		}

		/// <summary>
		/// This single guard lets every column property tolerate a missing load, a missing row or a
		/// column absent from the table, without throwing.
		/// </summary>
		private object Field(string col)
		{
			if (dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains(col)) return DBNull.Value;
			return dt.Rows[0][col];
		}
		/// <summary>
		/// DBNull.ToString() returns "", so null columns read as empty text.
		/// </summary>
		private string Text(string col)
		{
			return Field(col).ToString();
		}
		private bool Flag(string col)
		{
			object o = Field(col);
			// Null reads as false; otherwise Convert.ToBoolean decides, so a bit of 1 gives true.
			return o != DBNull.Value && Convert.ToBoolean(o);
		}
		private double Number(string col)
		{
			object o = Field(col);
			return o == DBNull.Value ? 0 : Convert.ToDouble(o);
		}

		/// <summary>
		/// Reads 0 when nothing was loaded or the id matched no row, since a real key is never
		/// DBNull.
		/// </summary>
		public long PrimaryKey { get { object o = Field("id"); return o == DBNull.Value ? 0 : Convert.ToInt64(o); } }
		public string OTCNumber { get { return Text("num"); } }
		public string CustomerID { get { return Text("cust_id"); } }
		public string LocationID { get { return Text("loc_id"); } }
		public string CompanyName { get { return Text("company_name"); } }
		public bool IsInvoice { get { return Flag("is_invoice"); } }
		public bool IsReturn { get { return Flag("is_return"); } }
		public string OTC_Type { get { return Text("otc_type"); } }
		/// <summary>
		/// Checks the row count itself instead of using Field, because GetDate takes the row and
		/// the column name.
		/// </summary>
		public string DateProcessed { get { return dt.Rows.Count == 0 ? "" : CalvaTia.Date.LoadSaveDate.GetDate(dt.Rows[0], "date_proc"); } }
		public string ExportDate { get { return dt.Rows.Count == 0 ? "" : CalvaTia.Date.LoadSaveDate.GetDate(dt.Rows[0], "export_date"); } }
		public string SoldBy { get { return Text("sold_by"); } }
		public string PONumber { get { return Text("customer_po"); } }
		public string CurrencyOverride { get { return Text("currency_override"); } }

		// discounts on parts, as the customer's OTC account sets them
		public bool Discount_Parts_Use { get { return Flag("parts_dis"); } }
		public bool Discount_Parts_IsOverCost { get { return Flag("parts_dis_overcost"); } }
		public double Discount_Parts { get { return Number("parts_percent"); } }
		/// <summary>
		/// Comes from the location's option, not from the sale's row.
		/// </summary>
		public bool DoNotUseMarkupFormula { get { return bNoMarkupFormula; } }

		// charges
		public double ShipIn_Cost { get { return Number("ship_in"); } }
		public double ShipOut_Cost { get { return Number("ship_out"); } }
		public double RestockingFee { get { return Number("restock_fee"); } }

		// tax
		public bool Taxable { get { return Flag("taxable"); } }
		/// <summary>
		/// TaxRate, TaxRate_Below, TaxRate_Above and TaxBreak are returned as stored. Nothing here
		/// combines them.
		/// </summary>
		public string TaxMethod { get { return Text("tax_method"); } }
		public double TaxRate { get { return Number("tax_rate"); } }
		public double TaxRate_Below { get { return Number("tax_below"); } }
		public double TaxRate_Above { get { return Number("tax_above"); } }
		public double TaxBreak { get { return Number("tax_break"); } }
		public bool Tax_Parts { get { return Flag("tax_parts"); } }
		public bool Tax_ShipIn { get { return Flag("tax_shipin"); } }
		public bool Tax_ShipOut { get { return Flag("tax_shipout"); } }
		public bool Tax_DropShip { get { return Flag("tax_dropship"); } }
		public bool Tax_MiscCharges { get { return Flag("tax_misc"); } }
		public bool Tax_Hazardous { get { return Flag("tax_haz"); } }
		public bool Tax_AOG { get { return Flag("tax_aog"); } }
		public bool Tax_Cores { get { return Flag("tax_cores"); } }
		public bool Tax_Cores_CreditInvoice { get { return Flag("tax_cores_credit"); } }
		public bool Tax_Restocking { get { return Flag("tax_restock"); } }

		// payment and shipping
		public string Payment_Method { get { return Text("payment_method"); } }
		public string Payment_CreditCard_Name { get { return Text("cc_name"); } }
		public string Payment_CreditCard_Type { get { return Text("cc_type"); } }
		public string Payment_CreditCard_Expiration { get { return Text("cc_expire"); } }
		public string Payment_CreditCard_Address { get { return Text("cc_address"); } }
		public string Payment_CreditCard_Address2 { get { return Text("cc_address2"); } }
		public string Payment_CreditCard_City { get { return Text("cc_city"); } }
		public string Payment_CreditCard_State { get { return Text("cc_state"); } }
		public string Payment_CreditCard_Zipcode { get { return Text("cc_zip"); } }
		public string Payment_CreditCard_Country { get { return Text("cc_country"); } }
		public bool Payment_CreditCard_CountryShow { get { return Flag("cc_country_show"); } }
		/// <summary>
		/// The card number with every character but the last four shown as '*'.
		/// </summary>
		public string Payment_CreditCard_Number_HideAllBut4
		{
			get
			{
				// Example: "98765432" gives "****5432". A value of 4 or fewer characters,
				// including "" when there is no row, is returned as is.
				string num = Text("cc_number");
				if (num.Length <= 4) return num;
				return new string('*', num.Length - 4) + num.Substring(num.Length - 4);
			}
		}
		public string ShipTo { get { return Text("ship_to"); } }
		public string Ship_OtherAddress { get { return Text("ship_other_address"); } }

		#region Static look-ups

		/// <summary>
		/// The id goes in as a parameter, while Column is placed into the SQL text as given; the
		/// callers here pass fixed column names. Returns the first value, or DBNull when the id
		/// matches no row.
		/// </summary>
		private static object Lookup(string ConnectionString, string Column, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = ID;
			DataTable t = AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT " + Column + " FROM OTC_Overview WHERE id = @id", cmd).Tables[0];
			cmd.Dispose();
			return t.Rows.Count == 0 ? DBNull.Value : t.Rows[0][0];
		}

		public static bool IsAnInvoice(string ConnectionString, long ID)
		{
			object o = Lookup(ConnectionString, "is_invoice", ID);
			// A missing sale reads as not an invoice.
			return o != DBNull.Value && Convert.ToBoolean(o);
		}

		public static bool IsTaxable(string ConnectionString, long ID)
		{
			object o = Lookup(ConnectionString, "taxable", ID);
			return o != DBNull.Value && Convert.ToBoolean(o);
		}

		/// <summary>
		/// Open: the sale exists and is not processed yet.
		/// </summary>
		public static bool IsInvoiceOpen(string ConnectionString, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = ID;
			// Counts only unprocessed rows, so a missing id and a processed sale both give 0 and
			// report closed.
			int n = AccessSP.Manual_Query_Int(ConnectionString, "SELECT COUNT(*) FROM OTC_Overview WHERE id = @id AND date_proc IS NULL", cmd);
			cmd.Dispose();
			return n > 0;
		}

		public static string GetOTC_Location_FromMainID(string ConnectionString, long ID)
		{
			// A missing id gives "", because DBNull converts to empty text.
			return Lookup(ConnectionString, "loc_id", ID).ToString();
		}

		public static string GetOTC_Number_FromMainID(string ConnectionString, long ID)
		{
			return Lookup(ConnectionString, "num", ID).ToString();
		}

		/// <summary>
		/// The number of the sale that holds the part line OTC_Parts.id = PartID.
		/// </summary>
		public static string GetOTCNumber_FromPartID(string ConnectionString, long PartID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = PartID;
			// Joins each part line to its sale through p.fid = o.id.
			string num = AccessSP.Manual_Query_String(ConnectionString, "SELECT o.num FROM OTC_Overview o INNER JOIN OTC_Parts p ON p.fid = o.id WHERE p.id = @id", cmd);
			cmd.Dispose();
			return num;
		}

		/// <summary>
		/// The id of the sale with this number at this location and company, 0 when there is none.
		/// </summary>
		public static long GetMainID_FromOTCNumber(string ConnectionString, string OTCNumber, string LocationID, string CompanyName, bool IsInvoice, bool IsReturn)
		{
			// NumberCommand supplies the number, location and company. The invoice and return bits
			// narrow the match to one kind of sale.
			SqlCommand cmd = NumberCommand(OTCNumber, LocationID, CompanyName);
			cmd.Parameters.Add("@is_invoice", SqlDbType.Bit).Value = IsInvoice;
			cmd.Parameters.Add("@is_return", SqlDbType.Bit).Value = IsReturn;
			// With several matching rows, the highest id wins: if ids 40 and 57 share a number, 57
			// is returned.
			long id = AccessSP.Manual_Query_Int64(ConnectionString,
				"SELECT TOP 1 id FROM OTC_Overview WHERE num = @num AND loc_id = @loc_id AND company_name = @company_name AND is_invoice = @is_invoice AND is_return = @is_return ORDER BY id DESC", cmd);
			cmd.Dispose();
			return id;
		}

		public static bool DoesExist_OTCInvoiceNumber(string ConnectionString, string OTCNumber, string CompanyName, string LocationID, bool IsReturn)
		{
			// This method takes CompanyName before LocationID, while GetMainID_FromOTCNumber takes
			// them the other way round; the arguments are reordered here to match.
			return GetMainID_FromOTCNumber(ConnectionString, OTCNumber, LocationID, CompanyName, true, IsReturn) > 0;
		}

		/// <summary>
		/// The number of the newest open invoice with this number, "" when none is open.
		/// </summary>
		public static string GetOpenOTCNumber(string ConnectionString, string LocationID, string CompanyName, string OTCNumber)
		{
			// Returns the same number that was passed in when an open invoice exists, so callers
			// can use it as an existence test.
			SqlCommand cmd = NumberCommand(OTCNumber, LocationID, CompanyName);
			string num = AccessSP.Manual_Query_String(ConnectionString,
				"SELECT TOP 1 num FROM OTC_Overview WHERE num = @num AND loc_id = @loc_id AND company_name = @company_name AND is_invoice = 1 AND date_proc IS NULL ORDER BY id DESC", cmd);
			cmd.Dispose();
			return num;
		}

		/// <summary>
		/// Shared by both number look-ups, so they match on the same three columns with the same
		/// parameter types.
		/// </summary>
		private static SqlCommand NumberCommand(string OTCNumber, string LocationID, string CompanyName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@num", SqlDbType.VarChar, 50).Value = OTCNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
			cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100).Value = CompanyName;
			return cmd;
		}

		#endregion
	}
}
