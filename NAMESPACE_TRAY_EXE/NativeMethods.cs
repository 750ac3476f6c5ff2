using System;
using System.Runtime.InteropServices;

namespace NAMESPACE_TRAY_EXE
{
	/// <summary>
	/// user32 calls with which a second start finds the running copy's window by its title and
	/// restores it. The three programs share this class.
	/// </summary>
	public static class NativeMethods
	{
		public const int SW_SHOWMINNOACTIVE = 7;
		public const int SW_RESTORE = 9;

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
	}
}
