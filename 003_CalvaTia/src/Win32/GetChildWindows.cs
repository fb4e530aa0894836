using System;
using System.Collections;

namespace CalvaTia.Win32
{
	/// <summary>
	/// Win32 Get Child Windows class.  Returns the available child windows' handle numbers from a parent window's handle number.
	/// </summary>
	public class GetChildWindows
	{
		/// <summary>C# Delegate which allows for a sort of event function created within your code for redirects to functions.</summary>
		public delegate int Callback(int hWnd, int lParam);

		private ArrayList window_ids;
		private int parent = 0;
		private string s = "";

		/// <summary>Constructor</summary>
		public GetChildWindows()
		{}

		/// <summary>Gets the window's IDs from the parent window (only windows that have Title Bar Texts).</summary>
		/// <param name="hWnd">The parent window's handle number.</param>
		public ArrayList GetWindow_hWnds(int hWnd)
		{
			parent = hWnd;
			// A new list each call, so results from an earlier call held by the caller are not
			// changed.
			window_ids = new ArrayList();
			window_ids.Clear();

			// The delegate must stay alive while EnumChildWindows runs; it is only used inside
			// this call.
			Callback lpCB = new Callback(this.EnumChildProc);
			Win32.EnumChildWindows(hWnd, lpCB, 0);

			return window_ids;
		}

		/// <summary>Function called by the delegate event created by this object.</summary>
		private int EnumChildProc(int hWnd, int lParam)
		{
			s = GetInfo.GetWindowText(hWnd);
			// Child windows with no title text are left out of the result.
			if(s!="")
			{
				window_ids.Add(hWnd);
			}

			// Returning non-zero tells EnumChildWindows to keep going through every child.
			return 1;
		}
	}
}
