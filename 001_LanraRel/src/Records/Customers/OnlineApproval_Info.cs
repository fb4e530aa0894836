/*
 * Holds one username and password pair as plain strings.
 */
namespace LanraRel.Records.Customers
{
    public struct OnlineApproval_Info
    {
        public string Username;
        public string Password;
    }
}
