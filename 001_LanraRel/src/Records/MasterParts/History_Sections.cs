/*
 * History areas from WorkOrders (0) to LineService (5).
 */
namespace LanraRel.Records.MasterParts
{
    public enum History_Sections { WorkOrders, RepairOrders, OTC, Stock, General, LineService };
}
