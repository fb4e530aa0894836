/*
 * Picks time add, cycle add or none; TimeAdd is value 0, the default.
 */
namespace LanraRel.Customize.Fields
{
    public enum AircraftMaintenanceType { TimeAdd, CycleAdd, None };
}
