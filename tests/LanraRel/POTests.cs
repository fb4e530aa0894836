/*
 * Checks destination wording for purchase-order parts, and checks that the totals export refuses
 * one format before any query.
 */
using System;
using LanraRel.Records.PO;
using LanraRel.Records.PO.Parts;
using Xunit;

namespace Tests.LanraRelRecords
{
	public class POTests
	{
		/// <summary>
		/// Work orders show the item number and repair orders omit it at 0. Stock ignores both, and
		/// an unknown type gives an empty string.
		/// </summary>
		[Theory]
		[InlineData("Work Order", "1234", 2, "W/O No. 1234, Item 2")]
		[InlineData("Repair Order", "77", 0, "R/O No. 77")]
		[InlineData("Stock", "99", 3, "Stock")]
		[InlineData("Stock (Owner)", "SMITH", 0, "Stock (Owner): SMITH")]
		[InlineData("Elsewhere", "1", 1, "")]
		public void DestinationWording(string type, string number, int item, string expected)
		{
			Assert.Equal(expected, Parts.MakeFullDestinationWording(type, number, item));
		}

		// The Quickbooks format is refused before any query is made.
		[Fact]
		public void TotalsExport_RefusesQuickbooks()
		{
			POTotals_Parameters o = new POTotals_Parameters();
			Assert.Throws<ApplicationException>(() =>
				PO_Totals_Multiple.Export_POTotals("", "", "", true, o, ExportFormats.Quickbooks, "unused.csv"));
		}
	}
}
