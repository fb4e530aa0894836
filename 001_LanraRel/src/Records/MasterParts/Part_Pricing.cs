/*
 * Cost and retail price; DidExist defaults to false, the prices to zero.
 */
namespace LanraRel.Records.MasterParts
{
    public struct Part_Pricing
    {
        public double Cost;
        public double RetailPrice;
        public bool DidExist;
    }
}
