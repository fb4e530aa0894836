/*
 * Loads a supplier's parts discount code levels into the public dtList table for callers to edit,
 * then writes edits back with commands built from the select. A static helper fetches one code's
 * percentage for a named level.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;



using CalvaTia.Data;
namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for DiscountCodes_Levels.
	/// </summary>
	public class DiscountCodes_Levels
	{
		private string dbString = "";
		private SqlDataAdapter da;
		public DataTable dtList;

		public DiscountCodes_Levels(string ConnectionString, string SupplierName)
		{
			dbString = ConnectionString;

			da = new SqlDataAdapter("", dbString);
			dtList = new DataTable();

			da.SelectCommand.CommandText = "Options_PartsDiscountCodes_Levels";
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			da.SelectCommand.Parameters.Add("@supplier", SupplierName);

			da.Fill(dtList);
		}

		public void SaveChanges()
		{
			try
			{
				SqlCommandBuilder cBuilder = new SqlCommandBuilder(da);
				da.Update(dtList);
				dtList.AcceptChanges();
			}
			catch(DBConcurrencyException e)
			{
				// Concurrency failures are told apart by message text: an update that touched no
				// rows and a failed delete each become a short code, anything else carries the
				// message and stack trace.
				if(e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
					throw new ApplicationException("db668");
				else if(e.Message.IndexOf("DeleteCommand")>=0)
					throw new ApplicationException("db669");
				else
					throw new ApplicationException("Error Saving Record\r\n"+e.Message+"\r\n"+e.StackTrace);
			}
		}

		
		public static double GetDiscountPercent_ForLevel(string ConnectionString, string SupplierName, string DiscountCode, string Level)
		{
			double dRet = 0;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@supplier", SupplierName);
			cmd.Parameters.Add("@discount_code", DiscountCode);

			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_PartsDiscountCodes_GetInfo", cmd);

			if(dt.Rows.Count > 0)
			{
				try
				{
					// Level must match exactly, e.g. "Level 2" reads level2; "level 2", an unknown
					// level, no matching row or a value that won't convert all give 0.
					switch(Level)
					{
						case "Level 1":
							dRet = Convert.ToDouble(dt.Rows[0]["level1"]);
							break;

						case "Level 2":
							dRet = Convert.ToDouble(dt.Rows[0]["level2"]);
							break;

						case "Level 3":
							dRet = Convert.ToDouble(dt.Rows[0]["level3"]);
							break;
					}
				}
				catch(Exception)
				{
					dRet = 0;
				}
			}

			dt.Dispose();

			return dRet;
		}

	}
}
