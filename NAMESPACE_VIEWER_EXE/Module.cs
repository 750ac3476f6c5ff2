/*
 * Helpers for a backup viewer, kept in one static class. Drive helpers pick the system drive and a
 * target drive; the target is cached under a current-user registry key and found again by scanning
 * fixed drives when missing. The filter helpers read extension lists from the same key, clean
 * them, and write back defaults for empty ones. Path helpers split names at the last backslash and
 * dot, and the decoding helpers pass the parts to ModuleCrypt.Base64Decoding. Nearly every method
 * catches its own exceptions and returns a fallback value such as "NONE", "", -1 or false.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;

namespace NAMESPACE_VIEWER_EXE
{
	public static class Module
	{
		/// <summary>
		/// Only DeleteEmptyDirs changes this here, and nothing here resets it, so a caller that
		/// wants a per-run count must set it to zero first.
		/// </summary>
		public static int totalNum;

		public static void PreviewFile(string oFileName)
		{
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = oFileName;
				process.StartInfo.CreateNoWindow = true;
				// Shell execution opens the file with the application associated with its type;
				// any failure is swallowed.
				process.StartInfo.UseShellExecute = true;
				process.Start();
			}
			catch
			{
			}
		}

		public static string GetSourceFolder()
		{
			try
			{
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
				// Keeps the drive part of the system folder, e.g. "C:\Windows\system32" gives
				// "C:".
				return folderPath.Substring(0, 2);
			}
			catch
			{
				return "NONE";
			}
		}

		public static string GetTargetFolder()
		{
			string oTargetDrive = "NONE";
			string strVolumeLabel = "NONE";
			try
			{
				using RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey("Software");
				using RegistryKey registryKey = softwareKey.CreateSubKey("DrariLix\\RansomShield");
				// CreateSubKey above creates the keys if they are absent, so a first run reads the
				// "NONE" default and goes on to scan.
				oTargetDrive = registryKey.GetValue("Target Drive", "NONE").ToString().Trim();
				if (oTargetDrive.Equals("NONE"))
				{
					string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
					string strSystemDrive = folderPath.Substring(0, 2);
					DriveInfo[] drives = DriveInfo.GetDrives();
					foreach (DriveInfo driveInfo in drives)
					{
						// Reading a label can throw on a drive that isn't ready; strVolumeLabel then
						// keeps the previous drive's label.
						try
						{
							strVolumeLabel = driveInfo.VolumeLabel.Trim();
						}
						catch
						{
						}
						// A drive qualifies only if it is fixed, is not the system drive and does
						// not carry the excluded recovery label; the first one found wins.
						if (string.Compare(strVolumeLabel, "HP_RECOVERY", ignoreCase: true) != 0 && driveInfo.Name.Substring(0, 2) != strSystemDrive && driveInfo.DriveType == DriveType.Fixed)
						{
							oTargetDrive = driveInfo.Name.Substring(0, 2);
							try
							{
								// Reading free space throws on a drive that is not ready, which
								// turns the choice back into "NONE".
								_ = driveInfo.TotalFreeSpace;
							}
							catch
							{
								oTargetDrive = "NONE";
							}
							// "NONE" is stored as well, and because a stored "NONE" triggers the
							// scan again, the next call retries; if no drive qualifies, nothing is
							// written.
							registryKey.SetValue("Target Drive", oTargetDrive);
							return oTargetDrive;
						}
					}
				}
			}
			catch
			{
				oTargetDrive = "NONE";
			}
			return oTargetDrive;
		}

		public static string GetBackupFilter()
		{
			string m_msoffice = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter MSOffice");
			string m_haoffice = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter HANOffice");
			string m_image = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Image");
			string m_append = GetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Append");
			m_msoffice = GetCleanedFilter(m_msoffice.Trim());
			m_haoffice = GetCleanedFilter(m_haoffice.Trim());
			m_image = GetCleanedFilter(m_image.Trim());
			m_append = GetCleanedFilter(m_append.Trim());
			// Only the three built-in categories get defaults; the append list may stay empty. The
			// defaults are written with a trailing ';' and are not cleaned on this call, so the
			// first result can contain ";;" runs that later calls strip.
			if (m_msoffice == "")
			{
				m_msoffice = "doc;docx;ppt;pptx;xls;xlsx;";
				SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter MSOffice", m_msoffice);
			}
			if (m_haoffice == "")
			{
				m_haoffice = "hwp;show;cell;";
				SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter HANOffice", m_haoffice);
			}
			if (m_image == "")
			{
				m_image = "jpg;bmp;pcx;tga;tif;";
				SetRegistryCurrentUser("Software\\DrariLix\\RansomShield", "Filter Image", m_image);
			}
			return m_msoffice + ";" + m_haoffice + ";" + m_image + ";" + m_append;
		}

		public static string[] GetBackupExceptFolder()
		{
			// A new array is built on each call, so callers may change it freely.
			return new string[]
			{
				"\\$Recycle.Bin",
				"\\RECYCLER",
				"\\Windows",
				"\\AppData",
				"\\ProgramData",
				"\\Program Files",
				"\\Program Files (x86)",
				"\\#backup",
				"\\#datacare",
				"\\System Volume Information",
				"\\Recovery",
				"\\android-sdk-windows",
				"Temporary Internet Files",
				"\\HNC",
				"\\MSOCache",
				"\\History",
				".tmp",
				"\\TEMP",
				"\\tmp"
			};
		}

		public static string GetRegistryCurrentUser(string oKey, string oName)
		{
			string text = "";
			using RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(oKey);
			try
			{
				// A missing value makes GetValue return null, and ToString then throws; the catch
				// leaves text as "".
				text = registryKey.GetValue(oName).ToString();
			}
			catch
			{
			}
			return text.Trim();
		}

		public static void SetRegistryCurrentUser(string oKey, string oName, string oValue)
		{
			using RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(oKey);
			try
			{
				registryKey.SetValue(oName, oValue);
			}
			catch
			{
			}
		}

		public static int GetIntegerFromString(string oNumber, int oDefault)
		{
			int result = oDefault;
			try
			{
				// Int16 limits the range: "40000" or "abc" returns oDefault, while a null string
				// converts to 0.
				return Convert.ToInt16(oNumber);
			}
			catch
			{
			}
			return result;
		}

		public static string GetCleanedFilter(string oFilter)
		{
			try
			{
				// Traced on "doc ; ;xls;": the first loop gives "doc;;xls;", the third gives
				// "doc;xls;", and the end trim gives "doc;xls".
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
				// On "" this Substring throws and the catch returns "". A lone ";" becomes ""
				// here, and the next Substring throws, so it also returns "".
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

		/// <summary>
		/// Works depth-first so children go first. Delete fails on a non-empty directory, which is
		/// then left in place, as is a directory that cannot be listed. totalNum counts every
		/// directory removed, including dir itself.
		/// </summary>
		public static void DeleteEmptyDirs(DirectoryInfo dir)
		{
			// Starting with an empty array lets the loop below run over nothing when listing
			// fails.
			DirectoryInfo[] directories = new DirectoryInfo[0];
			try
			{
				directories = dir.GetDirectories();
			}
			catch
			{
			}
			foreach (DirectoryInfo subDir in directories)
			{
				DeleteEmptyDirs(subDir);
			}
			try
			{
				dir.Delete();
				totalNum++;
			}
			catch
			{
			}
		}

		public static bool CreateDirectory(string oPath)
		{
			bool result = false;
			try
			{
				Directory.CreateDirectory(oPath);
			}
			catch
			{
			}
			try
			{
				// Success is judged by existence, not by the create call, so a folder that already
				// existed also returns true.
				if (Directory.Exists(oPath))
				{
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}

		public static void DeleteDirectory(string oPath)
		{
			try
			{
				// Recursive delete removes files and subfolders; a missing path or locked file
				// ends in the swallowed exception.
				Directory.Delete(oPath, recursive: true);
			}
			catch
			{
			}
		}

		public static void CheckDeleteDirectory(string oPath)
		{
			bool tExist = false;
			try
			{
				// If the existence check itself throws, tExist stays false and nothing is deleted.
				tExist = Directory.Exists(oPath);
			}
			catch
			{
			}
			if (!tExist)
			{
				return;
			}
			try
			{
				Directory.Delete(oPath, recursive: true);
			}
			catch
			{
			}
		}

		public static int DeleteFile(string oPath)
		{
			int result = -1;
			try
			{
				// File.Delete does not throw for a missing file in an existing folder, so that
				// case also returns 0.
				File.Delete(oPath);
				result = 0;
			}
			catch
			{
			}
			return result;
		}

		public static long GetFileSizeFromInfoFile(string oFIle)
		{
			long result = -1L;
			if (!File.Exists(oFIle))
			{
				return -1L;
			}
			try
			{
				using TextReader textReader = new StreamReader(oFIle);
				// An empty file makes ReadLine return null, and the resulting exception leaves -1,
				// as does a first line that is not a whole number.
				string oLine = textReader.ReadLine().Trim();
				result = Convert.ToInt64(oLine);
			}
			catch
			{
			}
			return result;
		}

		public static string FileNameDecoding(string oPath)
		{
			string result = "";
			string oDirectory = "";
			string oFileName = "";
			string oFileFirstName = "";
			string oFileLastName = "";
			try
			{
				SplitFullFileName(oPath, ref oDirectory, ref oFileName, ref oFileFirstName, ref oFileLastName);
				// Stem and extension are decoded separately, e.g. "dir\YWJj.dHh0" gives "abc.txt".
				// A part that fails to decode comes back as "*", not as an exception.
				result = ModuleCrypt.Base64Decoding(oFileFirstName) + "." + ModuleCrypt.Base64Decoding(oFileLastName);
			}
			catch
			{
			}
			return result;
		}

		public static string FileNameDecodingVersion(string oPath)
		{
			string result = "";
			string oDirectory = "";
			string oFileName = "";
			string oFileFirstName = "";
			string oFileLastName = "";
			try
			{
				SplitFullFileName(oPath, ref oDirectory, ref oFileName, ref oFileFirstName, ref oFileLastName);
				// The last 16 characters of the stem, the length of the bracketed template, are
				// dropped before decoding. A stem shorter than that makes Substring throw, and ""
				// is returned.
				string base64Name = oFileFirstName.Substring(0, oFileFirstName.Length - "[20150407104059]".Length);
				result = ModuleCrypt.Base64Decoding(base64Name) + "." + ModuleCrypt.Base64Decoding(oFileLastName);
			}
			catch
			{
			}
			return result;
		}

		public static void SplitFullFileName(string oPath, ref string oDirectory, ref string oFileName, ref string oFileFirstName, ref string oFileLastName)
		{
			string tDirectory = "";
			string tFileName = "";
			string tFileFirstName = "";
			string tFileLastName = "";
			try
			{
				// Example "C:\a\b.tar.gz" gives directory "C:\a", name "b.tar.gz", first name
				// "b.tar" and last name "gz"; with no backslash the directory is "".
				int tPosition = oPath.LastIndexOf('\\');
				tDirectory = ((tPosition == -1) ? "" : oPath.Substring(0, tPosition));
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
				// The ref arguments are always overwritten. On a null path tFileName is still "",
				// so every output becomes "".
				oDirectory = "";
				oFileName = tFileName;
				oFileFirstName = "";
				oFileLastName = "";
			}
		}

		public static void SplitFileName(string oFileName, ref string oFileFirstName, ref string oFileLastName)
		{
			try
			{
				// Splits at the last dot only, so "a.b.c" gives "a.b" and "c"; a name with no dot
				// keeps an empty extension.
				int tPosition = oFileName.LastIndexOf('.');
				string tFileFirstName;
				string tFileLastName;
				if (tPosition == -1)
				{
					tFileFirstName = oFileName;
					tFileLastName = "";
				}
				else
				{
					tFileFirstName = oFileName.Substring(0, tPosition);
					tFileLastName = oFileName.Substring(tPosition + 1);
				}
				oFileFirstName = tFileFirstName;
				oFileLastName = tFileLastName;
			}
			catch
			{
				oFileFirstName = "";
				oFileLastName = "";
			}
		}
	}
}
