/*
 * Despite the class name, terminates nothing: it finds processes by name and, when more than one
 * exists, restores and focuses the main window of one of them. The current process is skipped only
 * when it is listed first.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace CalvaTia.Processes
{
    public class KillApp
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWNOACTIVATE = 4;
        private const int SW_RESTORE = 9;
        private const int SW_SHOWDEFAULT = 10;

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        public KillApp()
        {
        }

        public static void KillApplication(string proc)
        {
            Process[] myProcesses = Process.GetProcessesByName(proc);
            // Only acts when at least two processes share the name, so the list still has an entry
            // after the current process is skipped.
            if (myProcesses.Length > 1)
            {
                Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();

                int introw = 0; //if the first line is the current process that is being used
                if (myProcesses[0].Id == currentProcess.Id)
                {
                    introw = 1;
                }

                // With a single other instance, this picks that instance. With three or more, it
                // picks the first one that is not skipped.
                IntPtr windowHandle = myProcesses[introw].MainWindowHandle;
                if (IsIconic(windowHandle)) //if it is minimized then restore it
                {
                    ShowWindowAsync(windowHandle,SW_RESTORE);
                }
                // Focus is requested after the asynchronous restore call, without waiting for the
                // restore to finish.
                SetForegroundWindow(windowHandle);

            }
        }
    }
}
