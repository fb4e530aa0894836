/*
 * Asks a stored procedure for the item-only labor cost of one work order estimate, keyed by work
 * order, estimate, warranty and customer name, and returns it rounded to two decimal places.
 */
using System;
using System.Data;
using System.Web.Services;
using System.Data.SqlClient;
using CalvaTia;
using CalvaTia.Data;

namespace LanraRel.Records.WO.Reports {
    public partial class EstimateInvoice {
        public static double Get_TotalLaborCost_ItemOnly(string ConnectionString, long WO_ID, long WO_Estimate_ID, string CustomerName, string WarrantyName) {
            SqlCommand sqlComm = new SqlCommand();

            // These names must match the stored procedure's parameter names, and both name strings
            // are declared as VarChar of size 50.
            sqlComm.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            sqlComm.Parameters.Add("@wo_est_id", System.Data.SqlDbType.BigInt, 8);
            sqlComm.Parameters.Add("@warranty", System.Data.SqlDbType.VarChar, 50);
            sqlComm.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);

            sqlComm.Parameters["@id"].Value = WO_ID;
            sqlComm.Parameters["@wo_est_id"].Value = WO_Estimate_ID;
            sqlComm.Parameters["@warranty"].Value = WarrantyName;
            sqlComm.Parameters["@customer_name"].Value = CustomerName;

            double retval = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "WO_GetTotalLaborCost_Item", sqlComm);
            sqlComm.Dispose();
            sqlComm = null;

            // Math.Round uses banker's rounding by default, so an exact 2.125 becomes 2.12, not
            // 2.13.
            return Math.Round(retval, 2);
        }
    }
}
