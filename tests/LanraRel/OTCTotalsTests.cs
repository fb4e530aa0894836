using System;
using System.Data;
using LanraRel.Records.OTC;
using Xunit;

namespace Tests.LanraRelRecords
{
	public class OTCTotalsTests
	{
		// A loaded sale head carrying only the parts-discount columns.
		private static OTC_Overview Sale(bool use, bool overCost, double percent)
		{
			OTC_Overview ov = new OTC_Overview("", "");
			DataTable dt = ov.GetActualDataTable();
			dt.Columns.Add("parts_dis", typeof(bool));
			dt.Columns.Add("parts_dis_overcost", typeof(bool));
			dt.Columns.Add("parts_percent", typeof(double));
			dt.Rows.Add(use, overCost, percent);
			return ov;
		}

		[Theory]
		[InlineData(false, true, 0.25, 20.00)]   // discount off: the price stands, over-cost flag or not
		[InlineData(true, false, 0.10, 18.00)]   // percentage off the price
		[InlineData(true, true, 0.25, 13.33)]    // over cost by margin: cost / (1 - rate)
		[InlineData(true, true, 1.00, 10.00)]    // a 100% margin would divide by zero: price falls back to cost
		public void PartsDiscount(bool use, bool overCost, double percent, double expected)
		{
			double price = Totals_SingleInvoice.CalculateTotalDiscount(Sale(use, overCost, percent), 20.00, 10.00);
			Assert.Equal(expected, Math.Round(price, 2));
		}
	}
}
