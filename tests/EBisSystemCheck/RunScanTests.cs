/*
 * Checks the client-setup scan, which reports line by line whether the client folder, the launcher
 * exe, its XML config, the server path and the server's files are in order. Each test runs in its
 * own temp folder, which the constructor makes current and Dispose removes, so the fixed client
 * path lands there as a relative name. Put writes each file both under nested folders and as one
 * backslash-named file, because the scan reads paths both ways. MakeTable turns the scan text into
 * one row per line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EBisSystemCheck;
using Xunit;

namespace Tests.EBisSystemCheck
{
	// EBis3_Setup looks in its own folder c:\Program Files\EBis 3 Client, a relative path under Mono: each test runs in
	// a folder of its own (with MONO_IOMAP=all, which maps the backslashes of the absolute server paths).
	public class RunScanTests : IDisposable
	{
		/// <summary>
		/// Kept with backslashes because the expected messages quote it exactly as the scan prints
		/// it.
		/// </summary>
		private const string Client = @"c:\Program Files\EBis 3 Client";
		private readonly string oldDir = Directory.GetCurrentDirectory();
		/// <summary>
		/// These are instance fields, and xUnit makes a new instance per test, so each test gets
		/// its own folder.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "syscheck_" + Guid.NewGuid().ToString("N"));

		public RunScanTests()
		{
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(oldDir);
			// rm -rf removes the whole folder, including the backslash-named files, and
			// WaitForExit keeps Dispose from returning before the folder is gone.
			Process.Start("rm", "-rf " + dir).WaitForExit();
		}

		// File.Exists takes a client path as one name in the current folder; DataSet.ReadXml turns its backslashes
		// into folders. The file is made under both (a move keeps the name as given).
		private static void Put(string name, string text)
		{
			string nested = name.Replace('\\', '/');
			// For a client path this creates the folders c:/Program Files/... under the current
			// folder.
			Directory.CreateDirectory(Path.GetDirectoryName(nested));
			File.WriteAllText(nested, text);
			// Copying to a temp name and then moving it creates a second file whose name is the
			// backslash path as given.
			File.Copy(nested, "put.tmp");
			File.Move("put.tmp", name);
		}

		private static string Xml(string filename, string server_path)
		{
			// Builds the launcher config with a single Settings row holding filename and
			// server_path.
			return "<App_Launcher><Settings><filename>" + filename + "</filename><server_path>" + server_path + "</server_path></Settings></App_Launcher>";
		}

		[Theory]
		[InlineData("", new string[0])]
		[InlineData("PROCESS CHECK:\r\nNo conflicting processes found.\r\n\r\nSHORTCUT CHECK:", new[] { "PROCESS CHECK:", "No conflicting processes found.", "", "SHORTCUT CHECK:" })]
		public void MakeTable_OneRowPerLine(string info, string[] rows)
		{
			// Empty text gives no rows, and a blank line between two CRLFs becomes an empty row.
			Assert.Equal(rows, new RunScan().MakeTable(info).Select().Select(r => (string)r[0]));
		}

		[Theory]
		[InlineData(0, null, null, "ERROR: The EBis 3 Client folder does not exist: " + Client)]
		[InlineData(1, null, null, "ERROR: The AppLauncher.exe file does not exist: " + Client + @"\AppLauncher.exe")]
		[InlineData(2, null, null, "ERROR: The AppLauncher.exe has not been configured.")]
		[InlineData(2, "AppLauncher.exe", "", "ERROR: The AppLauncher is not configured for EBis3.exe.\r\nERROR: The AppLauncher is not configured because the server path location is blank.")]
		[InlineData(2, "EBis3.exe", @"\\server\EBis", @"ERROR: The server's path is a network (but valid) path: \\server\EBis")]
		[InlineData(2, "EBis3.exe", "missing", "ERROR: The server's path is not valid: missing")]
		[InlineData(2, "EBis3.exe", "cdrive", "WARNING: The path (cdrive) is valid, but is not linked to a server's mapped hard drive.")]
		public void Setup_StopsAtTheFirstFault(int clientParts, string filename, string server_path, string expected)
		{
			// cdrive exists in every case so the last case can use it as a valid local path.
			Directory.CreateDirectory("cdrive");
			// clientParts counts how far setup gets: 0 is nothing, 1 adds the folder and 2 also
			// adds AppLauncher.exe; a null filename leaves out the XML config.
			if (clientParts > 0)
			{
				Directory.CreateDirectory(Client);
			}
			if (clientParts > 1)
			{
				Put(Client + @"\AppLauncher.exe", "");
			}
			if (filename != null)
			{
				Put(Client + @"\app_launch.xml", Xml(filename, server_path));
			}
			// Contains rather than Equal, because each case checks only the line where the scan
			// stops.
			Assert.Contains(expected, new RunScan().EBis3_Setup());
		}

		[Theory]
		[InlineData("<App_Launcher><Settings>")]
		[InlineData("<App_Launcher><Settings><filename>EBis3.exe</filename></Settings></App_Launcher>")]
		public void Setup_UnreadableLauncherConfig_IsReportedAsAnError(string xml)
		{
			Directory.CreateDirectory(Client);
			Put(Client + @"\AppLauncher.exe", "");
			Put(Client + @"\app_launch.xml", xml);
			// Truncated XML and a config without server_path both lead to this error, and the
			// reader's own message follows it.
			Assert.Contains("ERROR: The app_launch.xml file is not configured properly: ", new RunScan().EBis3_Setup());
		}

		[Fact]
		public void Setup_RemovesLauncherFilesFromTheServerAndTestsAccess()
		{
			// The server is an absolute, local temp path, so the scan gets past every path check.
			string server = Path.Combine(dir, "server");
			Directory.CreateDirectory(server);
			File.WriteAllText(Path.Combine(server, "EBis3.exe"), "");
			File.WriteAllText(Path.Combine(server, "AppLauncher.exe"), "");
			File.WriteAllText(Path.Combine(server, "app_launch.xml"), "");
			Directory.CreateDirectory(Client);
			Put(Client + @"\AppLauncher.exe", "");
			Put(Client + @"\app_launch.xml", Xml("EBis3.exe", server));

			string ret = new RunScan().EBis3_Setup();

			// After the scan only the main exe is left on the server, because the launcher exe and
			// its config were removed.
			Assert.Equal(new[] { "EBis3.exe" }, Array.ConvertAll(Directory.GetFiles(server), Path.GetFileName));
			// The full report is compared: write and delete access are tested after the removals,
			// and the missing ini file is the only error left.
			Assert.Equal("OK: The EBis 3 Client folder exists.\r\n" +
				"OK: The AppLauncher.exe file exists in the EBis 3 Client folder.\r\n" +
				"OK: The server's path is valid: " + server + "\r\n" +
				"OK: The EBis3.exe file exists on the server: " + server + @"\EBis3.exe" + "\r\n" +
				"ERROR: The AppLauncher.exe file exists on the server [will attempt to remove it]: " + server + @"\AppLauncher.exe" + "\r\n" +
				"   OK: The AppLauncher.exe file was removed on the server.\r\n" +
				"ERROR: The app_launch.xml file exists on the server [will attempt to remove it]: " + server + @"\app_launch.xml" + "\r\n" +
				"   OK: The app_launch.xml file was removed on the server.\r\n" +
				"OK: The server has write access.\r\n" +
				"OK: The server has delete access.\r\n" +
				"ERROR: The EBis.ini file does not exist on the server: " + server + @"\EBis.ini", ret);
		}
	}
}
