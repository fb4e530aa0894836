/*
 * Builds the DataSet for a core invoice or a core credit invoice, for either a work order or an
 * OTC invoice. A stored procedure chosen by which ID is nonzero supplies the core lines, which are
 * copied into a Horiz_Info table while their extended amounts are summed into a subtotal. The
 * header record is then loaded for the invoice number, customer and bill-to text, tax is worked
 * out on the subtotal, and a single-row Vert_Info table carries the totals. Both tables are
 * returned in a DataSet named EBis3; the two public methods share the table builders and differ in
 * procedures, line sign handling, invoice suffix and tax flags.
 */
using System;
using System.Data;
using LanraRel.Records.Customers;
using CalvaTia.Formatting;

namespace LanraRel.Records.OTC
{
	public class CoreInvoices
	{
        public CoreInvoices()
		{
		}

        /// <summary>
        /// Passes a work order ID of 0, which selects the OTC path.
        /// </summary>
        public static DataSet Get_Core_Invoice(string ConnectionString, long OTCMainID)
        {
            return Get_Core_Invoice(ConnectionString, OTCMainID, 0);
        }

        /// <summary>
        /// When WO_Overview_ID is nonzero the work order path is used throughout and OTCMainID is
        /// ignored; otherwise the cores are looked up by OTCMainID.
        /// </summary>
        public static DataSet Get_Core_Invoice(string ConnectionString, long OTCMainID, long WO_Overview_ID)
        {
            double subtotal = 0; double tax = 0; double total = 0; double extended = 0;

            // The adapter starts with empty command text; the procedure name and its single
            // parameter are filled in below before Fill runs.
            System.Data.SqlClient.SqlDataAdapter myAdapter = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);
            myAdapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            if(WO_Overview_ID!=0)
            {
                myAdapter.SelectCommand.CommandText = "Cores_GetAllCores_ForWO_ID";
                myAdapter.SelectCommand.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            }
            else
            {
                myAdapter.SelectCommand.CommandText = "Cores_GetAllCores_ForOTCInvoice_ID";
                myAdapter.SelectCommand.Parameters.Add("@id", OTCMainID);
            }

            DataTable tmpTable = new DataTable();
            myAdapter.Fill(tmpTable);

            DataTable horiz = CreateHorizTable();
            DataTable vertical = CreateVerticalTable();

            // Each core line is copied as is with " (Core)" appended to the part number, and its
            // extended amount is qty times core_charge; for example qty 2 at 15.50 gives 31.00,
            // which is added to the subtotal.
            for(int i=0; i<tmpTable.Rows.Count; i++)
            {
                DataRow horizRow = horiz.NewRow();
                horizRow["part_number"] = tmpTable.Rows[i]["part_number"];
                horizRow["part_number_extended"] = tmpTable.Rows[i]["part_number"].ToString() + " (Core)";
                horizRow["descrip"] = tmpTable.Rows[i]["descrip"];
                horizRow["descrip_extended"] = tmpTable.Rows[i]["descrip"];
                horizRow["qty"] = tmpTable.Rows[i]["qty"];
                horizRow["core_charge"] = tmpTable.Rows[i]["core_charge"];

                extended = Convert.ToDouble(tmpTable.Rows[i]["qty"]) * Convert.ToDouble(tmpTable.Rows[i]["core_charge"]);
                horizRow["extended"] = extended;

                subtotal += extended;
                horiz.Rows.Add(horizRow);
            }
            horiz.AcceptChanges();

            // Create stuff for vertical table. Do a lot of this over dep on what we are looking for.
            long db_id = 0;
            string db_invoice_number = "";
            string db_custName = "";
            string db_bill_to = "";
            Customer cust = new Customer(ConnectionString, "");
            if (WO_Overview_ID != 0)
            {
                //Work order
                LanraRel.Records.WO.Overview wo = new LanraRel.Records.WO.Overview(ConnectionString, "");
                wo.Load(WO_Overview_ID);

                db_id = wo.PrimaryKey;
                // The invoice number is the work order number with a C suffix, so work order 1234
                // becomes 1234C.
                db_invoice_number = wo.WorkOrderNumber + "C";
                db_custName = wo.PrimaryCustomer;

                // In the work order path the bill-to text comes from the customer record named on
                // the work order; the Customer object is created for both paths but loaded only
                // here.
                cust.Load(db_custName);

                db_bill_to = Formatting.MakeFullAddressInfo(db_custName, cust.Address, cust.Address2, "", cust.City,
                    cust.State, cust.Zip, cust.Country, cust.Use_country);

                // Tax is charged only when the work order both taxes cores and is taxable;
                // otherwise tax stays 0 and the total equals the subtotal.
                if (wo.Tax_Cores && wo.Taxable)
                {
                    tax = LanraRel.Config.Tax.FigureOutActualTax(subtotal, wo.Tax_Method, wo.Tax_Rate, wo.Tax_Below, wo.Tax_Above, wo.Tax_Breakoff);
                }
                total = subtotal + tax;

                wo.DisposeEverything();
                wo = null;
            }
            else
            {
                // OTC
                OTC_Overview otc = new OTC_Overview(ConnectionString, "");
                otc.LoadFromID(OTCMainID);

                db_id = otc.PrimaryKey;
                db_invoice_number = otc.OTCNumber + "C";
                // In the OTC path the customer name is looked up from the sale's customer ID, and
                // the bill-to text is built from the credit card payment address rather than a
                // customer record.
                db_custName = LanraRel.Records.Customers.Customer.GetCustomerName_FromOTCId(ConnectionString, otc.CustomerID);
                db_bill_to = Formatting.MakeFullAddressInfo(db_custName, otc.Payment_CreditCard_Address, 
                    otc.Payment_CreditCard_Address2, "", otc.Payment_CreditCard_City,
                    otc.Payment_CreditCard_State, otc.Payment_CreditCard_Zipcode, 
                    otc.Payment_CreditCard_Country, otc.Payment_CreditCard_CountryShow);

                OTCTaxInfo aTax = new OTCTaxInfo();
                // The core subtotal is the eighth numeric argument with every other amount zero;
                // the credit invoice passes its subtotal as the ninth instead.
                aTax = CalcTax.FigureOutTax(otc, 0, 0, 0, 0, 0, 0, 0, subtotal, 0, 0);

                tax = aTax.TotalTax;
                total = subtotal + tax;

                otc.DisposeEverything();
                otc = null;
            }

            // The single header row; with no core lines the subtotal is 0.
            DataRow vertRow = vertical.NewRow();
            vertRow["id"] = db_id;
            vertRow["invoice_number"] = db_invoice_number;
            vertRow["subtotal"] = subtotal;
            vertRow["tax"] = tax;
            vertRow["total_invoice"] = total;
            vertRow["customer_name"] = db_custName;
            vertRow["billTo"] = db_bill_to;
            vertical.Rows.Add(vertRow);

            vertical.AcceptChanges();

            // Horiz_Info is added first and Vert_Info second, so they are Tables[0] and Tables[1]
            // for anything reading by index.
            DataSet myDS = new DataSet("EBis3");
            myDS.Tables.Add(horiz);
            myDS.Tables.Add(vertical);
            myDS.AcceptChanges();

            myAdapter.Dispose();
            myAdapter = null;

            cust.DisposeEverything();
            cust = null;

            return myDS;
        }

        public static DataSet Get_CoreCredit_Invoice(string ConnectionString, long OTCMainID)
        {
            return Get_CoreCredit_Invoice(ConnectionString, OTCMainID, 0);
        }
        /// <summary>
        /// Same flow as Get_Core_Invoice but over credited cores, with lines normalised by sign so
        /// quantities show positive and credited amounts negative.
        /// </summary>
        public static DataSet Get_CoreCredit_Invoice(string ConnectionString, long OTCMainID, long WO_Overview_ID)
        {
            double subtotal = 0; double tax = 0; double total = 0; double extended = 0;

            System.Data.SqlClient.SqlDataAdapter myAdapter = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);
            myAdapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
            if(WO_Overview_ID!=0)
            {
                myAdapter.SelectCommand.CommandText = "Cores_GetAllCreditedCores_ForWO_ID";
                myAdapter.SelectCommand.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            }
            else
            {
                myAdapter.SelectCommand.CommandText = "Cores_GetAllCreditedCores_ForOTCInvoice_ID";
                myAdapter.SelectCommand.Parameters.Add("@id", OTCMainID);
            }

            DataTable tmpTable = new DataTable();
            myAdapter.Fill(tmpTable);

            DataTable horiz = CreateHorizTable();
            DataTable vertical = CreateVerticalTable();

            for(int i=0; i<tmpTable.Rows.Count; i++)
            {
                DataRow horizRow = horiz.NewRow();
                horizRow["part_number"] = tmpTable.Rows[i]["part_number"];
                horizRow["part_number_extended"] = tmpTable.Rows[i]["part_number"].ToString() + " (Core)";
                horizRow["descrip"] = tmpTable.Rows[i]["descrip"];
                // Made this an ABS value to make it always POSITIVE.
                horizRow["qty"] = Math.Abs(Convert.ToDouble(tmpTable.Rows[i]["qty"]));

                // Sign rules: a Credited row with qty -2 and core_charge 15 shows qty 2 and charge
                // -15; its extended is -2 × 15 = -30, kept negative by -Abs, so any mix of signs
                // in the source gives -30 and the subtotal falls by 30.
                if (tmpTable.Rows[i]["status"].ToString() == "Credited")
                {
                    // Forced to NEGATIVE.
                    horizRow["core_charge"] = -1 * Math.Abs(Convert.ToDouble(tmpTable.Rows[i]["core_charge"]));
                    horizRow["descrip_extended"] = tmpTable.Rows[i]["descrip"];

                    extended = Convert.ToDouble(tmpTable.Rows[i]["qty"]) * Convert.ToDouble(tmpTable.Rows[i]["core_charge"]);
                    // Forced to NEGATIVE.
                    extended = -1 * Math.Abs(extended);
                    horizRow["extended"] = extended;

                    subtotal += extended;
                }
                else
                {
                    // Rows not credited are still listed, with a positive charge, a "(Not
                    // Credited)" note on a new line under the description, and an extended of 0,
                    // so they add nothing to the subtotal.
                    horizRow["core_charge"] = Math.Abs(Convert.ToDouble(tmpTable.Rows[i]["core_charge"]));
                    horizRow["descrip_extended"] = tmpTable.Rows[i]["descrip"].ToString() + "\r\n  (Not Credited)";
                    horizRow["extended"] = Convert.ToDouble(0);
                }
                horiz.Rows.Add(horizRow);
            }
            horiz.AcceptChanges();

            // Create stuff for vertical table. Do a lot of this over dep on what we are looking for.
            long db_id = 0;
            string db_invoice_number = "";
            string db_custName = "";
            string db_bill_to = "";
            Customer cust = new Customer(ConnectionString, "");
            if (WO_Overview_ID != 0)
            {
                //Work order
                LanraRel.Records.WO.Overview wo = new LanraRel.Records.WO.Overview(ConnectionString, "");
                wo.Load(WO_Overview_ID);

                db_id = wo.PrimaryKey;
                // The credit invoice number takes a C-CR suffix, e.g. 1234C-CR, keeping it
                // distinct from the core invoice 1234C.
                db_invoice_number = wo.WorkOrderNumber + "C-CR";
                db_custName = wo.PrimaryCustomer;

                cust.Load(db_custName);

                db_bill_to = Formatting.MakeFullAddressInfo(db_custName, cust.Address, cust.Address2, "", cust.City,
                    cust.State, cust.Zip, cust.Country, cust.Use_country);

                // Uses the separate Tax_Cores_Credit flag rather than Tax_Cores.
                if (wo.Tax_Cores_Credit && wo.Taxable)
                {
                    tax = LanraRel.Config.Tax.FigureOutActualTax(subtotal, wo.Tax_Method, wo.Tax_Rate, wo.Tax_Below, wo.Tax_Above, wo.Tax_Breakoff);
                }
                total = subtotal + tax;

                wo.DisposeEverything();
                wo = null;
            }
            else
            {
                // OTC
                OTC_Overview otc = new OTC_Overview(ConnectionString, "");
                otc.LoadFromID(OTCMainID);

                db_id = otc.PrimaryKey;
                db_invoice_number = otc.OTCNumber + "C-CR";
                db_custName = LanraRel.Records.Customers.Customer.GetCustomerName_FromOTCId(ConnectionString, otc.CustomerID);
                db_bill_to = Formatting.MakeFullAddressInfo(db_custName, otc.Payment_CreditCard_Address, 
                    otc.Payment_CreditCard_Address2, "", otc.Payment_CreditCard_City,
                    otc.Payment_CreditCard_State, otc.Payment_CreditCard_Zipcode, 
                    otc.Payment_CreditCard_Country, otc.Payment_CreditCard_CountryShow);

                OTCTaxInfo aTax = new OTCTaxInfo();
                // Here the subtotal is the ninth numeric argument, one slot later than in the core
                // invoice.
                aTax = CalcTax.FigureOutTax(otc, 0, 0, 0, 0, 0, 0, 0, 0, subtotal, 0);

                tax = aTax.TotalTax;
                total = subtotal + tax;

                otc.DisposeEverything();
                otc = null;
            }

            DataRow vertRow = vertical.NewRow();
            vertRow["id"] = db_id;
            vertRow["invoice_number"] = db_invoice_number;
            vertRow["subtotal"] = subtotal;
            vertRow["tax"] = tax;
            vertRow["total_invoice"] = total;
            vertRow["customer_name"] = db_custName;
            vertRow["billTo"] = db_bill_to;
            vertical.Rows.Add(vertRow);

            vertical.AcceptChanges();

            cust.DisposeEverything();
            cust = null;

            myAdapter.Dispose();
            myAdapter = null;

            DataSet myDS = new DataSet("EBis3");
            myDS.Tables.Add(horiz);
            myDS.Tables.Add(vertical);
            myDS.AcceptChanges();

            return myDS;
        }
        /// <summary>
        /// Line item schema shared by both invoices: text columns for part and description, with
        /// the _extended variants carrying the annotated text, and doubles for qty, charge and
        /// extended amount.
        /// </summary>
        private static DataTable CreateHorizTable()
        {
            DataTable horiz = new DataTable("Horiz_Info");
            horiz.Columns.Add("part_number", Type.GetType("System.String"));
            horiz.Columns.Add("part_number_extended", Type.GetType("System.String"));
            horiz.Columns.Add("descrip", Type.GetType("System.String"));
            horiz.Columns.Add("descrip_extended", Type.GetType("System.String"));
            horiz.Columns.Add("qty", Type.GetType("System.Double"));
            horiz.Columns.Add("core_charge", Type.GetType("System.Double"));
            horiz.Columns.Add("extended", Type.GetType("System.Double"));

            return horiz;
        }
        /// <summary>
        /// Header schema: one row per invoice with the record ID, invoice number, customer, bill-to
        /// text, and the subtotal, tax and total.
        /// </summary>
        private static DataTable CreateVerticalTable()
        {
            DataTable vertical = new DataTable("Vert_Info");
            vertical.Columns.Add("id", Type.GetType("System.Int64"));
            vertical.Columns.Add("invoice_number", Type.GetType("System.String"));
            vertical.Columns.Add("customer_name", Type.GetType("System.String"));
            vertical.Columns.Add("billTo", Type.GetType("System.String"));
            vertical.Columns.Add("subtotal", Type.GetType("System.Double"));
            vertical.Columns.Add("tax", Type.GetType("System.Double"));
            vertical.Columns.Add("total_invoice", Type.GetType("System.Double"));
            return vertical;
        }

	}
}
