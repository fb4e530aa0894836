/*
 * Order header of location, PO number, notes and freight ID with one part info value.
 */
namespace LanraRel.Records.MasterParts.Obbero
{
    public struct Obbero_Order
    {
        public string LocationID;
        public string PO_Number;
        public string Notes;
        public string FreightID;
        public Obbero_PartInfo PartInfo;
    }
}
