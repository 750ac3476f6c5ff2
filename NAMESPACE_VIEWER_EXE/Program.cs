/*
 * Entry point that runs one viewer window at a time. A named mutex guards the instance. The winner
 * starts FormMain with the command from the first argument, or with a fixed one when run without
 * arguments and a flag file exists. A second instance gives up after one second and brings the
 * viewer windows forward by their titles.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NAMESPACE_TRAY_EXE;

namespace NAMESPACE_VIEWER_EXE
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] Args)
		{
			using Mutex mutex = new Mutex(initiallyOwned: false, "RansomshieldMutex_VIEWER");
			string oCommand = "";
			if (Args.Length == 0)
			{
				if (!File.Exists("C:\\databackup.ini"))
				{
					return;
				}
				// The last of these assignments decides the command, here "SCHEDULE".
				oCommand = "REALTIME_C";
				oCommand = "REALTIME_D";
				oCommand = "SCHEDULE";
			}
			else
			{
				oCommand = Args[0];
			}
			// A one-second wait lets a closing instance release the mutex before this one gives
			// up.
			if (mutex.WaitOne(1000, exitContext: false))
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(defaultValue: false);
				Application.Run(new FormMain(oCommand));
				// Released before the using disposes it, so a waiting viewer gets it unabandoned.
				mutex.ReleaseMutex();
				return;
			}
			IntPtr handle = NativeMethods.FindWindow(null, "데이터 뷰어 - 스케줄백업");
			// Each window found by either title is minimized without activation and then restored,
			// which brings it back to view.
			NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_SHOWMINNOACTIVE);
			NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_RESTORE);
			handle = NativeMethods.FindWindow(null, "데이터 뷰어 - 실시간백업");
			NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_SHOWMINNOACTIVE);
			NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_RESTORE);
		}
	}
}
