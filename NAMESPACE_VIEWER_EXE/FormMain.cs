/*
 * Shows the backed-up files of one backup area as a folder tree and two file lists, and gives the
 * user restore, delete, cleanup and empty-folder removal. The constructor turns the command line
 * into the sync root G_TARGETSYNC and the version root G_TARGETVER. POP_ROOT fills the tree;
 * selecting a node runs POP_DIRECTORY and POP_FILES to list that folder, and selecting a file
 * lists its stored versions. Tree node image indexes tell the handlers what kind of node they
 * hold, and getSYNC_FULL_PATH maps a node's path back to disk. G_SELECTED_SYNCPATH,
 * G_SELECTED_VERSIONPATH and G_SELECTED_CONTROL are set while browsing and on focus, and they
 * decide what the restore and delete actions act on.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection; //어셈블리 정보
using System.Globalization;
using System.Drawing;



using NAMESPACE_VIEWER_EXE;
using NAMESPACE_TRAY_EXE;
using System.Collections.Generic;

namespace NAMESPACE_VIEWER_EXE
{
    /// <summary>
    /// Form1에 대한 요약 설명입니다.
    /// </summary>
    /// 
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Guards treeviewFolders_AfterSelect. Callers set it to false around POP_ROOT so that
        /// selection changes raised while the tree is rebuilt do not start another load, then set
        /// it back to true.
        /// </summary>
        private bool OnlyOne;
        /// <summary>
        /// Read only by the BeforeExpand and BeforeCollapse handlers, which cancel the change while
        /// it is true. At its default of false, nodes expand and collapse normally.
        /// </summary>
        private bool G_CLICK_PLUSE_MINUS;
        /// <summary>
        /// Root of the original data, from Module.GetSourceFolder. Restore swaps the backup-root
        /// prefix of a path for this value to get the copy destination, and its first character
        /// gives G_SystemDrive.
        /// </summary>
        public string G_SOURCE;
        /// <summary>
        /// Folder under which #backupx lives. The constructor uses G_SOURCE instead when the
        /// configured value is NONE.
        /// </summary>
        public string G_TARGET;
        /// <summary>
        /// Root of the current backup copies: #schedule\#drive in schedule mode, otherwise
        /// #sync\#sync_ plus the lowercase drive letter. Tree node paths are mapped onto it, and
        /// selected folder paths start with it.
        /// </summary>
        public string G_TARGETSYNC;
        /// <summary>
        /// Root of the stored older versions, parallel to G_TARGETSYNC with #version_ in place of
        /// #sync_. It is empty in schedule mode, and the code that maps sync paths to version paths
        /// checks for that empty value first.
        /// </summary>
        public string G_TARGETVER;
        /// <summary>
        /// Lowercase first letter of G_SOURCE. POP_ROOT compares it with G_SelectDrive to decide
        /// whether the desktop node is shown.
        /// </summary>
        public string G_SystemDrive = "";
        /// <summary>
        /// Lowercase letter of the drive picked in the combo box, set in
        /// DRIVESELECTComboBox_SelectedIndexChanged.
        /// </summary>
        public string G_SelectDrive = "";
        /// <summary>
        /// Scratch folder for previews. It is created in the constructor and passed to
        /// Module.DeleteDirectory when the form closes.
        /// </summary>
        private string G_TEMP_FOLDER;
        /// <summary>
        /// Fixed file inside G_TEMP_FOLDER. A backup file is copied here before it is decrypted for
        /// preview, and the copy is removed after decryption.
        /// </summary>
        private string G_TEMP_FILE;
        /// <summary>
        /// On-disk folder of the node listed last. Paths for preview, restore and delete of current
        /// copies are built by appending an item's Tag to it.
        /// </summary>
        public string G_SELECTED_SYNCPATH;
        /// <summary>
        /// The version folder that matches G_SELECTED_SYNCPATH, recomputed when a file is selected.
        /// Rows in the version list hold file names relative to it.
        /// </summary>
        public string G_SELECTED_VERSIONPATH;
        /// <summary>
        /// Encoded name of the selected file: Base64 of one name part, a dot, then Base64 of the
        /// other part. Version files whose names start with the first part followed by [ are listed
        /// for it.
        /// </summary>
        public string G_SELECTED_FILESYNC;
        /// <summary>
        /// Which of the three controls last got focus. The restore and delete handlers branch on
        /// it, so the toolbar buttons, the context menu and the Delete key act on that control's
        /// selection.
        /// </summary>
        public string G_SELECTED_CONTROL;  // TREEVIEW / FILEVIEW / FILESUBVIEW

        public string P_COMMAND_LINE = "";  // SCHEDULE : 스케줄, REALTIME : 드라이브 선택, REALTIME_C : C 드라이브 데이터
        /// <summary>
        /// Exchange value for FormDataCleaning. tsBtnMainCleaning_Click sets it to CANCEL before
        /// opening the dialog and checks it after the dialog closes.
        /// </summary>
        public string STR_TEMP = "";
        /// <summary>

        /// 생성자입니다.
        /// </summary>
        public FormMain(string Args)
        {
            // The designer controls must exist before the combo box is hidden or filled below.
            InitializeComponent();
            this.P_COMMAND_LINE = Args;

            G_SOURCE = Module.GetSourceFolder(); // SYNCPATH
            G_TARGET = Module.GetTargetFolder(); // TARGETPATH

            // Only the first character is taken; for example, a source beginning with C gives c.
            // An empty G_SOURCE would make Substring throw here.
            G_SystemDrive = G_SOURCE.Substring(0,1).ToLower();

            // With NONE, G_TARGET takes G_SOURCE, so #backupx is looked for under the source root.
            if (G_TARGET == "NONE")
            {
                G_TARGET = G_SOURCE;
            }
 
            DRIVESELECTComboBox.Visible = false;

            if (P_COMMAND_LINE == "SCHEDULE")  // S 이면 스케줄이다. 
            {
                // Schedule mode has a single root and no version root. Later code tests
                // G_TARGETVER for empty before mapping paths to it.
                G_TARGETSYNC = G_TARGET + "\\#backupx\\#schedule\\#drive";
                G_TARGETVER = "";  // 사용하지 않는다. 
            }
            else if (P_COMMAND_LINE == "REALTIME")  // 드라이브 선택 콤보박스 사용
            {
                // SetComboBox selects the first drive it lists, which raises SelectedIndexChanged.
                // That handler sets G_TARGETSYNC and G_TARGETVER and builds the tree, so in this
                // mode both are filled before Load runs.
                DRIVESELECTComboBox.Visible = true;
                SetComboBox();
            }
            else  // R_C, R_D 
            {
                // Any other argument is read as REALTIME_ plus a drive letter: REALTIME_D gives D,
                // and the two lines below then give #sync_d and #version_d.
                string strDrive = this.P_COMMAND_LINE.Replace("REALTIME_", "");

                G_TARGETSYNC = G_TARGET + "\\#backupx\\#sync\\#sync_" + strDrive.ToLower();
                G_TARGETVER = G_TARGET + "\\#backupx\\#sync\\#version_" + strDrive.ToLower();
            }
          
            // The temp folder sits under #sync in every mode, schedule mode included.
            G_TEMP_FOLDER = G_TARGET + "\\#backupx\\#sync\\#temp";
            G_TEMP_FILE = G_TEMP_FOLDER + "\\tempview.tmp";

            Module.CreateDirectory(G_TEMP_FOLDER);

        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            AppLog.Instance().setLogLine("FormMain_Load");

            if (P_COMMAND_LINE == "SCHEDULE") 
            {
                AppLog.Instance().setLogLine("Schedule Data");

                this.Text = "데이터 뷰어 - 스케줄백업";

                tsBtnMainCleaning.Enabled = false; // 정리하기 사용불능

                OnlyOne = false;
                POP_ROOT(G_TARGETSYNC);
                OnlyOne = true;

            }
            else
            {
                AppLog.Instance().setLogLine("RealTime Data");

                this.Text = "데이터 뷰어 - 실시간백업";

                // REALTIME_C and REALTIME_D have no drive combo box to build the tree.
                if (P_COMMAND_LINE != "REALTIME")
                {
                    OnlyOne = false;
                    POP_ROOT(G_TARGETSYNC);
                    OnlyOne = true;
                }
            }
            //---------------------------------
            // Normal
            this.listViewSortFiles.Left = 5000; // 숨기기, 데이터 리스트 정렬용으로 사용
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hands the preview folder, which holds the decrypted previews, to
            // Module.DeleteDirectory when the window closes.
            Module.DeleteDirectory(this.G_TEMP_FOLDER);
        }

        //---------------------------------------
        // TreeView Control
        //
        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (true == this.G_CLICK_PLUSE_MINUS)
            {
                e.Cancel = true;
            }
        }

        private void treeViewFolders_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (true == this.G_CLICK_PLUSE_MINUS)
            {
                e.Cancel = true;
            }
        }

        private void treeViewFolders_MouseDown(object sender, MouseEventArgs e)
        {
        }


        //---------------------------------------
        //TreeView Click
        //
        private void treeviewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selection changes raised during a rebuild are ignored, so they cannot start a second
            // load while POP_ROOT or POP_DIRECTORY is still running.
            if (false == this.OnlyOne)
            {
                return;
            }

            AppLog.Instance().setLogLine("Folder Select " + e.Node.ToString());

            TreeNode nodeCurrent = e.Node;
            // Children are dropped and read again from disk on every selection, so the tree shows
            // the folder's current subfolders and never lists them twice.
            nodeCurrent.Nodes.Clear();

            AppLog.Instance().setLogLine("List Viewer Clear");
           

            // The selected-image index records the node kind set when the node was created: 0 is
            // the BACKUP DATA root, 3 the desktop node, 4 and 5 folders under the desktop, and 1
            // and 2 folders under the root.
            switch (nodeCurrent.SelectedImageIndex)
            {
                case 0: // C:\데이터백업
                  
                    OnlyOne = false;
                    // Selecting the root rebuilds the whole tree, because POP_ROOT clears it and
                    // lists the top folders and the desktop node again.
                    POP_ROOT(G_TARGETSYNC);
                    OnlyOne = true;
                   
                    break;

                case 3: //바탕화면 1
                case 4: //바탕화면 
                case 5: //바탕화면 
                    // Passing true makes POP_DIRECTORY map the path through the desktop folder and
                    // give the new children images 4 and 5.
                    POP_DIRECTORY(nodeCurrent, nodeCurrent.Nodes, true);
                    break;

                case 1: // C:\데이터백업\A
                case 2: // C:\데이터백업\A
                default: // C:\데이터백업\A
                    POP_DIRECTORY(nodeCurrent, nodeCurrent.Nodes, false);
                    break;
            }

            // Expanding shows the children that were just added.
            nodeCurrent.Expand();
        }

        private void treeViewFolders_MouseClick(object sender, MouseEventArgs e)
        {
            //Rclick
            if (e.Button == MouseButtons.Right)
            {
                // The same menu serves the tree and both lists. Its items call the main restore
                // and delete handlers, which act on whichever control G_SELECTED_CONTROL names.
                this.contextMenuStripAll.Show(treeViewFolders, e.Location);
            }
        }

        private void treeViewFolders_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key calls the main delete handler with null arguments, which it never
            // reads. The delete target comes from G_SELECTED_CONTROL, set when this tree got
            // focus.
            if (e.KeyCode == Keys.Delete)
            this.tsBtnMainDelete_Click(null, null);
        }


        //------------------------------------------------------------
        protected void POP_ROOT(string tTarget)
        {
            // Rebuilds the tree for tTarget: a BACKUP DATA root with one child per top folder,
            // plus a separate desktop node for the system drive. It also fills the file list for
            // the root.
            AppLog.Instance().setLogLine("Show Tree :" + tTarget);

            TreeNode nodeParent;
            int c = 0;
            int s = 0;

            treeViewFolders.Nodes.Clear();
            AppLog.Instance().setLogLine("Tree Clear");

            // C:\데이터백업
            nodeParent = new TreeNode(@"BACKUP DATA", c, s);
            // The root uses images 0 and 0, which AfterSelect and POP_FILES read as the root case.
            // getSYNC_FULL_PATH replaces the BACKUP DATA prefix of node paths with G_TARGETSYNC.
            treeViewFolders.Nodes.Add(nodeParent);
            TreeNodeCollection ntnCurrentRootCollection = nodeParent.Nodes;

            try
            {
                // This is set before the existence check, so restore and delete see the root path
                // and refuse it even when the folder is missing.
                G_SELECTED_SYNCPATH = tTarget;

                if (false == Directory.Exists(tTarget))
                {
                    // A missing backup folder leaves only the root node and disables the four
                    // toolbar buttons. Choosing a drive in the combo box enables them again.
                    this.setEnableControl(false);
                    return;  //return 이 없으면 아래 부분을 실행하여 Directory.GetDirectories(G_TARGETSYNC); 때
                }

                // The root's own files go into the file list before any subfolder is added to the
                // tree.
                POP_FILES(nodeParent); //G_TARGETSYNC 내에 대한 폴더(#sync)에 있는 파일을 리스트 뷰에 쭉 표시

                // C:\데이터백업 에 있는 하위 폴더  <- C,D,E,F 드라이브 같은 형식
                string[] tTargetDirectories = Directory.GetDirectories(G_TARGETSYNC);

                string strFullPath = "";
                string strFolderName = "";

                foreach (string dir in tTargetDirectories)
                {
                    // Drive-level folders get images 1 and 2, so selecting one of them takes the
                    // plain-folder path in AfterSelect.
                    c = 1;
                    s = 2;
                    strFullPath = dir;
                    strFolderName = GetFileName(strFullPath);
                    TreeNode nodeDrives = new TreeNode(strFolderName, c, s);
                    ntnCurrentRootCollection.Add(nodeDrives);
                }

                // The desktop node is added only outside schedule mode, and only when the drive
                // picked in the combo box is the drive of G_SOURCE.
                if (P_COMMAND_LINE != "SCHEDULE" && this.G_SelectDrive.Equals(G_SystemDrive))
                {
                    TreeNode nodeDesk = new TreeNode(@"바탕화면", 3, 3);
                    treeViewFolders.Nodes.Add(nodeDesk);
                    ntnCurrentRootCollection = nodeDesk.Nodes;

                    string S_TEMP1 = "";
                    S_TEMP1 = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    S_TEMP1 = S_TEMP1.Replace(G_SOURCE, G_TARGETSYNC);
                    S_TEMP1 = S_TEMP1.ToLower();
                    // If the desktop copy is missing, GetDirectories throws; the catch below logs
                    // it, and the desktop node stays without children.
                    string[] directories = Directory.GetDirectories(S_TEMP1);
                    foreach (string dir in directories)
                    {
                        c = 4;
                        s = 5;
                        strFullPath = dir;
                        strFolderName = GetFileName(strFullPath);
                        TreeNode node = new TreeNode(strFolderName, c, s);
                        ntnCurrentRootCollection.Add(node);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Instance().setLogLine("Exception: " + ex.Message);
            }

            nodeParent.Expand();  //열기
        }

        protected void POP_DIRECTORY(TreeNode nodeCurrent, TreeNodeCollection nodeCurrentCollection, bool desktop)
        {
            // Fills nodeCurrentCollection with the subfolders of the node's backup folder and
            // lists its files, using the desktop mapping when desktop is true. The root, with
            // selected image 0, is left alone because POP_ROOT handles it.
            TreeNode nodeFile;
            //--- 폴더 종류---
            int c = 1; //폴더 --   c,d,e,f 
            int s = 2; //폴더 --   c,d,e,f select                 
            if (desktop)
            {
                c = 4;  //서브 폴더1 바탕화면 [폴더] on
                s = 5;  //서브 폴더1 바탕화면 [폴더] off                 
            }

            if (0 != nodeCurrent.SelectedImageIndex)
            {
                try
                {
                    // G_SELECTED_SYNCPATH follows each folder listed here. Double-click, restore
                    // and delete later build their paths on it.
                    string sSync = this.getSYNC_FULL_PATH(nodeCurrent.FullPath, desktop);
                    G_SELECTED_SYNCPATH = sSync;
                    if (false == Directory.Exists(sSync))
                    {
                        this.listViewFiles.Items.Clear();
                        this.listViewSubFiles.Items.Clear();

                        // A missing desktop folder clears the lists without a message; for any
                        // other folder, the user is told.
                        if (!desktop)
                            MessageBox.Show("디렉토리: " + nodeCurrent.ToString() + "가 존재하지 않습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    POP_FILES(nodeCurrent);

                    sSync = this.getSYNC_FULL_PATH(nodeCurrent.FullPath, desktop);

                    string[] curdirectories = System.IO.Directory.GetDirectories(sSync);

                    string strFullPath = "";
                    string strFolderName = "";
                    foreach (string dir in curdirectories)
                    {
                        strFullPath = dir;
                        strFolderName = GetFileName(strFullPath);
                        // Children get images 1 and 2, or 4 and 5, from the values set above, so
                        // deeper levels keep the desktop or non-desktop kind of their parent.
                        nodeFile = new TreeNode(strFolderName, c, s);
                        nodeCurrentCollection.Add(nodeFile);
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Instance().setLogLine("Exception: " + ex.Message);
                }
            }
        }

        protected void POP_FILES(TreeNode nodeCurrent)
        {
            // Lists the backed-up files of nodeCurrent's folder in listViewFiles and empties the
            // version list. A row is shown only for a data file that has a companion file with the
            // same name plus .inf.
            AppLog.Instance().setLogLine("Show List :" + nodeCurrent.ToString());

            string[] dir = new string[3];

            //리스트 초기화
            this.listViewFiles.Items.Clear();
            AppLog.Instance().setLogLine("List clear");
            this.listViewSubFiles.Items.Clear();
            AppLog.Instance().setLogLine("Sub List clear");

            //기본 정렬 - 첫번째 파일명
            for (int i = 0; i < 3; i++)
            {
                // Removes the sort arrows that the ColumnClick handlers append to header texts, so
                // a new listing starts with plain headers.
                this.listViewFiles.Columns[i].Text = this.listViewFiles.Columns[i].Text.Replace(" △","");
                this.listViewFiles.Columns[i].Text = this.listViewFiles.Columns[i].Text.Replace(" ▽","");
                this.listViewSubFiles.Columns[i].Text = this.listViewSubFiles.Columns[i].Text.Replace(" △","");
                this.listViewSubFiles.Columns[i].Text = this.listViewSubFiles.Columns[i].Text.Replace(" ▽","");
            }

            switch (nodeCurrent.SelectedImageIndex)
            {
                case 0:  // C:\데이터백업

                    // The root's FullPath is just BACKUP DATA. The trailing backslash added here
                    // lets the BACKUP DATA\ replacement in getSYNC_FULL_PATH match, giving
                    // G_TARGETSYNC plus a backslash.
                    string sSync = this.getSYNC_FULL_PATH(nodeCurrent.FullPath+"\\", false);

                    if (false == Directory.Exists(sSync))
                    {
                        MessageBox.Show("디렉토리: " + nodeCurrent.ToString() + "가 존재하지 않습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    try
                    {

                        int i = 0;
                        long tSize = 0;
                        string[] arrFiles = System.IO.Directory.GetFiles(sSync);
                        foreach (string file in arrFiles)
                        {
                            // Skips the .inf files themselves and any file without an .inf beside
                            // it. For example, X together with X.inf gives one row for X, while a
                            // lone Y gives none.
                            if (".inf" != Path.GetExtension(file) && System.IO.File.Exists(file + ".inf"))
                            {
                                FileInfo fInfo = new FileInfo(file);
                                DateTime CreationDate = fInfo.CreationTime;
                                DateTime WriteDate = fInfo.LastWriteTime;


                                // The size column comes from the .inf file, while the date column
                                // is the backup file's last write time.
                                tSize = Module.GetFileSizeFromInfoFile(file + ".inf");
                                dir[0] = Module.FileNameDecoding(file);
                                dir[1] = this.formatSize(tSize);
                                dir[2] = this.formatDate(WriteDate);

                                // The ListViewItem takes the strings from dir when it is built, so
                                // reusing the same array for the next file does not change this
                                // row.
                                ListViewItem lvi1 = new ListViewItem(dir, 0);

                                // A row whose decoded name is *.* is listed only when the
                                // databackup.ini file on C: exists.
                                if (dir[0] != "*.*")
                                {
                                    listViewFiles.Items.Add(lvi1);
                                    // Text holds the decoded display name, and the Tag holds the
                                    // name as stored on disk. Everything after this point builds
                                    // paths from the Tag. The Tag goes on the added item itself,
                                    // since a sorted list inserts it at its sorted place.
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }
                                else if (System.IO.File.Exists("C:\\databackup.ini"))
                                {
                                    listViewFiles.Items.Add(lvi1);
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    break;

                case 3:
                case 4:
                case 5:
                    // Desktop nodes map through the desktop folder; if that folder is missing, the
                    // method returns without a message.
                    sSync = this.getSYNC_FULL_PATH(nodeCurrent.FullPath, true);
                    if (false == Directory.Exists(sSync))
                    {
                        return;
                    }

                    try
                    {

                        int i = 0;
                        long tSize = 0;

                        string[] arrFiles = Directory.GetFiles(sSync);
                        foreach (string file in arrFiles)
                        {
                            if (".inf" != Path.GetExtension(file) && System.IO.File.Exists(file + ".inf"))
                            {
                                FileInfo fInfo = new FileInfo(file);
                                DateTime CreationDate = fInfo.CreationTime;
                                DateTime WriteDate = fInfo.LastWriteTime;

                                tSize = Module.GetFileSizeFromInfoFile(file + ".inf");
                                dir[0] = Module.FileNameDecoding(file);
                                dir[1] = this.formatSize(tSize);
                                dir[2] = this.formatDate(WriteDate);

                                ListViewItem lvi1 = new ListViewItem(dir, 0);

                                if (dir[0] != "*.*")
                                {
                                    listViewFiles.Items.Add(lvi1);
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }
                                else if (System.IO.File.Exists("C:\\databackup.ini"))
                                {
                                    listViewFiles.Items.Add(lvi1);
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }
                            }
                        }

                    }
                    catch
                    {
                    }
                    break;

                case 1: //C:\데이터백업\A
                case 2: //C:\데이터백업\A
                default:

                   // Plain folders map through the BACKUP DATA prefix only.
                   string  sSyncDesktop = this.getSYNC_FULL_PATH(nodeCurrent.FullPath, false);

                    if (false == Directory.Exists(sSyncDesktop))
                    {
                        MessageBox.Show("디렉토리: " + nodeCurrent.ToString() + "가 존재하지 않습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    try
                    {

                        int i = 0;
                        long tSize = 0;
                        string[] arrFiles = System.IO.Directory.GetFiles(sSyncDesktop);
                        foreach (string file in arrFiles)
                        {
                            if (".inf" != Path.GetExtension(file) && System.IO.File.Exists(file + ".inf"))
                            {
                                FileInfo fInfo = new FileInfo(file);
                                DateTime CreationDate = fInfo.CreationTime;
                                DateTime WriteDate = fInfo.LastWriteTime;


                                tSize = Module.GetFileSizeFromInfoFile(file + ".inf");
                                dir[0] = Module.FileNameDecoding(file);
                                dir[1] = this.formatSize(tSize);
                                dir[2] = this.formatDate(WriteDate);

                                ListViewItem lvi1 = new ListViewItem(dir, 0);

                                if (dir[0] != "*.*")
                                {

                                    listViewFiles.Items.Add(lvi1);
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }
                                else if (System.IO.File.Exists("C:\\databackup.ini"))
                                {
                                    listViewFiles.Items.Add(lvi1);
                                    lvi1.SubItems[0].Tag = Path.GetFileName(file);
                                    i++;
                                }

                            }
                        }
                    }
                    catch
                    {
                    }

                    break;
            }
        }

        //-------------------------------------------------------------------------------------
        protected string GetFileName(string oPath)
        {
            // Returns the text after the last backslash; for example, E:\a\b.txt gives b.txt. A
            // path ending in a backslash gives an empty string, and a path with no backslash comes
            // back whole.
            string[] words = oPath.Split('\\');
            int last = words.Length;

            return words[last - 1];
        }

        protected string getSYNC_FULL_PATH(string oPath, bool desktop = false)
        {
            string sPath = "";
            // A tree path such as BACKUP DATA\Docs\Work becomes G_TARGETSYNC\Docs\Work. Paths that
            // do not contain BACKUP DATA\ pass through unchanged.
            sPath = oPath.Replace(@"BACKUP DATA\", G_TARGETSYNC + "\\");

            // For desktop paths, the result is rebuilt from oPath rather than sPath: the 바탕화면 node
            // name is replaced by the desktop folder mapped into G_TARGETSYNC. A path without that
            // name keeps the BACKUP DATA mapping.
            if (desktop)
                if (true == oPath.Contains("바탕화면"))
                {
                    string S_TEMP1 = "";
                    S_TEMP1 = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    S_TEMP1 = S_TEMP1.Replace(G_SOURCE, G_TARGETSYNC);
                    sPath = oPath.Replace("바탕화면", S_TEMP1);
                }

            return sPath;
        }

        protected string formatDate(DateTime dtDate)
        {
            string str = "";
            // Uses the short date and short time of the current culture, so the column text
            // follows the system's regional settings.
            str = dtDate.ToShortDateString() + " " + dtDate.ToShortTimeString();
            return str;
        }

        protected string formatSize(long lSize)
        {
            long K = 0;
            string str = "";
            // A new NumberFormatInfo is culture-independent, so the n format uses a comma group
            // separator and two decimals. The Replace below then strips the .00: 1536 becomes
            // 1,536.00 and then 1,536.
            NumberFormatInfo fInfo = new NumberFormatInfo();
            // Sizes are shown in whole KB. 0 bytes gives 0 KB, 1 to 1023 bytes give 1 KB, and
            // larger sizes are rounded down; for example, 1,572,864 bytes gives 1536, shown as
            // 1,536 KB.
            if (lSize < 1024)
            {
                if (lSize == 0)
                    str = "0";
                else
                    str = "1";
            }
            else
            {
                K = lSize / 1024;
                str = K.ToString("n", fInfo);
                str = str.Replace(".00", "");
            }
            return str + " KB";
        }

        private void listViewSubFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Previews one stored version. The row's Tag names a file in G_SELECTED_VERSIONPATH;
            // that file is copied to G_TEMP_FILE, decrypted into a file named temp. plus the
            // Base64-decoded tFileFullEncodeName part, and then opened.
            int iCurrentSelectedIndex = this.listViewSubFiles.SelectedIndices[0];

            string tTempName = this.listViewSubFiles.Items[iCurrentSelectedIndex].SubItems[0].Tag.ToString();
            string tFullPath = this.G_SELECTED_VERSIONPATH + @"\" + tTempName;
            string tTempPath = "";
            

            string tDirectory = "";
            string tFileName = "";
            string tFileFullName = "";
            string tFileFullEncodeName = "";

            Module.SplitFullFileName(tFullPath, ref tDirectory, ref tFileName, ref tFileFullName, ref tFileFullEncodeName);
            tTempPath = this.G_TEMP_FOLDER + @"\" + "temp." + ModuleCrypt.Base64Decoding(tFileFullEncodeName);

            AppLog.Instance().setLogLine("list sub DoubleClick Directory:" + tDirectory + ", FileName:" + tFileName);

            // 파일을 임시 폴더에 복사
            try
            {
                if (System.IO.File.Exists(this.G_TEMP_FILE))
                {
                    // A previous copy may carry attributes such as read-only, which would make the
                    // overwriting Copy fail, so they are reset first.
                    System.IO.File.SetAttributes(this.G_TEMP_FILE, System.IO.FileAttributes.Normal);
                }
                System.IO.File.Copy(tFullPath, this.G_TEMP_FILE, true);
            }
            catch
            {
                MessageBox.Show("임시파일을 생성하는 데 실패하였습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 파일 열기 및 복호화
            if (-1 != Module.DeleteFile(tTempPath))
            {
                // Any result other than -1 from Module.DeleteFile lets the old preview be
                // replaced. Decryption reads the temp copy and writes the preview file, and the
                // copy is then removed.
                ModuleCrypt.Base128DecryptFile(this.G_TEMP_FILE, tTempPath, "password", 12345678);
                System.IO.File.Delete(this.G_TEMP_FILE);
            }
            else
            {
                // A -1 result leaves the existing preview untouched, and the handler ends here
                // with the already-open message.
                MessageBox.Show("이미 미리보기 파일이 열려 있습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Module.PreviewFile gets the decrypted file in the temp folder, not the backup file.
            Module.PreviewFile(tTempPath);
        }
 

        private void listViewSubFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void listViewSubFiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                this.contextMenuStripAll.Show(listViewSubFiles, e.Location);
        }

        private void listViewSubFiles_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                this.tsBtnMainDelete_Click(null, null);
        }



        //---------------------------------------
        // ListView Control
        //
        //마우스 더블 클릭 시 이밴트 처리
        private void listViewFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same steps as the version-list preview, but the file comes from G_SELECTED_SYNCPATH,
            // the folder of current copies.
            int iCurrentSelectedIndex = this.listViewFiles.SelectedIndices[0];

            string tTempName = this.listViewFiles.Items[iCurrentSelectedIndex].SubItems[0].Tag.ToString();
            string tFullPath = this.G_SELECTED_SYNCPATH + @"\" + tTempName;
            string tTempPath = "";

            string tDirectory = "";
            string tFileName = "";
            string tFileFullName = "";
            string tFileFullEncodeName = "";


            Module.SplitFullFileName(tFullPath, ref tDirectory, ref tFileName, ref tFileFullName, ref tFileFullEncodeName);
            tTempPath = this.G_TEMP_FOLDER + @"\" + "temp." + ModuleCrypt.Base64Decoding(tFileFullEncodeName);

            AppLog.Instance().setLogLine("list DoubleClick Directory:" + tDirectory + ", FileName:" + tFileName);

            // 파일을 임시 폴더에 복사
            try
            {
                if (System.IO.File.Exists(this.G_TEMP_FILE))
                {
                    System.IO.File.SetAttributes(this.G_TEMP_FILE, System.IO.FileAttributes.Normal);
                }
                System.IO.File.Copy(tFullPath, this.G_TEMP_FILE, true);
            }
            catch
            {
                MessageBox.Show("임시파일을 생성하는 데 실패하였습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // 파일 열기 및 복호화
            if (-1 != Module.DeleteFile(tTempPath))
            {
                ModuleCrypt.Base128DecryptFile(this.G_TEMP_FILE, tTempPath, "password", 12345678);
                System.IO.File.Delete(this.G_TEMP_FILE);
            }
            else
            {
                MessageBox.Show("이미 파일이 열려 있습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Module.PreviewFile(tTempPath);
        }

        private void listViewFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, for example while the list is being cleared, the version list
            // is left as it is.
            if (this.listViewFiles.SelectedIndices.Count < 1)
            {
                return;
            }

            // 하위 리스트의 데이터 SourceFile.Base64Encoding
            //

            int iSelectdIndex = this.listViewFiles.SelectedIndices[0];

            string tData = "";
            string tTemp = "";
            // The displayed, decoded name is split into two parts by Module.SplitFileName, and
            // each part is Base64-encoded again. Base64 text has no dots, so the dot joining the
            // two parts remains the last dot in G_SELECTED_FILESYNC.
            Module.SplitFileName(this.listViewFiles.Items[iSelectdIndex].Text, ref tData, ref tTemp);
            this.G_SELECTED_FILESYNC = ModuleCrypt.Base64Encoding(tData) + "." + ModuleCrypt.Base64Encoding(tTemp);

            string[] dir = new string[3];

            // 하위 데이터 리스트 초기화
            this.listViewSubFiles.Items.Clear();
            this.listViewSubFiles.Refresh();
            // listViewSortFiles is moved off-screen in Load and sorts ascending by text. It serves
            // only to order the version files before they are copied to the visible list.
            this.listViewSortFiles.Items.Clear();
            this.listViewSortFiles.Refresh();

            if (false == Directory.Exists(this.G_SELECTED_SYNCPATH))
            {
                return;
            }

            try
            {
                long tSize = 0;

                // ####sync 에서 ####version으로 패스 수정
                this.G_SELECTED_VERSIONPATH = G_TARGETVER == "" ? "" : this.G_SELECTED_SYNCPATH.Replace(G_TARGETSYNC,G_TARGETVER);

                
                // In schedule mode the version path is empty, so GetFiles throws; the catch below
                // then leaves the version list empty.
                string[] arrFiles = Directory.GetFiles(this.G_SELECTED_VERSIONPATH);
                string file="", tData1="";


                int index = 0;
                int i=0;
                foreach (string file1 in arrFiles)
                {
                    if (Path.GetExtension(file1) != ".inf")
                    {
                        // 파일명 명 추출
                        file = GetFileName(file1);

                        // 마지막 '.' 기준으로 중간 문자열 검색
                        index = G_SELECTED_FILESYNC.LastIndexOf('.');
                        // A version file belongs to the selection when its name starts with the
                        // encoded first part followed by [. For G_SELECTED_FILESYNC NAME.EXT, the
                        // prefix is NAME[, matched at position 0 while ignoring case. The second
                        // part is not compared here.
                        tData1 = G_SELECTED_FILESYNC.Substring(0,index) + "[";

                        // 파일명 검색 위치가 0 이면 검색 위치 
                        if (0 == file.IndexOf(tData1, StringComparison.OrdinalIgnoreCase))
                        {
                            FileInfo tInfo = new FileInfo(file1);

                            DateTime CreationDate = tInfo.CreationTime;
                            DateTime WriteDate = tInfo.LastWriteTime;

                            // The size again comes from the version file's .inf companion.
                            tSize = Module.GetFileSizeFromInfoFile(file1 + ".inf");
                            dir[0] = GetFileName(file1);
                            dir[1] = this.formatSize(tSize);
                            dir[2] = this.formatDate(WriteDate);

                            ListViewItem lvi1 = new ListViewItem(dir, 0);
                            // These rows go only to the hidden sorted list, so they end up ordered
                            // by stored file name.
                            listViewSortFiles.Items.Add(lvi1);
                            
                            i++;
                        }
                    }
                }

                // 데이터 정렬 

                if (listViewSortFiles.Items.Count > 0)
                {
                    i = 0;
                    foreach (ListViewItem lvi1 in listViewSortFiles.Items)
                    {
                        file = lvi1.SubItems[0].Text;
                        // Each version row shows the same decoded name of the selected file and
                        // differs only in size and date. The Tag keeps the stored version file
                        // name for preview, restore and delete.
                        dir[0] = Module.FileNameDecoding(G_SELECTED_FILESYNC);
                        dir[1] = lvi1.SubItems[1].Text;
                        dir[2] = lvi1.SubItems[2].Text;

                        ListViewItem vlvi1 = new ListViewItem(dir, 0);
                        listViewSubFiles.Items.Add(vlvi1);
                        vlvi1.SubItems[0].Tag = file;
                        i++;
                    }
                    this.listViewSubFiles.Refresh();
                }
            }
            catch
            {
            }
        }


        private void listViewFiles_MouseClick(object sender, MouseEventArgs e)
        {
            //Rclick
            if (e.Button == MouseButtons.Right)
                this.contextMenuStripAll.Show(listViewFiles, e.Location);
        }

        private void listViewFiles_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                this.tsBtnMainDelete_Click(null, null);
        }

        /// <summary>
        /// 하위폴더 복구하기
        /// </summary>
        private void tsBtnSubRestore_Click(object sender, EventArgs e)
        {
            if (this.listViewSubFiles.SelectedItems.Count < 1)
            {
                MessageBox.Show("복구할 파일을 선택하십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }
 
        // 하위폴더 목록 
        private void tsBtnSubDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected version files from G_SELECTED_VERSIONPATH without asking, then
            // drops their rows. An exception from any delete ends the handler through the catch,
            // and every row stays in place.
            try
            {
                if (this.listViewSubFiles.SelectedItems.Count < 1)
                {
                    MessageBox.Show("삭제할 파일을 선택하십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                string tData, tFile;
                foreach (ListViewItem lvi in listViewSubFiles.SelectedItems)
                {
                    tData = lvi.SubItems[0].Tag.ToString();
                    tFile = this.G_SELECTED_VERSIONPATH + @"\" + tData;

                    FileInfo tInfo = new FileInfo(tFile);
                    tInfo.Delete();
                }

                foreach (ListViewItem lvi in listViewSubFiles.SelectedItems)
                {
                    listViewSubFiles.Items.Remove(lvi);
                }
            }
            catch
            {
            }
        }

        private void tsBtnSubDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the delete for selected version files, but applied to every row of the
                // version list.
                string tData, tFile;
                foreach (ListViewItem lvi in listViewSubFiles.Items)
                {
                    tData = lvi.SubItems[0].Tag.ToString();
                    tFile = this.G_SELECTED_VERSIONPATH + @"\" + tData;

                    FileInfo tInfo = new FileInfo(tFile);
                    tInfo.Delete();
                }

                foreach (ListViewItem lvi in listViewSubFiles.Items)
                {
                    listViewSubFiles.Items.Remove(lvi);
                }
            }
            catch
            {
            }
        }

        private void treeViewFolders_Enter(object sender, EventArgs e)
        {
            // Each of the three controls records itself here when it gets focus, and the value
            // stays until another of them gets focus.
            this.G_SELECTED_CONTROL = "TREEVIEW";
        }

        private void listViewFiles_Enter(object sender, EventArgs e)
        {
            this.G_SELECTED_CONTROL = "FILEVIEW";
        }

        private void listViewSubFiles_Enter(object sender, EventArgs e)
        {
            this.G_SELECTED_CONTROL = "FILESUBVIEW";
        }

        // MainControl Event
        private void tsBtnMainRestore_Click(object sender, EventArgs e)
        {
            // Collects what to restore from the control named by G_SELECTED_CONTROL and passes it
            // to FormDataSaveDlg. It passes the source folder, the destination under G_SOURCE, the
            // file list, whether a whole folder is restored, and whether the files come from the
            // version area.
            AppLog.Instance().setLogLine("Restore_Click");
            int i = 0;
            string targetPath = "";
            string copyPath = "";
            string[] arrFiles = { "" };
            bool bSync = false;
            bool bIsVersion = false;


            if (this.G_SELECTED_CONTROL == "TREEVIEW")
            {
                string tPath = this.G_SELECTED_SYNCPATH;
                string tFolderName = this.GetFileName(tPath);

                // The same root check as in delete: the backup area's root cannot be restored
                // as a folder.
                if (tPath == G_TARGETSYNC)
                {
                    MessageBox.Show("루트 폴더는 선택할 수 없습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

               // For a whole-folder restore, copyPath swaps the G_TARGETSYNC prefix for G_SOURCE.
               // For example, with G_TARGETSYNC E:\#backupx\#sync\#sync_c and G_SOURCE C:, the
               // folder E:\#backupx\#sync\#sync_c\Docs gives C:\Docs. arrFiles keeps its single
               // empty entry.
               targetPath = this.G_SELECTED_SYNCPATH;
               copyPath = this.G_SELECTED_SYNCPATH.Replace(G_TARGETSYNC, G_SOURCE);

                bSync = true;
                bIsVersion = false;

            }
            else if (this.G_SELECTED_CONTROL == "FILEVIEW")
            {
                if (this.listViewFiles.SelectedItems.Count < 1)
                {
                    MessageBox.Show("복구할 파일을 선택하여 주십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

               targetPath = this.G_SELECTED_SYNCPATH;
               copyPath = this.G_SELECTED_SYNCPATH.Replace(G_TARGETSYNC,G_SOURCE);
               bSync = false;
               bIsVersion = false;

                AppLog.Instance().setLogLine("Restore_Click FILEVIEW " + targetPath + " => " + copyPath);

                // One full backup path per selected row, built from the Tag, which holds the name
                // as stored on disk.
                arrFiles = new string[this.listViewFiles.SelectedItems.Count];
                foreach (ListViewItem lvi in this.listViewFiles.SelectedItems)
                {
                    string tTempName = lvi.SubItems[0].Tag.ToString();
                    arrFiles[i] = this.G_SELECTED_SYNCPATH + @"\" + tTempName;
                    i++;
                }

            }
            else if (this.G_SELECTED_CONTROL == "FILESUBVIEW")
            {
                if (this.listViewSubFiles.SelectedItems.Count < 1)
                {
                    MessageBox.Show("복구할 파일을 선택하여 주십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                
                targetPath = this.G_SELECTED_VERSIONPATH;
                // Version files are restored to the same place as current copies, with the
                // G_TARGETVER prefix swapped for G_SOURCE.
                copyPath = this.G_SELECTED_VERSIONPATH.Replace(G_TARGETVER,G_SOURCE);
                bSync = false;
                bIsVersion = true;

                AppLog.Instance().setLogLine("Restore_Click FILESUBVIEW " + targetPath + " => " + copyPath);

                arrFiles = new string[this.listViewSubFiles.SelectedItems.Count];
                foreach (ListViewItem lvi in this.listViewSubFiles.SelectedItems)
                {
                    string tTempName = lvi.SubItems[0].Tag.ToString();
                    arrFiles[i] = this.G_SELECTED_VERSIONPATH + @"\" + tTempName;
                    i++;
                }
            }

            // The dialog also receives this form and is shown modally, so the viewer waits until
            // it closes.
            FormDataSaveDlg dlg = new FormDataSaveDlg(targetPath,copyPath,arrFiles, bSync, bIsVersion, this);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// 전체 목록 - 삭제버튼 이벤트 처리
        /// </summary>
        private void tsBtnMainDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes what is selected in the control named by G_SELECTED_CONTROL. Folder and
                // file deletes ask for confirmation first, version deletes do not, and a failed
                // item is skipped so the rest still run.
                AppLog.Instance().setLogLine("Delete_Click");

                if (this.G_SELECTED_CONTROL == "TREEVIEW")
                {
                    string tPath = this.G_SELECTED_SYNCPATH;

                    // Schedule mode has no version area (G_TARGETVER is empty), so no version
                    // folder is deleted there.
                    string tPathVersion = G_TARGETVER == "" ? "" : tPath.Replace(G_TARGETSYNC,G_TARGETVER);
                    string tFolderName = this.GetFileName(tPath);

                    // The backup area's root (#sync_x, or #drive for the schedule) is refused.
                    if (tPath == G_TARGETSYNC)
                    {
                        MessageBox.Show("루트 폴더는 삭제할 수 없습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    string strMessage = tFolderName + "폴더를 정말 삭제하시겠습니까? \r\n\r\n하위 폴더 및 파일까지 모두 삭제되며, 삭제된 파일들은 더 이상 복구할 수 없습니다.";
                    if (DialogResult.No == MessageBox.Show(strMessage, "알림 메시지", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return;
                    }

                    AppLog.Instance().setLogLine("Restore_Click TREEVIEW delete path :" + tFolderName);

                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        DirectoryInfo syncInfo = new DirectoryInfo(tPath);
                        // The sync and version folders are deleted in separate try blocks. A
                        // failure on one, such as the empty version path in schedule mode, does
                        // not stop the other.
                        syncInfo.Delete(true);
                    }
                    catch { }

                    try
                    {
                        DirectoryInfo versionInfo = new DirectoryInfo(tPathVersion);
                        versionInfo.Delete(true);
                    }
                    catch { }
                    this.Cursor = Cursors.Default;

                    treeViewFolders.Nodes.Remove(treeViewFolders.SelectedNode);
                }
                else if (this.G_SELECTED_CONTROL == "FILEVIEW")
                {
                    if (this.listViewFiles.SelectedItems.Count < 1)
                    {
                        MessageBox.Show("삭제할 파일을 선택하여 주십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }


                    string strMessage = "선택한 파일을 정말 삭제하시겠습니까? \r\n\r\n";
                    strMessage += "삭제된 파일들은 더 이상 복구할 수 없습니다.";
                    if (DialogResult.No == MessageBox.Show(strMessage, "알림 메시지", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    foreach (ListViewItem lvi in this.listViewFiles.SelectedItems)
                    {
                        string tTempName = lvi.SubItems[0].Tag.ToString();
                        string tFullPath = this.G_SELECTED_VERSIONPATH + @"\" + tTempName;
                        // Only the file-name part of tFullPath is used here, so its folder does
                        // not matter. A Tag of NAME.EXT gives the mask NAME[ and the extension
                        // .EXT.
                        string tVerMask = Path.GetFileNameWithoutExtension(tFullPath) + "[";
                        string tVerExt = Path.GetExtension(tFullPath);

                        // Recomputed for each row from the current sync folder, so the version
                        // search below looks in the matching version folder.
                        this.G_SELECTED_VERSIONPATH = G_TARGETVER == "" ? "" : this.G_SELECTED_SYNCPATH.Replace(G_TARGETSYNC,G_TARGETVER);

                        try
                        {
                            string tS;
                            string[] arrFiles2 = Directory.GetFiles(this.G_SELECTED_VERSIONPATH);
                            foreach (string file2 in arrFiles2)
                            {
                                tS = Path.GetFileName(file2);
                                // A version file is deleted when its name starts with the mask,
                                // ignoring case, and the extension occurs after the first
                                // character of its full path, as in NAME[...].EXT.
                                if ((0 == tS.IndexOf(tVerMask, StringComparison.OrdinalIgnoreCase)) && (0 < file2.IndexOf(tVerExt, StringComparison.OrdinalIgnoreCase)))
                                {
                                    FileInfo fileV = new FileInfo(file2);
                                    AppLog.Instance().setLogLine("Restore_Click FILEVIEW delete file :" + file2);
                                    fileV.Delete();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }


                    // Versions are removed first, then each current copy together with its .inf.
                    // If deleting the data file throws, its .inf is kept as well.
                    foreach (ListViewItem lvi in this.listViewFiles.SelectedItems)
                    {
                        string tTempName = lvi.SubItems[0].Tag.ToString();
                        string tFile = this.G_SELECTED_SYNCPATH + @"\" + tTempName;
                        try
                        {
                            AppLog.Instance().setLogLine("Restore_Click FILEVIEW delete file :" + tFile);
                            File.Delete(tFile);
                            File.Delete(tFile + ".inf");
                        }
                        catch
                        {
                        }
                    }

                    
                    //기존 list item 제거
                    foreach (ListViewItem lvi in this.listViewFiles.SelectedItems)
                    {
                        // A file that could not be deleted keeps its row.
                        if (!File.Exists(this.G_SELECTED_SYNCPATH + @"\" + lvi.SubItems[0].Tag.ToString()))
                        {
                            this.listViewFiles.Items.Remove(lvi);
                        }
                    }
                    // The version list belonged to the deleted selection, so it is emptied.
                    this.listViewSubFiles.Items.Clear();
                    this.listViewSubFiles.Refresh();


                   


                    this.Cursor = Cursors.Default;
                }
                else if (this.G_SELECTED_CONTROL == "FILESUBVIEW")
                {
                    if (this.listViewSubFiles.SelectedItems.Count < 1)
                    {
                        MessageBox.Show("삭제할 파일을 선택하십시오.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Version rows are deleted without a confirmation prompt, each file together
                    // with its .inf.
                    foreach (ListViewItem lvi in this.listViewSubFiles.SelectedItems)
                    {
                        string tTempName = lvi.SubItems[0].Tag.ToString();
                        string tFile = this.G_SELECTED_VERSIONPATH + @"\" + tTempName;
                        try
                        {
                            AppLog.Instance().setLogLine("Restore_Click FILESUBVIEW delete file :" + tFile);
                            File.Delete(tFile);
                            File.Delete(tFile + ".inf");
                        }
                        catch
                        {
                        }
                    }


                    //기존 list item 제거
                    foreach (ListViewItem lvi in this.listViewSubFiles.SelectedItems)
                    {
                        this.listViewSubFiles.Items.Remove(lvi);
                    }
                }
            }
            catch
            {
            }
            // Restores the normal cursor, including when an exception skipped the resets inside
            // the branches.
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// 전체 목록 - 정리하기 버튼 이벤트 처리
        /// </summary>
        //CleaningButton 누르면 이벤트
        private void tsBtnMainCleaning_Click(object sender, EventArgs e)
        {
            // If STR_TEMP still holds CANCEL after the modal dialog closes, the version list of
            // the selected file is rebuilt.
            STR_TEMP = "CANCEL";

            FormDataCleaning dialog = new FormDataCleaning(this);
            dialog.ShowDialog(this);

            if (STR_TEMP == "CANCEL")
            {
                listViewFiles_SelectedIndexChanged(null, null);
            }
        }


        private void SearchTree(TreeNodeCollection tnc, string FIND_NAME, ref bool IS_FOUND)
        {
            // Depth-first search for the node whose mapped, lowercased path equals FIND_NAME, so
            // FIND_NAME must be lowercase. Selecting each node visited fires AfterSelect, which,
            // with OnlyOne true, loads that node's children from disk before the search descends
            // into them.
            string tPath = "";

            foreach (TreeNode tn in tnc)
            {

                if (false == IS_FOUND)
                {
                    treeViewFolders.SelectedNode = tn;

                    tPath = getSYNC_FULL_PATH(tn.FullPath).ToLower();

                    if (tPath == FIND_NAME && (false == IS_FOUND))
                    {
                        treeViewFolders.SelectedNode = tn;
                        tn.EnsureVisible();
                        // IS_FOUND is passed by reference, so once it is set, each outer level
                        // stops at its next check.
                        IS_FOUND = true;
                        break;
                    }

                    if (false == IS_FOUND)
                    {
                        tn.Expand();
                        SearchTree(tn.Nodes, FIND_NAME, ref IS_FOUND);
                    }
                }
            }
        }

        private void ToolStripMenuItemRestore_Click(object sender, EventArgs e)
        {
            this.tsBtnMainRestore_Click(null,null);
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            this.tsBtnMainDelete_Click(null, null);
        }

        private void tsBtnMainEmptyFolderDelete_Click(object sender, EventArgs e)
        {
            bool tError = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Module.totalNum is reset before the two calls and read afterwards as the number
                // of folders removed, so the message counts both roots together. After an
                // exception, the count so far is still reported, but the tree is not rebuilt.
                Module.totalNum = 0;
                Module.DeleteEmptyDirs(new DirectoryInfo(G_TARGETSYNC));
                Module.DeleteEmptyDirs(new DirectoryInfo(G_TARGETVER));
            }
            catch
            {
                tError = true;
            }
            this.Cursor = Cursors.Default;
            
                if (0 == Module.totalNum)
                {
                    MessageBox.Show("삭제할 빈폴더가 없습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                     
                }
                else
                {
                    string tTemp = Module.totalNum.ToString();
                    MessageBox.Show("빈폴더 " + tTemp + "개를 삭제하였습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                }
            
            

            if (tError)
            {
                return;
            }

            //---------------------------------
            // 리드로우 리스트
            //
            this.OnlyOne = false;
            // The tree is rebuilt because removed folders may still be shown as nodes.
            POP_ROOT(G_TARGETSYNC);
            this.OnlyOne = true;
        }


        private void listViewFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //기본 정렬 - 첫번째 파일명
            for (int i = 0; i < 3; i++)
            {
                this.listViewFiles.Columns[i].Text = this.listViewFiles.Columns[i].Text.Replace(" △", "");
                this.listViewFiles.Columns[i].Text = this.listViewFiles.Columns[i].Text.Replace(" ▽", "");
            }

            // The sort direction toggles on the list's Sorting value, not per column: a click on
            // any column sorts descending, and the next click, on any column, sorts ascending. For
            // example, clicking Size and then Name gives Size descending, then Name ascending.
            if (this.listViewFiles.Sorting == SortOrder.Ascending || this.listViewFiles.Sorting == SortOrder.None)
            {
                this.listViewFiles.ListViewItemSorter = new ListViewItemComparer(e.Column, "desc");
                this.listViewFiles.Sorting = SortOrder.Descending;
                this.listViewFiles.Columns[e.Column].Text = this.listViewFiles.Columns[e.Column].Text + " ▽";
            }
            else
            {
                this.listViewFiles.ListViewItemSorter = new ListViewItemComparer(e.Column, "asc");
                this.listViewFiles.Sorting = SortOrder.Ascending;
                this.listViewFiles.Columns[e.Column].Text = this.listViewFiles.Columns[e.Column].Text + " △";
            }


            this.listViewFiles.Sort();
            // The comparer is removed after sorting. With Sorting still set, items added later, as
            // in POP_FILES, are placed by the list's own text order.
            this.listViewFiles.ListViewItemSorter = null;

        }

        private void listViewSubFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {

            //기본 정렬 - 첫번째 파일명
            for (int i = 0; i < 3; i++)
            {
                this.listViewSubFiles.Columns[i].Text = this.listViewSubFiles.Columns[i].Text.Replace(" △", "");
                this.listViewSubFiles.Columns[i].Text = this.listViewSubFiles.Columns[i].Text.Replace(" ▽", "");
            }

            // Same toggle and arrow marking as the file list, applied to the version list.
            if (this.listViewSubFiles.Sorting == SortOrder.Ascending || this.listViewSubFiles.Sorting == SortOrder.None)
            {
                this.listViewSubFiles.ListViewItemSorter = new ListViewItemComparer(e.Column, "desc");
                this.listViewSubFiles.Sorting = SortOrder.Descending;
                this.listViewSubFiles.Columns[e.Column].Text = this.listViewSubFiles.Columns[e.Column].Text + " ▽";
            }
            else
            {
                this.listViewSubFiles.ListViewItemSorter = new ListViewItemComparer(e.Column, "asc");
                this.listViewSubFiles.Sorting = SortOrder.Ascending;
                this.listViewSubFiles.Columns[e.Column].Text = this.listViewSubFiles.Columns[e.Column].Text + " △";
            }


            this.listViewSubFiles.Sort();
            this.listViewSubFiles.ListViewItemSorter = null;

        }



        private void SetComboBox()
        {
            // Adds each ready fixed drive other than A: as its letter followed by the drive-data
            // label. The combo box handler reads only the first character of the entry.
            this.DRIVESELECTComboBox.Items.Clear();

            DriveInfo[] DRIVES = DriveInfo.GetDrives();
            string strItem = "";
            foreach (DriveInfo drive in DRIVES)
            {
                if ((drive.DriveType).ToString() == "Fixed" &&
                    !drive.DriveType.ToString().Equals("CDRom") &&
                    !drive.DriveType.ToString().Equals("UnKnown") &&
                    drive.Name.Substring(0, 2) != "A:"
                    )
                {
                    try
                    {
                        // Reading TotalFreeSpace throws for a drive that is not ready, and the
                        // catch then skips that drive.
                        long totalBytes = drive.TotalFreeSpace;
                        if (drive.IsReady || drive.AvailableFreeSpace > 0)
                        {
                            strItem = drive.Name.Substring(0, 1) + " 드라이브 데이터";
                            this.DRIVESELECTComboBox.Items.Add(strItem);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (DRIVESELECTComboBox.Items.Count > 0)
            {
                // Selecting the first entry raises SelectedIndexChanged, which loads that drive's
                // tree. With no drive listed, nothing is loaded.
                DRIVESELECTComboBox.SelectedIndex = 0;
            }
        }

        private void setEnableControl(bool bFlag)
        {
            // Called with false by POP_ROOT when the backup folder is missing, and with true by
            // the combo box handler.
            tsBtnMainRestore.Enabled = bFlag;
            tsBtnMainDelete.Enabled = bFlag;
            tsBtnMainCleaning.Enabled = bFlag; // 정리하기 사용불능
            tsBtnMainEmptyFolderDelete.Enabled = bFlag;
        }

        private void DRIVESELECTComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The buttons are enabled first; POP_ROOT below disables them again if this drive has
            // no backup folder.
            this.setEnableControl(true);

            //리스트 초기화
            this.listViewFiles.Items.Clear();
            AppLog.Instance().setLogLine("List clear");
            this.listViewSubFiles.Items.Clear();
            AppLog.Instance().setLogLine("Sub List clear");

            string tDrive = this.DRIVESELECTComboBox.Text;
            if (tDrive.Length > 0)
            {
                // The first character of the entry gives the drive. For example, D 드라이브 데이터 gives
                // d, and with it the roots #sync_d and #version_d under G_TARGET.
                this.G_SelectDrive = tDrive.Substring(0,1).ToLower();
                G_TARGETSYNC = this.G_TARGET + @"\#backupx\#sync\#sync_" + this.G_SelectDrive;
                G_TARGETVER = this.G_TARGET + @"\#backupx\#sync\#version_" + this.G_SelectDrive;

                this.OnlyOne = false;
                POP_ROOT(G_TARGETSYNC);
                this.OnlyOne = true;
            }
        }

        private void DRIVESELECTComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Index -1 has no item to draw, so nothing is painted for it.
            if (e.Index < 0)
                return;

            e.DrawBackground();
            e.DrawFocusRectangle();
            Graphics graphItem = e.Graphics;
            // A selected entry gets a light sky blue fill; other entries use their back colour
            // through a new brush.
            Brush sBrush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? Brushes.LightSkyBlue : new SolidBrush(e.BackColor);

            graphItem.FillRectangle(sBrush, e.Bounds);
            // Only the brush made here is disposed; the shared stock brush from Brushes must not
            // be disposed.
            if (sBrush != Brushes.LightSkyBlue)
            {
                sBrush.Dispose();
            }
            // Each entry gets the first image of listImages scaled to 18 by 18. The text starts 20
            // pixels right of the left edge so that it clears the icon.
            using (Image icon = new Bitmap(listImages.Images[0], new Size(18, 18)))
            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawImage(icon, new PointF(e.Bounds.Left, e.Bounds.Top));
                e.Graphics.DrawString(this.DRIVESELECTComboBox.Items[e.Index].ToString(), e.Font, textBrush, e.Bounds.Left + 20, e.Bounds.Top);
            }

        }


    }
}
