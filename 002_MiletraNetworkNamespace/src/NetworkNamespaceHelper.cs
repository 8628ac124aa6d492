using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using Miletra.NetworkNamespace.Exceptions;
namespace Miletra.NetworkNamespace;

/// <summary>
/// Provides helper methods for interacting with Linux network namespaces.
/// </summary>
public static partial class NetworkNamespaceHelper
{
    // Flag for opening files read-only (from fcntl.h)
    private const int O_RDONLY = 0;
    // Lock object to ensure thread safety when switching namespaces
    private static readonly object Lock = new object();
    /// <summary>
    /// Imports the C standard library function 'open'.
    /// Returns the file descriptor (int) or -1 on error.
    /// </summary>
    [SupportedOSPlatform("Linux")]
    [LibraryImport("libc", SetLastError = true)]
    private static partial int open(
        [MarshalAs(UnmanagedType.LPStr)] string pathname, 
        int flags);

    /// <summary>
    /// Imports the C standard library function 'close'.
    /// Returns 0 on success or -1 on error.
    /// </summary>
    [SupportedOSPlatform("Linux")]
    [LibraryImport("libc", SetLastError = true)]
    private static partial int close(int fd);

    /// <summary>
    /// Imports the C standard library function 'setns'.
    /// Returns 0 on success or -1 on error.
    /// </summary>
    [SupportedOSPlatform("Linux")]
    [LibraryImport("libc", SetLastError = true)]
    private static partial int setns(int fd, int nstype);
    /// <summary>
    /// Executes the provided action in the network namespace specified by nsName.
    /// </summary>
    /// <typeparam name="T">The type of the value returned by the action.</typeparam>
    /// <param name="action">The action to execute within the namespace.</param>
    /// <param name="nsName">The name of the network namespace (e.g., "red1"). This name is used to identify the namespace in /var/run/netns/. If an invalid namespace name is provided, a NetworkNamespaceException will be thrown.</param>
    /// <returns>The result of the action execution.</returns>
    /// <exception cref="NetworkNamespaceException">Thrown if namespace switching fails.</exception>
    /// <exception cref="AggregateException">Thrown if both the action execution and the subsequent restoration of the original namespace (finally) fail.</exception>
    [SupportedOSPlatform("Linux")]
    public static T ExecuteInNamespace<T>(Func<T> action, string nsName)
    {
        // The helper never throws for its own failures; it reports them as a code and message, and
        // this method turns them into exceptions.
        var (code, errorMessage, actionException) = ExecuteInNamespaceInternal(action, nsName, out T result);
        
        if (actionException is not null)
        {
            // A failed restore, or a failed close, after a throwing action is reported together
            // with the action's exception, so neither one hides the other.
            if (code != NetworkNamespaceErrorCode.Success)
            {
                throw new AggregateException("Action failed AND Namespace restoration failed. Thread integrity compromised.",
                    actionException, 
                    new NetworkNamespaceException(code, errorMessage ?? "Namespace restore failed"));
            }

            // Keep original stacktrace
            ExceptionDispatchInfo.Capture(actionException).Throw();
        }

        // Reached only when the action did not throw; a non-success code here can still come from
        // the restore or from closing a descriptor after a successful action, in which case the
        // result is dropped.
        if (code != NetworkNamespaceErrorCode.Success)
        {
            throw new NetworkNamespaceException(code, errorMessage ?? "An error occurred while executing the action in the network namespace.");
        }
        else
        {
            return result;
        }
    }
    /// <summary>
    /// Internal method to execute an action within a specifc network namespace.
    /// </summary>
    /// <remarks>
    /// This method uses a lock to ensure thread safety and ensures that the original network namespace is restored after execution.
    /// </remarks>
    /// <typeparam name="T"></typeparam>
    /// <param name="action">The action/instructions that will be executed inside the namespace</param>
    /// <param name="nsName">The name of the network namespace (e.g., "red1")</param>
    /// <param name="result">The result of the action</param>
    /// <returns>Returns a tuple containing an error code, an error message and an exception.</returns>
    [SupportedOSPlatform("Linux")]
    private static (NetworkNamespaceErrorCode Code, string? Message, Exception? Exception) ExecuteInNamespaceInternal<T>(Func<T> action, string nsName, out T result)
    {
        // The out parameter must be set on every return path, including the early error returns
        // before the action runs.
        result = default!;
        string targetNsPath = GetNamespacePath(nsName);

        // File descriptors (FDs)
        int currentNsFd = -1;
        int targetNsFd = -1;

        // State tracking
        var code = NetworkNamespaceErrorCode.Success;
        string? errorMessage = null;
        Exception? actionException = null;

        // setns changes the namespace of the calling OS thread only, so the managed thread must
        // stay on one OS thread from the switch until the restore.
        Thread.BeginThreadAffinity();
        // Only one thread at a time goes through this open, switch and restore sequence.
        lock (Lock)
        {
            try
            {
                // Open Current NS
                currentNsFd = open("/proc/self/ns/net", O_RDONLY);
                // This early return still goes through the finally block, so the thread affinity
                // taken above is released.
                if (currentNsFd == -1) return (NetworkNamespaceErrorCode.OpenFileDescriptorError, $"Open current namespace failed: {GetLastErrorNumber()}", null);

                // Open Target NS
                targetNsFd = open(targetNsPath, O_RDONLY);
                // A missing or misspelt name fails here, because no file exists under that path;
                // the current namespace descriptor is then closed in the finally block.
                if (targetNsFd == -1)
                {
                    return (NetworkNamespaceErrorCode.OpenFileDescriptorError, $"Open target namespace {targetNsPath} failed: {GetLastErrorNumber()}", null);
                }

                // Switch TO Target
                if (setns(targetNsFd, 0) == -1)
                {   // 0 means any namespace type
                    // Read errno straight after the failing call, before any other interop call
                    // can overwrite it.
                    int err = GetLastErrorNumber();
                    return (NetworkNamespaceErrorCode.SetNamespaceError, $"Switch to target {targetNsPath} failed: {err}", null);
                }
                
                // The action runs only after a successful switch, and its exception is held back
                // so that the restore below always runs.
                try
                {
                    // Execute Action
                    result = action();
                }
                catch (Exception ex)
                {
                    // Capture action failure, but CONTINUE to restore namespace
                    actionException = ex;
                }
                // The restore uses the descriptor opened before the switch; without it, the thread
                // would stay in the target namespace after this method returns.
                if (setns(currentNsFd, 0) == -1)
                {
                    code = NetworkNamespaceErrorCode.SetNamespaceError;
                    errorMessage = $"CRITICAL: Failed to restore original namespace. Thread is effectively poisoned. Errno: {GetLastErrorNumber()}";
                }

            }
            finally
            {
                // Close Current
                if (currentNsFd != -1 && close(currentNsFd) == -1)
                {
                    // A close failure overwrites any earlier code and message, including a failed
                    // restore; the last failure wins.
                    code = NetworkNamespaceErrorCode.CloseFileDescriptorError;
                    errorMessage = $"CRITICAL: Close file descriptor for {"/proc/self/ns/net"} failed: {GetLastErrorNumber()}";
                }
                // Close Target
                if (targetNsFd != -1 && close(targetNsFd) == -1)
                {
                    code = NetworkNamespaceErrorCode.CloseFileDescriptorError;
                    errorMessage = $"CRITICAL: Close file descriptor for {targetNsPath} failed: {GetLastErrorNumber()}";
                }

                // Ends the affinity started before the lock on every path, including the early
                // returns.
                Thread.EndThreadAffinity();
            }
            return (code, errorMessage, actionException);
        }
    }
    /// <summary>
    /// Returns the errno saved by the last interop call declared with SetLastError.
    /// </summary>
    private static int GetLastErrorNumber()
    {
        return Marshal.GetLastPInvokeError();
    }
    /// <summary>
    /// Constructs the full file path for a network namespace based on its name.
    /// Network namespaces in Linux are typically found under /var/run/netns/.
    /// </summary>
    /// <param name="nsName">The name of the network namespace (e.g., "red1").</param>
    /// <returns>The full path to the namespace file (e.g., "/var/run/netns/red1").</returns>
    private static string GetNamespacePath(string nsName)
    {
        // The name is inserted unchecked, so for example "red1" gives "/var/run/netns/red1".
        return $"/var/run/netns/{nsName}";
    }
}
