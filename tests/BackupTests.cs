/*
 * Tests the scheduled backup program in two ways. Some tests start its exe under mono with
 * different arguments. Others create its FormMain in-process and reach private fields and methods
 * through ProductTest's reflection helpers. The inherited Boxes answers and records message boxes,
 * so assertions on Boxes.Texts check which messages appeared and in what order. Stored backups are
 * checked by decrypting them with the fixed password and key of the Decrypt helper and by reading
 * the ".inf" file beside each one, which holds the source length.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NAMESPACE_BACKUP_EXE;
using Xunit;

namespace DataBackup.Tests
{
    /// <summary>002, the scheduled backup.</summary>
    public class BackupTests : ProductTest
    {
        /// <summary>
        /// Runs the exe that sits beside the test assembly under mono. Standard error is redirected
        /// so a failing check can show it.
        /// </summary>
        private static Process Start(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "NAMESPACE_BACKUP_EXE.exe") + "\" " + args);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }

        [Fact]
        public void OnlyScheduleOrCheckOpensTheWindow()
        {
            // Each of these argument sets must end the process within 30 seconds.
            foreach (string args in new[] { "", "schedule", "BACKUP" })
            {
                using (Process process = Start(args))
                {
                    Assert.True(process.WaitForExit(30000), "'" + args + "' should exit at once");
                }
            }
            // "CHECK" must keep running. A process still alive after 5 seconds passes and is
            // killed so it does not outlive the test. If it exited early, its standard error
            // becomes the failure message.
            using (Process process = Start("CHECK"))
            {
                bool exited = process.WaitForExit(5000);
                if (!exited)
                {
                    process.Kill();
                }
                Assert.False(exited, process.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void WithoutUsableTargetNoBackupStartsAndTheExitTimerEndsTheProgram()
        {
            // CHECK and SCHEDULE run with no stored target, and then SCHEDULE runs with a stored
            // target that does not exist.
            FormMain check = new FormMain("CHECK");
            check.Show();
            FormMain schedule = new FormMain("SCHEDULE");
            schedule.Show();
            // no drive T here: reading the stored target fails
            SetUser("Target Drive", "T");
            FormMain stored = new FormMain("SCHEDULE");
            stored.Show();

            // The three forms raise exactly these two boxes, in this order. Each form still ends
            // with no backup thread and with its exit timer running.
            Assert.Equal(new[] { "타겟 드라이브가 존재하지 않습니다.", "타겟 드라이브 검색 오류." }, Boxes.Texts);
            foreach (FormMain form in new[] { check, schedule, stored })
            {
                Assert.Null(Get(form, "ScheduleBackupThread"));
                Assert.True(((System.Windows.Forms.Timer)Get(form, "timerExit")).Enabled);
            }
        }

        [Fact]
        public void WithoutScheduleValueTheThreadEndsThroughTheExitPath()
        {
            FormMain form = new FormMain("SCHEDULE");
            // Reading Handle creates the window handle, without which Invoke from the other thread
            // would fail.
            System.IntPtr handle = form.Handle; // the thread sets its texts through Invoke
            // With no stored schedule value, the thread body is expected to finish by taking the
            // exit path.
            Thread thread = new Thread(() => Call(form, "startSchedule_BackupThread", form));
            thread.Start();
            // Pumps messages for up to 200 × 50 ms = 10 s, so the thread's Invoke calls can
            // complete on this thread.
            for (int wait = 0; wait < 200 && thread.IsAlive; wait++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            Application.DoEvents(); // takes the quit that Application.Exit posted, so later boxes still show

            Assert.False(thread.IsAlive);
            // P_EXIT shows that the exit path ran, as opposed to the thread just returning.
            Assert.True((bool)Get(form, "P_EXIT"));
        }

        [Fact]
        public void StoredFileDecryptsToSourceAndIsRewrittenOnlyWhenTheSizeChanges()
        {
            string target = At("T");
            string source = At("a.doc");
            // targetFile is the plain layout. The file actually stored uses the Base64 of the name
            // and of the extension, joined by ".".
            string targetFile = target + @"\#backupx\#schedule\#drive\Drive-C\docs\a.doc";
            string stored = target + @"\#backupx\#schedule\#drive\Drive-C\docs\" + B64("a") + "." + B64("doc");

            File.WriteAllText(source, "first");
            new BackupFileCopy(target, source, targetFile);
            Assert.Equal("first", Decrypt(stored));
            // The ".inf" holds the source length: "first" has 5 characters, so it reads "5".
            Assert.Equal("5", File.ReadAllText(stored + ".inf"));
            // The temporary file used during the copy must be gone afterwards.
            Assert.False(File.Exists(target + @"\#backupx\#schedule\#drive\temp.tmp"));

            // "other" also has 5 characters, so the size matches and the stored copy still
            // decrypts to "first".
            File.WriteAllText(source, "other");
            new BackupFileCopy(target, source, targetFile);
            Assert.Equal("first", Decrypt(stored));

            // "second!" has 7 characters, so the size changed, the file is rewritten and its
            // ".inf" reads "7".
            File.WriteAllText(source, "second!");
            new BackupFileCopy(target, source, targetFile);
            Assert.Equal("second!", Decrypt(stored));
            Assert.Equal("7", File.ReadAllText(stored + ".inf"));

            // a source that cannot be copied leaves no size behind, so the next run copies it
            string lockedFile = target + @"\#backupx\#schedule\#drive\Drive-C\docs\b.doc";
            string lockedStored = target + @"\#backupx\#schedule\#drive\Drive-C\docs\" + B64("b") + "." + B64("doc");
            File.WriteAllText(At("b.doc"), "locked");
            // FileShare.None makes the copy fail while this stream is open.
            using (new FileStream(At("b.doc"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                new BackupFileCopy(target, At("b.doc"), lockedFile);
            }
            Assert.False(File.Exists(lockedStored + ".inf"));
            new BackupFileCopy(target, At("b.doc"), lockedFile);
            Assert.Equal("locked", Decrypt(lockedStored));

            // a source that another reader holds open is still read
            using (new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The source is open for reading with FileShare.Read, and encryption must still be
                // able to read it.
                ModuleCrypt.Base128EncryptFile(source, At("shared"), "password", 12345678);
            }
            Assert.Equal("second!", Decrypt(At("shared")));
        }

        [Fact]
        public void FilterTakesEnabledExtensionsAndSkipsExceptFolders()
        {
            // Turns the image filter off and appends "zip" to the filter list.
            SetUser("UseFilter Image", "false");
            SetUser("Filter Append", "zip");
            FormMain form = new FormMain("SCHEDULE");
            // Loads the filter fields as a backup run would before IsBackupFile and IsBackupFolder
            // use them.
            Set(form, "BACKUP_FILTER", Module.GetBackupFilter());
            Set(form, "BACKUP_EXCEPT_FOLDER", Module.GetBackupExceptFolder());

            // Extension matching ignores case ("DOCX"). A name that ends in ".", has a partial
            // extension or has no extension is rejected.
            Assert.True((bool)Call(form, "IsBackupFile", @"C:\Users\u\a.DOCX"));
            Assert.True((bool)Call(form, "IsBackupFile", @"C:\Users\u\a.hwp"));
            Assert.True((bool)Call(form, "IsBackupFile", @"C:\Users\u\a.zip"));
            Assert.False((bool)Call(form, "IsBackupFile", @"C:\Users\u\a.jpg"));
            Assert.False((bool)Call(form, "IsBackupFile", @"C:\Users\u\a.do"));
            Assert.False((bool)Call(form, "IsBackupFile", @"C:\Users\u\a."));
            Assert.False((bool)Call(form, "IsBackupFile", @"C:\Users\u\doc"));
            // AppData and the backup's own "#schedule" folder are excluded, while an ordinary user
            // folder is kept.
            Assert.True((bool)Call(form, "IsBackupFolder", @"C:\Users\u\Documents"));
            Assert.False((bool)Call(form, "IsBackupFolder", @"C:\Users\u\AppData\Local"));
            Assert.False((bool)Call(form, "IsBackupFolder", @"D:\#backupx\#schedule"));
        }

        [Fact]
        public void StopAsksThenNoFurtherFileIsCopied()
        {
            Directory.CreateDirectory(At("src"));
            File.WriteAllText(Path.Combine(At("src"), "a.doc"), "a");
            // The queued answers are No to the first stop, Yes to the second stop and Yes to the
            // close question.
            Answer(DialogResult.No, DialogResult.Yes, DialogResult.Yes);
            FormMain form = new FormMain("SCHEDULE");
            form.Show();

            // The first stop is answered No, so P_STOP must stay false.
            Call(form, "btnStop_Click", null, null);
            Assert.False((bool)Get(form, "P_STOP"));
            Call(form, "btnStop_Click", null, null);
            Assert.True((bool)Get(form, "P_STOP"));

            // Once stopped, StartBackupFolder copies nothing and does not even create the output
            // folder.
            form.StartBackupFolder(At("src"), At("out"), false, 0);
            Assert.Equal(0L, (long)Get(form, "P_BACKUP_CURRENT_TOTAL"));
            Assert.False(Directory.Exists(At("out")));

            // until the backup thread ends the run, closing only asks again
            form.Close();
            // Close shows the third box and leaves the form open. All three boxes begin with the
            // in-progress text.
            Assert.False(form.IsDisposed);
            Assert.Equal(3, Boxes.Texts.Count);
            Assert.All(Boxes.Texts, text => Assert.StartsWith("스케줄 백업 진행 중 입니다.", text));
        }

        [Fact]
        public void ProductTypeZeroShowsBannersOtherValuesNarrowTheWindow()
        {
            // ProductType 0 gives the wide layout with banners. ProductType 2 gives a 500×357
            // window with the stop button moved.
            SetProductType(0);
            FormMain banners = new FormMain("SCHEDULE");
            banners.Show();
            SetProductType(2);
            FormMain narrow = new FormMain("SCHEDULE");
            narrow.Show();

            // No message box may appear for either layout.
            Assert.Empty(Boxes.Texts);
            Assert.Equal(748, banners.ClientSize.Width);
            Assert.Equal(new Size(500, 357), narrow.Size);
            Assert.Equal(new Point(330, 280), ((Button)Get(narrow, "btnStop")).Location);

            // without the banner module there are no banners and no error
            object module = System.Activator.CreateInstance(typeof(FormMain).Assembly.GetType("NAMESPACE_BACKUP_EXE.DrariLixModule"), true);
            // Pointing the banner module name at a missing DLL must make Init and Execute fail
            // quietly: Execute returns false without throwing.
            Set(module, "_strALBannerModuleName", @"RansomShield\missing.dll");
            Call(module, "ALBanner_Init");
            Assert.False((bool)Call(module, "ALBanner_Execute", 2801, System.IntPtr.Zero));
        }
    }
}
