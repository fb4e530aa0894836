// Stand-in for EBis3.exe, the main EBis 3 program, which is not in the repository.
// AppLauncher copies it from the server folder and starts it; this program only shows a window
// saying that it started, from which folder, and its file version (which the launcher compares).
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

[assembly: AssemblyTitle("EBis3")]
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.3573.0")]

namespace EBis3
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			string exe = Assembly.GetExecutingAssembly().Location;
			Form frm = new Form();
			frm.Text = "EBis 3";
			frm.ClientSize = new System.Drawing.Size(420, 80);
			frm.StartPosition = FormStartPosition.CenterScreen;
			Label lbl = new Label();
			lbl.Dock = DockStyle.Fill;
			lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbl.Text = "EBis 3 (stand-in) started.\r\n" + exe + "\r\nFile version " + FileVersionInfo.GetVersionInfo(exe).FileVersion;
			frm.Controls.Add(lbl);
			Application.Run(frm);
		}
	}
}
