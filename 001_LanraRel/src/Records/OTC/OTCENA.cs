/*
 * Declares one parameterless callback that signals back-order removal.
 */
namespace LanraRel.Records.OTC
{
    public delegate void RemovingBackOrders();
}
