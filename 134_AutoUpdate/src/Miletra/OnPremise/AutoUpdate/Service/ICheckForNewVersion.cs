using FluentResults;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Service;

/// <summary>
/// Decides whether to look for a new version, runs the check and registers the versions it finds.
/// </summary>
public interface ICheckForNewVersion
{
    /// <summary>
    /// Check for update version in DB for a new version
    /// </summary>
    Task<bool> ShouldCheckForNewVersionAsync(CancellationToken stoppingToken);

    /// <summary>
    /// Execute checking of new version
    /// </summary>
    Task ExecuteAsync(string currentVersion, bool keepCurrentVersion, CancellationToken stoppingToken);

    /// <summary>
    /// The IT package version comes from a separate lookup from the on-premises package version.
    /// </summary>
    Task<Result<AutoUpdateVersion>> GetNewestItVersionAsync(CancellationToken stoppingToken);

    /// <summary>
    /// Records the given version and returns the stored entry as a result.
    /// </summary>
    Task<Result<AutoUpdateVersion>> RegisterVersionAsync(string version, CancellationToken stoppingToken);
}
