/*
 * Divides a date range into a chosen number of back-to-back periods and builds a ProfitTrend table
 * with one row per period. For each period, GetTrend_Period calls GetCostRetailForTimePeriod,
 * which runs the Customers_Totals_OTC_ProfitTrends procedure filtered by the location and company
 * given to the constructor. It then derives profit and margin from cost and retail, and compares
 * each profit with the previous row's.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Date;

namespace LanraRel.Records.OTC 
{
	/// <summary>
	/// Summary description for Profit_Trends.
	/// </summary>
	public class Profit_Trends
	{
        /// <summary>
        /// Set once by the constructor; the location and company filter every period query.
        /// </summary>
        private string dbString;
        private string strLocID;
        private string strCompName;

		public Profit_Trends(string ConnectionString, string LocationID, string CompanyName)
		{
            dbString = ConnectionString;
            strLocID = LocationID;
            strCompName = CompanyName;
		}

        /// <summary>
        /// There can be fewer rows than Divisions. With 8 days and 4 divisions the divider is 2,
        /// giving 0..2, 3..5 and 6..8; the fourth period would start on day 9, past the end, so the
        /// loop stops with three rows.
        /// </summary>
        public DataTable GetTrend_Period(string StartDate, string EndDate, int Divisions)
        {
            DateTime dstart = DateTime.Parse(StartDate);
            DateTime dEnd = DateTime.Parse(EndDate);

            DateTime dstartTemp = dstart;
            DateTime dendTemp = dEnd;

            double prevProfit = 0;
            double change = 0;
            int res = 0;
            bool quit = true;

            DataTable dt = new DataTable("ProfitTrend");

            dt.Columns.Add("StartDate", System.Type.GetType("System.DateTime"));
            dt.Columns.Add("EndDate", System.Type.GetType("System.DateTime"));
            dt.Columns.Add("NumOfInvoices", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalCost", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalRetail", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalMarkup", System.Type.GetType("System.Double"));
            dt.Columns.Add("TotalProfit", System.Type.GetType("System.Double"));
            dt.Columns.Add("ChangeFromPrevious",  System.Type.GetType("System.Double"));            
            
            int totalDays = Convert.ToInt32(DateDifference.DateDiff("d",dEnd,dstart));
            // Zero or negative Divisions becomes 1, which also keeps the division below from
            // dividing by zero.
            if (Divisions <= 0)
            {
                Divisions = 1;
            }
            // --this gives us a bit more stability on time-trajectories 
            // (not relying on random days skips and skewed data).
            double divideRange = totalDays / Divisions;
            // totalDays / Divisions is integer division, so 10 days over 3 gives 3. Abs makes the
            // step non-negative whatever sign DateDiff returns.
            double divider = System.Math.Round(System.Math.Abs(divideRange));


            for (int i = 0; i < Divisions; i++)
            {
                dstartTemp = dstart;
                dendTemp = dstart.AddDays(divider);

                //  Need to add a day so we don't gather duplicates (last day dendTemp in Q1, 
                // first day dstart + divider in Q2...
                dstart = dstart.AddDays(divider + 1);       
         
                //if the temp-startdate is after the users chosen end-date, stop
                res = DateTime.Compare(dstartTemp, dEnd);

                if (res == 1)
                {
                    quit = false;
                    Divisions = 0;
                }

                // A period running past the end is clipped to the end and made the last one,
                // because Divisions = 0 fails the loop test on the next check. For example, 10
                // days over 3 gives 0..3, 4..7, then 8..11 clipped to 8..10.
                res = DateTime.Compare(dendTemp, dEnd);
                if (res == 1)
                {
                    dendTemp = dEnd;
                    Divisions = 0;
                }

                if (quit)
                {
                    double[] tempArray = GetCostRetailForTimePeriod(dstartTemp, dendTemp, strLocID, strCompName);

                    DataRow TempRow;
                    TempRow = dt.NewRow();
        
                    TempRow["StartDate"] = dstartTemp;
                    TempRow["EndDate"] = dendTemp;
                    TempRow["NumOfInvoices"] = tempArray[2];
                    TempRow["TotalCost"] = tempArray[0];
                    TempRow["TotalRetail"] = tempArray[1];
                    // TotalProfit holds retail minus cost, and TotalMarkup holds the margin
                    // fraction rounded to two places. Cost 60 and retail 100 give 40 and 0.4; zero
                    // retail leaves the fraction at 0 instead of dividing by it.
                    double markup =  tempArray[1] - tempArray[0];
                    double markupPercent = 0;
                    if (tempArray[1] != 0)
                    {
                        markupPercent = System.Math.Round((1 - (tempArray[0] / tempArray[1])), 2);
                    }
                    TempRow["TotalMarkup"] = markupPercent;
                    TempRow["TotalProfit"] = markup;
                    // The first row gets 0. After a zero profit the change is only the sign of the
                    // new profit (1, 0 or -1), since a ratio would divide by zero. Otherwise it is
                    // the relative change, so 40 then 50 gives 0.25.
                    if (i == 0)
                    {
                        change = 0;
                    }
                    else if (prevProfit == 0 && markup > 0)
                    {
                        change = 1;
                    }
                    else if (prevProfit == 0 && markup == 0)
                    {
                        change = 0;
                    }
                    else if (prevProfit == 0 && markup < 0)
                    {
                        change = -1;
                    }
                    else
                    {
                        change = (markup - prevProfit) / prevProfit;
                    }
                    TempRow["ChangeFromPrevious"] = change;
                    dt.Rows.Add(TempRow);

                    // Only the profits of rows actually added are carried forward.
                    prevProfit = markup;
                }
            }

            // Marks the built rows as unchanged, so the table reports no pending edits.
            dt.AcceptChanges();

            return dt;
        }

		/// <summary>
		/// Returns cost, retail and invoice count at indexes 0, 1 and 2, read from the first row of
		/// the procedure's result. Each starts at 0 and stays 0 if there are no rows or if its
		/// column cannot be converted, for example DBNull.
		/// </summary>
		private double[] GetCostRetailForTimePeriod(DateTime dstart, DateTime dEnd, string LocationID, string CompanyName)
		{
            double[] temp = new double[3];
            temp[0] = 0;
            temp[1] = 0;
            temp[2] = 0;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@startdate",dstart);
			cmd.Parameters.Add("@enddate",dEnd);
			cmd.Parameters.Add("@loc_id",LocationID);
			cmd.Parameters.Add("@company_name",CompanyName);
						
			DataTable dt = AccessSP.Table_SP(dbString, "Customers_Totals_OTC_ProfitTrends", cmd);

			if (dt.Rows.Count > 0)
			{
				try
				{
                    temp[0] = Convert.ToDouble(dt.Rows[0][0]);
				}
				catch (Exception){}
			
				try
				{
                    temp[1] = Convert.ToDouble(dt.Rows[0][1]);
				}
				catch (Exception){}

                try
                {
                    temp[2] = Convert.ToDouble(dt.Rows[0][2]);
                }
                catch (Exception) { }
			}

            cmd.Dispose();
            cmd = null;
            dt.Dispose();
            dt = null;

			return temp;
		}
	}
}
