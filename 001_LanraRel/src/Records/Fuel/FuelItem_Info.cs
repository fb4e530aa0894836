/*
 * Describes one fuel item: identity, type, cost and retail, unit, tax flag, truck and tank IDs,
 * stock quantity, and last readings for up to two meters.
 */
using System;

namespace LanraRel.Records.Fuel
{
    public struct FuelItem_Info
    {
        public int ItemID;
        public string Name;
        public string Description;
        public FuelItems_Types Type;
        public double Cost;
        public double Retail;
        public bool IsDefuelItem;
        public string Unit;
        public bool Taxable;
        public int Truck_ID;
        public int Tank_ID;
        public double QtyInStock;

        public double LastMeter1;
        public double LastMeter2;
        public bool Fuel_HasTwoMeters;
    }
}
