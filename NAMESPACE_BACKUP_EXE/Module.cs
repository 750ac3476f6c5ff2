/*
 * Keeps per-user registry settings and builds the extension filter that decides which files are
 * backed up, plus small file and parsing helpers. GetBackupFilter reads four extension lists and
 * their on/off switches through GetRegistryCurrentUser and normalizes each list with
 * GetCleanedFilter. It writes built-in defaults back through SetRegistryCurrentUser when a list is
 * empty, then joins the lists that are still enabled. Most helpers catch exceptions and return a
 * fallback (the input, "", -1, 0 or 12) instead of throwing, so callers must check results. All
 * members are static and share no state.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace NAMESPACE_BACKUP_EXE
{
    public static class Module
    {
	    //------------------------------------------------------------------
        // 준비 자료
        //------------------------------------------------------------------
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string pszSrc, int cchMax, int dwFlags);

        #region "info 관련"

        /// <summary>
        /// Shortens a path for display with the shell's PathCompactPathEx, which swaps middle
        /// segments for an ellipsis so the text fits in length characters. The cchMax argument is
        /// length + 1 because the native count includes the terminating null.
        /// </summary>
        public static string TruncatePath(string path, int length)
        {
            StringBuilder pszOut = new StringBuilder(260);

            try
            {
                // A path already within the limit is returned unchanged, and the native call runs
                // only when shortening is needed.
                if (path.Length > length)
                    PathCompactPathEx(pszOut, path, length + 1, 0);
                else
                    return path;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return path;
            }

            return pszOut.ToString();
        }

        /// <summary>
        /// Returns the enabled extensions as one string wrapped in semicolons, for example
        /// ";doc;docx;jpg;", so every entry, the first and last included, has a semicolon on both
        /// sides.
        /// </summary>
        public static string GetBackupFilter()
        {
            string filter;
            filter = "";

            string m_msoffice = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter MSOffice");
            string m_haoffice = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter HANOffice");
            string m_image = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Image");
            string m_append = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Append");

            // Trimming and cleaning come first, so a stored value made only of spaces and
            // semicolons counts as empty and gets the default below.
            m_msoffice = GetCleanedFilter(m_msoffice.Trim());
            m_haoffice = GetCleanedFilter(m_haoffice.Trim());
            m_image = GetCleanedFilter(m_image.Trim());
            m_append = GetCleanedFilter(m_append.Trim());

            // An empty list is refilled with its default and written back, so the registry holds
            // the defaults after the first call. The append list has no default and stays empty.
            if (m_msoffice == "") {
                m_msoffice = "doc;docx;ppt;pptx;xls;xlsx;";
                SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter MSOffice", m_msoffice);
            }
            if (m_haoffice == "") {
                m_haoffice = "hwp;pdf;txt;";
                SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter HANOffice", m_haoffice);
            }
            if (m_image == "") {
                m_image = "jpg;jpeg;png;bmp;psd;";
                SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Image", m_image);
            }

            // Only the exact text "false" turns a category off. A missing switch reads as "" and
            // leaves the list in use.
            if (GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "UseFilter MSOffice") == "false")
                m_msoffice = "";

            if (GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "UseFilter HANOffice") == "false")
                m_haoffice = "";

            if (GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "UseFilter Image") == "false")
                m_image = "";

            if (GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "UseFilter Append") == "false")
                m_append = "";

            // Disabled parts leave doubled separators that the cleanup collapses. For example,
            // "doc;docx" + ";" + "" + ";" + "jpg" + ";" + "" gives "doc;docx;;jpg;", which cleans
            // to "doc;docx;jpg" and returns ";doc;docx;jpg;". If every part is empty, the result
            // is ";;".
            filter = ";" + GetCleanedFilter(m_msoffice + ";" + m_haoffice + ";" + m_image + ";" + m_append) + ";";

            return filter;
        }

        /// <summary>
        /// Builds a new array on each call, so a caller can change it without affecting later
        /// calls. Every entry but ".tmp" begins with a backslash.
        /// </summary>
        public static string[] GetBackupExceptFolder()
        {
            //\HNC\퍼펙트Update 업데이트 파일 시간이 제멋대로다

            string[] str_exceptfolder;
            str_exceptfolder = new string[] {
									   "\\$Recycle.Bin", "\\RECYCLER", "\\Windows"
									  ,"\\AppData", "\\ProgramData", "\\Program Files", "\\Program Files (x86)"
									  ,"\\#backup", "\\#datacare"
									  ,"\\System Volume Information", "\\Recovery", "\\android-sdk-windows"
									  ,"\\Temporary Internet Files", "\\HNC", "\\MSOCache", "\\History"
									  ,".tmp", "\\TEMP", "\\tmp"
									  
										};
            return str_exceptfolder;
        }

        #endregion



        #region "레지스트리 관련 함수들"

        /// <summary>
        /// CreateSubKey creates the key if it is absent, so even a read can add an empty key under
        /// HKEY_CURRENT_USER. A missing value makes GetValue return null and ToString throw, and
        /// the catch turns that into "". Errors from opening the key fall outside the try and reach
        /// the caller.
        /// </summary>
        public static string GetRegistryCurrentUser(string oKey, string oName)
        {
            string ret = "";

            using (RegistryKey rk1 = Registry.CurrentUser.CreateSubKey(oKey))
            {
                try
                {
                    ret = rk1.GetValue(oName).ToString();
                }
                catch
                {
                }
            }

            return ret.Trim();
        }

        /// <summary>
        /// Failures from SetValue are ignored, so the caller gets no sign that a write failed.
        /// Errors from opening the key still propagate.
        /// </summary>
        public static void SetRegistryCurrentUser(string oKey, string oName, string oValue)
        {
            using (RegistryKey rk1 = Registry.CurrentUser.CreateSubKey(oKey))
            {
                try
                {
                    rk1.SetValue(oName, oValue);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes spaces beside separators, collapses repeated separators, then drops one leading
        /// and one trailing semicolon. For example, ";doc ; ;xls;" becomes ";doc;;xls;", then
        /// ";doc;xls;", then "doc;xls". Spaces inside an entry are kept.
        /// </summary>
        public static string GetCleanedFilter(string oFilter)
        {
            try
            {
                // Each Replace makes a single pass, so the loop repeats until none are left. For
                // example, "a  ;" needs two passes to become "a;".
                while (oFilter.IndexOf(" ;") >= 0)
                {
                    oFilter = oFilter.Replace(" ;", ";");
                }

                while (oFilter.IndexOf("; ") >= 0)
                {
                    oFilter = oFilter.Replace("; ", ";");
                }

                while (oFilter.IndexOf(";;") >= 0)
                {
                    oFilter = oFilter.Replace(";;", ";");
                }

                // On an empty string Substring throws, and the catch returns the text as it
                // stands, so "" and ";" both come back as "".
                if (oFilter.Substring(0, 1) == ";")
                {
                    oFilter = oFilter.Substring(1);
                }

                if (oFilter.Substring(oFilter.Length - 1, 1) == ";")
                {
                    oFilter = oFilter.Substring(0, oFilter.Length - 1);
                }
            }
            catch
            {
            }

            return oFilter;
        }

        


        #endregion



        #region "from to 숫자 변환 함수들"

        /// <summary>
        /// Parses with Convert.ToInt16, so only -32768 to 32767 succeed. Unparsable or out-of-range
        /// text gives 12, while a null string gives 0, as Convert returns for null.
        /// </summary>
        public static int GetIntegerFromString(string oNumber)
        {
            int oRet = 12;
            try { oRet = Convert.ToInt16(oNumber); }
            catch { }
            return oRet;
        }

        /// <summary>
        /// Unparsable or out-of-range text gives 0, and so does null.
        /// </summary>
        public static Int64 GetLongFromString(string oNumber)
        {
            Int64 oRet = 0;
            try { oRet = Convert.ToInt64(oNumber); }
            catch { }
            return oRet;
        }

        /// <summary>
        /// Returns the integer on the file's first line. It returns -1 when the file is missing,
        /// when it is empty (ReadLine gives null, so Trim throws) or when the line is not a number.
        /// </summary>
        public static long GetFileSizeFromInfoFile(string oFIle)
        {
            Int64 oRet = -1;


            if (!File.Exists(oFIle)) return oRet;

            try
            {
                using (TextReader oInfo = new StreamReader(oFIle))
                {
                    string oLine = oInfo.ReadLine().Trim();

                    oRet = Convert.ToInt64(oLine);
                }
            }
            catch
            {
            }

            return oRet;
        }

        #endregion



        #region "full path를 분할 시키는 함수"

        /// <summary>
        /// Returns 0 on success and -1 on any failure. Clearing an existing target's attributes
        /// lets File.Copy overwrite a read-only target. With oReplace false, an existing target
        /// still makes the copy fail.
        /// </summary>
        public static int CopyFile(string oSrcPath, string oTarPath, bool oReplace)
        {
            int retStatus = -1;

            try
            {
                if (File.Exists(oTarPath))
                {
                    File.SetAttributes(oTarPath, FileAttributes.Normal);
                }

                File.Copy(oSrcPath, oTarPath, oReplace);
                retStatus = 0;
            }
            catch { }

            return retStatus;
        }

        /// <summary>
        /// Returns 0 only when the file existed and was deleted, so a missing file gives -1 just
        /// like an error. Attributes are cleared because File.Delete refuses read-only files.
        /// </summary>
        public static int DeleteFile(string ofile)
        {
            int retStatus = -1;

            try
            {
                if (File.Exists(ofile))
                {
                    File.SetAttributes(ofile, FileAttributes.Normal);
                    File.Delete(ofile);
                    retStatus = 0;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return retStatus;
        }

        /// <summary>
        /// Splits at the last backslash and then at the last dot of the name. For example,
        /// "C:\data\report.v2.docx" gives directory "C:\data", name "report.v2.docx", first
        /// "report.v2" and last "docx". A path with no backslash makes Substring throw, and the
        /// catch returns every part empty.
        /// </summary>
        public static void SplitFileName(string oPath, ref string oDirectory, ref string oFileName, ref string oFileFirstName, ref string oFileLastName)
        {
            int tPosition;
            

            string tDirectory = "";
            string tFileName = "";
            string tFileFirstName = "";
            string tFileLastName = "";

            try
            {
                tPosition = oPath.LastIndexOf('\\');

                tDirectory = oPath.Substring(0, tPosition);
                tFileName = oPath.Substring(tPosition + 1);

                tPosition = tFileName.LastIndexOf('.');

                if (tPosition == -1)
                {
                    tFileFirstName = tFileName;
                    tFileLastName = "";
                }
                else
                {
                    tFileFirstName = tFileName.Substring(0, tPosition);
                    tFileLastName = tFileName.Substring(tPosition + 1);
                }

                oDirectory = tDirectory;
                oFileName = tFileName;

                oFileFirstName = tFileFirstName;
                oFileLastName = tFileLastName;
            }
            catch
            {
                oDirectory = "";
                oFileName = tFileName;

                oFileFirstName = "";
                oFileLastName = "";
            }
        }

        #endregion
    }
}
