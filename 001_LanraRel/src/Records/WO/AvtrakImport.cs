/*
 * Declares a progress callback taking a status text, current record and total, plus a struct that
 * bundles report settings.
 */
namespace LanraRel.Records.WO
{
    public delegate void dlgAvTrakImportStatus(string status, int onRecord, int totalRecords);
}
namespace LanraRel.Reports
{
    using LanraRel.Customize.Reports;
    /// <summary>
    /// Being a struct, it is copied on assignment, so changing a copy does not change the original.
    /// </summary>
    public struct ReportInfo
    {
        public string ConnectionString;
        public PageHeaderChoice myType;
        public string CompanyName;
        public int glb_loctype;
        public string LocationID;
        public string ReportName;
        public string RSN;
        public string MainNumber;
        public LanraRel.Config.LogoPrefs logoPrefs;
        public bool ShowInfo;
        public string CompanyName_ForReport;
        public string DateOverride;
    }
}
