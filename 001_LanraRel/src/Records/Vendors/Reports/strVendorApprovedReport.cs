/*
 * Holds options for a vendor approval report: a name, export and continue flags, category
 * switches, a filter list and an expiry string.
 */
namespace LanraRel.Records.Vendors.Reports
{
   public struct strVendorApprovedReport
    {
        public string ReportName;
       public bool Export;
       public bool Continue;
       public bool OSR;
       public bool Approved;
       public bool NotApproved;
       public bool ShowNotes;
       public bool Tools;
       public string FilterList;
       public string ApprovalExpires;
    }
}
