/*
 * Holds one parts list update row: part and description, cost, list and manual retail, supplier,
 * discount and vendor codes, superseding part, unit and minimum order.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct PartsListUpdate
    {
        public string PartNumber;
        public string Description;

        public double Cost;
        public double ListPrice;
        public double ManualRetail;

        public string Supplier;

        public string DiscountCode;
        public string PreferredVendor;
        public string LineCode;

        public string SupersedingPart;

        public double DiscountPercent;

        public string UnitMeasure;
        public double MinOrderQty;

        /// <summary>
        /// HasCore is an int, not a bool.
        /// </summary>
        public int HasCore;
        public double Core;
    }
}
