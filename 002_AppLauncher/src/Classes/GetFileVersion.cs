/*
 * Reads a file's version through FileVersionInfo and returns its FileVersion string, or an empty
 * string when the lookup throws for any reason.
 */
using System;
using System.Diagnostics;

namespace AppLauncher.Classes
{
	/// <summary>
	/// Summary description for GetFileVersion.
	/// </summary>
	public class GetFileVersion
	{
		
		public GetFileVersion()
		{}

		public static string GetProductVersion(string FileName) 
		{
            string strRetAppVersion = "";
			try
			{
				strRetAppVersion = FileVersionInfo.GetVersionInfo(FileName).FileVersion;
			}
			catch (Exception)
			{
			}
			return strRetAppVersion;
        }
	}
}
