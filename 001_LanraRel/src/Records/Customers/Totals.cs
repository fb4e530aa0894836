namespace LanraRel.Records.Customers
{
  /// <summary>
  /// Summary description for Totals.
  /// </summary>
  public class Totals
  {
    public Totals()
    {
    }

    /// <summary>
    /// Returns the customer's over-the-counter spending total as computed by the stored procedure.
    /// </summary>
    public static double GetAmountSpent_OTC( string ConnectionString, string CustomerID )
    {
		System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
		// The customer ID is sent as VarChar(50), so the declared size caps it at 50 characters.
		cmd.Parameters.Add( "@cust_id", System.Data.SqlDbType.VarChar, 50);
		cmd.Parameters["@cust_id"].Value = CustomerID;
		double dblAmount = CalvaTia.Data.AccessSP.Double_SP( ConnectionString, "Customers_Totals_OTC_GetForCustomer", cmd);
		cmd.Dispose();
		cmd = null;

		return dblAmount;
    }

	/// <summary>
	/// Same customer total, but returned as a table broken down by year.
	/// </summary>
	public static System.Data.DataTable GetAmountSpent_OTC_ByYear( string ConnectionString, string CustomerID )
	{
		System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
		cmd.Parameters.Add( "@cust_id", System.Data.SqlDbType.VarChar, 50);
		cmd.Parameters["@cust_id"].Value = CustomerID;
		System.Data.DataTable dtTable = CalvaTia.Data.AccessSP.Table_SP( ConnectionString, "Customers_Totals_OTC_GetForCustomer_YearBreakdown", cmd);
		cmd.Dispose();
		cmd = null;

		return dtTable;
	}

    /// <summary>
    /// Represents sales income that is held for the customer.
    /// Because we subtract for cildren and have costs in the total it
    /// is possible (although unlikely) for this to be a negative value.
    /// </summary>
    public static double GetAmountDue_OTC( string ConnectionString, string CustomerID)
    {
		System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
		// Unlike the other two calls, the parameter type here is inferred from the string value
		// rather than declared as VarChar(50).
		cmd.Parameters.Add( "@cust_id", CustomerID);
		double dblAmount = CalvaTia.Data.AccessSP.Double_SP( ConnectionString, "Customers_Totals_OTC_GetAmountDue", cmd);
		cmd.Dispose();
		cmd = null;

		return dblAmount;
    }

  }
}
