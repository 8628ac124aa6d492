/*
 * Declares an async stop of an installation's processes that returns a Result.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IFileLockHandler
{
    Task<Result> StopProcesses(MiletraInstallation installation);
}
