using System;
using System.Text;

namespace CalvaTia.Win32
{
	/// <summary>
	/// Win32 Get Info function class.  Helps to get various properties of windows from a window's handle number.
	/// </summary>
	public class GetInfo
	{
		/// <summary>Constructor</summary>
		public GetInfo()
		{}

		/// <summary>Gets the text if a window from the Title Bar of the window (the window's handle is passed as the argument).</summary>
		public static string GetWindowText(int hWnd)
		{
			string strMSG	= "";
			// The title is capped at 256 characters including the terminator, so longer titles are
			// cut.
			StringBuilder sb = new StringBuilder(256);
		
			// Get the text in the window
			Win32.GetWindowText(hWnd, sb, 256);
			// Surrounding spaces are trimmed, so a title of only spaces counts as empty.
			strMSG = sb.ToString().Trim();
		
			// Return the text from the window
			return strMSG;
		}
	}
}
