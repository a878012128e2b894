/*
 * Installs a system-wide low-level mouse hook and raises MouseActivity with a MouseExEventArgs for
 * each hooked message. The constructor calls Start, which creates the hook and keeps its callback
 * delegate in a field. Stop removes the hook and clears both fields, and the finalizer calls Stop
 * without throwing. Windows calls MouseHookProc on the thread that installed the hook, which must
 * pump messages. The callback maps the message to a button and click count and always passes the
 * event on to the next hook.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalleTor.HookEx
{
    /// <summary>
    /// Mouse event data from the global hook: the pointer's screen location, and Clicks 0 for a
    /// move or 1 for a button press.
    /// </summary>
    public class MouseExEventArgs : MouseEventArgs
    {
        public MouseExEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
    }

    /// <summary>
    /// A global low-level mouse hook (WH_MOUSE_LL) that raises MouseActivity for every mouse
    /// event on the desktop.
    /// </summary>
    public class UserActivityHook
    {
        /// <summary>
        /// Only button-down messages are named. Moves, button releases and wheel messages all fall
        /// through to MouseButtons.None.
        /// </summary>
        private const int WH_MOUSE_LL = 14;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;

        private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Laid out like Win32 MSLLHOOKSTRUCT: screen position, wheel data, flags, timestamp, then
        /// the pointer-sized extra info.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MouseLLHookStruct
        {
            public int x;
            public int y;
            public int mouseData;
            public int flags;
            public int time;
            public IntPtr extraInfo;
        }

        [DllImport("user32", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32", SetLastError = true)]
        private static extern int UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32")]
        private static extern int CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32")]
        private static extern IntPtr GetModuleHandle(string name);

        private IntPtr mouseHookHandle = IntPtr.Zero;
        // Kept in a field so the garbage collector does not free the delegate Windows calls.
        private HookProc mouseHookProcedure;

        public event EventHandler<MouseExEventArgs> MouseActivity;

        public UserActivityHook(bool installMouseHook, bool installKeyboardHook)
        {
            Start(installMouseHook, installKeyboardHook);
        }

        /// <summary>
        /// Passes false for throwing, because an exception thrown from a finalizer would end the
        /// process.
        /// </summary>
        ~UserActivityHook()
        {
            Stop(true, false, false);
        }

        /// <summary>
        /// Installs the mouse hook. Only mouse activity is watched; the keyboard flag is accepted
        /// and ignored.
        /// </summary>
        public void Start(bool installMouseHook, bool installKeyboardHook)
        {
            // A second Start while the hook is installed does nothing, so the hook is never
            // installed twice.
            if (installMouseHook && mouseHookHandle == IntPtr.Zero)
            {
                mouseHookProcedure = new HookProc(MouseHookProc);
                mouseHookHandle = SetWindowsHookEx(WH_MOUSE_LL, mouseHookProcedure, GetModuleHandle(null), 0);
                if (mouseHookHandle == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }

        public void Stop(bool uninstallMouseHook, bool uninstallKeyboardHook, bool throwExceptions)
        {
            if (uninstallMouseHook && mouseHookHandle != IntPtr.Zero)
            {
                int result = UnhookWindowsHookEx(mouseHookHandle);
                // The handle and delegate are cleared even if unhooking fails, so a later Start
                // installs a fresh hook. The keyboard flag is ignored here too.
                mouseHookHandle = IntPtr.Zero;
                mouseHookProcedure = null;
                if (result == 0 && throwExceptions)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }

        private int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative nCode must be passed on unprocessed. With no subscribers, the struct is
            // never read.
            if (nCode >= 0 && MouseActivity != null)
            {
                MouseLLHookStruct data = (MouseLLHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseLLHookStruct));
                MouseButtons button = MouseButtons.None;
                switch ((int)wParam)
                {
                    case WM_LBUTTONDOWN:
                        button = MouseButtons.Left;
                        break;
                    case WM_RBUTTONDOWN:
                        button = MouseButtons.Right;
                        break;
                    case WM_MBUTTONDOWN:
                        button = MouseButtons.Middle;
                        break;
                }
                // Example: WM_RBUTTONDOWN gives Right with 1 click, while a move gives None with 0
                // clicks. The delta is always 0.
                int clicks = button == MouseButtons.None ? 0 : 1;
                MouseActivity(this, new MouseExEventArgs(button, clicks, data.x, data.y, 0));
            }
            // Called in every case, so later hooks and the target window still receive every mouse
            // message.
            return CallNextHookEx(mouseHookHandle, nCode, wParam, lParam);
        }
    }
}
