/*
 * Declares three parameterless callbacks for back-order, deletion and core updates.
 */
using LanraRel.Records.MasterParts;
using LanraRel.Records.PO.Parts;
namespace LanraRel.Records.OTC
{
    public delegate void UpdatingBackOrders();
    public delegate void DeletedOTCBackOrder();
    public delegate void UpdatingCores();
}
