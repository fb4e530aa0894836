/*
 * Lists three invoice layouts; SortByStatus is 0, so it is the default.
 */
namespace LanraRel.Records.WO.Reports
{
    public enum InvoiceStyle
    {
        SortByStatus,
        NoGrouping,
        Default
    }
};
