/*
 * Static helpers read and change signoff settings and per-user signoff lists. Each method builds
 * its own SqlCommand, adds any typed parameters, passes it to an AccessSP helper along with a
 * stored procedure name, and then disposes the command. Results come back as a DataTable, string,
 * int or ArrayList. The methods share no state, so they can be called in any order.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.WO
{
	public class Signoffs
	{
		#region ListSignoffs_InPrefs
		/// <summary>
		/// Gets list of signoffs and wether or not they are required for the system.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns>
		public static DataTable ListSignoffs_InPrefs(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_Signoffs_List", cmd);

			cmd.Dispose(); cmd = null;

			return dt; 
		}
		#endregion
		
		#region FinalSignoff
		/// <summary>
		/// Gets the primary signoff, this is the signoff used when locking an item
		/// and creating an invoice.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns>
		public static string FinalSignoff(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			string strReturn = AccessSP.String_SP(ConnectionString, "Options_All_SignoffsPrimary", cmd);

			cmd.Dispose(); cmd = null;

			return strReturn;
		}
		#endregion

		#region ListSignoffs_ToPrint_InPrefs
		/// <summary>
		/// Gets list of signoffs to print and their order.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns>
		public static ArrayList ListSignoffs_ToPrint_InPrefs(string ConnectionString)
		{
			// Only the first column of each row is kept, converted to string, in the order the
			// procedure returns the rows. An empty result gives an empty list.
			ArrayList alReturn = new ArrayList();
			SqlCommand cmd = new SqlCommand();
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_Signoffs_ListToPrint", cmd);

			for(int i = 0; i < dt.Rows.Count; i++)
			{
				alReturn.Add(dt.Rows[i][0].ToString());
			}

			cmd.Dispose(); cmd = null;
			// The table can be disposed here because only the copied strings leave the method; the
			// list methods above hand their table to the caller instead.
			dt.Dispose(); dt = null;

			return alReturn; 
		}
		#endregion

		#region LimitedSignoffs
		/// <summary>
		/// Both values are sent as VarChar parameters of size 50.
		/// </summary>
		public static void LimitedSignoffs_Add(string ConnectionString, 
			string UserName, string Signoff)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@sign_off", SqlDbType.VarChar, 50);

			cmd.Parameters["@username"].Value = UserName;
			cmd.Parameters["@sign_off"].Value = Signoff;

			AccessSP.NonQuery(ConnectionString, "Users_Signoffs003", cmd);

			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Returns the table unfiltered; callers read its columns directly.
		/// </summary>
		public static DataTable LimitedSignoffs_List(string ConnectionString, 
			string UserName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);

			cmd.Parameters["@username"].Value = UserName;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "Users_Signoffs001", cmd);

			cmd.Dispose(); cmd = null;
			return dt;
		}

		public static void LimitedSignoffs_Remove(string ConnectionString, 
			int ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = ID;

			AccessSP.NonQuery(ConnectionString, "Users_Signoffs002", cmd);

			cmd.Dispose(); cmd = null;
		}
		#endregion

		/// <summary>
		/// Returns the int from Int_SP as is, with no conversion to bool.
		/// </summary>
		public static int NumberOfSignoffsWithItemStatusChange(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			int iReturn = AccessSP.Int_SP(ConnectionString, "WO_Signoffs_NumberHaveItemStatusChg", cmd);

			cmd.Dispose(); cmd = null;

			return iReturn;
		}
	}
}
