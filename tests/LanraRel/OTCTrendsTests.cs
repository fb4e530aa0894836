/*
 * Checks that a date range splits into three back-to-back periods given as start and end pairs,
 * here 1–4, 5–8 and 9–11.
 */
using System;
using LanraRel.Records.OTC;
using Xunit;

namespace Tests.LanraRelRecords
{
	public class OTCTrendsTests
	{
		[Fact]
		public void TrendPeriods_SplitRangeInThreeBackToBack()
		{
			DateTime[] d = Customer_Trends.GetDatesFromRange("2020-01-01", "2020-01-11");
			Assert.Equal(new[] { 1, 4, 5, 8, 9, 11 }, Array.ConvertAll(d, x => x.Day));
		}
	}
}
