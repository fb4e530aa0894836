/*
 * Static methods add, change, delete, list and look up status records. Most build a SqlCommand,
 * set parameters and run a stored procedure through AccessSP; ListJustStatus_Open runs inline SQL
 * instead. Overloads that take Status_Order call the order-aware procedures, and those without it
 * call the NoOrder or AutoOrder procedures. GetTopStatus builds on ListJustStatus, and
 * IsStatusDownTheList turns the procedure's int into a bool. No state is shared between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.WO
{
	public class Status
	{
		/// <summary>
		/// Parameters are added by name and value, so their SQL types are inferred: long to BigInt,
		/// int to Int and string to NVarChar.
		/// </summary>
		public static void UpdateStatus(string ConnectionString, long ID, string Status,
			string Status_Type, int Status_Order)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);
			cmd.Parameters.Add("@status", Status);
			cmd.Parameters.Add("@status_type", Status_Type);
			cmd.Parameters.Add("@status_order", Status_Order);

			AccessSP.NonQuery(ConnectionString, "WO_Status_Update", cmd);

			cmd.Dispose(); cmd = null;
		}
			
		public static void UpdateStatus(string ConnectionString, long ID, string Status,
			string Status_Type)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);
			cmd.Parameters.Add("@status", Status);
			cmd.Parameters.Add("@status_type", Status_Type);

			AccessSP.NonQuery(ConnectionString, "WO_Status_UpdateNoOrder", cmd);

			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Changes only the order, leaving the name and type as stored.
		/// </summary>
		public static void UpdateOrder(string ConnectionString, long ID, int Status_Order)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);
			cmd.Parameters.Add("@status_order", Status_Order);

			AccessSP.NonQuery(ConnectionString, "WO_Status_UpdateOnlyOrder", cmd);

			cmd.Dispose(); cmd = null;
		}

		public static string GetStatusType(string ConnectionString, string StatusName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@status", StatusName);
			string strReturn = AccessSP.String_SP(ConnectionString, "WO_Status_GetStatusType", cmd);

			cmd.Dispose(); cmd = null;
			return strReturn;
		}

		/// <summary>
		/// When no row matches, the result keeps ID 0, Order 0 and empty Name and Type, so callers
		/// can test ID == 0 for not found. Only the first row is read.
		/// </summary>
		public static SetupStatus_Item LoadStatus(string ConnectionString, long ID)
		{
			SetupStatus_Item si;
			si = default(SetupStatus_Item);
			si.ID = 0;
			si.Name = "";
			si.Order = 0;
			si.Type = "";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Status_SelectFromID", cmd);

			if (dt.Rows.Count > 0)
			{
				si.ID = Convert.ToInt64(dt.Rows[0]["id"]);
				si.Name = dt.Rows[0]["status"].ToString();
				// Convert.ToInt32 throws on DBNull, so a row with a null status_order makes this
				// call fail instead of returning 0.
				si.Order = Convert.ToInt32(dt.Rows[0]["status_order"]);
				si.Type = dt.Rows[0]["status_type"].ToString();

			}

			return si; 
		}
			
		public static void DeleteStatus(string ConnectionString, long ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", ID);

			AccessSP.NonQuery(ConnectionString, "WO_Status_Delete", cmd);

			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Returns the identity value that NonQuery_ReturnIdentity gives back for the inserted row.
		/// </summary>
		public static long AddStatus(string ConnectionString, string Status,
			string Status_Type, int Status_Order)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@status", Status);
			cmd.Parameters.Add("@status_type", Status_Type);
			cmd.Parameters.Add("@status_order", Status_Order);

			long lReturn = 0;

			lReturn = AccessSP.NonQuery_ReturnIdentity(ConnectionString, "WO_Status_Insert", cmd);

			cmd.Dispose(); cmd = null;
			return lReturn;
		}

		/// <summary>
		/// Omits the order and calls WO_Status_InsertAutoOrder, leaving the order for the procedure
		/// to choose.
		/// </summary>
		public static long AddStatus(string ConnectionString, string Status,
			string Status_Type)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@status", Status);
			cmd.Parameters.Add("@status_type", Status_Type);

			long lReturn = 0;

			lReturn = AccessSP.NonQuery_ReturnIdentity(ConnectionString, "WO_Status_InsertAutoOrder", cmd);

			cmd.Dispose(); cmd = null;
			return lReturn;
		}

		public static int NumberOfStatusItems(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			int iReturn = AccessSP.Int_SP(ConnectionString, "WO_Status_NumItems", cmd);

			cmd.Dispose(); cmd = null;
			return iReturn;
		}

		public static DataTable ListJustStatus(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Status_ListForWO", cmd);

			cmd.Dispose(); cmd = null;
			return dt;
		}

		public static DataTable ListJustStatus_Open(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			// Filters on the literal type 'Open' and sorts by name. It reads the first table of
			// the returned DataSet.
			DataTable dt = AccessSP.Manual_Query_DataSet(ConnectionString, "select status from WO_Status where status_type = 'Open' ORDER BY status ASC", cmd).Tables[0];

			cmd.Dispose(); cmd = null;
			return dt;
		}

		/// <summary>
		/// The result depends on the row order from WO_Status_ListForWO. For example, if its rows
		/// are "Received" then "Closed", this returns "Received". An empty list gives "".
		/// </summary>
		public static string GetTopStatus(string ConnectionString)
		{
			string strReturn = "";
			DataTable dt = ListJustStatus(ConnectionString);
			if (dt.Rows.Count > 0)
			{
				strReturn = dt.Rows[0][0].ToString();
			}
			else
			{
				strReturn = "";
			}
			dt.Dispose(); dt = null;
			return strReturn;
		}

		/// <summary>
		/// Lists all status items.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns>
		public static DataTable ListStatus_ForSetup(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Status_ListForSetup", cmd);

			cmd.Dispose(); cmd = null;
			return dt;
		}

		/// <summary>
		/// Any positive result means true. Zero or a negative value means false, so a return of 2
		/// gives true and 0 gives false.
		/// </summary>
		public static bool IsStatusDownTheList(string ConnectionString, string CurrentStatus,
			string NewStatus)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@current_status", CurrentStatus);
			cmd.Parameters.Add("@new_status", NewStatus);

			int iReturn = AccessSP.Int_SP(ConnectionString, "WO_Status_IsStatusFartherDown", cmd);

			cmd.Dispose(); cmd = null;

			if (iReturn > 0)
			{
				return true;
			}

			return false;
		}
	}
}
