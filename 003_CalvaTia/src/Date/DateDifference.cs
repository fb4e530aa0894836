/*
 * Returns startDate minus endDate in the unit picked by a case-insensitive code, so the result is
 * negative when startDate is the earlier date.
 */
using System;

namespace CalvaTia.Date
{
	public class DateDifference
	{
		public DateDifference()
		{
		}

		/// <SUMMARY>Subtracts two dates</SUMMARY>
		public static double DateDiff(string howtocompare, System.DateTime startDate, System.DateTime endDate)
		{
			double diff=0;
			try
			{
				// Start minus end: a start of Jan 10 and an end of Jan 1 gives 9 days, and
				// swapping them gives -9. Years and quarters use a flat 365-day year, so 730 days
				// gives 2 years or 8 quarters.
				System.TimeSpan diffDate=new TimeSpan((startDate.Ticks-endDate.Ticks));
				// "m" means minutes and "mm" means milliseconds, and any code not listed falls
				// back to whole days.
				switch(howtocompare.ToLower())
				{
					case("m")://Minutes
						diff=System.Convert.ToDouble(diffDate.TotalMinutes);
						break;
					case("s")://Seconds
						diff=System.Convert.ToDouble(diffDate.TotalSeconds);
						break;
					case("t")://Ticks
						diff=System.Convert.ToDouble(diffDate.Ticks);
						break;
					case("mm")://Milliseconds
						diff=System.Convert.ToDouble(diffDate.TotalMilliseconds);
						break;
					case("yyyy")://Approximate Years
						diff=System.Convert.ToDouble((diffDate.TotalDays/365));
						break;
					case("q")://Approximate Quarters
						diff=System.Convert.ToDouble(((diffDate.TotalDays/365)*4));
						break;
					default://days
						diff=System.Convert.ToDouble(diffDate.TotalDays);
						break;
				}

			}
			catch(Exception)
			{
				diff=-1;
			}
			return diff;
		}
	}
}
