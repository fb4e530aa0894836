/*
 * Keeps one per-supplier settings row (file_path, is_alpha) in a DataSet filled and saved through
 * a SqlDataAdapter. LoadInfo resolves the supplier id and fills the row, or creates and saves a
 * blank one when none exists. The properties read and write row 0 and set IsDirty. SaveInfo pushes
 * changes with a command builder. On an insert it hooks RowUpdated, so OnRowUpdated can read the
 * new identity into the static NewPKeyVal, which is then written back into the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts
{
	public class Suppliers_PartsFile
	{
		private string dbString;
		private SqlDataAdapter da;
		private DataSet ds;
		/// <summary>
		/// Set in SaveInfo from the generated command's connection and read by OnRowUpdated. It is
		/// static, so it is shared by all instances.
		/// </summary>
		private static SqlConnection cn;
		/// <summary>
		/// Gates the property getters and setters and SaveInfo. Until LoadInfo succeeds, the
		/// getters return defaults and the setters do nothing.
		/// </summary>
		private bool LoadedInfo; 
		public bool IsDirty;
		private bool WillInsert;
		/// <summary>
		/// Receives the identity value fetched in OnRowUpdated during an insert.
		/// </summary>
		private static long NewPKeyVal = 0;

		public Suppliers_PartsFile(string ConnectionString)
		{
			dbString = ConnectionString;

			// Created with empty select text; LoadInfo sets the procedure name and type before
			// Fill.
			da = new SqlDataAdapter("", ConnectionString); 
			ds = new DataSet(); 
		}
	
		public void DisposeEverything()
		{
			dbString = "";
			dbString = null;
			
			if (ds != null)
			{
				ds.Dispose(); 
				ds = null; 
			}

			if (da != null)
			{
				da.Dispose(); 
				da = null; 
			}
		}

		public void LoadInfo(string SupplierName)
		{
			LoadedInfo = false;
			long id = GetSupplierID(dbString, SupplierName);

			// A non-positive id means the supplier lookup found nothing, which ends in "db400"
			// below.
			if (id > 0)
			{
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Options_GetSuppliers_FilePath";

				da.SelectCommand.Parameters.Add("@fid", id.ToString());
				da.Fill(ds);
				if (ds.Tables[0].Rows.Count == 0)
				{
					WillInsert = true;
					SetFieldtoBlank SetField = new SetFieldtoBlank();
					DataRow dr = ds.Tables[0].NewRow();

					int loopCtr, maxCol;
					maxCol = ds.Tables[0].Columns.Count;

					// Starts at column 1, leaving column 0 untouched; fid is then set to the
					// supplier id.
					for (loopCtr = 1; loopCtr < maxCol; loopCtr++)
					{
						SetField.SetField(ds, dr, loopCtr);
					}
					dr["fid"] = id;

					ds.Tables[0].Rows.Add(dr);
					IsDirty = true;
					LoadedInfo = true;
					// Saves at once, so a settings row exists in the database even if the caller
					// never calls SaveInfo.
					this.SaveInfo();
				}
				else
				{
					LoadedInfo = true;
					IsDirty = false;
				}

			}
			else
			{
				throw new ApplicationException("db400");
			}
		}

		public void SaveInfo()
		{

			if (LoadedInfo && IsDirty)
			{
				try
				{
					SqlCommandBuilder cb = new SqlCommandBuilder(da);

					//Add in stuff for getting new Primary Key only if this is an insert
					if (WillInsert)
					{
						da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated); 				
						// OnRowUpdated must query on this same connection, because @@IDENTITY only
						// reports identities from the current session.
						cn = cb.GetUpdateCommand().Connection;
					}
	
					da.Update(ds);

					//Add in stuff for getting new Primary Key only if this is an insert
					if (WillInsert)
					{
						WillInsert = false;
						ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated); 
						cn.Close();
					}
				
					// Run after the id is written back, so that assignment is not left as a
					// pending change.
					ds.AcceptChanges();
					IsDirty = false; 
					cb.Dispose();
					cb = null;
				}
				catch (DBConcurrencyException eee)
				{
					// IsDirty is cleared before rethrowing, so calling SaveInfo again does nothing
					// until a property is set again.
					IsDirty = false; 
					if (eee.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
					{
						throw new ApplicationException("db668");
					}
					else if (eee.Message.IndexOf("DeleteCommand") >= 0)
					{
						throw new ApplicationException("db669");
					}
					else
						throw new ApplicationException("Error Saving Record\r\n" + eee.Message + "\r\n" + eee.StackTrace);
				}
			}
		}		

		private static void OnRowUpdated(Object sender, SqlRowUpdatedEventArgs e)
		{
			SqlCommand sqlc = new SqlCommand();
			sqlc.CommandText = "SELECT @@IDENTITY FROM Options_PartSuppliers_FilePath";
			sqlc.CommandType = CommandType.Text;
			sqlc.Connection = cn;

			NewPKeyVal = Convert.ToInt64(sqlc.ExecuteScalar());
			sqlc.Dispose();
			sqlc = null;
		}
					
		public string PartsPath
		{
			get
			{
				if (LoadedInfo)
					return  ds.Tables[0].Rows[0]["file_path"].ToString(); 
				else
					return "";
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["file_path"] = value.Trim(); 
					IsDirty = true; 
				}
			}
		}

		public bool IsAlphaNumeric
		{
			get
			{
				if (LoadedInfo)
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_alpha"]); 
				else
					return false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["is_alpha"] = value; 
					IsDirty = true; 
				}
			}
		}

		public static long GetSupplierID(string ConnectionString, string SupplierName)
		{
			SqlCommand sqlc = new SqlCommand();

			sqlc.Parameters.Add("@supplier", SupplierName);
			return CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Options_GetSuppliers_ID", sqlc);
		}

		/// <summary>
		/// Goes through LoadInfo, so it can insert a blank settings row as a side effect, and it
		/// throws "db400" for an unknown supplier.
		/// </summary>
		public static void GetPartsPath(string ConnectionString, string SupplierName, ref string PartsPath, ref bool isAlphaNumeric)
		{
			Suppliers_PartsFile obj = new Suppliers_PartsFile(ConnectionString);
			obj.LoadInfo(SupplierName);

			PartsPath = obj.PartsPath;
			isAlphaNumeric = obj.IsAlphaNumeric; 
		}
	}
}
