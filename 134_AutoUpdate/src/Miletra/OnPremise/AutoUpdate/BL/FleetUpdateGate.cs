/*
 * Decides whether the primary server may move to a new version and whether a secondary may follow.
 * Secondaries are split into those not newer than the primary and, of those, those not on the
 * primary's version. In-progress updates, agreement on one version, and failed installs from the
 * update history then decide the gate.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Utilities;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class FleetUpdateGate : IFleetUpdateGate
{
    private IUpdateActivity updateActivity;
    private IAutoUpdateHistoryManager autoUpdateHistoryManager;

    public FleetUpdateGate(
        IUpdateActivity updateActivity,
        IAutoUpdateHistoryManager autoUpdateHistoryManager)
    {
        this.updateActivity = updateActivity;
        this.autoUpdateHistoryManager = autoUpdateHistoryManager;
    }

    public async Task<PrimaryGate> GetPrimaryGateAsync(
        AllMiletraInstallations installations,
        CancellationToken cancellationToken)
    {
        MiletraInstall? primary = installations.GetPrimary();
        List<MiletraInstall> secondaryInstalls = installations.Installs
            .Where(i => !string.Equals(i.MachineName, installations.PrimaryServer, StringComparison.OrdinalIgnoreCase))
            .ToList();
        // A secondary whose version cannot be compared counts as not newer.
        List<MiletraInstall> notNewerInstalls = primary is null
            ? secondaryInstalls
            : secondaryInstalls.Where(i => !IsNewer(i.Version, primary.Version)).ToList();
        List<MiletraInstall> notInstalled = primary is null
            ? secondaryInstalls
            : notNewerInstalls.Where(i => !IsSameVersion(i.Version, primary.Version)).ToList();

        // If any lagging secondary is mid-update, the gate stays closed and reports installing,
        // regardless of versions.
        var updatingInstalls = await updateActivity.GetUpdatingAsync(
            notInstalled.Select(i => i.MachineName).ToList(),
            cancellationToken);
        if (updatingInstalls.Count > 0)
        {
            return new PrimaryGate(IsOpen: false, [], notInstalled, Installing: true);
        }

        // Zero or one distinct version opens the gate. With primary 2.0 and secondaries on 1.0 and
        // 1.0, the count is 1. A newer secondary never blocks.
        if (notNewerInstalls.Select(i => i.Version).Distinct(StringComparer.OrdinalIgnoreCase).Count() <= 1)
        {
            return PrimaryGate.Open;
        }

        if (primary is null)
        {
            // No primary and divergent secondaries: closed, with no failed-install lookup.
            return new PrimaryGate(IsOpen: false, [], notInstalled, Installing: false);
        }

        // Only lagging secondaries are checked for failed installs of the primary's current
        // version.
        var failedInstallServers = await autoUpdateHistoryManager.GetServersWithFailedInstall(
            notInstalled.Select(i => i.MachineName).ToList(),
            primary.Version,
            cancellationToken);

        return new PrimaryGate(IsOpen: false, failedInstallServers.ToList(), notInstalled, Installing: false);
    }

    public async Task<bool> MaySecondaryInstallAsync(
        AllMiletraInstallations installations,
        string targetVersion,
        CancellationToken cancellationToken)
    {
        MiletraInstall? primary = installations.GetPrimary();
        // The activity lookup runs only when a primary exists and is already on the target
        // version. A primary moving elsewhere blocks secondaries.
        return primary is not null && IsSameVersion(primary.Version, targetVersion) &&
               !(await updateActivity.IsMovingToAnotherVersionAsync(
                   primary.MachineName,
                   targetVersion,
                   cancellationToken));
    }

    internal static bool IsSameVersion(string version, string other) =>
        string.Equals(version, other, StringComparison.OrdinalIgnoreCase);

    private static bool IsNewer(string a, string b) =>
        VersionUtils.CompareVersions(a, b) is { IsSuccess: true, Value: > 0 };
}
