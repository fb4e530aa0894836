/*
 * Pairs a time-clock code entry outcome with an ID. The default outcome is Undefined, the zero
 * member.
 */
namespace LanraRel.Records.TimeClock
{
    public enum EnumEnterCodeResult
    {
        Undefined,
        InvalidCode,
        LoggedIn,
        LoggedOut,
        GeneralAccount,
    }

    public struct TimeClock_Results
    {
        public EnumEnterCodeResult Results;
        public long ID;
    }


    public enum Enum_SortBy
    { 
        Date,
        Employee,
    }
}
