/*
 * Checks that a folder holds EBis3.exe, returning the string "OK" when it is found and otherwise a
 * user-facing message; any exception also becomes a message.
 */
using System;

namespace AppLauncher
{
	class ValidatePath
	{
		public static string ValidateFilePath(string Path)
		{
			string Res = "OK";
			try
			{
				if (! System.IO.File.Exists(Path+"\\EBis3.exe"))
				{
					Res = "The EBis application (EBis3.exe) could not be found in the path you specified (" + Path + ").\r\n\r\nPlease check the path and try again.";
				}
			}
			catch(Exception ex)
			{
				Res = "The following error occurred when checking for the file \"" + Path + "\\EBis3.exe\r\n\r\n" + ex.Message;
				
			}

			return Res;
		}
	}
}
