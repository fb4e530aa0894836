/*
 * Four fuel discount bases: off retail, over cost, and cents per gallon for each.
 */
namespace LanraRel.Records.Customers
{
    public enum Fuel_DiscountType { OffRetail, OverCost, CentsOffGallon, CentsOverCostGallon };
}
