/*
 * Reads and writes one accounting options record for a name and location through a single-row
 * DataTable. Load runs a stored procedure to fetch the row and, when none exists, inserts a blank
 * one, so the properties always have row 0 to read. Load must run before any property, Save or
 * DisposeEverything call, since they all use the adapter and table it creates. Save writes
 * property changes back with commands built from the select, and an insert handler copies the new
 * identity into the row. Static members look up, list, rename and delete records by location and
 * name without an instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;


namespace LanraRel.Config.Accounting
{
	/// <summary>
	/// Summary description for OTC.
	/// </summary>
	public class OTC
	{
		private string dbString;
		private SqlDataAdapter da;
		/// <summary>
		/// Holds the loaded record; every property reads and writes its first row.
		/// </summary>
		private DataTable dt;

		public OTC(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		public void DisposeEverything()
		{
			this.dbString = "";
			this.dbString = null;

			this.da.Dispose();
			this.da = null;

			this.dt.Dispose();
			this.dt = null;
		}

		public void Load(string Name, string LocationID)
		{
			// A new adapter and table are made on each Load, so a second Load replaces the record
			// and drops unsaved changes to the previous one.
			this.da = new SqlDataAdapter("", this.dbString);
			this.da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			this.da.SelectCommand.CommandText = "Options_Accounting_OTC_Select";
			this.da.SelectCommand.Parameters.Add("@loc_id", LocationID);
			this.da.SelectCommand.Parameters.Add("@name", Name);

			this.dt = new DataTable();
			this.da.Fill(this.dt);

			// No record for this name and location: add a row, pass it to SetFieldsBlank, stamp
			// the key values and Save, which inserts it so later Saves update the same database
			// row.
			if(this.dt.Rows.Count == 0)
			{
				DataRow dr = this.dt.NewRow();
				CalvaTia.Data.SetFields.SetFieldsBlank(dr);
				this.dt.Rows.Add(dr);

				this.Name = Name;
				this.LocationID = LocationID;

				this.Save();
			}
		}

		public void Save()
		{
			// The builder derives insert, update and delete commands from the adapter's select and
			// must exist before Update runs.
			SqlCommandBuilder scb = new SqlCommandBuilder(this.da);
			this.da.RowUpdated += new SqlRowUpdatedEventHandler(da_RowUpdated);
			this.da.Update(this.dt);
		}

		private void da_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// Only inserts need the new key: the identity is read on the adapter's connection,
			// which Update holds open while raising this event, and written to the row's id
			// column.
			if(e.StatementType == System.Data.StatementType.Insert)
			{
				long newID = 0;

				SqlCommand cmd = new SqlCommand("SELECT @@IDENTITY", da.SelectCommand.Connection);
				newID = Convert.ToInt64(cmd.ExecuteScalar());
				e.Row["id"] = newID;

				cmd.Dispose();
				cmd = null;
			}
		}



		/// <summary>
		/// Each property maps to one column of row 0; string getters use ToString, so a DBNull
		/// column reads as an empty string.
		/// </summary>
		public string Name
		{
			get
			{
				return this.dt.Rows[0]["name"].ToString();
			}

			set
			{
				this.dt.Rows[0]["name"] = value;
			}
		}

		public string LocationID
		{
			get
			{
				return this.dt.Rows[0]["loc_id"].ToString();
			}

			set
			{
				this.dt.Rows[0]["loc_id"] = value;
			}
		}

		public string Parts
		{
			get
			{
				return this.dt.Rows[0]["inv_part_parent"].ToString();
			}

			set
			{
				this.dt.Rows[0]["inv_part_parent"] = value;
			}
		}

		public string ShipIn
		{
			get
			{
				return this.dt.Rows[0]["shipin"].ToString();
			}

			set
			{
				this.dt.Rows[0]["shipin"] = value;
			}
		}

		public string ShipOut
		{
			get
			{
				return this.dt.Rows[0]["shipout"].ToString();
			}

			set
			{
				this.dt.Rows[0]["shipout"] = value;
			}
		}

		public string MiscCharges
		{
			get
			{
				return this.dt.Rows[0]["misc"].ToString();
			}

			set
			{
				this.dt.Rows[0]["misc"] = value;
			}
		}

		public string AOG
		{
			get
			{
				return this.dt.Rows[0]["aog"].ToString();
			}

			set
			{
				this.dt.Rows[0]["aog"] = value;
			}
		}

		public string DropShipping
		{
			get
			{
				return this.dt.Rows[0]["drop_shipping"].ToString();
			}

			set
			{
				this.dt.Rows[0]["drop_shipping"] = value;
			}
		}

		public string Hazardous
		{
			get
			{
				return this.dt.Rows[0]["hazardous"].ToString();
			}

			set
			{
				this.dt.Rows[0]["hazardous"] = value;
			}
		}

		public string TaxAccount
		{
			get
			{
				return this.dt.Rows[0]["tax_account"].ToString();
			}

			set
			{
				this.dt.Rows[0]["tax_account"] = value;
			}
		}

		public string NonTaxAccount
		{
			get
			{
				return this.dt.Rows[0]["non_tax_account"].ToString();
			}

			set
			{
				this.dt.Rows[0]["non_tax_account"] = value;
			}
		}

		public string RestockAccount
		{
			get
			{
				return this.dt.Rows[0]["restock"].ToString();
			}

			set
			{
				this.dt.Rows[0]["restock"] = value;
			}
		}

		public string UsageTax
		{
			get
			{
				return this.dt.Rows[0]["usage_tax"].ToString();
			}

			set
			{
				this.dt.Rows[0]["usage_tax"] = value;
			}
		}


		public string QB_Parts_DB
		{
			get
			{
				return this.dt.Rows[0]["qb_parts_db"].ToString();
			}

			set
			{
				this.dt.Rows[0]["qb_parts_db"] = value;
			}
		}

		public string QB_Parts_CR
		{
			get
			{
				return this.dt.Rows[0]["qb_parts_cr"].ToString();
			}

			set
			{
				this.dt.Rows[0]["qb_parts_cr"] = value;
			}
		}

		/// <summary>
		/// Convert.ToBoolean accepts a bit value but throws on DBNull, so a null column makes this
		/// getter fail rather than return false.
		/// </summary>
		public bool QB_UseEBisNumbers
		{
			get
			{
				return Convert.ToBoolean(this.dt.Rows[0]["qb_use_ebisno"]);
			}

			set
			{
				this.dt.Rows[0]["qb_use_ebisno"] = value;
			}
		}

		public bool QB_UseCountyBeforeItems
		{
			get
			{
				return Convert.ToBoolean(this.dt.Rows[0]["qb_county_before_items"]);
			}

			set
			{
				this.dt.Rows[0]["qb_county_before_items"] = value;
			}
		}

		public string QB_County_TaxItem
		{
			get
			{
				return this.dt.Rows[0]["qb_county_taxitem"].ToString();
			}


			set
			{
				this.dt.Rows[0]["qb_county_taxitem"] = value;
			}
		}



		#region STATIC_FUNCTIONS

		/// <summary>
		/// Asks the Options_Accounting_OTC_DoesExist procedure, through AccessSP, whether a record
		/// with this name exists for the location.
		/// </summary>
		public static bool DoesNameExist(string ConnectionString, string LocationID, string Name)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name", Name);
			cmd.Parameters.Add("@loc_id", LocationID);
			bool bRet = AccessSP.Boolean_SP(ConnectionString, "Options_Accounting_OTC_DoesExist", cmd);
			cmd.Dispose();
			cmd = null;

			return bRet;
		}


		/// <summary>
		/// Returns the procedure's table of names for one location; this method does not dispose
		/// it, so the caller owns it.
		/// </summary>
		public static DataTable ListNames(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			DataTable dtRet = AccessSP.Table_SP(ConnectionString, "Options_Accounting_OTC_ListNames", cmd);

			cmd.Dispose();
			cmd = null;

			return dtRet;
		}

		/// <summary>
		/// Removes every row matching both location and name, passing the values as parameters
		/// rather than splicing them into the text.
		/// </summary>
		public static void Delete(string ConnectionString, string LocationID, string Name)
		{
			string sTemp = "DELETE FROM Options_Accounting_OTC WHERE loc_id = @loc_id AND name = @name";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@name", Name);

			AccessSP.Manual_Query(ConnectionString, sTemp, cmd);

			cmd.Dispose();
			cmd = null;
			sTemp = "";
			sTemp = null;
		}

		/// <summary>
		/// Renames in place, so the id stays the same; the statement does not check that NewName is
		/// free, which DoesNameExist can answer beforehand.
		/// </summary>
		public static void ChangeName(string ConnectionString, string LocationID, string OldName, string NewName)
		{
			string sTemp = "UPDATE Options_Accounting_OTC SET name = @new_name WHERE loc_id = @loc_id AND name = @old_name";
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@old_name", OldName);
			cmd.Parameters.Add("@new_name", NewName);

			AccessSP.Manual_Query(ConnectionString, sTemp, cmd);

			cmd.Dispose();
			cmd = null;
			sTemp = "";
			sTemp = null;
		}



		#endregion
	}
}
