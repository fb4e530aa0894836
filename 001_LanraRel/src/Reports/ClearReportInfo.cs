/*
 * Resets the ReportInfo fields it names to empty or default values, selects the no-logo header and
 * hides the report info.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using LanraRel.Customize.Reports;

namespace LanraRel.Reports
{
	/// <summary>
	/// Summary description for ClearReportInfo.
	/// </summary>
	public class ClearReportInfo
	{
		#region "Constructors"
		public ClearReportInfo()
		{
		}
		#endregion

		#region "Methods"
		public static void ClearInfo(ref ReportInfo i)
		{
			// The argument is passed by ref, so if ReportInfo is a struct the caller's own copy is
			// reset.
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
		}
		#endregion
	}
}
