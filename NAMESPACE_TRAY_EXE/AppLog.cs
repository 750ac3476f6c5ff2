/*
 * Writes timestamped lines to a per-day text file through one shared AppLog instance. Instance
 * creates that instance on first use. Its init opens the file only when the current-user registry
 * value logWrite is "1"; otherwise there is no writer, and setLogLine just returns false. The same
 * StreamWriter is also handed to a Debug trace listener, so Debug output lands in the same file.
 * setReLoad can later close that writer and either open a separate _viewer file or turn output
 * off.
 */
using System.IO;
using System.Diagnostics;

using System.Text;
using System;
using NAMESPACE_TRAY_EXE;
using System.Security.Cryptography;

namespace NAMESPACE_TRAY_EXE
{
    public class AppLog
    {
        private string strLogPath = "";
        private string strLogFile = "";
        private static AppLog _this;
        private static readonly object _lock = new object();
        /// <summary>
        /// Shared by setLogLine, setReLoad and the finalizer; it is null while logging is off.
        /// </summary>
        private StreamWriter m_writer;

        public AppLog()
        {

        }

        /// <summary>
        /// Closes the file when the instance is collected. Errors are ignored because nothing here
        /// could report them.
        /// </summary>
        ~AppLog()
        {
            try
            {
                if (m_writer != null)
                {
                    m_writer.Close();
                    m_writer = null;
                }
            }
            catch
            { }
        }

        public static AppLog Instance()
        {
            // Worker threads log too, so only one of them may make the first instance.
            lock (_lock)
            {
                if (_this == null)
                {
                    _this = new AppLog();
                    _this.init();
                }
            }

            return _this;
        }

        /// <summary>
        /// Closes any open writer and removes every Debug listener. With true it then opens today's
        /// _viewer.txt in UTF-8 and attaches it; with false it leaves Debug with no listeners.
        /// Returns false if any step throws, for example when the folder can't be created.
        /// </summary>
        public bool setReLoad(bool bFlag)
        {
            bool bRes = true;
            try
            {
                try
                {
                    if (m_writer != null)
                    {
                        m_writer.Close();
                        m_writer = null;
                        Debug.Listeners.Clear();
                    }
                }
                catch
                { }


                if (bFlag)
                {
                    strLogPath = @"c:\temp\log";
                    strLogFile = getDate() + "_viewer.txt";

                    if (!System.IO.Directory.Exists(strLogPath))
                    {
                        System.IO.Directory.CreateDirectory(strLogPath);
                    }

                    m_writer = new StreamWriter(System.IO.File.Open(strLogPath + "\\" + strLogFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8);
                    TextWriterTraceListener l = new TextWriterTraceListener(m_writer);
                    Debug.Listeners.Add(l);
                }
                else
                {
                    Debug.Listeners.Clear();

                }
            }
            catch
            {
                bRes = false;
            }

            return bRes;
        }

        private void init()
        {
            string strKey;

            strKey = Module.GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "logWrite");
            if (strKey == "1")
            {
                strLogPath = @"c:\temp\log";
                strLogFile = getDate() + "_PC.txt";

                if (!System.IO.Directory.Exists(strLogPath))
                {
                    System.IO.Directory.CreateDirectory(strLogPath);
                }

                // FileMode.Append keeps earlier lines from the same day, and FileShare.ReadWrite
                // lets other readers and writers open the file meanwhile.
                m_writer = new StreamWriter(System.IO.File.Open(strLogPath + "\\" + strLogFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                TextWriterTraceListener l = new TextWriterTraceListener(m_writer);
                Debug.Listeners.Add(l);
            }
        }

        /// <summary>
        /// Gives the yyyyMMdd part of the file name. The name is picked once when the file is
        /// opened, so a run that passes midnight keeps writing to the earlier day's file.
        /// </summary>
        private string getDate()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        private string getDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        public bool setLogLine(string strMessage)
        {
            bool bRes = true;
            try
            {
                // The lock keeps lines from different threads from interleaving, and Flush puts
                // each line on disk at once. With no writer, the null access is caught and false
                // is returned.
                lock (this)
                {
                    m_writer.WriteLine(getDateTime() + " " + strMessage);
                    m_writer.Flush();
                }
            }
            catch
            {
                bRes = false;
            }
            return bRes;
        }
    }
}
