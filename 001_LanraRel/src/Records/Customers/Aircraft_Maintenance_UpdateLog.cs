using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.Customers
{
	/// <summary>
	/// The log of times added to an aircraft (table Aircraft_Maint_UpdateLog).
	/// </summary>
	public class Aircraft_Maintenance_UpdateLog
	{
		/// <summary>
		/// Adds one row: who added how much of which time to the aircraft, and when.
		/// </summary>
		public static void AddToLog(string ConnectionString, string UserName, string RegNumber,
			TypeofTimeUpdate UpdateType, double Amount)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50).Value = RegNumber;
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50).Value = UserName;
			cmd.Parameters.Add("@date_updated", SqlDbType.DateTime).Value = DateTime.Now;
			cmd.Parameters.Add("@update_type", SqlDbType.Int).Value = (int)UpdateType;
			cmd.Parameters.Add("@amount", SqlDbType.Float).Value = Amount;
			AccessSP.Manual_Query(ConnectionString,
				"INSERT INTO Aircraft_Maint_UpdateLog (nnumber, username, date_updated, update_type, amount) VALUES (@nnumber, @username, @date_updated, @update_type, @amount)",
				cmd);
			cmd.Dispose();
		}
	}
}
