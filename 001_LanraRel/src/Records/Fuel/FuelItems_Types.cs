/*
 * Fuel item kinds with explicit grouped values 1–2, 10–12 and 20; Undefined 0 is the default.
 */
namespace LanraRel.Records.Fuel
{
    public enum FuelItems_Types
    {
        Undefined = 0,
        Fuel_OnTruck = 1,
        Fuel_Tank = 2,
        MParts = 10,
        Set_Price = 11,
        NonSet_Price = 12,
        Defuel = 20
    } 
}
