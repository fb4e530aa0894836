/*
 * Resets every field it touches on an EBisReportInfo passed by reference to a blank state. Strings
 * become empty, the location type becomes 0 and the page header becomes NoLogo. Logo use is
 * discouraged, and the info display and motorcycle flags are turned off.
 */
namespace LanraRel.Reports
{
    using CalvaTia;
    using LanraRel;

    public class ClearEBisReportInfo
    {
        public ClearEBisReportInfo()
        {
        }

        #region Shared Function

        public static void ClearInfo(
            ref EBisReportInfo i
            )
        {
            i.ConnectionString = "";
            i.DateOverride = "";
            i.myType = LanraRel.Customize.Reports.PageHeaderChoice.NoLogo;
            i.CompanyName = "";
            i.CompanyName_ForReport = "";
            i.glb_loctype = 0;
            i.LocationID = "";
            i.ReportName = "";
            i.RSN = "";
            i.MainNumber = "";
            i.logoPrefs.DoNotUseIfPossible = true;
            i.ShowInfo = false;
			i.IsMotorCycle = false;
        }

        #endregion
    }
}
