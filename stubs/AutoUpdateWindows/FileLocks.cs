// Stand-in for the Windows Restart Manager (rstrtmgr.dll) behind 134's FileLockHandler: the processes that hold files of
// the installation open are found in /proc/<pid>/fd and ended (this process is left alone).
using FluentResults;
using Microsoft.Extensions.Logging;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;

namespace Miletra.Stubs.AutoUpdateWindows;

public class ProcFileLockHandler(ILogger<ProcFileLockHandler> logger) : IFileLockHandler
{
    public async Task<Result> StopProcesses(MiletraInstallation installation)
    {
        var root = Path.GetFullPath(installation.InstallLocation).TrimEnd('/') + "/";
        foreach (var dir in Directory.GetDirectories("/proc"))
        {
            if (!int.TryParse(Path.GetFileName(dir), out var pid) || pid == Environment.ProcessId) continue;
            string[] fds;
            try { fds = Directory.GetFileSystemEntries(Path.Combine(dir, "fd")); }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException) { continue; }
            if (!fds.Any(fd => new FileInfo(fd).LinkTarget is { } target && target.StartsWith(root, StringComparison.Ordinal))) continue;
            try
            {
                using var process = System.Diagnostics.Process.GetProcessById(pid);
                logger.LogInformation("Ending process {Pid} ({Name}), it holds files of {Root} open", pid, process.ProcessName, root);
                process.Kill(entireProcessTree: true);
                await process.WaitForExitAsync(new CancellationTokenSource(TimeSpan.FromSeconds(12)).Token);
            }
            catch (ArgumentException) { }
            catch (OperationCanceledException) { return Result.Fail("Error during stopping processes"); }
        }
        return Result.Ok();
    }
}
