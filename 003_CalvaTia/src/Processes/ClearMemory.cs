/*
 * Asks Windows to trim the current process's working set once that set grows past a size given in
 * kilobytes. Any error is swallowed, so callers get no signal either way.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CalvaTia.Processes
{
    public class ClearMemory
    {
        /// <summary>
        /// In kilobytes, so about 83 MB.
        /// </summary>
        const int ClearIfMemoryBigger = 85000;

        public ClearMemory()
        {
        }

        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        public void RunMemoryClearing()
        {
            RunMemoryClearing(ClearIfMemoryBigger);
        }

        public void RunMemoryClearing(int ClearIfBiggerThan)
        {
            try
            {
                Process proc = null;
                proc = Process.GetCurrentProcess();
                // WorkingSet is in bytes, so dividing by 1024 gives kilobytes to compare against
                // the threshold.
                int _usedMemInK = proc.WorkingSet / 1024;

                if (_usedMemInK > ClearIfBiggerThan)
                {
                    // Passing -1 for both sizes asks Windows to remove as many pages as it can
                    // from the working set.
                    SetProcessWorkingSetSize(proc.Handle, -1, -1);
                    System.Threading.Thread.Sleep(100);
                }

                proc.Dispose();
                proc = null;
            }
            catch (Exception) { }
        }

    }
}
