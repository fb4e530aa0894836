/*
 * Limit choices by make, model or class, numbered 0 to 2.
 */
namespace LanraRel.Records.Kits
{
    public enum LimitEnum
    {
        Makes,
        Models,
        Classes
    }
}
