/*
 * Holds one imported inventory part: identity, core and hazard charges, pricing, supplier and
 * vendor, stock levels and location, condition and quantity, shelf life, serial and lot,
 * inspection data, weight and label details, alternates, and update-mode switches.
 */
using System;
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct Inventory
    {
        public string PartNumber;
        public string PartNumber_Manufacturer;
        public string Description;
        public bool IsSerial;
        public string Type;
        public string Family;

        /// <summary>
        /// Core fields come as a notes, use-flag and charge group; Core_Qty sits lower with the
        /// stock levels.
        /// </summary>
        public string Core_Notes;
        public bool Core_Use;
        public double Core_Charge;

        public string Notes;

        public bool Hazard_Use;
        public string Hazard_Notes;
        public double Hazard_Fee;

        public double Cost;

        public double Retail;
        public double ListPrice;

        public bool Retail_AlwaysUse;

        public string DiscountCode;
        public double Dealer_Percentage;

        public string Supplier;
        public string SupersededPart;
        public string UnitMeasure;

        public string Vendor;
        /// <summary>
        /// Stock level and order quantities are doubles, so fractional quantities fit.
        /// </summary>
        public double Min_Level;
        public double Max_Level;
        public double Min_Order;
        public double Max_Order;
        public double Core_Qty;
        public string Location;

        public bool Auto_Reorder;

        public string PartCondition;
        public double Qty;
        public string CustomerOwner;

        /// <summary>
        /// ShelfLife and the inspection date are kept as text, not DateTime.
        /// </summary>
        public string ShelfLife;
        public string Serial;
        public string Lot;

        public string Inspect_Vendor;
        public string Inspect_PO;
        public string Inspect_Date;

        public string ModelNo;
        public double Weight;
        public string Weight_Unit;

        public string Notes_Alert;
        public double QtyPerLabel;
        public string Alt_PartNumber;
        public string Alt_PartNumber2;
        public string Alt_Supplier;

        /// <summary>
        /// Two update-mode switches, both false in a default value.
        /// </summary>
        public bool OnlyUpdateExistingParts;
        public bool OnlyUpdateInfoIfNewPart;
        public string LocationID;
    }
}
