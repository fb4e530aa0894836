/*
 * Holds one vendor parts list row: part and description, quantity, price and list price, unit,
 * codes, shelf life, hazard and superseding text, item code replacement, notes and minimum order.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct VendorPartsList
    {
        public string PartNumber;
        public string Description;
        public double Qty;

        public double Price;
        public double ListPrice;
        public string UnitMeasure;

        public string DiscountCode;
        public string ShelfLife;
        public string HazardousPart;
        public string Superseding;

        public string OldItemCode;
        public string ReplaceByItemCode;
        public string Notes;
        public double MinOrderQty;

        /// <summary>
        /// Core is text here.
        /// </summary>
        public string Core;
        public double DealerPercent;
    }
}
