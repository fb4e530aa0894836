/*
 * Core list grouping choices; All is first, so it is the default 0.
 */
namespace LanraRel.Records.Cores
{
    public enum CoreList_Type { All, PartNumber, Vendor, Customer, WorkOrder, RepairOrder };
}
