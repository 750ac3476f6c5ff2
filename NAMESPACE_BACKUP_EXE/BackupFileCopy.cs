/*
 * Copies one source file into a backup as an encrypted file whose name and extension are
 * Base64-encoded, and writes the source's byte length to a sidecar ".inf" file beside it. The
 * constructor does the whole job: it starts a worker thread on FileCopyProcess and pumps Windows
 * Forms messages until that thread ends, so the caller blocks but its windows still respond. The
 * worker stages a plain copy in a temp file on the target drive, encrypts it into the target, then
 * deletes the temp file.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NAMESPACE_BACKUP_EXE
{
public class BackupFileCopy
    {
        private string G_SOURCE_FILE = "";
        private string G_TARGET_FILE = "";
        private string G_TEMP_FILE = "";
        private Thread G_THREAD;

        public BackupFileCopy(string tTargetDrive, string tSourceFile, string tTargetFile)
        {
            this.G_SOURCE_FILE = tSourceFile;
            this.G_TARGET_FILE = tTargetFile;
            // The staging file has one fixed path per target drive, so every copy to that drive
            // reuses and then deletes the same temp.tmp.
            this.G_TEMP_FILE = tTargetDrive + @"\#backupx\#schedule\#drive\temp.tmp";

            this.G_THREAD = new Thread(new ThreadStart(this.FileCopyProcess));
            this.G_THREAD.Start();

            // DoEvents keeps the calling thread handling messages while it waits, instead of
            // blocking it outright with Join.
            while (G_THREAD.IsAlive)
            {
                Application.DoEvents();
            }
        }

        private void FileCopyProcess()
        {
            try
            {
                string vTargetPath = "";

                string vDirectory = "";
                string vFileName = "";
                string vName = "";
                string vExt = "";

                Module.SplitFileName(this.G_TARGET_FILE, ref vDirectory, ref vFileName, ref vName, ref vExt);

                vTargetPath = vDirectory + @"\" + ModuleCrypt.Base64Encoding(vName) + "." + ModuleCrypt.Base64Encoding(vExt);

                if (System.IO.File.Exists(vTargetPath))
                {
                    FileInfo vInfo = new FileInfo(this.G_SOURCE_FILE);

                    long vSourceFileSize = vInfo.Length;
                    // Change detection uses size only: the .inf file holds the source length from
                    // the last write, so equal lengths skip the copy entirely.
                    long vTargetFileSize = Module.GetFileSizeFromInfoFile(vTargetPath + ".inf");

                    if (vSourceFileSize != vTargetFileSize)
                    {
                        Module.DeleteFile(this.G_TEMP_FILE);
                        Module.CopyFile(this.G_SOURCE_FILE, this.G_TEMP_FILE, true);
                        ModuleCrypt.Base128EncryptFile(this.G_TEMP_FILE, vTargetPath, "password", 12345678);
                        Module.DeleteFile(this.G_TEMP_FILE);
                        System.IO.File.WriteAllText(vTargetPath + ".inf", vInfo.Length.ToString());
                    }
                }
                else
                {
                    try
                    {
                        Module.CopyFile(this.G_SOURCE_FILE, this.G_TEMP_FILE, true);
                    }
                    catch (System.Exception e)
                    {
                        Console.WriteLine(e.ToString());

                        // When staging fails, nothing is encrypted and no .inf is written, so the
                        // next run still finds no target and tries again.
                        return;
                    }

                    ModuleCrypt.Base128EncryptFile(this.G_TEMP_FILE, vTargetPath, "password", 12345678);

                    Module.DeleteFile(this.G_TEMP_FILE);

                    FileInfo vInfo = new FileInfo(this.G_SOURCE_FILE);
                    System.IO.File.WriteAllText(vTargetPath + ".inf", vInfo.Length.ToString());
                }
            }
            catch
            {

            }
        }
    }
}
