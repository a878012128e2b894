/*
 * Detects another running copy of this program and brings it forward. It scans processes named
 * WinClock, skips the current one, and treats a process as the same program when its main module
 * path equals this entry assembly's location. On the first such match it activates that process's
 * main window and returns true; otherwise it returns false.
 */
using System.Diagnostics;
using System.Reflection;

namespace GalleTor.Core
{
    public static class SingleInstanceService
    {
        public static bool ProcessPreviousInstance()
        {
            int currentProcessId = Process.GetCurrentProcess().Id;
            string assemblyLocation = Assembly.GetEntryAssembly().Location;
            // Only processes with this exact name are considered, whatever the entry assembly is
            // called.
            Process[] processArray = Process.GetProcessesByName("WinClock");
            foreach (var item in processArray) {
                if (item.Id != currentProcessId) {
                    // Reading MainModule of a process the current user cannot access throws
                    // Win32Exception; such a process is another user's, not this user's instance.
                    // Paths are compared ignoring case.
                    string fileName;
                    try {
                        fileName = item.MainModule.FileName;
                    } catch (System.ComponentModel.Win32Exception) {
                        continue;
                    }
                    if (string.Equals(assemblyLocation,fileName,System.StringComparison.CurrentCultureIgnoreCase)) {
                        var processMainWindowHandle = item.MainWindowHandle;
                        
                        // A process with no main window has a zero handle and is not activated.
                        if (processMainWindowHandle != System.IntPtr.Zero) {
                            PInvokeService.SetForegroundWindow(processMainWindowHandle);
                        }
                        // The message appears only when at most two WinClock processes exist, this
                        // one included.
                        if (processArray.Length <= 2) {
                            MessageService.ShowWinClockAlreadyRunningMessage();	
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
