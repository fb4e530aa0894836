/*
 * Core list status filter; All is last, value 3, after Open, Sent and Credited.
 */
namespace LanraRel.Records.Cores
{
    public enum CoreList_Status { Open, Sent, Credited, All };
}
