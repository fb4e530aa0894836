
/*
 * Lists the parts in a part family and adds each part's stock and owner quantities. The quantities
 * can also be summed into a StockQuantity that the caller passes in. GetFamilyList calls the
 * totals method with a fresh StockQuantity and discards the sums. ListAllFamilies returns the
 * family list from a separate stored procedure.
 */
namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Summary description for Family.
	/// </summary>
	public class Family
	{
		public Family()
		{
			
		}
		
		public static System.Data.DataTable GetFamilyList_WithStockTotals( string ConnectionString, string FamilyCode, string LocationID, bool IsIndivInspect, ref StockQuantity qty)
		{
			System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "MParts_Family_List";
			da.SelectCommand.Parameters.Add( "@family", FamilyCode);
			System.Data.DataSet ds = new System.Data.DataSet();
			da.Fill(ds);

            System.Data.DataTable dtRval = new System.Data.DataTable();
			// Only the first result table is used. The empty table created just above is replaced
			// by this copy, which then gets two Double columns.
			dtRval = ds.Tables[0].Copy();
			dtRval.Columns.Add("qty_stock", System.Type.GetType("System.Double"));
			dtRval.Columns.Add("qty_owners", System.Type.GetType("System.Double"));

			StockQuantity tempQty = new StockQuantity();
			for (int i=0; i<dtRval.Rows.Count; i++)
			{
				// StockInfo is queried once for each row, using that row's part number.
				tempQty = StockInfo.GetStockInfo(ConnectionString, dtRval.Rows[i]["part_number"].ToString(), LocationID, IsIndivInspect);
				// The totals are added to whatever qty already holds, not reset. For example,
				// qty.Qty_Stock of 5 with parts of 3 and 4 ends at 12.
				qty.Qty_Owners = qty.Qty_Owners + tempQty.Qty_Owners;
				qty.Qty_Stock = qty.Qty_Stock + tempQty.Qty_Stock;
				dtRval.Rows[i]["qty_stock"] = tempQty.Qty_Stock;
				dtRval.Rows[i]["qty_owners"] = tempQty.Qty_Owners;
			}

			da.Dispose();
			da = null;

			return dtRval;
		}

		public static System.Data.DataTable GetFamilyList( string ConnectionString, string FamilyCode, string LocationID, bool IsIndivInspect)
		{
			StockQuantity qty = new StockQuantity();
			return GetFamilyList_WithStockTotals(ConnectionString, FamilyCode, LocationID, IsIndivInspect, ref qty);
		}


		public static System.Data.DataTable ListAllFamilies( string ConnectionString )
		{
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP( ConnectionString, "MParts_ListFamilies", cmd);
			cmd.Dispose();
			cmd = null;

			return dt;
		}
	}
}
