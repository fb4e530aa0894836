/*
 * Bundles what a report page needs: the connection string, header choice, company and location
 * details, report naming, logo preferences and display flags. It is a struct, so assigning it
 * copies every field.
 */
using System.Data.SqlClient;
using LanraRel.Records.WO;
using System.Windows.Forms;
using LanraRel.Config;
using LanraRel.Customize.Reports;

namespace LanraRel.Reports
{
    public struct EBisReportInfo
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
        public bool IsMotorCycle;
    }
}
