using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// Shared loading and saving of the rows a labor kit item holds (its outside repairs, parts
	/// and tools): one row at a time in row 0 of ds table 0, tied to the item by fid =
	/// Kit_Indiv_ID. Getters return 0, false or "" when no row is loaded; setters need a row.
	/// </summary>
	public abstract class LaborKits_ChildRecord : EBisGeneral_Record
	{
		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

		/// <summary>
		/// The kit item (Kits_Labor_Indiv id) new rows are added to; LaborKits sets it each time
		/// an item is loaded or added.
		/// </summary>
		public long Kit_Indiv_ID;

		private string tblName;
		private string listProcedure;

		protected LaborKits_ChildRecord(string ConnectionString, string TableName, string ListProcedure)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			tblName = TableName;
			listProcedure = ListProcedure;

			ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfo);
		}

		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		public void Load(long ID)
		{
			LoadInfo(ID, false);
		}

		/// <summary>
		/// Adds a blank row for Kit_Indiv_ID and inserts it at once, so PrimaryKey then holds the
		/// new id. Does nothing while Kit_Indiv_ID is 0.
		/// </summary>
		public void AddNew()
		{
			if (Kit_Indiv_ID > 0)
			{
				LoadInfo(0, true);
			}
		}

		/// <summary>
		/// Pending edits of the row loaded before are saved first.
		/// </summary>
		private void LoadInfo(long ID, bool CreateRecord)
		{
			if (IsLoaded)
			{
				this.SaveInfo();
				ds.Clear();
			}

			this.JustLoadedRecord();

			if (da == null)
				da = new SqlDataAdapter("", dbString);

			da.SelectCommand.CommandType = CommandType.Text;
			da.SelectCommand.CommandText = "SELECT * FROM " + tblName + " WHERE id = @id";
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt).Value = CreateRecord ? 0 : ID;

			da.Fill(ds);
			IsLoaded = true;

			if (ds.Tables[0].Rows.Count == 0 && CreateRecord)
			{
				SetFieldtoBlank sfb = new SetFieldtoBlank();
				DataRow dr = ds.Tables[0].NewRow();
				for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
				{
					sfb.SetField(ds, dr, i);
				}
				dr["fid"] = Kit_Indiv_ID;
				ds.Tables[0].Rows.Add(dr);

				IsDirty = true;
				WillInsert = true;
				SaveInfo();

				this.FoundRecord = true;
				this.DidAdd = true;
			}
			else
			{
				FoundRecord = ds.Tables[0].Rows.Count > 0;
			}

			IsDirty = false;
			this.loadedValue = this.PrimaryKey;
		}

		/// <summary>
		/// Writes the changes in ds when IsDirty is set, then raises Inserted_Record or
		/// Updated_Record.
		/// </summary>
		public void SaveInfo()
		{
			if (!IsDirty)
				return;

			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			if (WillInsert)
			{
				TableNameForPKeyGet = tblName;
				da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
				cn = cb.GetUpdateCommand().Connection;
			}

			DataSet dsTemp = ds.GetChanges();
			if (dsTemp != null)
			{
				try
				{
					da.Update(dsTemp);
					this.DidSave = true;
					if (WillInsert)
						ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
					ds.AcceptChanges();
				}
				catch (DBConcurrencyException SaveException)
				{
					IsDirty = false;
					if (SaveException.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						this.ForceSave();
					else if (SaveException.Message.IndexOf("DeleteCommand") >= 0)
						throw new ApplicationException("db669");
					else
						throw new ApplicationException("Error Saving Record" + "\r\n" + SaveException.Message + "\r\n" + SaveException.StackTrace);
				}

				if (WillInsert)
				{
					da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn.Close();
					this.WillInsert = false;
					this.DidInsert = true;
					if (Inserted_Record != null) Inserted_Record(NewPKeyVal);
				}
				else
				{
					if (Updated_Record != null) Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
				}
			}

			IsDirty = false;
		}

		/// <summary>
		/// Drops the pending edits and reloads the row last loaded.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			this.Load(this.loadedValue);
		}

		/// <summary>
		/// The ids of the rows of the current kit item (Kit_Indiv_ID).
		/// </summary>
		protected DataTable ListForItem()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@kit_labor_indiv_id", Kit_Indiv_ID);
			return AccessSP.Table_SP(dbString, listProcedure, cmd);
		}

		public long PrimaryKey
		{
			get
			{
				if (!HasRow || ds.Tables[0].Rows[0]["id"] == DBNull.Value)
					return 0;
				return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			}
		}

		private bool HasRow
		{
			get { return ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0; }
		}

		protected string GetText(string column)
		{
			if (!HasRow)
				return "";
			return ds.Tables[0].Rows[0][column].ToString();
		}

		/// <summary>
		/// Codes: ui100 when locked, ui101 when value is maxLength characters or longer.
		/// </summary>
		protected void SetText(string column, string value, int maxLength)
		{
			if (IsLocked) throw new ApplicationException("ui100");
			if (value.Length >= maxLength) throw new ApplicationException("ui101");
			ds.Tables[0].Rows[0][column] = value.Trim();
			IsDirty = true;
		}

		protected double GetDouble(string column)
		{
			if (!HasRow)
				return 0;
			try
			{
				return Convert.ToDouble(ds.Tables[0].Rows[0][column]);
			}
			catch (InvalidCastException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Codes: ui100 when locked, ui102 when not numeric.
		/// </summary>
		protected void SetDouble(string column, double value)
		{
			if (IsLocked) throw new ApplicationException("ui100");
			if (!IsNumeric(value)) throw new ApplicationException("ui102");
			ds.Tables[0].Rows[0][column] = value;
			IsDirty = true;
		}

		protected bool GetBool(string column)
		{
			if (!HasRow)
				return false;
			try
			{
				return Convert.ToBoolean(ds.Tables[0].Rows[0][column]);
			}
			catch (InvalidCastException)
			{
				return false;
			}
		}

		protected void SetBool(string column, bool value)
		{
			if (IsLocked) throw new ApplicationException("ui100");
			ds.Tables[0].Rows[0][column] = value;
			IsDirty = true;
		}
	}
}
