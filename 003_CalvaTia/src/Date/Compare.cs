/*
 * Parses two date strings and returns true when the end date is the same as or later than the
 * start. Text that does not parse throws out of DateTime.Parse.
 */
using System;

namespace CalvaTia.Date
{
	public class Compare
	{
		public Compare()
		{
		}
		public static bool IsEndDateBigger(string StartDate, string EndDate)
		{
			DateTime d1=DateTime.Parse(StartDate);
			DateTime d2=DateTime.Parse(EndDate);
			int c=DateTime.Compare(d1,d2);
			if(c==1)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
