/*
 * Gathers the Win32 calls the clock uses: drawing a layered window from a memory device context,
 * reading and writing window styles, bringing a window forward, and ending the Windows session.
 * ShouldExitWindows links the two halves of shutdown: MessageService sets it when the user accepts
 * the shutdown prompt, and DoExitWin later enables this process's shutdown privilege and calls
 * ExitWindowsEx. ShowShutdownDialog instead opens the shell's own dialog and leaves the choice to
 * the user.
 */
using System;
using System.Runtime.InteropServices;

namespace GalleTor.Core
{
    /// <summary>
    /// Win32 declarations used to draw the layered clock window, change window styles, bring a
    /// window forward and shut Windows down.
    /// </summary>
    public static class PInvokeService
    {
        /// <summary>
        /// The layered constants work together. A window needs WS_EX_LAYERED in its extended style
        /// before UpdateLayeredWindow can draw it, and ULW_ALPHA makes that call use the
        /// _BLENDFUNCTION, where AC_SRC_ALPHA honours each pixel's own alpha.
        /// </summary>
        public const int EWX_SHUTDOWN = 0x00000001;
        public const byte AC_SRC_OVER = 0x00;
        public const byte AC_SRC_ALPHA = 0x01;
        public const int ULW_ALPHA = 0x00000002;
        public const int WS_EX_LAYERED = 0x00080000;

        /// <summary>
        /// Only DoExitWin uses these, to open the token with rights to change a privilege and to
        /// look up the shutdown privilege by name.
        /// </summary>
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;
        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

        private static bool shouldExitWindows = false;

        /// <summary>
        /// Set when the user accepted a shutdown reminder; Program shuts Windows down on exit.
        /// </summary>
        public static bool ShouldExitWindows
        {
            get { return shouldExitWindows; }
            set { shouldExitWindows = value; }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;
            public int cy;

            public SIZE(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Matches Win32 BLENDFUNCTION byte for byte. SourceConstantAlpha scales the whole image on
        /// top of the per-pixel alpha: 255 draws the bitmap as it is, and 128 roughly halves every
        /// pixel's opacity.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct _BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        /// <summary>
        /// Has the layout of a TOKEN_PRIVILEGES that holds one privilege: a count, the LUID as a
        /// 64-bit value, and the attributes. Pack = 1 places the LUID straight after the 4-byte
        /// count with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("user32", SetLastError = true)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32", SetLastError = true)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Copies psize of the image in hdcSrc, starting at pptSrc, onto the screen at pptDst,
        /// blending it as pblend and dwFlags say.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern int UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize,
            IntPtr hdcSrc, ref POINT pptSrc, int crKey, ref _BLENDFUNCTION pblend, int dwFlags);

        [DllImport("user32", SetLastError = true)]
        public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32", SetLastError = true)]
        public static extern uint SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        [DllImport("user32", SetLastError = true)]
        private static extern bool ExitWindowsEx(int uFlags, int dwReason);

        [DllImport("gdi32", SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32", SetLastError = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32", SetLastError = true)]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32", SetLastError = true)]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("kernel32")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("advapi32", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, ref IntPtr tokenHandle);

        [DllImport("advapi32", SetLastError = true)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, ref long luid);

        [DllImport("advapi32", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAll, ref TokPriv1Luid newState,
            int bufferLength, IntPtr previousState, IntPtr returnLength);

        /// <summary>
        /// The Shut Down Windows dialog, exported by shell32 only by ordinal.
        /// </summary>
        [DllImport("shell32", EntryPoint = "#60")]
        private static extern void ExitWindowsDialog(IntPtr hwndOwner);

        public static void ShowShutdownDialog()
        {
            ExitWindowsDialog(IntPtr.Zero);
        }

        /// <summary>
        /// Enables the shutdown privilege for this process, then asks Windows to exit with the given
        /// EWX_ flags.
        /// </summary>
        public static void DoExitWin(int flags)
        {
            IntPtr token = IntPtr.Zero;
            TokPriv1Luid privileges;
            // The token needs the adjust right for AdjustTokenPrivileges and the query right
            // alongside it.
            OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token);
            privileges.Count = 1;
            privileges.Luid = 0;
            privileges.Attr = SE_PRIVILEGE_ENABLED;
            // Fills the LUID in place inside the struct, so the next call enables exactly that one
            // privilege.
            LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref privileges.Luid);
            // A zero buffer length with null pointers means no copy of the previous privilege
            // state is requested.
            AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero);
            ExitWindowsEx(flags, 0);
        }
    }
}
