/*
 * Static helpers that read and set the default currency through the AccessSP data helpers, with
 * each call making its own request on the given connection string. GetDefault and GetDefaults
 * share one stored procedure, GetDefault_LCID chains GetDefault into a Currency lookup, and
 * SetDefaults sends only the name.
 */
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Web;
using CalvaTia.FileIO;

namespace LanraRel.Config
{
	public class Currency_Default
	{
		public Currency_Default()
		{
		}

      #region Config_Defaults
      public static string GetDefault(string ConnectionString)
      {
         SqlCommand cmd = new SqlCommand();
         return AccessSP.String_SP(ConnectionString, "Options_Currency_Default_Get", cmd);
      }

      public static string GetDefault_Symbol(string ConnectionString)
      {
         SqlCommand cmd = new SqlCommand();
         // Joins the default table to the currency list by name to get that currency's
         // exchange_id; top 1 keeps a single row if several match.
         return AccessSP.Manual_Query_String(ConnectionString, "select top 1 c.exchange_id from Options_Currency_Default d, Options_Currency c where d.currency_name = c.currency_name", cmd);
      }

      public static string[] GetDefaults(string ConnectionString)
      {
         // Fallbacks: an empty name and "1033" are returned when the procedure yields no rows;
         // otherwise the first row's first two columns replace them.
         string[] returnList = new string[2];
         returnList[0] = "";
         returnList[1] = "1033";

         SqlCommand cmd = new SqlCommand();
         DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_Currency_Default_Get", cmd);
         if (dt.Rows.Count > 0)
         {
            returnList[0] = dt.Rows[0][0].ToString();
            returnList[1] = dt.Rows[0][1].ToString();
         }
         dt.Dispose(); dt = null;

         return returnList;
      }

      public static int GetDefault_LCID(string ConnectionString)
      {
         // Two database round trips: the name from GetDefault is passed on to be looked up as an
         // int ID.
         return Currency.GetCurrencyID_FromCurrencyName(ConnectionString, GetDefault(ConnectionString));
      }

      public static void SetDefaults(string ConnectionString, string CurrencyName, int CurrencyID)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@currency_name", System.Data.SqlDbType.VarChar, 50);

         //input parameters
         cmd.Parameters["@currency_name"].Value = CurrencyName;
         AccessSP.NonQuery(ConnectionString, "Options_Currency_Default_Set", cmd);
      }
      #endregion
	}
}
