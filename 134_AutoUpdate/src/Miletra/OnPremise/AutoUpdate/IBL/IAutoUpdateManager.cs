/*
 * Declares updating all components to a version, which yields a Version on success, and rolling
 * back. Both take a flag for whether this server is primary.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IAutoUpdateManager
{
    Task<Result<Version>> UpdateAllToVersion(StartUpdateInformation startUpdateInformation, bool isPrimary, CancellationToken cancellationToken);
    Task<Result> Rollback(bool isPrimary, StartUpdateInformation startUpdateInfo, MiletraInstallation miletraInstallation, CancellationToken stoppingToken);
}
