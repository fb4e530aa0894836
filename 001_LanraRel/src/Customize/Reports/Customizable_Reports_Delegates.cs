/*
 * Callback shapes for adding, deleting and renaming report fields (old label first) and for
 * refresh.
 */
namespace LanraRel.Customize.Reports
{
    public delegate void AddedField(string fieldlabel);
    public delegate void DeletedField(string fieldlabel);
    public delegate void RenamedField(string oldlabel, string newlabel);
    public delegate void DidRefresh();
}
