/*
 * Runs SQLStatement into a DataSet named TableName plus "_Recordset", holding one table called
 * TableName, then writes that DataSet as XML to FilePath; all of the work happens inside the
 * constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records
{
	public class ExportInfo
	{		
		public ExportInfo(string ConnectionString, string SQLStatement
			, string TableName, string FilePath)
		{
			try
			{
				SqlConnection cn=new SqlConnection(ConnectionString);
				SqlCommand cmd=new SqlCommand();

				SqlDataAdapter d=new SqlDataAdapter(SQLStatement, cn);

				DataSet ds=new DataSet(TableName+"_Recordset");
				d.Fill(ds, TableName);
				ds.WriteXml(FilePath);

				ds.Dispose();
				d.Dispose();
				cn.Dispose();
			}
			catch(System.ApplicationException E)
			{
				throw new System.ApplicationException(E.Message.ToString()+"\r\n\r\n"
					+E.StackTrace.ToString());
			}
		}
	}
}
