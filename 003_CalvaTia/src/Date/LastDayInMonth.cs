/*
 * Gives the last day of a date's month, either as a DateTime or as a day count from a month table
 * in which February has 29 days in leap years.
 */
using System;

namespace CalvaTia.Date
{
	public class LastDayInMonth
	{
		public LastDayInMonth()
		{
		}

		///+Doesn't fail+
		public static DateTime GetLastDay(DateTime dtStartDate)
		{
			// The time of day is dropped: 2024-02-10 15:30 gives 2024-02-29 00:00.
			return new DateTime(dtStartDate.Year, dtStartDate.Month, System.DateTime.DaysInMonth(dtStartDate.Year, 
				dtStartDate.Month)); 
		}

		///Gets the last day in a month as number
		public static int NumberOfDaysInMonth(DateTime dtDate)
		{
			switch (dtDate.Month)
			{	
				case 1:
					return 31;
				case 2:
					if (DateTime.IsLeapYear(dtDate.Year))
					{
						return 29;
					}
					else
					{
						return 28; 
					}
				case 3:
					return 31;
				case 4:
					return 30;
				case 5:
					return 31;
				case 6:
					return 30;
				case 7:
					return 31;
				case 8:
					return 31; 
				case 9:
					return 30; 
				case 10:
					return 31; 
				case 11:
					return 30;
				case 12:
					return 31; 
				default:
					return 30; 
			}
		}
	}

}
