/*
 * Checks the CalvaTia text, formatting and date helpers against fixed inputs, mostly under the
 * en-US culture set by the constructor. xUnit builds a new instance for each test, so every test
 * starts in en-US; tests that switch the thread to de-DE show which results follow the culture and
 * which do not.
 */
using System;
using System.Globalization;
using System.Threading;
using CalvaTia.Date;
using CalvaTia.Formatting;
using CalvaTia.Text;
using Xunit;

namespace Tests.CalvaTia
{
	public class TextDateTests
	{
		public TextDateTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		}

		[Fact]
		public void TextFuncs_CountWordsAndCut()
		{
			// Matches overlap: aa is found at index 0 and at index 1 of aaa.
			Assert.Equal(2, TextFuncs.PatternCount("aaa", "aa"));
			Assert.Equal("Hello Big World", TextFuncs.CapitalizeFirstLetter_EveryWord("hELLO big wORLD"));
			Assert.Equal("ab", TextFuncs.Left("abc", 2));
			// A count past the length returns the whole string; ConvertToInteger gives 0 for text
			// that does not parse.
			Assert.Equal("abc", TextFuncs.Right("abc", 9));
			Assert.Equal("file.asp", TextFuncs.FileName_FromFullWebAddress("http://site.example/a/file.asp"));
			Assert.Equal(0, TextFuncs.ConvertToInteger("x1"));
		}

		[Fact]
		public void Formatting_BuildsAddressAndLines()
		{
			// The empty third street line is left out, so four lines joined by CR LF remain.
			Assert.Equal("Shop\r\n1 Main\r\nHangar 2\r\nAustin, TX 78701 USA",
				Formatting.MakeFullAddressInfo("Shop", "1 Main", "", "Hangar 2", "Austin", "TX", "78701", "USA", true));
			Assert.Equal("A B", Formatting.AddToLine("A ", "B"));
			Assert.Equal("A\r\nB", Formatting.AddLineToString("A\r\n", "B"));
			// Slash and colon become hyphens and the space becomes an underscore.
			Assert.Equal("A-B-_c", Formatting.MakeStringSafe("A/B: c"));
			Assert.Equal("report", Formatting.TrimLastCharactersIfExist("report.csv", ".csv"));
			Assert.Equal("$1,234.50", Formatting.FormatAsCurrency(1234.5, 0));
			Assert.Equal("00042", Formatting.FormatAsNumber_WithMinLength(42, 5));
		}

		[Fact]
		public void NumberFormat_PrintsTheCulturesSeparators()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			Assert.Equal("1.234,50", 1234.5.ToString(Formatting.GetNumberFormat()));
		}

		[Fact]
		public void CityStateZip_OutsideDollarCultures_KeepsTheState()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// Under de-DE the zip comes before the city and the state is kept, with two spaces
			// before the country.
			Assert.Equal("10115 Berlin BE  Germany", Formatting.MakeCityStateZipLine("Berlin", "BE", "10115", "Germany", true));
		}

		[Theory]
		[InlineData("d", 1.5)]
		[InlineData("m", 2160)]
		[InlineData("q", 4 * 1.5 / 365)]
		public void DateDiff_SubtractsSecondFromFirst(string unit, double expected)
		{
			DateTime start = new DateTime(2024, 1, 1);
			// The later date goes first, so 36 hours give 1.5 days, 2160 minutes and 1.5 × 4 / 365
			// quarters.
			Assert.Equal(expected, DateDifference.DateDiff(unit, start.AddHours(36), start), 6);
		}

		[Theory]
		[InlineData(2024, 29)]
		[InlineData(2100, 28)]
		public void February_FollowsTheLeapYearRule(int year, int days)
		{
			// 2100 is divisible by 100 but not by 400, so February has 28 days.
			Assert.Equal(days, LastDayInMonth.NumberOfDaysInMonth(new DateTime(year, 2, 1)));
			Assert.Equal(days, LastDayInMonth.GetLastDay(new DateTime(year, 2, 10)).Day);
		}

		[Fact]
		public void Dates_FormatAndCompare()
		{
			Assert.Equal("03/05/2024", PrepareShortDate.Prep("3/5/2024"));
			Assert.Equal("not a date", PrepareShortDate.Prep("not a date"));
			// Equal dates count as the end being bigger; only a start after the end gives false.
			Assert.True(Compare.IsEndDateBigger("1/1/2024", "1/1/2024"));
			Assert.False(Compare.IsEndDateBigger("1/2/2024", "1/1/2024"));
			Assert.Equal("3/5/2024", TextFuncs.Format_ShortDate_USAFormat("2024-03-05"));
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			// The USA format comes out the same under de-DE, and an unparseable string gives an
			// empty result.
			Assert.Equal("3/5/2024", TextFuncs.Format_ShortDate_USAFormat("2024-03-05"));
			Assert.Equal("", TextFuncs.Format_ShortDate_USAFormat("soon"));
		}
	}
}
