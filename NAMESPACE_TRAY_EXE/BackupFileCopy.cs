/*
 * Backs up one file into an encrypted mirror tree on the target drive and keeps earlier copies as
 * timestamped versions. The constructor builds the sync and version roots from the target drive
 * and the tAppend suffix. It then runs FileCopyProcess on a worker thread and pumps window
 * messages until that thread ends, so the caller blocks while the UI keeps repainting.
 * FileCopyProcess moves any existing backup into the version tree, lets CleanVersionData prune old
 * versions, then writes the new encrypted copy plus a .inf file holding the source length. Every
 * failure is swallowed, so the caller gets no result.
 */
using System;
using System.IO;

using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace NAMESPACE_TRAY_EXE
{
    public class BackupFileCopy
    {
        string G_SOURCE_DRIVE, G_TARGET_DRIVE;
        string G_TARGETSYNC, G_TARGETVER;
        string G_FILE;
        string G_TEMP_FILE;

        Thread G_THREAD;

        public BackupFileCopy(string tSourceDrive, string tTargetDrive, string tAppend, string tFile)
        {
            AppLog.Instance().setLogLine("BackupFileCopy Source:" + tSourceDrive + ", Target:" + tTargetDrive + ", Append:" + tAppend + ", File" + tFile);

            G_SOURCE_DRIVE = tSourceDrive;
            G_TARGET_DRIVE = tTargetDrive;

            G_FILE = tFile;
            
            // Example: with target E:, tAppend 1 and source D:, the file D:\docs\a.txt maps under
            // E:\#backupx\#sync\#sync1\docs, and its older copies go under
            // E:\#backupx\#sync\#version1\docs.
            G_TARGETSYNC = tTargetDrive + @"\#backupx\#sync\#sync" + tAppend;
            G_TARGETVER = tTargetDrive + @"\#backupx\#sync\#version" + tAppend;
            G_TEMP_FILE = tTargetDrive + @"\#backupx\#sync\#sync" + tAppend + @"\temp.tmp";

            G_THREAD = new Thread(new ThreadStart(FileCopyProcess));
            G_THREAD.Start();

            while (G_THREAD.IsAlive)
            {
                Application.DoEvents();
            }
        }

        void FileCopyProcess()
        {
            try
            {
                string sTargetPath = "";
                string sDirectory = "", sFileName = "", sName = "", sExtension = "";

                // String.Replace swaps every occurrence of the source drive text, not only the
                // leading one. The name and extension are then stored Base64-encoded.
                string sTargetTempFileName = G_FILE.Replace(G_SOURCE_DRIVE, G_TARGETSYNC);
                Module.SplitFullFileName(sTargetTempFileName, ref sDirectory, ref sFileName, ref sName, ref sExtension);
                sTargetPath = sDirectory + @"\" + ModuleCrypt.Base64Encoding(sName) + "." + ModuleCrypt.Base64Encoding(sExtension);

                if (File.Exists(sTargetPath) == true)
                {
                    string sVersionFileName = G_FILE.Replace(G_SOURCE_DRIVE, G_TARGETVER);
                    Module.SplitFullFileName(sVersionFileName, ref sDirectory, ref sFileName, ref sName, ref sExtension);
                    Module.CreateDirectory(sDirectory);

                    try
                    {
                        // The bracketed yyyyMMddHHmmss stamp sits between the encoded name and the
                        // encoded extension. Each version therefore gets its own file name that
                        // still matches CleanVersionData's name*.extension pattern.
                        string sMoveFilePath = sDirectory + @"\" + ModuleCrypt.Base64Encoding(sName) + DateTime.Now.ToString("[yyyyMMddHHmmss]") + "." + ModuleCrypt.Base64Encoding(sExtension);
                        File.Move(sTargetPath, sMoveFilePath);
                        File.Move(sTargetPath + ".inf", sMoveFilePath + ".inf");
                        AppLog.Instance().setLogLine("File move " + sTargetPath + " to " + sMoveFilePath);

                        if (Directory.Exists(sDirectory))
                        {
                            CleanVersionData(sDirectory, ModuleCrypt.Base64Encoding(sName), ModuleCrypt.Base64Encoding(sExtension));
                        }
                    }
                    catch
                    {
                    }
                }


                // Split again because the version branch overwrote sDirectory, sName and
                // sExtension with the version path.
                Module.SplitFullFileName(sTargetTempFileName, ref sDirectory, ref sFileName, ref sName, ref sExtension);

                Module.CreateDirectory(sDirectory);
                try
                {
                    sTargetPath = sDirectory + @"\" + ModuleCrypt.Base64Encoding(sName) + "." + ModuleCrypt.Base64Encoding(sExtension);
                    AppLog.Instance().setLogLine("File backup " + sTargetPath);

                    Module.DeleteFile(G_TEMP_FILE);
                    // The source is copied to the temp file first, and encryption reads that copy.
                    // The temp file is deleted before and after, so a leftover from an earlier run
                    // is not reused.
                    Module.CopyFile(G_FILE, G_TEMP_FILE, true);
                    ModuleCrypt.Base128EncryptFile(G_TEMP_FILE, sTargetPath, "password", 12345678);
                    Module.DeleteFile(G_TEMP_FILE);


                    FileInfo info = new FileInfo(G_FILE);
                    File.WriteAllText(sTargetPath + ".inf", info.Length.ToString());
                }
                catch
                { 
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps at most the count stored in the registry value Option VersionNumber. An empty
        /// value, or a parsed result of 999 (also the fallback passed to GetIntegerFromString),
        /// keeps all versions.
        /// </summary>
        void CleanVersionData(string sDirectory, string sFileName, string sFileExtension)
        {
            try
            {
                int nMaxVersionNumber = 0;

                string sVersion = Module.GetRegistryCurrentUser(@"Software\DrariLix\RansomShield", "Option VersionNumber");
                if (sVersion == null || sVersion.Trim().Equals(""))
                {
                    return;
                }

                nMaxVersionNumber = Module.GetIntegerFromString(sVersion, 999);
                if (nMaxVersionNumber == 999)
                {
                    return;
                }
                
                string[] Files = Directory.GetFiles(sDirectory, sFileName + "*." + sFileExtension);
                if (Files.Length <= nMaxVersionNumber)
                {
                    return;
                }
                // After the reverse, the loop deletes from the end back to index nMax and keeps
                // the first nMax entries. Example: with nMax 3 and files f1..f5, the reversed list
                // f5..f1 loses Files[4]=f1 and Files[3]=f2. When GetFiles lists names in ascending
                // order, the timestamp makes those the oldest; nMax 0 deletes all.
                Array.Reverse(Files);

                for (int nFileIndex = Files.Length; nFileIndex > nMaxVersionNumber; nFileIndex--)
                {
                    string sFile = Files[nFileIndex - 1];

                    File.Delete(sFile);
                    File.Delete(sFile + ".inf");
                }
            }
            catch
            { 
            }
        }
    }
}
