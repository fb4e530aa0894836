/*
 * Checks the WHERE builder: each filter type's clause, joining onto an existing clause with AND,
 * quote doubling in text, and replacing date tags with dates.
 */
using System;
using CalvaTia.Data;
using Xunit;

namespace Tests.CalvaTia
{
	public class MakeWhereTests
	{
		[Fact]
		public void TextRange_QuotesBothEndsAndJoinsWithAnd()
		{
			string where = "qty > 0";
			// The upper end "B" is padded with "zzzzzz" so values starting with B fall inside the
			// <= bound, and A'1 has its quote doubled.
			MakeWhere.AddToWhereStatement_AndMakeWhere(ref where, AddFilterType.TextRange, "part_number", "", "A'1", "B", 0);
			Assert.Equal("qty > 0 AND part_number >= 'A''1' AND part_number <= 'Bzzzzzz'", where);
		}

		[Theory]
		[InlineData(AddFilterType.IsNull, "vendor IS NULL")]
		[InlineData(AddFilterType.IsNotNull, "vendor IS NOT NULL")]
		[InlineData(AddFilterType.NumberGreater, "vendor > 5")]
		[InlineData(AddFilterType.TextEqual, "vendor = 'O''Neil'")]
		[InlineData(AddFilterType.Date_GreaterEqual, "vendor >= 'O''Neil'")]
		[InlineData(AddFilterType.Date_LessEqual, "vendor <= 'O''Neil'")]
		public void EachFilterType_StartsAnEmptyWhere(AddFilterType type, string expected)
		{
			string where = "";
			// Text and date filter types take the text argument O'Neil, while the number type
			// takes 5.
			MakeWhere.AddToWhereStatement_AndMakeWhere(ref where, type, "vendor", "O'Neil", "", "", 5);
			Assert.Equal(expected, where);
		}

		[Fact]
		public void AddToWhereStatement_DropsATrailingAnd()
		{
			string where = "a = 1 AND ";
			MakeWhere.AddToWhereStatement(ref where, "b = 2");
			// Doubled spaces are collapsed before comparing, so only the single AND is checked,
			// not the spacing around it.
			Assert.Equal("a = 1 AND b = 2", where.Replace("  ", " "));
		}

		[Fact]
		public void InsertCurrentDate_ReplacesEachDateTag()
		{
			string sql = MakeWhere.InsertCurrentDate("d >= '[Date]' AND d < '[Date, 2]'");
			// The [Date, 2] tag becomes today plus two days in short-date form.
			Assert.Equal("d >= '" + DateTime.Now.ToShortDateString() + "' AND d < '" + DateTime.Now.AddDays(2).ToShortDateString() + "'", sql);
		}
	}
}
