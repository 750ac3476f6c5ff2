/*
 * Deletes all but the newest history versions of the file selected in the viewer's main form,
 * keeping as many as numKeepCount holds (0 to 999, default 10). A run copies the main form's
 * listViewSubFiles rows and sorts them by the Tag of their first subitem, newest first. It deletes
 * every row at or past the keep count from G_SELECTED_VERSIONPATH, together with its ".inf" file,
 * and removes that row from the list. Because the form reads and writes the main form's fields
 * directly, it needs that form at construction.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using NAMESPACE_TRAY_EXE;

namespace NAMESPACE_VIEWER_EXE
{
    /// <summary>
    /// History cleaning: keeps the newest entries of the selected file's history and deletes the
    /// older ones. A run sets the reference form's STR_TEMP to "OK"; closing without one leaves it.
    /// </summary>
    public class FormDataCleaning : Form
    {
        /// <summary>
        /// The viewer's main form. Its list, its version path and its STR_TEMP are what a run reads
        /// and changes.
        /// </summary>
        private FormMain m_referenceForm;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numKeepCount;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnCancel;

        public FormDataCleaning(FormMain referenceForm)
        {
            m_referenceForm = referenceForm;
            InitializeComponent();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            AppLog.Instance().setLogLine("Cleaning Start");

            ListView listViewSubFiles = m_referenceForm.listViewSubFiles;
            // With an empty list the run only shows a notice and returns, so STR_TEMP stays as it
            // was.
            if (listViewSubFiles.Items.Count < 1)
            {
                MessageBox.Show("정리할 이력이 없습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Version names carry [yyyyMMddHHmmss], so the name order is the age order: newest first.
            ArrayList arrItems = new ArrayList(listViewSubFiles.Items);
            // The comparer swaps its arguments to sort in descending order. With five rows and a
            // keep count of 2, indexes 2, 3 and 4 (the three oldest) are deleted.
            arrItems.Sort(new ListViewItemTagComparer());

            int iDeleteCount = 0;
            // A keep count of 0 deletes every row. A keep count at or above the row count deletes
            // none, still reports 0 and still sets STR_TEMP.
            for (int i = (int)numKeepCount.Value; i < arrItems.Count; i++)
            {
                ListViewItem lvi = (ListViewItem)arrItems[i];
                string tFile = m_referenceForm.G_SELECTED_VERSIONPATH + @"\" + lvi.SubItems[0].Tag.ToString();
                try
                {
                    AppLog.Instance().setLogLine("Cleaning delete file :" + tFile);
                    // File.Delete does not throw for a missing file, so a row whose file is
                    // already gone is still removed and counted.
                    File.Delete(tFile);
                    File.Delete(tFile + ".inf");
                    // Removing rows from the ListView is safe inside this loop because the loop
                    // walks the arrItems copy.
                    listViewSubFiles.Items.Remove(lvi);
                    iDeleteCount++;
                }
                catch (Exception ex)
                {
                    // When a delete fails, its row stays in the list and is not counted.
                    AppLog.Instance().setLogLine("Exception: " + ex.Message);
                }
            }

            // This is set even when some deletions failed.
            m_referenceForm.STR_TEMP = "OK";
            MessageBox.Show("이력 " + iDeleteCount.ToString() + "개를 삭제하였습니다.", "알림 메시지", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private class ListViewItemTagComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                // Comparing y to x, ordinally, puts the larger tag, which is the later timestamp,
                // first.
                return string.CompareOrdinal(((ListViewItem)y).SubItems[0].Tag.ToString(), ((ListViewItem)x).SubItems[0].Tag.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numKeepCount = new System.Windows.Forms.NumericUpDown();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numKeepCount)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "남겨 둘 최근 이력 수:";
            // 
            // numKeepCount
            // 
            this.numKeepCount.Location = new System.Drawing.Point(190, 22);
            this.numKeepCount.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numKeepCount.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numKeepCount.Name = "numKeepCount";
            this.numKeepCount.Size = new System.Drawing.Size(70, 21);
            this.numKeepCount.TabIndex = 1;
            this.numKeepCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(96, 70);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(90, 31);
            this.btnRun.TabIndex = 2;
            this.btnRun.Text = "정리 시작";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(192, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 31);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "닫기";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormDataCleaning
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(294, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numKeepCount);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataCleaning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "이력 정리하기";
            ((System.ComponentModel.ISupportInitialize)(this.numKeepCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
