/*
 * Declares a callback that reports progress by part number, current record and total.
 */
namespace LanraRel.Records.MasterParts.Obbero
{
    public delegate void UpdateStatus(string PartNumber, int OnRecord, int TotalRecords);
}
