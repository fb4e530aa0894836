/*
 * Returns a new item ID together with a message text.
 */
namespace LanraRel.Records.Fuel.Invoice
{
    public struct AddItem_Result
    {
        public int NewItemID;
        public string Message;
    }
}
