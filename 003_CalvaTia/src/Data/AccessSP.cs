/*
 * Static ADO.NET helpers for SQL Server, each call working on a new connection built from the
 * connection string. The stored-procedure scalar and non-query methods run the caller's
 * SqlCommand, taking over its Connection, CommandType and CommandText but keeping its parameters,
 * while Table_SP, DataSet_SP and the Manual_* methods copy each parameter's name and value into a
 * fresh command. Most scalar helpers convert ExecuteScalar to the return type and leave the type's
 * default when a non-SQL error occurs, but rethrow SqlException. NonQuery and the Manual_* methods
 * rewrap errors as ApplicationException.
 */
using System;
using System.Data.SqlClient;
using System.Data;
namespace CalvaTia.Data
{
	/// <summary>
	/// Summary description for AccessSP.
	/// </summary>
	public class AccessSP
	{
		public AccessSP()
		{
		}

		//boolean
		public static bool Boolean_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			// The caller's command is bound to this connection, and any CommandType or CommandText
			// it already had is replaced.
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;
			int result=0;
			try
			{
				// ExecuteScalar gives the first column of the first row; with no rows it is null
				// and Convert.ToInt32 yields 0, while a DBNull throws InvalidCastException, which
				// the general catch swallows so result stays 0.
				result=Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch(SqlException)
			{
				// A database error closes the connection and propagates unchanged to the caller.
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			catch(Exception)
			{
			}
			// Reached after success or after a swallowed non-SQL error such as a failed
			// conversion.
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			// Only a positive scalar counts as true: 3 gives true, while 0, -1, no row or an
			// unconvertible value give false.
			if(result>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		//long
		public static long Long_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;
			long result=0;
			try
			{
				// Same pattern as Boolean_SP but keeps the full 64-bit value, so 5000000000 comes
				// back intact.
				result=Convert.ToInt64(cmd.ExecuteScalar());
			}
			catch(SqlException)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			catch(Exception)
			{}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;

		}

		//integer
		public static int Int_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;
			int result=0;
			try
			{
				// A value outside the Int32 range makes Convert.ToInt32 throw OverflowException,
				// which is swallowed, so the method returns 0.
				result=Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch(SqlException)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			catch(Exception)
			{}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}    

		//string
		public static string String_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;
			string result="";
			try
			{
				// With no rows ExecuteScalar returns null and ToString throws, caught below, so
				// the result stays ""; a DBNull value also gives "".
				result=cmd.ExecuteScalar().ToString();
			}
			catch(SqlException)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			catch(Exception)
			{}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}    

		//Double
		public static double Double_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;
			double result=0.00;
			try
			{
				// No row gives 0.0; a DBNull or non-numeric value throws during conversion, is
				// swallowed, and 0.00 is returned.
				result=Convert.ToDouble(cmd.ExecuteScalar());
			}
			catch(SqlException)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			catch(Exception)
			{}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}    

		//Table
		public static DataTable Table_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			// The adapter's command starts with empty text and is filled in below; Fill opens and
			// closes the connection itself, so none is opened here.
			SqlDataAdapter oDataAdapter=new SqlDataAdapter("",ConnectionString);
			oDataAdapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			oDataAdapter.SelectCommand.CommandText=StoredProcedureName;
			// Only this method raises the timeout, to 120 seconds; DataSet_SP keeps the command's
			// default of 30.
			oDataAdapter.SelectCommand.CommandTimeout=120;
			for(int a=0;a<cmd.Parameters.Count;a++)
			{
				// Only name and value are copied, so type, size and direction are lost and output
				// parameters are not read back.
				oDataAdapter.SelectCommand.Parameters.Add(cmd.Parameters[a].ParameterName,cmd.Parameters[a].Value);
			}
			DataTable dt=new DataTable();
			// Loads the first result set returned by the procedure into dt.
			oDataAdapter.Fill(dt);
			oDataAdapter.SelectCommand.Dispose();
			oDataAdapter.Dispose();
			oDataAdapter=null;
			return dt;
		}

		//DataSet
		public static DataSet DataSet_SP(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlDataAdapter oDataAdapter=new SqlDataAdapter("",ConnectionString);
			oDataAdapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			oDataAdapter.SelectCommand.CommandText=StoredProcedureName;
			for(int a=0;a<cmd.Parameters.Count;a++)
			{
				oDataAdapter.SelectCommand.Parameters.Add(cmd.Parameters[a].ParameterName,cmd.Parameters[a].Value);
			}
			DataSet ds=new DataSet();
			// Each result set becomes its own table, named Table, Table1 and so on.
			oDataAdapter.Fill(ds);
			oDataAdapter.Dispose();
			oDataAdapter=null;
			return ds;
		}
		
		//NonQuery
		public static void NonQuery(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			// Every failure in this block, including opening the connection, is caught by the
			// outer handler and rewrapped.
			try
			{
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.StoredProcedure;
				cmd.CommandText=StoredProcedureName;
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				oSQlCon.Close();
				oSQlCon.Dispose();
				oSQlCon=null;
			}
			catch(Exception ex)
			{
				// The new exception takes the caught exception's message and that exception's own
				// inner exception as its inner exception.
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//NonQuery with a command timeout in seconds (0 waits without limit), for long-running procedures
		public static void NonQuery(string ConnectionString, string StoredProcedureName, SqlCommand cmd, int CommandTimeout)
		{
			// The timeout is set on the caller's command, so it stays on it for later calls.
			cmd.CommandTimeout=CommandTimeout;
			NonQuery(ConnectionString, StoredProcedureName, cmd);
		}

		//NonQuery_ReturnRowsAffected
		//Returns the number of rows affected.
		//Countsrows for UPDATE, INSERT, and DELETE statements returned by the query.
		//For all other types of statements, the return value is -1.
		//If a rollback occurs, the return value is also -1.
		public static int NonQuery_ReturnRowsAffected(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;		
			
			int result=0;
			try
			{
				result=cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				// The message is written to the console before the connection is closed and the
				// exception rethrown unchanged.
				Console.WriteLine(ex.Message);
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}

		//NonQuery & return Identity
		public static int NonQuery_ReturnIdentity(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;		
			
			// The procedure must declare an @Identity output parameter; it is added to the
			// caller's command as BigInt.
			SqlParameter parIdentityOUTPUT=cmd.Parameters.Add("@Identity",SqlDbType.BigInt);
			parIdentityOUTPUT.Direction=ParameterDirection.Output;
			int result=0;
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			// A DBNull value here throws InvalidCastException to the caller, unlike
			// NonQuery_ReturnIdentityINT, which returns 0.
			result=Convert.ToInt32(cmd.Parameters["@Identity"].Value);
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}
    
		//NonQuery & return Identity in Int32
		public static int NonQuery_ReturnIdentityINT(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;		
			
			// Same as NonQuery_ReturnIdentity but the output is declared as a 4-byte Int.
			SqlParameter parIdentityOUTPUT=cmd.Parameters.Add("@Identity",SqlDbType.Int,4);
			parIdentityOUTPUT.Direction=ParameterDirection.Output;
			int result=0;
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			try
			{
				// An unset or unconvertible output value yields 0 instead of an exception.
				result=Convert.ToInt32(cmd.Parameters["@Identity"].Value);
			}
			catch(Exception)
			{
				result=0;
			}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}

		//NonQuery & return the procedure's @result output (varchar 200)
		public static string NonQuery_ReturnStringResult(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			// Reads @result as VarChar of size 200.
			return NonQuery_ReturnStringOutput(ConnectionString, StoredProcedureName, cmd, 200);
		}

		//NonQuery & return the procedure's @result output (varchar 4000)
		public static string NonQuery_ReturnString4000Result(string ConnectionString, string StoredProcedureName, SqlCommand cmd)
		{
			// Reads @result as VarChar of size 4000.
			return NonQuery_ReturnStringOutput(ConnectionString, StoredProcedureName, cmd, 4000);
		}

		private static string NonQuery_ReturnStringOutput(string ConnectionString, string StoredProcedureName, SqlCommand cmd, int Size)
		{
			SqlConnection oSQlCon=new SqlConnection(ConnectionString);
			oSQlCon.Open();
			cmd.Connection=oSQlCon;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText=StoredProcedureName;

			SqlParameter parResultOUTPUT=cmd.Parameters.Add("@result",SqlDbType.VarChar,Size);
			parResultOUTPUT.Direction=ParameterDirection.Output;
			string result="";
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception)
			{
				oSQlCon.Close();
				oSQlCon.Dispose();
				throw;
			}
			try
			{
				// A DBNull output gives ""; a null Value throws on ToString and is caught, also
				// giving "".
				result=cmd.Parameters["@result"].Value.ToString();
			}
			catch(Exception)
			{
				result="";
			}
			oSQlCon.Close();
			oSQlCon.Dispose();
			oSQlCon=null;
			return result;
		}

		//manual query
		public static void Manual_Query(string ConnectionString, string Query, SqlCommand all_params)
		{
			try
			{
				// Runs Query as plain text; all_params only carries parameters and is never
				// executed, and null means no parameters.
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				SqlCommand cmd=new SqlCommand();            
				cmd.CommandType=CommandType.Text;
				cmd.Connection=oSQlCon;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						// Parameters are copied by name and value, so the names used in Query must
						// match them.
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
			
				oSQlCon.Close();
				oSQlCon.Dispose();
				oSQlCon=null;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static bool Manual_Query_Boolean(string ConnectionString, string Query, SqlCommand all_params)
		{
			try
			{
				SqlCommand cmd=new SqlCommand();
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				int result=0;
				try
				{
					// A SqlException is rethrown and then wrapped by the outer catch; other errors
					// are printed to the console and leave result 0, which returns false.
					result=Convert.ToInt32(cmd.ExecuteScalar());
				}
				catch(SqlException)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
				oSQlCon.Close();
				oSQlCon.Dispose();
				oSQlCon=null;
				if(result>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception ex)
			{
				// Also catches the rethrown SqlException, so every failure reaches the caller as
				// ApplicationException.
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static int Manual_Query_Int(string ConnectionString, string Query, SqlCommand all_params)
		{
			try
			{
				SqlCommand cmd=new SqlCommand();
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				int result=0;
				try
				{
					// No row yields 0; a DBNull or overflowing value is swallowed below and leaves
					// 0.
					result=Convert.ToInt32(cmd.ExecuteScalar());
				}
				catch(SqlException)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				catch(Exception)
				{}
				oSQlCon.Close();
				oSQlCon.Dispose();
				oSQlCon=null;
				if(all_params!=null)
				{
					// Only this Manual_* method disposes the caller's parameter command, so it
					// cannot be reused after the call.
					all_params.Dispose();
					all_params=null;
				}
				return result;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static string Manual_Query_String(string ConnectionString, string Query, SqlCommand all_params = null)
		{
			try
			{
				// all_params defaults to null, allowing a call with just the connection string and
				// query.
				SqlCommand cmd=new SqlCommand();
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				string result="";
				try
				{
					// Convert.ToString gives "" for both a missing row and a DBNull value.
					result=Convert.ToString(cmd.ExecuteScalar());
				}
				catch(SqlException)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				catch(Exception)
				{}
				oSQlCon.Close();
				oSQlCon.Dispose();
				return result;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static double Manual_Query_Double(string ConnectionString, string Query, SqlCommand all_params)
		{
			try
			{
				SqlCommand cmd=new SqlCommand();
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				double result=0;
				try
				{
					// No row yields 0; a DBNull or non-numeric value is swallowed below and leaves
					// 0.
					result=Convert.ToDouble(cmd.ExecuteScalar());
				}
				catch(SqlException)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				catch(Exception)
				{}
				oSQlCon.Close();
				oSQlCon.Dispose();
				return result;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static long Manual_Query_Int64(string ConnectionString, string Query, SqlCommand all_params)
		{
			try
			{
				SqlCommand cmd=new SqlCommand();
				SqlConnection oSQlCon=new SqlConnection(ConnectionString);
				oSQlCon.Open();
				cmd.Connection=oSQlCon;
				cmd.CommandType=CommandType.Text;
				cmd.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						cmd.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				long result=0;
				try
				{
					// No row yields 0; a DBNull or overflowing value is swallowed below and leaves
					// 0.
					result=Convert.ToInt64(cmd.ExecuteScalar());
				}
				catch(SqlException)
				{
					oSQlCon.Close();
					oSQlCon.Dispose();
					throw;
				}
				catch(Exception)
				{}
				oSQlCon.Close();
				oSQlCon.Dispose();
				return result;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}

		//manual query
		public static DataSet Manual_Query_DataSet(string ConnectionString, string Query, SqlCommand all_params = null)
		{
			try
			{
				// Like DataSet_SP but for plain text, with any failure, including Fill, rewrapped
				// as ApplicationException.
				SqlDataAdapter oDataAdapter=new SqlDataAdapter("",ConnectionString);
				oDataAdapter.SelectCommand.CommandType=CommandType.Text;
				oDataAdapter.SelectCommand.CommandText=Query;
				if(all_params!=null)
				{
					for(int a=0;a<all_params.Parameters.Count;a++)
					{
						oDataAdapter.SelectCommand.Parameters.Add(all_params.Parameters[a].ParameterName,all_params.Parameters[a].Value);
					}
				}
				DataSet ds=new DataSet();
				// Each result set of the query becomes its own table in ds.
				oDataAdapter.Fill(ds);
				
				oDataAdapter.Dispose();
				oDataAdapter=null;
				return ds;
			}
			catch(Exception ex)
			{
				throw new System.ApplicationException(ex.Message,ex.InnerException);
			}
		}
	}
}
