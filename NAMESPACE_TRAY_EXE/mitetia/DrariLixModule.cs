/*
 * Binds to native libraries at run time and exposes some of their exports as C# methods. Each
 * export is found with GetProcAddress on a LoadLibrary handle. It is then wrapped by
 * Marshal.GetDelegateForFunctionPointer into one of the private delegate types, which fix its
 * arguments and string marshalling. The constructor binds the ALSTS and ALUpdate exports and calls
 * their init functions; AuthSerial_Registration, ALUpdate_UpdateProduct and ALBanner_Init bind the
 * rest on demand. The finalizer calls the matching finalize and exit functions. Most failures turn
 * into a zero or false result or leave a delegate null.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NAMESPACE_TRAY_EXE.mitetia
{
    public class DrariLixModule
    {
        // delegate       
        private delegate bool _ALBanner_BannerResize(int areaId, int width, int height);
        private delegate bool _ALBanner_DeleteArea(int areaId);
        private delegate bool _ALBanner_Execute(int areaId, IntPtr hWnd);
        private delegate bool _ALBanner_Finalize();
        private delegate bool _ALBanner_GetPropertyInt(int displayID, int propID, IntPtr prop);
        private delegate bool _ALBanner_GetPropertyStr(int displayID, int propID);
        private delegate int _ALBanner_Initialize();
        /// <summary>
        /// The MarshalAs attributes must match what each export expects: LPStr passes ANSI text,
        /// LPWStr passes UTF-16, and LPTStr passes UTF-16 on Windows.
        /// </summary>
        private delegate bool _ALSTS_ExecuteAction(int stsID, [MarshalAs(UnmanagedType.LPTStr)] string appVer);
        private delegate void _ALSTS_Finalize();
        private delegate int _ALSTS_Initialize([MarshalAs(UnmanagedType.LPStr)] string AppName);
        private delegate IntPtr _LoadUpdateLibraryW([MarshalAs(UnmanagedType.LPStr)] string prodname, IntPtr prodSize, [MarshalAs(UnmanagedType.LPTStr)] string filename, IntPtr bufSize);
        private delegate bool _FreeUpdateLibrary(IntPtr hmodule);
        private delegate int _ALUpdate_Exit([MarshalAs(UnmanagedType.LPStr)] string AppName);
        private delegate int _ALUpdate_Init([MarshalAs(UnmanagedType.LPStr)] string AppName);
        private delegate int _ALUpdate_UpdateProduct([MarshalAs(UnmanagedType.LPStr)] string AppName);
        private delegate int _AuthSerial_Registration([MarshalAs(UnmanagedType.LPWStr)] string AppName, [MarshalAs(UnmanagedType.LPWStr)] string appVer);

        /// <summary>
        /// Each delegate stays null until its export is bound; several callers test for null before
        /// use.
        /// </summary>
        _LoadUpdateLibraryW func_LoadUpdateLibraryW;
        _FreeUpdateLibrary func_FreeUpdateLibrary;

        _AuthSerial_Registration func_AuthSerial_Registration;

        _ALUpdate_Init func_ALUpdate_Init;
        _ALUpdate_Exit func_ALUpdate_Exit;
        _ALUpdate_UpdateProduct func_ALUpdate_UpdateProduct;

        _ALBanner_Initialize func_ALBanner_Initialize;
        _ALBanner_Execute func_ALBanner_Execute;
        _ALBanner_DeleteArea func_ALBanner_DeleteArea;
        _ALBanner_Finalize func_ALBanner_Finalize;
        _ALBanner_BannerResize func_ALBanner_BannerResize;
        _ALBanner_GetPropertyStr func_ALBanner_GetPropertyStr;
        _ALBanner_GetPropertyInt func_ALBanner_GetPropertyInt;

        _ALSTS_Initialize func_ALSTS_Initialize;
        _ALSTS_Finalize func_ALSTS_Finalize;
        _ALSTS_ExecuteAction func_ALSTS_ExecuteAction;

        /// <summary>
        /// GetProcAddress takes only ANSI export names, hence CharSet.Ansi and LPStr on these
        /// imports.
        /// </summary>
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpLibFileName);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(int hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(int hModule);

        string _strProjectName = "RansomShield";
        string _strProjectVersion = "1.00";
        string _strModuleName = "RansomShield\\AuthSerial.dll";

        /// <summary>
        /// Handle of the banner library, set by ALBanner_Init; it stays zero until then, or if
        /// loading fails.
        /// </summary>
        IntPtr _ALBannerModule = IntPtr.Zero;
        string _strALBannerModuleName = "RansomShield\\ALAD.dll";

        /// <summary>
        /// Handle returned by LoadUpdateLibraryW in AuthSerial_Registration. It is cached so later
        /// registrations reuse it, and the finalizer passes it to FreeUpdateLibrary.
        /// </summary>
        private IntPtr AuthSerialModule = IntPtr.Zero;

        public IntPtr _hALUpdateModule = IntPtr.Zero;
        public IntPtr _hALCMProxyModule = IntPtr.Zero;
        public IntPtr _hALSTSModule = IntPtr.Zero;

        string _strALSTSModuleName = "ALSTS.dll";

        /// <summary>
        /// LoadUpdateLibraryW is bound first because AuthSerial_Registration and ALBanner_Init need
        /// it later. A zero export address makes GetDelegateForFunctionPointer throw
        /// ArgumentNullException, and the catch then skips every later step. So a missing ALSTS
        /// library also leaves ALUpdate_Init uncalled.
        /// </summary>
        public DrariLixModule()
        {
            IntPtr procAddress;
            try
            {
                _hALCMProxyModule = LoadLibrary("ALCMProxy.dll");

                procAddress = GetProcAddress(_hALCMProxyModule.ToInt32(), "LoadUpdateLibraryW");
                func_LoadUpdateLibraryW = (_LoadUpdateLibraryW)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_LoadUpdateLibraryW));
                func_FreeUpdateLibrary = (_FreeUpdateLibrary)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_FreeUpdateLibrary));


                IntPtr hALSTSModule = LoadLibrary("ALSTS.dll");

                procAddress = GetProcAddress(hALSTSModule.ToInt32(), "ALSTS_Initialize");
                func_ALSTS_Initialize = (_ALSTS_Initialize)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALSTS_Initialize));

                procAddress = GetProcAddress(hALSTSModule.ToInt32(), "ALSTS_Finalize");
                func_ALSTS_Finalize = (_ALSTS_Finalize)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALSTS_Finalize));

                procAddress = GetProcAddress(hALSTSModule.ToInt32(), "ALSTS_ExecuteAction");
                func_ALSTS_ExecuteAction = (_ALSTS_ExecuteAction)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALSTS_ExecuteAction));

                if (func_ALSTS_Initialize != null)
                {
                    // ALSTS_ExecuteAction runs only when ALSTS_Initialize returns a positive
                    // value; 0 or a negative value skips it.
                    int iRes = func_ALSTS_Initialize(_strProjectName);

                    if (iRes > 0)
                    {
                        if (func_ALSTS_ExecuteAction != null)
                        {
                            func_ALSTS_ExecuteAction(3, _strProjectVersion);
                        }
                    }
                }


                // ALUpdate_Init is called here once, and ALUpdate_UpdateProduct skips its own init
                // while func_ALUpdate_Init is set.
                _hALUpdateModule = LoadLibrary("ALUpdate.dll");

                procAddress = GetProcAddress(_hALUpdateModule.ToInt32(), "ALUpdate_Init");
                func_ALUpdate_Init = (_ALUpdate_Init)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALUpdate_Init));

                if (func_ALUpdate_Init != null)
                {
                    func_ALUpdate_Init(_strProjectName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls ALSTS_Finalize and ALBanner_Finalize if they were bound, then FreeUpdateLibrary on
        /// the registration module. It calls ALUpdate_Exit last, and only when ALUpdate_Init was
        /// bound.
        /// </summary>
        ~DrariLixModule()
        {
            if (func_ALSTS_Finalize != null)
            {
                func_ALSTS_Finalize();
            }

            if (func_ALBanner_Finalize != null)
            {
                func_ALBanner_Finalize();
            }


            if (func_FreeUpdateLibrary != null)
            {
                IntPtr procAddress;

                // FreeUpdateLibrary is looked up afresh here and is called only if that export
                // exists.
                procAddress = GetProcAddress(_hALCMProxyModule.ToInt32(), "FreeUpdateLibrary");
                if (procAddress != IntPtr.Zero)
                {
                    func_FreeUpdateLibrary = (_FreeUpdateLibrary)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_FreeUpdateLibrary));

                    func_FreeUpdateLibrary(AuthSerialModule);
                }
            }

            if (_hALUpdateModule != IntPtr.Zero && func_ALUpdate_Init != null)
            {
                IntPtr procAddress = GetProcAddress(_hALUpdateModule.ToInt32(), "ALUpdate_Exit");
                if (procAddress != IntPtr.Zero)
                {
                    func_ALUpdate_Exit = (_ALUpdate_Exit)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALUpdate_Exit));
                    if (func_ALUpdate_Exit != null)
                    {
                        func_ALUpdate_Exit(_strProjectName);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the registration library once through LoadUpdateLibraryW. It passes the project
        /// name and the relative module path both as strings and as unmanaged UTF-16 copies from
        /// StringToHGlobalUni. It then resolves AuthSerial_Registration on every call and returns
        /// that export's result. Returns 0 if the library can't be loaded or anything throws.
        /// </summary>
        public int AuthSerial_Registration(string appVer)
        {
            int iRes = 0;

            try
            {
                StringBuilder prodName = new StringBuilder(_strProjectName);
                StringBuilder fileName = new StringBuilder(_strModuleName);
                StringBuilder version = new StringBuilder(appVer);

                if (AuthSerialModule == IntPtr.Zero)
                {
                    AuthSerialModule = func_LoadUpdateLibraryW(prodName.ToString(), Marshal.StringToHGlobalUni(prodName.ToString()), fileName.ToString(), Marshal.StringToHGlobalUni(fileName.ToString()));
                }
                if (AuthSerialModule != IntPtr.Zero)
                {
                    IntPtr procAddress = GetProcAddress(AuthSerialModule.ToInt32(), "AuthSerial_Registration");

                    func_AuthSerial_Registration = (_AuthSerial_Registration)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_AuthSerial_Registration));

                    iRes = func_AuthSerial_Registration(_strProjectName, _strProjectVersion);
                }
            }
            catch
            { }
            return iRes;
        }

        /// <summary>
        /// Binds whatever the constructor did not. It loads the update library if the handle is
        /// zero, binds and calls ALUpdate_Init if that delegate is null, and binds
        /// ALUpdate_UpdateProduct once, keeping it for later calls. A missing library or export
        /// returns 0 before any native update call; otherwise the native result is returned.
        /// </summary>
        public int ALUpdate_UpdateProduct()
        {
            int iRes = 1;

            if (_hALUpdateModule == IntPtr.Zero)
            {
                try
                {
                    _hALUpdateModule = LoadLibrary("ALUpdate.dll");
                }
                catch
                {
                }
            
                if (_hALUpdateModule == IntPtr.Zero)
                {
                    return 0; // failed                    
                }
            }

            if (func_ALUpdate_Init == null)
            {
                IntPtr procAddress = GetProcAddress(_hALUpdateModule.ToInt32(), "ALUpdate_Init");
                if (procAddress == IntPtr.Zero)
                {
                    return 0; // failed
                }

                func_ALUpdate_Init = (_ALUpdate_Init)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALUpdate_Init));
                if (func_ALUpdate_Init == null)
                {
                    return 0; // failed
                }

                // initialize "RansomShield" instance..
                func_ALUpdate_Init(_strProjectName);
            }
            if (func_ALUpdate_UpdateProduct == null)
            {
                IntPtr procAddress = GetProcAddress(_hALUpdateModule.ToInt32(), "ALUpdate_UpdateProduct");
                if (procAddress == IntPtr.Zero)
                {
                    return 0; // failed
                }

                func_ALUpdate_UpdateProduct = (_ALUpdate_UpdateProduct)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALUpdate_UpdateProduct));
                if (func_ALUpdate_UpdateProduct == null)
                {
                    return 0; // failed
                }
            }

            iRes = func_ALUpdate_UpdateProduct(_strProjectName);
            return iRes;
        }

        /// <summary>
        /// Needs the delegate bound by the constructor. With no catch here, a null delegate throws
        /// NullReferenceException to the caller.
        /// </summary>
        public bool ALSTS_ExecuteAction(int stsId, string appName)
        {
		    return func_ALSTS_ExecuteAction(stsId, appName);
        }

        /// <summary>
        /// Prefers LoadUpdateLibraryW with the project-relative path, and falls back to LoadLibrary
        /// by file name when that export wasn't bound. The seven exports are bound without a try,
        /// so a missing one throws out of this method and leaves the later delegates null.
        /// ALBanner_Initialize runs last, after all of them are bound.
        /// </summary>
        public void ALBanner_Init()
        {
            if (func_LoadUpdateLibraryW != null)
            {
                _ALBannerModule = func_LoadUpdateLibraryW(_strProjectName, Marshal.StringToHGlobalUni(_strProjectName), _strALBannerModuleName, Marshal.StringToHGlobalUni(_strALBannerModuleName));
            }
            else
            {
                _ALBannerModule = LoadLibrary("ALAD.dll");
            }
            // Without the banner module there is nothing to look up; the banner calls stay unset.
            if (_ALBannerModule == IntPtr.Zero)
            {
                return;
            }

            IntPtr procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Initialize");
            func_ALBanner_Initialize = (_ALBanner_Initialize)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_Initialize));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Execute");
            func_ALBanner_Execute = (_ALBanner_Execute)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_Execute));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_DeleteArea");
            func_ALBanner_DeleteArea = (_ALBanner_DeleteArea)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_DeleteArea));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Finalize");
            func_ALBanner_Finalize = (_ALBanner_Finalize)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_Finalize));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_BannerResize");
            func_ALBanner_BannerResize = (_ALBanner_BannerResize)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_BannerResize));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_GetPropertyStr");
            func_ALBanner_GetPropertyStr = (_ALBanner_GetPropertyStr)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_GetPropertyStr));

            procAddress = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_GetPropertyInt");
            func_ALBanner_GetPropertyInt = (_ALBanner_GetPropertyInt)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(_ALBanner_GetPropertyInt));


            if (func_ALBanner_Initialize != null)
            {
                func_ALBanner_Initialize();
            }
        }

        /// <summary>
        /// Returns false when the banner library was never bound, because calling the null delegate
        /// throws and is caught. It also returns false when the native call returns false or
        /// throws.
        /// </summary>
        public bool ALBanner_Execute(int id, IntPtr wnd)
        {
            bool bRes = false;

            try
            {
                bRes = func_ALBanner_Execute(id, wnd);
            }
            catch
            { }

            return bRes;
        }

    }
}
