/*
 * Saves a ship-notice dataset to the database through stored procedures. The dataset is expected
 * to hold an overview table, a line-item table and a shipments table, in that order, with the
 * columns that ShippingNotice.ProcessResults builds. ProcessInfo first inserts one overview record
 * and reads back its identity. It then inserts each line-item row and each shipment row under that
 * identity. The overview insert must come first, because the child rows use its identity as their
 * @fid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CalvaTia.Data;
using LanraRel.Records.MasterParts.Obbero;
using CalvaTia.Formatting;

namespace LanraRel.Records.PO
{
	/// <summary>
	/// Stores Obbero shipping information for a PO.
	/// </summary>
	public class ProcessObberoShipInfo
	{
		/// <summary>
		/// Connection string given to the constructor and used for every stored procedure call and
		/// for the shipping method lookup.
		/// </summary>
		private string dbString;

		public ProcessObberoShipInfo(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		/// <summary>
		/// Does not include transport ID information.
		/// </summary>
		/// <param name="PO_ID">The PO id.</param>
		/// <param name="info">The ship notice dataset.</param>
		public void ProcessInfo(long PO_ID, DataSet info)
		{
			// An empty overview table means nothing is written at all. Table 0 must exist, or this
			// line throws.
			if(info.Tables[0].Rows.Count > 0)
			{
				long POOverview_ID = 0;

				SqlCommand DBCommand = new SqlCommand();
				DBCommand.Parameters.Add("@fid", SqlDbType.BigInt, 8);
				DBCommand.Parameters.Add("@invoice_num", SqlDbType.VarChar, 50);
				DBCommand.Parameters.Add("@ship_method", SqlDbType.VarChar, 50);
				DBCommand.Parameters.Add("@track_num", SqlDbType.VarChar, 50);
				DBCommand.Parameters.Add("@ship_cost", SqlDbType.Float, 8);
				DBCommand.Parameters.Add("@guid", SqlDbType.VarChar, 20);
				DBCommand.Parameters.Add("@issue_date", SqlDbType.DateTime, 8);
				DBCommand.Parameters.Add("@delivery_address", SqlDbType.VarChar, 255);
				DBCommand.Parameters.Add("@is_obbero", SqlDbType.Bit, 1);	
				
				DBCommand.Parameters["@fid"].Value = PO_ID;
				// Only row 0 of the overview table is read. If the response produced several
				// overview rows, the others are not saved.
				DBCommand.Parameters["@invoice_num"].Value = info.Tables[0].Rows[0]["obbero_order_num"].ToString();
				// The freight party code from the response is converted to a shipping method value
				// by a lookup against the same database.
				DBCommand.Parameters["@ship_method"].Value = Order.GetShippingMethod_FromCode(dbString, info.Tables[0].Rows[0]["freight_party"].ToString());
				DBCommand.Parameters["@track_num"].Value = "";
				DBCommand.Parameters["@ship_cost"].Value = 0;
				DBCommand.Parameters["@guid"].Value = info.Tables[0].Rows[0]["guid"].ToString();
				// ProcessResults stores issue_date as a string. The DateTime parameter converts it
				// when the command runs, so text that cannot be read as a date makes the insert
				// fail.
				DBCommand.Parameters["@issue_date"].Value = info.Tables[0].Rows[0]["issue_date"];
				DBCommand.Parameters["@delivery_address"].Value = Formatting.MakeFullAddressInfo("", info.Tables[0].Rows[0]["to_address"].ToString(), "",
									info.Tables[0].Rows[0]["to_city"].ToString(), info.Tables[0].Rows[0]["to_state"].ToString(), 
									info.Tables[0].Rows[0]["to_zip"].ToString(), "", false);
				DBCommand.Parameters["@is_obbero"].Value = true;
				
				// Identity of the new overview record. When it is 0, both child loops below are
				// skipped.
				POOverview_ID = AccessSP.NonQuery_ReturnIdentity(dbString, "PO_ShipNotice_Overview_Insert", DBCommand);
				DBCommand.Dispose();
				DBCommand = null;

				// New Table 2 stuff - GO!!!!

				string PartNumberBuyer = "";
				double Qty = 0;
				double PricePerUnit = 0;
				string SerialNumber = "";
				string Condition = "";
				string Lot = "";
				DateTime ShelfLife;
				bool MoreLots = false;

				int RowCounter = 0;

				// The table-count check lets a dataset that holds only an overview table be saved
				// without line items.
				if(POOverview_ID != 0 && info.Tables.Count > 1)
				{
					for(int i=0; i<info.Tables[1].Rows.Count; i++)
					{
						try
						{
							PartNumberBuyer = info.Tables[1].Rows[i]["part_number_buyer"].ToString();
						}
						catch(Exception)
						{
							PartNumberBuyer = "";
						}

						try
						{
							// In ProcessResults, item holds the index of the response segment the
							// row came from. Part rows and shipment rows from the same segment
							// therefore share the same item value.
							RowCounter = System.Convert.ToInt32(info.Tables[1].Rows[i]["item"].ToString());
						}
						catch(Exception)
						{
							RowCounter = 0;
						}


						try
						{
							Qty = System.Convert.ToDouble(info.Tables[1].Rows[i]["qty"]);
						}
						catch(Exception)
						{
							Qty = 0;
						}

						try
						{
							PricePerUnit = System.Convert.ToDouble(info.Tables[1].Rows[i]["price_ea"]);
						}
						catch(Exception)
						{
							PricePerUnit = 0;
						}

						try
						{
							SerialNumber = "";
						}
						catch(Exception)
						{
							SerialNumber = "";
						}

						try
						{
							Condition = "";
						}
						catch(Exception)
						{
							Condition = "";
						}

						try
						{
							Lot = info.Tables[1].Rows[i]["lot"].ToString();
						}
						catch(Exception)
						{
							Lot = "";
						}

						try
						{
							ShelfLife = System.DateTime.Parse("1/1/1900");
						}
						catch(Exception)
						{
							ShelfLife = System.DateTime.Parse("1/1/1900");
						}

						try
						{
							// ProcessResults sets multiple_lots only when it sees a second lot.
							// Otherwise the cell is DBNull, Convert.ToBoolean throws, and MoreLots
							// becomes false.
							MoreLots = System.Convert.ToBoolean(info.Tables[1].Rows[i]["multiple_lots"]);
						}
						catch(Exception)
						{
							MoreLots = false;
						}

						DBCommand = new SqlCommand();
						DBCommand.Parameters.Add("@fid", SqlDbType.BigInt, 8);
						DBCommand.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@qty", SqlDbType.Float, 8);
						DBCommand.Parameters.Add("@price_ea", SqlDbType.Float, 8);
						DBCommand.Parameters.Add("@serial", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@condition", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@lot", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@shelf_life", SqlDbType.DateTime, 8);
						DBCommand.Parameters.Add("@qty_processed", SqlDbType.Float, 8);
						DBCommand.Parameters.Add("@promise_date", SqlDbType.DateTime, 8);
						DBCommand.Parameters.Add("@transport_id", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@item", SqlDbType.Int, 4);
						DBCommand.Parameters.Add("@more_lots", SqlDbType.Bit, 1);

						DBCommand.Parameters["@fid"].Value = POOverview_ID;
						DBCommand.Parameters["@part_number"].Value = PartNumberBuyer;
						DBCommand.Parameters["@qty"].Value = Qty;
						DBCommand.Parameters["@price_ea"].Value = PricePerUnit;
						DBCommand.Parameters["@serial"].Value = SerialNumber;
						DBCommand.Parameters["@condition"].Value = Condition;
						DBCommand.Parameters["@lot"].Value = Lot;
						DBCommand.Parameters["@item"].Value = RowCounter;

						// A year of 1900 marks "no shelf life". Because ShelfLife is set to
						// 1/1/1900 above, this sends DBNull.
						if(ShelfLife.Year == 1900)
							DBCommand.Parameters["@shelf_life"].Value = DBNull.Value;
						else
							DBCommand.Parameters["@shelf_life"].Value = ShelfLife;

						// New parts start with nothing processed, no promise date and an empty
						// transport ID.
						DBCommand.Parameters["@qty_processed"].Value = 0;
						DBCommand.Parameters["@promise_date"].Value = DBNull.Value;
						DBCommand.Parameters["@transport_id"].Value = "";
						DBCommand.Parameters["@more_lots"].Value = MoreLots;

						AccessSP.NonQuery(dbString, "PO_ShipNotice_Parts_Insert", DBCommand);
						DBCommand.Dispose();
						DBCommand = null;
					}
				}

				string TrackNum = "";
				string ShipNum = "";

				// Each shipment row is linked to the same overview record. ship_id carries the ID
				// value that ProcessResults read at depth 1 of that segment.
				if(POOverview_ID != 0 && info.Tables.Count > 2)
				{
					for(int i=0; i<info.Tables[2].Rows.Count; i++)
					{
						try
						{
							RowCounter = System.Convert.ToInt32(info.Tables[2].Rows[i]["item"].ToString());
						}
						catch(Exception)
						{
							RowCounter = 0;
						}

						try
						{
							TrackNum = info.Tables[2].Rows[i]["track_num"].ToString();
						}
						catch(Exception)
						{
							TrackNum = "";
						}

						try
						{
							ShipNum = info.Tables[2].Rows[i]["ship_id"].ToString();
						}
						catch(Exception)
						{
							ShipNum = "";
						}

						DBCommand = new SqlCommand();
						DBCommand.Parameters.Add("@fid", SqlDbType.BigInt, 8);
						DBCommand.Parameters.Add("@track_num", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@ship_num", SqlDbType.VarChar, 50);
						DBCommand.Parameters.Add("@item", SqlDbType.Int, 4);

						DBCommand.Parameters["@fid"].Value = POOverview_ID;
						DBCommand.Parameters["@track_num"].Value = TrackNum;
						DBCommand.Parameters["@ship_num"].Value = ShipNum;
						DBCommand.Parameters["@item"].Value = RowCounter;

						AccessSP.NonQuery(dbString, "PO_ShipNotice_AVASN_Insert", DBCommand);
						DBCommand.Dispose();
						DBCommand = null;
					}
				}
			}
		}
	}
}
