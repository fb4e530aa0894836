/*
 * Usage sources from WorkOrder (0) to LineService (4), including Archived.
 */
namespace LanraRel.Records.MasterParts
{
    public enum UsageType { WorkOrder, RepairOrder, OTC, Archived, LineService }
}
