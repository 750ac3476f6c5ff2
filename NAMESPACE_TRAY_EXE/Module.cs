/*
 * Shared helpers for a tray app that backs up files. Three groups of work live here: turning
 * registry switches into an extension filter, handling files, folders and free disk space, and
 * hiding and denying access to a folder. GetBackupFilter reads and writes per-user registry values
 * through GetRegistryCurrentUser and SetRegistryCurrentUser. It then normalises the joined list
 * with GetCleanedFilter. Lock and UnLock undo each other, in reverse order. DeleteEmptyDirs counts
 * its deletions in the shared totalNum.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Management;

namespace NAMESPACE_TRAY_EXE
{
	/// <summary>
	/// 공용 함수 정의
	/// </summary>
	public static class Module
	{
		/// <summary>
		/// Running count of folders removed by DeleteEmptyDirs; nothing here resets it, so it keeps
		/// adding up across calls.
		/// </summary>
		public static int totalNum = 0;
		/// <summary>
		/// Each of the three "UseFilter" flags must read exactly "true" after trimming; any other
		/// text, or a missing value, turns that group off. Example: MS Office on, the others off,
		/// append "zip; 7z" gives ";doc;docx;ppt;pptx;xls;xlsx;;;;;zip; 7z", which is cleaned to
		/// "doc;docx;ppt;pptx;xls;xlsx;zip;7z". With everything off and nothing appended the result
		/// is "".
		/// </summary>
		public static string GetBackupFilter()
		{
			string tFilter = "";
			string oFilter1, oFilter2, oFilter3, oFilter4;
			oFilter1 = GetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "UseFilter MSOffice");
			oFilter2 = GetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "UseFilter HANOffice");
			oFilter3 = GetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "UseFilter Image");
			oFilter4 = GetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "Filter Append");
			
			//MS Office
			if (oFilter1 == "true")
			{
				oFilter1 = "doc;docx;ppt;pptx;xls;xlsx;";
				// The fixed list is written back under "Filter MSOffice"; a disabled group leaves
				// its old stored list as it was.
				SetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "Filter MSOffice", oFilter1);
			}
			else
			{
				oFilter1 = "";
			}
			//한컴문서
			if (oFilter2 == "true")
			{
				oFilter2 = "hwp;pdf;txt;";
				SetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "Filter HANOffice", oFilter2);
			}
			else
			{
				oFilter2 = "";
			}
			//이미지 파일
			if (oFilter3 == "true")
			{
				oFilter3 = "jpg;jpeg;png;bmp;psd;";
				SetRegistryCurrentUser(@"Software\DrariLix\Ransomshield", "Filter Image", oFilter3);
			}
			else
			{
				oFilter3 = "";
			}
			
			tFilter = ";" + oFilter1 + ";" + oFilter2 + ";" + oFilter3 + ";" + oFilter4;
			tFilter = GetCleanedFilter(tFilter.Trim());
			
			return tFilter;
		}
		
		/// <summary>
		/// Puts ';' at both ends so a caller can match one extension as ";ext;". Example:
		/// "doc;docx" and " hwp;" give ";doc;docx;hwp;"; two empty inputs give ";;".
		/// </summary>
		public static string AddRansomwareFilter(string oFilter1, string oFilter2)
		{
			string tFilter = oFilter1 + ";" + oFilter2;
			tFilter = ";" + GetCleanedFilter(tFilter.Trim()) + ";";
			return tFilter;
		}
		
		/// <summary>
		/// Most entries start with a backslash; ".tmp" does not.
		/// </summary>
		public static string[] GetBackupExceptFolder()
		{
			string[] tArray = {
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
				"\\Temporary Internet Files",
				"\\HNC",
				"\\MSOCache",
				"\\History",
				".tmp",
				"\\TEMP",
				"\\tmp"
			};
			return tArray;
		}
		
		/// <summary>
		/// CreateSubKey creates the key when it is missing. A missing value makes GetValue return
		/// null, so ToString throws, and the catch leaves "" as the result.
		/// </summary>
		public static string GetRegistryCurrentUser(string oKey, string oName)
		{
			string tData = "";
			using (RegistryKey oKeyObj = Registry.CurrentUser.CreateSubKey(oKey))
			{
				try
				{
					tData = oKeyObj.GetValue(oName).ToString();
				}
				catch
				{
					//just pass
				}
			}
			return tData.Trim();
		}
		
		public static void SetRegistryCurrentUser(string oKey, string oName, string oValue)
		{
			using (RegistryKey oKeyObj = Registry.CurrentUser.CreateSubKey(oKey))
			{
				try
				{
					oKeyObj.SetValue(oName, oValue);
				}
				catch
				{
					//just pass
				}
			}
		}
		
		/// <summary>
		/// The key is opened with CreateSubKey, so it is created even when only a value is being
		/// deleted. Deleting a value that does not exist throws, and that error is ignored.
		/// </summary>
		public static void DeleteRegistryValue(string oKey, string oName)
		{
			using (RegistryKey oKeyObj = Registry.CurrentUser.CreateSubKey(oKey))
			{
				try
				{
					oKeyObj.DeleteValue(oName);
				}
				catch
				{
					//just pass
				}
			}
		}
		
		public static int GetIntegerFromString(string oNumber, int oDefault)
		{
			int tNumber = oDefault;
			try
			{
				// Text that is not a number, or is outside the int range, returns the default.
				tNumber = Convert.ToInt32(oNumber);
			}
			catch
			{
				//just pass
			}
			return tNumber;
		}
		
		/// <summary>
		/// Strips spaces next to separators, collapses repeated ';', and then removes one leading
		/// and one trailing ';'. Empty input makes Substring throw, which is caught, and the input
		/// comes back unchanged. ";;;;" collapses to ";", loses its lead and becomes "". The
		/// trailing check then throws on the empty string, so "" is returned.
		/// </summary>
		public static string GetCleanedFilter(string oFilter)
		{
			try
			{
				while (oFilter.IndexOf(" ;") >= 0)
					oFilter = oFilter.Replace(" ;", ";");
				while (oFilter.IndexOf("; ") >= 0)
					oFilter = oFilter.Replace("; ", ";");
				while (oFilter.IndexOf(";;") >= 0)
					oFilter = oFilter.Replace(";;", ";");
				if (oFilter.Substring(0, 1) == ";")
					oFilter = oFilter.Substring(1);
				if (oFilter.Substring(oFilter.Length - 1, 1) == ";")
					oFilter = oFilter.Substring(0, oFilter.Length - 1);
			}
			catch
			{
				//just pass
			}
			return oFilter;
		}
		/// <summary>
		/// Children are handled before their parent, so a folder whose subfolders were all removed
		/// is itself empty by the time it is tried. Delete without recursion fails on a non-empty
		/// folder, so only empty ones go, and each one counts toward totalNum.
		/// </summary>
		public static void DeleteEmptyDirs(DirectoryInfo dir)
		{
			foreach (var d in dir.GetDirectories())
			{
				
				DeleteEmptyDirs(d);
				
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
		
		public static void DeleteDirectory(string oPath)
		{
			bool tExist = false;
			
			try
			{
				tExist = Directory.Exists(oPath);
			}
			catch
			{
				//just pass
			}
			if (!tExist)
				return;
			
			try
			{
				Directory.Delete(oPath, true);
			}
			catch
			{
				//just pass
			}
		}
		
		public static void CreateDirectory(string oPath)
		{
			try
			{
				Directory.CreateDirectory(oPath);
			}
			catch
			{
				//just pass
			}
		}
		
		/// <summary>
		/// Example: "C:\a\b.tar.gz" gives directory "C:\a", file "b.tar.gz", first name "b.tar" and
		/// last name "gz". The ref outputs are only written at the end. On an exception, such as a
		/// null path, they become "" (tFileName is still "" then).
		/// </summary>
		public static void SplitFullFileName(string oPath, ref string oDirectory, ref string oFileName, ref string oFileFirstName, ref string oFileLastName)
		{
			int tPosition;
			string tDirectory = "";
			string tFileName = "";
			string tFileFirstName = "";
			string tFileLastName = "";
			
			try
			{
				tPosition = oPath.LastIndexOf('\\');
				// If there is no '\\', tPosition is -1: the directory is empty and the whole
				// path is the file name.
				tDirectory = oPath.Substring(0, Math.Max(tPosition, 0));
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
		
		/// <summary>
		/// Returns 0 on success and -1 on any failure.
		/// </summary>
		public static int CopyFile(string oSrcPath, string oTarPath, bool oReplace)
		{
			int tResult = -1; //fail
			
			try
			{
				if (File.Exists(oTarPath))
				{
					// A read-only target would make an overwriting copy fail, so its attributes
					// are reset first. This also happens when oReplace is false, and then the copy
					// still fails.
					File.SetAttributes(oTarPath, FileAttributes.Normal);
				}
				
				File.Copy(oSrcPath, oTarPath, oReplace);
				tResult = 0; //success
			}
			catch
			{
			}
			
			return tResult;
		}
		
		/// <summary>
		/// Returns -1 when the file is missing as well as when deletion fails.
		/// </summary>
		public static int DeleteFile(string ofile)
		{
			int tResult = -1;
			try
			{
				if (File.Exists(ofile))
				{
					File.SetAttributes(ofile, FileAttributes.Normal);
					File.Delete(ofile);
					tResult = 0;
				}
			}
			catch (Exception tExp)
			{
				Console.WriteLine(tExp.ToString());
			}
			
			return tResult;
		}
		
		/// <summary>
		/// True only when "#backupx" exists at that root afterwards and the drive has at least 5
		/// GiB free. For example, 5,368,709,120 free bytes give exactly 5.0.
		/// </summary>
		public static bool CHECK_CREATE_FOLDER(string tTargetDrive)
		{
			bool tResult = false;

			try
			{
				Directory.CreateDirectory(tTargetDrive + "\\#backupx");
			}
			catch
			{
			}
			if (Directory.Exists(tTargetDrive + "\\#backupx"))
			{
				DriveInfo tDriveInfo = new DriveInfo(tTargetDrive);
				double aFreeSize = tDriveInfo.TotalFreeSpace / 1024d / 1024d / 1024d;
				if (aFreeSize >= 5)
				{
					tResult = true;
				}
			}
			return tResult;
		}
		
		/// <summary>
		/// Free space is compared in GiB, so tMinSize 10 needs 10,737,418,240 free bytes. Any error
		/// gives false.
		/// </summary>
		public static bool CHECK_DISKSIZE(string tTargetDrive, int tMinSize)
		{
			bool tResult = false;
			try
			{
				DriveInfo tDriveInfo = new DriveInfo(tTargetDrive);
				double aFreeSize = tDriveInfo.TotalFreeSpace / 1024d / 1024d / 1024d;
				if (aFreeSize >= tMinSize)
				{
					tResult = true;
				}
			}
			catch
			{
				//just pass
			}
			
			return tResult;
		}
		
		public static void DISK_SPACE(string oDrive, ref double totalsize, ref double freesize)
		{
			// Only the first character is used as the drive letter: "D:\backup" becomes "D". Both
			// outputs are in GiB.
			string tDrive = oDrive.Substring(0, 1);
			DriveInfo tDriveInfo = new DriveInfo(tDrive);

			totalsize = tDriveInfo.TotalSize / 1024d / 1024d / 1024d;
			freesize = tDriveInfo.TotalFreeSpace / 1024d / 1024d / 1024d;
		}
		
		public static void DISK_SPACE_OS(ref double totalsize, ref double freesize)
		{
			string aOSPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
			string tDrive = aOSPath.Substring(0, 1);

			DriveInfo tDriveInfo = new DriveInfo(tDrive);
			
			totalsize = tDriveInfo.TotalSize / 1024d / 1024d / 1024d;
			freesize = tDriveInfo.TotalFreeSpace / 1024d / 1024d / 1024d;
		}
		
		public static void POWER_OFF()
		{
			ManagementClass manage = new ManagementClass("Win32_OperatingSystem");
			manage.Get();
			// Privileges are enabled so the shutdown call can run with the rights it needs.
			manage.Scope.Options.EnablePrivileges = true;
			ManagementBaseObject paramList = manage.GetMethodParameters("Win32Shutdown");
			
			//PowerOff  
			paramList["Flags"] = "1";
			paramList["Reserved"] = "0";
			
			foreach (ManagementObject obj in manage.GetInstances())
				obj.InvokeMethod("Win32Shutdown", paramList, null);
		}
		
		/// <summary>
		/// The attributes are set before the deny rule is added. After that, the user's denied full
		/// control would also block changing them. Each step has its own try, so the ACL step still
		/// runs when the first step fails.
		/// </summary>
		public static void Lock(string folderPath)
		{
			try
			{
				DirectoryInfo dInfo = new DirectoryInfo(folderPath);
				dInfo.Attributes |= FileAttributes.Hidden | FileAttributes.System;
			}
			catch (Exception exp)
			{
				AppLog.Instance().setLogLine(exp.Message);
			}
			//#########################################
			try
			{
				AppLog.Instance().setLogLine("start lock " + folderPath);
				string userName = System.Environment.UserName;
				DirectorySecurity folderSecurity = System.IO.Directory.GetAccessControl(folderPath);
				// The deny rule names the current user only. Deny entries take precedence over
				// allow entries, so that user loses every right on the folder.
				FileSystemAccessRule denyEveryoneRule = new FileSystemAccessRule(userName,
				                                                                 FileSystemRights.FullControl, AccessControlType.Deny);
				folderSecurity.AddAccessRule(denyEveryoneRule);
				System.IO.Directory.SetAccessControl(folderPath, folderSecurity);
				AppLog.Instance().setLogLine("start lock " + folderPath + "OK");
			}
			catch (Exception exp)
			{
				AppLog.Instance().setLogLine(exp.Message);
			}
			//#########################################
			return;
		}
		
		/// <summary>
		/// Reverses Lock in the opposite order: the deny rule is removed first so the attributes
		/// can be changed again. RemoveAccessRule needs the same user, rights and type as the rule
		/// Lock added.
		/// </summary>
		public static void UnLock(string folderPath)
		{
			try
			{
				AppLog.Instance().setLogLine("start unlock");
				string userName = System.Environment.UserName;
				DirectorySecurity folderSecurity = System.IO.Directory.GetAccessControl(folderPath);
				FileSystemAccessRule denyEveryoneRule = new FileSystemAccessRule(userName,
				                                                                 FileSystemRights.FullControl, AccessControlType.Deny);
				folderSecurity.RemoveAccessRule(denyEveryoneRule);
				System.IO.Directory.SetAccessControl(folderPath, folderSecurity);
				AppLog.Instance().setLogLine("start unlock");
			}
			catch (Exception exp)
			{
				AppLog.Instance().setLogLine(exp.Message);
			}
			//#########################################
			try
			{
				DirectoryInfo dInfo = new DirectoryInfo(folderPath);
				// Clears the Hidden and System flags that Lock set.
				dInfo.Attributes &= ~(FileAttributes.Hidden | FileAttributes.System);
			}
			catch (Exception exp)
			{
				AppLog.Instance().setLogLine(exp.Message);
			}
		}
	}
}
