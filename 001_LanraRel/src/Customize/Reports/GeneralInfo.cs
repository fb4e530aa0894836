/*
 * Static helpers that read report settings from the database by report name and turn the stored
 * values into enums or field names. Each lookup opens its own connection, runs one stored
 * procedure through ExecuteScalar, then closes and disposes the connection before mapping the
 * scalar result. GetHeaderChoice depends on GetPageHeader to turn its integer into a header
 * choice. No state is shared between calls.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Data;
using LanraRel.Customize;
using LanraRel.Customize.Fields;

namespace LanraRel.Customize.Reports
{
	public class GeneralInfo
	{
		public GeneralInfo()
		{
		}
		/// <summary>
		/// Get the Type of a Reports (Form, Table, Report).
		/// </summary>
		public static Records.EBis_Sections GetReportType(string ConnectionString, string ReportName)
		{
			// Only an empty name is refused, and before any connection opens; a null name passes
			// this check and goes on to the query.
			if (ReportName == "")
			{
				throw new System.ApplicationException("rpt101");
			}
			SqlConnection con = new SqlConnection(ConnectionString);
			con.Open();
			SqlCommand command = new SqlCommand();
			command.Connection = con;
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "CustomReports_GetReportType";
			// The parameter is sized at 25 characters, so a longer report name is cut to that
			// length when it is sent.
			command.Parameters.Add("@report_name", SqlDbType.NVarChar, 25, "report_name");
			command.Parameters["@report_name"].Value = ReportName;
			// Convert.ToString turns a null result from a missing row into an empty string, which
			// is then passed to GetEnum.
			string result = System.Convert.ToString(command.ExecuteScalar());
			con.Close();
			con.Dispose();
			return CustomFields_GetEnum_FromForWhat.GetEnum(result);
		}
		/// <summary>
		/// Get the PrimaryKey of a specified Report (Form, Table, Report).
		/// </summary>
		public static long GetReportsPrimaryKey(string ConnectionString, string ReportName)
		{
			SqlConnection con = new SqlConnection(ConnectionString);
			con.Open();
			SqlCommand command = new SqlCommand();
			command.Connection = con;
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "CustomReports_GetReportID";
			command.Parameters.Add("@report_name", SqlDbType.NVarChar, 25, "report_name");
			command.Parameters["@report_name"].Value = ReportName;
			// A missing row makes ExecuteScalar return null, and Convert.ToInt64 maps that to 0; a
			// database NULL value would throw instead.
			long result = System.Convert.ToInt64(command.ExecuteScalar());
			con.Close();
			con.Dispose();
			return result;
		}
		/// <summary>
		/// Get the Page Header Choice of a specified Report (Form, Table, Report).
		/// </summary>
		public static PageHeaderChoice GetHeaderChoice(string ConnectionString, string ReportName)
		{
			SqlConnection con = new SqlConnection(ConnectionString);
			con.Open();
			SqlCommand command = new SqlCommand();
			command.Connection = con;
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "CustomReports_GetReportHeader";
			command.Parameters.Add("@report_name", SqlDbType.NVarChar, 25, "report_name");
			command.Parameters["@report_name"].Value = ReportName;
			// The header code comes back as an integer; a missing row gives 0, which GetPageHeader
			// maps to NoLogo.
			int result = System.Convert.ToInt32(command.ExecuteScalar());
			con.Close();
			con.Dispose();

			return GetPageHeader(result);
		}
        /// <summary>
        /// Get the PageHeaderChoice from an int value.
        /// </summary>
        public static PageHeaderChoice GetPageHeader(int i)
        {
            // Only 2, 3 and 4 select a logo. For example, 3 gives LongLogo, while 0, 1, 5 or any
            // negative value all fall through to NoLogo.
            switch (i)
            {
                case 2:
                    return PageHeaderChoice.SquareLogo;
                case 3:
                    return PageHeaderChoice.LongLogo;
                case 4:
                    return PageHeaderChoice.SuperLongLogo;
                default:
                    return PageHeaderChoice.NoLogo;
            }
        }
		/// <summary>
		/// Get the Real Field Name 
		/// </summary>
		public static string GetRealFieldDef(string ConnectionString, string ReportName, string FieldLabel)
		{
			SqlConnection con = new SqlConnection(ConnectionString);
			con.Open();
			SqlCommand command = new SqlCommand();
			command.Connection = con;
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "CustomReports_GetRealFieldDef";
			command.Parameters.Add("@report_name", SqlDbType.NVarChar, 25, "report_name");
			command.Parameters["@report_name"].Value = ReportName;
			// Field labels are sized at 50 characters, double the report name limit.
			command.Parameters.Add("@field_label", SqlDbType.NVarChar, 50, "field_label");
			command.Parameters["@field_label"].Value = FieldLabel;
			string result = System.Convert.ToString(command.ExecuteScalar());
			con.Close();
			con.Dispose();

			return result;
		}
		/// <summary>
		/// Get the Real Field Name for special Filters
		/// </summary>
		public static string GetRealField_SpecialFilter(Records.EBis_Sections section, string FieldName)
		{
			// Only two sections have special names, with a fixed label for each. For example,
			// MasterVendors with "Total Amount Spent" gives "amountspent". Any other label or
			// section gives an empty string, never null.
			switch (section)
			{
				case Records.EBis_Sections.MasterVendors: 
					if (FieldName == "Total Amount Spent")
					{
						return "amountspent";
					}
					return "";
				case Records.EBis_Sections.CustomReports_MasterParts_General: 
					if (FieldName == "Stock Qty")
					{
						return "stock";
					}
					if (FieldName == "Stock Qty (Others)")
					{
						return "stock_others";
					}
					return "";
				default:
					return "";
			}
		}
		/// <summary>
		/// Tests a statement by really running it against the database, so any changes it makes are
		/// carried out.
		/// </summary>
		public static bool IsStatementValid(string ConnectionString, string SqlStatement)
		{
			//Open a new Connection
			bool result = false;
			SqlConnection con = new SqlConnection(ConnectionString);
			con.Open();
			//Open a new Command;
			SqlCommand command = new SqlCommand(SqlStatement, con);
			//Execute the Command
			try
			{
				command.ExecuteScalar();
				result = true;
			}
			catch (SqlException)
			{
				// Only SqlException marks the statement as invalid; any other exception leaves the
				// method unhandled.
				result = false;
			}
			//DB Clean Up
			con.Close();
			con.Dispose();
			//Return true or false if the Statement is Valid
			return result;
		}
	}
}
