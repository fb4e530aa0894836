/*
 * Builds customer, aircraft and maintenance reports. Each one fills a SqlCommand with parameters
 * from the caller's values and passes it, with a stored procedure name, to CalvaTia.Data.AccessSP,
 * which returns a DataTable or DataSet. Several reports then wrap that table in a DataView and
 * narrow it with a RowFilter and Sort built in C#. Many reuse another report instead of querying
 * again: the make lists reuse MasterList, the recurring AD views reuse Ads, the appliance views
 * reuse Appliances and the e-mail list reuses UpcomingList. The hours, cycles and landings views
 * first load an Aircraft_Maintenance record to turn a relative amount into an absolute limit,
 * while the ClearStruct methods reset the filter structures that the upcoming reports read.
 */
using System;
using CalvaTia.Records;
namespace LanraRel.Records.Customers.Reports
{
	/// <summary>
	/// This will return many customer reports
	/// </summary>
	public class Reports
	{
		/// <summary>
		/// Holds no state and every report is static, so an instance is never needed to run one.
		/// </summary>
		public Reports()
		{
			
		}
		/// <summary>
		/// This will return the Cylinder History for an Aircraft
		/// </summary>
		/// <param name="ConnectionString">Connection string.</param>
		/// <param name="RegNumber">Registration Number.</param>
		/// <returns>Returns the record of all Cylinder Entries for the Aircraft</returns>
		public static System.Data.DataTable CylinderHistory(string ConnectionString, string RegNumber)
		{
			System.Data.DataTable oTemp;
			// The command carries only parameters; the connection string and procedure name are
			// handed to Table_SP as separate arguments.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// The registration number is declared as a VarChar of at most 50 characters before its
			// value is set by name.
			oCmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);	
			oCmd.Parameters["@nnumber"].Value = RegNumber;
			oTemp = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Aircraft_Cylinder_GetHistory", oCmd);
			// The command is disposed once the table is back, since only the table is returned to
			// the caller.
			oCmd.Dispose();
			oCmd = null;
			return oTemp;
		}
		/// <summary>
		/// This return the dataset used for the Customer Record Screen to display all information about that customer.
		/// Table[0-9] each holds a piece of the record.
		/// </summary>
		/// <param name="ConnectionString">Connection string to the database.</param>
		/// <param name="CustomerName">Name of Customer. This can be blank</param>
		/// <param name="RegNumber">Tail Number. This can be blank.</param>
		/// <returns>A dataset with 10 tables. Each table holds a differnet piece of information about the Customer selected.</returns>
		public static System.Data.DataSet CustomerRecord(string ConnectionString, string CustomerName, string RegNumber)
		{
			// These Add(name, value) calls let each parameter's type follow the .NET type of the
			// string passed, instead of declaring an SQL type and size as BillingSummary does.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@name", CustomerName);
			oCmd.Parameters.Add("@nnumber", RegNumber);
			// DataSet_SP is used rather than Table_SP so that each result set the procedure
			// returns becomes its own table in the set.
			return CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Customers_Report_IndivRecord", oCmd);
		}
		/// <summary>
		/// This will return information about the number of WO, RO, or OTC. 
		/// This also has the option displaying Parts used and group by Work Order or Invoice Number.
		/// </summary>
		/// <param name="ConnectionString">The connection string to the database.</param>
		/// <param name="CustomerName">The name of the customer to get information for. This can be a blank string and the report will pull information for all customers.</param>
		/// <param name="WO">Boolean. If TRUE, then it will include WO:.</param>
		/// <param name="RO">Boolean. If TRUE, then it will include RO:.</param>
		/// <param name="OTC">Boolean. If TRUE, then it will include OTC:.</param>
		/// <param name="StartDate">The start date of the date range you want to look at.</param>
		/// <param name="EndDate">The end date of the date range you want to look at.</param>
		/// <param name="ShowParts">Boolean. IF TRUE, then it will include parts. Doing this, then the billing summary will be grouped by Work Order or Invoice Number.</param>
		/// <param name="Export">Changes Export and Line breaks</param>
		public static System.Data.DataTable BillingSummary(string ConnectionString, string CustomerName, bool WO, bool RO, bool OTC, string StartDate, string EndDate, bool ShowParts, bool Export)
		{
			System.Data.DataTable oReturn;
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			System.DateTime oDate;
			// Each parameter is declared with its SQL type and size first, and its value is
			// assigned afterwards by name.
			oCmd.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime, 8);
			oCmd.Parameters.Add("@end", System.Data.SqlDbType.DateTime, 8);
			oCmd.Parameters.Add("@wo", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@ro", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@otc", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@show_parts", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@for_export", System.Data.SqlDbType.Bit, 1);
			// CustomerName goes into a VarChar(50) parameter as given, blank included.
			oCmd.Parameters["@name"].Value = CustomerName;
			// The start date is parsed with the current culture and sent as a date without its
			// time, so a blank or unparsable StartDate or EndDate throws a FormatException here
			// before any database call is made.
			oDate = System.DateTime.Parse(StartDate);
			oCmd.Parameters["@start"].Value = oDate.Date;
			// EndDate is read the same way as StartDate, so both bounds reach the procedure as
			// dates whatever culture the caller typed them in.
			oCmd.Parameters["@end"].Value = System.DateTime.Parse(EndDate).Date;
			// The four flags are sent as bits, so true becomes 1 and false becomes 0.
			oCmd.Parameters["@wo"].Value = WO;
			oCmd.Parameters["@ro"].Value = RO;
			oCmd.Parameters["@otc"].Value = OTC;
			oCmd.Parameters["@show_parts"].Value = ShowParts;
			oCmd.Parameters["@for_export"].Value = Export;
			oReturn = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_BillingInfoReport", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return oReturn;
		}
		/// <summary>
		/// This returns a complete list of all Aircraft for a Customer with all maintenance information. 
		/// May take awhile to complete and is REALLY BIG.
		/// </summary>
		/// <param name="ConnectionString">Connection string to the database.</param>
		/// <param name="ID_Customer">The ID of the customer.</param>
		/// <returns>Returns a large datatable. Use TablesToExcel to export to excel.</returns>
		public static System.Data.DataTable All_Aircraft_Maintenance_ForCustomer(string ConnectionString, long ID_Customer)
		{
			// The customer id is added by value with no declared type; the _v2 report below
			// declares it as BigInt and calls a separate procedure.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@id", ID_Customer);
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_AllACMaintForCustomer", oCmd);
		}
		/// <summary>
		/// This returns a complete list of all Aircraft for a Customer with all maintenance information. 
		/// May take awhile to complete and is REALLY BIG.
		/// </summary>
		/// <param name="ConnectionString">Connection string to the database.</param>
		/// <param name="ID_Customer">The ID of the customer.</param>
		/// <returns>Returns a large datatable. Use TablesToExcel to export to excel.</returns>
		public static System.Data.DataTable All_Aircraft_Maintenance_ForCustomer_v2(string ConnectionString, long ID_Customer)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// BigInt is the SQL type that matches a C# long, so any ID_Customer value fits.
			oCmd.Parameters.Add("@customer_id", System.Data.SqlDbType.BigInt, 8);
			oCmd.Parameters["@customer_id"].Value = ID_Customer;
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_AllACMaintForCustomer_v2", oCmd);
		}
		/// <summary>
		/// This will return all Work Orders, RO, or OTC by aircraft class and/or between some dates.
		/// </summary>
		/// <param name="ConnectionString">Connection string to the database.</param>
		/// <param name="Loc_id">The location for which you want to pull from.</param>
		/// <param name="Class">The aircraft class.</param>
		/// <param name="Start_date">The start date, use blank string if you want to ignore this field.</param>
		/// <param name="End_date">The end date, use blank string if you want to ignore this field.</param>
		/// <returns>Returns records that match the Class between the date range for the location.</returns>
		public static System.Data.DataTable WorkOrders_ByClass(string ConnectionString, string Loc_id, string Class, string Start_date, string End_date)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@class", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@start_date", System.Data.SqlDbType.DateTime, 8);
			oCmd.Parameters.Add("@end_date", System.Data.SqlDbType.DateTime, 8);
			oCmd.Parameters["@loc_id"].Value = Loc_id;
			oCmd.Parameters["@class"].Value = Class;
			// An empty string, or anything IsDate rejects, becomes DBNull, so the procedure gets
			// no start bound instead of a bad value; for example "" and "soon" both send NULL.
			if (Start_date == "" || !CalvaTia.Text.TextFuncs.IsDate(Start_date))
			{
				oCmd.Parameters["@start_date"].Value = System.DBNull.Value;
			}
			else
			{
				// A string that passed IsDate is assigned as text, and the parameter's DateTime
				// type governs how it is sent.
				oCmd.Parameters["@start_date"].Value = Start_date;
			}
			// The end bound is checked on its own, so one bound can be open while the other is
			// set.
			if (End_date == "" || !CalvaTia.Text.TextFuncs.IsDate(End_date))
			{
				oCmd.Parameters["@end_date"].Value = System.DBNull.Value;
			}
			else
			{
				oCmd.Parameters["@end_date"].Value = End_date;
			}
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_BYACCLASS", oCmd);
		}
		public static System.Data.DataTable MasterList(string ConnectionString)
		{
			// No parameters are added, so the procedure runs with an empty parameter list.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_MasterList", oCmd);
		}
		public static System.Data.DataSet Aircraft_ForCustomer(string ConnectionString, long CustomerID)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			System.Data.DataSet dsTemp;
			// The customer id is added by value, with no declared SQL type.
			oCmd.Parameters.Add("@customer_id", CustomerID);
			dsTemp = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Customers_ExportAircraft", oCmd);
			// The set and its first five tables are renamed so callers can reach them by name; the
			// procedure must return at least five result sets, or the Tables index throws.
			dsTemp.DataSetName = "AircraftInfo";
			dsTemp.Tables[0].TableName = "Aircraft";
			dsTemp.Tables[1].TableName = "Aircraft_Maint";
			dsTemp.Tables[2].TableName = "Aircraft_Ads";
			dsTemp.Tables[3].TableName = "Aircraft_Appliances";
			dsTemp.Tables[4].TableName = "Aircraft_Cylinder";
			return dsTemp;
		}
		public static System.Data.DataTable MasterList_JustCustomerInfo(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_MasterList_JustCustomers", oCmd);
		}
		public static System.Data.DataView MasterList_Make(string ConnectionString)
		{
			// Fetches the full master list and sorts a view over it in memory, by make and then by
			// name, with no second query.
			System.Data.DataTable oTemp = MasterList(ConnectionString);
			System.Data.DataView oView = new System.Data.DataView(oTemp);
			oView.Sort = "make ASC, name ASC";
			return oView;
		}
		public static System.Data.DataView MasterList_SpecifiedMake(string ConnectionString, string Make)
		{
			System.Data.DataTable oTemp = MasterList(ConnectionString);
			System.Data.DataView oView = new System.Data.DataView(oTemp);
			// Single quotes in the make are doubled so the value stays one literal in the filter
			// expression; without this, a make containing an apostrophe would end the literal
			// early.
			oView.RowFilter = "make = '" + Make.Replace("'", "''") + "'";
			// Matches are sorted by name only, since every row shown has the same make.
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataView UpcomingList(string ConnectionString, Upcoming_Type type, int DaysAhead)
		{
			// The cut-off is today plus DaysAhead, written in the current culture's short date
			// form. For DaysAhead 30 the view keeps rows due on or before the date thirty days
			// from now, overdue ones included; a negative value moves the cut-off into the past.
			string Sdate = System.DateTime.Now.AddDays(DaysAhead).ToShortDateString();
			string Filter = "";
			string Sort = "";
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// The procedure gets no parameters, so all narrowing happens in the view below.
			System.Data.DataTable oTemp = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_UpcomingList", oCmd);
			System.Data.DataView oView = new System.Data.DataView(oTemp);
			// Each type picks the due-date column to compare with the cut-off, and sorts by that
			// column, then by customer name, then by registration number.
			switch (type)
			{
				case Upcoming_Type.Annual:
					Filter = "next_annual <= '" + Sdate + "'";
					Sort = "next_annual ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.RegistrationDue:
					Filter = "reg_expires <= '" + Sdate + "'";
					Sort = "reg_expires ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.Corrosion:
					Filter = "next_corr <= '" + Sdate + "'";
					Sort = "next_corr ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.ELT:
					Filter = "next_elt <= '" + Sdate + "'";
					Sort = "next_elt ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.O2:
					Filter = "next_o2 <= '" + Sdate + "'";
					Sort = "next_o2 ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.Far411:
					Filter = "next_f411 <= '" + Sdate + "'";
					Sort = "next_f411 ASC, name ASC, nnumber ASC";
					break;
				case Upcoming_Type.Far413:
					Filter = "next_f413 <= '" + Sdate + "'";
					Sort = "next_f413 ASC, name ASC, nnumber ASC";
					break;
			}
			// A type with no case leaves Filter and Sort empty, so the view then shows every row
			// in the order the procedure returned them.
			oView.RowFilter = Filter;
			oView.Sort = Sort;
			return oView;
		}
		public static string UpcomingList_EmailAddresses(string ConnectionString, Upcoming_Type type, int DaysAhead)
		{
			string oEmails = "";
			string Temp = "";
			// Reads the filtered, sorted view, so addresses come out in due-date order.
			System.Data.DataView oView = UpcomingList(ConnectionString, type, DaysAhead);
			int I = 0;
			for (I = 0; I < oView.Count; I++)
			{
				// Each address is trimmed and skipped if it is blank or already found in the
				// accumulated string, so each address is added once, joined with "; ".
				Temp = oView[I]["email"].ToString();
				Temp = Temp.Trim();
				if (Temp != "" && oEmails.IndexOf(Temp) == -1)
				{
					oEmails = CalvaTia.Formatting.Formatting.AddToLine(oEmails, Temp, "; ");
				}
			}
			return oEmails;
		}
		public static string UpcomingList_EmailAddresses_MakeOrModelOnly(string ConnectionString, string Make, string Model)
		{
			string oEmails = "";
			string Temp = "";
			// Make and model are both sent as VarChar(50); the procedure decides how they narrow
			// the list.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@make", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@model", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters["@make"].Value = Make;
			oCmd.Parameters["@model"].Value = Model;
			System.Data.DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_GetEmails", oCmd);
			oCmd.Dispose();
			oCmd = null;
			int I = 0;
			for (I = 0; I < oTable.Rows.Count; I++)
			{
				// Only the first column of each row is read as the address.
				Temp = oTable.Rows[I][0].ToString();
				Temp = Temp.Trim();
				// Blank values are dropped, but unlike UpcomingList_EmailAddresses, repeated
				// addresses are kept.
				if (Temp != "")
				{
					oEmails = CalvaTia.Formatting.Formatting.AddToLine(oEmails, Temp, "; ");
				}
			}
			return oEmails;
		}
		public static System.Data.DataTable UpcomingAnnuals_ByMonth(string ConnectionString, int DaysAhead)
		{
			// The cut-off is built as today plus DaysAhead in short date form, the same way
			// UpcomingList builds it.
			string sDate = System.DateTime.Now.AddDays(DaysAhead).ToShortDateString();
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@next_annual", System.Data.SqlDbType.DateTime, 8);
			// The date is read back as a date before being sent, as BillingSummary does.
			oCmd.Parameters["@next_annual"].Value = System.DateTime.Parse(sDate).Date;
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_Reports_UpcomingAnnuals_ByMonth", oCmd);
		}
		public static System.Data.DataView Ads(string ConnectionString, string RegistrationNumber)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@nnumber", RegistrationNumber);
			// Rows for the registration number come back from the procedure and are sorted by AD
			// number in the view; the recurring views below narrow this view instead of querying
			// again.
			System.Data.DataView oView = new System.Data.DataView(CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Aircraft_Ads_SelectForRegNumber", oCmd));
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Ads_Recurring_All(string ConnectionString, string RegistrationNumber)
		{
			System.Data.DataView oView = Ads(ConnectionString, RegistrationNumber);
			// Keeps only ADs flagged to recur, whatever their due date, time or count.
			oView.RowFilter = "always_reoccur = 1";
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Ads_Recurring_Date(string ConnectionString, string RegistrationNumber, double DaysAhead)
		{
			// DaysAhead is a double, so a fractional number of days moves the cut-off part of a
			// day before it is reduced to a short date.
			string sDate = System.DateTime.Now.AddDays(DaysAhead).ToShortDateString();
			System.Data.DataView oView = Ads(ConnectionString, RegistrationNumber);
			// The date is parsed back and rewritten with the current culture's short date pattern
			// before it goes into the filter as a quoted literal; recurring rows with a
			// reoccur_date on or before it stay.
			sDate = System.DateTime.Parse(sDate).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
			oView.RowFilter = "always_reoccur = 1 AND reoccur_date <= '" + sDate + "'";
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Ads_Recurring_Time(string ConnectionString, string RegistrationNumber, double TimeToAdd)
		{
			// Loads the aircraft's maintenance record to read its current total time, which is
			// held as a string.
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			string sCurrentTT = oAcMaint.Aircraft_TT;
			double TotalLimit = TimeToAdd;
			// When the stored time is numeric, the limit becomes current time plus TimeToAdd; for
			// example, 1200 plus 50 gives 1250. Otherwise the limit is TimeToAdd alone.
			if (BaseRecord.IsValue_Numeric(sCurrentTT))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentTT);
			}
			System.Data.DataView oView = Ads(ConnectionString, RegistrationNumber);
			// Rows with a reoccur_time of 0 or less are excluded, so only ADs with a time interval
			// set can match.
			oView.RowFilter = "always_reoccur = 1 AND reoccur_time > 0 AND reoccur_time <= " + TotalLimit.ToString();
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Ads_Recurring_Cycles(string ConnectionString, string RegistrationNumber, double CyclesToAdd)
		{
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			// Cycles are taken from the first engine's total cycles.
			string sCurrentTC = oAcMaint.Engine1_TC;
			double TotalLimit = CyclesToAdd;
			// Follows the same rule as Ads_Recurring_Time: 800 cycles plus 100 gives a limit of
			// 900, or 100 alone when the count isn't numeric.
			if (BaseRecord.IsValue_Numeric(sCurrentTC))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentTC);
			}
			System.Data.DataView oView = Ads(ConnectionString, RegistrationNumber);
			// An AD whose cycles value is 0 or less is left out.
			oView.RowFilter = "always_reoccur = 1 AND cycles > 0 AND cycles <= " + TotalLimit.ToString();
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Ads_Recurring_Landings(string ConnectionString, string RegistrationNumber, double LandingsToAdd)
		{
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			// Landings come from the airframe total.
			string sCurrentLandings = oAcMaint.Airframe_Landings;
			double TotalLimit = LandingsToAdd;
			// For example, 3000 landings plus 250 gives a limit of 3250, while a non-numeric total
			// leaves just LandingsToAdd.
			if (BaseRecord.IsValue_Numeric(sCurrentLandings))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentLandings);
			}
			System.Data.DataView oView = Ads(ConnectionString, RegistrationNumber);
			oView.RowFilter = "always_reoccur = 1 AND landings > 0 AND landings <= " + TotalLimit.ToString();
			oView.Sort = "ad_num ASC";
			return oView;
		}
		public static System.Data.DataView Appliances(string ConnectionString, string RegistrationNumber)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@nnumber", RegistrationNumber);
			// Appliance rows for the registration number are sorted by name; the Appliances_ views
			// below narrow this view instead of querying again.
			System.Data.DataView oView = new System.Data.DataView(CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Aircraft_Appliances_SelectForRegNumber", oCmd));
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataView Appliances_Date(string ConnectionString, string RegistrationNumber, double DaysAhead)
		{
			string sDate = System.DateTime.Now.AddDays(DaysAhead).ToShortDateString();
			System.Data.DataView oView = Appliances(ConnectionString, RegistrationNumber);
			// The date is rebuilt as in Ads_Recurring_Date, but every appliance with a date_due on
			// or before the cut-off stays, and no recurrence flag is checked.
			sDate = System.DateTime.Parse(sDate).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
			oView.RowFilter = "date_due <= '" + sDate + "'";
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataView Appliances_Time(string ConnectionString, string RegistrationNumber, double TimeToAdd)
		{
			// Uses the same current-time lookup and limit rule as Ads_Recurring_Time.
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			string sCurrentTT = oAcMaint.Aircraft_TT;
			double TotalLimit = TimeToAdd;
			if (BaseRecord.IsValue_Numeric(sCurrentTT))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentTT);
			}
			System.Data.DataView oView = Appliances(ConnectionString, RegistrationNumber);
			// Appliances whose time_due is not above 0 are left out.
			oView.RowFilter = "time_due > 0 AND time_due <= " + TotalLimit.ToString();
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataView Appliances_Cycles(string ConnectionString, string RegistrationNumber, double CyclesToAdd)
		{
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			// Cycles again come from the first engine's total.
			string sCurrentTC = oAcMaint.Engine1_TC;
			double TotalLimit = CyclesToAdd;
			if (BaseRecord.IsValue_Numeric(sCurrentTC))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentTC);
			}
			System.Data.DataView oView = Appliances(ConnectionString, RegistrationNumber);
			// An appliance with cycles of 0 or less is left out.
			oView.RowFilter = "cycles > 0 AND cycles <= " + TotalLimit.ToString();
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataView Appliances_Landings(string ConnectionString, string RegistrationNumber, double LandingsToAdd)
		{
			Aircraft_Maintenance oAcMaint = new Aircraft_Maintenance(ConnectionString, "");
			oAcMaint.Load(RegistrationNumber);
			string sCurrentLandings = oAcMaint.Airframe_Landings;
			double TotalLimit = LandingsToAdd;
			if (BaseRecord.IsValue_Numeric(sCurrentLandings))
			{
				TotalLimit = TotalLimit + Convert.ToDouble(sCurrentLandings);
			}
			System.Data.DataView oView = Appliances(ConnectionString, RegistrationNumber);
			// An appliance with landings of 0 or less is left out.
			oView.RowFilter = "landings > 0 AND landings <= " + TotalLimit.ToString();
			oView.Sort = "name ASC";
			return oView;
		}
		public static System.Data.DataTable Appliances_Upcoming(string ConnectionString, strUpcoming_Appliances s)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// Every filter in the structure is sent, including empty strings and zeros;
			// ClearStruct_UpcomingAppliances gives each field such a value before the caller fills
			// the ones it needs.
			oCmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@appliance_name", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@make", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@model", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ac_make", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ac_model", System.Data.SqlDbType.VarChar, 50);
			// AC_Year goes as an Int, while the four look-ahead amounts go as floats.
			oCmd.Parameters.Add("@ac_year", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@next_days", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_time", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_cycles", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_landings", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters["@nnumber"].Value = s.AC_NNumber;
			oCmd.Parameters["@appliance_name"].Value = s.Appliance_Name;
			oCmd.Parameters["@make"].Value = s.Appliance_Make;
			oCmd.Parameters["@model"].Value = s.Appliance_Model;
			oCmd.Parameters["@part_number"].Value = s.Appliance_PartNumber;
			oCmd.Parameters["@ac_make"].Value = s.AC_Make;
			oCmd.Parameters["@ac_model"].Value = s.AC_Model;
			oCmd.Parameters["@ac_year"].Value = s.AC_Year;
			oCmd.Parameters["@next_days"].Value = s.Next_Days;
			// Next_Hrs is sent as @next_time.
			oCmd.Parameters["@next_time"].Value = s.Next_Hrs;
			oCmd.Parameters["@next_cycles"].Value = s.Next_Cycles;
			oCmd.Parameters["@next_landings"].Value = s.Next_Landings;
			System.Data.DataTable dtTemp = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "ApplianceEquip_Rpt", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dtTemp;
		}
		public static System.Data.DataSet Appliances_Upcoming_ListsForScreen(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// Returns the data for the report screen's lists, and the procedure sets the number
			// and order of tables.
			System.Data.DataSet dsTemp = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "ApplianceEquip_Rpt_Lists", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dsTemp;
		}

      /// <summary>
      /// Clears the structure for Upcoming Appliances Report
      /// </summary>
      /// <param name="s">The structure.</param>
      public static void ClearStruct_UpcomingAppliances(ref strUpcoming_Appliances s)
		{
			// Strings become empty, numbers zero and flags false, and taking s by ref resets the
			// caller's own variable; Text_Filters, Continue and Export are reset too, though
			// Appliances_Upcoming doesn't send them.
			s.AC_Make = "";
			s.AC_Model = "";
			s.AC_NNumber = "";
			s.AC_Year = 0;
			s.Text_Filters = "";
			s.Appliance_Make = "";
			s.Appliance_Model = "";
			s.Appliance_Name = "";
			s.Appliance_PartNumber = "";
			s.Continue = false;
			s.Export = false;
			s.Next_Cycles = 0;
			s.Next_Days = 0;
			s.Next_Hrs = 0;
			s.Next_Landings = 0;
		}
		public static System.Data.DataTable ADs_Upcoming(string ConnectionString, strUpcoming_Ads s)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			// Unlike Appliances_Upcoming, this report has no aircraft year or part number filter.
			oCmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ad_num", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ad_name", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ac_make", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@ac_model", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@next_days", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_time", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_cycles", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_landings", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters["@nnumber"].Value = s.AC_NNumber;
			oCmd.Parameters["@ad_num"].Value = s.AD_Number;
			oCmd.Parameters["@ad_name"].Value = s.AD_Name;
			oCmd.Parameters["@ac_make"].Value = s.AC_Make;
			oCmd.Parameters["@ac_model"].Value = s.AC_Model;
			oCmd.Parameters["@next_days"].Value = s.Next_Days;
			// Next_Hrs is sent as @next_time, as in Appliances_Upcoming.
			oCmd.Parameters["@next_time"].Value = s.Next_Hrs;
			oCmd.Parameters["@next_cycles"].Value = s.Next_Cycles;
			oCmd.Parameters["@next_landings"].Value = s.Next_Landings;
			System.Data.DataTable dtTemp = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "ADS_Rpt", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dtTemp;
		}
		public static System.Data.DataSet ADs_Upcoming_ListsForScreen(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			System.Data.DataSet dsTemp = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "ADS_Rpt_Lists", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dsTemp;
		}
      /// <summary>
      /// Clears the structure for ADs Upcoming Report
      /// </summary>
      /// <param name="s">The structure.</param>
      public static void ClearStruct_UpcomingAds(ref strUpcoming_Ads s)
		{
			// Gives the same reset as the appliances structure, with no AC_Year field.
			s.AC_Make = "";
			s.AC_Model = "";
			s.AC_NNumber = "";
			s.Text_Filters = "";
			s.AD_Name = "";
			s.AD_Number = "";
			s.Continue = false;
			s.Export = false;
			s.Next_Cycles = 0;
			s.Next_Days = 0;
			s.Next_Hrs = 0;
			s.Next_Landings = 0;
		}
		public static System.Data.DataTable All_Upcoming(string ConnectionString, strUpcoming_Maintenance_All s, bool DoNotShowUpcomingHidden)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@days_ahead", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@next_time", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_cycles", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@next_landings", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@sort_type", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@fleet_only", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@noshow_upcominghidden", System.Data.SqlDbType.Bit, 1);
			// Next_Days goes into an Int parameter as the number of days to look ahead.
			oCmd.Parameters["@days_ahead"].Value = s.Next_Days;
			oCmd.Parameters["@next_time"].Value = s.Next_Hrs;
			oCmd.Parameters["@next_cycles"].Value = s.Next_Cycles;
			oCmd.Parameters["@next_landings"].Value = s.Next_Landings;
			oCmd.Parameters["@fleet_only"].Value = s.FleetOnly;
			oCmd.Parameters["@nnumber"].Value = s.RegNumber;
			oCmd.Parameters["@noshow_upcominghidden"].Value = DoNotShowUpcomingHidden;
			// SortBy text chooses the sort code: "Reg. Number" sends 2, "Item Type" sends 3, and
			// any other value, null included, sends 1. The match is exact, so "reg. number" sends
			// 1.
			if (s.SortBy == "Reg. Number")
			{
				oCmd.Parameters["@sort_type"].Value = 2;
			}
			else
			{
				if (s.SortBy == "Item Type")
				{
					oCmd.Parameters["@sort_type"].Value = 3;
				}
				else
				{
					oCmd.Parameters["@sort_type"].Value = 1;
				}
			}
			System.Data.DataTable dtTemp = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Upcoming_All", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dtTemp;
		}
		public static void ClearStruct_UpcomingAll(ref strUpcoming_Maintenance_All s)
		{
			// SortBy is not touched, so a cleared structure keeps its previous sort choice;
			// HasInfo goes back to false.
			s.RegNumber = "";
			s.FleetOnly = false;
			s.Text_Filters = "";
			s.Continue = false;
			s.Export = false;
			s.Next_Cycles = 0;
			s.Next_Days = 0;
			s.Next_Hrs = 0;
			s.Next_Landings = 0;
			s.HasInfo = false;
		}
		public static System.Data.DataTable Compliance_Report_Helicopter_WithParts(string dbString, string LocID, double Due_HrsAndCycles, int Due_Days, string PartNumber)
		{
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@time_limit_max", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@day_limit_max", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters["@loc_id"].Value = LocID;
			// Due_HrsAndCycles is a single limit used for both hours and cycles, and it is
			// assigned to an Int parameter.
			oCmd.Parameters["@time_limit_max"].Value = Due_HrsAndCycles;
			oCmd.Parameters["@day_limit_max"].Value = Due_Days;
			oCmd.Parameters["@part_number"].Value = PartNumber;
			System.Data.DataTable dtTemp = CalvaTia.Data.AccessSP.Table_SP(dbString, "Compliance_Reports_Helicopter_WithParts", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dtTemp;
		}
		public static System.Data.DataTable Compliance_Report_Helicopter_LocationMakeInspectDue(string dbString)
		{
			// Passes null where the other reports pass a command.
			return CalvaTia.Data.AccessSP.Table_SP(dbString, "AC_HELICOPTER_LOC_MAKE_INSPECTDUE", null);
		}

		public static System.Data.DataTable Compliance_Report_Helicopter(string dbString, string Nnumber, bool Hide_inspect, bool Hide_airframe, bool Hide_engine, bool Hide_hours, bool Hide_cycles, bool Hide_dates, double Due_hrs, double Due_cycles, int Due_days, bool Show_inactive, bool HideBulletinsOneTime, bool ShowBulletinsOnly, int InspectionsInLastDays, int Sort_order)
		{
			// Unlike the WithParts report, this one sends hours, cycles and days as separate
			// limits, along with one bit for each hide or show option.
			System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
			oCmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
			oCmd.Parameters.Add("@hide_inspect", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@hide_airframe", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@hide_engine", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@hide_hours", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@hide_cycles", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@hide_dates", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@due_hrs", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@due_cycles", System.Data.SqlDbType.Float, 8);
			oCmd.Parameters.Add("@due_days", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters.Add("@show_inactive", System.Data.SqlDbType.Bit, 1);
			// Sort_order is sent as a SmallInt, so its value has to fit from -32768 to 32767.
			oCmd.Parameters.Add("@sort_order", System.Data.SqlDbType.SmallInt, 2);
			oCmd.Parameters.Add("@hide_bulletins_onetime", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@show_bulletins_only", System.Data.SqlDbType.Bit, 1);
			oCmd.Parameters.Add("@bulletins_last_days", System.Data.SqlDbType.Int, 4);
			oCmd.Parameters["@nnumber"].Value = Nnumber;
			oCmd.Parameters["@hide_inspect"].Value = Hide_inspect;
			oCmd.Parameters["@hide_airframe"].Value = Hide_airframe;
			oCmd.Parameters["@hide_engine"].Value = Hide_engine;
			oCmd.Parameters["@hide_hours"].Value = Hide_hours;
			oCmd.Parameters["@hide_cycles"].Value = Hide_cycles;
			oCmd.Parameters["@hide_dates"].Value = Hide_dates;
			oCmd.Parameters["@due_hrs"].Value = Due_hrs;
			oCmd.Parameters["@due_cycles"].Value = Due_cycles;
			oCmd.Parameters["@due_days"].Value = Due_days;
			oCmd.Parameters["@show_inactive"].Value = Show_inactive;
			oCmd.Parameters["@sort_order"].Value = Sort_order;
			oCmd.Parameters["@hide_bulletins_onetime"].Value = HideBulletinsOneTime;
			oCmd.Parameters["@show_bulletins_only"].Value = ShowBulletinsOnly;
			// InspectionsInLastDays is the value sent as @bulletins_last_days.
			oCmd.Parameters["@bulletins_last_days"].Value = InspectionsInLastDays;
			System.Data.DataTable dtTemp = CalvaTia.Data.AccessSP.Table_SP(dbString, "Compliance_Reports_Helicopter", oCmd);
			oCmd.Dispose();
			oCmd = null;
			return dtTemp;
		}
	}
}
