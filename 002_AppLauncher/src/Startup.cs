/*
 * Entry point. Only the first argument is read, trimmed and matched as a substring. An argument
 * containing "configure" opens settings; otherwise one containing "log" turns on logging. The
 * flags go to the Status form, which runs as the main form.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace AppLauncher
{
	public class Startup
	{
		public Startup()
		{
		}
		[STAThread]
		static void Main(string[] args) 
		{
			bool bConfig = false, bLog = false;
			if(args.Length > 0)
			{
				string arg = args[0];
				arg = arg.Trim();
				if(arg.IndexOf("-configure") != (-1) || arg.IndexOf("configure") != (-1))
					bConfig = true;
				else if(arg.IndexOf("-log") != (-1) || arg.IndexOf("log") != (-1))
					bLog = true;
			}
			
			Application.EnableVisualStyles();
            Application.Run(new Status(bConfig, bLog));
		}
	}
}
