/*
 * Loads the outside-part-info option rows for one location into a public DataTable, lets callers
 * edit that table directly, and writes the edits back to the database. The constructor fills
 * dtList once through a stored procedure. SaveChanges first fills DBNull cells in rows that are
 * not deleted, then has a SqlCommandBuilder generate the write commands from the adapter's select.
 * The static method returns a separate table from the same procedure without keeping an adapter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts.OutsidePartInfo
{
	public class Setup
	{
		/// <summary>
		/// Kept for the object's lifetime so SaveChanges can build its insert, update and delete
		/// commands from the same select command that filled dtList.
		/// </summary>
		private SqlDataAdapter da;
		private string dbString;
		/// <summary>
		/// Callers edit rows in this table directly; nothing is written until SaveChanges runs.
		/// </summary>
		public DataTable dtList;
		private string strLocID;

		#region "Setup"
		public Setup(string ConnectionString, string LocationID)
		{
			// Set some settings
			dbString = ConnectionString;
			strLocID = LocationID;
			// The command text starts empty and is replaced just below, before Fill runs.
			da = new SqlDataAdapter("", dbString);
			dtList = new DataTable();

			// Set the new query
			da.SelectCommand.CommandText = "Options_OutsidePartInfo_SelectAll";
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@loc_id", strLocID);

			// Fill the datatable
			da.Fill(dtList);
		}
		public void SaveChanges()
		{
			try
			{
				// Remove nulls
				TryToRemoveNulls();

				// The builder attaches to the adapter and supplies its write commands during
				// Update, so it must exist before Update is called, even though it is never
				// referenced again.
				SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(da);

				// Apply the dataset changes to the data adapter
				da.Update(dtList);
				// Marks every row as unchanged, so a later SaveChanges call does not send the same
				// edits again.
				dtList.AcceptChanges();
			}
			catch (DBConcurrencyException e)
			{
				// The exception message text separates an update that touched zero rows from a
				// failed delete, and each maps to its own application error code. Any other
				// concurrency error is rethrown with its message and stack trace.
				if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >=0)
				{
					// This should NOT happen on this option setup
					throw new ApplicationException("db668");
				}
				else
				{
					if (e.Message.IndexOf("DeleteCommand") >= 0)
					{
						throw new System.ApplicationException("db669");
					}
					else
					{
						throw new ApplicationException("Error Saving Record" + "\r\n" + e.Message + "\r\n" + e.StackTrace);
					}
				}
			}
		}
		private void TryToRemoveNulls()
		{
			// Converts any values in the list that are DBNull
			// to something more user friendly

			try
			{
				// Rows are checked in table order. The catch below swallows any exception, which
				// ends the whole pass at that point.
				for(int i = 0; i<dtList.Rows.Count; i++)
				{
					// Reading values from a deleted row throws, so deleted rows are skipped.
					if (dtList.Rows[i].RowState == DataRowState.Deleted)
					{
						continue;
					}

					// The column loop starts at index 1, so column 0 is never filled.
					for(int j=1; j<dtList.Columns.Count; j++)
					{
						if (dtList.Rows[i][j] == DBNull.Value)
						{
							// Remove nulls
							if (dtList.Columns[j].ColumnName == "loc_id")
							{
								// A null loc_id gets this instance's location. For example, a new
								// row added without a location is saved under the constructor's
								// LocationID.
								dtList.Rows[i][j] = strLocID;
							}
							else if (dtList.Columns[j].ColumnName == "distance")
							{
								dtList.Rows[i][j] = 0;
							}
							else
							{
								// Any other null column gets an empty string. If the column cannot
								// hold a string, the assignment throws and the silent catch stops
								// the remaining rows.
								dtList.Rows[i][j] = "";
							}
						}
					}
				}
			}
			catch
				(Exception){}
		}
		#endregion

		#region "Static Methods"
		/// <summary>
		/// Uses the same stored procedure and parameter as the constructor, but returns the table
		/// through the shared access helper instead.
		/// </summary>
		public static DataTable ListAllOutsidePartInfo(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);

			return(CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_OutsidePartInfo_SelectAll", cmd));
		}
		#endregion
	}
}
