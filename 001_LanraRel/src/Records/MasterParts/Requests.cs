/*
 * Provides static helpers for part requests: insert, list by location, delete by id, and read one
 * request into a StrctRequestInfo. Each method puts only parameters on a new SqlCommand and passes
 * it, with a stored procedure name, to the CalvaTia.Data.AccessSP helpers, then disposes the
 * command. GetInfo adds data that is not in the request row itself: a part description, the
 * quantity on purchase orders, and the stock quantity, each taken from another record class.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts
{
	public class Requests
	{
		public Requests()
		{
		}

		#region "Record Functions"
		public static void AddRequest(string ConnectionString, string LocationID, string PartNumber,
			double Qty, string UserName, string DateNeeded)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@qty", Qty);
			cmd.Parameters.Add("@username", UserName);
			cmd.Parameters.Add("@date_need", DateNeeded);

			// An empty DateNeeded is stored as a database null rather than an empty string.
			if(DateNeeded == "")
			{
				cmd.Parameters["@date_need"].Value = DBNull.Value;
			}

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Request_Insert", cmd);
			cmd.Dispose();
			cmd = null;
		}
		public static DataTable ListRequests(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);

			DataTable dt;

			dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Request_List", cmd);

			cmd.Dispose();
			cmd = null;

			return(dt);
		}
		public static void DeleteRequest(string ConnectionString, Int64 ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Request_Delete", cmd);
			cmd.Dispose();
			cmd = null;
		}
		/// <summary>
		/// Only the first returned row is used. If there is no row, the result keeps the defaults
		/// set below.
		/// </summary>
		public static StrctRequestInfo GetInfo(string ConnectionString, Int64 ID, bool IsIndivInspect)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);

			DataTable dt;

			dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Request_Select", cmd);
			cmd.Dispose();
			cmd = null;

			StrctRequestInfo ret;
			ret = new StrctRequestInfo();
			ret.DateNeeded = "";
			ret.PartNumber = "";
			ret.Description = "";
			ret.Qty_OnPOs = 0;
			ret.Qty_Request = 0;
			ret.Qty_Stock = 0;
			ret.RequestedBy = "";

			// An unknown ID returns empty strings and zero quantities rather than throwing.
			if(dt.Rows.Count > 0)
			{
				ret.PartNumber = dt.Rows[0]["part_number"].ToString();
				ret.Description = General.GetDescription(ConnectionString, ret.PartNumber);

				// An empty or unparsable date gives an empty string. A valid one is formatted with
				// ToShortDateString, so the text follows the current culture.
				try
				{
					if(dt.Rows[0]["date_need"].ToString() == "")
					{
						ret.DateNeeded = "";
					}
					else
					{
						ret.DateNeeded = Convert.ToDateTime(dt.Rows[0]["date_need"].ToString()).ToShortDateString();
					}
				}
				catch 
					(Exception)
				{
					ret.DateNeeded = "";
				}

				// The location used for the purchase-order and stock lookups comes from the stored
				// request row, not from a caller argument.
				ret.Qty_OnPOs = PO.Parts.Parts.QtyOrdered_ForStock(ConnectionString, dt.Rows[0]["loc_id"].ToString(), ret.PartNumber);
				ret.Qty_Request = Convert.ToDouble(dt.Rows[0]["qty"]);
				// IsIndivInspect is passed straight through to the stock lookup; only its
				// Qty_Stock is kept.
				ret.Qty_Stock = MasterParts.StockInfo.GetStockInfo(ConnectionString, ret.PartNumber, dt.Rows[0]["loc_id"].ToString(), IsIndivInspect).Qty_Stock;
				ret.RequestedBy = dt.Rows[0]["username"].ToString();
			}

			return(ret);
		}
		#endregion
	}
}
