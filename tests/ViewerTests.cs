/*
 * Drives the data viewer's main form and its restore and cleaning dialogs by calling their private
 * handlers by name, then checks the files on disk, the list rows, the form fields and the message
 * texts gathered in Boxes.Texts. Most tests open either a schedule form or a realtime form over
 * drive C's sync area, which lies under the target drive set in the user settings. Rows put into
 * the file lists carry the stored, encoded file name in the Tag of their first subitem. Answer
 * supplies the replies to confirmation prompts and must be called before the handler that asks
 * them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAMESPACE_VIEWER_EXE;
using Xunit;

namespace DataBackup.Tests
{
    /// <summary>003, the data viewer.</summary>
    public class ViewerTests : ProductTest
    {
        /// <summary>
        /// Drive C's real-time sync area under the target drive; tests compare it with the form's
        /// selected sync path.
        /// </summary>
        private string SyncArea
        {
            get { return At("T") + @"\#backupx\#sync\#sync_c"; }
        }

        /// <summary>The viewer on drive C's real-time area, which holds one folder.</summary>
        private FormMain StartRealtimeC()
        {
            // The target drive must be set before the form is built, because the constructor reads
            // it to find the areas.
            SetUser("Target Drive", At("T"));
            // One subfolder gives the tree exactly one child under its root node, which the
            // startup test counts.
            Directory.CreateDirectory(Path.Combine(SyncArea, "docs"));
            // The root's file list reads the area as "...\#sync_c\", one more name on Linux.
            Directory.CreateDirectory(SyncArea + "\\");
            FormMain form = new FormMain("REALTIME_C");
            form.Show();
            return form;
        }

        /// <summary>
        /// The handlers read the stored name from the Tag of subitem 0, not from the shown text, so
        /// deleting and restoring act on the encoded file while the row shows the decoded name.
        /// </summary>
        private static ListViewItem Row(string stored, params string[] texts)
        {
            ListViewItem item = new ListViewItem(texts);
            item.SubItems[0].Tag = stored;
            return item;
        }

        /// <summary>
        /// Fetches a list view from the form by its field name.
        /// </summary>
        private static ListView List(FormMain form, string name)
        {
            return (ListView)Get(form, name);
        }

        /// <summary>
        /// A schedule form shows its own title and root node, and history cleaning stays disabled
        /// in that mode.
        /// </summary>
        [Fact]
        public void ScheduleShowsItsTreeWithoutHistoryCleaning()
        {
            FormMain form = new FormMain("SCHEDULE");
            form.Show();

            Assert.Equal("데이터 뷰어 - 스케줄백업", form.Text);
            Assert.Equal("BACKUP DATA", ((TreeView)Get(form, "treeViewFolders")).Nodes[0].Text);
            Assert.False(((ToolStripButton)Get(form, "tsBtnMainCleaning")).Enabled);
        }

        /// <summary>
        /// With exactly one drive's area, the realtime form selects that area at startup, so no
        /// message box is shown and Restore is enabled.
        /// </summary>
        [Fact]
        public void RealtimeOfOneDriveShowsThatAreaFromTheStart()
        {
            FormMain form = StartRealtimeC();

            TreeView tree = (TreeView)Get(form, "treeViewFolders");
            Assert.Equal("데이터 뷰어 - 실시간백업", form.Text);
            Assert.Equal("BACKUP DATA", tree.Nodes[0].Text);
            Assert.Equal(1, tree.Nodes[0].Nodes.Count);
            Assert.Empty(Boxes.Texts);
            Assert.Equal(SyncArea, form.G_SELECTED_SYNCPATH);
            Assert.True(((ToolStripButton)Get(form, "tsBtnMainRestore")).Enabled);
        }

        /// <summary>
        /// The Yes answer is supplied, yet both handlers refuse the root node with their own
        /// messages, and the area's subfolder is left in place.
        /// </summary>
        [Fact]
        public void RootFolderCanBeNeitherDeletedNorRestored()
        {
            Answer(DialogResult.Yes);
            FormMain form = StartRealtimeC();
            form.G_SELECTED_CONTROL = "TREEVIEW";

            Call(form, "tsBtnMainDelete_Click", null, null);
            Call(form, "tsBtnMainRestore_Click", null, null);

            Assert.Equal(new[] { "루트 폴더는 삭제할 수 없습니다.", "루트 폴더는 선택할 수 없습니다." }, Boxes.Texts);
            Assert.True(Directory.Exists(Path.Combine(SyncArea, "docs")));
        }

        /// <summary>
        /// Both a docs folder inside the schedule area and one at the drive root exist, so the test
        /// shows that deletion removes the full selected path and not a root-relative one.
        /// </summary>
        [Fact]
        public void DeletingAScheduleFolderLeavesTheSameNameAtTheDriveRoot()
        {
            Answer(DialogResult.Yes);
            SetUser("Target Drive", At("T"));
            FormMain form = new FormMain("SCHEDULE");
            form.Show();
            string folder = form.G_TARGETSYNC + @"\docs";
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(@"\docs"); // the current folder stands for the drive root
            form.G_SELECTED_SYNCPATH = folder;
            form.G_SELECTED_CONTROL = "TREEVIEW";

            Call(form, "tsBtnMainDelete_Click", null, null);

            Assert.False(Directory.Exists(folder));
            Assert.True(Directory.Exists(@"\docs"));
        }

        /// <summary>
        /// Only row a is selected: its stored file and its .inf companion go, b's version file in
        /// the version area stays, and only b's row remains.
        /// </summary>
        [Fact]
        public void DeletingFilesRemovesTheStoredFilesAndTheirRows()
        {
            Answer(DialogResult.Yes);
            FormMain form = StartRealtimeC();
            form.G_TARGETSYNC = At("S");
            form.G_TARGETVER = At("V");
            form.G_SELECTED_SYNCPATH = At("S");
            Directory.CreateDirectory(At("V"));
            // Stored names have the form encoded base, a dot, then the encoded extension; version
            // names insert a bracketed timestamp before the dot.
            string a = B64("a") + "." + B64("doc"), b = B64("b") + "." + B64("doc");
            Encrypt("a", At("S") + @"\" + a);
            Encrypt("b1", Path.Combine(At("V"), B64("b") + "[20240101000000]." + B64("doc")));
            ListView files = List(form, "listViewFiles");
            files.Items.Add(Row(a, "a.doc", "1 KB", ""));
            files.Items.Add(Row(b, "b.doc", "1 KB", ""));
            files.Items[0].Selected = true;
            form.G_SELECTED_CONTROL = "FILEVIEW";

            Call(form, "tsBtnMainDelete_Click", null, null);

            Assert.StartsWith("선택한 파일을 정말 삭제하시겠습니까?", Boxes.Texts.Single());
            Assert.False(File.Exists(At("S") + @"\" + a));
            Assert.False(File.Exists(At("S") + @"\" + a + ".inf"));
            Assert.Equal(new[] { B64("b") + "[20240101000000]." + B64("doc") }, Directory.GetFiles(At("V"), "*." + B64("doc")).Select(Path.GetFileName));
            Assert.Equal("b.doc", files.Items.Cast<ListViewItem>().Single().Text);
        }

        /// <summary>
        /// The first click on a column sorts it descending and marks the header with ▽; a second
        /// click on the same column flips to ascending with △.
        /// </summary>
        [Fact]
        public void ColumnClickSortsDescendingThenAscendingWithItsArrow()
        {
            FormMain form = new FormMain("SCHEDULE");
            form.Show();
            ListView files = List(form, "listViewFiles");
            foreach (string name in new[] { "b.doc", "c.doc", "a.doc" })
            {
                files.Items.Add(new ListViewItem(new[] { name, "1 KB", "" }));
            }

            Call(form, "listViewFiles_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "c.doc", "b.doc", "a.doc" }, files.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("파일명 ▽", files.Columns[0].Text);

            Call(form, "listViewFiles_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "a.doc", "b.doc", "c.doc" }, files.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("파일명 △", files.Columns[0].Text);
        }

        /// <summary>
        /// Decoding drops the folder and rebuilds name and extension; the version form also drops
        /// the bracketed timestamp.
        /// </summary>
        [Fact]
        public void StoredNamesDecodeAndSizesShowInKilobytes()
        {
            Assert.Equal("새 문서~?.hwp", Module.FileNameDecoding(@"X:\#sync_c\" + B64("새 문서~?") + "." + B64("hwp")));
            // The encoded name holds "^_^", so the decoder has to handle that sequence as well as
            // plain characters.
            Assert.Contains("^_^", B64("새 문서~?"));
            Assert.Equal("a.doc", Module.FileNameDecodingVersion(@"X:\#version_c\" + B64("a") + "[20240101093000]." + B64("doc")));

            FormMain form = new FormMain("SCHEDULE");
            // Sizes round up to whole kilobytes with a thousands separator: 0 bytes shows 0 KB, 1
            // byte shows 1 KB, and 1,536,000 bytes is 1,536,000 / 1024 = 1500, shown as 1,500 KB.
            Assert.Equal("0 KB", Call(form, "formatSize", 0L));
            Assert.Equal("1 KB", Call(form, "formatSize", 1L));
            Assert.Equal("1,500 KB", Call(form, "formatSize", 1536000L));
        }

        /// <summary>
        /// Cleaning a form with no history rows reports that there is nothing to clean and leaves
        /// STR_TEMP as CANCEL.
        /// </summary>
        [Fact]
        public void CleaningKeepsTheNewestEntriesAndDeletesTheOlderOnes()
        {
            FormMain form = new FormMain("REALTIME_C");
            form.G_SELECTED_VERSIONPATH = At("V");
            form.STR_TEMP = "CANCEL";
            FormDataCleaning empty = new FormDataCleaning(form);
            empty.Show();
            Call(empty, "btnRun_Click", null, EventArgs.Empty);
            Assert.Equal("CANCEL", form.STR_TEMP);

            // Four versions of a.doc whose timestamps differ only in the last digit, 1 to 4.
            string[] names = Enumerable.Range(1, 4).Select(i => B64("a") + "[2024010100000" + i + "]." + B64("doc")).ToArray();
            // Rows are added in the order 3, 1, 4, 2, so keeping names[2] and names[3] shows the
            // newest are chosen by timestamp and not by row position.
            foreach (string name in new[] { names[2], names[0], names[3], names[1] })
            {
                Encrypt(name, At("V") + @"\" + name);
                form.listViewSubFiles.Items.Add(Row(name, "a.doc", "1 KB", ""));
            }
            FormDataCleaning dialog = new FormDataCleaning(form);
            dialog.Show();
            ((NumericUpDown)Get(dialog, "numKeepCount")).Value = 2;
            // With a keep count of 2, the two oldest of four are deleted along with their .inf
            // files, STR_TEMP becomes OK, and the dialog closes itself.
            Call(dialog, "btnRun_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "정리할 이력이 없습니다.", "이력 2개를 삭제하였습니다." }, Boxes.Texts);
            Assert.Equal("OK", form.STR_TEMP);
            Assert.True(dialog.IsDisposed);
            Assert.Equal(new[] { names[2], names[3] }, form.listViewSubFiles.Items.Cast<ListViewItem>().Select(i => (string)i.SubItems[0].Tag).OrderBy(n => n, StringComparer.Ordinal));
            foreach (string name in names)
            {
                bool kept = name == names[2] || name == names[3];
                Assert.Equal(kept, File.Exists(At("V") + @"\" + name));
                Assert.Equal(kept, File.Exists(At("V") + @"\" + name + ".inf"));
            }
        }

        /// <summary>
        /// Emptiness is decided bottom-up: b is removed once c is gone, and V, which holds only the
        /// empty e, goes too. d keeps its file, so S and d remain, and the removed folders of both
        /// areas are counted in one message.
        /// </summary>
        [Fact]
        public void EmptyFoldersOfBothAreasAreDeletedAndCounted()
        {
            FormMain form = StartRealtimeC();
            form.G_TARGETSYNC = At("S");
            form.G_TARGETVER = At("V");
            Directory.CreateDirectory(At("S/a"));
            Directory.CreateDirectory(At("S/b/c"));
            Directory.CreateDirectory(At("S/d"));
            File.WriteAllText(At("S/d/x"), "x");
            Directory.CreateDirectory(At("V/e"));
            Directory.CreateDirectory(At("S\\"));

            Call(form, "tsBtnMainEmptyFolderDelete_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "빈폴더 5개를 삭제하였습니다." }, Boxes.Texts);
            Assert.True(File.Exists(At("S/d/x")));
            Assert.False(Directory.Exists(At("V")));
        }

        /// <summary>
        /// Starting the realtime form creates the #temp folder beside the sync area.
        /// </summary>
        [Fact]
        public void PreviewDecryptsIntoTheTempFolderWhichClosingRemoves()
        {
            FormMain form = StartRealtimeC();
            string tempFolder = At("T") + @"\#backupx\#sync\#temp";
            Assert.True(Directory.Exists(tempFolder));
            form.G_SELECTED_SYNCPATH = At("S");
            Encrypt("preview", At("S") + @"\" + B64("a") + "." + B64("doc"));
            ListView files = List(form, "listViewFiles");
            files.Items.Add(Row(B64("a") + "." + B64("doc"), "a.doc", "1 KB", ""));
            files.Items[0].Selected = true;

            // Double-clicking decrypts the selected stored file into the temp folder as temp plus
            // its decoded extension; closing the form deletes that folder.
            Call(form, "listViewFiles_MouseDoubleClick", null, null);
            Assert.Equal("preview", File.ReadAllText(tempFolder + @"\temp.doc"));

            form.Close();
            Assert.False(Directory.Exists(tempFolder));
        }

        /// <summary>
        /// The dialog's size and width depend on the product type in force when it is built, so
        /// each dialog is created right after its type is set.
        /// </summary>
        [Fact]
        public void RestoreDialogRefusesAnEmptyLocationAndShowsBannersByProductType()
        {
            FormMain form = new FormMain("REALTIME_C");
            SetProductType(3);
            FormDataSaveDlg narrow = new FormDataSaveDlg("", "", new string[0], false, false, form);
            narrow.Show();
            SetProductType(0);
            FormDataSaveDlg banners = new FormDataSaveDlg("", "", new string[0], false, false, form);
            banners.Show();
            // An empty location is refused with a message, and the dialog stays open.
            Call(banners, "btnRun_Click", null, EventArgs.Empty);

            Assert.Equal(new Size(499, 357), narrow.Size);
            Assert.Equal(732, banners.ClientSize.Width);
            Assert.Equal(new[] { "복구 위치를 지정하십시오." }, Boxes.Texts);
            Assert.False(banners.IsDisposed);

            // without the banner module there are no banners and no error
            NAMESPACE_TRAY_EXE.mitetia.DrariLixModule module = new NAMESPACE_TRAY_EXE.mitetia.DrariLixModule();
            // Points the banner module name at a DLL that does not exist, so init and execute must
            // run without it and Execute reports false.
            Set(module, "_strALBannerModuleName", @"RansomShield\missing.dll");
            module.ALBanner_Init();
            Assert.False(module.ALBanner_Execute(2801, IntPtr.Zero));
        }

        /// <summary>
        /// Under schedule mode the dialog starts with schedulepath, and a run saves the typed
        /// location back to that key only, leaving realtimepath unset.
        /// </summary>
        [Fact]
        public void RestoreLocationIsRememberedPerMode()
        {
            SetUser("schedulepath", At("before"));
            SetProductType(1);
            FormMain form = new FormMain("SCHEDULE");
            FormDataSaveDlg dialog = new FormDataSaveDlg("", "", new string[0], false, false, form);
            dialog.Show();
            TextBox location = (TextBox)Get(dialog, "txtTarget");
            Assert.Equal(At("before"), location.Text);

            location.Text = At("after");
            Call(dialog, "btnRun_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { "데이터 복구가 완료되었습니다." }, Boxes.Texts);
            Assert.Equal(At("after"), GetUser("schedulepath"));
            Assert.Null(GetUser("realtimepath"));
        }

        /// <summary>
        /// Restoring keeps the source folder's last name under the target, so x's file lands at
        /// out\x\a.doc with its decoded name and not its stored one.
        /// </summary>
        [Fact]
        public void RestoredFileGetsItsDecodedNameAndAnExistingOneIsReplacedOnlyWhenAllowed()
        {
            SetProductType(1);
            string stored = At("x") + @"\" + B64("a") + "." + B64("doc");
            string version = At("x") + @"\" + B64("a") + "[20240101093000]." + B64("doc");
            Encrypt("stored", stored);
            Encrypt("older", version);
            string restored = Path.Combine(At("out"), @"x\a.doc");
            FormMain form = new FormMain("REALTIME_C");
            // The first overwrite prompt is answered No and the second Yes; the folder restore's
            // prompt later in the test also keeps the existing file, as its comment states.
            Answer(DialogResult.No, DialogResult.Yes);
            Action<string, bool> restore = (file, isVersion) =>
            {
                FormDataSaveDlg dialog = new FormDataSaveDlg(At("x"), "", new[] { file }, false, isVersion, form);
                dialog.Show();
                ((TextBox)Get(dialog, "txtTarget")).Text = At("out");
                Call(dialog, "btnRun_Click", null, EventArgs.Empty);
            };

            restore(stored, false);
            Assert.Equal("stored", File.ReadAllText(restored));
            Assert.False(File.Exists(Path.Combine(At("out"), Path.GetFileName(stored))));

            File.WriteAllText(restored, "mine");
            restore(stored, false);
            Assert.Equal("mine", File.ReadAllText(restored));
            restore(stored, false);
            Assert.Equal("stored", File.ReadAllText(restored));

            // A version restores under its decoded name with the bracketed timestamp kept, a
            // different file from a.doc, so no overwrite prompt appears.
            restore(version, true);
            Assert.Equal("older", File.ReadAllText(Path.Combine(At("out"), @"x\a[20240101093000].doc")));

            // a folder: the file restored by an earlier run is kept when the answer is No
            Directory.CreateDirectory(At("f\\"));
            Encrypt("folder", Path.Combine(At("f\\"), @"\" + B64("a") + "." + B64("doc")));
            string restoredInFolder = Path.Combine(At("out"), @"f\/\a.doc");
            Action restoreFolder = () =>
            {
                FormDataSaveDlg dialog = new FormDataSaveDlg(At("f"), "", new string[0], true, false, form);
                dialog.Show();
                ((TextBox)Get(dialog, "txtTarget")).Text = At("out");
                Call(dialog, "btnRun_Click", null, EventArgs.Empty);
            };
            restoreFolder();
            Assert.Equal("folder", File.ReadAllText(restoredInFolder));
            File.WriteAllText(restoredInFolder, "mine");
            restoreFolder();
            Assert.Equal("mine", File.ReadAllText(restoredInFolder));

            // Six runs in all (four file restores and two folder restores) each report completion;
            // three of them met an existing file and asked first.
            Assert.Equal(6, Boxes.Texts.Count(text => text == "데이터 복구가 완료되었습니다."));
            Assert.Equal(3, Boxes.Texts.Count(text => text.StartsWith("아래 파일이 이미 존재합니다.")));
        }
    }
}
