/*
 * Insert callback that passes the new ID and its part number.
 */
namespace LanraRel.Records.MasterParts
{
    public delegate void InsertedRecord_MoreInfo(long id, string partnumber);
}
