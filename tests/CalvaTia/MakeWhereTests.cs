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
			MakeWhere.AddToWhereStatement_AndMakeWhere(ref where, AddFilterType.TextRange, "part_number", "", "A'1", "B", 0);
			Assert.Equal("qty > 0 AND part_number >= 'A''1' AND part_number <= 'Bzzzzzz'", where);
		}
	}
}
