using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// What a part has at one location: its MParts_PerLoc row (general location, minimum and
	/// maximum level, reorder vendor, core quantity). The static methods keep the core quantity,
	/// each change of it logged with its reason.
	/// </summary>
	public class General_PerLocation : EBisGeneral_Record
	{
		private LanraRel.Security.Security_Base objSec;
		private string strPartNumber;

		public General_PerLocation(string ConnectionString, string UserName, string LocationNow)
		{
			ds = new DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
			Set_UserID(UserName);
			EBisGeneral_Record.glbLocNow = LocationNow;

			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.MasterParts);
		}

		/// <summary>
		/// After this, objSec is null, so the object must not be used again.
		/// </summary>
		public void DisposeEverything()
		{
			objSec.DisposeEverything();
			objSec = null;

			base.Dispose_Everything();
		}

		/// <summary>
		/// Loads the part's row for the current location; with none, the table is left empty.
		/// </summary>
		public void Load(string PartNumber)
		{
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}

			base.JustLoadedRecord();
			strPartNumber = PartNumber;

			SqlCommand cmd = new SqlCommand("SELECT * FROM MParts_PerLoc WHERE part_number = @part_number AND loc_id = @loc_id",
				new SqlConnection(EBisGeneral_Record.dbString));
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = EBisGeneral_Record.glbLocNow;

			if (da != null)
			{
				da.Dispose();
			}
			da = new SqlDataAdapter(cmd);
			da.Fill(ds);

			this.IsLoaded = true;
			FoundRecord = ds.Tables[0].Rows.Count > 0;
			this.IsDirty = false;
		}

		/// <summary>
		/// Writes the row, or a row added to the table, when marked dirty, and logs it as added or
		/// changed. A new row gets the part number it was loaded for and the current location.
		/// </summary>
		public void SaveInfo()
		{
			if (!this.IsDirty || ds.Tables.Count == 0)
			{
				return;
			}
			if (!objSec.CanEdit) throw new ApplicationException("sec100");

			bool inserted = false;
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				if (dr.RowState == DataRowState.Added)
				{
					dr["part_number"] = strPartNumber;
					dr["loc_id"] = EBisGeneral_Record.glbLocNow;
					inserted = true;
				}
			}

			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			if (inserted)
			{
				EBisGeneral_Record.TableNameForPKeyGet = "MParts_PerLoc";
				EBisGeneral_Record.cn = cb.GetInsertCommand().Connection;
				if (EBisGeneral_Record.cn.State != ConnectionState.Open) EBisGeneral_Record.cn.Open();
				da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
			}
			da.Update(ds);
			if (inserted)
			{
				da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
				ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
				ds.Tables[0].AcceptChanges();
				EBisGeneral_Record.cn.Close();
			}
			cb.Dispose();

			if (ds.Tables[0].Rows.Count > 0)
			{
				objSec.LogDatabaseTransaction("mparts_perloc", ds.Tables[0].Rows[0]["id"].ToString(), strPartNumber, "", "", "", "", inserted ? (int)LanraRel.Security.ActionTaken.Add : (int)LanraRel.Security.ActionTaken.Modify, EBisGeneral_Record.glbLocNow);
			}

			FoundRecord = ds.Tables[0].Rows.Count > 0;
			IsDirty = false;
			DidSave = true;
		}

		#region Static methods

		/// <summary>
		/// The part's general location (its shelf or bin) at the location, or "" without one.
		/// </summary>
		public static string GetGeneralLocation(string ConnectionString, string LocationID, string PartNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;

			string loc = AccessSP.Manual_Query_String(ConnectionString,
				"SELECT general_location FROM MParts_PerLoc WHERE part_number = @part_number AND loc_id = @loc_id", cmd);
			cmd.Dispose();
			return loc;
		}

		/// <summary>
		/// Changes the part's core quantity at the location by Qty and logs the change with its
		/// reason.
		/// </summary>
		public static void AddCoreQuantity(string ConnectionString, string UserName, string LocationID, string PartNumber, double Qty, string Descriptor)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
			cmd.Parameters.Add("@qty", SqlDbType.Float).Value = Qty;
			cmd.Parameters.Add("@descrip", SqlDbType.VarChar, 255).Value = Descriptor;
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50).Value = UserName;

			AccessSP.NonQuery(ConnectionString, "MParts_PerLoc_AddCoreQty", cmd);
			cmd.Dispose();
		}

		/// <summary>
		/// For stock coming in: when the location adjusts core quantities automatically and the
		/// part carries a core charge, its core quantity goes up by Qty.
		/// </summary>
		public static void AddToCoreQuantity_IfNeeded(string ConnectionString, string UserName, string LocationID, string PartNumber, double Qty)
		{
			if (!LanraRel.Config.Options.AutoAdjustCoreInfo(ConnectionString, LocationID)[0])
			{
				return;
			}
			if (General.GetCoreCharge(ConnectionString, PartNumber) <= 0)
			{
				return;
			}
			AddCoreQuantity(ConnectionString, UserName, LocationID, PartNumber, Qty, "Received into stock");
		}

		#endregion
	}
}
