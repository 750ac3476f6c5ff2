namespace NAMESPACE_BACKUP_EXE
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.btnStop = new System.Windows.Forms.Button();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblFolder = new System.Windows.Forms.Label();
            this.prgBar_old = new System.Windows.Forms.ProgressBar();
            this.timerBackup = new System.Windows.Forms.Timer(this.components);
            this.timerExit = new System.Windows.Forms.Timer(this.components);
            this.lblTotal = new System.Windows.Forms.Label();
            this.chkComputerOff = new System.Windows.Forms.CheckBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pan_ADD_2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pan_ADD_1 = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(181)))), ((int)(((byte)(181)))));
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(222)))), ((int)(((byte)(207)))));
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(255)))), ((int)(((byte)(245)))));
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnStop.Location = new System.Drawing.Point(345, 280);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(137, 32);
            this.btnStop.TabIndex = 44;
            this.btnStop.Text = "백업 중지";
            this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseEnter += new System.EventHandler(this.btnStop_MouseEnter);
            this.btnStop.MouseLeave += new System.EventHandler(this.btnStop_MouseLeave);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.BackColor = System.Drawing.Color.Transparent;
            this.lblFile.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblFile.ForeColor = System.Drawing.Color.DimGray;
            this.lblFile.Location = new System.Drawing.Point(17, 135);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(87, 12);
            this.lblFile.TabIndex = 43;
            this.lblFile.Text = "백업 파일 : 0개";
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblFolder.Location = new System.Drawing.Point(17, 106);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(109, 12);
            this.lblFolder.TabIndex = 42;
            this.lblFolder.Text = "백업 준비중입니다.";
            // 
            // prgBar_old
            // 
            this.prgBar_old.Location = new System.Drawing.Point(19, 150);
            this.prgBar_old.Name = "prgBar_old";
            this.prgBar_old.Size = new System.Drawing.Size(457, 23);
            this.prgBar_old.TabIndex = 41;
            this.prgBar_old.Visible = false;
            // 
            // timerBackup
            // 
            this.timerBackup.Interval = 2000;
            // 
            // timerExit
            // 
            this.timerExit.Interval = 1000;
            this.timerExit.Tick += new System.EventHandler(this.timerExit_Tick);
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTotal.ForeColor = System.Drawing.Color.DimGray;
            this.lblTotal.Location = new System.Drawing.Point(389, 135);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(87, 12);
            this.lblTotal.TabIndex = 45;
            this.lblTotal.Text = "0/0";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkComputerOff
            // 
            this.chkComputerOff.AutoSize = true;
            this.chkComputerOff.BackColor = System.Drawing.Color.Transparent;
            this.chkComputerOff.ForeColor = System.Drawing.Color.SteelBlue;
            this.chkComputerOff.Location = new System.Drawing.Point(19, 289);
            this.chkComputerOff.Name = "chkComputerOff";
            this.chkComputerOff.Size = new System.Drawing.Size(160, 16);
            this.chkComputerOff.TabIndex = 46;
            this.chkComputerOff.Text = "백업 완료 후 컴퓨터 끄기";
            this.chkComputerOff.UseVisualStyleBackColor = false;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(238)))));
            this.panelTop.Controls.Add(this.panel2);
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(498, 80);
            this.panelTop.TabIndex = 52;
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(113, 144);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(251, 81);
            this.panel2.TabIndex = 57;
            // 
            // pan_ADD_2
            // 
            this.pan_ADD_2.BackColor = System.Drawing.Color.Transparent;
            this.pan_ADD_2.Location = new System.Drawing.Point(498, 80);
            this.pan_ADD_2.Name = "pan_ADD_2";
            this.pan_ADD_2.Size = new System.Drawing.Size(250, 250);
            this.pan_ADD_2.TabIndex = 56;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Location = new System.Drawing.Point(25, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 50);
            this.panel1.TabIndex = 55;
            // 
            // pan_ADD_1
            // 
            this.pan_ADD_1.BackColor = System.Drawing.Color.Transparent;
            this.pan_ADD_1.Location = new System.Drawing.Point(498, 0);
            this.pan_ADD_1.Name = "pan_ADD_1";
            this.pan_ADD_1.Size = new System.Drawing.Size(250, 80);
            this.pan_ADD_1.TabIndex = 57;
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(748, 330);
            this.Controls.Add(this.pan_ADD_1);
            this.Controls.Add(this.pan_ADD_2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkComputerOff);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.prgBar_old);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "스케줄 백업";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.ProgressBar prgBar_old;
        private System.Windows.Forms.Timer timerBackup;
        private System.Windows.Forms.Timer timerExit;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.CheckBox chkComputerOff;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel pan_ADD_2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pan_ADD_1;
    }
}
