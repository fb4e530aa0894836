/*
 * Tax amount kind: Percentage (0, the default) or Fixed (1).
 */
namespace LanraRel.Records.Fuel
{
    public enum Tax_PriceType { Percentage, Fixed }
}
