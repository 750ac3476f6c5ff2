/*
 * Runs real-time backup. On load it picks a target drive, which is the stored registry value or
 * else the system drive, and checks it with Module.CHECK_CREATE_FOLDER. It then starts one
 * BackupFileNotification for each ready fixed drive and records it in BACKUP_WATCH against its
 * two-letter drive name. Every second the timer empties each watcher's G_QUEUE under its lock,
 * drops repeated paths and passes each path to BackupFileCopy with the drive, the target and a "_"
 * plus lowercase drive-letter suffix. Closing the form stops the timer before stopping the
 * watchers.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace NAMESPACE_TRAY_EXE
{
	public partial class FormMain : Form
	{
		#region Variable Define
		/// <summary>
		/// Created on load. A failing constructor is only logged, and the backup setup still goes
		/// on.
		/// </summary>
		private mitetia.DrariLixModule estModule;

		/// <summary>
		/// "NONE" marks a missing target. Load and the status text compare against it.
		/// </summary>
		private string BACKUP_TARGET = "NONE";
		// started BackupFileNotification -> its source drive ("C:")
		private Hashtable BACKUP_WATCH = new Hashtable();
		#endregion

		/// <summary>
		/// Lets another thread run ProcessParameters on the form's thread through Invoke.
		/// </summary>
		public delegate void ProcessParametersDelegate(string Args);

		/// <summary>
		/// No backup work starts here. All setup happens in FormMain_Load, so building the form
		/// alone starts no watcher.
		/// </summary>
		public FormMain(string[] Args)
		{
			InitializeComponent();
		}

		#region Second start
		public void ProcessParameters(string Args)
		{
			// A minimized window is restored first, so a second start always leaves the window
			// visible in normal state.
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
			Show();
			Activate();
		}
		#endregion

		private void FormMain_Load(object sender, EventArgs e)
		{
			try
			{
				estModule = new mitetia.DrariLixModule();
			}
			catch (Exception ex)
			{
				AppLog.Instance().setLogLine(ex.Message);
			}

			// GetTargetDrive replaces an empty or "NONE" value with the system drive, so "NONE" is
			// left only when that lookup throws.
			BACKUP_TARGET = GetTargetDrive();
			bool bReady = false;
			try
			{
				// The short-circuit keeps CHECK_CREATE_FOLDER from running on "NONE". An exception
				// here counts as not ready.
				bReady = BACKUP_TARGET != "NONE" && Module.CHECK_CREATE_FOLDER(BACKUP_TARGET);
			}
			catch (Exception ex)
			{
				AppLog.Instance().setLogLine(ex.Message);
			}
			if (!bReady)
			{
				// The text tells apart a missing target and a target that failed the check.
				// Returning here leaves BACKUP_WATCH empty and the timer off.
				lblStatus.Text = (BACKUP_TARGET == "NONE") ? "백업 드라이브가 없어 실시간 백업을 하지 않습니다."
					: "백업 드라이브(" + BACKUP_TARGET + ")를 사용할 수 없거나 남은 공간이 5GB 미만이어서 실시간 백업을 하지 않습니다.";
				return;
			}

			string tFilter = Module.GetBackupFilter();
			string[] tExceptFolder = Module.GetBackupExceptFolder();
			string tDrives = "";
			// A drive that throws is logged and skipped, and the other drives still start.
			foreach (DriveInfo oDriveInfo in DriveInfo.GetDrives())
			{
				try
				{
					if (oDriveInfo.DriveType != DriveType.Fixed || !oDriveInfo.IsReady)
					{
						continue;
					}
					// "C:\" becomes "C:", which gives the suffix "_c" used for both watching and
					// copying.
					string tDrive = oDriveInfo.Name.Substring(0, 2);
					BackupFileNotification tNotification = new BackupFileNotification();
					// Adding before StartBackup keeps the entry even if StartBackup throws, so
					// FormClosing still calls StopBackup on it.
					BACKUP_WATCH.Add(tNotification, tDrive);
					tNotification.StartBackup(tDrive, BACKUP_TARGET, "_" + tDrive.Substring(0, 1).ToLower(), tFilter, tExceptFolder);
					tDrives += tDrive + " ";
				}
				catch (Exception ex)
				{
					AppLog.Instance().setLogLine(ex.Message);
				}
			}
			// tDrives may be empty when no drive started, and the timer is still enabled.
			lblStatus.Text = "실시간 백업 드라이브: " + tDrives + "\r\n백업 위치: " + BACKUP_TARGET + "\\#backupx\\#sync";
			timerBackup.Enabled = true;
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stopping the timer first keeps a tick from draining queues while the watchers are
			// stopped.
			timerBackup.Enabled = false;
			foreach (BackupFileNotification tNotification in BACKUP_WATCH.Keys)
			{
				// StopBackup also ends the three worker threads, which are foreground threads.
				try
				{
					tNotification.StopBackup();
				}
				catch (Exception ex)
				{
					AppLog.Instance().setLogLine(ex.Message);
				}
			}
			BACKUP_WATCH.Clear();
		}

		#region Function
		// Empty or "NONE" means the system drive, as the scheduled backup reads it.
		private string GetTargetDrive()
		{
			string tTarget = Module.GetRegistryCurrentUser(@"Software\DrariLix\RansomShield", "Target Drive");
			if (tTarget == "" || tTarget == "NONE")
			{
				try
				{
					// For a system folder such as "C:\Windows\System32" this gives "C:". A path
					// shorter than two characters makes Substring throw, which yields "NONE".
					tTarget = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2);
				}
				catch
				{
					tTarget = "NONE";
				}
			}
			return tTarget;
		}

		private void timerBackup_Tick(object sender, EventArgs e)
		{
			// BackupFileCopy pumps DoEvents, so no second pass may start while this one runs.
			timerBackup.Enabled = false;
			try
			{
				foreach (DictionaryEntry oEntry in BACKUP_WATCH)
				{
					BackupFileNotification tNotification = (BackupFileNotification)oEntry.Key;
					string tDrive = (string)oEntry.Value;
					ArrayList tFiles = new ArrayList();
					// The lock is held only while draining, so watchers can keep enqueuing during
					// the slower copies that follow.
					lock (tNotification.G_QUEUE)
					{
						while (tNotification.G_QUEUE.Count > 0)
						{
							object oFile = tNotification.G_QUEUE.Dequeue();
							// A file saved several times within one second is copied once per
							// pass. For example, the same path queued twice gives one entry.
							if (!tFiles.Contains(oFile))
							{
								tFiles.Add(oFile);
							}
						}
					}
					foreach (string tFile in tFiles)
					{
						// The constructor performs the copy.
						new BackupFileCopy(tDrive, BACKUP_TARGET, "_" + tDrive.Substring(0, 1).ToLower(), tFile);
					}
				}
			}
			catch (Exception ex)
			{
				AppLog.Instance().setLogLine(ex.Message);
			}
			// The timer is restarted only while watchers exist, including after a pass that logged
			// an exception.
			timerBackup.Enabled = BACKUP_WATCH.Count > 0;
		}
		#endregion
	}
}
