/*
 * Holds one imported purchase order row: header, vendor, dates and status, plus one part line with
 * condition, quantity, price and serial.
 */
namespace LanraRel.Records.Import
{
    public struct PO
    {
        public string LocationID;

        public bool IsServicePO;
        public string PONumber;
        public string Terms;
        public string ShippingMethod;
        public string TrackingNumber;
        public string Department;

        public string Vendor;
        public string Vendor_Contact;
        public string Notes;

        /// <summary>
        /// Created and completed dates are strings, not DateTime.
        /// </summary>
        public string DateCreated;
        public string DateCompleted;
        public string Status;

        public string PartNumber;
        public string Description;
        public string Condition;
        public double Qty;
        public double PriceEach;
        public string Serial;
        public bool NoI;
    }
}
