/*
 * Moves stock from one location to another and reports past moves. There are three transfer paths.
 * A serialized item is moved by relocating its single record. An individually tracked
 * non-serialized record is moved whole, or split when only part of it moves. Pooled non-serialized
 * stock for a part number is added at the destination and taken from the source. After a record is
 * found, each path writes one MParts_Transfer_Insert row through Insert_History and two
 * History.AddHistory entries, one for each location.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts
{
	public class Transfer
	{
		public Transfer()
		{
		}

		/// <summary>
		/// The range is sent only when UseRange is true and both dates are non-empty; otherwise
		/// both dates go as DBNull. The dates are parsed with DateTime.Parse, so an unparseable
		/// string throws, and .Date drops the time of day.
		/// </summary>
		public static DataTable Report(string ConnectionString, bool SortBy_SentTo, bool UseRange, string StartDate, string EndDate)
		{
			SqlCommand sq = new SqlCommand();
			sq.Parameters.Add("@orderby_to", SqlDbType.Bit, 1);
			sq.Parameters["@orderby_to"].Value = SortBy_SentTo;
			sq.Parameters.Add("@use_range", SqlDbType.Bit, 1);
			sq.Parameters["@use_range"].Value = UseRange;
			sq.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
			sq.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

			if (StartDate != "" && EndDate != "" && UseRange != false)
			{
				DateTime tmpDate = DateTime.Parse(StartDate); 

				sq.Parameters["@start_date"].Value = tmpDate.Date;
				sq.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;
			}
			else
			{
				sq.Parameters["@start_date"].Value = System.DBNull.Value;
				sq.Parameters["@end_date"].Value = System.DBNull.Value;
			}


			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Transfer_Report", sq); 
			sq.Dispose();
			sq = null;

			return dt;
		}

		/// <summary>
		/// Every text parameter is declared VarChar(50), including reason.
		/// </summary>
		private static void Insert_History(string ConnectionString, string PartNumber, string Location_From, string Location_To, double Qty, string Lot, string SerialNumber, string PONumber, string Username, string Reason)
		{
			SqlCommand sq = new SqlCommand();
			sq.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			sq.Parameters["@part_number"].Value = PartNumber;
			sq.Parameters.Add("@from_location", SqlDbType.VarChar, 50);
			sq.Parameters["@from_location"].Value = Location_From; 
			sq.Parameters.Add("@to_location", SqlDbType.VarChar, 50);
			sq.Parameters["@to_location"].Value = Location_To; 
			sq.Parameters.Add("@qty", SqlDbType.Float, 8);
			sq.Parameters["@qty"].Value = Qty; 
			sq.Parameters.Add("@lot", SqlDbType.VarChar, 50);
			sq.Parameters["@lot"].Value = Lot; 
			sq.Parameters.Add("@po", SqlDbType.VarChar, 50);
			sq.Parameters["@po"].Value = PONumber; 
			sq.Parameters.Add("@serial_number", SqlDbType.VarChar, 50);
			sq.Parameters["@serial_number"].Value = SerialNumber; 
			sq.Parameters.Add("@username", SqlDbType.VarChar, 50);
			sq.Parameters["@username"].Value = Username; 
			sq.Parameters.Add("@reason", SqlDbType.VarChar, 50);
			sq.Parameters["@reason"].Value = Reason; 

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Transfer_Insert", sq);
			sq.Dispose();
			sq = null;
		}

		/// <summary>
		/// Returns false and writes nothing when no serialized record with that id is found for
		/// Location_From. Otherwise it moves the record and logs a quantity of 1.
		/// </summary>
		public static bool Serialized(string ConnectionString, string Username, string Location_From, string Location_To, long ID_MPart_Serial, string Reason)
		{
			bool result = false; 
			Stock_SN cstk = new Stock_SN(ConnectionString, Username, Location_From);

			cstk.Load(ID_MPart_Serial);

			if (cstk.DidFindRecord)
			{
				// loc_id is changed directly on the underlying row, so IsDirty is set by hand to
				// make SaveInfo write it.
				cstk.GetActualDataTable().Rows[0]["loc_id"] = Location_To;
				cstk.IsDirty = true;
				cstk.SaveInfo();
				Insert_History(ConnectionString, cstk.PartNumber, Location_From, Location_To, 1, cstk.Lot, cstk.SerialNumber, cstk.Inspect_PO, Username, Reason);
				History.AddHistory(ConnectionString, Location_From, Username, cstk.PartNumber, cstk.CustomerID, 1, History_Sections.Stock, "", 0, "Transferred Qty. 1 to location: " + Location_To, cstk.Lot, cstk.SerialNumber);
				History.AddHistory(ConnectionString, Location_To, Username, cstk.PartNumber, cstk.CustomerID, 1, History_Sections.Stock, "", 0, "Transferred Qty. 1 from location: " + Location_From, cstk.Lot, cstk.SerialNumber);
				result = true;
			}
			cstk.DisposeEverything();
			cstk = null;
			return result;
		}

		/// <summary>
		/// Returns the quantity actually moved, or 0 if the record is not found. For example, if
		/// the record holds 10, a Qty of 15 moves the whole record and returns 10. A Qty of 4
		/// creates a destination record of 4 copied from the source, leaves 6 at the source, and
		/// returns 4.
		/// </summary>
		public static double Non_Serialized_Indiv(string ConnectionString, string Username, string Location_From, string Location_To, long ID_MPart_Stock, double Qty, string Reason)
		{
			double result = 0;
			Stock_NonSN cstk = new Stock_NonSN(ConnectionString, Username, Location_From, true);
			cstk.Load(ID_MPart_Stock); 

			if (cstk.DidFindRecord)
			{
				if (Qty >= cstk.Quantity)
				{
					cstk.GetActualDataTable().Rows[0]["loc_id"] = Location_To;
					cstk.IsDirty = true;
					cstk.SaveInfo();
					result = cstk.Quantity;
					Insert_History(ConnectionString, cstk.PartNumber, Location_From, Location_To, result, cstk.Lot, "", cstk.Inspect_PO, Username, Reason);
					History.AddHistory(ConnectionString, Location_From, Username, cstk.PartNumber, cstk.CustomerID, 0, History_Sections.Stock, "", 0, "Transferred Qty " + result.ToString() + " to location: " + Location_To, cstk.Lot, "");
					History.AddHistory(ConnectionString, Location_To, Username, cstk.PartNumber, cstk.CustomerID, 0, History_Sections.Stock, "", 0, "Transferred Qty " + result.ToString() + " from location: " + Location_From, cstk.Lot, "");
				}
				else
				{
					Stock_NonSN cstk2 = new Stock_NonSN(ConnectionString, Username, Location_To, true);
					cstk2.AddNew(cstk.PartNumber);
					DataRow dr = cstk2.GetActualDataTable().Rows[0];

					CalvaTia.Data.CopyDataTable_Row.CopyData(cstk.GetActualDataTable().Rows[0], dr, "id", "", "");

					// Set after the copy, so the destination location replaces any loc_id value
					// copied from the source row.
					cstk2.GetActualDataTable().Rows[0]["loc_id"] = Location_To;
					result = Qty; 
					cstk2.Quantity = Qty;
					cstk2.CustomerID = cstk.CustomerID;
					cstk2.SaveInfo();
					cstk.Set_GlbLocNow(Location_From);
					// The destination record is saved first; only then is the source reduced by
					// the moved amount and saved.
					cstk.Quantity = cstk.Quantity - Qty;
					cstk.SaveInfo();
					Insert_History(ConnectionString, cstk.PartNumber, Location_From, Location_To, result, cstk2.Lot, "", cstk2.Inspect_PO, Username, Reason);
					History.AddHistory(ConnectionString, Location_From, Username, cstk2.PartNumber, cstk2.CustomerID, 0, History_Sections.Stock, "", 0, "Transferred Qty " + result.ToString() + " to location: " + Location_To, cstk2.Lot, "");
					History.AddHistory(ConnectionString, Location_To, Username, cstk2.PartNumber, cstk2.CustomerID, 0, History_Sections.Stock, "", 0, "Transferred Qty " + result.ToString() + " from location: " + Location_From, cstk2.Lot, "");
					cstk2.DisposeEverything();
					cstk2 = null;
				}
			}
			cstk.DisposeEverything();
			cstk = null;
			return result;
		}

		/// <summary>
		/// Returns false and changes nothing when the source has no record for the part. Otherwise
		/// Qty is added to the destination record and subtracted from the source.
		/// </summary>
		public static bool Non_Serialized_NonIndiv(string ConnectionString, string Username, string Location_From, string Location_To, string PartNumber, double Qty, string Reason)
		{
			bool result = false;
			Stock_NonSN cstk = new Stock_NonSN(ConnectionString, Username, Location_From, false);
			cstk.Load(PartNumber, false);

			if (cstk.DidFindRecord)
			{
				Stock_NonSN cstk2 = new Stock_NonSN(ConnectionString, Username, Location_To, false);
				cstk2.Load(PartNumber, true);
				cstk2.Quantity += Qty;

				// The destination takes the source's inspection details and lot, replacing
				// whatever it held before.
				cstk2.Inspect_Approved = cstk.Inspect_Approved;
				cstk2.Inspect_Date = cstk.Inspect_Date;
				cstk2.Inspect_Initials = cstk.Inspect_Initials;
				cstk2.Inspect_Invoice = cstk.Inspect_Invoice;
				cstk2.Inspect_PO = cstk.Inspect_PO;
				cstk2.Inspect_Vendor = cstk.Inspect_Vendor;
				cstk2.Lot = cstk.Lot;

				cstk2.SaveInfo();
				cstk.Set_GlbLocNow(Location_From);
				cstk.Quantity = cstk.Quantity - Qty;
				cstk.SaveInfo();

				Insert_History(ConnectionString, cstk.PartNumber, Location_From, Location_To, Qty, cstk2.Lot, "", cstk2.Inspect_PO, Username, Reason);
				// The customer argument is passed as an empty string here, unlike in the two
				// record-based paths.
				History.AddHistory(ConnectionString, Location_From, Username, cstk2.PartNumber, "", 0, History_Sections.Stock, "", 0, "Transferred Qty " + Qty.ToString() + " to location: " + Location_To, cstk2.Lot, "");
				History.AddHistory(ConnectionString, Location_To, Username, cstk2.PartNumber, "", 0, History_Sections.Stock, "", 0, "Transferred Qty " + Qty.ToString() + " from location: " + Location_From, cstk2.Lot, "");
				cstk2.DisposeEverything();
				cstk2 = null;
				result = true;
			}
			cstk.DisposeEverything();
			cstk = null;
			return result;
		}
	}
}
