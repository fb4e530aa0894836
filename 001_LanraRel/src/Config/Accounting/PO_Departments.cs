/*
 * Loads one purchase-order accounting settings row for a department and location into a DataTable,
 * exposes its columns as properties, and writes changes back through the same adapter. Load must
 * run first, because da and dt are created there and every property, Save and DisposeEverything
 * use them. When no row exists, Load adds a row, sets its name and location and saves it at once,
 * so row 0 always exists afterwards. Save lets a command builder produce insert and update
 * commands, and the RowUpdated handler copies the identity of a new row into its id column.
 * DeleteDepartment works on its own, without a loaded instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Config.Accounting
{
	public class PO_Departments
	{
		private string dbString;
		private SqlDataAdapter da;
		private DataTable dt;

		public PO_Departments(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		/// <summary>
		/// Valid only after Load, since da and dt are still null before it.
		/// </summary>
		public void DisposeEverything()
		{
			dbString = "";
			dbString = null;
			da.Dispose();
			da = null;
			dt.Dispose();
			dt = null;
		}

		#region Public Methods
		public void Load(string DepartmentName, string LocationID)
		{
			// The adapter keeps this select command, and Save's command builder derives its insert
			// and update statements from it, so the same adapter must stay alive until Save.
			da = new SqlDataAdapter("",dbString);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Options_Accounting_PODeparts_Select";
			da.SelectCommand.Parameters.Add("@loc_id",LocationID);
			da.SelectCommand.Parameters.Add("@department",DepartmentName);
			dt = new DataTable();
			da.Fill(dt);

			// No stored row: for example, Load("Service","3") with nothing saved adds a row with
			// department_name "Service" and loc_id "3", then saves it right away, so the record
			// exists in the database and the properties have a row 0 to read.
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				CalvaTia.Data.SetFields.SetFieldsBlank(dr);
				dt.Rows.Add(dr);
				this.DepartmentName = DepartmentName;
				this.LocationID = LocationID;
				Save();
			}
		}

		public void Save()
		{
			// The builder is bound to da, and Update then inserts rows in the Added state and
			// updates rows in the Modified state in dt.
			SqlCommandBuilder cb = new SqlCommandBuilder(da);

			// use update event to get ID of inserted record (assign back into database)
			da.RowUpdated += new SqlRowUpdatedEventHandler(da_RowUpdated);

			da.Update(dt);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Every property reads and writes only dt.Rows[0]; if the stored procedure returns more
		/// than one row, the rest are ignored.
		/// </summary>
		public string DepartmentName
		{
			get { return dt.Rows[0]["department_name"].ToString(); }
			set { dt.Rows[0]["department_name"] = value; }
		}

		public string LocationID
		{
			get { return dt.Rows[0]["loc_id"].ToString(); }
			set { dt.Rows[0]["loc_id"] = value; }
		}

		public bool QB_UseEBisNumbers
		{
			get { return Convert.ToBoolean(dt.Rows[0]["qb_use_ebisno"]); }
			set { dt.Rows[0]["qb_use_ebisno"] = value; }
		}

		public string Parts
		{
			get { return dt.Rows[0]["inv_part_parent"].ToString(); }
			set { dt.Rows[0]["inv_part_parent"] = value; }
		}

		public string Parts_ShippingIn
		{
			get { return dt.Rows[0]["po_parts_shipin"].ToString(); }
			set { dt.Rows[0]["po_parts_shipin"] = value; }
		}

		public string Parts_DB
		{
			get { return dt.Rows[0]["qb_parts_db"].ToString(); }
			set { dt.Rows[0]["qb_parts_db"] = value; }
		}

		public string Parts_CR
		{
			get { return dt.Rows[0]["qb_parts_cr"].ToString(); }
			set { dt.Rows[0]["qb_parts_cr"] = value; }
		}

		public string Service_ShippingIn
		{
			get { return dt.Rows[0]["po_service_shipin"].ToString(); }
			set { dt.Rows[0]["po_service_shipin"] = value; }
		}

		public string Service_ShippingOut
		{
			get { return dt.Rows[0]["po_service_shipout"].ToString(); }
			set { dt.Rows[0]["po_service_shipout"] = value; }
		}

		public string Service_Labor
		{
			get { return dt.Rows[0]["po_service_labor"].ToString(); }
			set { dt.Rows[0]["po_service_labor"] = value; }
		}

		public string Service_Parts
		{
			get { return dt.Rows[0]["po_service_parts"].ToString(); }
			set { dt.Rows[0]["po_service_parts"] = value; }
		}

		public string Service_DB
		{
			get { return dt.Rows[0]["qb_service_db"].ToString(); }
			set { dt.Rows[0]["qb_service_db"] = value; }
		}

		public string Service_CR
		{
			get { return dt.Rows[0]["qb_service_cr"].ToString(); }
			set { dt.Rows[0]["qb_service_cr"] = value; }
		}

		public bool QB_UseVendorInvoiceNo
		{
			get { return Convert.ToBoolean(dt.Rows[0]["qb_use_vend_inv"]);  }
			set { dt.Rows[0]["qb_use_vend_inv"] = value; }
		}
		#endregion
		
		#region Private Methods
		// must use this event so that we can get the Identity number generated 
		// on insert - no other method seems to work
		private void da_RowUpdated(object sender,SqlRowUpdatedEventArgs e)
		{
			// Only inserts produce a new identity; updated rows already carry their id.
			if(e.StatementType == StatementType.Insert)
			{
				long newID = 0;
				// Runs on the select command's connection, which the adapter has open while Update
				// is running.
				SqlCommand sc = new SqlCommand("SELECT @@IDENTITY",da.SelectCommand.Connection);
				newID = Convert.ToInt64(sc.ExecuteScalar());
				// Stores the database key in the in-memory row, so later saves of this row can
				// find it.
				e.Row["id"] = newID;

				sc.Dispose();
				sc = null;
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Deletes every row that matches both the department name and the location; it needs no
		/// call to Load.
		/// </summary>
		public static void DeleteDepartment (string ConnectionString, string LocationID, string Department)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@department_name",Department);
			cmd.Parameters.Add("@loc_id",LocationID);
			CalvaTia.Data.AccessSP.Manual_Query(ConnectionString,"DELETE FROM Options_Accounting_PODeparts WHERE department_name = @department_name AND loc_id = @loc_id",cmd);

			cmd.Dispose();
			cmd = null;
		}
		#endregion
	}
}
