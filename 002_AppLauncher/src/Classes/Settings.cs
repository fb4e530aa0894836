using System;
using System.Data;
using System.IO;

namespace AppLauncher.Classes
{
	/// <summary>
	/// Class used to manage all global file information.
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// The application file name.
		/// </summary>
		private const string FILE_NAME = "EBis3.exe";

		/// <summary>
		/// The configuration file name.
		/// </summary>
		private const string CONFIG_FILE = "app_launch.xml";

		/// <summary>
		/// The private dataset holding the local settings.
		/// </summary>
		private DataSet ds;

		/// <summary>
		/// The constructor for the settings class.
		/// </summary>
		public Settings()
		{
			// CONFIG_FILE is a relative name, so it is read from and written to the process's
			// current directory, not necessarily the executable's folder.
			ds = new DataSet();
			if( !File.Exists(CONFIG_FILE) )
			{
				this.BuildConfigFile();	//if none before, create new one
				return;
			}
			//rebuild the dataset from settings file
			try
			{
				// A file that exists but cannot be parsed is replaced below with defaults, losing
				// the stored server path.
				ds.ReadXml(CONFIG_FILE);
			}
			catch(Exception)
			{
				BuildConfigFile();	//if none before, create new one
			}
		}
		
		/// <summary>
		/// Saves information in local data object to disk.
		/// </summary>
		public void SaveSettings()
		{
			ds.AcceptChanges();
			ds.WriteXml(CONFIG_FILE);
		}

		/// <summary>
		/// File name to be used for current file installation.
		/// needs to be here for BuildConfig file to work when not parameter
		/// is given, is only called from this file, not from outside..
		/// Would send in value to be saved on config initialization...
		/// </summary>
		public string FileName
		{
			get
			{
				// Assumes table "Settings" with at least one row; a file read without that table
				// or row throws here.
				return ds.Tables["Settings"].Rows[0]["filename"].ToString();
			}
			set
			{
				ds.Tables["Settings"].Rows[0]["filename"] = value;
			}
		}

		/// <summary>
		/// Path on the server where the installation set is located.
		/// </summary>
		public string ServerPath
		{
			get
			{
				return ds.Tables["Settings"].Rows[0]["server_path"].ToString();
			}
			set
			{
				ds.Tables["Settings"].Rows[0]["server_path"] = value;
			}
		}

		/// <summary>
		/// Returns the full path on the server where the EBis 3 file is located.
		/// </summary>
		public string Get_ServerFileLocation
		{
			get
			{
				try
				{
					string strTemp = "";
					strTemp = ServerPath;
					// An empty server path yields an empty result, which callers treat as "not
					// configured".
					if (strTemp.Length == 0) 
						return "";
					// A single trailing backslash is dropped before one is appended, e.g.
					// "\\\\SERVER\\EBis3\\" plus "EBis3.exe" gives "\\\\SERVER\\EBis3\\EBis3.exe".
					if (strTemp.Substring(strTemp.Length-1) == "\\")
						strTemp = strTemp.Substring(0, strTemp.Length-1);
					strTemp += "\\";
					strTemp += FileName;
					return strTemp;
				}
				catch (Exception)
				{
					return "";
				}
			}
		}
		
        /// <summary>
		/// Returns the full path on the server for the given file name.
		/// </summary>
		/// <param name="JustFileName">File name you are trying to get.</param>
		/// <returns></returns>
		public string Get_OtherFileLocation(string JustFileName)
		{
			// Same joining rule as Get_ServerFileLocation, with the caller's file name; any
			// exception yields an empty string.
			try
			{
				string strTemp = "";
				strTemp = ServerPath;
				if (strTemp.Length == 0) 
					return "";
				if (strTemp.Substring(strTemp.Length-1) == "\\")
					strTemp = strTemp.Substring(0, strTemp.Length-1);
				strTemp += "\\";
				strTemp += JustFileName;
				return strTemp;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Builds the configuration file for retrieving file information.
		/// </summary>
		private void BuildConfigFile()
		{
			// Replaces the whole dataset, discarding anything read earlier, and writes the
			// defaults to disk at once.
			ds = new DataSet("App_Launcher");

			//Settings
			DataTable tblSettings = new DataTable("Settings");
			tblSettings.Columns.Add("filename", 
				System.Type.GetType("System.String"));
			tblSettings.Columns.Add("server_path", 
				System.Type.GetType("System.String"));

			DataRow rowSettings = tblSettings.NewRow();
			rowSettings["filename"] = FILE_NAME;
			// Empty server path makes Get_ServerFileLocation return "", which forces the settings
			// dialog on first start.
			rowSettings["server_path"] = "";
			tblSettings.Rows.Add(rowSettings);


			//final adding of tables admin processing
			ds.Tables.Add(tblSettings);
			
			//write to disk
			SaveSettings();			
		}
	}
}
