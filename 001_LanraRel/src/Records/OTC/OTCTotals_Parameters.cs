/*
 * Holds report parameters: an optional date range given as strings, and a choice between all
 * sellers and one named seller.
 */
namespace LanraRel.Records.OTC
{
    public struct OTCTotals_Parameters
    {
        public bool UseDateRange;
        public string StartDate;
        public string EndDate;
        public bool DoAllSellers;
        public string IndividualSellerName;
    }
}
