/*
 * Compares the order lines for PO_ID with the shipment rows in dsASN and returns a DataSet holding
 * a "Shipped" table and a "NotShipped" table. The second table of dsASN is copied row by row into
 * Shipped. Each order line from Parts.GetPartInfoAndBuyersID is then matched to Shipped rows
 * through a DataView filtered on buyers_id, and any quantity still owed becomes a NotShipped row.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace LanraRel.Records.PO.Parts.Obbero
{
    /// <summary>
    /// Info for PO.Parts
    /// </summary>
    public class OrderStatus
    {
        public OrderStatus()
        {
        }


        /// <summary>
        /// dsASN must hold at least two tables; only Tables[1] is read, and it needs buyers_id,
        /// qty_ship, part_number, description, freight_party, tracking_number and delivery_date
        /// columns.
        /// </summary>
        public static DataSet Create_OrderStatus(string ConnectionString, long PO_ID, DataSet dsASN)
        {
            //create a table to store shipped stuff
            DataTable dtShipped = new DataTable("Shipped");
            dtShipped.Columns.Add("buyers_id", System.Type.GetType("System.Int32"));
            dtShipped.Columns.Add("qty", System.Type.GetType("System.Double"));
            dtShipped.Columns.Add("part_number", System.Type.GetType("System.String"));
            dtShipped.Columns.Add("description", System.Type.GetType("System.String"));
            dtShipped.Columns.Add("shipped_by", System.Type.GetType("System.String"));
            dtShipped.Columns.Add("tracking_number", System.Type.GetType("System.String"));
            dtShipped.Columns.Add("delivery_date", System.Type.GetType("System.DateTime"));

            //create a table to store not shipped stuff
            DataTable dtNotShipped = new DataTable("NotShipped");
            dtNotShipped.Columns.Add("buyers_id", System.Type.GetType("System.Int32"));
            dtNotShipped.Columns.Add("qty", System.Type.GetType("System.Double"));
            dtNotShipped.Columns.Add("part_number", System.Type.GetType("System.String"));
            dtNotShipped.Columns.Add("description", System.Type.GetType("System.String"));



            //--------put all of the dataset table's data into a datatable shaped for my needs
            for (int i = 0; i < dsASN.Tables[1].Rows.Count; i++) //put all dataset data in
            {
                // Values are placed by position, so the array order must match the Shipped columns
                // above: qty_ship becomes qty and freight_party becomes shipped_by.
                dtShipped.Rows.Add(new object[] {dsASN.Tables[1].Rows[i]["buyers_id"], dsASN.Tables[1].Rows[i]["qty_ship"], 
                    dsASN.Tables[1].Rows[i]["part_number"], dsASN.Tables[1].Rows[i]["description"],
                    dsASN.Tables[1].Rows[i]["freight_party"], dsASN.Tables[1].Rows[i]["tracking_number"],
                    dsASN.Tables[1].Rows[i]["delivery_date"]});
            }
            //----------

            //---go through all of the order lines and figure out qtys
            DataTable dtPoInfo = Parts.GetPartInfoAndBuyersID(ConnectionString, PO_ID);
            // The view is built over Shipped after it has been filled, and its RowFilter is
            // replaced for each order line.
            DataView dvShipped = new DataView(dtShipped);

            int cur_buyersID = 0;
            string cur_part_number = "";
            string cur_part_description = "";
            double cur_qty = 0;
            double qtyShipped = 0;

            for (int j = 0; j < dtPoInfo.Rows.Count; j++)
            {
                // The shipped total is reset for each order line so that sums do not carry over
                // from the previous buyer ID.
                qtyShipped = 0;
                cur_buyersID = Convert.ToInt32(dtPoInfo.Rows[j]["buyer_id"]);
                cur_qty = Convert.ToDouble(dtPoInfo.Rows[j]["qty"]);
                cur_part_number = dtPoInfo.Rows[j]["part_number"].ToString();
                cur_part_description = dtPoInfo.Rows[j]["descrip"].ToString();

                //get qty shipped for specfic buyers ID dynamically...
                dvShipped.RowFilter = "buyers_id = " + cur_buyersID;
                // All shipped rows with the same buyers_id are summed, so split shipments add up:
                // ASN rows of 3 and 4 give 7 shipped.
                for (int k = 0; k < dvShipped.Count; k++)
                {
                    qtyShipped = qtyShipped + Convert.ToDouble(dvShipped[k]["qty"]);
                }

                // Only a shortfall is recorded, as ordered minus shipped (10 - 7 = 3 in the
                // example); a line shipped in full or beyond gets no NotShipped row. Two order
                // lines sharing a buyer_id are each compared against the same shipped total.
                if (qtyShipped < cur_qty)
                {
                    dtNotShipped.Rows.Add(new object[] {cur_buyersID, cur_qty-qtyShipped, 
                        cur_part_number, cur_part_description});
                }
            }

            dvShipped.Dispose();
            dvShipped = null;

            // The returned DataSet holds Shipped as table 0 and NotShipped as table 1.
            DataSet myDataSet = new DataSet();
            myDataSet.Tables.Add(dtShipped);
            myDataSet.Tables.Add(dtNotShipped);

            return myDataSet;
        }
    }
}
