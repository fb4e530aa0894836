/*
 * Which counter a time update touches: maintenance time, cycles or second cycles.
 */
namespace LanraRel.Records.Customers
{
    public enum TypeofTimeUpdate { Maintenance, Cycles, Cycles2 };
}
