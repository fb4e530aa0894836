/*
 * Checks work-order helpers: turning item status names into numbers, engine text into a
 * maintenance type, and splitting log-book items at page breaks.
 */
using System.Data;
using LanraRel.Records.Customers;
using LanraRel.Records.WO;
using LanraRel.Records.WO.Reports;
using Xunit;

namespace Tests.LanraRel
{
	public class WORecordsTests
	{
		[Theory]
		[InlineData("Open", 10)]
		[InlineData("Waiting on Parts", 11)]
		public void ItemStatusNumber_BuiltInOrCustomLookup(string status, int expected)
		{
			Assert.Equal(expected, Estimate.GetItemStatusNumber(status));
		}

		[Theory]
		[InlineData("TWIN", MaintenanceType.Twin)]
		[InlineData(" jet ", MaintenanceType.Jet)]
		[InlineData("Helicopter", MaintenanceType.Helicopter)]
		[InlineData("Piston", MaintenanceType.Single)]
		public void EngineType_IgnoresCaseAndDefaultsToSingle(string engine, MaintenanceType expected)
		{
			// The cases show trimming and case-insensitive matching, and any other text becomes
			// Single.
			Assert.Equal(expected, Aircraft.GetEngineType(engine));
		}

		// Item text without a page-break marker stays one page, printed once.
		[Fact]
		public void LogBookItems_WithoutPageBreak_StayOneRow()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("AllItems", typeof(string));
			dt.Columns.Add("pg_brk_after", typeof(bool));
			// pg_brk_after starts null and comes back false, so the split also fills in the flag.
			dt.Rows.Add("Replaced tire", null);
			LogBooks.SeparateDataIfPageBreaks(dt);
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("Replaced tire", dt.Rows[0]["AllItems"]);
			Assert.Equal(false, dt.Rows[0]["pg_brk_after"]);
		}
	}
}
