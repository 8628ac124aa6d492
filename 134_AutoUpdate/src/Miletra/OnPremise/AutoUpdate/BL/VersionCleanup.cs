/*
 * Deletes stored update versions once every known installation has reached them, and turns off the
 * update trigger when nothing is left to install. Both methods act only when this machine is the
 * primary server. CleanupOldVersionsAsync checks every stored version, and CleanupVersionAsync
 * checks just the one version it is given.
 */
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class VersionCleanup :
    IVersionCleanup
{
    private readonly ILogger<VersionCleanup> _logger;
    private readonly IAutoUpdateVersionRepository _autoUpdateVersionRepository;
    private readonly IAutoUpdateConfigRepository _autoUpdateConfigRepository;

    public VersionCleanup(ILogger<VersionCleanup> logger,
        IOptionsMonitor<DevelopmentOptions> developmentOptions,
        IAutoUpdateVersionRepository autoUpdateVersionRepository,
        IAutoUpdateConfigRepository autoUpdateConfigRepository)
    {
        _logger = logger;
        _autoUpdateVersionRepository = autoUpdateVersionRepository;
        _autoUpdateConfigRepository = autoUpdateConfigRepository;
    }

    public async Task CleanupOldVersionsAsync(AllMiletraInstallations miletraInstallations, string currentVersion, CancellationToken cancellationToken)
    {
        if (!miletraInstallations.IsThisMachineThePrimaryServer())
            return;

        var versions = await _autoUpdateVersionRepository.GetUpdateVersionsAsync(cancellationToken);
        // Example: installs at 2.1 and 2.3 with stored 2.0, 2.1 and 2.2 remove 2.0 and 2.1, and
        // 2.2 stays because the 2.1 install has not reached it. With no installs, All is true, so
        // every version is removed.
        var versionsToRemove = versions
            .Where(v => miletraInstallations.Installs
                .All(e => VersionUtils.CompareVersions(e.Version, v.Version).Value >= 0))
            .Select(av => av.Version)
            .ToList();

        foreach (var version in versionsToRemove)
        {
            _logger.LogInformation("Cleaning up old version {@Version}", version);
            await _autoUpdateVersionRepository.RemoveUpdateAsync(version, cancellationToken);
        }

        // This also holds when the repository returned no versions, since 0 equals 0, so the
        // trigger is disabled then as well.
        if (versionsToRemove.Count == versions.Count)
        {
            await _autoUpdateConfigRepository.DisableTriggered(cancellationToken);
        }
    }

    public async Task CleanupVersionAsync(AllMiletraInstallations miletraInstallations, string version, CancellationToken cancellationToken)
    {
        // The version is removed, and the trigger disabled, only if no installation is still below
        // it; otherwise nothing changes.
        if (miletraInstallations.IsThisMachineThePrimaryServer() && miletraInstallations.Installs.All(e => VersionUtils.CompareVersions(e.Version, version).Value >= 0))
        {
            _logger.LogInformation("All installations are at the latest version ({@Version}) or later", version);
            await _autoUpdateVersionRepository.RemoveUpdateAsync(version, cancellationToken);
            await _autoUpdateConfigRepository.DisableTriggered(cancellationToken);
        }
    }
}
