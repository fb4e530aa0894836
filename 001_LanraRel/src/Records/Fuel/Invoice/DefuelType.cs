/*
 * Defuel targets; 7 and 8 equal InventoryAddType's Defuel_ToTruck and Defuel_ToTank values.
 */
namespace LanraRel.Records.Fuel.Invoice
{
    public enum DefuelType { ToTruck = 7, ToFarm = 8 };
}
