/*
 * Switches a form between click-through and normal by editing its extended window style through
 * PInvokeService. Both methods keep the window layered; only the transparent bit differs between
 * them.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalleTor.Core
{
    public static class PenetrateService
    {
        private static readonly uint WS_EX_LAYERED = 0x00080000;
        private static readonly uint WS_EX_TRANSPARENT = 32;
        private static readonly int GWL_EXSTYLE = -20;

        [DllImport("user32", EntryPoint = "SetLayeredWindowAttributes")]
        private static extern int SetLayeredWindowAttributes(System.IntPtr hwnd, int crKey, int bAlpha, int dwFlags);

        public static void MousePenetrate(Form mainForm, byte alpha)
        {
            // Adds the layered and transparent extended styles to the existing ones, so mouse
            // input passes through the window to whatever lies beneath.
            uint exStyle = PInvokeService.GetWindowLong(mainForm.Handle, GWL_EXSTYLE);
            PInvokeService.SetWindowLong(mainForm.Handle, GWL_EXSTYLE, exStyle | (WS_EX_TRANSPARENT | WS_EX_LAYERED));
        }

        public static void MouseNotPenetrate(Form mainForm, byte alpha) {
            // Clears the transparent bit and keeps the window layered; the other style bits stay.
            uint exStyle = PInvokeService.GetWindowLong(mainForm.Handle, GWL_EXSTYLE);
            PInvokeService.SetWindowLong(mainForm.Handle, GWL_EXSTYLE, (exStyle & ~WS_EX_TRANSPARENT) | WS_EX_LAYERED);
        }
    }
}
