/*
 * Label print scopes: all, part or location range, supplier, or in stock.
 */
namespace LanraRel.Records.MasterParts
{
    public enum LabelType
    {
        AllParts, Range_PartNum, Range_Location, Specified_Supplier, Only_InStock
    };
}
