// Missing product implementation (134) of IExecuteSelfUpdate: hands the replacement of this service to the SelfUpdate
// program (not in the repository) and sets the continue flag so the update goes on after the restart.
using System.Diagnostics;
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public class ExecuteSelfUpdate(IFileSystem fileSystem, IContinueUpdateFlag continueUpdateFlag, ILogger<ExecuteSelfUpdate> logger) : IExecuteSelfUpdate
{
    public Task<Result> StartUpdate(SelfUpdateParameters parameters, CancellationToken cancellationToken)
    {
        if (!fileSystem.File.Exists(parameters.SelfUpdateExecutablePath))
            return Task.FromResult(Result.Fail($"The self-update program {parameters.SelfUpdateExecutablePath} does not exist."));
        if (!continueUpdateFlag.SetContinueUpdateFlag())
            return Task.FromResult(Result.Fail("The continue-update flag could not be set."));

        var start = new ProcessStartInfo(parameters.SelfUpdateExecutablePath) { UseShellExecute = false };
        foreach (var (name, value) in new[] { ("--service", parameters.Service), ("--source", parameters.Source), ("--destination", parameters.Destination),
                     ("--backup", parameters.BackupLocation), ("--hash", parameters.Hash) })
        {
            start.ArgumentList.Add(name);
            start.ArgumentList.Add(value ?? string.Empty);
        }

        using var process = Process.Start(start);
        logger.LogInformation("Self-update started (PID {Pid}) for service {Service}", process?.Id, parameters.Service);
        return Task.FromResult(process == null ? Result.Fail("The self-update program could not be started.") : Result.Ok());
    }
}
