/*
 * Fuel stock movement kinds, explicitly numbered 0 to 9 as source-to-destination pairs.
 */
namespace LanraRel.Records.Fuel
{
    public enum InventoryAddType {ToTank=0,TankToTruck=1,ToTruck=2,TruckToInvoice=3,TruckToTank=4,TruckToTruck=5,InvoiceToTruck=6,
        Defuel_ToTruck=7,Defuel_ToTank=8,FuelCycleTruck=9};
}
