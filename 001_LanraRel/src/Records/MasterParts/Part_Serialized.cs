/*
 * Same fields as Part_IndividualOwner minus Quantity and LocationID, for one serialized part with
 * inspection details.
 */
namespace LanraRel.Records.MasterParts
{
    public struct Part_Serialized
    {
        public string PartNumber;
        public string CustomerID;
        public string SerialNumber;
        public string Condition;
        public string Location;
        public double Cost;
        public double Retail;

        public Records.MasterParts.InspectionInfo InspectInfo;     
    }
}
