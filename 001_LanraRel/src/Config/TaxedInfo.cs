/*
 * Carries tax settings: a taxable flag, method text, and flat, above, below and break rates.
 */
namespace LanraRel.Config
{
    public struct TaxedInfo
    {
        public bool Taxable;
        public string TaxMethod;
        public double TaxRate;
        public double TaxRate_Above;
        public double TaxRate_Below;
        public double TaxRate_Break;
    }
}
