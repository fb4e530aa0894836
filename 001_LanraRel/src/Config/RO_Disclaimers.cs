using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// The named repair order disclaimers of a location, which a work order can choose in place of
	/// the regular disclaimer.
	/// </summary>
	public class RO_Disclaimers
	{
		public RO_Disclaimers()
		{
		}

		/// <summary>
		/// The text of the disclaimer called DisclaimerName at the location.
		/// </summary>
		public static string GetActualStatement(string ConnectionString, string LocationID, string DisclaimerName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
			cmd.Parameters.Add("@name", SqlDbType.VarChar, 50).Value = DisclaimerName;

			return AccessSP.String_SP(ConnectionString, "Instructions_RODisclaimers_GetStatement", cmd);
		}
	}
}
