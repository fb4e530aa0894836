/*
 * Names six list kinds, OutsideRepair through WO_MiscCharges, numbered 0 to 5.
 */
namespace LanraRel.Records.ActionItems
{
    public enum ListTypes { OutsideRepair, Discrepancy, CorrectiveActions,RO_Remarks,WO_ItemNotes,WO_MiscCharges }
}
