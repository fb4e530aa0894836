/*
 * Builds time-clock reports for users from stored procedures. These cover per-day comparisons of
 * clocked time against work-order time, daily and total hours with overtime splits, and
 * pass-through report queries. CompareTimesForDay is the core: it combines DayInfo's clock rows
 * and DayInfo_Tech's work-order rows on a 0–100 scale across the day, optionally adds idle-gap
 * rows, and sums a one-row summary. CompareTimesForDay_DateRange calls it once per day and merges
 * the results, while AllUsers_Summary and AllUsers_Summary_Total call DayInfo_JustHrsWorked once
 * per user per day. Most methods parse date strings with DateTime.Parse, so bad input throws
 * before any query; AllUsers_Summary_Total_OTByWeek instead sends DBNull for blank or non-date
 * input.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.TimeClock
{
	public class Reports
	{
		public Reports()
		{
		}

		/// <summary>
		/// Runs CompareTimesForDay for each day from StartDate through EndDate inclusive and merges
		/// the results, so Horiz and Vert hold one day's rows after another. The day count is the
		/// DateDiff result rounded up, so 1.5 becomes 2, and a negative count throws before any
		/// query. A count of 2 makes the loop run three times.
		/// </summary>
		public static DataSet CompareTimesForDay_DateRange(string ConnectionString, long UserID, string StartDate, string EndDate, bool CalculateBlankAmounts)
		{
			DateTime currDate = DateTime.Parse(StartDate);
			DateTime endDate = DateTime.Parse(EndDate);
            DataSet ds = new DataSet("TimeComparison");
			double diff = CalvaTia.Date.DateDifference.DateDiff("d", endDate, currDate);
			int diffInt = Convert.ToInt32(Math.Ceiling(diff));
			if (diffInt < 0)
			{
				throw new ApplicationException("invalid date range");
			}

			// The i == 0 term makes the first pass run even at a count of zero. The first day's
			// copy seeds ds, and later days are merged into it by table name.
			for (int i = 0; i <= diffInt || i == 0; i++)
			{
				if (i == 0)
				{
					ds = CompareTimesForDay(ConnectionString, UserID, currDate.ToShortDateString(), CalculateBlankAmounts).Copy();
				}
				else
				{
					ds.Merge(CompareTimesForDay(ConnectionString, UserID, currDate.ToShortDateString(), CalculateBlankAmounts).Copy());
				}
				currDate = currDate.AddDays(1.0);
			}

			return ds;
		}

        /// <summary>
        /// Builds one day's comparison for a user. Horiz holds a header row spanning the day plus
        /// each time-clock span and each work-order span, placed by start_unit and end_unit as
        /// percentages of the minutes from the first login to the last logout. Vert holds one
        /// summary row of summed hours and productivity. With CalculateBlankAmounts, gap rows
        /// flagged is_nothing are added for clocked time around and between the work-order spans.
        /// </summary>
        public static DataSet CompareTimesForDay(string ConnectionString, long UserID, string Date, bool CalculateBlankAmounts)
		{
			DateTime currDate = DateTime.Parse(Date);
			DataTable dt = DayInfo(ConnectionString, UserID, currDate.ToShortDateString());
			DataTable dt2 = DayInfo_Tech(ConnectionString, UserID, currDate.ToShortDateString());

            // Rows are collected here in arrival order. They are then sorted into finalView, and
            // both the gap pass and the summary read finalView, not this table.
            DataTable table = new DataTable("TimeClockCompare");
            table.Columns.Add("start", Type.GetType("System.DateTime"));
            table.Columns.Add("end", Type.GetType("System.DateTime"));
            table.Columns.Add("start_unit", Type.GetType("System.Double"));
            table.Columns.Add("end_unit", Type.GetType("System.Double"));
            table.Columns.Add("is_tclock", Type.GetType("System.Boolean"));
            table.Columns.Add("is_header", Type.GetType("System.Boolean"));
            table.Columns.Add("work_order", Type.GetType("System.String"));
            table.Columns.Add("is_nothing", Type.GetType("System.Boolean"));
            table.Columns.Add("hrs_worked", Type.GetType("System.Double"));
            table.Columns.Add("percent_amount", Type.GetType("System.Double"));
            table.Columns.Add("for_date", Type.GetType("System.DateTime"));
            table.Columns.Add("end_rpt_display", Type.GetType("System.String"));


            // This table stays empty and column-less when the user has no time-clock rows that
            // day; Horiz then comes back empty and Vert gets no row.
            DataTable finalView = new DataTable("TimeClockCompare");

			DateTime timeToCalcFor = Convert.ToDateTime(Date);

			double diff = 0.0;
			double diff2 = 0.0;
			double tempVal = 0.0;

			// Work-order rows are placed only inside this block, because their positions are
			// measured from the first login. A day with work orders but no time-clock rows yields
			// nothing.
			if (dt.Rows.Count > 0)
			{
				// The day's span is taken from the first row's login and the last row's logout, so
				// it depends on the order in which the procedure returns rows.
				DateTime firstLogIn = Convert.ToDateTime(dt.Rows[0]["logged_in"]);
				DateTime lastLogOut = Convert.ToDateTime(dt.Rows[dt.Rows.Count - 1]["logged_out"]);
				diff = CalvaTia.Date.DateDifference.DateDiff("m", firstLogIn, lastLogOut);

				// The header covers 0 to 100 and leaves is_nothing and percent_amount null. The
				// summary skips headers before it reads is_nothing.
				DataRow dr = table.NewRow();
				dr["start"] = firstLogIn;
				dr["end"] = lastLogOut;
				dr["start_unit"] = 0;
				dr["end_unit"] = 100;
				dr["is_tclock"] = true;
				dr["is_header"] = true;
				dr["work_order"] = "";
                dr["hrs_worked"] = 0;
				dr["end_rpt_display"] = "";
                // for_date receives short-date text, which the DateTime column converts.
                dr["for_date"] = timeToCalcFor.ToShortDateString();
				table.Rows.Add(dr);

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					dr = table.NewRow();
					dr["start"] = dt.Rows[i]["logged_in"];
					dr["end"] = dt.Rows[i]["logged_out"];

                    // A position is the minutes since the first login divided by the whole span,
                    // both from DateDiff with the same argument order, times 100. For a 540-minute
                    // span and a login 240 minutes in, start_unit is 44.44.
                    tempVal = CalvaTia.Date.DateDifference.DateDiff("m", firstLogIn, Convert.ToDateTime(dt.Rows[i]["logged_in"]));
					dr["start_unit"] = Math.Round((tempVal / diff) * 100, 2);

                    tempVal = CalvaTia.Date.DateDifference.DateDiff("m", firstLogIn, Convert.ToDateTime(dt.Rows[i]["logged_out"]));
					dr["end_unit"] = Math.Round((tempVal / diff) * 100, 2);

					dr["is_tclock"] = true;
					dr["is_header"] = false;
					dr["work_order"] = "";
					dr["is_nothing"] = false;
                    dr["for_date"] = timeToCalcFor.ToShortDateString();

					// Rows with type "5" show "(Logged In)" in place of a formatted logout time.
					if (dt.Rows[i]["type"].ToString() == "5")
					{
						dr["end_rpt_display"] = "(Logged In)";
					}
					else
					{
						dr["end_rpt_display"] = Convert.ToDateTime(dt.Rows[i]["logged_out"].ToString()).ToString("h:mm:ss tt");
					}

					// Minutes are divided by 60 and rounded to four places, so 90 minutes gives
					// 1.5 hours. The summary adds these values up per row kind.
					diff2 = CalvaTia.Date.DateDifference.DateDiff("m", Convert.ToDateTime(dt.Rows[i]["logged_out"]), Convert.ToDateTime(dt.Rows[i]["logged_in"]));
					diff2 = Math.Round(diff2/60, 4);
					dr["hrs_worked"] = diff2;

					table.Rows.Add(dr);
				}

				// Work-order rows get is_tclock false, which is how the gap pass and the summary
				// tell them apart from clock rows.
				for (int i = 0; i < dt2.Rows.Count; i++)
				{
					dr = table.NewRow();
					dr["start"] = dt2.Rows[i]["log_in"];
					dr["end"] = dt2.Rows[i]["log_out"];
					dr["end_rpt_display"] = Convert.ToDateTime(dt2.Rows[i]["log_out"].ToString()).ToString("h:mm:ss tt");

					tempVal = CalvaTia.Date.DateDifference.DateDiff("m", firstLogIn, Convert.ToDateTime(dt2.Rows[i]["log_in"]));
					dr["start_unit"] = Math.Round((tempVal / diff) * 100, 2);

					tempVal = CalvaTia.Date.DateDifference.DateDiff("m", firstLogIn, Convert.ToDateTime(dt2.Rows[i]["log_out"]));
					dr["end_unit"] = Math.Round((tempVal / diff) * 100, 2);

					dr["is_tclock"] = false;
					dr["is_header"] = false;
					// The label joins the work order and the item, so work_order 123 and item_num
					// 2 give "123, Item 2". The nnumber value is appended in parentheses when it
					// is not empty.
					dr["work_order"] = dt2.Rows[i]["work_order"].ToString() + ", Item " + dt2.Rows[i]["item_num"].ToString();
					if (dt2.Rows[i]["nnumber"].ToString() != "")
					{
						dr["work_order"] = dr["work_order"].ToString() + " (" + dt2.Rows[i]["nnumber"].ToString() + ")";
					}


					// Any exception here, such as a result without a type column, is swallowed,
					// and the row keeps its formatted logout time.
					try
					{
						if (dt2.Rows[i]["type"].ToString() == "5")
						{
							dr["end_rpt_display"] = "(Logged In)";
						}
					}
					catch (Exception) {}

					dr["is_nothing"] = false;
                    dr["for_date"] = timeToCalcFor.ToShortDateString();

					diff2 = CalvaTia.Date.DateDifference.DateDiff("m", Convert.ToDateTime(dt2.Rows[i]["log_out"]), Convert.ToDateTime(dt2.Rows[i]["log_in"]));
					diff2 = Math.Round(diff2/60, 4);
					dr["hrs_worked"] = diff2;

					table.Rows.Add(dr);
				}

                // Sorting puts the header first and then the rows in position order. The gap pass
                // walks finalView by index and depends on this order.
                DataView originalView = new DataView(table);
                originalView.Sort = "is_header DESC, start_unit ASC";
                finalView = CalvaTia.Data.MakeTableFromDataView.MakeTable(originalView);

                // only recalc percent amounts if it's for a single day (showing gaps is ambiguous for a date range)
                if (CalculateBlankAmounts)
                {
                    // calc percent amounts
                    bool cont = true;
                    // rowIndex starts at 1 to skip the header at index 0. rowEndIndex keeps the
                    // row count from before any gap rows are appended to the end.
                    int rowIndex = 1;
                    int rowEndIndex = finalView.Rows.Count;
                    // These hold the most recent time-clock span. Each work-order row's gaps are
                    // measured against it, and percent_amount divides by totalTcTimeMins.
                    DateTime currTcStart = DateTime.Now;
                    DateTime currTcEnd = DateTime.Now;
                    double totalTcTimeMins = 0.0;
                    bool justCalcedGap = false;

                    while (cont && rowIndex < finalView.Rows.Count)
                    {
                        // A clock row resets justCalcedGap, so the next work-order row gets a
                        // leading gap from the clock start.
                        if ((bool)finalView.Rows[rowIndex]["is_tclock"])
                        {
                            currTcStart = Convert.ToDateTime(finalView.Rows[rowIndex]["start"]);
                            currTcEnd = Convert.ToDateTime(finalView.Rows[rowIndex]["end"]);
                            totalTcTimeMins = CalvaTia.Date.DateDifference.DateDiff("m", currTcEnd, currTcStart);
                            justCalcedGap = false;
                        }
                        else
                        {
                            // For the first work-order row after a clock row, a leading gap is
                            // added from the clock start to this row's start.
                            if (!justCalcedGap)
                            {
                                // The start_unit offsets of 0.0001 put each gap row next to its
                                // work-order row when the table is resorted after the pass.
                                DataRow newRow = finalView.NewRow();
                                newRow["start"] = currTcStart;
                                newRow["end"] = finalView.Rows[rowIndex]["start"];
                                try
                                {
                                    newRow["end_rpt_display"] = Convert.ToDateTime(newRow["end"].ToString()).ToString("h:mm:ss tt");
                                }
                                catch (Exception) {}
                                newRow["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex]["start_unit"]) - 0.0001;   // to make it come before
                                newRow["end_unit"] = finalView.Rows[rowIndex]["end_unit"];
                                newRow["is_tclock"] = false;
                                newRow["is_header"] = false;
                                newRow["work_order"] = "";
                                // Gap minutes: a clock start of 8:00 and a work order at 8:30 give
                                // 30. With a 540-minute clock span, percent_amount is 30/540 =
                                // 0.06 and hrs_worked is 0.5.
                                diff = CalvaTia.Date.DateDifference.DateDiff("m", Convert.ToDateTime(finalView.Rows[rowIndex]["start"]), currTcStart);
                                newRow["percent_amount"] = Math.Round(diff/totalTcTimeMins, 2);
                                diff = Math.Round(diff/60, 4);
                                newRow["hrs_worked"] = diff;
                                newRow["is_nothing"] = true;
                                newRow["for_date"] = timeToCalcFor.ToShortDateString();


                                // The gap is kept only if its hours do not round to 0.00, which
                                // drops gaps of about 18 seconds or less. The seconds DateDiff of
                                // its end against its start, in the argument order used for
                                // hrs_worked, must also be positive.
                                if (Math.Round(diff, 2) != 0.0)
                                {
                                    double checkIfNegative = CalvaTia.Date.DateDifference.DateDiff("s", Convert.ToDateTime(newRow["end"]), Convert.ToDateTime(newRow["start"]));
                                    if (checkIfNegative > 0.0)   
                                    {
                                        finalView.Rows.Add(newRow);
                                    }
                                }

                                justCalcedGap = true;   // only insert one gap between time clock actions

                                // check for a tc action after this to calc the last gap of the day
                                try
                                {
                                    // If the next row is a clock row, this work-order row is the
                                    // last one in its clock span, so a trailing gap runs from its
                                    // end to the clock end. Past the last row the lookup throws,
                                    // and the empty catch skips the trailing gap.
                                    if ((bool)finalView.Rows[rowIndex + 1]["is_tclock"])
                                    {
                                        DataRow newRow2 = finalView.NewRow();
                                        newRow2["start"] = finalView.Rows[rowIndex]["end"];
                                        newRow2["end"] = currTcEnd;
                                        try
                                        {
                                            newRow2["end_rpt_display"] = Convert.ToDateTime(newRow2["end"].ToString()).ToString("h:mm:ss tt");
                                        }
                                        catch (Exception) {}
                                        newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex]["start_unit"]) + 0.0001;  // to make it come after the TC item
                                        newRow2["end_unit"] = finalView.Rows[rowIndex]["end_unit"];
                                        newRow2["is_tclock"] = false;
                                        newRow2["is_header"] = false;
                                        newRow2["work_order"] = "";
                                        newRow2["is_nothing"] = true;

                                        // Trailing gap minutes run from this row's end to the
                                        // clock end. They become percent_amount and hours the same
                                        // way as for the leading gap.
                                        diff = CalvaTia.Date.DateDifference.DateDiff("m", currTcEnd, Convert.ToDateTime(finalView.Rows[rowIndex]["end"]));
                                        newRow2["percent_amount"] = Math.Round(diff/totalTcTimeMins, 2);
                                        diff = Math.Round(diff/60, 4);
                                        newRow2["hrs_worked"] = diff;
                                        newRow2["for_date"] = timeToCalcFor.ToShortDateString();
                                        if (Math.Round(diff, 2) != 0.0)
                                        {
                                            finalView.Rows.Add(newRow2);
                                        }
                                    }
                                }
                                catch (Exception) {}
                            }
                            else
                            {
                                
                                // A later work-order row in the same clock span gets one of two
                                // gaps. If the next row is a clock row, it gets a trailing gap to
                                // the clock end; otherwise it gets a gap from the previous row's
                                // end.
                                try
                                {
                                    if ((bool)finalView.Rows[rowIndex + 1]["is_tclock"])
                                    {
                                        DataRow newRow2 = finalView.NewRow();
                                        newRow2["start"] = finalView.Rows[rowIndex]["end"];
                                        newRow2["end"] = currTcEnd;
                                        try
                                        {
                                            newRow2["end_rpt_display"] = Convert.ToDateTime(newRow2["end"].ToString()).ToString("h:mm:ss tt");
                                        }
                                        catch (Exception) {}
                                        newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex]["start_unit"]) + 0.0001;  // to make it come after the TC item
                                        newRow2["end_unit"] = finalView.Rows[rowIndex]["end_unit"];
                                        newRow2["is_tclock"] = false;
                                        newRow2["is_header"] = false;
                                        newRow2["work_order"] = "";
                                        newRow2["is_nothing"] = true;

                                        diff = CalvaTia.Date.DateDifference.DateDiff("m", currTcEnd, Convert.ToDateTime(finalView.Rows[rowIndex]["end"]));
                                        newRow2["percent_amount"] = Math.Round(diff/totalTcTimeMins, 2);
                                        diff = Math.Round(diff/60, 4);
                                        newRow2["hrs_worked"] = diff;
                                        newRow2["for_date"] = timeToCalcFor.ToShortDateString();
                                        if (Math.Round(diff, 2) != 0.0)
                                        {
                                            finalView.Rows.Add(newRow2);
                                        }
                                    }
                                    else
                                    {
                                        // When the next row is not a clock row, the gap runs from
                                        // the previous row's end to this row's start. Once
                                        // rowIndex has reached the original row count, it runs to
                                        // the clock end instead.
                                        DataRow newRow2 = finalView.NewRow();
                                        newRow2["start"] = finalView.Rows[rowIndex - 1]["end"];
                                        if (rowIndex >= rowEndIndex)
                                        {
                                            newRow2["end"] = currTcEnd;
                                            newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex - 1]["end_unit"]) + 0.0001;  // to make it come after the TC item
                                        }
                                        else
                                        {
                                            newRow2["end"] = finalView.Rows[rowIndex]["start"];
                                            newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex]["start_unit"]) - 0.0001;  // to make it come before
                                        }
                                        try
                                        {
                                            newRow2["end_rpt_display"] = Convert.ToDateTime(newRow2["end"].ToString()).ToString("h:mm:ss tt");
                                        }
                                        catch (Exception) {}
                                        newRow2["end_unit"] = finalView.Rows[rowIndex]["end_unit"];
                                        newRow2["is_tclock"] = false;
                                        newRow2["is_header"] = false;
                                        newRow2["work_order"] = "";
                                        newRow2["is_nothing"] = true;
                                        newRow2["for_date"] = timeToCalcFor.ToShortDateString();
                                        // The gap's length is measured between the new row's own
                                        // end and start.
                                        diff = CalvaTia.Date.DateDifference.DateDiff("m", Convert.ToDateTime(newRow2["end"]), Convert.ToDateTime(newRow2["start"]));
                                        newRow2["percent_amount"] = Math.Round(diff/totalTcTimeMins, 2);
                                        diff = Math.Round(diff/60, 4);
                                        newRow2["hrs_worked"] = diff;
                                        if (Math.Round(diff, 2) != 0.0)
                                        {
                                            finalView.Rows.Add(newRow2);
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // to catch the fact that our index moved beyond the next row, therefore meaning we're at the end - thus calc the last gap.
                                    if (exc.Message.IndexOf("no row at po") != -1)
                                    {
                                        // Any other exception is ignored. The row built here
                                        // matches the one in the non-clock branch above.
                                        DataRow newRow2 = finalView.NewRow();
                                        newRow2["start"] = finalView.Rows[rowIndex - 1]["end"];
                                        if (rowIndex >= rowEndIndex)
                                        {
                                            newRow2["end"] = currTcEnd;
                                            newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex - 1]["end_unit"]) + 0.0001;  // to make it come after the TC item
                                        }
                                        else
                                        {
                                            newRow2["end"] = finalView.Rows[rowIndex]["start"];
                                            newRow2["start_unit"] = Convert.ToDouble(finalView.Rows[rowIndex]["start_unit"]) - 0.0001;  // to make it come before
                                        }
                                        try
                                        {
                                            newRow2["end_rpt_display"] = Convert.ToDateTime(newRow2["end"].ToString()).ToString("h:mm:ss tt");
                                        }
                                        catch (Exception) {}
                                        newRow2["end_unit"] = finalView.Rows[rowIndex]["end_unit"];
                                        newRow2["is_tclock"] = false;
                                        newRow2["is_header"] = false;
                                        newRow2["work_order"] = "";
                                        newRow2["is_nothing"] = true;
                                        newRow2["for_date"] = timeToCalcFor.ToShortDateString();
                                        diff = CalvaTia.Date.DateDifference.DateDiff("m", Convert.ToDateTime(newRow2["end"]), Convert.ToDateTime(newRow2["start"]));
                                        newRow2["percent_amount"] = Math.Round(diff/totalTcTimeMins, 2);
                                        diff = Math.Round(diff/60, 4);
                                        newRow2["hrs_worked"] = diff;
                                        if (Math.Round(diff, 2) != 0.0)
                                        {
                                            finalView.Rows.Add(newRow2);
                                        }
                                    }
                                }
                            }
                        }

                        rowIndex++;

                        // cont ends the walk once rowIndex passes rowEndIndex. The loop condition
                        // also stops at the current row count, which grows as gaps are appended.
                        if (rowIndex > rowEndIndex)
                        {
                            cont = false;
                        }
                    }  // while

                    // resort it
                    DataView origView = new DataView(finalView.Copy());
                    // Resorting moves the appended gap rows between their neighbours by their
                    // offset start_unit values. The view reads a copy because finalView is
                    // replaced with the result.
                    origView.Sort = "is_header DESC, start_unit ASC";
                    finalView = CalvaTia.Data.MakeTableFromDataView.MakeTable(origView);
                }  // if CalcBlankAmnts
			}

            // Vert gets at most one row per day, filled from the sums below.
            DataTable summTable = new DataTable("Vert");
            summTable.Columns.Add("hrs_tclock", Type.GetType("System.Double"));
            summTable.Columns.Add("hrs_wo", Type.GetType("System.Double"));
            summTable.Columns.Add("hrs_nothing", Type.GetType("System.Double"));
            summTable.Columns.Add("productivity_percent", Type.GetType("System.Double"));
            summTable.Columns.Add("for_date", Type.GetType("System.DateTime"));

            double wrk_hrs_tclock = 0.0;
            double wrk_hrs_wo = 0.0;
            double wrk_hrs_nothing = 0.0;
            for (int i = 0; i < finalView.Rows.Count; i++)
            {
                // Header rows are skipped first because their is_nothing is null. Clock rows count
                // toward tclock, gap rows toward nothing, and work-order rows toward wo.
                if (!(bool)finalView.Rows[i]["is_header"])
                {
                    if ((bool)finalView.Rows[i]["is_tclock"])
                    {
                        wrk_hrs_tclock+= Convert.ToDouble(finalView.Rows[i]["hrs_worked"]);
                    }
                    else if ((bool)finalView.Rows[i]["is_nothing"])
                    {
                        wrk_hrs_nothing+= Convert.ToDouble(finalView.Rows[i]["hrs_worked"]);
                    }
                    else
                    {
                        wrk_hrs_wo += Convert.ToDouble(finalView.Rows[i]["hrs_worked"]);
                    }

                }
            }
            // Productivity is work-order hours over clocked hours to four places, so 6 over 8
            // gives 0.75. It stays 0 when there are no clocked hours.
            double productivity = 0.0;
            if (wrk_hrs_tclock != 0.0)
            {
                productivity = Math.Round(wrk_hrs_wo/wrk_hrs_tclock, 4);
            }
            if (finalView.Rows.Count > 0)   // don't bother listing a row if there wasn't activity
            {
                // hrs_nothing is written as rounded clocked hours minus rounded work-order hours,
                // for example 8.00 - 6.25 = 1.75.
                summTable.Rows.Add(wrk_hrs_tclock, wrk_hrs_wo, Math.Round(wrk_hrs_tclock, 2) - Math.Round(wrk_hrs_wo, 2), productivity, timeToCalcFor.ToShortDateString());
            }

            DataSet dsReturn = new DataSet("TimeComparison");

            // The rename lets the range method's Merge match this table and Vert by name from one
            // day to the next.
            finalView.TableName = "Horiz";
            dsReturn.Tables.Add(finalView);
            dsReturn.Tables.Add(summTable);

			return dsReturn;
		}


		#region NEW METHODS
		/// <summary>
		/// Runs the procedure with the date resent as MM/dd/yyyy text and returns its first result
		/// set, renamed DayInfo. DayInfo_JustHrsWorked reads the second result set of the same
		/// procedure.
		/// </summary>
		public static DataTable DayInfo(string ConnectionString, long UserID, string Date)
		{
			SqlCommand sqlcmd = new SqlCommand();
			Date = DateTime.Parse(Date).ToString("MM/dd/yyyy"); 
			sqlcmd.Parameters.Add("@date_to_calculate", Date);
			sqlcmd.Parameters.Add("@user_id", UserID);

			DataTable retval = AccessSP.DataSet_SP(ConnectionString, "TimeClock_GetTimeWorkedForUser", sqlcmd).Tables[0];
			retval.TableName = "DayInfo";
			sqlcmd.Dispose();
			return retval;
		}

		/// <summary>
		/// Runs the same procedure as DayInfo but reads the first cell of its second result set as
		/// hours, and returns 0.0 when that set has no rows. AllUsers_Summary and
		/// AllUsers_Summary_Total call it once per user per day.
		/// </summary>
		public static double DayInfo_JustHrsWorked(string ConnectionString, long UserID, string Date)
		{
			SqlCommand sqlcmd = new SqlCommand();
			Date = DateTime.Parse(Date).ToString("MM/dd/yyyy"); 
			sqlcmd.Parameters.Add("@date_to_calculate", Date);
			sqlcmd.Parameters.Add("@user_id", UserID);

			DataTable retval = AccessSP.DataSet_SP(ConnectionString, "TimeClock_GetTimeWorkedForUser", sqlcmd).Tables[1];
			sqlcmd.Dispose();
			double hrsRetVal = 0.0;
			if (retval.Rows.Count > 0)
			{
				hrsRetVal = Convert.ToDouble(retval.Rows[0][0]);
			}
			retval.Dispose();
			retval = null;
			return hrsRetVal;
		}

		/// <summary>
		/// Loads the user's work-order time rows for the day. CompareTimesForDay reads their
		/// log_in, log_out, type, work_order, item_num and nnumber columns.
		/// </summary>
		private static DataTable DayInfo_Tech(string ConnectionString, long UserID, string Date)
		{
			SqlCommand sqlcmd = new SqlCommand();
			Date = DateTime.Parse(Date).ToString("MM/dd/yyyy"); 
			sqlcmd.Parameters.Add("@date_to_calculate", Date);
			sqlcmd.Parameters.Add("@user_id", UserID);

			DataTable retval = AccessSP.Table_SP(ConnectionString, "TimeClock_GetTechTimesForUser_Day", sqlcmd);
			retval.TableName = "DayInfo_Tech";
			sqlcmd.Dispose();
			return retval;
		}

		/// <summary>
		/// Collects DayInfo for each day from StartDate through EndDate inclusive and returns the
		/// combined DayInfo table. The first day's copy is added to a DataSet, and later days are
		/// merged into it by table name. A negative day count throws before any query.
		/// </summary>
		public static DataTable DayInfo_Range(string ConnectionString, long UserID, string StartDate, string EndDate)
		{
			DataSet retVal = new DataSet("DayInfo");
			DataTable temp = new DataTable("DayInfo");

			DateTime currDate = DateTime.Parse(StartDate);
			DateTime endDate = DateTime.Parse(EndDate);

			double diff = CalvaTia.Date.DateDifference.DateDiff("d", endDate, currDate);
			int diffInt = Convert.ToInt32(Math.Ceiling(diff));
			if (diffInt < 0)
			{
				throw new ApplicationException("invalid date range");
			}
			for (int i = 0; i <= diffInt || i == 0; i++)
			{
				if (i == 0)
				{
					retVal.Tables.Add(DayInfo(ConnectionString, UserID, currDate.ToShortDateString()).Copy());
				}
				else
				{
					retVal.Merge(DayInfo(ConnectionString, UserID, currDate.ToShortDateString()).Copy());
				}
				currDate = currDate.AddDays(1.0);
			}

			return retVal.Tables[0];
		}

		/// <summary>
		/// Builds one row per user per day, with hours from DayInfo_JustHrsWorked, so 10 users over
		/// 7 days make 70 procedure calls. User ID and name come from the first two columns of
		/// List_TimeClockUsers. Enum_SortBy.Employee sorts by employee then date; any other value
		/// sorts by date then employee.
		/// </summary>
		public static DataView AllUsers_Summary(string ConnectionString, string LocationID, bool ViewAllLocations, string StartDate, string EndDate, Enum_SortBy s)
		{
			// An empty LocationID forces all locations whatever the flag says.
			if (LocationID == "")
			{
				ViewAllLocations = true;
			}
			DataTable users = LanraRel.Config.Users.List_TimeClockUsers(ConnectionString, LocationID, ViewAllLocations, true);
			DataTable retVal = new DataTable("Summary");
			retVal.Columns.Add("employee", Type.GetType("System.String"));
			retVal.Columns.Add("employee_id", Type.GetType("System.String"));
			retVal.Columns.Add("date_worked", Type.GetType("System.DateTime"));
			retVal.Columns.Add("hrs_worked", Type.GetType("System.Double"));

			long UserID = 0;

			DateTime currDate = DateTime.Parse(StartDate);
			DateTime endDate = DateTime.Parse(EndDate);

			double diff = CalvaTia.Date.DateDifference.DateDiff("d", endDate, currDate);
			int diffInt = Convert.ToInt32(Math.Ceiling(diff));
			if (diffInt < 0)
			{
				throw new ApplicationException("invalid date range");
			}

			for (int i = 0; i < users.Rows.Count; i++)
			{
				UserID = Convert.ToInt64(users.Rows[i][0]);
				DateTime dayToCalc = currDate;
				// j runs from 0 through diffInt, giving one row per day inclusive of both ends.
				for (int j = 0; j <= diffInt; j++)
				{
					DataRow dr = retVal.NewRow();
					dr["employee"] = users.Rows[i][1].ToString();
                    dr["employee_id"] = users.Rows[i]["employee_id"].ToString();
					dr["date_worked"] = dayToCalc.ToShortDateString();
					dr["hrs_worked"] = DayInfo_JustHrsWorked(ConnectionString, UserID, dayToCalc.ToShortDateString());
					retVal.Rows.Add(dr);
					dayToCalc = dayToCalc.AddDays(1.0);
				}
			}

			DataView finalView = new DataView(retVal);
			if (s == Enum_SortBy.Employee)
			{
				finalView.Sort = "employee ASC, date_worked ASC";
			}
			else
			{
				finalView.Sort = "date_worked ASC, employee ASC";
			}
			return finalView;
		}

        public static DataTable AllUsers_Summary_Total_OTByWeek(string ConnectionString, string LocationID, bool ViewAllLocations, string StartDate, string EndDate, bool BreakdownByWeek)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@DateStart", System.Data.SqlDbType.DateTime, 8);
            sqlcmd.Parameters.Add("@DateEnd", System.Data.SqlDbType.DateTime, 8);
            sqlcmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters.Add("@view_all", System.Data.SqlDbType.Bit, 1);
            sqlcmd.Parameters.Add("@NoSuperRollup", System.Data.SqlDbType.Bit, 1);

            if (StartDate == "" || !(CalvaTia.Text.TextFuncs.IsDate(StartDate)))
            {
                sqlcmd.Parameters["@DateStart"].Value = System.DBNull.Value;
            }
            else
            {
                sqlcmd.Parameters["@DateStart"].Value = StartDate;
            }

            if (EndDate == "" || !(CalvaTia.Text.TextFuncs.IsDate(EndDate)))
            {
                sqlcmd.Parameters["@DateEnd"].Value = System.DBNull.Value;
            }
            else
            {
                sqlcmd.Parameters["@DateEnd"].Value = EndDate;
            }

            sqlcmd.Parameters["@loc_id"].Value = LocationID;
            sqlcmd.Parameters["@view_all"].Value = ViewAllLocations;
            sqlcmd.Parameters["@NoSuperRollup"].Value = BreakdownByWeek;

            DataTable retVal = AccessSP.Table_SP(ConnectionString, "TimeClock_Employee_HrsWorkedByWeek", sqlcmd);
            sqlcmd.Dispose();
            sqlcmd = null;
            return retVal;
        }

		/// <summary>
		/// Totals each user's hours over the range day by day through DayInfo_JustHrsWorked. showOT
		/// starts from the TimeClock__Reports_NoOvertime option and is forced false unless
		/// ForExport. When it is false, an ot_hrs_worked column is added, and hours past the user's
		/// threshold go there.
		/// </summary>
		public static DataTable AllUsers_Summary_Total(string ConnectionString, string LocationID, bool ViewAllLocations, string StartDate, string EndDate, bool ForExport)
		{
			bool showOT = LanraRel.Config.Options_All.TimeClock__Reports_NoOvertime(ConnectionString);
			if (!ForExport)
			{
				showOT = false;
			}

			DataTable retView = new DataTable("TimeClockTotals");
			retView.Columns.Add("employee", Type.GetType("System.String"));
			retView.Columns.Add("employee_id", Type.GetType("System.String"));
			retView.Columns.Add("hrs_worked", Type.GetType("System.Double"));
			if (!showOT)
			{
				retView.Columns.Add("ot_hrs_worked", Type.GetType("System.Double"));
			}

			DateTime currDate = DateTime.Parse(StartDate);
			DateTime endDate = DateTime.Parse(EndDate);

			double diff = CalvaTia.Date.DateDifference.DateDiff("d", endDate, currDate);
			int diffInt = Convert.ToInt32(Math.Ceiling(diff));
			if (diffInt < 0)
			{
				throw new ApplicationException("invalid date range");
			}


			double wh = 0.0;
			double woth = 0.0;
			double hrs = 0.0;
			long userId = 0;
			double otStart = 0.0;

			DataTable users = LanraRel.Config.Users.List_TimeClockUsers_WithOTHrs(ConnectionString, LocationID, ViewAllLocations);


			// get hrs worked for each user for this range
			for (int i = 0; i < users.Rows.Count; i++)
			{
				userId = Convert.ToInt64(users.Rows[i][0]);
				// The threshold comes from ot_hours_start_timeclock; a value of zero or less falls
				// back to 8 hours.
				otStart = Convert.ToDouble(users.Rows[i]["ot_hours_start_timeclock"]);
				wh = 0;
				woth = 0.0;
				if (otStart <= 0.0)
				{
					otStart = 8.0;
				}
			
				for (int j = 0; j <= diffInt; j++)
				{
					// get hrs worked
					hrs = DayInfo_JustHrsWorked(ConnectionString, userId, currDate.AddDays(j).ToShortDateString());

					// totals for each day
					if (showOT)
					{
						// Here wh gains otStart plus (hrs - otStart), which is hrs itself, and
						// woth is cleared each day. So 10 hours at an 8-hour threshold adds 10 to
						// wh.
						wh+= otStart;
						woth+= hrs - otStart;

						wh += woth;
						woth = 0.0;
					}
					else
					{
						// Otherwise each day is split at the threshold. With otStart 8, days of 10
						// and 6 hours give wh 14 and woth 2.
						if (hrs > otStart)
						{
							wh += otStart;
							woth += hrs - otStart;
						}
						else
						{
							wh += hrs;
						}
					}
				}

				// When showOT is true the table has no ot_hrs_worked column, so only the combined
				// hours are written.
				if (showOT)
				{
					DataRow dr = retView.NewRow();
					dr["employee"] = users.Rows[i][1].ToString();
                    dr["employee_id"] = users.Rows[i]["employee_id"].ToString();
					dr["hrs_worked"] = wh;
					retView.Rows.Add(dr);
				}
				else
				{
					DataRow dr = retView.NewRow();
					dr["employee"] = users.Rows[i][1].ToString();
                    dr["employee_id"] = users.Rows[i]["employee_id"].ToString();
					dr["hrs_worked"] = wh;
					dr["ot_hrs_worked"] = woth;
					retView.Rows.Add(dr);
				}
			}
			return retView;
		}

		/// <summary>
		/// Loads the log for one date, resent as MM/dd/yyyy text, and returns the procedure's table
		/// unchanged.
		/// </summary>
		public static DataTable Log_ForDay(string ConnectionString, string Date)
		{
			SqlCommand sqlcmd = new SqlCommand();
			Date = DateTime.Parse(Date).ToString("MM/dd/yyyy");
			sqlcmd.Parameters.Add("@date_to_load", Date);

			return AccessSP.Table_SP(ConnectionString, "TimeClock_Log_LoadForDay", sqlcmd);
		}
		#endregion


		/// <summary>
		/// Passes the range and the Group text, as VarChar(50), to the productivity report
		/// procedure.
		/// </summary>
		public static DataTable Productivity(string ConnectionString, string StartDate, string EndDate, string Group)
		{
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@start_date", System.Data.SqlDbType.DateTime, 8);
            sqlcmd.Parameters.Add("@end_date", System.Data.SqlDbType.DateTime, 8);
            sqlcmd.Parameters.Add("@grouping", System.Data.SqlDbType.VarChar, 50);
            // The dates are sent as dates with the time part dropped. An unparseable input throws
            // before any database call.
            sqlcmd.Parameters["@start_date"].Value = DateTime.Parse(StartDate).Date;
            sqlcmd.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;
            sqlcmd.Parameters["@grouping"].Value = Group;

			DataTable retVal = AccessSP.Table_SP(ConnectionString, "RPT_TIME_PRODUCTIVITY", sqlcmd);
            sqlcmd.Dispose();
            return retVal;
		}


		/// <summary>
		/// Returns the procedure's table for all users over the range. As in Productivity, the
		/// dates are sent without their time part.
		/// </summary>
		public static DataTable AllEmployees_Detail(string ConnectionString, string StartDate, string EndDate)  // Summary
		{
			SqlCommand sqlcmd = new SqlCommand();
			sqlcmd.Parameters.Add("@date_start", System.Data.SqlDbType.DateTime, 8);
			sqlcmd.Parameters.Add("@date_end", System.Data.SqlDbType.DateTime, 8);

			sqlcmd.Parameters["@date_start"].Value = DateTime.Parse(StartDate).Date;
			sqlcmd.Parameters["@date_end"].Value = DateTime.Parse(EndDate).Date;

			DataTable retVal = AccessSP.Table_SP(ConnectionString, "TimeClock_GetTimeWorkedForAllUsers", sqlcmd);
			sqlcmd.Dispose();
			return retVal;
		}

	}
}
