//Customer Info on ads
namespace LanraRel.Records.Customers.Reports
{
    /// <summary>
    /// Kinds of upcoming item to report, from Annual (0) to ModelOnly (9).
    /// </summary>
    public enum Upcoming_Type
    {
        Annual, ELT, Corrosion, O2, Far411, Far413,RegistrationDue,MasterListOnly,MakeOnly,ModelOnly
    }

    /// <summary>
    /// Query and result holder for upcoming AD reports: aircraft filters, Next_ limits in days,
    /// hours, cycles and landings, continue and export flags, a has-info flag and filter text.
    /// </summary>
    public struct strUpcoming_Ads
    {
        public string AD_Name;
        public string AD_Number;
        public string AC_Make;
        public string AC_Model;
        public string AC_NNumber;

        public double Next_Days;
        public double Next_Hrs;
        public double Next_Cycles;
        public double Next_Landings;
        public bool Continue;
        public bool Export;
        public bool HasInfo;
        public string Text_Filters;
    }

    /// <summary>
    /// Same shape as strUpcoming_Ads, keyed by appliance name, make, model and part number, plus
    /// the aircraft year as an int.
    /// </summary>
    public struct strUpcoming_Appliances
    {
        public string Appliance_Name;
        public string Appliance_Make;
        public string Appliance_Model;
        public string Appliance_PartNumber;
        public string AC_Make;
        public string AC_Model;

        public string AC_NNumber;
        public int AC_Year;

        public double Next_Days;
        public double Next_Hrs;
        public double Next_Cycles;
        public double Next_Landings;
        public bool Continue;
        public bool Export;
        public bool HasInfo;
        public string Text_Filters;
    }

    /// <summary>
    /// Fleet-wide version; Next_Days here is an int while hours, cycles and landings stay double,
    /// and it adds a registration number, sort text and a fleet-only flag.
    /// </summary>
    public struct strUpcoming_Maintenance_All
    {
        public int Next_Days;
        public double Next_Hrs;
        public double Next_Cycles;
        public double Next_Landings;
        public string RegNumber;
        public string SortBy;
        public bool FleetOnly;
        public string Text_Filters;
        public bool Export;
        public bool Continue;
        public bool HasInfo;
    }

}
