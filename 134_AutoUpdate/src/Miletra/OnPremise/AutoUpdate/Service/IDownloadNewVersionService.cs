using FluentResults;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Service;

/// <summary>
/// Downloads and installs in one step; a failure is returned as a failed result.
/// </summary>
internal interface IDownloadNewVersionService
{
    /// <summary>
    /// Downloads a version from the artifacts server and install it
    /// </summary>
    /// <param name="autoUpdateVersion">version info of the new version</param>
    Task<Result> ExecuteAsync(AutoUpdateVersion autoUpdateVersion, CancellationToken stoppingToken);
}
