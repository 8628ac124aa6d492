/*
 * Stops the processes that hold files open in a Miletra installation so that its files can be
 * replaced. It lists every file under the install location except those under the AutoUpdate
 * executable's path, asks RestartManager which processes lock them, and drops the processes whose
 * names are on the exclusion list. Each remaining process is closed concurrently. The run fails
 * only if closing threw and the process is still alive.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class FileLockHandler : IFileLockHandler
{
    private readonly IFileSystem fs;
    private readonly ILogger<FileLockHandler> logger;

    public FileLockHandler(IFileSystem fileSystem, ILogger<FileLockHandler> logger)
    {
        fs = fileSystem;
        this.logger = logger;
    }

    /// <summary>
    /// Process names compared case-insensitively against Process.ProcessName; matching processes
    /// are left running even if they lock installation files.
    /// </summary>
    private static readonly string[] ExcludedProcesses =
    [
        "IISexpressSVC",
        "MiletraLocalDBService",
        "PrineMex",
        "w3wp",
    ];

    public async Task<Result> StopProcesses(MiletraInstallation installation)
    {
        // Declared outside the try so the finally block can dispose whatever process list was
        // obtained, even when a later step throws.
        IReadOnlyCollection<Process>? lockingProcesses = null;
        try
        {
            logger.LogInformation("Stopping processes that are locking files in the Miletra installation directory");
            var autoUpdateExe = installation.GetPath(fs, MiletraComponent.AutoUpdate, PathType.Absolute);

            // The AutoUpdate executable path is a prefix filter, so any file whose full path
            // starts with it is not checked for locks.
            var lockTargets = GetAllFilesRecursive(fs, installation.InstallLocation, [autoUpdateExe]).ToArray();
            lockingProcesses = RestartManager.GetLockingProcesses(
                lockTargets,
                (Action<string, Exception>)LogError);

            // The reassignment means the finally block disposes the filtered list.
            lockingProcesses = FindProcessesThatAreNotExcluded(lockingProcesses, ExcludedProcesses);

            logger.LogInformation(
                "Found {count} processes that are locking files in the Miletra installation directory",
                lockingProcesses.Count);
            if (lockingProcesses.Count == 0)
            {
                return Result.Ok();
            }

            logger.LogInformation("Attempting to close processes");
            // Every CloseProcess call starts here before anything is awaited, so all processes are
            // shut down in parallel and the whole step takes about 12 seconds at most rather than
            // 12 seconds per process.
            List<(Process Process, Task<Exception?> closeProcessTask)> tasks = [.. lockingProcesses.Select(p => (p, CloseProcess(p)))];

            await Task.WhenAll(tasks.Select(t => t.closeProcessTask));

            // Reading Result is safe here because WhenAll has already completed every task, and
            // CloseProcess reports failures by returning an exception rather than throwing.
            foreach ((Process process, Task<Exception?> closeProcessTask) in tasks.Where(t => t.closeProcessTask.Result is not null))
            {
                logger.LogError(
                    closeProcessTask.Result,
                    "Exception while closing process. ProcessName: {processName}. HasExited: {hasExited}",
                    process.ProcessName,
                    process.HasExited);
                // An exception is tolerated if the process ended anyway; the first one still
                // running makes the whole call fail.
                if (!process.HasExited)
                {
                    return Result.Fail("Error during stopping processes");
                }
            }

            logger.LogInformation("Processes closed successfully");
            return Result.Ok();
        }
        catch (Exception e)
        {
            logger.LogError(e, "Error during stopping processes");
            return Result.Fail("Error during stopping processes");
        }
        finally
        {
            if (lockingProcesses is not null)
            {
                foreach (Process process in lockingProcesses)
                {
                    process.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Plain StartsWith on full paths.
    /// </summary>
    private static IEnumerable<string> GetAllFilesRecursive(IFileSystem fs, string path, IReadOnlyCollection<string> excludePrefixes) =>
        fs.Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories)
            .Where(s => excludePrefixes.All(prefix => !s.StartsWith(prefix)));

    /// <summary>
    /// First asks the process to exit through its main window. If it is gone after 2 seconds it
    /// returns. Otherwise it waits 10 more seconds and then kills it together with its child
    /// processes. Any exception is returned to the caller instead of thrown.
    /// </summary>
    private static async Task<Exception?> CloseProcess(Process process)
    {
        try
        {
            process.CloseMainWindow();
            await Task.Delay(TimeSpan.FromSeconds(2));
            if (process.HasExited)
            {
                return null;
            }

            await Task.Delay(TimeSpan.FromSeconds(10));
            if (!process.HasExited)
            {
                process.Kill(true);
            }

            return null;
        }
        catch (Exception e)
        {
            return e;
        }
    }

    private static List<Process> FindProcessesThatAreNotExcluded(IReadOnlyCollection<Process> lockingProcesses,
        IReadOnlyCollection<string> exceptProcesses) =>
        [.. lockingProcesses.Where(p => !exceptProcesses.Contains(p.ProcessName,
            StringComparer.InvariantCultureIgnoreCase))];

    /// <summary>
    /// The message is passed as a structured argument rather than as the template, so braces inside
    /// it are not treated as placeholders.
    /// </summary>
    private void LogError(string msg, Exception ex) => logger.LogError(ex, "{msg}", msg);
}
