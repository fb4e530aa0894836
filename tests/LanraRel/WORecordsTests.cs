using LanraRel.Records.Customers;
using LanraRel.Records.WO;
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
			Assert.Equal(expected, Aircraft.GetEngineType(engine));
		}
	}
}
