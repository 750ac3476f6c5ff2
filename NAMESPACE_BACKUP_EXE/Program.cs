/*
 * Starts the backup window in "SCHEDULE" or "CHECK" mode and allows only one running copy through
 * a named mutex. Any other argument, or none, exits at once. When the mutex cannot be taken within
 * three seconds, it brings the running window forward by its title and exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Win32;
using NAMESPACE_TRAY_EXE;

namespace NAMESPACE_BACKUP_EXE
{
	static class Program
	{	
		[STAThread]
		static void Main(string[] Args)
        {
            // Any exception, including one thrown while the form runs, ends the program silently,
            // because the outer catch is empty.
            try
            {
                //------------------------------------
                // 중복 실행 방지 코드
                using (Mutex mutex = new Mutex(false, "RansomshieldMutex_SCH"))
                {
                    string AppName = "";
                    if (Args.Length == 0)
                    {
                        AppName = "CHECK";
                        return;
                    }
                    else if (Args[0] != "SCHEDULE" && Args[0] != "CHECK")
                    {
                        return;
                    }
                    AppName = Args[0];

                    // The mutex is held for as long as Application.Run runs, so a second launch
                    // waits up to 3000 ms and then takes the other branch.
                    if (mutex.WaitOne(3000, false))
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new FormMain(AppName));
                    }
                    else
                    {
                        try
                        {
                            // The running window is found only by its exact title, so this works
                            // only if that caption matches.
                            IntPtr handle = NativeMethods.FindWindow(null, "스케줄 백업");

                            NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_SHOWMINNOACTIVE);

                            NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_RESTORE);
                        }
                        catch { }

                        return;
                    }
                }
            }
            catch { }
        }
    }
}
