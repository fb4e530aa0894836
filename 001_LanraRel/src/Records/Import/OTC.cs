/*
 * Holds one imported OTC row that mixes invoice header fields, such as number, customer, status
 * and dates, with a single part line's identity, inspection data, quantities and prices.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct OTC
    {
        public string LocationID;

        public bool IsQuote;
        public string InvoiceNum;
        public string Terms;
        public string ShippingMethod;
        public string TrackingNumber;

        public string CustomerName;
        public string CustomerID;
        public string Contact;
        public string Notes;

        public string QuoteNumber;
        /// <summary>
        /// Dates are kept as text, not DateTime.
        /// </summary>
        public string DateCreated;
        public string DateProcessed;
        public string Status;
        public string CustomerPO;
        public string SoldBy;
        public bool Taxable;


        public string PartNumber;
        public string Description;
        public string SerialNumber;
        public string UnitOfMeasure;
        public string Inspect_Condition;
        public string Inspect_Lot;
        public string Inspect_Invoice;
        public string Inspect_ShelfLife;

        /// <summary>
        /// Needed and used quantities are kept apart, beside unit price, unit cost and shipping
        /// cost.
        /// </summary>
        public double QtyNeed;
        public double QtyUsed;
        public double PriceEach;
        public double CostEach;
        public double ShippingCost;
    }
}
