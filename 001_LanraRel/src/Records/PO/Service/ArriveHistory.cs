/*
 * Records what happened when a service record arrives. It inserts an arrive-history row and logs
 * the add if the insert returns an identity. If the destination text contains "stock" in any
 * letter case, it also inserts a parts-label row for the new serial. Each database call goes
 * through the CalvaTia.Data.AccessSP helpers with a SqlCommand that carries only parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.PO.Service
{
	/// <summary>
	/// Records into the Arrive History the actions taken when a service record is arrived
	/// </summary>
	public class ArriveHistory
	{
		public ArriveHistory()
		{
		}

		public static void AddToArriveHistory(string ConnectionString, string LocationID, Int64 ID_PO_Overview, Int64 ID_PO_Service_Record,
			string PartNumber, string Username, string Old_Serial, string New_Serial, string Full_Destination, double Vendor_Parts_Cost,
			double Vendor_Labor_Cost, bool LogToLabels, string CompanyName, string PO_Number, string Lot, string PartLocation, string InvoiceNumber,
			string ShelfLife)
		{
			SqlCommand cm = new SqlCommand();

			cm.Parameters.Add("@fid", ID_PO_Overview);
			cm.Parameters.Add("@fid_po_serv", ID_PO_Service_Record);
			cm.Parameters.Add("@part_number", PartNumber);
			cm.Parameters.Add("@old_sn", Old_Serial);
			cm.Parameters.Add("@new_sn", New_Serial);
			cm.Parameters.Add("@username", Username);
			cm.Parameters.Add("@full_destination", Full_Destination);
			cm.Parameters.Add("@vendor_parts_cost", Vendor_Parts_Cost);
			cm.Parameters.Add("@vendor_labor_cost", Vendor_Labor_Cost);
			cm.Parameters.Add("@invoice_num", InvoiceNumber);
			Int64 ID_PO_Service_ArriveHistory;
			// The helper returns the new row's identity, which is logged below.
			ID_PO_Service_ArriveHistory = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentity(ConnectionString, "PO_Service_ArriveHistory_Insert", cm);
			
			// Only a positive identity is logged; 0 or less skips the log entry but still allows
			// the label insert below.
			if (ID_PO_Service_ArriveHistory>0)
			{
				// The security object is loaded before logging, and the location is passed
				// explicitly to the log call.
				LanraRel.Security.Security_Base sc = new LanraRel.Security.Security_Base (ConnectionString, Username, EBis_Sections.PurchaseOrders);
				sc.Load();
				sc.LogDatabaseTransaction("po_service_arrivehistory", ID_PO_Service_ArriveHistory.ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, LocationID);
			}

			// Add it to PartsLabels_POs if and only if the destination is to the stock bin
			if (Full_Destination.ToLower().IndexOf("stock") != -1)
			{
				// A separate command is used for the label insert. For example, a destination of
				// "Main Stock Bin" lowercases to text containing "stock" and gets a label, while
				// "Customer" does not.
				SqlCommand cm2 = new SqlCommand();

				cm2.Parameters.Add("@po_ov_id", ID_PO_Overview);
				cm2.Parameters.Add("@po_num", PO_Number);
				cm2.Parameters.Add("@loc_id", LocationID);
				cm2.Parameters.Add("@company_name", CompanyName);
				cm2.Parameters.Add("@part_number", PartNumber);
				// Each arrival adds a single unit carrying New_Serial.
				cm2.Parameters.Add("@qty", 1);
				cm2.Parameters.Add("@serial", New_Serial);
				cm2.Parameters.Add("@lot", Lot);
				cm2.Parameters.Add("@location", PartLocation);
				cm2.Parameters.Add("@dest", Full_Destination);
				cm2.Parameters.Add("@dest_num", "");
				// The shelf-life parameter is typed as DateTime with size 8 so it can hold either
				// a date or DBNull.
				cm2.Parameters.Add("@shelf_life", SqlDbType.DateTime, 8);
				
				try
				{
					// A non-empty value that IsDate accepts is sent as the date. An empty or
					// invalid value, or any exception during the check, sends a database null
					// instead.
					if (ShelfLife != "" && CalvaTia.Text.TextFuncs.IsDate(ShelfLife))
					{
						cm2.Parameters["@shelf_life"].Value = ShelfLife;
					}
					else
					{
						cm2.Parameters["@shelf_life"].Value = DBNull.Value;
					}
				}
				catch (Exception)
				{
					cm2.Parameters["@shelf_life"].Value = DBNull.Value;
				}

				CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Parts_Labels_POs_Insert", cm2);
			}
		}
	}
}
