/*
 * Tax timing steps numbered 2, 4 and 6, so the default 0 matches none.
 */
namespace LanraRel.Records.Fuel
{
    public enum Tax_WhenToCalculate {Before_Calc_Discounts=2,Before_Calc_SalesTax=4,After_Calc_SalesTax=6}
}
