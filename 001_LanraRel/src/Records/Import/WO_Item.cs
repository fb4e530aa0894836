/*
 * Holds one imported work order item: order number, item number, discrepancy and corrective action
 * text, status, grouping, codes, bill-to, estimated hours, notes, department and RII flag.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct WO_Item
    {
        public string WorkOrder;

        public int ItemNumber;

        public string Discrepancy;
        public string CorrectiveAction;
        public string Status;
        public string Grouping;
        public string ATACode;
        public string LaborKit;
        public string BillTo;
        public double EstHrs;
        public string ItemNotes;
        public string Department;
        public bool RII;
    }
}
