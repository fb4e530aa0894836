/*
 * Holds one vendor pricing row for a part: vendor, contact, phone, logged date, notes, price,
 * quantity, core charge, condition and lead time.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


namespace LanraRel.Records.Import
{
    public struct VendorPricing
    {
        public string PartNumber;
       
        public string Vendor;
        public string Contact;
        public string PhoneNumber;
        /// <summary>
        /// The logged date is kept as text.
        /// </summary>
        public string DateLogged;
        public string Notes;
        public double Price;
        public double Qty;
        public double CoreCharge;
        public string Condition;
        public string LeadTime;
    }
}
