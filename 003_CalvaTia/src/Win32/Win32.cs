using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CalvaTia.Win32
{
	/// <summary>
	/// The user32 imports that GetInfo and GetChildWindows call.
	/// </summary>
	public class Win32
	{
		[DllImport("user32.dll")]
		public static extern int EnumChildWindows(int hWndParent, GetChildWindows.Callback lpEnumFunc, int lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);
	}
}
