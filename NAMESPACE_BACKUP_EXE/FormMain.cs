/*
 * Runs one scheduled backup in a small window. On load it picks a target drive, reads the file
 * filter and excluded folders, and starts a worker thread. The worker reads a semicolon-separated
 * drive list from the current user's registry and walks each drive, copying files into a folder
 * tree under the target while it shows progress against the file count saved by the previous run.
 * The UI thread sets P_STOP from the stop button or the close box, and the worker polls it between
 * files and folders. The program ends through ApplicationExit after the worker finishes, or
 * through the exit timer when there is no target, and it can shut the computer down on the way
 * out.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Media;

namespace NAMESPACE_BACKUP_EXE
{
	public partial class FormMain : Form
	{	
		#region Variable Define
		/// <summary>
		/// Created in FormMain_Load. If construction or Check_Product_Type throws, the error is
		/// only shown in a message box and loading goes on.
		/// </summary>
		private DrariLixModule estModule;
		
		private ArrayList BACKUP_SOURCE_ARRAY               = new ArrayList();
		/// <summary>
		/// Set only when the registry drive is missing or not a fixed disk. If the registry drive
		/// is used, this stays null, and the "NONE" test in FormMain_Load passes.
		/// </summary>
		public string BACKUP_TARGET;
        /// <summary>
        /// Holds either a two-character drive such as "D:" or "NONE". It becomes the root of
        /// PATH_TARGET_DRIVE and is passed to every BackupFileCopy.
        /// </summary>
        public string BACKUP_TARGET_DRIVENAME = "";

        private string PATH_FAVORITE;
		private string PATH_DESKTOP;
		private string PATH_TARGET_DRIVE;

		private string BACKUP_FILTER;
		private string[] BACKUP_EXCEPT_FOLDER;

        private string P_COMMAND_LINE = "";

        private string strSystemDrive = "";

        /// <summary>
        /// Written on the UI thread by btnStop_Click and read by the worker thread. It stops
        /// recursion and also blocks the shutdown and the saving of the total count in
        /// ApplicationExit.
        /// </summary>
        private bool P_STOP                                 = false;
        /// <summary>
        /// Gate for FormMain_FormClosing. Until it is true, closing the window is cancelled and
        /// turned into a stop request.
        /// </summary>
        private bool P_EXIT = false;
        /// <summary>
        /// Counts every file seen on the current drive, whether or not it passes the filter. It is
        /// reset for each drive and then saved as the next run's denominator.
        /// </summary>
        private long P_BACKUP_CURRENT_TOTAL                 = 0;
		/// <summary>
		/// Counts files handed to BackupFileCopy without an exception. It is never reset, so it
		/// adds up across all drives.
		/// </summary>
		private long P_BACKUP_REAL_TOTAL                    = 0;
        private Thread ScheduleBackupThread;

        /// <summary>
        /// Replaces the designer's prgBar_old, which is hidden and has the same location and size.
        /// It is added to Controls in FormMain_Load.
        /// </summary>
        private FormMain.ProgressBarEx prgBar = new FormMain.ProgressBarEx();

        #endregion

        public FormMain(String Args)
        {
            InitializeComponent();
            // Only the value "CHECK" is compared later. It makes a missing target show a warning
            // instead of ending silently.
            P_COMMAND_LINE = Args;
        }

        private void FormMain_Load(object sender, EventArgs e)
		{			
			// Ad Module
            try
            {
                estModule = new DrariLixModule();
                Check_Product_Type();
            }
            catch (Exception)
            {
                MessageBox.Show("DrariLixModule Error.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Adds and places the custom bar at the hidden designer bar's position. This comes
            // after the banner setup, so it happens even if that setup fails.
            this.Controls.Add(prgBar);
            prgBar.Location = new Point(19, 150);
            prgBar.Size = new Size(457, 23);
            prgBar.ForeColor = Color.FromArgb(15, 205, 149);

            try
            {
                strSystemDrive = GetSystemFolder();
                BACKUP_SOURCE_ARRAY.Add(strSystemDrive);
                
                // Example: the registry value "D:" on a fixed disk is kept. A USB drive or an
                // unknown letter falls back to "NONE" and then to GetTargetFolder.
                BACKUP_TARGET_DRIVENAME = GetTargetDriveLetter();
                if (!BACKUP_TARGET_DRIVENAME.Equals("NONE"))
                {
                    // Trim(':') turns "D:" into "D", which DriveInfo accepts as a drive letter.
                    DriveInfo vDI = new DriveInfo(BACKUP_TARGET_DRIVENAME.Trim(':'));
                    if (!vDI.DriveType.Equals(DriveType.Fixed))
                    {
                        BACKUP_TARGET_DRIVENAME = "NONE";
                    }
                }
                
                if( BACKUP_TARGET_DRIVENAME.Equals("NONE"))
                {
                    BACKUP_TARGET = GetTargetFolder();
                    BACKUP_TARGET_DRIVENAME = BACKUP_TARGET;
                }

                // GetTargetFolder found no fixed disk, so the system drive becomes the target.
                // After this, BACKUP_TARGET is "NONE" only if GetSystemFolder also failed.
                if (BACKUP_TARGET_DRIVENAME == "NONE")
                {
                    BACKUP_TARGET = strSystemDrive;
                    BACKUP_TARGET_DRIVENAME = strSystemDrive;
                }
                // Example: the target "D:" gives "D:\#backupx\#schedule\#drive". Every backup path
                // the worker writes starts under this folder.
                PATH_TARGET_DRIVE = BACKUP_TARGET_DRIVENAME + @"\#backupx\#schedule\#drive";
                
                // Without a target the schedule thread is never started; the exit timer ends the
                // program instead. The "CHECK" argument only decides whether the user is told.
                if (BACKUP_TARGET == "NONE")
                {
                    if (P_COMMAND_LINE == "CHECK")
                    {
                        MessageBox.Show("타겟 드라이브가 존재하지 않습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    setExitTimer();
                    return;
                }
            }
            catch (Exception)
            {
                // PATH_TARGET_DRIVE is not set, so no backup runs; the exit timer ends the program.
                MessageBox.Show("타겟 드라이브 검색 오류.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                setExitTimer();
                return;
            }

			try
			{
                // 중요폴더 지정
                GetSpecialFolder();				

                // 백업 필터 지정
                BACKUP_FILTER = Module.GetBackupFilter();
				
				// 스케쥴 백업에서 백업대상 제외 폴더 지정
				BACKUP_EXCEPT_FOLDER = Module.GetBackupExceptFolder();

                /////////////////////////////////스케쥴러 thread start
                ScheduleBackupThread = new Thread(delegate () { startSchedule_BackupThread(this); });
                // The worker runs StartBackupFolder off the UI thread. UI updates go through the
                // set...Message helpers, which marshal with Invoke.
                ScheduleBackupThread.Start();
			} 
			catch (Exception)
			{
                MessageBox.Show("필터 설정오류.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e) 
		{        
            // Until P_EXIT is set, closing the window only asks whether to stop. The worker thread
            // then sees P_STOP and closes the form through ApplicationExit; without a target the exit
            // timer closes it.
            if (!P_EXIT)
            {                
                // Both arguments are null, and btnStop_Click reads neither. It only asks for
                // confirmation and may set P_STOP.
                btnStop_Click(null, null); 
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
		}
		#region Function 
		/// <summary>
		/// Called on the worker thread when the schedule is empty or all drives are done. P_EXIT is
		/// set first so that the form close triggered by Application.Exit is not cancelled by
		/// FormMain_FormClosing.
		/// </summary>
		private void ApplicationExit()
		{
            P_EXIT = true;

            if (!P_STOP)
            {                
                // When the run was not stopped, this shows the final count as "n/n", so a full run
                // does not show a stale denominator. Example: 1500 files gives "1500/1500".
                setTotalTextMessage(P_BACKUP_CURRENT_TOTAL.ToString() + "/" + P_BACKUP_CURRENT_TOTAL.ToString());
            }

            Thread.Sleep(1000);

            // The shutdown is started only after a complete, unstopped run with the checkbox
            // ticked. "-s -t 0" asks Windows to shut down with no delay.
            if (!P_STOP)
            {
                if (chkComputerOff.Checked)
                {
                    Process mProcess = new Process();
                    mProcess.StartInfo.FileName = "Shutdown.exe";
                    mProcess.StartInfo.Arguments = "-s -t 0";
                    mProcess.StartInfo.CreateNoWindow = true;
                    mProcess.StartInfo.UseShellExecute = false;
                    mProcess.Start();
                }
            }
            Application.Exit();
        }

        private void timerExit_Tick(object sender, EventArgs e)
        {
            // Disabling first makes the timer fire only once. The Sleep below blocks the UI
            // thread, and the handler must not run again.
            timerExit.Enabled = false;
            // This path runs when no target was found, so the worker never started. Unlike
            // ApplicationExit, the shutdown checkbox here does not depend on P_STOP.
            P_EXIT = true;
            
            if (!P_STOP)
            {
                lblTotal.Text = P_BACKUP_CURRENT_TOTAL.ToString() + "/" + P_BACKUP_CURRENT_TOTAL.ToString();
                lblTotal.Refresh();
                prgBar.Maximum = prgBar.Maximum - 1;
                prgBar.Refresh();
            }
            
            Thread.Sleep(1000);
           
            if (chkComputerOff.Checked)
            {
                Process mProcess = new Process();
                mProcess.StartInfo.FileName = "Shutdown.exe";
                mProcess.StartInfo.Arguments = "-s -t 0";
                mProcess.StartInfo.CreateNoWindow = true;
                mProcess.StartInfo.UseShellExecute = false;
                mProcess.Start();
            }

            Application.Exit();
        }

        /// <summary>
        /// Reads the drive list, for example "C:;D:". For each drive it uses the stored count under
        /// "Total Count-C" as the progress denominator, runs a filtered recursive backup into
        /// "Drive-C", and saves the new count unless the run was stopped.
        /// </summary>
        private void startSchedule_BackupThread(Object parentClass)
        {
            FormMain parent = (FormMain)parentClass;

            string getScheduleTime = "";
            getScheduleTime = Module.GetRegistryCurrentUser(@"Software\DrariLix\RansomShield", "UseBackup ScheduleTime");
            // An empty schedule value ends the program without a backup. GetRegistryCurrentUser is
            // expected to return a string, since Trim is called on it directly.
            if (getScheduleTime.Trim().Length < 1)
            {
                ApplicationExit();
                return;
            }
            if (getScheduleTime.Equals("NONE"))
            {
                ApplicationExit();
                return;
            }

            long vOldTotalCount = 0;
            string[] vDrives = getScheduleTime.Split(';');
            foreach (string oDrive in vDrives)
            {
                try
                {
                    // Skips empty entries, such as the one after a trailing ';' in "C:;D:;".
                    if (oDrive.Trim().Length < 1)
                    {
                        continue;
                    }

                    getScheduleTime = Module.GetRegistryCurrentUser(@"Software\DrariLix\RansomShield", "Total Count-" + oDrive.Trim(':').Trim());
                    // The file count from the previous run of this drive. It stays 0 on the first
                    // run, and then StartBackupFolder keeps the progress bar at 0.
                    vOldTotalCount = Module.GetLongFromString(getScheduleTime);

                    prgBar.Value = 0;
                    lblTotal.Text = "0/0";
                    // The counter is reset per drive, so each drive's saved total and progress are
                    // measured on their own.
                    P_BACKUP_CURRENT_TOTAL = 0;

                    Control.CheckForIllegalCrossThreadCalls = false; // 크로스 스레드 발생시키고, 이 코드가 없으면 스레드 예외 에러가 발생함                
                    // Only the system drive also backs up Favorites, without the filter, and the
                    // Desktop, with the filter. Their files count into the same total that is
                    // later saved for this drive.
                    if (oDrive.Equals(strSystemDrive))
                    {
                        ///////////////////////////////////// Favorite
                        parent.StartBackupFolder(PATH_FAVORITE, PATH_TARGET_DRIVE + @"\Favorite", false, 0);
                        ///////////////////////////////////// Desktop
                        parent.StartBackupFolder(PATH_DESKTOP, PATH_TARGET_DRIVE + @"\Desktop", true, 0);
                    }
                    
                    // Starts from the drive root. Example: "C:" becomes the source "C:\" and the
                    // target "...\#drive\Drive-C".
                    parent.StartBackupFolder(oDrive + @"\", PATH_TARGET_DRIVE + @"\Drive-" + oDrive.Trim(':'), true, vOldTotalCount);

                    if(!P_STOP)
                    {
                        // Saved only for a complete pass, so a stopped run does not shrink the
                        // next run's denominator.
                        Module.SetRegistryCurrentUser(@"Software\DrariLix\RansomShield", "Total Count-" + oDrive.Trim(':'), P_BACKUP_CURRENT_TOTAL.ToString());
                    }

                    // Stops the drive loop after the current drive. An exception from one drive is
                    // swallowed, and the loop moves on to the next drive.
                    if (P_STOP)
                    {
                        break;
                    }
                }
                catch (Exception)
                { }
            }
            ApplicationExit();
        }
        private void setExitTimer()
        {
            timerExit.Enabled = true;
        }
        /// <summary>
        /// Invoke runs this same method again on the UI thread and blocks the worker until it
        /// returns. The else branch is therefore always reached on the thread that owns lblFolder.
        /// </summary>
        private void setTextMessage(string text)
        {
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setTextMessage);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.lblFolder.Text = text;
            }
        }
        private void setTotalTextMessage(string text)
        {
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setTotalTextMessage);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.lblTotal.Text = text;
            }
        }
        private void setFileTextMessage(string text)
        {
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setFileTextMessage);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.lblFile.Text = text;
            }
        }
        /// <summary>
        /// Assigns only when the percentage changes, so a repaint happens about once per percent
        /// instead of once per file.
        /// </summary>
        private void setProgressBarChangeMessage(int per)
        {
            if (this.InvokeRequired)
            {
                SetIntCallback d = new SetIntCallback(setProgressBarChangeMessage);
                this.Invoke(d, new object[] { per });
            }
            else
            {
                if (prgBar.Value != per)
                {
                    prgBar.Value = per;
                }
            }
        }
        /// <summary>
        /// Recursively mirrors sourcefolder into targetfolder, with files first and then
        /// subfolders. With filter set, an excluded folder cuts off its whole subtree, and only
        /// files whose extension is listed are passed on. Every failure is swallowed, so an
        /// unreadable folder or file is skipped without stopping the walk.
        /// </summary>
        public void StartBackupFolder(string sourcefolder, string targetfolder, bool filter, long oOldTotalCount)
		{
            if (P_STOP)
            {
                return;
            }
			// -- 중요폴더 표시
			try
			{
				setTextMessage("폴더: " + Module.TruncatePath(sourcefolder, 45));
			}
			catch (Exception)
			{}
			
			////////////////////////// 백업대상 폴더 인지 검사
			if(filter && !IsBackupFolder(sourcefolder))
			{
				return;
            }
            ////////////////////////// 파일검사
            try
			{
				string[] oFiles = System.IO.Directory.GetFiles(sourcefolder);	
				foreach (string oFile in oFiles)
				{
                    // Checking P_STOP between files lets a confirmed stop end the walk before the
                    // next file.
                    Application.DoEvents();
                    if (P_STOP)
                    {
                        break;
                    }
					// desktop.ini is skipped before counting, so it never appears in any total.
					if (System.IO.Path.GetFileName(oFile).ToLower() == "desktop.ini")
					{
						continue;
                    }

					// 현재 총백업 갯수구하기
					P_BACKUP_CURRENT_TOTAL++;
					// Counting happens before the filter check, so the displayed and saved total
					// includes files that are later rejected.
					setTotalTextMessage(P_BACKUP_CURRENT_TOTAL.ToString() + "/" + oOldTotalCount.ToString());
                    // -- 프로그레스 바 표시
                    if (oOldTotalCount != 0)
                    {
                        // Example: 500 files seen with an old total of 2000 gives 500*100/2000 =
                        // 25. If this run finds more files than the old total, the percentage is
                        // capped at 100.
                        int per = (int)((P_BACKUP_CURRENT_TOTAL * 100) / oOldTotalCount);
                        if (per >= 100)
                        {
                            per = 100;
                        }
                        setProgressBarChangeMessage(per);
                    }
                    else
                    {
                        setProgressBarChangeMessage(0);
                    }
					
					// -- 타겟파일명 가져오기
					string tTargetFile = System.IO.Path.GetFileName(oFile);
					string tTargetFileName = System.IO.Path.Combine(targetfolder, tTargetFile);
					
					try
					{
						if(filter) 
						{
							if(IsBackupFile(oFile) == false)
							{
                                continue;
							}
                        }
                        
                        // -- target 폴더 체크, 없으면 생성함
                        if (System.IO.Directory.Exists(targetfolder) == false)
						{
							// The target directory is created only when a file actually passes the
							// filter. Folders with no matching files leave no empty directories
							// behind.
							System.IO.Directory.CreateDirectory(targetfolder);
						}
                        
						// The result of the constructor is not kept. The real-file counter and the
						// file label change only if the constructor does not throw.
						BackupFileCopy mBackupFileCopy = new BackupFileCopy(BACKUP_TARGET_DRIVENAME, oFile, tTargetFileName);
                        P_BACKUP_REAL_TOTAL++;
						
						// -- 백업 파일명 표시
						setFileTextMessage("백업 파일: " + P_BACKUP_REAL_TOTAL.ToString() + "개, " + Module.TruncatePath(System.IO.Path.GetFileName(oFile), 40));

					}
					catch (Exception)
					{}

				}	
			}
			catch (Exception)
			{}	  
			
			////////////////////////// 폴더검사
			try
			{
				string[] oFolders = System.IO.Directory.GetDirectories(sourcefolder);
				foreach (string oFolder in oFolders)
				{
                    Application.DoEvents();
                    if (P_STOP)
                    {
                        break;
                    }

					// -- 소스폴더명으로 타겟폴더명 구하기
					string tSourceFolder = System.IO.Path.GetFileName(oFolder);
					string tTargetFolder  = System.IO.Path.Combine(targetfolder, tSourceFolder);

                    // Each subfolder recurses with the same filter and denominator. Its target
                    // path mirrors the source, for example "C:\Data\A" becomes
                    // "...\Drive-C\Data\A".
                    StartBackupFolder(oFolder, tTargetFolder, filter, oOldTotalCount);
                }
			}
			catch (Exception)
			{
            }            
		}
		#endregion

		#region get Special Folder
		private void GetSpecialFolder()
		{
			PATH_FAVORITE = System.Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            PATH_DESKTOP  = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		}
		#endregion

        #region Get System Folder
        private string GetSystemFolder()
        {
            string oFolder = "NONE";
            try
            {
                String strSystemFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                // Takes the drive part of the System folder path, for example
                // "C:\Windows\system32" gives "C:". An empty path makes Substring throw, and the
                // method returns "NONE".
                oFolder = strSystemFolder.Substring(0, 2);
                return oFolder;
            }
            catch (Exception)
            {
            }
            return "NONE";
        }
        #endregion

		#region window backup target
        /// <summary>
        /// Reads "Target Drive" under the current user's key. CreateSubKey opens the key, or
        /// creates it if missing. If the value is missing, ToString throws, and the result is
        /// "NONE".
        /// </summary>
        private string GetTargetDriveLetter()
        {
            string oTargetDrive = "NONE";

            try
            {
                using (RegistryKey oSoftwareKey = Registry.CurrentUser.CreateSubKey("Software"))
                using (RegistryKey oRegistryKey = oSoftwareKey.CreateSubKey(@"DrariLix\RansomShield"))
                {
                    oTargetDrive = oRegistryKey.GetValue("Target Drive").ToString().Trim();
                }
                if (oTargetDrive.Equals("") || oTargetDrive.Length < 0 || oTargetDrive.Equals("NONE"))
                {
                    oTargetDrive = "NONE";
                }
            }
            catch
            {
                oTargetDrive = "NONE";
            }
            return oTargetDrive;
        }
        /// <summary>
        /// Returns the first fixed drive, in GetDrives order, whose label is not the recovery
        /// label, as two characters such as "C:". It returns "NONE" if no drive qualifies.
        /// </summary>
        private string GetTargetFolder()
		{
			string oBackupFolder = "NONE";
            
            try
			{
				// -- 시스템 드라이브 가져오기
				String strSystemFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
				String strSysStemDrive = strSystemFolder.Substring(0, 2);
                string strVolumeLabel = "NONE";
                // -- HP SRS 파티션 인지 검사
                DriveInfo[] DriveInfos = DriveInfo.GetDrives();
                foreach (DriveInfo oDriveInfo in DriveInfos)
				{
                    try
                    {
                        strVolumeLabel = oDriveInfo.VolumeLabel.Trim();
                    }
                    catch (Exception)
                    {}
                    if (String.Compare(strVolumeLabel, "HP_RECOVERY", true) == 0)
                    {
                        continue;
                    }
                    if (oDriveInfo.DriveType.ToString() == "Fixed")
                    {
                        oBackupFolder = oDriveInfo.Name.Substring(0, 2);
                        try
                        {
                            // The value is only a probe. If reading free space throws, for example
                            // because the drive is not ready, the first fixed drive gives "NONE"
                            // and the search stops there.
                            Int64 TotalSpace = oDriveInfo.TotalFreeSpace;

                        }
                        catch 
                        {
                            oBackupFolder = "NONE";
                        }
                        return oBackupFolder;
                    }
                }
			}
			catch 
			{
                oBackupFolder = "NONE";
            }
            return "NONE";
        }
        #endregion
        
		#region window backup Filter

		// -- 백업대상 폴더 인지 판단함
		private bool IsBackupFolder(string tfile)
		{
			int chk_result;
			foreach (string ttfile in BACKUP_EXCEPT_FOLDER)
			{
				// 폴더명중 포함하지 않는것이 포함될때
				chk_result = tfile.IndexOf(ttfile, StringComparison.OrdinalIgnoreCase);
				if (chk_result >= 0)
				{
					return false;
				}
			}

			return true;
		}

		// -- 백업대상 파일 인지 판단함
		private bool IsBackupFile(string tfile)
		{
			string tstring = tfile;

			int s_index	= tstring.LastIndexOf(".");

			// A name with no dot, or ending in a dot, is rejected. The dot is searched in the full
			// path, so a dot in a folder name makes the text after it, including the file name,
			// look like the extension, and it does not match.
			if (s_index >= 0 && s_index != (tstring.Length - 1))
			{
				// Example: "report.DOCX" becomes ";DOCX;". Wrapping the extension in semicolons
				// stops "doc" from matching inside "docx". This works only if each filter entry is
				// enclosed by ';' in BACKUP_FILTER.
				tstring = ";" + tstring.Substring(s_index + 1) + ";";

				if (BACKUP_FILTER.IndexOf(tstring, StringComparison.OrdinalIgnoreCase) != -1)
				{
					return true;
				}
			}		

			return false;
		}
		#endregion

		#region Code of Button
		private void btnStop_Click(object sender, EventArgs e)
		{
            string strMessage = "스케줄 백업 진행 중 입니다.\r\n 백업 작업을 취소 하시겠습니까?";
            if (DialogResult.No == MessageBox.Show(strMessage, "알림 메시지", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				return;
			}
			P_STOP = true;
			// It only sets the flag and minimizes the window. The worker sees P_STOP and then ends
			// the program through ApplicationExit.
			WindowState = FormWindowState.Minimized;
		}
		#endregion

		#region Check Product Type
		/// <summary>
		/// A ProductType of 0, including a missing value, loads banners into the two right-hand
		/// panels. Any other value shrinks the window to 500 wide, which hides those panels at
		/// x=498.
		/// </summary>
		private void Check_Product_Type()
		{
			int productType = GetRegVal("SOFTWARE\\DrariLix\\RansomShield", "ProductType"); //Product Type (일반 or PC 관리)
			if (productType == 0) //0 : 일반 설치
			{
				//-- 광고 위치 설정
				IntPtr adSize_401x80 = pan_ADD_1.Handle;
				IntPtr adSize_244x80 = pan_ADD_2.Handle;
				
				estModule.ALBanner_Init();
				estModule.ALBanner_Execute(2801, adSize_401x80);
				estModule.ALBanner_Execute(2901, adSize_244x80);                
			}
			else
			{
				this.Size = new Size(500, 357);
				btnStop.Location = new Point(330, 280);
			}
		}        
		/// <summary>
		/// Reads an integer from HKEY_LOCAL_MACHINE. A missing key makes OpenSubKey return null, so
		/// GetValue throws. That exception, like a value that is not numeric, is caught and gives
		/// 0.
		/// </summary>
		public int GetRegVal(string dir, string value)
		{
			RegistryKey LKey = Registry.LocalMachine.OpenSubKey(dir);
			int returnnum = 0;
			try   
			{
				returnnum = Convert.ToInt32(LKey.GetValue(value));
			}
			catch(Exception)
			{
			}
			return returnnum;
		}
		#endregion
        
        #region Event Handler
        private void btnStop_MouseEnter(object sender, EventArgs e)
        {
            btnStop.FlatAppearance.BorderColor = Color.FromArgb(15, 196, 143);
        }
        private void btnStop_MouseLeave(object sender, EventArgs e)
        {
            btnStop.FlatAppearance.BorderColor = Color.FromArgb(181, 181, 181);
        }

        #endregion

        //ProgressBar change
        public class ProgressBarEx : ProgressBar
        {
            private SolidBrush brush;

            public ProgressBarEx()
            {
                // UserPaint makes WinForms call the OnPaint below instead of drawing the native
                // bar.
                this.SetStyle(ControlStyles.UserPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // The brush is rebuilt only when ForeColor changes, so it is reused across
                // repaints.
                if (brush == null || brush.Color != ForeColor)
                    brush = new SolidBrush(ForeColor);

                Rectangle r = new Rectangle(0, 0, Width, Height);

                if (ProgressBarRenderer.IsSupported)
                {
                    ProgressBarRenderer.DrawHorizontalBar(e.Graphics, r);
                }

                // The fill width follows Value/Maximum, minus a 2-pixel margin on each side.
                // Example: width 457 at 25 of 100 gives 114-4 = 110 pixels.
                r.Width = (int)(r.Width * ((double)Value / Maximum)) - 4;
                r.Height -= 4;

                e.Graphics.FillRectangle(brush, 2, 2, r.Width, r.Height);
            }
        }
        #region delegate waiting dialog                                                      
            private delegate void SetTextCallback(string text);
            private delegate void SetIntCallback(int text);
        #endregion
    }
}
