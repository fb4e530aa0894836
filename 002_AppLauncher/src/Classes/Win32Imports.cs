using System;
using System.Runtime.InteropServices; 

namespace AppLauncher.Classes
{
	/// <summary>
	/// Summary description for Win32Imports.
	/// </summary>
	public class Win32Imports
	{
		// Declare the external method.
		// The name of the DLL file is in parentheses after the DllImport attribute.
		[ DllImport( "version.dll", EntryPoint = "GetFileVersionInfo" ) ] 
		public static extern bool GetFileVersionInfo(string sFileName, 
			int handle, int size, byte[] infoBuffer);

		//2nd 
		[DllImport( "version.dll", EntryPoint = "GetFileVersionInfoSize")] 
		public static extern int GetFileVersionInfoSize(string sFileName, 
			out int handle);  

		//3rd, overloaded, in case of VarFileInfo\Translation returns array of Int16 (lang-chraset) 
		[DllImport("version.dll", EntryPoint = "VerQueryValue")] 
		public static extern bool VerQueryValue(byte[] pBlock, 
			string pSubBlock, out string pValue, out uint len); 

		//4th  
		[DllImport( "version.dll" , EntryPoint = "VerQueryValue")] 
		public static unsafe extern bool VerQueryValue(byte[] pBlock, 
		string pSubBlock, out Int16* pValue, out uint len);

		/// <summary>
		/// The class only holds static imports; instances carry no state.
		/// </summary>
		public Win32Imports()
		{}
	}
}
