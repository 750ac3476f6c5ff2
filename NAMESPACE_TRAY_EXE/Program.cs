using System;
using Microsoft.VisualBasic.ApplicationServices;//Reference :Microsoft.VisualBasic.dll
using System.Windows.Forms;

namespace NAMESPACE_TRAY_EXE
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main(string[] Args)
		{
			// The named mutex allows only one running instance. A second copy waits 1 second, then
			// restores the first copy's window and exits.
			using(System.Threading.Mutex mtx = new System.Threading.Mutex(false, "RansomshieldMutex"))
			{
				if (mtx.WaitOne(1000, false))
				{				
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new FormMain(Args));
				}
				else
				{
						// The window is found by its exact title, so renaming the main form breaks
						// the restore.
						IntPtr found = NativeMethods.FindWindow(null, "랜섬쉴드 PC");
						NativeMethods.ShowWindowAsync(found, NativeMethods.SW_RESTORE);
						return;
				}
			}
			
			
		}
		
		
		
		/// <summary>
		/// This class is never run from Main, so the mutex above is what actually enforces a single
		/// instance.
		/// </summary>
		private class App : WindowsFormsApplicationBase
		{
			public App()
			{
				IsSingleInstance = true;
				EnableVisualStyles = true;
				ShutdownStyle = ShutdownMode.AfterMainFormCloses;
				StartupNextInstance += new StartupNextInstanceEventHandler(SIApp_StartupNextInstance);
			}
			
			//MainForm 생성 여부를 결정(폼 표시 없을 시 OnRun을 호출함.)
			protected override void OnCreateMainForm()
			{
				//Nothing Create
			}
			
			protected void SIApp_StartupNextInstance(object sender, StartupNextInstanceEventArgs eventArgs)
			{
				// Invoke marshals the call onto the first instance's UI thread, with an empty
				// parameter string.
				MainForm.Invoke(new FormMain.ProcessParametersDelegate(((FormMain)MainForm).ProcessParameters), ""); // the method inside the delegate is "executed" on the new instance. Therefore, I can reference the MainForm.
			}
		}

	}
}
