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
			string pSubBlock, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(BufferStringMarshaler))] out string pValue, out uint len); 

		// Reads a string that the API points to inside the caller's buffer, leaving that memory untouched.
		private class BufferStringMarshaler : ICustomMarshaler
		{
			private static readonly BufferStringMarshaler instance = new BufferStringMarshaler();
			public static ICustomMarshaler GetInstance(string cookie) { return instance; }
			public object MarshalNativeToManaged(IntPtr pNativeData) { return pNativeData == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(pNativeData); }
			public IntPtr MarshalManagedToNative(object managedObj) { return IntPtr.Zero; }
			public void CleanUpNativeData(IntPtr pNativeData) { }
			public void CleanUpManagedData(object managedObj) { }
			public int GetNativeDataSize() { return -1; }
		}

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
