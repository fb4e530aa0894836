/*
 * Callback shapes for a record update, keyed by numeric ID or by string.
 */
namespace LanraRel.Customize.Fields
{
    public delegate void UpdatedRecord(long ID);
    public delegate void UpdatedRecord_String(string val);
}
