/*
 * Loads a query or stored procedure result into dtList through a SqlDataAdapter and writes edits
 * back with command-builder statements. Setup_SetQueryInfo must be called before Load. Save first
 * drops rows that are entirely null or empty, then updates. The adapter's events push preset
 * values into each inserted row and read back its identity into "id". Foreign-key check queries
 * registered beforehand decide whether CanRowBeDeleted allows a delete.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Text;
using CalvaTia.Formatting;

namespace CalvaTia.Records
{
	public class BaseRecord_List
	{
		public event GeneralDelegate		After_Load;
		public event GeneralDelegate		After_Save;

		public SqlDataAdapter				da;
		public DataTable					dtList;
		private string						dbString;

		private string						strSQL;
		private bool						isSP						= false;
		private SqlCommand					cParams;

		/// <summary>
		/// aVars, aVals and aVarType are parallel lists sharing one index: the column name, the
		/// value as text, and a type code. The codes are "1" int, "2" long, "3" double and "4"
		/// string, and da_RowUpdating uses them to convert the text back.
		/// </summary>
		private System.Collections.ArrayList	aVars					= new System.Collections.ArrayList();
		private System.Collections.ArrayList	aVals					= new System.Collections.ArrayList();
		private System.Collections.ArrayList	aVarType				= new System.Collections.ArrayList();

		/// <summary>
		/// When true, a failed Save adds a dump of every row to the exception message.
		/// </summary>
		public bool							SHOW_TABLE_ON_ERROR			= true;
		public bool							FILTER_NULLS				= true;

		/// <summary>
		/// Set to true for tables without an "id" column, since da_RowUpdated otherwise writes the
		/// new identity into "id".
		/// </summary>
		public bool							Setup_NoIDColumn			= false;

		public BaseRecord_List(string ConnectionString)
		{
			this.dbString					=	ConnectionString;
			aList_FKeyCheck					=	new System.Collections.ArrayList();

			// The adapter starts with an empty select text; Load fills in the text, type and
			// parameters each time.
			da								=	new SqlDataAdapter("", dbString);
			da.RowUpdated					+=	new System.Data.SqlClient.SqlRowUpdatedEventHandler(da_RowUpdated);
			da.RowUpdating					+=	new System.Data.SqlClient.SqlRowUpdatingEventHandler(da_RowUpdating);
			dtList							=	new DataTable();
		}
		

		public void Setup_SetQueryInfo(string ProcedureOrQuery, bool IsStoredProcedure, System.Data.SqlClient.SqlCommand Parameters)
		{
			strSQL							=	ProcedureOrQuery;
			isSP							=	IsStoredProcedure;
			cParams							=	Parameters;
		}

		public void Setup_SetValueOnInsert(string FieldName, int Value)
		{
			aVars.Add(FieldName);
			aVals.Add(Value.ToString());
			aVarType.Add("1");
		}

		public void Setup_SetValueOnInsert(string FieldName, long Value)
		{
			aVars.Add(FieldName);
			aVals.Add(Value.ToString());
			aVarType.Add("2");
		}

		public void Setup_SetValueOnInsert(string FieldName, double Value)
		{
			aVars.Add(FieldName);
			aVals.Add(Value.ToString());
			aVarType.Add("3");
		}

		public void Setup_SetValueOnInsert(string FieldName, string Value)
		{
			aVars.Add(FieldName);
			aVals.Add(Value.ToString());
			aVarType.Add("4");
		}


		public void DisposeEverything()
		{
			if(cParams != null)
			{
				this.cParams.Dispose();
				this.cParams					= null;
			}
			this.dtList.Dispose();
			this.dtList							= null;

			this.da.Dispose();
			this.da								= null;
		}

		public void Load()
		{
			// Clear crap up
			this.dtList.Clear();
			// The old table is thrown away and replaced, so a reference held to the earlier dtList
			// no longer changes after a reload.
			this.dtList.AcceptChanges();
			this.dtList.Dispose();
			this.dtList							= new DataTable();
			
			
			// Parameters are copied by name, type, size and value into the adapter's own command,
			// so the command passed to Setup_SetQueryInfo is never attached. Clearing them first
			// keeps a reload from adding duplicates.
			this.da.SelectCommand.Parameters.Clear();
			this.da.SelectCommand.CommandText	= this.strSQL;

			if(this.isSP == true)
				this.da.SelectCommand.CommandType	= System.Data.CommandType.StoredProcedure;
			else
				this.da.SelectCommand.CommandType	= System.Data.CommandType.Text;
			
		
			if(this.cParams != null)
			{
				for(int i = 0; i < this.cParams.Parameters.Count; i++)
				{
					this.da.SelectCommand.Parameters.Add(this.cParams.Parameters[i].ParameterName, this.cParams.Parameters[i].SqlDbType, this.cParams.Parameters[i].Size);
					this.da.SelectCommand.Parameters[this.cParams.Parameters[i].ParameterName].Value	= this.cParams.Parameters[i].Value;
				}
			}

			this.da.Fill(this.dtList);

			
			// After_Load fires only after a successful Fill.
			if(this.After_Load != null)
				this.After_Load();
		}

		private void FilterNulls()
		{
			bool bFound		= false;
			int ModVal			= 0;

			// ModVal counts removed rows so the bound and the index stay aligned. For example,
			// with three rows where row 0 is blank: r=0 removes it and ModVal becomes 1, then r=1
			// and r=2 read indexes 0 and 1, the old rows 1 and 2.
			for(int r = 0; r < this.dtList.Rows.Count + ModVal; r++)
			{
				bFound		= false;

				try
				{
					DataRow row			= this.dtList.Rows[r-ModVal];
					for(int c = 0; c < row.Table.Columns.Count && bFound == false; c++)
					{
						// A row is kept if any column holds a value whose text is not empty.
						if(row[c] != System.DBNull.Value && row[c].ToString() != "")
							bFound		= true;
					}


					if(bFound == false)
					{
						try
						{
							// RemoveAt takes the row out of the table, so Update sends no
							// statement for it.
							this.dtList.Rows.RemoveAt(r-ModVal);
							ModVal++;
						}
						catch(System.Exception) {}
					}
				}
				catch(System.Exception) {}
			}
		}

		public void Save()
		{
			if(this.FILTER_NULLS == true)
				this.FilterNulls();


			try
			{
				// Used for auto-update.
				SqlCommandBuilder cb	= new SqlCommandBuilder(this.da);

				this.da.Update(this.dtList);
				this.dtList.AcceptChanges();

				if(this.After_Save != null)
					this.After_Save();
			}
			catch(System.Exception ex)
			{
				string strTableInfo			= "";

				if(this.SHOW_TABLE_ON_ERROR == true)
				{
					try
					{
						string strTableRow	= "";

						for(int r = 0; r < this.dtList.Rows.Count; r++)
						{
							strTableRow			= "";

							for(int c = 0; c < this.dtList.Columns.Count; c++)
							{
								if(this.dtList.Rows[r][c] == System.DBNull.Value)
									strTableRow	+= ", " + this.dtList.Columns[c].ColumnName + " = NULL";
								else
									strTableRow	+= ", " + this.dtList.Rows[r][c].ToString();
							}
							// Each value was written with a leading ", ", so the first two
							// characters are cut. A row with id 5 and a null name becomes "5, name
							// = NULL".
							strTableRow			= strTableRow.Substring(2);
							strTableRow			= strTableRow.Trim();


							strTableInfo		= CalvaTia.Formatting.Formatting.AddLineToString(strTableInfo, strTableRow);
						}
					}
					catch(System.Exception) {}
				}


				// Only the message of the original error is kept in the new exception.
				if(strTableInfo == "")
					throw new System.ApplicationException(ex.Message);
				else
					throw new System.ApplicationException(ex.Message + "\r\n\r\nTABLE:\r\n" + strTableInfo);
			}
		}

		

		private void da_RowUpdated(object sender, System.Data.SqlClient.SqlRowUpdatedEventArgs e)
		{
			// Runs after each row is sent. For inserts, SELECT @@IDENTITY on the same connection
			// reads the new key and writes it into the row's "id" column.
			if(e.StatementType == System.Data.StatementType.Insert && Setup_NoIDColumn == false)
			{
				long newID						= 0;
				
				// Get last identity...
				SqlCommand c					= new SqlCommand("SELECT @@IDENTITY", da.SelectCommand.Connection);
				newID							= Convert.ToInt32(c.ExecuteScalar());

				e.Row["id"]						= newID;
			
				c.Dispose();
				c								= null;
			}
		}

		private void da_RowUpdating(object sender, System.Data.SqlClient.SqlRowUpdatingEventArgs e)
		{
			// Runs before each insert and overwrites the listed columns with the preset values,
			// whatever the user entered.
			if(e.StatementType == System.Data.StatementType.Insert && this.aVars.Count > 0)
			{
				for(int i = 0; i < this.aVars.Count; i++)
				{
					switch(this.aVarType[i].ToString())
					{
						case "1":
							e.Row[this.aVars[i].ToString()]			= Convert.ToInt32(this.aVals[i].ToString());
							break;

						case "2":
							e.Row[this.aVars[i].ToString()]			= Convert.ToInt64(this.aVals[i].ToString());
							break;

						case "3":
							e.Row[this.aVars[i].ToString()]			= Convert.ToDouble(this.aVals[i].ToString());
							break;

						case "4":
							e.Row[this.aVars[i].ToString()]			= this.aVals[i].ToString();
							break;
					}
				}
			}
		}


		private System.Collections.ArrayList		aList_FKeyCheck	= null;
		public void Setup_AddForeignKeyCheck(string ExactQuery)
		{
			// Blank queries are ignored. Each query should contain the literal token "@id" and
			// return a count.
			ExactQuery					= ExactQuery.Trim();
			if(ExactQuery != "")
				this.aList_FKeyCheck.Add(ExactQuery);
		}
		
		private bool ForeignTables_HaveRecord(long ID)
		{
			bool bRet					= false;
			string strQuery				= "";
			long intCount				= 0;

			for(int i = 0; i < this.aList_FKeyCheck.Count && bRet == false; i++)
			{
				try
				{
					// The ID is put in as text, so "SELECT COUNT(*) FROM Orders WHERE cust = @id"
					// with ID 12 becomes "... cust = 12".
					strQuery			= this.aList_FKeyCheck[i].ToString().Replace("@id", ID.ToString());
					intCount			= CalvaTia.Data.AccessSP.Manual_Query_Int64(this.dbString, strQuery, null);

					if(intCount > 0)
						bRet			= true;
				}
				catch(System.Exception) {}
			}

			return bRet;
		}

		public bool CanRowBeDeleted(long ID)
		{
			bool bIsValid				= this.ForeignTables_HaveRecord(ID);
			
			if(bIsValid == true)
				return false;
			else
				return true;
		}

	}
}
