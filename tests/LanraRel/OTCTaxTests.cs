/*
 * Checks the usage-tax calculation with an options row, built in memory, that taxes only parts and
 * AOG, while the percent, minimum and maximum vary.
 */
using System;
using System.Data;
using LanraRel.Config;
using LanraRel.Records.OTC;
using Xunit;

namespace Tests.LanraRelRecords
{
	public class OTCTaxTests
	{
		// A usage-tax row as Options_OTCUsageTax_Load returns it, taxing parts and AOG only.
		private static OTC_UsageTax UsageTax(double percent, double min, double max)
		{
			OTC_UsageTax u = new OTC_UsageTax("");
			foreach (string c in new[] { "parts", "aog", "shipping_in", "shipping_out", "drop_ship", "hazardous", "misc" })
				u.dt.Columns.Add(c, typeof(bool));
			foreach (string c in new[] { "tax_percent", "min_amount", "max_amount" })
				u.dt.Columns.Add(c, typeof(double));
			// The booleans go in column order, so parts and aog are true and the other five false;
			// the percent, minimum and maximum follow.
			u.dt.Rows.Add(true, true, false, false, false, false, false, percent, min, max);
			return u;
		}

		[Fact]
		public void UsageTax_ZeroPercentTaxesNothing()
		{
			// Zero percent gives no tax even with a minimum of 5, and no items are listed.
			OTCTaxInfo t = CalcTax.FigureOutTax_Usage(UsageTax(0, 5, 0), 100, 10, 10, 10, 10, 10, 10);
			Assert.Equal(0, t.TotalTax);
			Assert.Equal("", t.ItemsTaxed);
		}

		[Fact]
		public void UsageTax_ListsTaxedChargesWithoutLeadingSeparator()
		{
			// Only the two charges the row taxes are listed, AOG before Parts.
			OTCTaxInfo t = CalcTax.FigureOutTax_Usage(UsageTax(0.1, 0, 0), 20, 7, 7, 3, 7, 7, 7);
			Assert.Equal("Taxed Items:\r\nAOG, Parts", t.ItemsTaxed);
			Assert.StartsWith("Taxable Subtotals (Before Tax):\r\nAOG = ", t.TaxableAmountBreakdown);
		}

		// The tax is held between the minimum and the maximum; 0 means no limit.
		[Theory]
		[InlineData(10, 0.05, 5, 0, 5)]
		[InlineData(1000, 0.1, 0, 30, 30)]
		public void UsageTax_KeptWithinMinAndMax(double parts, double percent, double min, double max, double expected)
		{
			// Worked: 10 × 0.05 = 0.5 is raised to the minimum of 5, and 1000 × 0.1 = 100 is cut
			// to the maximum of 30.
			OTCTaxInfo t = CalcTax.FigureOutTax_Usage(UsageTax(percent, min, max), parts, 0, 0, 0, 0, 0, 0);
			Assert.Equal(expected, t.TotalTax);
		}
	}
}
