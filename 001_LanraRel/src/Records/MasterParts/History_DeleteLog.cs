/*
 * Writes one parts-deletion history row by declaring each History_PartsDelete_Add parameter with
 * an explicit SQL type and size, assigning the arguments, and running the procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts
{
	internal class History_DeleteLog
	{
		/// <summary>
		/// Every argument is sent as is. Text longer than its declared size (50, or 100 for descrip
		/// and reason) is limited by that declared size.
		/// </summary>
		public static void AddLog(string dbString, string LocID, int Type, long Type_id, long Type_id2, long User_id, 
			string MainNumber, string Part_number, string Descrip, string Serial_number, double Qty, 
			string Inspect_po, string Reason)
		{
			SqlCommand sq = new SqlCommand();
			sq.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			// Type is an int in C# but is declared as SmallInt here, so its value must fit in
			// -32768 to 32767.
			sq.Parameters.Add("@type", SqlDbType.SmallInt, 2);
			sq.Parameters.Add("@type_id", SqlDbType.BigInt, 8);
			sq.Parameters.Add("@type_id2", SqlDbType.BigInt, 8);
			sq.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			sq.Parameters.Add("@main_num", SqlDbType.VarChar, 50);
			sq.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			sq.Parameters.Add("@descrip", SqlDbType.VarChar, 100);
			sq.Parameters.Add("@serial_number", SqlDbType.VarChar, 50);
			// Qty goes out as an 8-byte SQL float, matching the C# double.
			sq.Parameters.Add("@qty", SqlDbType.Float, 8);
			sq.Parameters.Add("@inspect_po", SqlDbType.VarChar, 50);
			sq.Parameters.Add("@reason", SqlDbType.VarChar, 100);

			sq.Parameters["@loc_id"].Value = LocID;
			sq.Parameters["@type"].Value = Type;
			sq.Parameters["@type_id"].Value = Type_id;
			sq.Parameters["@type_id2"].Value = Type_id2;
			sq.Parameters["@user_id"].Value = User_id;
			sq.Parameters["@main_num"].Value = MainNumber;
			sq.Parameters["@part_number"].Value = Part_number;
			sq.Parameters["@descrip"].Value = Descrip;
			sq.Parameters["@serial_number"].Value = Serial_number;
			sq.Parameters["@qty"].Value = Qty;
			sq.Parameters["@inspect_po"].Value = Inspect_po;
			sq.Parameters["@reason"].Value = Reason;

			CalvaTia.Data.AccessSP.NonQuery(dbString, "History_PartsDelete_Add", sq);
			sq.Dispose();
			sq = null;
		}
	}
}
