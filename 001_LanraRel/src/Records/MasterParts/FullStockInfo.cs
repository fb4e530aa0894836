/*
 * Bundles what is known about one part: existence flag, identity, pricing, supplier and discount,
 * core and hazard charges, unit and notes, weight, label and shelf-life flags, serial numbers as a
 * DataTable, and quantity breakdowns.
 */
using System.Data;

namespace LanraRel.Records.MasterParts
{
    public struct FullStockInfo
    {
        /// <summary>
        /// PartExists defaults to false, so an unfilled value reads as no part.
        /// </summary>
        public bool PartExists;
        public string PartNumber;
        public string Description;
        public bool IsSerializedPart;

        public string Superseded;
        public double Cost;
        public double Retail;
        public double ListPrice;
        public bool AlwaysUseRetail;
        public double DealerPrice;
        public string Supplier;
        public string DiscountCode;
        public double DiscountCode_Percent;
        public double CoreCharge;
        public string HazardousNotes;
        public double HazardousFee;
        public string UnitofMeasure;
        public string Notes;
        public string FamilyCode;
        public string PartType;

        public double Weight;
        public string Weight_Unit;
        public string Notes_Alert;
        public double QtyPerLabel;
        public bool HasShelfLife;

        public DataTable AllSerialNumbers;
        public string GeneralLocation;

        /// <summary>
        /// Quantities are split by where they sit, on quotes, in stock, others and for customers,
        /// plus order limits.
        /// </summary>
        public double Qty_OnOTCQuotes;
        public double Qty_Stock;
        public double Qty_Others;
        public double Qty_ForCustomer;
        public double Qty_MinOrder;
        public double Qty_MaxLevel;
        public double Qty_MaxOrder;
    }
}
