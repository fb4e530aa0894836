using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
	/// <summary>
	/// One aircraft row of the Aircraft table, found by its registration number (nnumber), held
	/// in row 0 of ds table 0. Getters return "", 0 or false when no row is loaded. Owners are
	/// linked to aircraft in AC_Owner (fid = customer id, nnumber).
	/// </summary>
	public class Aircraft : EBisGeneral_Record
	{
		private string tblName;

		private void ReloadInfoForForceSave()
		{
			Load(RegistrationNumber);
		}

		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		public Aircraft(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			Set_UserID(UserName);
			tblName = "Aircraft";

			this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// After this the object cannot be used again.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = null;
			this.Dispose_Everything();
		}

		/// <summary>
		/// Loads the aircraft with this registration number. Pending edits of the aircraft loaded
		/// before are saved first. With no match the table stays empty (DidFindRecord false) and
		/// keeps its schema, so a row can be added to it.
		/// </summary>
		public void Load(string RegNumber)
		{
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}

			JustLoadedRecord();

			if (da == null)
				da = new SqlDataAdapter("", dbString);

			da.SelectCommand.CommandType = CommandType.Text;
			da.SelectCommand.CommandText = "SELECT * FROM Aircraft WHERE nnumber = @nnumber";
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 50).Value = RegNumber;

			da.Fill(ds);
			IsLoaded = true;

			FoundRecord = ds.Tables[0].Rows.Count != 0;
			IsDirty = false;
		}

		/// <summary>
		/// Writes the pending changes when IsDirty is set; an insert takes its new id back into
		/// the row.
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

			DataSet changes = ds.GetChanges();
			if (changes != null)
			{
				try
				{
					da.Update(changes);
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
					else
						throw new ApplicationException("Error Saving Record" + "\r\n" + SaveException.Message + "\r\n" + SaveException.StackTrace);
				}

				if (WillInsert)
				{
					da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn.Close();
					WillInsert = false;
					DidInsert = true;
				}
			}
			IsDirty = false;
		}

		private string Text_Read(string column)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return "";
			return ds.Tables[0].Rows[0][column].ToString();
		}

		private double Double_Read(string column)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return 0;
			try { return Convert.ToDouble(ds.Tables[0].Rows[0][column]); }
			catch (InvalidCastException) { return 0; }
		}

		private bool Bool_Read(string column)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return false;
			try { return Convert.ToBoolean(ds.Tables[0].Rows[0][column]); }
			catch (InvalidCastException) { return false; }
		}

		public string RegistrationNumber { get { return Text_Read("nnumber"); } }
		public string AircraftMake { get { return Text_Read("make"); } }
		public string AircraftModel { get { return Text_Read("model"); } }
		public string AircraftYear { get { return Text_Read("year"); } }
		public string Serial { get { return Text_Read("serial"); } }

		/// <summary>
		/// Single, Twin, Turbine, Jet or Helicopter.
		/// </summary>
		public string EngineType { get { return Text_Read("engine_type"); } }

		public bool LaborDiscount_Use { get { return Bool_Read("labor_discount_use"); } }
		public double LaborDiscount { get { return Double_Read("labor_discount"); } }
		public bool PartsDiscount_Use { get { return Bool_Read("parts_discount_use"); } }
		public double PartsDiscount { get { return Double_Read("parts_discount"); } }

		/// <summary>
		/// True when the parts discount is a percentage over cost rather than off list.
		/// </summary>
		public bool PartsCost { get { return Bool_Read("parts_discount_isovercost"); } }

		/// <summary>
		/// Aircraft times profile printed on log books; "" or "(Use Default)" for the default.
		/// </summary>
		public string ACTimes_LogBook { get { return Text_Read("logbook_actime_profile"); } }

		/// <summary>
		/// Aircraft times profile printed on estimates and invoices; "" or "(Use Default)" for the default.
		/// </summary>
		public string ACTimes_Invoice { get { return Text_Read("estinv_actime_profile"); } }

		/// <summary>
		/// "Internal" bills work orders of this aircraft at cost.
		/// </summary>
		public string LaborKit_Class { get { return Text_Read("lkit_class"); } }

		public bool NoTax_Parts { get { return Bool_Read("no_tax_parts"); } }
		public bool NoTax_Labor { get { return Bool_Read("no_tax_labor"); } }

		#region Static lookups

		internal static SqlCommand RegNumberCommand(string RegNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@nnumber", SqlDbType.VarChar, 50).Value = RegNumber;
			return cmd;
		}

		/// <summary>
		/// The engine type of the aircraft with this registration number, "" when not found.
		/// </summary>
		public static string TypeOfEngine(string ConnectionString, string RegNumber)
		{
			return AccessSP.Manual_Query_String(ConnectionString,
				"SELECT engine_type FROM Aircraft WHERE nnumber = @nnumber", RegNumberCommand(RegNumber));
		}

		/// <summary>
		/// Maps an engine type name to its MaintenanceType, ignoring case. Anything else, an
		/// empty type included, counts as Single.
		/// </summary>
		public static MaintenanceType GetEngineType(string EngineType)
		{
			switch (EngineType.Trim().ToLower())
			{
				case "twin": return MaintenanceType.Twin;
				case "turbine": return MaintenanceType.Turbine;
				case "jet": return MaintenanceType.Jet;
				case "helicopter": return MaintenanceType.Helicopter;
				default: return MaintenanceType.Single;
			}
		}

		public static string GetRegNumber_FromID(string ConnectionString, long Aircraft_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = Aircraft_ID;
			return AccessSP.Manual_Query_String(ConnectionString, "SELECT nnumber FROM Aircraft WHERE id = @id", cmd);
		}

		/// <summary>
		/// The aircraft's own labor rate; Use is false when it has none or is not found.
		/// </summary>
		public static SpecialRateInfo GetSpecialRateInfo(string ConnectionString, string RegNumber)
		{
			SpecialRateInfo info = new SpecialRateInfo();
			DataSet found = AccessSP.Manual_Query_DataSet(ConnectionString,
				"SELECT use_special_rate, special_rate FROM Aircraft WHERE nnumber = @nnumber", RegNumberCommand(RegNumber));
			if (found.Tables.Count != 0 && found.Tables[0].Rows.Count != 0)
			{
				DataRow row = found.Tables[0].Rows[0];
				info.Use = row["use_special_rate"] != DBNull.Value && Convert.ToBoolean(row["use_special_rate"]);
				info.Rate = row["special_rate"] == DBNull.Value ? 0 : Convert.ToDouble(row["special_rate"]);
			}
			return info;
		}

		/// <summary>
		/// True when the aircraft has a contract rate for this department (Aircraft_Contracts).
		/// </summary>
		public static bool IsContractRates_Department(string ConnectionString, string RegNumber, string Department)
		{
			SqlCommand cmd = RegNumberCommand(RegNumber);
			cmd.Parameters.Add("@department", SqlDbType.VarChar, 50).Value = Department;
			return AccessSP.Manual_Query_Boolean(ConnectionString,
				"SELECT COUNT(*) FROM Aircraft_Contracts c INNER JOIN Aircraft a ON c.nnumber_id = a.id WHERE a.nnumber = @nnumber AND c.department = @department", cmd);
		}

		/// <summary>
		/// The names of the customers who own the aircraft, joined by ", "; "" when none.
		/// </summary>
		public static string IsActualOwner_GetNames(string ConnectionString, string RegNumber)
		{
			DataSet found = AccessSP.Manual_Query_DataSet(ConnectionString,
				"SELECT c.name FROM AC_Owner o INNER JOIN Customers c ON o.fid = c.id WHERE o.nnumber = @nnumber ORDER BY c.name", RegNumberCommand(RegNumber));
			string names = "";
			if (found.Tables.Count != 0)
			{
				foreach (DataRow row in found.Tables[0].Rows)
					names += (names == "" ? "" : ", ") + row["name"].ToString();
			}
			return names;
		}

		/// <summary>
		/// The registration numbers (column nnumber) of the aircraft the customer owns.
		/// </summary>
		public static DataTable ListRegNumbersForCustomer(string ConnectionString, string CustomerName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = CustomerName;
			return AccessSP.Manual_Query_DataSet(ConnectionString,
				"SELECT o.nnumber FROM AC_Owner o INNER JOIN Customers c ON o.fid = c.id WHERE c.name = @name ORDER BY o.nnumber", cmd).Tables[0];
		}

		/// <summary>
		/// True when the customer with this id owns the aircraft.
		/// </summary>
		public static bool DoesCustomerHaveAircraft(string ConnectionString, string RegNumber, long Customer_ID)
		{
			SqlCommand cmd = RegNumberCommand(RegNumber);
			cmd.Parameters.Add("@fid", SqlDbType.BigInt).Value = Customer_ID;
			return AccessSP.Manual_Query_Boolean(ConnectionString,
				"SELECT COUNT(*) FROM AC_Owner WHERE nnumber = @nnumber AND fid = @fid", cmd);
		}

		#endregion
	}
}
