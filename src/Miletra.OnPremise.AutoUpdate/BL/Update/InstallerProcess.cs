// Missing product implementation (134) of IInstallerProcess: runs the downloaded installer and waits for it.
using System.Diagnostics;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public class InstallerProcess(ILogger<InstallerProcess> logger) : IInstallerProcess
{
    /// <summary>The installer's exit code; an installer still running after the timeout gives an InstallerStillRunningError.</summary>
    public async Task<Result<int>> Run(string installerPath, string arguments, TimeSpan timeout)
    {
        // A downloaded file carries no execute bit outside Windows.
        if (!OperatingSystem.IsWindows())
            File.SetUnixFileMode(installerPath, File.GetUnixFileMode(installerPath) | UnixFileMode.UserExecute);

        using var process = Process.Start(new ProcessStartInfo(installerPath, arguments) { UseShellExecute = false });
        if (process == null)
            return Result.Fail($"The installer {installerPath} could not be started.");

        logger.LogInformation("Installer started (PID {Pid}): {Path} {Arguments}", process.Id, installerPath, arguments);
        using var cts = new CancellationTokenSource(timeout);
        try
        {
            await process.WaitForExitAsync(cts.Token);
        }
        catch (OperationCanceledException)
        {
            return Result.Fail(new InstallerStillRunningError($"The installer is still running after {timeout}."));
        }

        logger.LogInformation("Installer exited with code {ExitCode}", process.ExitCode);
        return Result.Ok(process.ExitCode);
    }
}
