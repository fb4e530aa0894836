/*
 * Resets a destination-info record to blank values: each text field becomes an empty string, each
 * number zero and each flag false, including the fields of its nested inspection info.
 */
namespace LanraRel.Records.PO.Parts
{
    public class ClearDestinationInfo
    {
        public ClearDestinationInfo()
        {
        }
        /// <summary>
        /// Takes the record by ref so the reset lands on the caller's variable; the nested
        /// inspectInfo object itself is kept, and only its members are overwritten.
        /// </summary>
        public static void Clear(ref DestinationInfo i)
        {
            i.Condition = "";
            i.Cost = 0;
            i.ID_PO_Overview = 0;
            i.ID_PO_Parts = 0;
            i.LocationID = "";
            i.IsIndivInspection = false;
            i.CompanyName = "";
            i.PONumber = "";
            i.PartLocation = "";
            i.PartNumber = "";
            i.PartDescription = "";
            i.PrintLabels = false;
            i.RetailPrice = 0;
            i.Shipping_Ea = 0;
            i.IsSerialized = false;
            i.SerialNumber = "";
            i.inspectInfo.ApprovedBy = "";
            i.inspectInfo.DateReceived = "";
            i.inspectInfo.Initials = "";
            i.inspectInfo.Invoice = "";
            i.inspectInfo.Lot = "";
            i.inspectInfo.PurchaseOrder = "";
            i.inspectInfo.ShelfLife = "";
            i.inspectInfo.Vendor = "";
            i.inspectInfo.WarrantyExpires = "";
            i.QtyPerLabel = 0;
            i.ControlNo = "";
            i.OptionalInfo = "";
        }
    }
}
