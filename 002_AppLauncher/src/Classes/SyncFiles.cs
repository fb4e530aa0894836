/*
 * Decides whether the local application folder must be refreshed from a server folder, copies the
 * server files into it when needed, and then raises Launch_Application. StartSync stores the log
 * path that AddToLog uses and checks that the server's main file exists, throwing
 * ApplicationException if it does not. It then picks a sync when the local main file is missing, a
 * copy is forced, a need_resync.txt marker exists, or versions or the INI write time differ.
 * TransferFiles copies and then launches; otherwise StartSync launches directly. Handler and
 * logging errors are swallowed so they never stop the flow.
 */
using System;
using System.IO;
namespace AppLauncher.Classes
{
	public delegate void GeneralEvent();
	public delegate void GeneralString(string val);

	public class SyncFiles									
	{
		private Settings mySettings;


		public event GeneralEvent Start_Syncing;			
		public event GeneralEvent Launch_Application;		
		public event GeneralString Update_Syncing_Status;	
		private string logPath = "";						
		private string strAppDirectory;						



		public SyncFiles(Settings settings, string AppDirectory)
		{
			mySettings = settings;							
			strAppDirectory = AppDirectory;					
		}

		/// <summary>
		/// Each call opens the file in append mode, writes one line ending in CRLF and closes it;
		/// any I/O error is ignored so a failing log never interrupts syncing.
		/// </summary>
		private void AppendStringToFile(string FullFileOutput, string StringToWrite)
		{
			StringToWrite += "\r\n";						
			try 
			{
				StreamWriter myFile = new StreamWriter(FullFileOutput,true);
				myFile.Write(StringToWrite);				
				myFile.Close();								
				myFile = null;    							
			} 
			catch (Exception e) 
			{
			} 
		}

		/// <summary>
		/// An empty logPath turns logging off; each entry is prefixed with the local short date and
		/// time.
		/// </summary>
		private void AddToLog(string Description)
		{
			if (logPath != "")
				AppendStringToFile(logPath, DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ": " + Description);
		}

		public void StartSync(string LogPath)
		{
			StartSync(false, LogPath);						
		}
	
		/// <summary>
		/// Ends by either copying then launching or launching directly; only the missing-server
		/// case throws here, though copy errors from TransferFiles also escape to the caller.
		/// </summary>
		public void StartSync(bool ForceCopy, string LogPath)		
		{
			logPath = LogPath;							
			bool NeedToSync = false;					

			AddToLog("----------------\r\nStart Sync");

			if (!File.Exists(mySettings.Get_ServerFileLocation))
			{
				AddToLog("Files do not exist at server location");
				string temp = "The files could not be found on the server in location: \"" + mySettings.ServerPath + "\"";
				AddToLog("Checking mapped drive location");
				try
				{
					// A three-character path such as "X:\" is treated as a drive root, so a
					// missing root gets a more specific message about the drive connection.
					if (mySettings.ServerPath.Length == 3)
					{
						System.IO.DirectoryInfo coPath = new DirectoryInfo(mySettings.ServerPath);
						if (coPath.Exists == false)
						{
							temp = "Drive \"" + mySettings.ServerPath + "\" could not be found.  Check its connection and try again.";
							AddToLog("Mapped drive does not exist");
						}
					}
				}
				catch (Exception ex)
				{
					AddToLog("Error in mapped drive check: " + ex.Message);
				}

				AddToLog("Throwing EBis error: " + temp);
				throw new ApplicationException(temp);
			}

			AddToLog("Determining if need to sync");

			// The branches are checked in order, so the version lookups run only when the local
			// main file exists, no copy is forced and no marker file is present.
			if (!File.Exists(strAppDirectory + "\\" + mySettings.FileName))						 
			{
				NeedToSync = true;
				AddToLog("Main file does not exist - will sync");
			}
			else if (ForceCopy)								
			{
				NeedToSync = true;
				AddToLog("Force copy files - will sync");
			}
			else if (File.Exists(strAppDirectory + "\\need_resync.txt"))		
			{
				NeedToSync = true;
				AddToLog("Has need_resync.txt, so sync");
			}
			else
			{
				string sFileVersion;

				AddToLog("Getting SERVER_FILE_VERSION");
				sFileVersion = GetFileVersion.GetProductVersion(mySettings.Get_ServerFileLocation);
				AddToLog("Retrieved SERVER_FILE_VERSION:" + sFileVersion);

				AddToLog("Getting SERVER_EBIS3LIB_VERSION");
				string sEbis3LibVersion = GetFileVersion.GetProductVersion(mySettings.Get_OtherFileLocation("LanraRel.dll"));
				AddToLog("Retrieved SERVER_EBIS3LIB_VERSION:" + sEbis3LibVersion);

				AddToLog("Getting SERVER_INI_MOD");
				// Stays 0 if the write time can't be read.
				Int64 iIniDate = 0;						
				try
				{
					iIniDate = System.IO.File.GetLastWriteTime(mySettings.Get_OtherFileLocation("EBis.ini")).Ticks;
				}
				catch (Exception err)
				{
					AddToLog("Error retrieving SERVER_INI_MOD: " + err.Message);
				}
				AddToLog("Retrieved SERVER_INI_MOD:" + iIniDate.ToString());

				AddToLog("Getting LOCAL_FILE_VERSION");
				string sEbis3Version = GetFileVersion.GetProductVersion(strAppDirectory + "\\" + mySettings.FileName);
				AddToLog("Retieved LOCAL_FILE_VERSION: " + sEbis3Version);

				AddToLog("Getting LOCAL_EBIS3LIB_VERSION");
				string sEbis3LibCurrent = GetFileVersion.GetProductVersion(strAppDirectory + "\\LanraRel.dll");
				AddToLog("Getting LOCAL_EBIS3LIB_VERSION: " + sEbis3LibCurrent);

				AddToLog("Getting LOCAL_INI_MOD");
				Int64 iIniDateCurrent = 0;				
				try
				{
					iIniDateCurrent = System.IO.File.GetLastWriteTime(strAppDirectory + "\\EBis.ini").Ticks;
				}
				catch (Exception err)
				{
					AddToLog("Error retrieving LOCAL_INI_MOD: " + err.Message);
				}
				AddToLog("Retrieved LOCAL_INI_MOD:" + iIniDateCurrent.ToString());

				// Any difference triggers a sync, not only a newer server copy. For example, a
				// local INI edited after the server's has different ticks and forces a copy. If
				// both INI reads fail, both values are 0 and compare equal. An empty local version
				// also forces a sync.
				if (sEbis3Version == "" || sFileVersion != sEbis3Version || 
					sEbis3LibCurrent == "" || sEbis3LibVersion != sEbis3LibCurrent ||
					iIniDateCurrent != iIniDate)
				{
					AddToLog("Need to sync!!!");
					NeedToSync = true;					
				}
				else
				{
					AddToLog("NO need to sync - everything current");
					NeedToSync = false;					
				}
			}

			if (NeedToSync)
			{
				TransferFiles();							
			}
			else
			{
				FireLaunch_Application();							
			}
		}

		/// <summary>
		/// Invoking the event with no subscribers throws NullReferenceException, which the empty
		/// catch swallows along with any exception from a handler.
		/// </summary>
		private void FireLaunch_Application()
		{
			try
			{
				Launch_Application();						
			}
			catch 
			{}
		}

		/// <summary>
		/// Same pattern as FireLaunch_Application: a missing handler or a handler error is ignored.
		/// </summary>
		private void FireUpdate_Syncing_Status(string val)
		{
			try
			{
				Update_Syncing_Status(val);					
			}
			catch
			{}
		}
	
		private void TransferFiles()
		{
			string curFile = "";							
			FireUpdate_Syncing_Status("Initializing File Update Process");  



			// Only top-level files of ServerPath are copied; subdirectories are not walked.
			string [] filesInServerLocation = Directory.GetFiles(mySettings.ServerPath);

			foreach (string fileName in filesInServerLocation)					
			{
				curFile = fileName;												
				System.IO.FileInfo finfo = new System.IO.FileInfo(curFile);
				// Zip files whose name contains ebis3_, plus app_launch.xml and applauncher.exe,
				// are left out of the copy; the name tests are case-insensitive.
				if ((finfo.Extension.ToLower() == ".zip") && (finfo.Name.ToLower().IndexOf("ebis3_") > -1))
					continue;
				if ((finfo.Name.ToLower() == "app_launch.xml") || (finfo.Name.ToLower() == "applauncher.exe"))
					continue;
				FireUpdate_Syncing_Status(finfo.Name);
				// The target is placed in strAppDirectory. Any copy failure throws out of StartSync
				// before launch.
				finfo.CopyTo(strAppDirectory + "\\" + finfo.Name, true);					
			}		
			
			// Removing the marker after the copy lets the next start fall through to the version
			// checks; if the delete fails the marker stays and the next start syncs again.
			if (File.Exists(strAppDirectory + "\\need_resync.txt"))							
			{
				try
				{
					File.Delete(strAppDirectory + "\\need_resync.txt");							
				}
				catch
				{}
			}

			FireLaunch_Application();							

 
		}


	}
}
