/*
 * Declares two printing status callbacks and a three-member VersionType enum whose default is Pro.
 */
namespace LanraRel.Records.WO.Reports
{
    public delegate void UpdatePrintingStatus(string Description);
    public delegate void dlgUpdateProgress(string Label, int OnItem, int TotalItems);

    public enum VersionType
    {
        Pro,
        ProX,
        ProXL,
    }
}
