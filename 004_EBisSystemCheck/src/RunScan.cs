/*
 * Runs independent checks on a workstation, each returning a multi-line text report whose lines
 * mostly start with OK:, WARNING: or ERROR:. Indented lines report the outcome of an action. The
 * methods share no state, so they can run in any order. Several checks change the machine rather
 * than only inspecting it. CheckProcesses ends matching processes. EBis3_Setup deletes launcher
 * files from the configured server folder and writes and removes a test file there. CheckShortcut
 * shows a modal file dialog, so it must be called from the UI thread. MakeTable turns the joined
 * reports into a one-column table for display.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using CalvaTia.Formatting;
using LanraRel.Config;
using IWshRuntimeLibrary;

namespace EBisSystemCheck
{
	public class RunScan
	{
		public RunScan()
		{
		}

		/// <summary>
		/// Builds a one-column string table with one row per report line. The loop hands the local
		/// copy of AllInfo to ReadFullLine by reference and stops once that copy is empty. An empty
		/// input gives a table with its column but no rows, and the caller's string is left
		/// unchanged.
		/// </summary>
		public DataTable MakeTable(string AllInfo)
		{
			DataTable dtResult = new DataTable();
			dtResult.Columns.Add("field1", Type.GetType("System.String"));
			string OneRow = "";

			while (AllInfo != "")
			{
				OneRow = CalvaTia.FileIO.ReadLine.ReadFullLine(ref AllInfo);
				dtResult.Rows.Add(new object[] {OneRow});
			}

			return dtResult;
		}

		public string CheckShortcut()
		{
			bool ok = false;
			string ret = "";

			string appPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

			string filename = "";
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Windows Shortcuts (*.lnk)|*.lnk";
			dlg.CheckPathExists = true;
			dlg.CheckFileExists = true;
			dlg.Title = "Select The Icon That You Start EBis From";
			// Cancelling the dialog leaves filename empty, which is reported as a WARNING rather
			// than an error.
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
				filename = dlg.FileName;
			}
			else
			{
				filename = "";
			}
			dlg.Dispose();
			dlg = null;

			if (filename != "")
			{
				// The shortcut counts as on the desktop when the lowercased path contains
				// "\desktop\" anywhere. For example, "c:\docs\desktop\run.lnk" passes and
				// "c:\tools\run.lnk" gives the desktop ERROR.
				if (filename.ToLower().IndexOf("\\desktop\\") == -1)
				{
					ok = false;
				}
				else
				{
					ok = true;
				}

				if (ok)
				{
					WshShell shell = new WshShellClass();
					// CreateShortcut on an existing .lnk path loads that shortcut's properties, so
					// TargetPath is the target already stored in the file.
					IWshRuntimeLibrary.IWshShortcut sc = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(filename);
					// The targets are tested in order as case-insensitive substrings:
					// applauncher.exe is OK, ebis3.exe is an ERROR, and anything else is an ERROR
					// for an invalid file.
					if (sc.TargetPath.ToLower().IndexOf("applauncher.exe") != -1)
					{
						ret = "OK: Using the AppLauncher.exe (" + sc.TargetPath + ")";
					}
					else if (sc.TargetPath.ToLower().IndexOf("ebis3.exe") != -1)
					{
						ret = "ERROR: Using the EBis3.exe file (" + sc.TargetPath + ")";
					}
					else
					{
						ret = "ERROR: Using an invalid file (" + sc.TargetPath + ")";
					}
					sc = null;
				}
				else
				{
					ret = "ERROR: The shortcut to start EBis should be on the Desktop.";
				}

			}
			else
			{
				ret = "WARNING: Operation to CheckShortcut was cancelled.";
			}
			return ret;
		}

		/// <summary>
		/// Scans all running processes and kills each one whose name, lowercased, is exactly
		/// "ebis3". ProcessName has no ".exe" suffix. Each match adds an ERROR line and an indented
		/// result line. If nothing matches, the report stays empty and is replaced by a neutral
		/// message. A failure to list processes replaces any partial report with one ERROR line.
		/// </summary>
		public string CheckProcesses()
		{
			string ret = "";
			try
			{
				System.Diagnostics.Process[] processes;
				processes = System.Diagnostics.Process.GetProcesses();

				for (int i = 0; i < processes.Length; i++)
				{
					if (processes[i].ProcessName.ToLower() == "ebis3")
					{
						ret = Formatting.AddLineToString(ret, "ERROR: The EBis3.exe application is open.  [Will attempt to end it]");
						try
						{
							processes[i].Kill();
							ret = Formatting.AddLineToString(ret, "   OK: The EBis3.exe process was ended.");
						}
						catch (Exception exi)
						{
							ret = Formatting.AddLineToString(ret, "   ERROR: The EBis3.exe process was not ended: " + exi.Message);
						}
					}
				}
				if (ret == "")
				{
					ret = "No conflicting processes found.";
				}
			}
			catch (Exception ex)
			{
				ret = "ERROR: Could not retrieve list of processes: " + ex.Message;
			}
			return ret;
		}

		/// <summary>
		/// Checks the launcher setup step by step. A missing local folder, a missing
		/// AppLauncher.exe, a missing app_launch.xml or an unreadable configuration each return the
		/// report early. Otherwise server_path from the XML is classified. When it is a usable
		/// local or mapped folder, the server folder is checked for EBis3.exe, leftover launcher
		/// files are deleted, write and delete access are tested, and the connection string and
		/// mapped drive letter are checked.
		/// </summary>
		public string EBis3_Setup()
		{
			string ret = "";

			// Make sure the EBis 3 Client folder exists
			string path = @"c:\Program Files\EBis 3 Client";
			string server_path = "";
			string exefile = "";

			if (!System.IO.Directory.Exists(path))
			{
				ret = Formatting.AddLineToString(ret, "ERROR: The EBis 3 Client folder does not exist: " + path);
				return ret;
			}
			else
			{
				ret = Formatting.AddLineToString(ret, "OK: The EBis 3 Client folder exists.");
			}

			// Make sure the AppLauncher.exe file is there
			path = path + @"\AppLauncher.exe";
			if (!System.IO.File.Exists(path))
			{
				ret = Formatting.AddLineToString(ret, "ERROR: The AppLauncher.exe file does not exist: " + path);
				return ret;
			}
			else
			{
				ret = Formatting.AddLineToString(ret, "OK: The AppLauncher.exe file exists in the EBis 3 Client folder.");
			}

			// Make sure the app_launch.xml file is there
			path = @"c:\Program Files\EBis 3 Client\app_launch.xml";
			if (!System.IO.File.Exists(path))
			{
				ret = Formatting.AddLineToString(ret, "ERROR: The AppLauncher.exe has not been configured.");
				return ret;
			}

			// Make sure that the app_launch.xml file is configured properly
			DataSet ds = new DataSet("App_Launcher");
			try
			{
				ds.ReadXml(path);
				// Only the first row of the first table is read. A file that cannot be read, or that
				// lacks the "filename" or "server_path" column, is reported as an error below.
				if (ds.Tables[0].Rows[0]["filename"].ToString() != "EBis3.exe")
				{
					ret = Formatting.AddLineToString(ret, "ERROR: The AppLauncher is not configured for EBis3.exe.");
				}

				// Make sure the values in the app_launch.xml are valid
				server_path = ds.Tables[0].Rows[0]["server_path"].ToString();
			}
			catch (Exception exi)
			{
				ds.Dispose();
				ret = Formatting.AddLineToString(ret, "ERROR: The app_launch.xml file is not configured properly: " + exi.Message);
				return ret;
			}
			ds.Dispose();
			ds = null;

			if (server_path == "")
			{
				ret = Formatting.AddLineToString(ret, "ERROR: The AppLauncher is not configured because the server path location is blank.");
			}
			else
			{
				bool quit = false;
				// Make sure the server_path is valid
				if (server_path.Substring(0, 1) == @"\")
				{
					ret = Formatting.AddLineToString(ret, @"ERROR: The server's path is a network (but valid) path: " + server_path);
					quit = true;
				}
				else if (!System.IO.Directory.Exists(server_path))
				{
					quit = true;
					ret = Formatting.AddLineToString(ret, "ERROR: The server's path is not valid: " + server_path);
				}
				else if (System.IO.Directory.Exists(server_path) && server_path.Substring(0, 1).ToLower()=="c")
				{
					ret = Formatting.AddLineToString(ret, "WARNING: The path (" + server_path + ") is valid, but is not linked to a server's mapped hard drive.");
				}
				else if (System.IO.Directory.Exists(server_path))
				{
					ret = Formatting.AddLineToString(ret, "OK: The server's path is valid: " + server_path);
				}
				else
				{
					ret = Formatting.AddLineToString(ret, "WARNING: The server's path may not be a mapped drive: " + server_path);
				}

				if (!quit)
				{
					// Make sure the EBis3.exe file is there
					exefile = server_path + @"\EBis3.exe";
					// Collapses a doubled separator when server_path ends in a backslash. For
					// example, "f:\app\" + "\EBis3.exe" gives "f:\app\\EBis3.exe", which becomes
					// "f:\app\EBis3.exe".
					exefile = exefile.Replace(@"\\", @"\");
					if (!System.IO.File.Exists(exefile))
					{
						ret = Formatting.AddLineToString(ret, "ERROR: The EBis3.exe file does not exist on the server: " + exefile);
					}
					else
					{
						ret = Formatting.AddLineToString(ret, "OK: The EBis3.exe file exists on the server: " + exefile);

						// Make sure AppLauncher.exe has been removed from the server
						exefile = server_path + @"\AppLauncher.exe";
						if (System.IO.File.Exists(exefile))
						{
							ret = Formatting.AddLineToString(ret, "ERROR: The AppLauncher.exe file exists on the server [will attempt to remove it]: " + exefile);
							try
							{
								System.IO.File.Delete(exefile);
								ret = Formatting.AddLineToString(ret, "   OK: The AppLauncher.exe file was removed on the server.");
							}
							catch (Exception exi)
							{
								ret = Formatting.AddLineToString(ret, "   ERROR: The AppLauncher.exe file could not be removed on the server: " + exi.Message);
							}
						}
						else
						{
							ret = Formatting.AddLineToString(ret, "OK: The AppLauncher.exe file does not exist on the server.");
						}

						// Make sure app_launch.xml file has been removed from the server
						exefile = server_path + @"\app_launch.xml";
						if (System.IO.File.Exists(exefile))
						{
							ret = Formatting.AddLineToString(ret, "ERROR: The app_launch.xml file exists on the server [will attempt to remove it]: " + exefile);
							try
							{
								System.IO.File.Delete(exefile);
								ret = Formatting.AddLineToString(ret, "   OK: The app_launch.xml file was removed on the server.");
							}
							catch (Exception exi)
							{
								ret = Formatting.AddLineToString(ret, "   ERROR: The app_launch.xml file could not be removed on the server: " + exi.Message);
							}
						}
						else
						{
							ret = Formatting.AddLineToString(ret, "OK: The app_launch.xml file does not exist on the server.");
						}

						// Make sure that there is write access to the server
						exefile = server_path + @"\test_" + System.Guid.NewGuid();
						try
						{
							System.IO.StreamWriter sw = new System.IO.StreamWriter(exefile);
							sw.WriteLine("12345");
							sw.Close();
							sw = null;
							ret = Formatting.AddLineToString(ret, "OK: The server has write access.");
						}
						catch (Exception exi)
						{
							ret = Formatting.AddLineToString(ret, "ERROR: The server does not have write access: " + exi.Message);
						}

						// Try deleting the file
						if (System.IO.File.Exists(exefile))
						{
							try
							{
								System.IO.File.Delete(exefile);
								ret = Formatting.AddLineToString(ret, "OK: The server has delete access.");
							}
							catch (Exception exi)
							{
								ret = Formatting.AddLineToString(ret, "ERROR: The server does not have delete access: " + exi.Message);
							}
						}

						// Check to see if EBis.ini exists
						exefile = server_path + @"\EBis.ini";
						if (!System.IO.File.Exists(exefile))
						{
							ret = Formatting.AddLineToString(ret, "ERROR: The EBis.ini file does not exist on the server: " + exefile);
						}
						else
						{
							//	Open the database connection string
							//	Retrieve the value of the EBisShared mapped drive letter
							string connString = "";
							string mapped_drive = "";
							// mapped_drive stays empty if either the connection string or the
							// drive lookup throws. In that case the drive checks below are
							// skipped.
							try
							{
								connString = ConfigFile.GetConnectionString(false, server_path);
								ret = Formatting.AddLineToString(ret, "OK: Retrieved the database connection for EBis3.");
								try
								{
									mapped_drive = Options_All.Get_PicsLocation(connString);
									ret = Formatting.AddLineToString(ret, "OK: Retrieved the EBisShared mapped drive letter: " + mapped_drive);
								}
								catch (Exception exi)
								{
									ret = Formatting.AddLineToString(ret, "ERROR: Could not retrieve the EBisShared mapped drive letter: " + exi.Message);
								}
							}
							catch (Exception exi)
							{
								ret = Formatting.AddLineToString(ret, "ERROR: The database connection could not be found: " + exi.Message);
							}
							
							if (mapped_drive != "")
							{
								// Only the first character of mapped_drive is used as the drive
								// letter. For example, "S" or "S:\share" both give "S:\".
								exefile = CalvaTia.Text.TextFuncs.Left(mapped_drive, 1) + @":\";
								if (!System.IO.Directory.Exists(exefile))
								{
									ret = Formatting.AddLineToString(ret, "ERROR: The EBisShared mapped drive (" + exefile + ") does not exist.");
								}
								else
								{
									ret = Formatting.AddLineToString(ret, "OK: The EBisShared mapped drive exists.");
								}

								// Compares the first characters of server_path and mapped_drive.
								// For example, "S:\app" with "S" gives the same-drive ERROR.
								if (CalvaTia.Text.TextFuncs.Left(server_path, 1) == CalvaTia.Text.TextFuncs.Left(mapped_drive, 1))
								{
									ret = Formatting.AddLineToString(ret, "ERROR: The EBisShared mapped drive and the EBis files are on the same drive letter.");
								}
								else
								{
									ret = Formatting.AddLineToString(ret, "OK: The EBisShared mapped drive and the EBis server files are in different drive locations.");
								}
							}
						}
					}
				}
			}

			return ret;
		}
	}
}
