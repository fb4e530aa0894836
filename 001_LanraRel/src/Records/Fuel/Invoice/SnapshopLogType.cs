/*
 * Log kinds Detail, Summary and Raw, numbered 0 to 2; Detail is the default.
 */
namespace LanraRel.Records.Fuel.Invoice
{
    public enum SnapshopLogType { Detail, Summary, Raw };
}
