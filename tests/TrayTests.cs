/*
 * Tests the tray program's FormMain, BackupFileNotification, BackupFileCopy and AppLog in-process.
 * A watcher is registered by adding it to the form's private BACKUP_WATCH table under "C:", so the
 * timer tick and closing act on it just as on a watcher that load started. The tick is driven by
 * calling timerBackup_Tick directly instead of waiting for the timer. Every test that starts a
 * watcher ends its threads in a finally block, so a failing assertion does not leave them running.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NAMESPACE_TRAY_EXE;
using Xunit;
using FormMain = NAMESPACE_TRAY_EXE.FormMain;

namespace DataBackup.Tests
{
    /// <summary>001, the tray program.</summary>
    public class TrayTests : ProductTest
    {
        /// <summary>
        /// Show raises Load, which runs all of the tray's backup setup.
        /// </summary>
        private static FormMain StartForm()
        {
            FormMain form = new FormMain(new string[0]);
            form.Show();
            return form;
        }

        private static void EndThreads(BackupFileNotification notification)
        {
            // Sets the terminator flag, which StopBackup is expected to leave true as well.
            notification.terminator = true;
        }

        [Fact]
        public void StartWithoutTargetSaysWhyAndWatchesNothing()
        {
            FormMain form = StartForm();

            // Expects the no-target message, so GetTargetDrive ended at "NONE". Nothing is watched
            // and the timer stays off.
            Assert.Equal("백업 드라이브가 없어 실시간 백업을 하지 않습니다.", ((Label)Get(form, "lblStatus")).Text);
            Assert.Empty((Hashtable)Get(form, "BACKUP_WATCH"));
            Assert.False(((System.Windows.Forms.Timer)Get(form, "timerBackup")).Enabled);
            // statistics and update started through the vendor module
            Assert.NotEqual(IntPtr.Zero, ((NAMESPACE_TRAY_EXE.mitetia.DrariLixModule)Get(form, "estModule"))._hALUpdateModule);
        }

        [Fact]
        public void StartWithTargetWhoseBackupFolderCannotBeMadeSaysWhy()
        {
            File.WriteAllText(At("file"), "");
            // The target lies beneath a plain file, so no folder can be created there, and the
            // message must name that target.
            SetUser("Target Drive", At("file/T"));

            FormMain form = StartForm();

            Assert.Contains("(" + At("file/T") + ")를 사용할 수 없거나", ((Label)Get(form, "lblStatus")).Text);
            Assert.Empty((Hashtable)Get(form, "BACKUP_WATCH"));
        }

        [Fact]
        public void SecondStartShowsTheWindowAgain()
        {
            FormMain form = StartForm();
            // Hides the form, then runs ProcessParameters as a second start would.
            form.Hide();

            // Called on the form's own thread, so Invoke runs the method before returning.
            form.Invoke(new FormMain.ProcessParametersDelegate(form.ProcessParameters), "");

            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
        }

        [Fact]
        public void ClosingStopsEveryWatcherAndEndsItsThreads()
        {
            // A trailing separator makes the directory exist as the watcher expects to find it.
            Directory.CreateDirectory(At("src\\"));
            BackupFileNotification notification = new BackupFileNotification();
            try
            {
                // The watcher is started on "src" directly and then registered in the form, so
                // closing is what must stop it.
                notification.StartBackup(At("src"), At("T"), "_c", "doc", Module.GetBackupExceptFolder());
                FormMain form = StartForm();
                ((Hashtable)Get(form, "BACKUP_WATCH")).Add(notification, "C:");

                form.Close();

                // After Close, StopBackup must leave terminator set and events off, and each of
                // the three threads must end within 3 seconds.
                Assert.True(notification.terminator);
                Assert.False(notification.G_FILEWATCHER.EnableRaisingEvents);
                foreach (string thread in new[] { "createthread", "changethread", "renamethread" })
                {
                    Assert.True(((Thread)Get(notification, thread)).Join(3000), thread);
                }
            }
            finally
            {
                EndThreads(notification);
            }
        }

        [Fact]
        public void WatcherQueuesFilteredExtensionsAndSkipsTemporaryNames()
        {
            // Turns the office filters on, so the "doc"/"docx" and "txt" extensions are expected
            // to pass.
            SetUser("UseFilter MSOffice", "true");
            SetUser("UseFilter HANOffice", "true");
            string source = At("src");
            string watched = Directory.CreateDirectory(source + "\\").FullName;
            // a folder on the exception list ("\AppData" as it reads on Linux)
            string excluded = Directory.CreateDirectory(Path.Combine(watched, "u\\AppData")).FullName;
            BackupFileNotification notification = new BackupFileNotification();
            try
            {
                notification.StartBackup(source, At("T"), "_c", Module.GetBackupFilter(), Module.GetBackupExceptFolder());
                // A file inside the excluded folder must not be queued.
                File.WriteAllText(Path.Combine(excluded, "f.doc"), "f");
                // Names that start with "~", "{", "$", "!" or "#" are skipped. The ".exe", ".jpg"
                // and extensionless files are filtered out. "c.exe" renamed to "c2.docx" must be
                // queued through the rename.
                foreach (string name in new[] { "b.doc", "~b.doc", "{b.doc", "$b.doc", "!b.doc", "#b.doc", "c.exe", "d.jpg", "e.txt", "noext" })
                {
                    File.WriteAllText(Path.Combine(watched, name), name);
                }
                File.Move(Path.Combine(watched, "c.exe"), Path.Combine(watched, "c2.docx"));

                string[] expected = { "b.doc", "c2.docx", "e.txt" };
                string[] queued = new string[0];
                // Polls up to 50 × 200 ms = 10 s until the sorted list of distinct names matches.
                for (int i = 0; i < 50 && !queued.SequenceEqual(expected); i++)
                {
                    Thread.Sleep(200);
                    lock (notification.G_QUEUE)
                    {
                        // Distinct is needed because one file may be queued by both a create and a
                        // change event.
                        queued = notification.G_QUEUE.Cast<string>().Select(Path.GetFileName).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToArray();
                    }
                }
                Assert.Equal(expected, queued);
            }
            finally
            {
                EndThreads(notification);
                notification.StopBackup();
            }
        }

        [Fact]
        public void QueuedPathIsCopiedOncePerPassAndTheNextCopyKeepsTheFirstAsVersion()
        {
            // The drive as the tray passes it; here "C:" is a name in the current folder.
            string file = @"C:\docs\a.doc";
            string target = At("T");
            // The current copy goes under "#sync_c" and older versions under "#version_c", both
            // named with the Base64 of the name and of the extension.
            string stored = target + @"\#backupx\#sync\#sync_c\docs\" + B64("a") + "." + B64("doc");
            // Only '/' separates folders here, so the whole backslash path after "T" is one file
            // name in Dir, and this prefix matches that name.
            string versionPrefix = Path.GetFileName(target + @"\#backupx\#sync\#version_c\docs\" + B64("a") + "[");
            BackupFileNotification notification = new BackupFileNotification();
            try
            {
                FormMain form = StartForm();
                Set(form, "BACKUP_TARGET", target);
                ((Hashtable)Get(form, "BACKUP_WATCH")).Add(notification, "C:");
                File.WriteAllText(file, "first");
                // The same path is queued twice but copied once. The first copy empties the queue
                // and makes no version.
                notification.G_QUEUE.Enqueue(file);
                notification.G_QUEUE.Enqueue(file);

                Call(form, "timerBackup_Tick", null, EventArgs.Empty);

                Assert.Empty(notification.G_QUEUE);
                Assert.Equal("first", Decrypt(stored));
                Assert.Equal("5", File.ReadAllText(stored + ".inf"));
                Assert.DoesNotContain(Directory.GetFiles(Dir), f => Path.GetFileName(f).StartsWith(versionPrefix));

                // The content changes from 5 to 7 characters. The next tick overwrites the current
                // copy and keeps the old one as a version named "[" + 14 digits + "]." + Base64
                // extension, which still decrypts to "first" with a ".inf" of "5".
                File.WriteAllText(file, "second!");
                notification.G_QUEUE.Enqueue(file);
                Call(form, "timerBackup_Tick", null, EventArgs.Empty);

                Assert.Equal("second!", Decrypt(stored));
                string version = Directory.GetFiles(Dir).Single(f => Path.GetFileName(f).StartsWith(versionPrefix) && !f.EndsWith(".inf"));
                Assert.Matches(@"\[\d{14}\]\." + Regex.Escape(B64("doc")) + "$", version);
                Assert.Equal("first", Decrypt(version));
                Assert.Equal("5", File.ReadAllText(version + ".inf"));
            }
            finally
            {
                EndThreads(notification);
            }
        }

        [Fact]
        public void LogLineIsWrittenWithItsTimeOnlyWhenLoggingIsOn()
        {
            // With no logWrite setting, setLogLine writes nothing and returns false.
            AppLog logOff = new AppLog();
            Assert.False(logOff.setLogLine("not written"));

            SetUser("logWrite", "1");
            AppLog log = new AppLog();
            // init runs only after logWrite is set to "1", so it turns logging on.
            Call(log, "init");
            try
            {
                Assert.True(log.setLogLine("hello"));

                // The log path "c:\temp\log\" is a single file name inside Dir on this platform,
                // and the file name is the day plus "_PC.txt".
                string logFile = At(@"c:\temp\log\" + DateTime.Now.ToString("yyyyMMdd") + "_PC.txt");
                // FileShare.ReadWrite lets the test read the file while the log still holds it
                // open.
                using (StreamReader reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    // The line must be the time with milliseconds, a space and the text, followed
                    // by one line break.
                    Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} hello\r?\n$", reader.ReadToEnd());
                }
            }
            finally
            {
                log.setReLoad(false);
            }
        }
    }
}
