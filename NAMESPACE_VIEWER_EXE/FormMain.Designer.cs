namespace NAMESPACE_VIEWER_EXE
{
    partial class FormMain
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NAMESPACE_VIEWER_EXE.FormMain));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnMainRestore = new System.Windows.Forms.ToolStripButton();
            this.tsBtnMainDelete = new System.Windows.Forms.ToolStripButton();
            this.tsBtnMainCleaning = new System.Windows.Forms.ToolStripButton();
            this.tsBtnMainEmptyFolderDelete = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.imglistTreeView = new System.Windows.Forms.ImageList(this.components);
            this.DRIVESELECTComboBox = new System.Windows.Forms.ComboBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.listViewSortFiles = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewSubFiles = new System.Windows.Forms.ListView();
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelInfo = new System.Windows.Forms.ToolStripLabel();
            this.contextMenuStripAll = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.listImages = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.contextMenuStripAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(238)))));
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 36);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnMainRestore,
            this.tsBtnMainDelete,
            this.tsBtnMainCleaning,
            this.tsBtnMainEmptyFolderDelete});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(713, 43);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsBtnMainRestore
            // 
            this.tsBtnMainRestore.ForeColor = System.Drawing.Color.Black;
            this.tsBtnMainRestore.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnMainRestore.Image")));
            this.tsBtnMainRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMainRestore.Name = "tsBtnMainRestore";
            this.tsBtnMainRestore.Size = new System.Drawing.Size(91, 40);
            this.tsBtnMainRestore.Text = "복구하기";
            this.tsBtnMainRestore.Click += new System.EventHandler(this.tsBtnMainRestore_Click);
            // 
            // tsBtnMainDelete
            // 
            this.tsBtnMainDelete.ForeColor = System.Drawing.Color.Black;
            this.tsBtnMainDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnMainDelete.Image")));
            this.tsBtnMainDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMainDelete.Name = "tsBtnMainDelete";
            this.tsBtnMainDelete.Size = new System.Drawing.Size(91, 40);
            this.tsBtnMainDelete.Text = "삭제하기";
            this.tsBtnMainDelete.Click += new System.EventHandler(this.tsBtnMainDelete_Click);
            // 
            // tsBtnMainCleaning
            // 
            this.tsBtnMainCleaning.ForeColor = System.Drawing.Color.Black;
            this.tsBtnMainCleaning.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnMainCleaning.Image")));
            this.tsBtnMainCleaning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMainCleaning.Name = "tsBtnMainCleaning";
            this.tsBtnMainCleaning.Size = new System.Drawing.Size(119, 40);
            this.tsBtnMainCleaning.Text = "이력 정리하기";
            this.tsBtnMainCleaning.Click += new System.EventHandler(this.tsBtnMainCleaning_Click);
            // 
            // tsBtnMainEmptyFolderDelete
            // 
            this.tsBtnMainEmptyFolderDelete.ForeColor = System.Drawing.Color.Black;
            this.tsBtnMainEmptyFolderDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnMainEmptyFolderDelete.Image")));
            this.tsBtnMainEmptyFolderDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMainEmptyFolderDelete.Name = "tsBtnMainEmptyFolderDelete";
            this.tsBtnMainEmptyFolderDelete.Size = new System.Drawing.Size(131, 40);
            this.tsBtnMainEmptyFolderDelete.Text = "빈폴더 삭제하기";
            this.tsBtnMainEmptyFolderDelete.Click += new System.EventHandler(this.tsBtnMainEmptyFolderDelete_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusStrip1.BackgroundImage")));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 470);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(713, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(318, 17);
            this.toolStripStatusLabel1.Text = "폴더를 선택하려면 왼쪽 리스트에서 항목을 클릭하십시오.";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 43);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1MinSize = 180;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(713, 427);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewFolders);
            this.panel1.Controls.Add(this.DRIVESELECTComboBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 427);
            this.panel1.TabIndex = 17;
            // 
            // treeViewFolders
            // 
            this.treeViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFolders.ImageIndex = 0;
            this.treeViewFolders.ImageList = this.imglistTreeView;
            this.treeViewFolders.Location = new System.Drawing.Point(0, 26);
            this.treeViewFolders.Name = "treeViewFolders";
            this.treeViewFolders.SelectedImageIndex = 0;
            this.treeViewFolders.ShowRootLines = false;
            this.treeViewFolders.Size = new System.Drawing.Size(250, 401);
            this.treeViewFolders.TabIndex = 20;
            this.treeViewFolders.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewFolders_BeforeCollapse);
            this.treeViewFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewFolders_BeforeExpand);
            this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeviewFolders_AfterSelect);
            this.treeViewFolders.Enter += new System.EventHandler(this.treeViewFolders_Enter);
            this.treeViewFolders.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewFolders_KeyUp);
            this.treeViewFolders.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewFolders_MouseClick);
            this.treeViewFolders.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewFolders_MouseDown);
            // 
            // imglistTreeView
            // 
            this.imglistTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistTreeView.ImageStream")));
            this.imglistTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imglistTreeView.Images.SetKeyName(0, "");
            this.imglistTreeView.Images.SetKeyName(1, "folder.png");
            this.imglistTreeView.Images.SetKeyName(2, "folder.png");
            this.imglistTreeView.Images.SetKeyName(3, "viewer_desktop.png");
            this.imglistTreeView.Images.SetKeyName(4, "folder.png");
            this.imglistTreeView.Images.SetKeyName(5, "folder.png");
            this.imglistTreeView.Images.SetKeyName(6, "상단메뉴_드라이브.png");
            // 
            // DRIVESELECTComboBox
            // 
            this.DRIVESELECTComboBox.AutoCompleteCustomSource.AddRange(new string[] {
            "C 드라이브",
            "D 드라이브",
            "E 드라이브",
            "F 드라이브"});
            this.DRIVESELECTComboBox.BackColor = System.Drawing.Color.White;
            this.DRIVESELECTComboBox.CausesValidation = false;
            this.DRIVESELECTComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.DRIVESELECTComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.DRIVESELECTComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DRIVESELECTComboBox.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.DRIVESELECTComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DRIVESELECTComboBox.FormattingEnabled = true;
            this.DRIVESELECTComboBox.Location = new System.Drawing.Point(0, 0);
            this.DRIVESELECTComboBox.Name = "DRIVESELECTComboBox";
            this.DRIVESELECTComboBox.Size = new System.Drawing.Size(250, 26);
            this.DRIVESELECTComboBox.TabIndex = 19;
            this.DRIVESELECTComboBox.TabStop = false;
            this.DRIVESELECTComboBox.Tag = "123";
            this.DRIVESELECTComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DRIVESELECTComboBox_DrawItem);
            this.DRIVESELECTComboBox.SelectedIndexChanged += new System.EventHandler(this.DRIVESELECTComboBox_SelectedIndexChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.listViewSortFiles);
            this.splitContainer2.Panel1.Controls.Add(this.listViewFiles);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.listViewSubFiles);
            this.splitContainer2.Panel2.Controls.Add(this.toolStrip2);
            this.splitContainer2.Size = new System.Drawing.Size(459, 427);
            this.splitContainer2.SplitterDistance = 284;
            this.splitContainer2.SplitterWidth = 6;
            this.splitContainer2.TabIndex = 7;
            // 
            // listViewSortFiles
            // 
            this.listViewSortFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listViewSortFiles.Location = new System.Drawing.Point(3, 143);
            this.listViewSortFiles.Name = "listViewSortFiles";
            this.listViewSortFiles.Size = new System.Drawing.Size(455, 123);
            this.listViewSortFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewSortFiles.TabIndex = 15;
            this.listViewSortFiles.UseCompatibleStateImageBehavior = false;
            this.listViewSortFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "파일명";
            this.columnHeader4.Width = 190;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "크기";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "백업날짜";
            this.columnHeader6.Width = 160;
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFiles.Location = new System.Drawing.Point(0, 0);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(459, 284);
            this.listViewFiles.TabIndex = 15;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            this.listViewFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewFiles_ColumnClick);
            this.listViewFiles.SelectedIndexChanged += new System.EventHandler(this.listViewFiles_SelectedIndexChanged);
            this.listViewFiles.Enter += new System.EventHandler(this.listViewFiles_Enter);
            this.listViewFiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewFiles_KeyUp);
            this.listViewFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewFiles_MouseClick);
            this.listViewFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewFiles_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "파일명";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "크기";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "백업날짜";
            this.columnHeader3.Width = 160;
            // 
            // listViewSubFiles
            // 
            this.listViewSubFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
            this.listViewSubFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSubFiles.Location = new System.Drawing.Point(0, 25);
            this.listViewSubFiles.Name = "listViewSubFiles";
            this.listViewSubFiles.Size = new System.Drawing.Size(459, 112);
            this.listViewSubFiles.TabIndex = 14;
            this.listViewSubFiles.UseCompatibleStateImageBehavior = false;
            this.listViewSubFiles.View = System.Windows.Forms.View.Details;
            this.listViewSubFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSubFiles_ColumnClick);
            this.listViewSubFiles.SelectedIndexChanged += new System.EventHandler(this.listViewSubFiles_SelectedIndexChanged);
            this.listViewSubFiles.Enter += new System.EventHandler(this.listViewSubFiles_Enter);
            this.listViewSubFiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewSubFiles_KeyUp);
            this.listViewSubFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewSubFiles_MouseClick);
            this.listViewSubFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewSubFiles_MouseDoubleClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "파일명";
            this.columnHeader10.Width = 150;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "크기";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 80;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "백업날짜";
            this.columnHeader12.Width = 160;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelInfo});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(459, 25);
            this.toolStrip2.TabIndex = 13;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabelInfo
            // 
            this.toolStripLabelInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripLabelInfo.Name = "toolStripLabelInfo";
            this.toolStripLabelInfo.Size = new System.Drawing.Size(187, 22);
            this.toolStripLabelInfo.Text = "선택한 파일의 이력을 보여줍니다";
            // 
            // contextMenuStripAll
            // 
            this.contextMenuStripAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemRestore,
            this.ToolStripMenuItemDelete});
            this.contextMenuStripAll.Name = "contextMenuStrip1";
            this.contextMenuStripAll.Size = new System.Drawing.Size(123, 48);
            // 
            // ToolStripMenuItemRestore
            // 
            this.ToolStripMenuItemRestore.Name = "ToolStripMenuItemRestore";
            this.ToolStripMenuItemRestore.Size = new System.Drawing.Size(122, 22);
            this.ToolStripMenuItemRestore.Text = "복구하기";
            this.ToolStripMenuItemRestore.Click += new System.EventHandler(this.ToolStripMenuItemRestore_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(122, 22);
            this.ToolStripMenuItemDelete.Text = "삭제하기";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // listImages
            // 
            this.listImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listImages.ImageStream")));
            this.listImages.TransparentColor = System.Drawing.Color.Transparent;
            this.listImages.Images.SetKeyName(0, "상단메뉴_드라이브.png");
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(713, 492);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 500);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "데이터 뷰어";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.contextMenuStripAll.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtnMainRestore;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        public System.Windows.Forms.ListView listViewSubFiles;
        private System.Windows.Forms.ToolStripLabel toolStripLabelInfo;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ListView listViewSortFiles;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ListView listViewFiles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolStripButton tsBtnMainDelete;
        private System.Windows.Forms.ToolStripButton tsBtnMainCleaning;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAll;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRestore;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripButton tsBtnMainEmptyFolderDelete;
        private System.Windows.Forms.ImageList imglistTreeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeViewFolders;
        private System.Windows.Forms.ComboBox DRIVESELECTComboBox;
        private System.Windows.Forms.ImageList listImages;
    }
}
