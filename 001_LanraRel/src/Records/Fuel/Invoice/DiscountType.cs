/*
 * Invoice discount bases, off retail, over cost, or per gallon, numbered 0 to 3.
 */
namespace LanraRel.Records.Fuel.Invoice
{
    public enum DiscountType {Off_Retail,Over_Cost,Cents_Off_Gallon,Cents_OverCost_Gallon};
}
