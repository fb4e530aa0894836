using System;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The named repair order statements of a location (Options_RO_Statements), which a work
	/// order can choose in place of the regular disclaimer.
	/// </summary>
	public class RO_Disclaimers
	{
		/// <summary>
		/// The text of the statement called DisclaimerName at the location; "" when there is none.
		/// </summary>
		public static string GetActualStatement(string ConnectionString, string LocationID, string DisclaimerName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			cmd.Parameters.AddWithValue("@name", DisclaimerName);
			return AccessSP.Manual_Query_String(ConnectionString, "SELECT statement FROM Options_RO_Statements WHERE loc_id = @loc_id AND name = @name", cmd);
		}
	}
}
