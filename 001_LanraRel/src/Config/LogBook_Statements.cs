using System;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The named logbook statements of a location (Options_LogBook_Statements: loc_id, name,
	/// statement), as Defaults.Create_LogBookStatement writes them.
	/// </summary>
	public class LogBook_Statements
	{
		/// <summary>
		/// The text of the statement called StatementName at the location; "" when there is none.
		/// </summary>
		public static string GetActualStatement(string ConnectionString, string LocationID, string StatementName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.AddWithValue("@loc_id", LocationID);
			cmd.Parameters.AddWithValue("@name", StatementName);
			return AccessSP.Manual_Query_String(ConnectionString, "SELECT statement FROM Options_LogBook_Statements WHERE loc_id = @loc_id AND name = @name", cmd);
		}
	}
}
