/*
 * Describes a customer-owned stock entry: part, customer, serial, condition, location, cost,
 * retail, quantity and location ID, with nested inspection details.
 */
namespace LanraRel.Records.MasterParts
{
    public struct Part_IndividualOwner
    {
        public string PartNumber;
        public string CustomerID;
        public string SerialNumber;
        public string Condition;
        public string Location;
        public double Cost;
        public double Retail;
        public double Quantity;
        public string LocationID;

        public Records.MasterParts.InspectionInfo InspectInfo;   
    }
}
