using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Com
{
	// utility object for getting info from the network table in EBis
	public class GetEBisNetworkInfo
	{
		public GetEBisNetworkInfo()
		{
		}

		#region Public Methods
		// returns a datatable with logged in usernames and host names
		public static DataTable LoggedIn_EBisUserNames(string ConnectionString)
		{
			// setup return table
			DataTable dt = new DataTable();
			dt.Columns.Add("username",Type.GetType("System.String"));
			dt.Columns.Add("port",Type.GetType("System.Int32"));

			// get info from table Users_IPs
			SqlDataAdapter daAll = new SqlDataAdapter("",ConnectionString);
			daAll.SelectCommand.CommandType = CommandType.StoredProcedure;
			daAll.SelectCommand.CommandText = "Users_IPs_GetAll";
			DataTable dtAll = new DataTable();
			daAll.Fill(dtAll);

			for (int x=0; x<dtAll.Rows.Count; x++)
			{
				DataRow dr = dt.NewRow();
				dr[0] = dtAll.Rows[x]["username"].ToString();
				dr[1] = dtAll.Rows[x]["port"].ToString();
				dt.Rows.Add(dr);
			}

			// Marks every row unchanged so the returned table carries no pending inserts.
			dt.AcceptChanges();

			daAll.Dispose();
			daAll = null;

			return dt;
		}

		// returns a datatable with logged in computers and host names
		public static DataTable AllComputers_HostNames(string ConnectionString)
		{
			// setup return table
			DataTable dt = new DataTable();
			dt.Columns.Add("hostname",Type.GetType("System.String"));
			dt.Columns.Add("port",Type.GetType("System.Int32"));

			// get info from table Users_IPs_Computers
			SqlDataAdapter daAll = new SqlDataAdapter("",ConnectionString);
			daAll.SelectCommand.CommandType = CommandType.StoredProcedure;
			daAll.SelectCommand.CommandText = "Users_IPs_Computers_GetAll";
			DataTable dtAll = new DataTable();
			daAll.Fill(dtAll);

			for (int x=0; x<dtAll.Rows.Count; x++)
			{
				DataRow dr = dt.NewRow();
				dr[0] = dtAll.Rows[x]["hostname"].ToString();
				dr[1] = dtAll.Rows[x]["port"];
				dt.Rows.Add(dr);
			}

			dt.AcceptChanges();

			daAll.Dispose();
			daAll = null;

			return dt;
		}

		// gets the hostname associated with a user
		public static HostNameInfo GetHostNameInfo_EBisUserName(string ConnectionString, string EBisUserName)
		{
			HostNameInfo retVal = new HostNameInfo();

			SqlCommand cmdHostname = new SqlCommand();
			cmdHostname.Parameters.Add("@username",EBisUserName);
			DataTable dtHostname = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Users_IPs_GetHostnamePortForUser",cmdHostname);
			// A user with no row gets an empty host name and port 0, so callers test HostName for
			// "". With several rows, only the first is used.
			if (dtHostname.Rows.Count == 0)
			{
				retVal.HostName = "";
				retVal.Port = 0;
			}
			else
			{
				// The direct casts need a string in column 0 and an int in column 1. DBNull in
				// either column throws InvalidCastException.
				retVal.HostName = (string)dtHostname.Rows[0][0];
				retVal.Port = (int)dtHostname.Rows[0][1];
			}

			cmdHostname.Dispose();
			cmdHostname = null;

			return retVal;
		}
		#endregion
	}

	#region Structures
	public struct HostNameInfo
	{
		public string HostName;
		public int Port;
	}
	#endregion
}
