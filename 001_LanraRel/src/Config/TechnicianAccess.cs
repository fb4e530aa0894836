/*
 * Bundles a user's identity, technician flag, permission switches and hourly rate; its default
 * value has every switch false.
 */
namespace LanraRel.Config
{
    public struct TechnicianAccess
    {
        public string UserName;
        public string Initials;
        public string InspectPassword;
        public bool IsTechnician;

        public bool AllowTimeOverrides;
        public bool ChangeOtherTechs;
        public bool AdminMenu;
        public double RateAnHour;
    }
}
