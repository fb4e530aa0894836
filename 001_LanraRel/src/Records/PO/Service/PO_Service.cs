/*
 * Declares three callbacks; one passes an overview ID and an estimate ID together.
 */
namespace LanraRel.Records.PO.Service
{
    public delegate void ArrivedDestination();
    public delegate void RefreshWORO(long WO_Overview_ID, long WO_Estimate_ID);
    public delegate void AddedServiceRecord();
}
