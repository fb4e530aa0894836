/*
 * Checks writing and reading the connection settings file. A file read back in the format it was
 * written in gives the default connection string. Reading it in the other format, or from a folder
 * without the file, throws. Stored values and a pooling flag appear in the built string. Each test
 * uses a new GUID-named temp folder.
 */
using System;
using System.Data;
using System.IO;
using LanraRel.Config;
using LanraRel.Security;
using Xunit;

namespace Tests.LanraRelCore
{
	public class CoreConfigFileTests
	{
		static string NewDir()
		{
			string d = Path.Combine(Path.GetTempPath(), "ebis_cfg_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void CreateConfigFile_ThenConfigFile_GivesDefaultConnection(bool DoNotEncrypt)
		{
			string dir = NewDir();
			// DoNotEncrypt true writes plain XML, which the StartsWith check tells apart from the
			// encrypted text.
			new CreateConfigFile(DoNotEncrypt, dir);

			// The backslash is part of the file name here, joined to the folder the same way the
			// reader does.
			string text = File.ReadAllText(dir + "\\EBis.ini");
			Assert.Equal(DoNotEncrypt, text.StartsWith("<EBis_Config>"));
			// The defaults shown have an empty server and password.
			Assert.Equal("Data Source=;Initial Catalog=EBis3;User ID=sa;Password=;", ConfigFile.GetConnectionString(DoNotEncrypt, dir));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ConfigFile_ReadInTheOtherFormat_Throws(bool WrittenPlain)
		{
			string dir = NewDir();
			new CreateConfigFile(WrittenPlain, dir);
			// ThrowsAny accepts any exception type, because the test only requires that the read
			// fails.
			Assert.ThrowsAny<Exception>(() => ConfigFile.GetConnectionString(!WrittenPlain, dir));
		}

		[Fact]
		public void ConfigFile_MissingFile_Throws()
		{
			Assert.ThrowsAny<IOException>(() => ConfigFile.GetConnectionString(false, NewDir()));
		}

		[Fact]
		public void ConfigFile_UsesStoredValues_AndDisablesPooling()
		{
			DataTable T = new DataTable("Configuration");
			foreach (string c in new[] { "server", "username", "password", "catalog", "disable_pooling" })
				T.Columns.Add(c);
			// disable_pooling set to "true" adds Pooling=false at the end of the string.
			T.Rows.Add("srv\\SQL", "shop", "pw", "Hangar", "true");
			DataSet ds = new DataSet("EBis_Config");
			ds.Tables.Add(T);

			string dir = NewDir();
			// DoActualWork with true produces the encrypted form that new ConfigFile(dir) then
			// reads in LoadInfo.
			File.WriteAllText(dir + "\\EBis.ini", EBisEncryption.DoActualWork(true, ds.GetXml(), "CONFIG_ENCRYPTION_KEY_PLACEHOLDER"));

			ConfigFile cf = new ConfigFile(dir);
			cf.LoadInfo();
			Assert.Equal("Data Source=srv\\SQL;Initial Catalog=Hangar;User ID=shop;Password=pw;Pooling=false;", cf.ConnectionString);
		}
	}
}
