/*
 * Loads every row from the Options_Select_AllRecords stored procedure into the public dtList table
 * at construction, and SaveChanges writes edits made to that table back through the same adapter.
 * SqlCommandBuilder derives the write commands from the adapter's select command, so the
 * constructor's setup must stay in place.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Config
{
	public class Currency_All
	{
		#region variables
		private SqlDataAdapter da;
      private string dbString;
      public DataTable dtList;

      public Currency_All(string ConnectionString)
      {
         dbString = ConnectionString;
         da = new SqlDataAdapter("", dbString);
		   dtList = new DataTable();

         da.SelectCommand.CommandText = "Options_Select_AllRecords";
         da.SelectCommand.CommandType = CommandType.StoredProcedure;
         da.Fill(dtList);
      }

      public void SaveChanges()
      {
         try
         {
            SqlCommandBuilder build = new SqlCommandBuilder(da);
            da.Update(dtList);
            dtList.AcceptChanges();
         }
         catch (DBConcurrencyException dbEx)
         {
            // An update matching no row maps to code db668 and a failed delete to db669; any other
            // concurrency error keeps its message and stack trace.
            if (dbEx.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
            {
               throw new ApplicationException("db668");
            }
            if (dbEx.Message.IndexOf("DeleteCommand") >= 0)
            {
               throw new ApplicationException("db669");
            }
            throw new ApplicationException("Error Saving Record\r\n" + dbEx.Message + "\r\n" + dbEx.StackTrace);
         }
      }
		#endregion
	}
}
