using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Stock of a part that has no serial numbers, one row of MParts_Stock. Without individual
	/// inspection info a location holds one row per part (loaded by part number); with it every
	/// receipt is its own row, with its owner, lot, inspection details, cost and retail (loaded by
	/// id). Quantity changes of such rows go into the part history.
	/// </summary>
	public class Stock_NonSN : EBisGeneral_Record
	{
		private LanraRel.Security.Security_Base objSec;
		private bool bUseIndivInfo;
		private bool bOverrideSec;
		private string strUserName;
		private double loadedQty;
		private double loadedCost;

		public Stock_NonSN(string ConnectionString, string UserName, string LocationNow, bool UseIndivInfo)
		{
			ds = new DataSet();
			EBisGeneral_Record.dbString = ConnectionString;
			Set_UserID(UserName);
			EBisGeneral_Record.glbLocNow = LocationNow;
			strUserName = UserName;
			bUseIndivInfo = UseIndivInfo;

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
		/// With Override true, AddNew and Delete no longer ask the user's rights (as in Stock_SN).
		/// </summary>
		public void OverrideSecurity(bool Override)
		{
			bOverrideSec = Override;
		}

		#region Load / Save

		/// <summary>
		/// Loads one stock row by its id.
		/// </summary>
		public void Load(long ID)
		{
			SqlCommand cmd = new SqlCommand("SELECT * FROM MParts_Stock WHERE id = @id");
			cmd.Parameters.Add("@id", SqlDbType.BigInt).Value = ID;
			LoadInfo(cmd, "", false);
		}

		/// <summary>
		/// Loads the stock row of the part at the current location. With CreateIfNotExist a
		/// missing row is started with quantity 0, owned by STOCK, and written on SaveInfo.
		/// </summary>
		public void Load(string PartNumber, bool CreateIfNotExist)
		{
			SqlCommand cmd = new SqlCommand("SELECT * FROM MParts_Stock WHERE part_number = @part_number AND loc_id = @loc_id ORDER BY id");
			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = EBisGeneral_Record.glbLocNow;
			LoadInfo(cmd, PartNumber, CreateIfNotExist);
		}

		/// <summary>
		/// Starts a new stock row for the part at the current location; it is written on SaveInfo.
		/// </summary>
		public void AddNew(string PartNumber)
		{
			if (!objSec.CanCreate && !bOverrideSec) throw new ApplicationException("sec102");
			SqlCommand cmd = new SqlCommand("SELECT * FROM MParts_Stock WHERE id = 0");
			LoadInfo(cmd, PartNumber, true);
			DidAdd = true;
		}

		private void LoadInfo(SqlCommand SelectCommand, string PartNumber, bool CreateIfNotExist)
		{
			// Pending edits on the record already loaded are saved before it is replaced.
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}

			base.JustLoadedRecord();

			SelectCommand.Connection = new SqlConnection(EBisGeneral_Record.dbString);
			if (da != null)
			{
				da.Dispose();
			}
			da = new SqlDataAdapter(SelectCommand);
			da.Fill(ds);
			this.IsLoaded = true;

			if (ds.Tables[0].Rows.Count == 0 && CreateIfNotExist)
			{
				DataRow dr = ds.Tables[0].NewRow();
				CopyDataTable_Row.MakeAllColumnsBlank(dr, "id");
				dr["part_number"] = PartNumber;
				dr["loc_id"] = EBisGeneral_Record.glbLocNow;
				dr["cust_id"] = "STOCK";
				dr["qty"] = 0;
				ds.Tables[0].Rows.Add(dr);

				this.WillInsert = true;
				this.IsDirty = true;
			}
			else
			{
				this.IsDirty = false;
			}

			FoundRecord = ds.Tables[0].Rows.Count > 0;
			loadedQty = FoundRecord ? Quantity : 0;
			loadedCost = Cost;
		}

		/// <summary>
		/// Writes the row when it has changes, logs it as added or changed and updates the
		/// manufacturer's online quantity. A row with individual info logs the quantity it was
		/// added with, or by how much a save changed it.
		/// </summary>
		public void SaveInfo()
		{
			if (!this.IsDirty || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return;
			}

			bool inserted = WillInsert;
			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			if (inserted)
			{
				EBisGeneral_Record.TableNameForPKeyGet = "MParts_Stock";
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

			if (inserted)
			{
				objSec.LogDatabaseTransaction("mparts_stock", ds.Tables[0].Rows[0]["id"].ToString(), PartNumber, Cost.ToString(), "", "", "", (int)LanraRel.Security.ActionTaken.Add, EBisGeneral_Record.glbLocNow);
			}
			else
			{
				objSec.LogDatabaseTransaction("mparts_stock", ds.Tables[0].Rows[0]["id"].ToString(), PartNumber, loadedCost.ToString(), Cost.ToString(), "", "", (int)LanraRel.Security.ActionTaken.Modify, EBisGeneral_Record.glbLocNow);
			}

			if (bUseIndivInfo)
			{
				if (inserted)
				{
					History.AddHistory_Stock_NoSerial_Indiv(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, strUserName, CustomerID, PartNumber,
						History_Stock_NonSN_Indiv.AddedStockRecord, Quantity, Quantity, Lot);
				}
				else if (Quantity != loadedQty)
				{
					History.AddHistory_Stock_NoSerial_Indiv(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, strUserName, CustomerID, PartNumber,
						History_Stock_NonSN_Indiv.ChangedStock, Quantity - loadedQty, Quantity, Lot);
				}
			}

			Update_Manufacturer_Inventory_RemoteServer(EBisGeneral_Record.dbString, PartNumber);

			loadedQty = Quantity;
			loadedCost = Cost;
			WillInsert = false;
			IsDirty = false;
			DidSave = true;
		}

		/// <summary>
		/// Deletes the loaded row.
		/// </summary>
		public void Delete()
		{
			// As for serial records, deleting stock needs edit access.
			if (!objSec.CanEdit && !bOverrideSec) throw new ApplicationException("sec100");
			if (!FoundRecord) return;

			long id = PrimaryKey;
			string part = PartNumber;
			string owner = CustomerID;
			string lot = Lot;
			double qty = Quantity;
			double cost = Cost;

			ds.Tables[0].Rows[0].Delete();
			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			da.Update(ds);
			cb.Dispose();

			Update_Manufacturer_Inventory_RemoteServer(EBisGeneral_Record.dbString, part);
			objSec.LogDatabaseTransaction("mparts_stock", id.ToString(), part, cost.ToString(), "", "", "", (int)LanraRel.Security.ActionTaken.Delete, EBisGeneral_Record.glbLocNow);

			if (bUseIndivInfo)
			{
				History.AddHistory_Stock_NoSerial_Indiv(EBisGeneral_Record.dbString, EBisGeneral_Record.glbLocNow, strUserName, owner, part,
					History_Stock_NonSN_Indiv.DeleteStockRecord, qty, 0, lot);
			}

			FoundRecord = false;
			IsDirty = false;
			DidDeleteRecord(id);
		}

		#endregion

		#region Static methods

		public static void AddPartOwner_Record(string ConnectionString, string LocationID, string UserName, Part_IndividualOwner PartInfo, bool LogToAdjustmentLog)
		{
			AddPartOwner_Record(ConnectionString, LocationID, UserName, PartInfo, LogToAdjustmentLog, false);
		}

		/// <summary>
		/// Adds a stock row for one receipt of a part with its owner and inspection details (the
		/// owner STOCK when none is given). With LogToAdjustmentLog the receipt also goes into the
		/// stock adjustment log. FromPOCheckIn gives the call the form of Stock_SN.AddSerialNumber;
		/// owner records do not change the core quantity.
		/// </summary>
		public static void AddPartOwner_Record(string ConnectionString, string LocationID, string UserName, Part_IndividualOwner PartInfo, bool LogToAdjustmentLog, bool FromPOCheckIn)
		{
			Stock_NonSN stk = new Stock_NonSN(ConnectionString, UserName, LocationID, true);
			stk.AddNew(PartInfo.PartNumber);

			stk.CustomerID = (PartInfo.CustomerID == null || PartInfo.CustomerID == "") ? "STOCK" : PartInfo.CustomerID;
			stk.Quantity = PartInfo.Quantity;
			stk.Condition = PartInfo.Condition;
			stk.String_Write("location", PartInfo.Location);
			stk.GetActualDataTable().Rows[0]["cost"] = PartInfo.Cost;
			stk.GetActualDataTable().Rows[0]["retail"] = PartInfo.Retail;

			InspectionInfo i = PartInfo.InspectInfo;
			stk.Inspect_Date = i.DateReceived;
			stk.Inspect_Vendor = i.Vendor;
			stk.Inspect_Invoice = i.Invoice;
			stk.Inspect_PO = i.PurchaseOrder;
			stk.Lot = i.Lot;
			stk.ShelfLife = i.ShelfLife;
			stk.Inspect_WarrantyExpires = i.WarrantyExpires;
			stk.Inspect_Approved = i.ApprovedBy;
			stk.Inspect_Initials = i.Initials;

			stk.SaveInfo();
			stk.DisposeEverything();

			if (LogToAdjustmentLog)
			{
				AdjustLog.AddLog(ConnectionString, LocationID, PartInfo.PartNumber, PartInfo.Quantity, PartInfo.Quantity, PartInfo.Cost, 0, "", UserName);
			}
		}

		/// <summary>
		/// Adds QtyAdded to the part's pooled stock row at the location (started when missing), with
		/// the cost it came in at; a condition or shelf location given replaces the stored one.
		/// The added quantity goes into the part history; with LogToAdjustmentLog also into the
		/// stock adjustment log.
		/// </summary>
		public static void UpdateStock_NonIndivInspect(string ConnectionString, string LocationID, string UserName, string PartNumber, double QtyAdded,
			double Cost, bool LogToAdjustmentLog, string Condition, string Location)
		{
			Stock_NonSN stk = new Stock_NonSN(ConnectionString, UserName, LocationID, false);
			stk.Load(PartNumber, true);

			double costBefore = stk.GetActualDataTable().Rows[0]["cost"] == DBNull.Value ? 0 : Convert.ToDouble(stk.GetActualDataTable().Rows[0]["cost"]);
			stk.Quantity += QtyAdded;
			stk.GetActualDataTable().Rows[0]["cost"] = Cost;
			if (Condition != "") stk.Condition = Condition;
			if (Location != "") stk.String_Write("location", Location);
			double qtyNow = stk.Quantity;

			stk.SaveInfo();
			stk.DisposeEverything();
			History.AddHistory_Stock_NoSerial_NonIndiv(ConnectionString, LocationID, UserName, PartNumber, QtyAdded);

			if (LogToAdjustmentLog)
			{
				AdjustLog.AddLog(ConnectionString, LocationID, PartNumber, QtyAdded, qtyNow, Cost, costBefore, "", UserName);
			}
		}

		/// <summary>
		/// The id of the first stock row of the part at the location whose inspection details
		/// match and that holds at least Qty, or 0 when there is none.
		/// </summary>
		public static long GetID_ForPartRecord(string ConnectionString, string PartNumber, string LocationID, string Inspect_Date, string Inspect_Invoice,
			string Inspect_PO, string Lot, string Inspect_Initials, double Qty)
		{
			SqlCommand cmd = new SqlCommand();
			string sql = "SELECT TOP 1 id FROM MParts_Stock WHERE part_number = @part_number AND loc_id = @loc_id"
				+ " AND ISNULL(inspect_invoice, '') = @inspect_invoice AND ISNULL(inspect_po, '') = @inspect_po"
				+ " AND ISNULL(lot, '') = @lot AND ISNULL(inspect_initials, '') = @inspect_initials AND qty >= @qty";
			if (CalvaTia.Text.TextFuncs.IsDate(Inspect_Date))
			{
				sql += " AND inspect_date = @inspect_date";
				cmd.Parameters.Add("@inspect_date", SqlDbType.DateTime).Value = DateTime.Parse(Inspect_Date);
			}
			else
			{
				sql += " AND inspect_date IS NULL";
			}
			sql += " ORDER BY id";

			cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50).Value = PartNumber;
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50).Value = LocationID;
			cmd.Parameters.Add("@inspect_invoice", SqlDbType.VarChar, 50).Value = Inspect_Invoice;
			cmd.Parameters.Add("@inspect_po", SqlDbType.VarChar, 50).Value = Inspect_PO;
			cmd.Parameters.Add("@lot", SqlDbType.VarChar, 50).Value = Lot;
			cmd.Parameters.Add("@inspect_initials", SqlDbType.VarChar, 50).Value = Inspect_Initials;
			cmd.Parameters.Add("@qty", SqlDbType.Float).Value = Qty;

			long id = AccessSP.Manual_Query_Int64(ConnectionString, sql, cmd);
			cmd.Dispose();
			return id;
		}

		/// <summary>
		/// Sends the part's new stock quantity to the manufacturer's parts service, as Stock_SN does
		/// on save: only for the company the service is set up for, with the online update option
		/// on and both credentials of the location filled in.
		/// </summary>
		public static void Update_Manufacturer_Inventory_RemoteServer(string ConnectionString, string PartNumber)
		{
			if (Config.CompanyInfo.GetMainCompanyName_FromSP(ConnectionString) != "Ixvavan Airplane Company, Inc.") return;
			if (!Config.Options_All.Mooney_UpdatePartsOnline(ConnectionString)) return;

			string[] sSettings = Config.Options.Get_Mooney_UserPass(ConnectionString, EBisGeneral_Record.glbLocNow);
			if (sSettings[0] == "" || sSettings[1] == "") return;

			PartStore.Manufacturer_Updates.UpdatePartQuantity(ConnectionString, sSettings[0], sSettings[1], "Ixvavan", PartNumber);
		}

		#endregion

		#region Fields

		private string String_Read(string Field)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return "";
			return ds.Tables[0].Rows[0][Field].ToString();
		}

		private void String_Write(string Field, string Value)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
			if (Value == null) Value = "";
			if (ds.Tables[0].Rows[0][Field].ToString() != Value)
			{
				ds.Tables[0].Rows[0][Field] = Value;
				IsDirty = true;
			}
		}

		private double Double_Read(string Field)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][Field] == DBNull.Value) return 0;
			return Convert.ToDouble(ds.Tables[0].Rows[0][Field]);
		}

		/// <summary>
		/// Dates are kept as text in the short date form; a value that is no date empties the field.
		/// </summary>
		private string Date_Read(string Field)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return "";
			object o = ds.Tables[0].Rows[0][Field];
			if (o == DBNull.Value) return "";
			return Convert.ToDateTime(o).ToShortDateString();
		}

		private void Date_Write(string Field, string Value)
		{
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
			if (CalvaTia.Text.TextFuncs.IsDate(Value))
			{
				ds.Tables[0].Rows[0][Field] = DateTime.Parse(Value);
			}
			else
			{
				ds.Tables[0].Rows[0][Field] = DBNull.Value;
			}
			IsDirty = true;
		}

		public long PrimaryKey
		{
			get
			{
				if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0]["id"] == DBNull.Value) return 0;
				return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			}
		}

		public string PartNumber
		{
			get { return String_Read("part_number"); }
		}

		public string LocationID
		{
			get { return String_Read("loc_id"); }
		}

		/// <summary>
		/// The shelf location of the stock.
		/// </summary>
		public string Location
		{
			get { return String_Read("location"); }
		}

		public double Cost
		{
			get { return Double_Read("cost"); }
		}

		public double Retail
		{
			get { return Double_Read("retail"); }
		}

		public string CustomerID
		{
			get { return String_Read("cust_id"); }
			set { String_Write("cust_id", value); }
		}

		public double Quantity
		{
			get
			{
				if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0]["qty"] == DBNull.Value) return 0;
				return Convert.ToDouble(ds.Tables[0].Rows[0]["qty"]);
			}
			set
			{
				if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
				ds.Tables[0].Rows[0]["qty"] = value;
				IsDirty = true;
			}
		}

		public string Lot
		{
			get { return String_Read("lot"); }
			set { String_Write("lot", value); }
		}

		public string Inspect_Date
		{
			get { return Date_Read("inspect_date"); }
			set { Date_Write("inspect_date", value); }
		}

		public string Inspect_Invoice
		{
			get { return String_Read("inspect_invoice"); }
			set { String_Write("inspect_invoice", value); }
		}

		public string Inspect_Approved
		{
			get { return String_Read("inspect_approved"); }
			set { String_Write("inspect_approved", value); }
		}

		public string Inspect_Vendor
		{
			get { return String_Read("inspect_vendor"); }
			set { String_Write("inspect_vendor", value); }
		}

		public string Inspect_Initials
		{
			get { return String_Read("inspect_initials"); }
			set { String_Write("inspect_initials", value); }
		}

		public string Condition
		{
			get { return String_Read("condition"); }
			set { String_Write("condition", value); }
		}

		public string ShelfLife
		{
			get { return Date_Read("shelf_life"); }
			set { Date_Write("shelf_life", value); }
		}

		public string Inspect_WarrantyExpires
		{
			get { return Date_Read("inspect_warr"); }
			set { Date_Write("inspect_warr", value); }
		}

		public string Inspect_PO
		{
			get { return String_Read("inspect_po"); }
			set { String_Write("inspect_po", value); }
		}

		#endregion
	}
}
