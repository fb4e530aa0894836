using System;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// The stock adjustment log (MParts_AdjustLog) that MParts_StockAdjust_List reports: one entry
	/// for each change of a part's quantity or cost at a location.
	/// </summary>
	public class AdjustLog
	{
		/// <summary>
		/// QtyAdded is the change (1 for a new serial record, -1 for a deleted one, 0 for a cost
		/// change), QtyNow the quantity after it, CostNew and CostOld the cost after and before.
		/// </summary>
		public static void AddLog(string ConnectionString, string LocationID, string PartNumber, double QtyAdded, double QtyNow,
			double CostNew, double CostOld, string SerialNumber, string UserName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@part_number", PartNumber);
			cmd.Parameters.Add("@qty_added", QtyAdded);
			cmd.Parameters.Add("@qty_now", QtyNow);
			cmd.Parameters.Add("@cost_new", CostNew);
			cmd.Parameters.Add("@cost_old", CostOld);
			cmd.Parameters.Add("@serial", SerialNumber);
			cmd.Parameters.Add("@username", UserName);

			AccessSP.NonQuery(ConnectionString, "MParts_AdjustLog_Insert", cmd);

			cmd.Dispose();
		}
	}
}
