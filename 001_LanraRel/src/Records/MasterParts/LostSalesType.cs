/*
 * Lost sale origins: stock, OTC, work order or repair order.
 */
namespace LanraRel.Records.MasterParts
{
    public enum LostSalesType { Stock, OTC, WorkOrder, RepairOrder };
}
