/*
 * Carries a registration lookup: a customer count with their DataTable, invoice, registration and
 * customer IDs, and an FAA ID and name.
 */
using System.Data;

namespace LanraRel.Records.Fuel.Invoice
{
    public struct RegNumberInfo
    {
        public int Num_Custs_AC;
        public DataTable dtCustList;
        public int ID_Invoice;
        public long ID_RegNum;
        public long ID_Cust;
        public long FAA_ID;
        public string FAA_Name;
    }
}
