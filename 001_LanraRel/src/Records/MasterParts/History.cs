/*
 * Writes and reads part history records through AccessSP, using procedure names such as
 * MParts_History_Insert and MParts_History_List. Helpers such as AddHistory_WORO, AddHistory_OTC
 * and the stock variants each turn one kind of event into a log text, a signed quantity and a
 * History_Sections value. They then funnel into the thirteen-argument AddHistory, which binds
 * every value as a parameter and turns the section into a text label through
 * ConvertHistory_Sections. On the read side, GetHistoryItem_Log formats one row from
 * GetHistoryItem and picks its layout by matching that same label text, so the labels and the
 * cases there must stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Summary description for History_PartsMaster.
	/// </summary>
	public class History
	{
		public History()
		{

		}

		public static void AddHistory_WORO(string ConnectionString, string LocationNow, string UserName, string WORO_Number, long WO_Estimate_ID, bool IsRepairOrder,
			string PartNumber, string Log, double Qty, string Lot, string SerialNum, double PartCost)
		{
			//return a history type orientation for workorder
			History_Sections WORO = History_Sections.WorkOrders;

			// Both the initial value and the else branch give WorkOrders, so only a true
			// IsRepairOrder changes the section.
			if (IsRepairOrder == true)
			{
				WORO = History_Sections.RepairOrders;
			}
			else
			{
				WORO = History_Sections.WorkOrders;
			}

			//add history
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, "WO", Qty, WORO, WORO_Number, 
						WO_Estimate_ID, Log, Lot, SerialNum, PartCost);
		}

		public static void AddHistory_RepairOrder()
		{

		}

		public static void AddHistory_OTC(string ConnectionString, string LocationNow, string UserName, string OTCInvoiceNum,
			string PartNumber, string Log, double Qty, string Lot, string SerialNum)
		{
			// The literal "OTC" fills the CustomerID slot, which AddHistory binds to @cust_id; the
			// line service and general stock helpers below do the same with "LS" and "STOCK".
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, "OTC", Qty, History_Sections.OTC, OTCInvoiceNum, 0, Log, Lot, SerialNum);
		}

		public static void AddHistory_LineService(string ConnectionString, string LocationNow, string UserName, string LineServiceInvoiceNum,
			string PartNumber, string Log, double Qty, string Lot)
		{
			// Line service entries pass an empty string for the serial number, and 0 as the second
			// reference.
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, "LS", Qty, History_Sections.LineService, LineServiceInvoiceNum, 0, Log, Lot, "");
		}

		public static void AddHistory_Stock_General(string ConnectionString, string LocationNow, string UserName,
			string PartNumber, string Log, double Qty)
		{
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, "STOCK", Qty, History_Sections.Stock, "", 0, Log, "", "");
		}
		public static void AddHistory_Stock_NoSerial_NonIndiv(string ConnectionString, string LocationNow, string UserName,
			string PartNumber, double QtyAdded)
		{
			// Lot and serial are left empty, and the log text is built from the quantity itself.
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, "STOCK",  QtyAdded, History_Sections.Stock, "", 0, "Added Qty: " + QtyAdded, "", "");
		}
		/// <summary>
		/// Builds the log text from Type, and for a deleted record turns QtyAdded negative so that
		/// the stored quantity reflects the removal.
		/// </summary>
		public static void AddHistory_Stock_NoSerial_Indiv(string ConnectionString, string LocationNow, string UserName, string CustomerID, string PartNumber, 
				History_Stock_NonSN_Indiv Type, double QtyAdded, double FullQtyAfterAdd, string LotNumber)
		{
            string _Log = "";
            // The text is captured before the delete branch negates QtyAdded, so the log shows a
            // positive amount while the stored quantity is negative: deleting 5 logs "qty: 5" and
            // writes -5.
            string _Qty_Str = QtyAdded.ToString();
			
            // A Type value with no case here leaves _Log empty and QtyAdded unchanged.
            switch (Type)
			{
				case History_Stock_NonSN_Indiv.AddedStockRecord:
                    _Log = "Added stock record, qty: " + _Qty_Str;
                        if (LotNumber != "")
                        _Log = _Log + " (Lot #: " + LotNumber + ")";                    
					break;
				case History_Stock_NonSN_Indiv.ChangedStock:

                    // FullQtyAfterAdd appears only inside this message text; it is not passed to
                    // AddHistory on its own.
                    _Log = "Changed stock record, added qty: " + _Qty_Str + "; Qty Now: " + FullQtyAfterAdd;
                    if (LotNumber != "")
                        _Log = _Log + " (Lot #: " + LotNumber + ")";                    
					break;
				case History_Stock_NonSN_Indiv.DeleteStockRecord:

                    _Log = "Deleted stock record, qty: " + _Qty_Str;
					QtyAdded = -QtyAdded;
                        if (LotNumber != "")
                            _Log = _Log + " (Lot #: " + LotNumber + ")";                    
                    break;
			}

			// Unlike the general stock helpers, this one passes the caller's CustomerID and lot
			// number through to the record.
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, CustomerID, QtyAdded, History_Sections.Stock, "", 0, _Log, LotNumber, "");
		}

		public static void AddHistory_Stock_Serial(string ConnectionString, string LocationNow, string UserName, string CustomerID, string PartNumber,
			string SerialNumber, string OldSerialNumber, History_Stock_Serial type, string lotNumber)
		{
			string _Log = "";
			double _QtyAdded = 0;

			// Serial records count as single units: adding stores +1, renaming stores 0 and
			// deleting stores -1. A type with no case stores 0 with an empty log.
			switch (type)
			{
				case History_Stock_Serial.AddedSerialRecord:
					_Log = "Added S/N: " + SerialNumber;
					_QtyAdded = 1;
					break;
				case History_Stock_Serial.ChangedSerialNumber:
					_Log = "Changed S/N: " + SerialNumber + " from " + OldSerialNumber;
					_QtyAdded = 0;
					break;
				case History_Stock_Serial.DeletedSerialRecord:
					_Log = "Deleted S/N: " + SerialNumber;
					_QtyAdded = -1;
					break;
			}

			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, CustomerID, _QtyAdded, History_Sections.Stock, "", 0, _Log, lotNumber, SerialNumber);
		}

		public static void AddHistory(string ConnectionString, string LocationNow, string UserName, string PartNumber, string CustomerID, double QtyAdded,
										History_Sections type, string TypeNum, long TypeNum2, string Log, string LotNumber, string SerialNumber)
		{
			// This overload supplies a PartCost of 0, so only callers of the longer overload
			// record a unit cost.
			AddHistory(ConnectionString, LocationNow, UserName, PartNumber, CustomerID, QtyAdded, type, TypeNum, TypeNum2, Log, LotNumber, SerialNumber, 0);
		}

		public static void AddHistory(string ConnectionString, string LocationNow, string UserName, string PartNumber, string CustomerID, double QtyAdded,
									History_Sections type, string TypeNum, long TypeNum2, string Log, string LotNumber, string SerialNumber, double PartCost)
		{

            // Any exception from building or running the insert is caught and discarded, so a
            // failed history write does not reach the caller.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Parameters.Add("@part_number", PartNumber);
                myCommand.Parameters.Add("@loc_id", LocationNow);
                myCommand.Parameters.Add("@cust_id", CustomerID);
                // The section is stored as its text label, not as the enum number;
                // GetHistoryItem_Log switches on these labels.
                myCommand.Parameters.Add("@type", ConvertHistory_Sections(type));
                myCommand.Parameters.Add("@type_num", TypeNum);
                myCommand.Parameters.Add("@type_num2", TypeNum2);
                myCommand.Parameters.Add("@history_log", Log);
                myCommand.Parameters.Add("@qty", QtyAdded);
                myCommand.Parameters.Add("@username", UserName);
                myCommand.Parameters.Add("@lot", LotNumber);
                myCommand.Parameters.Add("@serial", SerialNumber);
                myCommand.Parameters.Add("@cost_ea", PartCost);

                AccessSP.NonQuery(ConnectionString, "MParts_History_Insert", myCommand);
            }
            catch (Exception)
            { }
            catch
            { }
		}


		/// <summary>
		/// Any section value without a case here is stored as "General".
		/// </summary>
		private static string ConvertHistory_Sections(History_Sections enumSection)
		{
			switch (enumSection)
			{
				case History_Sections.WorkOrders:
					return "Work Order";
				case History_Sections.RepairOrders:
					return "Repair Order";
				case History_Sections.OTC:
					return "OTC";
				case History_Sections.Stock:
					return "Stock";
				case History_Sections.LineService:
					return "Line Service";
				default:
					return "General";
			}
		}

		/// <summary>
		/// Filters by both part number and location. The command is disposed only after Table_SP
		/// has returned its table.
		/// </summary>
		public static DataTable GetHistoryList(string ConnectionString, string LocationID, string PartNumber)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@part_number", PartNumber);
			myCommand.Parameters.Add("@loc_id", LocationID);

			DataTable _table = AccessSP.Table_SP(ConnectionString, "MParts_History_List", myCommand);
			myCommand.Dispose();
			myCommand = null;

			return _table;
		}

		/// <summary>
		/// Returns an empty string when GetHistoryItem finds no row for the id.
		/// </summary>
		public static string GetHistoryItem_Log(string ConnectionString, long id)
		{
			string _Log = "";
			DataTable _table = new DataTable();

			_table = GetHistoryItem(ConnectionString, id);

			if (_table.Rows.Count == 0)
			{
				_Log = "";
			}
			else
			{
				// Only the first row is read. Work Order, Repair Order and OTC entries show log,
				// time, lot and serial; every other label, such as Stock, Line Service or General,
				// also gets a Part Owner line taken from cust_id.
				switch (_table.Rows[0]["type"].ToString())
				{
					case "Work Order":
					case "Repair Order":
					case "OTC":
						_Log = _table.Rows[0]["history_log"].ToString() + "\r\n" + "Time Logged: " + _table.Rows[0]["date_log"].ToString() +
							"\r\n" + "Lot: " + _table.Rows[0]["lot"].ToString() + "\r\n" + "Serial Number: " + _table.Rows[0]["serial"].ToString();
						break;
					default:
						_Log = _table.Rows[0]["history_log"].ToString() + "\r\n" + "Time Logged: " + _table.Rows[0]["date_log"].ToString() +
							"\r\n" + "Lot: " + _table.Rows[0]["lot"].ToString() + "\r\n" + "Serial Number: " + _table.Rows[0]["serial"].ToString()
							+ "\r\n" + "Part Owner: " + _table.Rows[0]["cust_id"].ToString();
						break;
				}
			}
	
			_table.Dispose();
			_table = null;
	
			return _Log;
		}

		public static DataTable GetHistoryItem(string ConnectionString, long id)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", id);

			DataTable _table = AccessSP.Table_SP(ConnectionString, "MParts_History_GetItem", myCommand);
			myCommand.Dispose();
			myCommand = null;

			return _table;
		}

		/// <summary>
		/// Unlike AddHistory, this method takes the section as a plain string and TypeNum2 as an
		/// int, and it sends them alongside the serial.
		/// </summary>
		public static DataTable GetSpecificInfo_Serial(string ConnectionString, string LocationID, string PartNumber,
			string SerialNumber, string Type, string TypeNum, int TypeNum2)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@part_number", PartNumber);
			myCommand.Parameters.Add("@loc_id", LocationID);
			myCommand.Parameters.Add("@type", Type);
			myCommand.Parameters.Add("@type_num", TypeNum);
			myCommand.Parameters.Add("@type_num2", TypeNum2);
			myCommand.Parameters.Add("@serial", SerialNumber);

			DataTable _table = AccessSP.Table_SP(ConnectionString, "MParts_History_GetSpecificInfo_SN", myCommand);
			myCommand.Dispose();
			myCommand = null;

			return _table;
		}




		public static DataTable QtyHistory(string ConnectionString, string LocationID, string PartNumber)
		{
			SqlCommand myCommand = new SqlCommand();
			// Parameters are declared as VarChar(50) first and given values by name afterwards, so
			// the names used in both steps must match.
			myCommand.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);

			myCommand.Parameters["@loc_id"].Value = LocationID;
			myCommand.Parameters["@part_number"].Value = PartNumber;

			DataTable _table = AccessSP.Table_SP(ConnectionString, "MParts_QtyHistory_ShowPart", myCommand);

			myCommand.Dispose();
			myCommand = null;

			return _table;
		}
	}
}
