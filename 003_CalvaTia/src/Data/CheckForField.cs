using System;
using System.Data;
using System.Data.SqlClient;

namespace CalvaTia.Data
{
	/// <summary>
	/// Summary description for CheckForField.
	/// </summary>
	public class CheckForField
	{
		public CheckForField()
		{
		}

		/// <summary>
		/// checks for the existence of a field
		/// </summary>
		public static bool DoesFieldExist(string ConnectionString, string TableName, string ColumnName)
		{

			bool result = false;

			// The names are concatenated into SQL text, so a name that fails the check reports
			// false without querying.
			if(!IsSafeIdentifier(TableName) || !IsSafeIdentifier(ColumnName))
			{
				return result;
			}

			string strSelectStmt = "SELECT TOP 1 " + ColumnName + " FROM " + TableName;
			SqlDataAdapter oDataAdapterCheck= new SqlDataAdapter(strSelectStmt, ConnectionString);
			DataTable dtCheckforField = new DataTable();
			
			try
			{
				oDataAdapterCheck.Fill(dtCheckforField);  
				//If we get here, then the field does exist.
				result= true;
			}	
			catch(Exception ex)
			{
				// An unreachable server or failed login counts as the field existing. Any other
				// error, for example an unknown column or table, gives false.
				if(ex.Message.ToLower().IndexOf("specified sql server not found") != -1 || 
					ex.Message.ToLower().IndexOf("login failed") != -1)
				{
					result= true;
				}
			}
			finally
			{
				oDataAdapterCheck.Dispose();
				oDataAdapterCheck=null;
				dtCheckforField.Dispose();
				dtCheckforField=null;
				strSelectStmt="";
				strSelectStmt=null;
			}

			return result;
		}

		//Only plain identifiers may be placed into the statement
		private static bool IsSafeIdentifier(string name)
		{
			if(name==null || name.Length==0)
			{
				return false;
			}
			foreach(char ch in name)
			{
				// Dots and brackets allow names like dbo.[Orders], but a bracketed name containing
				// a space is rejected. IsLetterOrDigit also accepts non-Latin letters.
				if(!(char.IsLetterOrDigit(ch) || ch=='_' || ch=='.' || ch=='[' || ch==']' || ch=='#' || ch=='@' || ch=='$'))
				{
					return false;
				}
			}
			return true;
		}
	}
}
