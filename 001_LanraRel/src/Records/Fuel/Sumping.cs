/*
 * Wraps three fuel sump stored procedures: one lists the items at a location to sump, one records
 * a fuel removal and returns the procedure's text result, and one returns a filtered report. The
 * list and report methods build a SqlCommand holding only parameters and hand it to
 * AccessSP.Table_SP with the connection string and procedure name. RemoveFuel opens and closes its
 * own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.Fuel
{
	public class Sumping
	{
		public Sumping()
		{
		}

		/// <summary>
		/// Returns the table produced by Fuel_Sump001 for a single location ID, sent as
		/// VarChar(50).
		/// </summary>
		public static DataTable ListItemsToSump(string ConnectionString, string LocationID) {
			#region Variables
			SqlCommand cmd = new SqlCommand();
			DataTable dt;
			#endregion

			#region Set Parameters
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			#endregion

			dt = AccessSP.Table_SP(ConnectionString, "Fuel_Sump001", cmd);

			cmd.Dispose();
			cmd = null;
			return dt;
		}

		public static string RemoveFuel(string ConnectionString, int Item_ID, long UserID, double Qty) {
			string Result = "";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@item_id", SqlDbType.Int, 4);
			cmd.Parameters.Add("@qty", SqlDbType.Float, 8);
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters["@item_id"].Value = Item_ID;
			cmd.Parameters["@qty"].Value = Qty;
			cmd.Parameters["@user_id"].Value = UserID;
			// Output parameter that carries the procedure's message, up to 200 characters, back to
			// the caller after execution.
			SqlParameter p_result = cmd.Parameters.Add("@result", SqlDbType.VarChar, 200);
			p_result.Direction = ParameterDirection.Output;

			SqlConnection conn = new SqlConnection(ConnectionString);
			conn.Open();

			cmd.Connection = conn;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "Fuel_Sump002";

			// Errors from the procedure close the connection and are passed on to the caller.
			try {
				cmd.ExecuteNonQuery();
			} catch (Exception) {
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
				throw;
			} //Error...
			// Any failure while reading the output value is swallowed, so the method then returns
			// the empty string.
			try {
				Result = cmd.Parameters["@result"].Value.ToString();
			} catch (Exception) {} //No result

			cmd.Dispose();
			cmd = null;
			conn.Close();
			conn.Dispose();
			conn = null;

			return Result;
		}

		public static DataTable Report(string ConnectionString, string LocationID, string Username, string Item, string StartDate, string EndDate) {
			#region Variables
			SqlCommand cmd = new SqlCommand();
			DataTable dt;
			#endregion

			#region Set Parameters
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@item", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
			cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@username"].Value = Username;
			cmd.Parameters["@item"].Value = Item;
			// An empty string becomes DBNull so that bound is sent as null; any other string goes
			// to the DateTime parameter unchanged, and the same applies to the end date below.
			if (StartDate == "") {
				cmd.Parameters["@start_date"].Value = System.DBNull.Value;
			} else {
				cmd.Parameters["@start_date"].Value = StartDate;
			}
			if (EndDate == "") {
				cmd.Parameters["@end_date"].Value = System.DBNull.Value;
			} else {
				cmd.Parameters["@end_date"].Value = EndDate;
			}
			#endregion

			dt = AccessSP.Table_SP(ConnectionString, "Fuel_Sump003", cmd);

			cmd.Dispose();
			cmd = null;
			return dt;

		}
	}
}
