/*
 * Stock quantity split into stock and owners' quantities, both doubles.
 */
namespace LanraRel.Records.MasterParts
{
    public struct StockQuantity
    {
        public double Qty_Stock;
        public double Qty_Owners;
    }
}
