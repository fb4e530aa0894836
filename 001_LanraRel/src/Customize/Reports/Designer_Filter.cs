using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Customize.Reports
{
	/// <summary>
	/// The filter conditions (Custom_Reports_Where) of a custom report.
	/// </summary>
	public class Designer_Filter
	{
		private string dbString;
		private string strReportName;
		private DataSet ds;

		public Designer_Filter(string ConnectionString, string ReportName)
		{
			dbString = ConnectionString;
			strReportName = ReportName;
		}

		public void LoadInfo()
		{
			SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM Custom_Reports_Where WHERE fid = @fid", dbString);
			da.SelectCommand.Parameters.Add("@fid", SqlDbType.BigInt).Value = GeneralInfo.GetReportsPrimaryKey(dbString, strReportName);
			ds = new DataSet();
			da.Fill(ds);
			da.Dispose();
		}

		/// <summary>
		/// The conditions of the EBis calculations (is_ebiscalc set), in a table of their own, so
		/// the view's Table holds only those rows.
		/// </summary>
		public DataView ReturnEBisCalculations()
		{
			DataView dv = new DataView(ds.Tables[0], "is_ebiscalc = true", "", DataViewRowState.CurrentRows);
			return new DataView(dv.ToTable());
		}
	}
}
