/*
 * Restores stored backup files into a folder the user picks, copying them one at a time on a
 * short-lived worker thread and turning each stored name back into a plain one. btnRun_Click
 * checks the target and remembers it. It then builds the file list, either a whole folder tree
 * through GetDirectoryFiles or the array passed to the constructor, turns the controls off and
 * hands the list to a COPY_FILE overload. For each file that overload sets the two shared path
 * fields, starts FileCopyProcess and pumps window messages until that thread ends, so Stop and the
 * close box keep working. Cancellation and failure travel through the G_IS_EXIT and G_Exception
 * fields. The loops check them between files, and btnRun_Click reads them afterwards to choose the
 * final message.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;
using NAMESPACE_TRAY_EXE;

namespace NAMESPACE_VIEWER_EXE
{
    public class FormDataSaveDlg : Form
    {
        /// <summary>
        /// Worker for the current file. A new thread is made for each file and the caller spins on
        /// IsAlive before starting the next, so at most one runs at a time.
        /// </summary>
        private Thread G_THREAD;
        /// <summary>
        /// Input and output paths for FileCopyProcess, set on the UI thread just before each Start.
        /// The worker reads them several times, so changing them while it runs would redirect it
        /// partway through a file.
        /// </summary>
        private string G_COPY_SOURCE_FILE = "";
        private string G_COPY_TARGET_FILE = "";
        private string G_RESTORE_SOURCE;
        /// <summary>
        /// Overwritten from the registry at load, by the folder dialog, and from the text box when
        /// a run starts, so the text box holds the value that counts.
        /// </summary>
        private string G_RESTORE_TARGET;
        private string[] G_RESTORE_FILES;

        private bool G_ISDIRECTORY;
        /// <summary>
        /// When true, FileCopyProcess and the selected-files COPY_FILE keep the last 16 characters
        /// of the stored base name as they are and Base64-decode only the part before them.
        /// </summary>
        private bool G_ISVERSION;
        /// <summary>
        /// G_FILE_COUNT is the total behind the percentage, and G_COPY_FILE_COUNT counts the files
        /// handled so far, skipped ones included. btnRun_Click resets both before each run.
        /// </summary>
        private int G_FILE_COUNT;
        private int G_COPY_FILE_COUNT;
        /// <summary>
        /// Cancel flag. It is set by Stop, by an approved close, by Cancel in an overwrite prompt,
        /// and when an old restored file cannot be removed. Loops test it only between files, so a
        /// file already being copied is finished first.
        /// </summary>
        private bool G_IS_EXIT;
        /// <summary>
        /// Failure flag, set by every catch in this class that handles a restore failure, including
        /// those on the worker thread. btnRun_Click uses it to skip the completion message.
        /// </summary>
        private bool G_Exception;
        private NAMESPACE_TRAY_EXE.mitetia.DrariLixModule estModule;
        /// <summary>
        /// Supplies P_COMMAND_LINE. Its values SCHEDULE and REALTIME choose which remembered target
        /// path is read at load and written when a run starts.
        /// </summary>
        private FormMain m_referenceForm;
        //Progress bar customize  No.57
        private ProgressBar prgBarRestore_ = new ProgressBarEx();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.TextBox txtTarget;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.FolderBrowserDialog fldBrowserDlg;
        private System.Windows.Forms.ProgressBar prgBarRestore;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label ldlStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chboxReplace;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel pan_ADD_2;
        private System.Windows.Forms.Panel pan_ADD_1;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// pIsDirectory selects folder mode, restoring everything under pSource. pIsVersion
        /// selects the versioned name form. pFiles is only used when pIsDirectory is false, and
        /// pTarget is replaced at load and at run time.
        /// </summary>
        public FormDataSaveDlg(string pSource, string pTarget, string[] pFiles, bool pIsDirectory, bool pIsVersion, FormMain referenceForm)
        {
            m_referenceForm = referenceForm;
            G_RESTORE_SOURCE = pSource;
            G_RESTORE_TARGET = pTarget;
            G_RESTORE_FILES = pFiles;
            G_ISDIRECTORY = pIsDirectory;
            G_ISVERSION = pIsVersion;
            InitializeComponent();
        }

        /// <summary>
        /// The banner module must exist before Check_Product_Type uses it, so it is created first.
        /// </summary>
        private void FormSaveDialog_Load(object sender, EventArgs e) {
            this.estModule = new NAMESPACE_TRAY_EXE.mitetia.DrariLixModule();
            this.Check_Product_Type();
            // For any other command line the text box stays empty, so btnRun_Click refuses to
            // start until a folder is browsed.
            if (m_referenceForm.P_COMMAND_LINE == "SCHEDULE") {
                G_RESTORE_TARGET = Module.GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "schedulepath").Trim();
                txtTarget.Text = G_RESTORE_TARGET;
            } else if (m_referenceForm.P_COMMAND_LINE == "REALTIME") {
                G_RESTORE_TARGET = Module.GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "realtimepath").Trim();
                txtTarget.Text = G_RESTORE_TARGET;
            }
            // This code-made bar, placed under the status label, is the one the copy loops update.
            // The designer's prgBarRestore stays hidden.
            this.Controls.Add(prgBarRestore_);
            prgBarRestore_.Location = new System.Drawing.Point(24, 169);
            prgBarRestore_.Size = new System.Drawing.Size(439, 23);
            prgBarRestore_.ForeColor = System.Drawing.Color.FromArgb(15, 205, 149);
        }

        /// <summary>
        /// An enabled Stop button means a run is in progress. Answering Yes only raises G_IS_EXIT
        /// and still refuses the close, because the copy loop is running inside btnRun_Click and
        /// keeps writing to this form's controls. The loop leaves at its next check and turns Run
        /// back on, after which the dialog can close.
        /// </summary>
        private void FormSaveDialog_FormClosing(object sender, FormClosingEventArgs e) {
            if (btnStop.Enabled) {
                string message = "현재 복구중입니다. 취소 하시겠습니까?\r\n\r\n 현재 복구 진행 중인 파일은 완료 후 취소 됩니다.";
                DialogResult dialog = MessageBox.Show(message, "알림 메시지", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog == DialogResult.Yes) {
                    G_IS_EXIT = true;
                    e.Cancel = true;
                    btnStop.Enabled = false;
                }
                else {
                    e.Cancel = true;
                }
            }
            else if (!btnStop.Enabled && !btnRun.Enabled) {
                // Stop and Run both being off means a cancel was accepted but the loop has not
                // returned yet, so the close is refused again.
                string message = "복구 취소 진행중입니다.";
                MessageBox.Show(message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the same prompt as closing but only flags the cancel. The disabled Stop button
        /// then marks the stopping state that FormClosing checks.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e) {
            string message = "현재 복구중입니다. 취소 하시겠습니까?\r\n\r\n 현재 복구 진행 중인 파일은 완료 후 취소 됩니다.";
            DialogResult dialog = MessageBox.Show(message, "알림 메시지", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialog == DialogResult.Yes) {
                G_IS_EXIT = true;
                btnStop.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the whole restore on the UI thread. Workers only copy single files, and the message
        /// pumping inside COPY_FILE keeps the window responsive meanwhile.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            AppLog.Instance().setLogLine("Restore Start");

            G_Exception = false;
            G_FILE_COUNT = 0;
            G_IS_EXIT = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                G_RESTORE_TARGET = txtTarget.Text.Trim();
                AppLog.Instance().setLogLine("Restore Target : " + G_RESTORE_TARGET);
                if (G_RESTORE_TARGET == "")
                {
                    MessageBox.Show("복구 위치를 지정하십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    // A false result from Module.CreateDirectory rejects the target. The path is
                    // saved to the per-user registry only after this test passes, so the next
                    // SCHEDULE or REALTIME load pre-fills a folder that was accepted.
                    if ( !Module.CreateDirectory(G_RESTORE_TARGET) )
                    {
                        MessageBox.Show("복구 위치가 잘못되었습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    if (m_referenceForm.P_COMMAND_LINE == "SCHEDULE") {
                        Module.SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "schedulepath", G_RESTORE_TARGET);
                    } else if (m_referenceForm.P_COMMAND_LINE == "REALTIME") {
                        Module.SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "realtimepath", G_RESTORE_TARGET);
                    }
                }
                if (G_ISDIRECTORY)
                {
                    ArrayList arrayFileList = new ArrayList();
                    // List entries are relative to the parent of the source, so the source folder
                    // itself is recreated under the target. Example: source C:\Backup\Docs gives
                    // base C:\Backup, and file C:\Backup\Docs\a\x.txt becomes \Docs\a\x.txt. With
                    // target D:\Out, COPY_FILE then writes D:\Out\Docs\a\x.txt.
                    String basePath = Path.GetDirectoryName(G_RESTORE_SOURCE);
                    // G_FILE_COUNT was zeroed above and is counted up here, so it ends as the
                    // number of listed non-.inf files.
                    GetDirectoryFiles(G_RESTORE_SOURCE, basePath, arrayFileList);
                    AppLog.Instance().setLogLine("DIRECTORY Restore count  : " + G_FILE_COUNT);
                    G_COPY_FILE_COUNT = 0;
                    // Controls go off before the copy and back on after it; FormClosing and the
                    // Stop button rely on that state.
                    CONTROL_ONOFF("OFF");
                    COPY_FILE(G_RESTORE_SOURCE, G_RESTORE_TARGET, arrayFileList);
                    CONTROL_ONOFF("ON");
                }
                else
                {
                    // In file mode the count is simply the array length, and .inf files are not
                    // filtered out as they are in folder mode.
                    G_FILE_COUNT = G_RESTORE_FILES.Length;
                    AppLog.Instance().setLogLine("File Restore count  : " + G_FILE_COUNT);
                    G_COPY_FILE_COUNT = 0;
                    CONTROL_ONOFF("OFF");
                    COPY_FILE(G_RESTORE_SOURCE, G_RESTORE_TARGET, G_RESTORE_FILES, G_ISVERSION);
                    CONTROL_ONOFF("ON");
                } 
            }
            catch (Exception ex) {
                // Validation and list-building errors land here. The COPY_FILE loops catch their
                // own failures and report them through G_Exception, which is checked just below.
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                CONTROL_ONOFF("ON");                
                this.Cursor = Cursors.Default;
                return;
            }
            if (G_Exception) {
                CONTROL_ONOFF("ON");                
                this.Cursor = Cursors.Default;
                return;
            }
            // A cancelled run leaves the dialog open with the controls back on, while a finished
            // run closes it.
            if (G_IS_EXIT) {
                MessageBox.Show("데이터 복구가 취소되었습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } else {
                MessageBox.Show("데이터 복구가 완료되었습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Cursor = Cursors.Default;
                Close();
            }
            CONTROL_ONOFF("ON");
            this.Cursor = Cursors.Default;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The folder dialog is the only way to change the target. The text box is read-only and
        /// passes focus to the browse button.
        /// </summary>
        private void btnBrowser_Click(object sender, EventArgs e)
        {
            fldBrowserDlg.Description = "저장할 폴더를 선택하십시오.";
            if (fldBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                G_RESTORE_TARGET = fldBrowserDlg.SelectedPath;
                txtTarget.Text = G_RESTORE_TARGET;
            }
        }

        /// <summary>
        /// Adds every file under dir, .inf included, to G_FILE_COUNT without resetting it first.
        /// Directories are recursed into and are not counted.
        /// </summary>
        public void GetDirectoryFileCount(string dir)
        {
            dir = dir + "\\";
            string[] fileList = Directory.GetFileSystemEntries(dir);
            foreach (string file in fileList)
            {
                if (Directory.Exists(file)) {
                    GetDirectoryFileCount(file);
                }
                else {
                    G_FILE_COUNT++;
                }
            }
        }

        /// <summary>
        /// Walks dir depth-first and appends each non-.inf file path with its first basePath.Length
        /// characters cut off, counting each one in G_FILE_COUNT. basePath must therefore be a
        /// prefix of every path found, as the parent of the walk's root is.
        /// </summary>
        public void GetDirectoryFiles(string dir, string basePath, ArrayList arrayFileList)
        {
            dir = dir + "\\";
            // The separator is appended before listing. GetFileSystemEntries returns full paths,
            // which Directory.Exists then sorts into folders and files.
            string[] fileList = Directory.GetFileSystemEntries(dir);
            foreach (string file in fileList)
            {
                if (Directory.Exists(file))
                {
                    GetDirectoryFiles(file, basePath, arrayFileList);
                }
                else
                {
                    //INF 파일은 제외
                    if ( Path.GetExtension(file) != ".inf" ) {
                        arrayFileList.Add(file.Substring(basePath.Length));
                        G_FILE_COUNT++;
                    }
                }
            }
        }

        //디렉토리 채로 복구
        public void COPY_FOLDER(string sourceFolder, string destFolder)
        {
            // Recursive folder copy. It handles the files of sourceFolder first, then copies each
            // subfolder into a same-named folder under destFolder, and returns at once when a
            // cancel is flagged.
            if (G_IS_EXIT)
            {
                return;
            }

            string FILE = "";
            string NEW_FILE = "";
            string NEW_PATH = "";
            string NEW_NAME = "";
            string NEW_EXTENSION = "";
            string str = "";

            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }

                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    if (G_IS_EXIT)
                    {
                        return;
                    }

                    //INF 파일은 제외
                    if ( Path.GetExtension(file) == ".inf" ) {
                        continue;
                    }
                    
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);
                    AppLog.Instance().setLogLine("File Restore source : " + name + ", target : " + dest);

                    //무조건 덮어쓰기 체크일 때
                    if (chboxReplace.Checked)
                    {
                        try {
                            // Pumping messages here lets a pending Stop click land before the next
                            // file starts.
                            Application.DoEvents();
                            if (G_IS_EXIT)
                            {
                                return;
                            }
                            G_COPY_SOURCE_FILE = file;
                            G_COPY_TARGET_FILE = dest;
                            // Starts the worker and waits for it while still pumping messages, so
                            // the window repaints and takes clicks during a long copy.
                            G_THREAD = new System.Threading.Thread(FileCopyProcess);
                            G_THREAD.Start();                            
                            while (G_THREAD.IsAlive) {                                
                                Application.DoEvents();
                            }
                            if (G_IS_EXIT)
                            {
                                return;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            AppLog.Instance().setLogLine("Exception: " + ex.Message);
                            G_Exception = true;
                            MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        //원복 처리
                        try {
                            // The overwrite check uses the decoded name: the stored base name and
                            // extension are each Base64-decoded and joined with a dot, in dest's
                            // folder.
                            Module.SplitFullFileName(dest, ref NEW_PATH, ref NEW_FILE, ref NEW_NAME, ref NEW_EXTENSION);
                            FILE = ModuleCrypt.Base64Decoding(NEW_NAME) + "." + ModuleCrypt.Base64Decoding(NEW_EXTENSION);
                            str = NEW_PATH + "\\" + FILE;
                            
                            //복구 파일설정
                            if (File.Exists(str)) {
                                string message = "아래 파일이 이미 존재합니다. 덮어쓰시겠습니까?\r\n\r\n  파일: '" + FILE + "'\r\n  위치: " + NEW_PATH;
                                DialogResult dialog = MessageBox.Show(message, "알림 메시지", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dialog == DialogResult.Yes) {
                                    G_COPY_SOURCE_FILE = file;
                                    G_COPY_TARGET_FILE = dest;
                                    G_THREAD = new System.Threading.Thread(FileCopyProcess);
                                    G_THREAD.Start();                            
                                    while (G_THREAD.IsAlive) {                                
                                        Application.DoEvents();
                                    }
                                }
                                else if (dialog == DialogResult.No) {

                                }
                                else {
                                    // Cancel in the prompt ends the whole run, not only this file.
                                    G_IS_EXIT = true;
                                    return;
                                }
                            }
                            else {
                                G_COPY_SOURCE_FILE = file;
                                G_COPY_TARGET_FILE = dest;
                                G_THREAD = new System.Threading.Thread(FileCopyProcess);
                                G_THREAD.Start();                            
                                while (G_THREAD.IsAlive) {                                
                                    Application.DoEvents();
                                }
                            }
                        }
                        catch (System.Exception ex) {
                            AppLog.Instance().setLogLine("Exception: " + ex.Message);
                            G_Exception = true;
                            MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }

                    // Any failure, including one flagged by the worker, returns from this call and
                    // skips its subfolders as well.
                    if (G_Exception) {
                        return;
                    }

                    G_COPY_FILE_COUNT++;
                    // Integer percent, e.g. 3 of 8 files gives 300 / 8 = 37. The clamp covers a
                    // count above the total.
                    int per = (G_COPY_FILE_COUNT * 100) / G_FILE_COUNT;
                    if (per > 100)
                    {
                        per = 100;
                    }
                    ldlStatus.Text = per.ToString() + "%(" + G_COPY_FILE_COUNT.ToString() + "/" + G_FILE_COUNT + ")";
                    ldlStatus.Refresh();
                    prgBarRestore_.Value = per;
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            try
            {
                // Subfolders are walked after the files, inside a separate try, so an error
                // listing them is reported apart from file errors.
                string[] folders = Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    string dest = Path.Combine(destFolder, name);
                    COPY_FOLDER(folder, dest);
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Copies each relative path in arrayFileList from the parent of sourceFolder to the same
        /// relative path under destFolder, creating folders as needed. With Replace checked every
        /// file is restored without asking. Otherwise a restored file already present brings up a
        /// Yes, No or Cancel prompt.
        /// </summary>
        public void COPY_FILE(string sourceFolder, string destFolder, ArrayList arrayFileList)
        {
            string NEW_PATH = "";
            string FILE = "";
            string NEW_FILE = "";
            // This is the same base that GetDirectoryFiles stripped, so sourceBasePath plus an
            // entry rebuilds the full source path.
            string sourceBasePath = Path.GetDirectoryName(sourceFolder);
            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }

                foreach (string file in arrayFileList)
                {                    
                    if (G_IS_EXIT)
                    {
                        return;
                    }

                    G_COPY_SOURCE_FILE = sourceBasePath + file;
                    G_COPY_TARGET_FILE = destFolder + file;

                    // 경로가 없을 경우 생성
                    string path = Path.GetDirectoryName(G_COPY_TARGET_FILE);
                    // Nested entries need their folders made before the worker copies into them.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    AppLog.Instance().setLogLine("File copy source : " + G_COPY_SOURCE_FILE + ", target : " + G_COPY_TARGET_FILE);
                    // FileCopyProcess writes the restored file under the decoded name beside the
                    // stored copy, so that is the file the overwrite prompt asks about.
                    NEW_FILE = G_COPY_TARGET_FILE.Substring(0, G_COPY_TARGET_FILE.LastIndexOf('\\') + 1) + Module.FileNameDecoding(G_COPY_TARGET_FILE);

                    //무조건 덮어쓰기 체크일 때
                    if (chboxReplace.Checked)
                    {
                        // Lets a Stop click be handled before this file's worker starts.
                        Application.DoEvents();
                        if (G_IS_EXIT)
                        {
                            return;
                        }
                        // One worker per file. The caller blocks here but keeps the message loop
                        // running until the thread ends.
                        G_THREAD = new System.Threading.Thread(FileCopyProcess);
                        G_THREAD.Start();
                        while (G_THREAD.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        if (G_IS_EXIT)
                        {
                            return;
                        }
                    }
                    else if (File.Exists(NEW_FILE))
                    {
                        FILE = Module.FileNameDecoding(G_COPY_TARGET_FILE);
                        NEW_PATH = path;
                        string message = "아래 파일이 이미 존재합니다. 덮어쓰시겠습니까?\r\n\r\n  파일: '" + FILE + "'\r\n  위치: " + NEW_PATH;
                        DialogResult dialog = MessageBox.Show(message, "알림 메시지", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialog == DialogResult.Yes)
                        {
                            // The existing restored file is removed first. If it survives the
                            // delete, the run stops with an error message.
                            File.Delete(NEW_FILE);
                            if (File.Exists(NEW_FILE))
                            {
                                message = "파일 삭제 오류가 발생하였습니다. 복구를 종료 합니다.\r\n\r\n  파일: '" + FILE + "'\r\n  위치: " + NEW_PATH;
                                MessageBox.Show(message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                G_IS_EXIT = true;
                                return;
                            }
                            G_THREAD = new System.Threading.Thread(FileCopyProcess);
                            G_THREAD.Start();
                            while (G_THREAD.IsAlive)
                            {
                                Application.DoEvents();
                            }
                        }
                        else if (dialog == DialogResult.No)
                        {

                        }
                        else
                        {
                            // Cancel stops the whole run.
                            G_IS_EXIT = true;
                            return;
                        }
                    }
                    else
                    {
                        // No restored file is there yet, so the file is copied without asking.
                        G_THREAD = new System.Threading.Thread(FileCopyProcess);
                        G_THREAD.Start();
                        while (G_THREAD.IsAlive)
                        {
                            Application.DoEvents();
                        }
                    }
                    // Answering No also reaches this point, so a skipped file still counts toward
                    // the percentage.
                    G_COPY_FILE_COUNT++;
                    int per = (G_COPY_FILE_COUNT * 100) / G_FILE_COUNT;
                    if (per > 100)
                    {
                        per = 100;
                    }
                    ldlStatus.Text = per.ToString() + "%(" + G_COPY_FILE_COUNT.ToString() + "/" + G_FILE_COUNT + ")";
                    ldlStatus.Refresh();
                    prgBarRestore_.Value = per;
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        //선택한 파일만 복구
        public void COPY_FILE(string sourceFolder, string destFolder, string[] sourceFiles, bool oVersion)
        {
            // Restores the chosen files flat into destFolder. Each entry of sourceFiles is a full
            // source path, and only its file name is kept for the target.
            string str = "";
            string FILE = "";
            string NEW_PATH = "";
            string NEW_FILE = "";
            string NEW_NAME = "";
            string NEW_EXTENSION = "";

            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }

                foreach (string file in sourceFiles)
                {
                    if (G_IS_EXIT)
                    {
                        return;
                    }
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);

                    AppLog.Instance().setLogLine("File copy source : " + name + ", target : " + dest);

                    //무조건 덮어쓰기 체크일 때
                    if (chboxReplace.Checked)
                    {
                        Application.DoEvents();
                        if (G_IS_EXIT)
                        {
                            return;
                        }
                        G_COPY_SOURCE_FILE = file;
                        G_COPY_TARGET_FILE = dest;
                        G_THREAD = new System.Threading.Thread(FileCopyProcess);
                        G_THREAD.Start();
                        while (G_THREAD.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        if (G_IS_EXIT)
                        {
                            return;
                        }
                    }
                    else
                    {
                        Module.SplitFullFileName(dest, ref NEW_PATH, ref NEW_FILE, ref NEW_NAME, ref NEW_EXTENSION);
                        // Must build the same decoded name as FileCopyProcess, or the prompt asks
                        // about a different file than the one replaced. Versioned example: a
                        // 30-character stored base name has its first 14 characters decoded and
                        // its last 16 appended unchanged, before the decoded extension. A base
                        // name under 16 characters makes Substring throw, and the catch below
                        // reports it and ends the loop.
                        if (!oVersion) {                        
                            FILE = ModuleCrypt.Base64Decoding(NEW_NAME) + "." + ModuleCrypt.Base64Decoding(NEW_EXTENSION);
                            str = NEW_PATH + "\\" + FILE;
                        }
                        else {
                            string base64Name = NEW_NAME.Substring(0, NEW_NAME.Length - "[20150407104059]".Length);                            
                            string append = NEW_NAME.Substring(NEW_NAME.Length - "[20150407104059]".Length);
                            FILE = ModuleCrypt.Base64Decoding(base64Name) + append + "." + ModuleCrypt.Base64Decoding(NEW_EXTENSION);
                            str = NEW_PATH + "\\" + FILE;
                        }

                        if (File.Exists(str))
                        {
                            string message = "아래 파일이 이미 존재합니다. 덮어쓰시겠습니까?\r\n\r\n  파일: '" + FILE + "'\r\n  위치: " + NEW_PATH;
                            DialogResult dialog = MessageBox.Show(message, "알림 메시지", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dialog == DialogResult.Yes)
                            {
                                // Unlike the folder-list overload, a failed delete here stops the
                                // run without a message.
                                File.Delete(str);
                                if (File.Exists(str))
                                {                                    
                                    G_IS_EXIT = true;
                                    return;
                                }
                                G_COPY_SOURCE_FILE = file;
                                G_COPY_TARGET_FILE = dest;
                                G_THREAD = new System.Threading.Thread(FileCopyProcess);
                                G_THREAD.Start();
                                while (G_THREAD.IsAlive)
                                {
                                    Application.DoEvents();
                                }
                            }
                            else if (dialog == DialogResult.No)
                            {

                            }
                            else
                            {
                                // Cancel stops the whole run.
                                G_IS_EXIT = true;
                                return;
                            }
                        }
                        else
                        {
                            G_COPY_SOURCE_FILE = file;
                            G_COPY_TARGET_FILE = dest;
                            G_THREAD = new System.Threading.Thread(FileCopyProcess);
                            G_THREAD.Start();
                            while (G_THREAD.IsAlive)
                            {
                                Application.DoEvents();
                            }
                        }
                    }
                    G_COPY_FILE_COUNT++;
                    // Same integer percentage as the other loops. Files skipped with No are
                    // counted too.
                    int per = (G_COPY_FILE_COUNT * 100) / G_FILE_COUNT;
                    if (per > 100)
                    {
                        per = 100;
                    }
                    ldlStatus.Text = per.ToString() + "%(" + G_COPY_FILE_COUNT.ToString() + "/" + G_FILE_COUNT + ")";
                    ldlStatus.Refresh();
                    prgBarRestore_.Value = per;
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Runs on G_THREAD and restores one file in two steps. It copies the stored file to
        /// G_COPY_TARGET_FILE under its stored name, decrypts that copy to the decoded name beside
        /// it, then deletes the copy; a failed copy ends it before the second step. Both paths come
        /// from fields, so callers set them before Start and start no other worker until this one
        /// ends.
        /// </summary>
        private void FileCopyProcess()
        {
            //복구 원본 파일 덮어쓰기
            try {
                // Clears attributes such as read-only, so File.Copy with overwrite can replace an
                // earlier stored-name copy.
                if (File.Exists(G_COPY_TARGET_FILE)) {
                    File.SetAttributes(G_COPY_TARGET_FILE, FileAttributes.Normal);
                }
                File.Copy(G_COPY_SOURCE_FILE, G_COPY_TARGET_FILE, true);
            }
            catch (System.Exception ex) {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                // Without the copy there is nothing to decrypt, and an earlier restore stays.
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try {
                string baseFileName = "";
                string extFileName = "";
                string NEW_PATH = "";
                string NEW_FILE = "";
                string NEW_NAME = "";
                string NEW_EXTENSION = "";
                Module.SplitFullFileName(G_COPY_TARGET_FILE, ref NEW_PATH, ref NEW_FILE, ref NEW_NAME, ref NEW_EXTENSION);
                // The decoded name here must match what the COPY_FILE prompts checked, so the file
                // the user agreed to replace is the one rewritten.
                if (!G_ISVERSION) {
                    extFileName = ModuleCrypt.Base64Decoding(NEW_NAME) + "." + ModuleCrypt.Base64Decoding(NEW_EXTENSION);
                    baseFileName = NEW_PATH + "\\" + extFileName;
                }
                else {
                    string base64Name = NEW_NAME.Substring(0, NEW_NAME.Length - "[20150407104059]".Length);
                    string append = NEW_NAME.Substring(NEW_NAME.Length - "[20150407104059]".Length);
                    extFileName = ModuleCrypt.Base64Decoding(base64Name) + append + "." + ModuleCrypt.Base64Decoding(NEW_EXTENSION);
                    baseFileName = NEW_PATH + "\\" + extFileName;
                }
                // File.Delete does not fail on a missing file, so this only matters when a
                // restored file is already present. If it cannot be removed, the whole run is
                // cancelled and this file stays under its stored name in the target.
                File.Delete(baseFileName);  //이전 버전 파일 존재 시 삭제
                if (File.Exists(baseFileName)) {
                    G_IS_EXIT = true;
                    return;
                }
                ModuleCrypt.Base128DecryptFile(G_COPY_TARGET_FILE, baseFileName, "password", 12345678);
                File.Delete(G_COPY_TARGET_FILE);
            }
            catch (System.Exception ex) {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                G_Exception = true;
                MessageBox.Show(ex.Message, "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try {
                    // Removes the stored-name copy so it is not left in the target after a failed
                    // decrypt. A failure of this cleanup is ignored.
                    File.Delete(G_COPY_TARGET_FILE);
                }
                catch {}
            }
        }

        /// <summary>
        /// Any value other than "ON" turns the controls off. Off leaves only Stop usable, which is
        /// how FormClosing tells that a run is going on.
        /// </summary>
        private void CONTROL_ONOFF(string pSwitch)
        {
            if (pSwitch == "ON")
            {
                this.txtTarget.Enabled = true;
                this.btnBrowser.Enabled = true;
                this.btnRun.Enabled = true;
                this.btnStop.Enabled = false;
                this.btnCancel.Enabled = true;
                this.chboxReplace.Enabled = true;
            }
            else
            {
                txtTarget.Enabled = false;
                btnBrowser.Enabled = false;
                btnRun.Enabled = false;
                btnStop.Enabled = true;
                btnCancel.Enabled = false;
                chboxReplace.Enabled = false;
            }
        }

        /// <summary>
        /// ProductType 0 shows two banners by passing the window handles of pan_ADD_1 and pan_ADD_2
        /// to the banner module; reading Handle creates them if needed. GetRegVal also returns 0
        /// when the key or value is missing. Any other value sets the form to 499 x 357, which
        /// leaves out the panels starting at x = 480, and raises the top panel.
        /// </summary>
        private void Check_Product_Type() {
            int PCProductType = this.GetRegVal("SOFTWARE\\DrariLix\\RansomShield", "ProductType");
            if (PCProductType == 0) {
                IntPtr banner1Handle = this.pan_ADD_1.Handle;
                IntPtr banner2Handle = this.pan_ADD_2.Handle;
                this.estModule.ALBanner_Init();
                this.estModule.ALBanner_Execute(2801, banner1Handle);
                this.estModule.ALBanner_Execute(2901, banner2Handle);
            }
            else {
                base.Size = new Size(499, 357);
                this.panelTop.Size = new Size(500, 80);
                this.panelTop.BringToFront();
            }
        }

        /// <summary>
        /// Reads an integer from HKEY_LOCAL_MACHINE. A missing value converts to 0 with no message.
        /// A missing key makes OpenSubKey return null, and a non-numeric value makes the conversion
        /// throw; in both cases the exception is logged and shown, and 0 is still returned.
        /// </summary>
        public int GetRegVal(string dir, string value) {
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(dir);
            int result = 0;
            try {
                result = Convert.ToInt32(registryKey.GetValue(value));
                registryKey.Close();
            }
            catch (Exception ex) {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
                MessageBox.Show(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// The hover handlers turn a button's border green on enter and back to the designer's grey
        /// on leave.
        /// </summary>
        private void btnRun_MouseEnter(object sender, EventArgs e)
        {
            btnRun.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(15, 196, 143);
        }

        private void btnRun_MouseLeave(object sender, EventArgs e)
        {
            btnRun.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
        }

        private void btnStop_MouseEnter(object sender, EventArgs e)
        {
            btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(15, 196, 143);
        }

        private void btnStop_MouseLeave(object sender, EventArgs e)
        {
            btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
        }

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(15, 196, 143);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
        }

        /// <summary>
        /// Sends focus on to the browse button, so the path cannot be typed.
        /// </summary>
        private void txtTarget_Enter(object sender, EventArgs e)
        {
            btnBrowser.Focus();
        }

        private void FormDataSaveDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The 732-wide client area holds the two banner panels at x = 480, which
        /// Check_Product_Type cuts off when no banners are shown. prgBarRestore is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataSaveDlg));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.fldBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.prgBarRestore = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.ldlStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chboxReplace = new System.Windows.Forms.CheckBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pan_ADD_1 = new System.Windows.Forms.Panel();
            this.pan_ADD_2 = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(135, 237, 207);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(222, 255, 245);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(390, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 31);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "닫기";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new System.EventHandler(this.btnCancel_MouseEnter);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            // 
            // btnRun
            // 
            this.btnRun.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
            this.btnRun.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(135, 237, 207);
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(222, 255, 245);
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Location = new System.Drawing.Point(196, 275);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(102, 31);
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = "복구 시작";
            this.btnRun.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            this.btnRun.MouseEnter += new System.EventHandler(this.btnRun_MouseEnter);
            this.btnRun.MouseLeave += new System.EventHandler(this.btnRun_MouseLeave);
            // 
            // txtTarget
            // 
            this.txtTarget.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtTarget.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtTarget.Location = new System.Drawing.Point(24, 116);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.ReadOnly = true;
            this.txtTarget.Size = new System.Drawing.Size(397, 21);
            this.txtTarget.TabIndex = 3;
            this.txtTarget.Enter += new System.EventHandler(this.txtTarget_Enter);
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(431, 116);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(32, 21);
            this.btnBrowser.TabIndex = 0;
            this.btnBrowser.Text = "...";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // prgBarRestore
            // 
            this.prgBarRestore.BackColor = System.Drawing.Color.DimGray;
            this.prgBarRestore.ForeColor = System.Drawing.Color.FromArgb(15, 205, 149);
            this.prgBarRestore.Location = new System.Drawing.Point(24, 235);
            this.prgBarRestore.Name = "prgBarRestore";
            this.prgBarRestore.Size = new System.Drawing.Size(439, 23);
            this.prgBarRestore.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgBarRestore.TabIndex = 10;
            this.prgBarRestore.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(22, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "복구 위치:";
            // 
            // ldlStatus
            // 
            this.ldlStatus.AutoSize = true;
            this.ldlStatus.BackColor = System.Drawing.Color.Transparent;
            this.ldlStatus.Location = new System.Drawing.Point(89, 153);
            this.ldlStatus.Name = "ldlStatus";
            this.ldlStatus.Size = new System.Drawing.Size(53, 12);
            this.ldlStatus.TabIndex = 11;
            this.ldlStatus.Text = "0% (0/0)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(22, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "복구 상태:";
            // 
            // chboxReplace
            // 
            this.chboxReplace.AutoSize = true;
            this.chboxReplace.BackColor = System.Drawing.Color.Transparent;
            this.chboxReplace.ForeColor = System.Drawing.Color.SteelBlue;
            this.chboxReplace.Location = new System.Drawing.Point(24, 289);
            this.chboxReplace.Name = "chboxReplace";
            this.chboxReplace.Size = new System.Drawing.Size(112, 16);
            this.chboxReplace.TabIndex = 13;
            this.chboxReplace.Text = "무조건 덮어쓰기";
            this.chboxReplace.UseVisualStyleBackColor = false;
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(181, 181, 181);
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(135, 237, 207);
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(222, 255, 245);
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Location = new System.Drawing.Point(304, 275);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(80, 31);
            this.btnStop.TabIndex = 14;
            this.btnStop.Text = "중지";
            this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseEnter += new System.EventHandler(this.btnStop_MouseEnter);
            this.btnStop.MouseLeave += new System.EventHandler(this.btnStop_MouseLeave);
            // 
            // panelTop
            // 
            this.panelTop.AutoSize = true;
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(237, 237, 238);
            this.panelTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelTop.Controls.Add(this.panel1);
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(480, 80);
            this.panelTop.TabIndex = 51;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Location = new System.Drawing.Point(24, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 50);
            this.panel1.TabIndex = 0;
            // 
            // pan_ADD_1
            // 
            this.pan_ADD_1.Location = new System.Drawing.Point(480, 0);
            this.pan_ADD_1.Name = "pan_ADD_1";
            this.pan_ADD_1.Size = new System.Drawing.Size(250, 80);
            this.pan_ADD_1.TabIndex = 54;
            // 
            // pan_ADD_2
            // 
            this.pan_ADD_2.Location = new System.Drawing.Point(480, 80);
            this.pan_ADD_2.Name = "pan_ADD_2";
            this.pan_ADD_2.Size = new System.Drawing.Size(250, 250);
            this.pan_ADD_2.TabIndex = 53;
            // 
            // FormDataSaveDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(732, 317);
            this.Controls.Add(this.pan_ADD_2);
            this.Controls.Add(this.pan_ADD_1);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.prgBarRestore);
            this.Controls.Add(this.chboxReplace);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ldlStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBrowser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRun);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataSaveDlg";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "데이터 복구";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSaveDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDataSaveDlg_FormClosed);
            this.Load += new System.EventHandler(this.FormSaveDialog_Load);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
