/*
 * Each test gets a new instance, so the constructor builds a fresh temporary root and Dispose
 * deletes it. NewSync wires a SyncFiles to the client folder and records what it reports: each
 * file name it syncs goes into copied, and each launch adds one to launched. The tests then check
 * those records, the files that end up in the client folder, or the exception thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppLauncher.Classes;
using Xunit;

namespace Tests.AppLauncher
{
	/// <summary>
	/// The launcher reads app_launch.xml from the process's current directory and copies into its
	/// application folder, so each test runs in a fresh client folder, both of these, beside a server
	/// folder holding the EBis3.exe stand-in, LanraRel.dll and EBis.ini. Needs MONO_IOMAP=all for
	/// the code's backslash paths.
	/// </summary>
	public class SyncFilesTests : IDisposable
	{
		private readonly string root, server, client, oldDir;
		/// <summary>
		/// Filled by Update_Syncing_Status; tests clear it between StartSync calls so that each
		/// assertion sees only the latest run.
		/// </summary>
		private readonly List<string> copied = new List<string>();
		private int launched;

		public SyncFilesTests()
		{
			root = Path.Combine(Path.GetTempPath(), "applauncher_" + Guid.NewGuid().ToString("N"));
			server = Path.Combine(root, "server");
			client = Path.Combine(root, "client");
			Directory.CreateDirectory(server);
			Directory.CreateDirectory(client);
			string bin = Path.GetDirectoryName(typeof(SyncFilesTests).Assembly.Location);
			File.Copy(Path.Combine(bin, "EBis3.exe"), Path.Combine(server, "EBis3.exe"));
			File.Copy(Path.Combine(bin, "LanraRel.dll"), Path.Combine(server, "LanraRel.dll"));
			File.WriteAllText(Path.Combine(server, "EBis.ini"), "<EBis_Config />");
			// The old directory is restored in Dispose before root is deleted, so the process is
			// not standing in the folder it removes.
			oldDir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = client;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			Directory.Delete(root, true);
		}

		private SyncFiles NewSync(string serverPath)
		{
			Settings settings = new Settings();
			settings.ServerPath = serverPath;
			// The client folder is passed in as the application folder, which is why a different
			// current directory must not change where files land.
			SyncFiles sync = new SyncFiles(settings, client);
			sync.Update_Syncing_Status += delegate(string name) { copied.Add(name); };
			sync.Launch_Application += delegate { launched++; };
			return sync;
		}

		[Fact]
		public void Start_CopiesWhenServerDiffers_ThenLaunches()
		{
			SyncFiles sync = NewSync(server);
			sync.StartSync("");
			Assert.Contains("EBis3.exe", copied);
			Assert.Equal("3.0.3573.0", GetFileVersion.GetProductVersion(Path.Combine(client, "EBis3.exe")));
			Assert.Equal(1, launched);

			copied.Clear();
			sync.StartSync("");		// versions and EBis.ini time match: launch without copying
			Assert.Empty(copied);
			Assert.Equal(2, launched);

			// A later write time on the server's EBis.ini makes it differ from the client copy
			// while the EBis3.exe versions still match, so EBis.ini alone must trigger a copy
			// before the launch.
			File.SetLastWriteTime(Path.Combine(server, "EBis.ini"), DateTime.Now.AddHours(1));
			sync.StartSync("");
			Assert.Contains("EBis.ini", copied);
			Assert.Equal(3, launched);
		}

		[Fact]
		public void Start_FromAnotherWorkingFolder_CopiesIntoTheAppFolderOnce()
		{
			SyncFiles sync = NewSync(server);
			// The working folder moves to root, yet the copy must still land in client and nothing
			// may appear in root.
			Environment.CurrentDirectory = root;
			sync.StartSync("");
			Assert.Equal("3.0.3573.0", GetFileVersion.GetProductVersion(Path.Combine(client, "EBis3.exe")));
			Assert.False(File.Exists(Path.Combine(root, "EBis3.exe")));

			copied.Clear();
			sync.StartSync("");
			Assert.Empty(copied);
			Assert.Equal(2, launched);
		}

		[Fact]
		public void ForceCopy_CopiesEveryFileButLauncherFilesAndUpdateZips()
		{
			SyncFiles sync = NewSync(server);
			sync.StartSync("");
			// The content changes but the write time is set equal to the client copy's, so only a
			// forced copy can bring "changed" across.
			File.WriteAllText(Path.Combine(server, "EBis.ini"), "changed");
			File.SetLastWriteTime(Path.Combine(server, "EBis.ini"), File.GetLastWriteTime(Path.Combine(client, "EBis.ini")));
			foreach (string name in new[] { "AppLauncher.exe", "app_launch.xml", "EBis3_update.zip" })
				File.WriteAllText(Path.Combine(server, name), "x");

			sync.StartSync(true, "");
			Assert.Equal("changed", File.ReadAllText(Path.Combine(client, "EBis.ini")));
			Assert.False(File.Exists(Path.Combine(client, "AppLauncher.exe")));
			Assert.False(File.Exists(Path.Combine(client, "EBis3_update.zip")));
			// Two launches: the first sync and the forced one.
			Assert.Equal(2, launched);
		}

		[Fact]
		public void Log_WritesEachStep()
		{
			string log = Path.Combine(root, "applaunch_log.txt");
			NewSync(server).StartSync(log);
			string text = File.ReadAllText(log);
			Assert.Contains("Start Sync", text);
			// On the first run the client folder has no EBis3.exe yet.
			Assert.Contains("Main file does not exist - will sync", text);
		}

		[Theory]
		[InlineData(false, "The files could not be found on the server in location")]
		[InlineData(true, "Drive \"Q:\\\" could not be found")]
		public void ServerWithoutEBis3_Throws_AndNothingIsCopiedOrLaunched(bool mappedDrive, string message)
		{
			File.Delete(Path.Combine(server, "EBis3.exe"));
			// With mappedDrive the server is the drive root Q:\, and the expected message names
			// the drive; otherwise it is the real server folder, now without EBis3.exe.
			SyncFiles sync = NewSync(mappedDrive ? "Q:\\" : server);
			ApplicationException ex = Assert.Throws<ApplicationException>(() => sync.StartSync(""));
			Assert.Contains(message, ex.Message);
			// No .ini file in client shows that nothing was copied before the throw.
			Assert.Empty(Directory.GetFiles(client, "*.ini"));
			Assert.Equal(0, launched);
		}

		[Fact]
		public void Settings_FirstStartHasNoServer_SavedPathIsReadBack()
		{
			Settings settings = new Settings();
			// Building Settings leaves app_launch.xml in the current directory (the client
			// folder), with no server location on the first start.
			Assert.True(File.Exists("app_launch.xml"));
			Assert.Equal("", settings.Get_ServerFileLocation);

			settings.ServerPath = "\\\\SERVER\\EBis3\\";
			settings.SaveSettings();
			Settings reread = new Settings();
			// The saved ServerPath keeps its trailing backslash, and the file name is appended to
			// it directly.
			Assert.Equal("\\\\SERVER\\EBis3\\EBis3.exe", reread.Get_ServerFileLocation);
			Assert.Equal("\\\\SERVER\\EBis3\\EBis.ini", reread.Get_OtherFileLocation("EBis.ini"));
		}

		[Fact]
		public void ValidatePath_AcceptsOnlyAFolderWithEBis3()
		{
			// ValidatePath is internal to AppLauncher.exe.
			var validate = typeof(Settings).Assembly.GetType("AppLauncher.ValidatePath").GetMethod("ValidateFilePath");
			// ValidateFilePath is static (Invoke gets no target) and returns "OK" or a message;
			// the server folder passes because it holds EBis3.exe and client does not.
			Assert.Equal("OK", validate.Invoke(null, new object[] { server }));
			Assert.StartsWith("The EBis application (EBis3.exe) could not be found", (string)validate.Invoke(null, new object[] { client }));
		}
	}
}
