/*
 * Holds purchase-order totals parameters, with separate processed and created date-range switches,
 * a department choice and a Parts/Service/Both selector, and lists the outcomes of adding to a
 * destination.
 */
namespace LanraRel.Records.PO
{
    public enum POTotals_ForWhat
    {
        Parts,
        Service,
        Both,
    }

    public struct POTotals_Parameters
    {
        public bool UseDateRange_Processed;
        public bool UseDateRange_Created;
        public string StartDate;
        public string EndDate;
        public bool DoAllDepartment;
        public string IndividualDepartmentName;
        /// <summary>
        /// A default instance selects Parts, which is the zero member.
        /// </summary>
        public POTotals_ForWhat forWhat;
        public string VendorName;
    }

    public enum SimpleAddDestination_Info
    {
        Success,
        InvalidPONumber,
        PONotOpen,
        Error,
    }
}
