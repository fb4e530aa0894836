/*
 * Part request details: part, stock on hand, requested and on-PO quantities, date needed as text
 * and requester.
 */
namespace LanraRel.Records.MasterParts
{
    public struct StrctRequestInfo
    {
        public string PartNumber;
        public string Description;

        public double Qty_Stock;

        public double Qty_Request;
        public double Qty_OnPOs;
        public string DateNeeded;
        public string RequestedBy;

    }
}
