/*
 * Gathers a core's destination in one value: the destination kind and ID, parties, part and
 * serials, quantity, and order, PO and invoice numbers.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Cores
{
    public struct CoreFullDestination
    {
        public string Vendor;
        public string CustomerName;
        public string PartNumber;
        public string LocationID;
        public string CompanyName;
        public double Qty;
        public string SerialNumber;
        public string SerialNumber_Old;
        public CoreDestination destinationType;
        public string MainNumber;
        public double ItemNumber;
        public long destinationID; //WO Part ID, etc...
        public long OTC_PartsKit_ID;
        /// <summary>
        /// The due date is kept as text, not DateTime.
        /// </summary>
        public string Due_Date;
        public string PONumber;
        public string InvoiceNumber;
    }
}
