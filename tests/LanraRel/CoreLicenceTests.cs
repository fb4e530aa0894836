/*
 * Loads version permissions from a company row built in memory and a freshly written settings
 * file. The stored serial, empty here, grants no module and no licences, while the company name
 * still comes through.
 */
using System;
using System.Data;
using System.IO;
using LanraRel.Config;
using Xunit;

namespace Tests.LanraRelCore
{
	public class CoreLicenceTests
	{
		// A company row as Company_Select returns it, without a database.
		class StoredCompany : CompanyInfo
		{
			/// <summary>
			/// Passes an empty string to the base and fills its DataSet directly, so no query is
			/// made.
			/// </summary>
			public StoredCompany(string serial) : base("")
			{
				DataTable t = new DataTable("Company");
				t.Columns.Add("name");
				t.Columns.Add("city");
				t.Columns.Add("support_end");
				t.Columns.Add("use_support_end", typeof(bool));
				t.Columns.Add("licensed", typeof(int));
				t.Columns.Add("serial");
				// The row claims 5 licences, but the test expects 0 because the serial is refused.
				t.Rows.Add("Acme Aviation", "Wichita", "1/1/2030", true, 5, serial);
				ds.Tables.Add(t);
			}
		}

		[Theory]
		[InlineData("")]
		public void VersionPermissions_ReadsEBisIni_AndRefusesTheStoredSerial(string serial)
		{
			string dir = Path.Combine(Path.GetTempPath(), "ebis_lic_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			new CreateConfigFile(false, dir);

			VersionPermissions vp = new VersionPermissions(new StoredCompany(serial), dir);
			vp.Load();

			Assert.Equal("Acme Aviation", vp.MainCompanyName);
			Assert.False(vp.IsMaintenance);
			Assert.False(vp.IsRepairOrder);
			Assert.Equal(0, vp.NumberLicensed);
		}
	}
}
