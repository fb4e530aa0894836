/*
 * Declares the shapes used when reading part lists: four progress and completion callbacks, a
 * record of one part's description, supersession, stock, cost and pricing fields, and two enums
 * that pick the file layout and whether one part or a whole batch is processed.
 */
namespace LanraRel.Records.MasterParts.PartsLists
{
    public delegate void UpdateImportStatus(string Status, int OnRecord, int TotalRecords);
    public delegate void AfterPartNumberGet(string PartNumber, int OnRecord, int TotalRecords);
    public delegate void DoneWithSearch();
    public delegate void FoundPartNumber();

    public struct PartListInfo
    {
        public string PartNumber;
        public string Description;
        public string Superseded;
        public double Quantity;
        public string UnitMeasure;
        public string HazardousPart;
        public double Cost;
        public double Retail;
        public string Core;
        public string DiscountCode;
        public string ShelfLife;
        public string OldItemCode;
        public string ReplaceByItemCode;
        public string Notes;
        public string Supplier;
        public double ListPrice;
        public double DealerPercent;
    }

    /// <summary>
    /// The first member is 0, so an unset value of this enum selects it rather than Generic.
    /// </summary>
    public enum PartsFile_SupportedFiles
    {
        Cessna,
        Generic,
    }

    public enum PartsFile_TypeOfAccess
    {
        FindIndividualPart,
        BatchUpdate,
    }
}
