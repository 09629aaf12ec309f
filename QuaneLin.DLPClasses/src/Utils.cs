/*
 * Helpers for reading two folder paths from the current user's registry, detecting another running
 * process named "DLP" and bringing its windows to the front, and logging errors. Window handles of
 * the other process are collected by walking each of its threads with the user32 EnumThreadWindows
 * call. WriteError sends text to the Windows Application event log, and the other classes use it
 * to report caught exceptions. The registry readers return an empty string when the key or value
 * is missing or reading fails.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace QuaneLin.DLPClasses
{
    public static class Utils
    {
        /// <summary>
        /// Calls the callback once for each non-child window owned by the given thread, stopping
        /// early if the callback returns false.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        /// <summary>
        /// Window handles are passed as int, and callers cast IntPtr values down to fit.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        public static extern int IsIconic(int hWnd);
        [DllImport("user32.dll")]
        public static extern int OpenIcon(int hWnd);

        public static string GetSharedResourcesFolder()
        {
            RegistryKey key = Registry.CurrentUser;
            try
            {
                // A missing subkey gives null, handled below; opening does not create it.
                using (RegistryKey subKey = key.OpenSubKey(@"Software\ZALLELIX Solutions\Visual ZALLELIX"))
                {
                    if (subKey == null)
                        return string.Empty;
                    // A missing value gives the empty default; a value that is not a string makes
                    // the cast throw, which the catch logs and turns into an empty string.
                    return (string)subKey.GetValue("SharedResourcesFolder", string.Empty);
                }
            }
            catch (Exception ex)
            {
                WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                return string.Empty;
            }
        }

        public static string GetDLPFolder()
        {
            RegistryKey key = Registry.CurrentUser;
            try
            {
                using (RegistryKey subKey = key.OpenSubKey(@"Software\ZALLELIX Solutions\DLP"))
                {
                    if (subKey == null)
                        return string.Empty;
                    // Same pattern as GetSharedResourcesFolder, but with a different subkey and
                    // value name.
                    return (string)subKey.GetValue("InstallationFolder", string.Empty);
                }
            }
            catch (Exception ex)
            {
                WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                return string.Empty;
            }
        }

        public static bool IsDLPAlreadyRun()
        {
            var bAlreadyRun = false;
            // Matches by process name without extension, so any process named "DLP" counts,
            // whatever its path.
            var processes = Process.GetProcessesByName("DLP");
            // Excludes the calling process, so a running instance named "DLP" does not find
            // itself; only the first other match is used.
            var anotherDLP = processes.FirstOrDefault(p => p.Id != Process.GetCurrentProcess().Id);

            if (anotherDLP != null)
            {
                var handles = EnumerateProcessWindowHandles(anotherDLP.Id);
                foreach (var handle in handles)
                {
                    var ihandle = (int)handle;

                    // Minimized windows are restored first, since bringing a minimized window
                    // forward would leave it minimized.
                    if (IsIconic(ihandle) == 1)
                        OpenIcon(ihandle);

                    SetForegroundWindow(ihandle);
                }

                // True whenever another matching process exists, even if it has no windows or none
                // could be brought forward.
                bAlreadyRun = true;
            }

            return bAlreadyRun;
        }

        private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Gathers the windows of every thread of the process into one list, which the callback
        /// fills while each EnumThreadWindows call runs.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processId)
        {
            var handles = new System.Collections.Generic.List<IntPtr>();

            foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
                // Mono lists another process's threads as null entries, which name no windows.
                if (thread != null)
                    EnumThreadWindows(thread.Id,
                        (hWnd, lParam) => { handles.Add(hWnd); return true; }, IntPtr.Zero);

            return handles;
        }

        /// <summary>
        /// Logs under a fixed source in the Application log and creates that source on first use;
        /// creating a source needs administrative rights.
        /// </summary>
        public static void WriteError(string text)
        {
            try
            {
                if (!EventLog.SourceExists("DLP - Diagnostic Logging Program"))
                    EventLog.CreateEventSource("DLP - Diagnostic Logging Program", "Application");
                EventLog.WriteEntry("DLP - Diagnostic Logging Program", text, EventLogEntryType.Error);
            }
            catch (Exception)
            {
            }
        }
    }
}
