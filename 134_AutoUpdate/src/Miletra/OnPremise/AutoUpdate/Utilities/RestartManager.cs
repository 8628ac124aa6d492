/*
 * Finds which running processes hold given files open by asking the Windows Restart Manager.
 * GetLockingProcessesInfo opens a session and registers the paths. It calls RmGetList once with no
 * buffer to learn the count, then again with a buffer of that size, and ends the session in a
 * finally block once the session is open. GetLockingProcesses turns the returned IDs into Process
 * objects and returns each ID once. It reports failures through the optional callback instead of
 * throwing, so callers receive whatever was collected, possibly nothing.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static partial class RestartManager
    {
        /// <summary>
        /// Registers resources with a session. Only file paths are passed here; the application and
        /// service arrays are null with zero counts.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int RmRegisterResources(uint pSessionHandle,
            UInt32 nFiles,
            string[] rgsFilenames,
            UInt32 nApplications,
            [In] UniqueProcess[] rgApplications,
            UInt32 nServices,
            string[] rgsServiceNames);

        /// <summary>
        /// Opens a session. Each call uses a fresh GUID string as its key, so concurrent calls
        /// never share one.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll", SetLastError = true)]
        static extern int RmEndSession(uint pSessionHandle);

        /// <summary>
        /// pnProcInfo gives the buffer size going in and the number of entries written coming out.
        /// pnProcInfoNeeded reports how many entries the full list requires.
        /// </summary>
        [DllImport("rstrtmgr.dll", SetLastError = true)]
        static extern int RmGetList(uint dwSessionHandle,
            out uint pnProcInfoNeeded,
            ref uint pnProcInfo,
            [In, Out] ProcessInfo[] rgAffectedApps,
            ref uint lpdwRebootReasons);

        /// <summary>
        /// Identifies a process by its ID plus its start time, laid out sequentially to match the
        /// native structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct UniqueProcess
        {
            public uint ProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// Field order, the fixed-size inline strings and the Unicode charset must match the native
        /// record, or the array will not marshal correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct ProcessInfo
        {
            public UniqueProcess Process;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string AppName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string ServiceShortName;

            public ApplicationType AppKind;
            public uint AppStatus;
            public uint TerminalSessionId;
            /// <summary>
            /// Marshalled as a 4-byte Win32 BOOL rather than a 1-byte value.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)] public bool IsRestartable;
        }

        private static ProcessInfo[] GetLockingProcessesInfo(string[] paths)
        {
            uint handle;
            int res = RmStartSession(out handle, 0, Guid.NewGuid().ToString());
            if (res != 0)
            {
                throw new RestartManagerException("Could not begin session. Unable to determine file lockers.");
            }
            ProcessInfo[] processInfo;
            try
            {
                uint pnProcInfo = 0;
                uint lpdwRebootReasons = 0;
                res = RmRegisterResources(handle, (uint)paths.Length, paths, 0, null, 0, null);
                if (res != 0)
                {
                    throw new RestartManagerException("Could not register resource.");
                }
                res = RmGetList(handle, out uint pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);
                // 234 is ERROR_MORE_DATA. After the call with no buffer, it means at least one
                // process was found and pnProcInfoNeeded holds how many.
                if (res == 234)
                {
                    processInfo = new ProcessInfo[pnProcInfoNeeded];
                    pnProcInfo = pnProcInfoNeeded;
                    // The second call passes a buffer of exactly the reported size; any non-zero
                    // result throws.
                    res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);
                    if (res != 0)
                    {
                        throw new RestartManagerException("Could not list processes locking resource.");
                    }
                }
                else if (res != 0)
                {
                    throw new RestartManagerException("Could not list processes locking resource. Failed to get size of result.");
                }
                else
                {
                    // A zero result on the first call means no process holds the registered files.
                    processInfo = Array.Empty<ProcessInfo>();
                }
            }
            finally
            {
                // Runs after success and after every throw inside the try, so an opened session is
                // always closed.
                RmEndSession(handle);
            }

            return processInfo;
        }

        /// <summary>
        /// Returns a list of all processes that are currently locking a file or directory.   
        /// </summary>
        public static IReadOnlyCollection<Process> GetLockingProcesses(string[] paths, Action<string, Exception>? onError)
        {
            // An empty path list returns at once, without opening a session.
            if (paths.Length == 0)
            {
                return Array.Empty<Process>();
            }
            // Keyed by process ID, so a process listed for several files is returned only once.
            Dictionary<uint, Process> foundProcesses = new Dictionary<uint, Process>();
            try
            {
                var processInfos = GetLockingProcessesInfo(paths);
                foreach (var info in processInfos)
                {
                    try
                    {
                        if (foundProcesses.ContainsKey(info.Process.ProcessId))
                        {
                            continue;
                        }
                        // GetProcessById throws ArgumentException when no process has that ID.
                        // That is caught for each entry separately, so the remaining entries are
                        // still read.
                        var process = Process.GetProcessById((int)info.Process.ProcessId);
                        foundProcesses.Add(info.Process.ProcessId, process);
                    }
                    catch (ArgumentException aex)
                    {
                        // This can happen if the process has exited since we got the list.
                        onError?.Invoke("Could not get process by ID", aex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Restart Manager failures and any other exception end up here instead of reaching
                // the caller. Processes added before the failure are still returned.
                onError?.Invoke("Could not get locking processes", ex);
            }
            // The dictionary's value collection satisfies IReadOnlyCollection directly, without
            // copying into a new list.
            return foundProcesses.Values;
        }
    }

    /// <summary>
    /// Thrown by GetLockingProcessesInfo for non-zero Restart Manager results; GetLockingProcesses
    /// catches it.
    /// </summary>
    public class RestartManagerException : Exception
    {
        public RestartManagerException(string message) : base(message)
        { }
        public RestartManagerException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
