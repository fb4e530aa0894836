/*
 * Keeps one named set of work-order accounting options for a location as the single row of a
 * DataTable, read through a stored procedure and written back through a command builder. Load must
 * run first, because every property reads or writes row 0 of dt, and Save reuses the adapter that
 * Load creates. If nothing is stored yet, Load adds a blank row with the given name and location
 * and saves it straight away, so row 0 exists once Load returns. The static methods test, list,
 * rename and delete option sets by location and name without needing an instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config.Accounting
{
	public class WO
	{
		#region --- Main ---

			private string dbString;
			private SqlDataAdapter da;
			private DataTable dt;

			public WO(string ConnectionString)
			{
				dbString = ConnectionString;
			}

			/// <summary>
			/// Calls Dispose on da and dt, so it throws a NullReferenceException if Load has not
			/// run; afterwards every property fails because dt is null.
			/// </summary>
			public void DisposeEverything()
			{
				this.dbString = "";
				this.dbString = null;
				this.da.Dispose();
				this.da = null;
				this.dt.Dispose();
				this.dt = null;
			}

		#endregion

		#region --- Table Management ---

			public void Load(string Name, string LocationID)
			{
				// The select text starts empty and is replaced by the procedure name below; the
				// adapter opens its own connection from the string for each Fill and Update.
				this.da = new SqlDataAdapter("", dbString);
				this.da.SelectCommand.CommandType = CommandType.StoredProcedure;

				this.da.SelectCommand.CommandText = "Options_Accounting_WO_Select";
				this.da.SelectCommand.Parameters.Add("@loc_id", LocationID);
				this.da.SelectCommand.Parameters.Add("@name", Name);

				this.dt = new DataTable();
				this.da.Fill(this.dt);

				// No rows means no options exist for this name and location yet.
				if(this.dt.Rows.Count == 0)
				{
					DataRow dr = this.dt.NewRow();
					// The blank row is filled before Name and LocationID are set, so
					// SetFieldsBlank cannot overwrite those two values.
					CalvaTia.Data.SetFields.SetFieldsBlank(dr);
					this.dt.Rows.Add(dr);

					this.Name = Name;
					this.LocationID = LocationID;

					// This Save inserts the new row, and da_RowUpdated writes the generated
					// identity into its id column, so a later Save updates that record instead of
					// inserting another one.
					Save();
				}
			}

			public void Save()
			{				
				// The builder produces the insert, update and delete commands from the select
				// command's result schema, which is why Load must have filled dt through this same
				// adapter.
				SqlCommandBuilder cbld = new SqlCommandBuilder(da);				
				da.RowUpdated+=new SqlRowUpdatedEventHandler(da_RowUpdated);
				da.Update(dt);
			}

			/// <summary>
			/// Called by the adapter after each row it sends; only inserts are handled, because
			/// only they produce a new identity value.
			/// </summary>
			private void da_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
			{
				if(e.StatementType == StatementType.Insert)
				{
					long ID = 0;
					// Reuses the select command's connection, which Update holds open during the
					// insert, so @@IDENTITY returns the value from that same session.
					System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT @@IDENTITY", da.SelectCommand.Connection);
					ID = Convert.ToInt64(cmd.ExecuteScalar());
					e.Row["id"] = ID;
					cmd.Dispose();
					cmd = null;
				}
			}
			
		#endregion
	
		#region --- Properties ---		

			/// <summary>
			/// Getters use ToString, so a NULL column comes back as an empty string rather than
			/// throwing.
			/// </summary>
			public string Name
			{
				get{return this.dt.Rows[0]["name"].ToString();}
				set{this.dt.Rows[0]["name"] = value;}
			}			
		
			public string LocationID
			{
				get{return this.dt.Rows[0]["loc_id"].ToString();}
				set{this.dt.Rows[0]["loc_id"] = value;}
			}			
		
			public string ShopParts
			{
				get{return this.dt.Rows[0]["inv_part_parent"].ToString();}
				set{this.dt.Rows[0]["inv_part_parent"] = value;}
			}			
		
			public string Labor_Shop
			{
				get{return this.dt.Rows[0]["shop_labor"].ToString();}
				set{this.dt.Rows[0]["shop_labor"] = value;}
			}			
		
			public string Labor_Outside
			{
				get{return this.dt.Rows[0]["outside_labor"].ToString();}
				set{this.dt.Rows[0]["outside_labor"] = value;}
			}			
		
			public string Parts_Outside
			{
				get{return this.dt.Rows[0]["outside_parts"].ToString();}
				set{this.dt.Rows[0]["outside_parts"] = value;}
			}			
		
			public string ShipIn
			{
				get{return this.dt.Rows[0]["shipin"].ToString();}
				set{this.dt.Rows[0]["shipin"] = value;}
			}			
		
			public string ShipOut
			{
				get{return this.dt.Rows[0]["shipout"].ToString();}
				set{this.dt.Rows[0]["shipout"] = value;}
			}
		
			public string EPA_Charge
			{
				get{return this.dt.Rows[0]["epa"].ToString();}
				set{this.dt.Rows[0]["epa"] = value;}
			}			
		
			public string Fuel
			{
				get{return this.dt.Rows[0]["fuel"].ToString();}
				set{this.dt.Rows[0]["fuel"] = value;}
			}			
		
			public string MiscCharges
			{
				get{return this.dt.Rows[0]["misc"].ToString();}
				set{this.dt.Rows[0]["misc"] = value;}
			}			
		
			public string ShopSupplies
			{
				get{return this.dt.Rows[0]["shop_supplies"].ToString();}
				set{this.dt.Rows[0]["shop_supplies"] = value;}
			}			
		
			public string OilAnalysis
			{
				get{return this.dt.Rows[0]["oil"].ToString();}
				set{this.dt.Rows[0]["oil"] = value;}
			}			
		
			public string Tire
			{
				get{return this.dt.Rows[0]["tire"].ToString();}
				set{this.dt.Rows[0]["tire"] = value;}
			}			
		
			public string TaxAccount
			{
				get{return this.dt.Rows[0]["tax_account"].ToString();}
				set{this.dt.Rows[0]["tax_account"] = value;}
			}			
		
			public string PilotServices
			{
				get{return this.dt.Rows[0]["pilot"].ToString();}
				set{this.dt.Rows[0]["pilot"] = value;}
			}			
		
			public string NonTaxAccount
			{
				get{return this.dt.Rows[0]["non_tax_account"].ToString();}
				set{this.dt.Rows[0]["non_tax_account"] = value;}
			}			
		
			public string QB_LaborCost_COGS_DB
			{
				get{return this.dt.Rows[0]["labor_cogs_account_db"].ToString();}
				set{this.dt.Rows[0]["labor_cogs_account_db"] = value;}
			}			
		
			public string QB_LaborCost_COGS_CR
			{
				get{return this.dt.Rows[0]["labor_cogs_account_cr"].ToString();}
				set{this.dt.Rows[0]["labor_cogs_account_cr"] = value;}
			}			
		
			public string QB_OSR_Labor_COGS_DB
			{
				get{return this.dt.Rows[0]["labor_osr_cogs_account_db"].ToString();}
				set{this.dt.Rows[0]["labor_osr_cogs_account_db"] = value;}
			}			
		
			public string QB_OSR_Labor_COGS_CR
			{
				get{return this.dt.Rows[0]["labor_osr_cogs_account_cr"].ToString();}
				set{this.dt.Rows[0]["labor_osr_cogs_account_cr"] = value;}
			}			
		
			public string QB_OSR_Parts_COGS_DB
			{
				get{return this.dt.Rows[0]["parts_osr_cogs_account_db"].ToString();}
				set{this.dt.Rows[0]["parts_osr_cogs_account_db"] = value;}
			}			
		
			public string QB_OSR_Parts_COGS_CR
			{
				get{return this.dt.Rows[0]["parts_osr_cogs_account_cr"].ToString();}
				set{this.dt.Rows[0]["parts_osr_cogs_account_cr"] = value;}
			}			
		
			public string QB_Parts_DB
			{
				get{return this.dt.Rows[0]["qb_parts_db"].ToString();}
				set{this.dt.Rows[0]["qb_parts_db"] = value;}
			}			
		
			public string QB_Parts_CR
			{
				get{return this.dt.Rows[0]["qb_parts_cr"].ToString();}
				set{this.dt.Rows[0]["qb_parts_cr"] = value;}
			}			
		
			/// <summary>
			/// Convert.ToBoolean throws InvalidCastException on a DBNull column, so a NULL here
			/// makes the getter fail instead of returning false.
			/// </summary>
			public bool QB_UseEBisNumbers
			{
				get{return Convert.ToBoolean(this.dt.Rows[0]["qb_use_ebisno"]);}
				set{this.dt.Rows[0]["qb_use_ebisno"] = value;}
			}			
		
			public bool QB_DepartmentBreakdown
			{
				get{return Convert.ToBoolean(this.dt.Rows[0]["qb_department"]);}
				set{this.dt.Rows[0]["qb_department"] = value;}
			}			
		
			public bool QB_WarrantyIsCredit
			{
				get{return Convert.ToBoolean(this.dt.Rows[0]["qb_warranty_cr_memo"]);}
				set{this.dt.Rows[0]["qb_warranty_cr_memo"] = value;}
			}			
		
			public string QB_WarrantyIsCredit_Subtotal
			{
				get{return this.dt.Rows[0]["qb_warranty_cr_acct_sub"].ToString();}
				set{this.dt.Rows[0]["qb_warranty_cr_acct_sub"] = value;}
			}			
		
			public string QB_WarrantyIsCredit_Tax
			{
				get{return this.dt.Rows[0]["qb_warranty_cr_acct_tax"].ToString();}
				set{this.dt.Rows[0]["qb_warranty_cr_acct_tax"] = value;}
			}			
		

		#endregion

		#region --- CLASS FUNCTIONS ---
		
			/// <summary>
			/// The command only carries the parameters; AccessSP.Boolean_SP runs the stored
			/// procedure with them and returns its result.
			/// </summary>
			public static bool DoesNameExist(string ConnectionString, string LocationID, string Name)
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@name", Name);
				cmd.Parameters.Add("@loc_id", LocationID);

				bool retVal = AccessSP.Boolean_SP(ConnectionString,"Options_Accounting_WO_DoesExist",cmd);
				cmd.Dispose();
				cmd = null;

				return retVal;
			}
		
			public static DataTable ListNames(string ConnectionString, string LocationID)
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@loc_id", LocationID);

				DataTable retVal = AccessSP.Table_SP(ConnectionString,"Options_Accounting_WO_ListNames",cmd);
				cmd.Dispose();
				cmd = null;

				return retVal;
			}
		
			/// <summary>
			/// Uses parameterized SQL instead of a procedure; every row matching both location and
			/// name is removed, and a name that isn't found deletes nothing.
			/// </summary>
			public static void Delete(string ConnectionString, string LocationID, string Name)
			{
				string SQL = "DELETE FROM Options_Accounting_WO WHERE loc_id = @loc_id AND name = @name";
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@loc_id", LocationID);
				cmd.Parameters.Add("@name", Name);
				
				AccessSP.Manual_Query(ConnectionString,SQL,cmd);
				cmd.Dispose();
				cmd = null;
			}			
		
			/// <summary>
			/// Every row at the location whose name equals OldName gets NewName; if none match, the
			/// statement changes nothing.
			/// </summary>
			public static void ChangeName(string ConnectionString, string LocationID, string OldName, string NewName)
			{
				string SQL = "UPDATE Options_Accounting_WO SET name = @new_name WHERE loc_id = @loc_id AND name = @old_name";
				SqlCommand cmd = new SqlCommand();
				
				cmd.Parameters.Add("@loc_id", LocationID);
				cmd.Parameters.Add("@old_name", OldName);
				cmd.Parameters.Add("@new_name", NewName);

				AccessSP.Manual_Query(ConnectionString,SQL,cmd);

				SQL = "";
				SQL = null;
				cmd.Dispose();
				cmd = null;
			}
		
		#endregion
	}
}
