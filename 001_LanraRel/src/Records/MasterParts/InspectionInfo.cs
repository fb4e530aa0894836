/*
 * Holds receiving inspection details as text: date, vendor, invoice, PO, lot, shelf life, warranty
 * expiry, approver and initials.
 */
namespace LanraRel.Records.MasterParts
{
    public struct InspectionInfo
    {
        public string DateReceived;
        public string Vendor;
        public string Invoice;
        public string PurchaseOrder;
        public string Lot;
        public string ShelfLife;
        public string WarrantyExpires;
        public string ApprovedBy;
        public string Initials;

    }
}
