/*
 * Serial stock history events: added, deleted record or serial number changed.
 */
namespace LanraRel.Records.MasterParts
{
    public enum History_Stock_Serial { AddedSerialRecord, DeletedSerialRecord, ChangedSerialNumber }
}
