/*
 * Binds at run time to native libraries and exposes a banner area through delegates built from
 * their exports. The constructor loads ALCMProxy.dll and resolves its LoadUpdateLibraryW export.
 * ALBanner_Init then loads the banner module through that loader when it exists, or directly by
 * file name when it does not, binds the ALBanner_* exports and calls the initialize export.
 * ALBanner_Execute forwards a display call and turns any failure into false. The finalizer calls
 * the banner finalize export and asks the proxy library to free a module.
 */
using System.Runtime.InteropServices;
using System;

namespace NAMESPACE_BACKUP_EXE
{
    /// <summary>
    /// Holds the native handles and delegates for one set of loaded modules; ALBanner_Init must run
    /// after construction before ALBanner_Execute can reach the native code.
    /// </summary>
    internal class DrariLixModule
    {
        
        #region UpdateLibrary

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)]string lpLibFileName);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(Int32 hModule, [MarshalAs(UnmanagedType.LPStr)]string lpProcName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(Int32 hModule);

        /// <summary>
        /// Each delegate mirrors one native export, and the UnmanagedFunctionPointer attribute
        /// declares stdcall for calls made through it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr _LoadUpdateLibraryW ([MarshalAs(UnmanagedType.LPStr)] string prodname, IntPtr prodSize, [MarshalAs(UnmanagedType.LPTStr)] string filename, IntPtr bufSize);
        _LoadUpdateLibraryW func_LoadUpdateLibraryW;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _FreeUpdateLibrary(IntPtr hmodule);
        _FreeUpdateLibrary func_FreeUpdateLibrary;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int _AuthSerial_Registration ([MarshalAs(UnmanagedType.LPWStr)] string AppName, [MarshalAs(UnmanagedType.LPWStr)] string appVer);
        _AuthSerial_Registration func_AuthSerial_Registration;

        public IntPtr _hALUpdateModule = IntPtr.Zero;
        public IntPtr _hALCMProxyModule = IntPtr.Zero;

        string _strProjectName = "RansomShield";
        string _strProjectVersion = "1.00";
        string _strModuleName = @"RansomShield\AuthSerial.dll";
        
        #endregion

        #region ALBanner

        /// <summary>
        /// Unlike the others, this delegate has no UnmanagedFunctionPointer attribute, so it uses
        /// the default platform convention, which on Windows is stdcall.
        /// </summary>
        private delegate Int32 _ALBanner_Initialize();
        private _ALBanner_Initialize func_ALBanner_Initialize;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_Execute(int areaId, IntPtr hWnd);
        _ALBanner_Execute func_ALBanner_Execute;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_DeleteArea(int areaId);
        _ALBanner_DeleteArea func_ALBanner_DeleteArea;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_Finalize();
        _ALBanner_Finalize func_ALBanner_Finalize;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_BannerResize(int areaId, int width, int height);
        _ALBanner_BannerResize func_ALBanner_BannerResize;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_GetPropertyStr(int displayID, int propID);
        _ALBanner_GetPropertyStr func_ALBanner_GetPropertyStr;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool _ALBanner_GetPropertyInt(int displayID, int propID, IntPtr prop);
        _ALBanner_GetPropertyInt func_ALBanner_GetPropertyInt;

        /// <summary>
        /// Handle of the banner module, set by ALBanner_Init; it stays zero until then, and also
        /// when loading fails.
        /// </summary>
        IntPtr _ALBannerModule = IntPtr.Zero;
        string _strALBannerModuleName = @"RansomShield\ALAD.dll";

        #endregion


        #region void ALBanner_Init()
        public void ALBanner_Init()
        {
            // The loader is set only when the constructor resolved it from ALCMProxy.dll; without
            // it the module is loaded by plain file name instead.
            if (func_LoadUpdateLibraryW != null)
            {
                // The loader receives each string twice: once as marshalled text and once as an
                // unmanaged UTF-16 copy from StringToHGlobalUni, passed in the size parameters.
                _ALBannerModule = func_LoadUpdateLibraryW(_strProjectName, 
                                                           Marshal.StringToHGlobalUni(_strProjectName), 
                                                           _strALBannerModuleName, 
                                                           Marshal.StringToHGlobalUni(_strALBannerModuleName));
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
            // The returned addresses are not checked: an export missing from the module gives
            // zero, GetDelegateForFunctionPointer throws on zero, and the exception leaves this
            // method with the remaining delegates unset.
            IntPtr pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Initialize");
            func_ALBanner_Initialize = (_ALBanner_Initialize)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_Initialize));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Execute");
            func_ALBanner_Execute = (_ALBanner_Execute)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_Execute));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_DeleteArea");
            func_ALBanner_DeleteArea = (_ALBanner_DeleteArea)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_DeleteArea));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_Finalize");
            func_ALBanner_Finalize = (_ALBanner_Finalize)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_Finalize));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_BannerResize");
            func_ALBanner_BannerResize = (_ALBanner_BannerResize)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_BannerResize));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_GetPropertyStr");
            func_ALBanner_GetPropertyStr = (_ALBanner_GetPropertyStr)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_GetPropertyStr));

            pAddressOfFunctionToCall = GetProcAddress(_ALBannerModule.ToInt32(), "ALBanner_GetPropertyInt");
            func_ALBanner_GetPropertyInt = (_ALBanner_GetPropertyInt)Marshal.GetDelegateForFunctionPointer(
                pAddressOfFunctionToCall, typeof(_ALBanner_GetPropertyInt));

            // This call is reached only after all seven lookups have bound without throwing.
            if (func_ALBanner_Initialize != null)
            {
                func_ALBanner_Initialize();
            }
        }
        #endregion

        #region bool ALBanner_Execute(int id, IntPtr wnd)
        /// <summary>
        /// Returns false both when the native call reports failure and when it throws, including a
        /// call before ALBanner_Init, where invoking the null delegate raises
        /// NullReferenceException.
        /// </summary>
        public bool ALBanner_Execute(int id, IntPtr wnd)
        {
            bool ret = false;

            try
            {
                ret =  func_ALBanner_Execute(id, wnd);
            }
            catch
            {
             
            }
            return ret;
        }
        #endregion

        #region ~ DrariLixModule()
        /// <summary>
        /// Runs on the finalizer thread, so these native calls happen whenever the garbage
        /// collector collects the object, not at a point the caller chooses.
        /// </summary>
        ~DrariLixModule()
        {
            if (func_ALBanner_Finalize != null)
            {
                func_ALBanner_Finalize();
            }

            if (func_FreeUpdateLibrary != null)
            {
                // The delegate is rebuilt from the proxy's own FreeUpdateLibrary export before the
                // call; the non-null field only shows that the constructor reached its binding
                // step.
                IntPtr pAddressOfFunctionToCall = GetProcAddress(_hALCMProxyModule.ToInt32(), "FreeUpdateLibrary");
                if (pAddressOfFunctionToCall != IntPtr.Zero)
                {
                    func_FreeUpdateLibrary = (_FreeUpdateLibrary)Marshal.GetDelegateForFunctionPointer(
                        pAddressOfFunctionToCall, typeof(_FreeUpdateLibrary));
                    func_FreeUpdateLibrary(AuthSerialModule);
                }
            }
        }
        #endregion

        #region Public
        public DrariLixModule()
        {
            try
            {
                // Any failure here, such as a zero export address rejected by
                // GetDelegateForFunctionPointer, is swallowed; the loader delegate then stays
                // null, and ALBanner_Init falls back to LoadLibrary.
                _hALCMProxyModule = LoadLibrary("ALCMProxy.dll");
                IntPtr pAddressOfFunctionToCall = GetProcAddress(_hALCMProxyModule.ToInt32(), "LoadUpdateLibraryW");
                func_LoadUpdateLibraryW = (_LoadUpdateLibraryW)Marshal.GetDelegateForFunctionPointer(
                    pAddressOfFunctionToCall, typeof(_LoadUpdateLibraryW));

                
                func_FreeUpdateLibrary = (_FreeUpdateLibrary)Marshal.GetDelegateForFunctionPointer(
                    pAddressOfFunctionToCall, typeof(_FreeUpdateLibrary));
            }
            catch
            {

            }
            
        }
        #endregion

        #region IntPtr AuthSerialModule = IntPtr.Zero;
        /// <summary>
        /// Handle passed to the proxy's FreeUpdateLibrary from the finalizer.
        /// </summary>
        IntPtr AuthSerialModule = IntPtr.Zero;
        #endregion
    }
}
