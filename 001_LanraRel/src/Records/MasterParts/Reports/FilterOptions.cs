/*
 * Carries report filter choices: each filter has a boolean switch beside its value, location and
 * part-number ranges have From and To bounds, and free-text advanced filter and sort strings sit
 * alongside. Cancel and ExportRawData are plain flags stored with the rest.
 */
namespace LanraRel.Records.MasterParts.Reports
{
    public struct FilterOptions
    {
        public bool UseStockFilter;
        public double StockQty;
        public bool UseUsageFilter;
        public double UsageQty;
        public bool UsePartType;
        public string PartType;
        public bool UseLocation;
        public string Location_From;
        public string Location_To;
        public bool UsePartNumber;
        public string PartNumber_From;
        public string PartNumber_To;
        public bool UseSupplier;
        public string Supplier;
        public bool UseSort;
        public string SortOrder;
        public string AdvancedFilter;
        public string AdvancedSort;
        public bool ShowAllOwners;
        public bool Cancel;
        public bool ExportRawData;
    }
}
