/*
 * Keeps an in-memory copy of one kind of action-item list and edits the matching table. The
 * constructor stores the connection string, user and list type; SetTableNameAndAccess then picks
 * the table name and edit permission from the type, and LoadInfo fills dtList through the type's
 * select procedure. AddNewItem, UpdateItem and DeleteItem check that permission, run parameterized
 * SQL against the table on a connection of their own, and call LoadInfo again. Refusals are thrown
 * as ApplicationException carrying a code such as sec102 or db108, which
 * ErrorMessages.GetErrorMessage turns into text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.ActionItems
{
	/// <summary>
	/// Summary description for ActionItems.
	/// </summary>
	public class ActionItems
	{
		//Database variables
		private System.Data.SqlClient.SqlDataAdapter da;
		private string dbString;
		private ListTypes enumType;
		private string strTable;
		/// <summary>
		/// Public list read by callers. LoadInfo replaces it with a new DataTable on every reload,
		/// so a reference taken before an add, update or delete keeps the old rows.
		/// </summary>
		public DataTable dtList;
		private static SqlConnection cn;
		
		private string strUserName;
		/// <summary>
		/// Set in SetTableNameAndAccess and checked before every write; until then it stays false.
		/// </summary>
		private bool bCanEdit = false;

		/// <summary>
		/// dbString and strUserName must be assigned before SetTableNameAndAccess, which queries
		/// the user's access with them. The table name and permission must also be known before any
		/// write.
		/// </summary>
		public ActionItems(string ConnectionString, string UserName, ListTypes type)
		{
			dbString = ConnectionString;
			enumType = type;
			strUserName = UserName;
			SetTableNameAndAccess();
			LoadInfo();
		}
		//***********************************************************************************************
		
		//'The main class destructor
		public void DisposeEverything()
		{
			strUserName = "";
			strUserName = null;

			dbString = "";
			dbString = null;

			strTable = "";
			strTable = null;

			// Releases the adapter and the list table after clearing the connection string, user
			// and table name.
			if(da != null)
			{
				da.Dispose();
				da = null;
			}
			if(dtList != null)
			{
				dtList.Dispose();
				dtList = null;
			}
		}
		//***********************************************************************************************
		private void SetTableNameAndAccess()
		{
			// Every list type uses the same Access_EditActionItems check and only the table name
			// differs. Any type not matched here falls to the RO remarks table.
			if(enumType == ListTypes.OutsideRepair)
			{
				strTable = "ActionItems_OSR";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName);
								
			}
			else if(enumType == ListTypes.Discrepancy)
			{
				strTable = "ActionItems_Discrep";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName);

				
			}
			else if(enumType == ListTypes.CorrectiveActions)
			{
				strTable = "ActionItems_CAction";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName);

			}
			else if(enumType == ListTypes.WO_ItemNotes)
			{
				strTable = "ActionItems_WONotes";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName);

			}
			else if(enumType == ListTypes.WO_MiscCharges)
			{
				strTable = "ActionItems_WOMiscCharges";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName);

			}
			else
			{
				strTable = "ActionItems_RORemarks";
				bCanEdit = LanraRel.Config.Users.Access_EditActionItems(dbString, strUserName); 
			}
		}
		//***********************************************************************************************
		
		//'Load the entire Action Items List
		private void LoadInfo()
		{					
			// The adapter's SelectCommand is created with empty text and then given the type's
			// procedure name. Fill opens and closes the connection itself.
			da = new SqlDataAdapter("", dbString);
			dtList = new DataTable();

			
			string sp;
			if(enumType == ListTypes.OutsideRepair)
				sp = "ActionItems_OSR_Select";
			else if(enumType == ListTypes.Discrepancy)
				sp = "ActionItems_Discrep_Select";
			else if(enumType == ListTypes.CorrectiveActions)
				sp = "ActionItems_CAction_Select";
			else if(enumType == ListTypes.WO_ItemNotes)
				sp = "ActionItems_WOItem_Select";
			else if(enumType == ListTypes.WO_MiscCharges)
				sp = "ActionItems_WOMiscCharges_Select";
			else if(enumType == ListTypes.RO_Remarks)
				sp = "ActionItems_RORemarks_Select";
			else 
				sp = "";


			da.SelectCommand.CommandText = sp;
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.Fill(dtList);

		}
		//***********************************************************************************************
		//'Add the given item to the list
		public void AddNewItem(string itemText, bool NoDuplicates)
		{
			// Permission is checked before any connection is opened, so a user without edit access
			// gets sec102 without touching the database.
			if(!bCanEdit)
			{
				throw new ApplicationException("sec102");
			}

			string strSQL = "";

			SqlConnection myConn = new SqlConnection(dbString);
			myConn.Open();

			if(NoDuplicates)
			{
				// The stored item is converted to varchar(8000) and compared with itemText cut to
				// the same 8000 characters, so only the first 8000 characters decide whether the
				// value already exists.
				strSQL = "SELECT count(id) FROM " + strTable + " WHERE convert(varchar(8000),item) = @itemText";
				SqlCommand verify = new SqlCommand();
				verify.Connection = myConn;
				verify.CommandType = CommandType.Text;
                verify.CommandText = strSQL;
				verify.Parameters.Add("@itemText", CalvaTia.Text.TextFuncs.Left(itemText, 8000)) ;
				int cnt;
				cnt = 0;
				cnt = Convert.ToInt32(verify.ExecuteScalar());
			
				if(cnt > 0)
				{
					myConn.Close();
					// The connection is closed before db108 is thrown, so the duplicate case does
					// not leave it open.
					throw new ApplicationException("db108");
				}
			}
			// No column list is given, so the table has to accept a row built from this single
			// value.
			strSQL = "INSERT INTO " + strTable + " VALUES (@param1)";
		
			SqlCommand myCommand = new SqlCommand();
			myCommand.Connection = myConn;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = strSQL;
				
			myCommand.Parameters.Add("@param1", itemText) ;

			myCommand.ExecuteNonQuery();
			
			myConn.Close();
			
			LoadInfo();
		}
		//***********************************************************************************************
		
		public void UpdateItem(long id, string itemText, bool NoDuplicates)
		{
			if(!bCanEdit)
			{
				throw new ApplicationException("sec100");
			}
			
			string strSQL = "";
			SqlConnection myConn = new SqlConnection(dbString);
			myConn.Open();

			if(NoDuplicates)
			{
				// The row being edited is excluded from the count. Updating id 5 with the text it
				// already holds counts 0 and is allowed, while text held by id 7 counts 1 and
				// throws db108.
				strSQL = "SELECT count(id) FROM " + strTable + " WHERE convert(varchar(8000),item) = @itemText AND id <> @id";
				SqlCommand verify = new SqlCommand();
				verify.Connection = myConn;
				verify.CommandType = CommandType.Text;
                verify.CommandText = strSQL;
				verify.Parameters.Add("@itemText", CalvaTia.Text.TextFuncs.Left(itemText, 8000)) ;
				verify.Parameters.Add("@id", id) ;
				int cnt;
				cnt = 0;
				cnt = Convert.ToInt32(verify.ExecuteScalar());
				
				if(cnt > 0)
				{
					myConn.Close();
					throw new ApplicationException("db108");
				}
			}

			strSQL = "UPDATE " + strTable + " SET item = @item WHERE id = @id"; 

			SqlCommand myCommand = new SqlCommand();
			myCommand.Connection = myConn;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = strSQL;
				
			myCommand.Parameters.Add("@item", itemText) ;
			myCommand.Parameters.Add("@id", id) ;

			myCommand.ExecuteNonQuery();
			myConn.Close();
			LoadInfo();
		}
		//***********************************************************************************************

		//'Delete the selected item from the list
		public void DeleteItem(long id)
		{
			// Deleting an id that no longer exists affects no rows and raises nothing here; the
			// list is still reloaded.
			if(!bCanEdit)
			{
				throw new ApplicationException("sec101");
			}

			string strSQL = "DELETE FROM " + strTable + " WHERE id = @id";
	
			SqlConnection myConn = new SqlConnection(dbString);
			myConn.Open();

			SqlCommand myCommand = new SqlCommand();
			myCommand.Connection = myConn;
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = strSQL;
				
			myCommand.Parameters.Add("@id", id) ;

			myCommand.ExecuteNonQuery();
				
			myConn.Close();
			LoadInfo();
		}
		//***********************************************************************************************
		public static DataTable Get_All(string ConnectionString, ListTypes t)
		{
			// The enum's integer value selects the list in the printing procedure, so the numeric
			// values of ListTypes must agree with what that procedure expects.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@type", SqlDbType.Int, 4); 
			cmd.Parameters["@type"].Value = (int)t; 

			DataTable tbl = AccessSP.Table_SP(ConnectionString, "ActionItems_GetForPrinting", cmd) ;

			cmd.Dispose();
			cmd = null;

			return tbl;
		}
		//***********************************************************************************************


	}
}
