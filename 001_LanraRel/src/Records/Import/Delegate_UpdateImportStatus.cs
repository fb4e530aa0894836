/*
 * Import progress callback: a status text, the current count and the total.
 */
namespace LanraRel.Records.Import
{
    public delegate void UpdateImportStatus(string Info, int Count, int TotalCount);
}
