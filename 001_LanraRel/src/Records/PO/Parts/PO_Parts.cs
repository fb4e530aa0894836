/*
 * Describes where received purchase-order parts go and how their labels print. It declares an enum
 * of six destination kinds, a record that gathers the part, pricing, currency, shipping and
 * inspection data for one destination, and callbacks for added destinations, single-label printing
 * and auto-reorder progress.
 */
using LanraRel.Records.MasterParts;
namespace LanraRel.Records.PO.Parts
{
    /// <summary>
    /// Stock is 0, so an unset DestinationType means Stock.
    /// </summary>
    public enum DestinationType
    {
        Stock,
        Stock_Owner,
        OTC_Invoice,
        WorkOrder,
        RepairOrder,
        Shop,
    }

    public struct DestinationInfo
    {
        public long ID_PO_Overview;
        public long ID_PO_Parts;

        public string PartNumber;
        public string PartDescription;
        public string PartLocation;
        public string LocationID;
        public string CompanyName;
        public string PONumber;
        /// <summary>
        /// QtyPerLabel, RetailPrice, Cost and Shipping_Ea are doubles that default to zero. Nothing
        /// in this record checks their range.
        /// </summary>
        public double QtyPerLabel;
        public string ControlNo;
        public string OptionalInfo;
        public string CurrencyName;
        public string DateOrdered;
        public string Default_CurrencyName;

        public double RetailPrice;
        public double Cost;

        public double Shipping_Ea;

        public bool PrintLabels;

        public bool IsIndivInspection;
        public bool IsSerialized;
        public string SerialNumber;
        public string Condition;
        public InspectionInfo inspectInfo;
    }

    public delegate void AddedToDestination();
    public delegate void AddedPartAndDestinations();
    public delegate void AddedWORO(long WO_Overview_ID);
    /// <summary>
    /// Takes every label field as a separate positional argument: twelve strings and one double,
    /// QtyOnLabel. A handler must match this exact order, because swapped string arguments still
    /// compile.
    /// </summary>
    public delegate void PrintSingleLabel(string PartNumber,
                                     string Description,
                                     string SerialNumber,
                                     string PO,
                                     string Lot,
                                     string Location,
                                     string Shelf_Life,
                                     string Destination,
                                     string DestinationNumber,
                                     string ControlNo_Mandatory,
                                     string OptionalInfo,
                                     double QtyOnLabel,
                                     string Condition);
   
    

    public delegate void AutoReorder_Done();
    public delegate void AutoReorder_GettingListOfParts();
    public delegate void AutoReorder_OnPartNumber(string PartNumber);
    public delegate void AutoReorder_OnVendor(string VendorName);
}
