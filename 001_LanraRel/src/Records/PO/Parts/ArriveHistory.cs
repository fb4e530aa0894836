/*
 * Records one part arrival against a purchase order and, where the destination qualifies, queues
 * printable labels for it. An arrival row is inserted through a stored procedure first, and its
 * returned identity drives a security log entry. Two per-part flags are then read to decide
 * whether work, repair and over-the-counter destinations also get labels. Label rows are inserted
 * last, either as one row or as several rows that split the quantity by the per-label amount.
 */
using System;

using CalvaTia.Data;
using CalvaTia.Text;
using System.Data.SqlClient;

using LanraRel.Records.PO;
using LanraRel.Records.PO.Parts;
using LanraRel.Security;

namespace LanraRel.Records.PO.Parts
{
    public class ArriveHistory
    {
        public ArriveHistory()
        {

        }

        /// <summary>
        /// Runs its steps in a fixed order: the arrival insert, the security log, the flag lookup,
        /// then the label inserts. Each database call gets only the connection string, and any
        /// exception from a call stops the remaining steps.
        /// </summary>
        public static void AddToArriveHistory(string ConnectionString, long ID_PO_Overview, long ID_PO_Parts, string PartNumber,
                                            string Username, string LocationID, 
                                            string CompanyName,
                                            string Serial,
                                            string Lot, double Qty, string Destination, string Destination_Number,
                                            int Destination_Item, double Cost, bool LogToLabels, string PO_Number,
                                            string PartLocation, string InvoiceNumber, string ShelfLife, string ControlNo,
                                            string OptionalInfo, double QtyPerLabel)
        {

            //add to audit trail

            SqlCommand cmdAdd = new SqlCommand();
            // These parameters are added by name and value alone, so their SQL types are inferred
            // from the C# value types.
            cmdAdd.Parameters.Add("@fid", ID_PO_Overview);
            cmdAdd.Parameters.Add("@po_part_id", ID_PO_Parts);
            cmdAdd.Parameters.Add("@part_number", PartNumber);
            cmdAdd.Parameters.Add("@username", Username);
            cmdAdd.Parameters.Add("@serial", Serial);
            cmdAdd.Parameters.Add("@lot", Lot);
            cmdAdd.Parameters.Add("@qty", Qty);
            cmdAdd.Parameters.Add("@dest", Destination);
            cmdAdd.Parameters.Add("@dest_num", Destination_Number);
            cmdAdd.Parameters.Add("@dest_item", Destination_Item);
            cmdAdd.Parameters.Add("@invoice_num", InvoiceNumber);
            cmdAdd.Parameters.Add("@cost", Cost);
            // Control number and optional info are declared as VarChar of length 20 before their
            // values are assigned; the label command below declares them the same way.
            cmdAdd.Parameters.Add("@control_no", System.Data.SqlDbType.VarChar, 20);
            cmdAdd.Parameters.Add("@optional_info", System.Data.SqlDbType.VarChar, 20);
            cmdAdd.Parameters["@control_no"].Value = ControlNo;
            cmdAdd.Parameters["@optional_info"].Value = OptionalInfo;

            long NewAuditTrailID = 0;
            // The returned identity is the key of the new arrival row and is passed on to the
            // security log.
            NewAuditTrailID = AccessSP.NonQuery_ReturnIdentity(ConnectionString, "PO_Parts_ArriveHistory_Insert", cmdAdd);
            
            // The transaction is logged only when the identity is positive. It is recorded against
            // the arrival-history table with the new ID as the record key, the Add action and the
            // caller's location.
            if (NewAuditTrailID > 0)
            {
                Security_Base esb = new Security_Base(ConnectionString, Username, EBis_Sections.PurchaseOrders);
                esb.Load();
                esb.LogDatabaseTransaction("po_parts_arrivehistory", NewAuditTrailID.ToString(), "", "", "",
                    "", "", (int)ActionTaken.Add, LocationID);
            }

            //00055 added other print labels for non-stock options

            bool PrintLabelsForNonVendorStock = false;
            // Both flags start false, so if the lookup returns no row, only destinations
            // containing "stock" get labels.
            bool PrintInvoiceLabelsForNonVendorStock = false;

            SqlCommand cmdStock = new SqlCommand();
            cmdStock.Parameters.Add("@po_part_id", System.Data.SqlDbType.BigInt, 8);            
            cmdStock.Parameters["@po_part_id"].Value = ID_PO_Parts;

            // Column 0 of the first row is read as the work/repair-order flag and column 1 as the
            // OTC-invoice flag; any further rows are ignored.
            System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "PO_Overview_PrintLabelsForNonStock", cmdStock);

            cmdStock.Dispose();
            cmdStock = null;

            if (dt.Rows.Count > 0)
            {
                // Convert.ToBoolean throws InvalidCastException on DBNull, so a null in either
                // column ends the method here.
                PrintLabelsForNonVendorStock = System.Convert.ToBoolean(dt.Rows[0][0]);
                PrintInvoiceLabelsForNonVendorStock = System.Convert.ToBoolean(dt.Rows[0][1]);
            }
            dt.Dispose();
            dt = null;
            
            //end of 00055 other print labels for non-stock option

            //add to labels for arrive if into stock, or work order & option is on
            if (Destination.ToLower().IndexOf("stock") != -1 ||
                (((Destination == "Work Order") || (Destination == "Repair Order")) &&
                    (PrintLabelsForNonVendorStock != false)) ||
                ((Destination == "OTC Invoice") && (PrintInvoiceLabelsForNonVendorStock != false)))
            {
                // Reached when the lower-cased destination contains "stock" anywhere (for example
                // "Vendor Stock"), when it is exactly "Work Order" or "Repair Order" and the first
                // flag is set, or when it is exactly "OTC Invoice" and the second flag is set.
                // Those three exact matches are case-sensitive.
                SqlCommand cmdInsertLabels = new SqlCommand();
                cmdInsertLabels.Parameters.Add("@po_ov_id", System.Data.SqlDbType.BigInt, 8);
                cmdInsertLabels.Parameters.Add("@po_num", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@qty", System.Data.SqlDbType.Float, 8);
                cmdInsertLabels.Parameters.Add("@serial", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@lot", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@location", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@shelf_life", System.Data.SqlDbType.DateTime, 8);
                cmdInsertLabels.Parameters.Add("@dest", System.Data.SqlDbType.VarChar, 50);
                cmdInsertLabels.Parameters.Add("@dest_num", System.Data.SqlDbType.VarChar, 50);

                cmdInsertLabels.Parameters["@po_ov_id"].Value = ID_PO_Overview;
                cmdInsertLabels.Parameters["@po_num"].Value = PO_Number;
                cmdInsertLabels.Parameters["@loc_id"].Value = LocationID;
                cmdInsertLabels.Parameters["@company_name"].Value = CompanyName;
                cmdInsertLabels.Parameters["@part_number"].Value = PartNumber;
                cmdInsertLabels.Parameters["@qty"].Value = Qty;
                cmdInsertLabels.Parameters["@serial"].Value = Serial;
                cmdInsertLabels.Parameters["@lot"].Value = Lot;
                cmdInsertLabels.Parameters["@location"].Value = PartLocation;
                cmdInsertLabels.Parameters["@dest"].Value = Destination;
                // Builds the destination text printed on the label. Work and repair orders share
                // the "W/O:" prefix, so number "1234" with item 2 gives "W/O: 1234, Item: 2". "OTC
                // Invoice" gives "OTC: 1234", and stock destinations keep the empty string.
                string TempString = "";
                if (Destination == "Work Order")
                {
                    TempString = "W/O: " + Destination_Number + ", Item: " + Destination_Item.ToString();
                }
                else if (Destination == "Repair Order")
                {
                    TempString = "W/O: " + Destination_Number + ", Item: " + Destination_Item.ToString();
                }
                else if (Destination == "OTC Invoice")
                {
                    TempString = "OTC: " + Destination_Number;
                }
                cmdInsertLabels.Parameters["@dest_num"].Value = TempString;

                try
                {
                    // The shelf-life string is stored only when it is non-empty and passes the
                    // date check; otherwise DBNull is used. Any exception from the check also
                    // falls back to DBNull.
                    if ((ShelfLife != "") && (TextFuncs.IsDate(ShelfLife)))
                    {
                        cmdInsertLabels.Parameters["@shelf_life"].Value = ShelfLife;
                    }
                    else
                    {
                        cmdInsertLabels.Parameters["@shelf_life"].Value = System.DBNull.Value;
                    }
                }
                catch (Exception)
                {
                    cmdInsertLabels.Parameters["@shelf_life"].Value = System.DBNull.Value;
                }
                cmdInsertLabels.Parameters.Add("@control_no", System.Data.SqlDbType.VarChar, 20);
                cmdInsertLabels.Parameters.Add("@optional_info", System.Data.SqlDbType.VarChar, 20);
                cmdInsertLabels.Parameters["@control_no"].Value = ControlNo;
                cmdInsertLabels.Parameters["@optional_info"].Value = OptionalInfo;

                // A negative per-label quantity is clamped to 0, which sends it to the
                // single-label path below.
                if (QtyPerLabel < 0)
                {
                    QtyPerLabel = 0;
                }

                // Splits the quantity into labels of at most QtyPerLabel each. For Qty 10 and
                // QtyPerLabel 4, the loop inserts 4 (6 left), then 4 (2 left), then 2 through the
                // last branch, giving three rows.
                if (QtyPerLabel > 0)
                {
                    double Remaining = Qty;
                    double QtyToUse = 0;
                    // A Qty of zero or less never enters the loop, so no label row is inserted on
                    // this path.
                    while (Remaining > 0)
                    {
                        if (QtyPerLabel == 0)
                        {
                            Remaining = 0;
                            cmdInsertLabels.Parameters["@qty"].Value = Qty;
                        }
                        else if ((QtyPerLabel == 1) && (Remaining >= 1))
                        {
                            Remaining -= 1;
                            cmdInsertLabels.Parameters["@qty"].Value = 1;
                        }
                        else if (Remaining > QtyPerLabel)
                        {
                            QtyToUse = QtyPerLabel;
                            Remaining -= QtyPerLabel;
                            cmdInsertLabels.Parameters["@qty"].Value = QtyToUse;
                        }
                        else
                        {
                            QtyToUse = Remaining;
                            Remaining = 0;
                            cmdInsertLabels.Parameters["@qty"].Value = QtyToUse;
                        }
                        // The same command object is reused for every row; only @qty changes
                        // between inserts.
                        AccessSP.NonQuery(ConnectionString, "Parts_Labels_POs_Insert", cmdInsertLabels);
                    }
                }
                else
                {
                    // A per-label quantity of 0 inserts exactly one label carrying the full Qty,
                    // including a Qty of zero or less.
                    AccessSP.NonQuery(ConnectionString, "Parts_Labels_POs_Insert", cmdInsertLabels);
                }
            }            
        }
    }
}
