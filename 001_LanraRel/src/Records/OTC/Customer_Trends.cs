/*
 * Splits a date range into three back-to-back periods and fetches a customer trend table for them
 * from the Customers_Totals_OTC_CustTrends stored procedure. The string overload of
 * GetTrend_Customers parses the dates through GetDatesFromRange, which returns six boundaries as
 * start/end pairs. The array overload hands those pairs to GetCustomerTrend_Period, which binds
 * them as parameters and runs the procedure on the connection string given to the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Date;

namespace LanraRel.Records.OTC 
{
	/// <summary>
    /// Summary description for Customer_Trends.
	/// </summary>
	public class Customer_Trends 
	{
        private string dbString;

		#region "    Standard Publics    "  ///////////////////////////	

		public Customer_Trends(string ConnectionString)
		{
            dbString = ConnectionString;
		}

		#endregion
			
		#region "    Data Storage    "  ///////////////////////////////

        public DataTable GetTrend_Customers(string StartDate, string EndDate)
        {
            DateTime[] dates = GetDatesFromRange(StartDate, EndDate);
            return GetTrend_Customers(dates);
        }

        /// <summary>
        /// Needs at least six dates, in start then end order for each period; a shorter array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public DataTable GetTrend_Customers(DateTime[] d)
        {
            DataTable dt = new DataTable();
            dt = GetCustomerTrend_Period(d[0], d[1], d[2], d[3], d[4], d[5]);
            return dt;
        }

        /// <summary>
        /// DateTime.Parse throws FormatException if either string cannot be parsed.
        /// </summary>
        public static DateTime[] GetDatesFromRange(string StartDate, string EndDate)
        {
            DateTime dstart = DateTime.Parse(StartDate);
            DateTime dEnd = DateTime.Parse(EndDate);

            int totalDays = Convert.ToInt32(DateDifference.DateDiff("d",dEnd,dstart));
            //--this gives us a bit more stability on time-trajectories (not relying on random days skips and skewed data).
            double divideRange = totalDays / 3;
            // Both operands of totalDays / 3 are int, so the quotient is already truncated before
            // Round sees it: 10 days gives 3.
            double divider = System.Math.Round(divideRange);


            //--if there are an odd # of days, the last cell will contain an odd number of days.
            // example: 5 = 1,1,3
            DateTime d1 = new DateTime();
            DateTime d2 = new DateTime();
            DateTime d3 = new DateTime();
            DateTime d4 = new DateTime();
            DateTime d5 = new DateTime();
            DateTime d6 = new DateTime();

            // With a divider of 3 and 10 days, the periods are start..start+3, start+4..start+7
            // and start+8..end. The one-day step between an end and the next start keeps any day
            // out of two periods, and the last period takes the remainder.
            d1 = dstart;
            d2 = d1.AddDays(divider);
            d3 = d2.AddDays(1);
            d4 = d3.AddDays(divider);
            d5 = d4.AddDays(1);
            d6 = dEnd;

            DateTime[] d = new DateTime[6];
            d[0] = d1;
            d[1] = d2;
            d[2] = d3;
            d[3] = d4;
            d[4] = d5;
            d[5] = d6;

            return d;
        }

		private DataTable GetCustomerTrend_Period(DateTime StartDate1, DateTime EndDate1, DateTime StartDate2, DateTime EndDate2, DateTime StartDate3, DateTime EndDate3)
		{
			SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@startdate1",StartDate1);
            cmd.Parameters.Add("@enddate1",EndDate1);
            cmd.Parameters.Add("@startdate2",StartDate2);
            cmd.Parameters.Add("@enddate2",EndDate2); 
            cmd.Parameters.Add("@startdate3",StartDate3);
            cmd.Parameters.Add("@enddate3",EndDate3); 
						
			DataTable dt = AccessSP.Table_SP(dbString, "Customers_Totals_OTC_CustTrends", cmd);

            cmd.Dispose();
            cmd = null;

			return dt;
		}

		#endregion	
	}
}
