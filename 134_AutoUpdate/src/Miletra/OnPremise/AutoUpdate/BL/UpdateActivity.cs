using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IPersistence;

namespace Miletra.OnPremise.AutoUpdate.BL;

/// <summary>
/// Decides which asset servers count as actively updating. Row status alone isn't trustworthy:
/// an install that stops without finishing can leave the status at "Updating" or "Restarting".
///
/// An updating server has a nonterminal status and heartbeated recently.
/// </summary>
public class UpdateActivity(
    IAutoUpdateHistoryRepository autoUpdateHistoryRepository,
    IAutoUpdateServiceRepository autoUpdateServiceRepository,
    TimeProvider timeProvider) : IUpdateActivity
{
    /// <summary>
    /// Returns the subset of serverNames whose latest history status is Updating or Restarting and
    /// whose last poll is under HeartbeatTimeout old. A name with no history row is left out.
    /// </summary>
    public async Task<IReadOnlyCollection<string>> GetUpdatingAsync(
        IReadOnlyCollection<string> serverNames,
        CancellationToken cancellationToken)
    {
        if (serverNames.Count == 0)
        {
            return [];
        }

        // One query each instead of two per server.
        var latest = await autoUpdateHistoryRepository.GetLatestForServerNames(serverNames, cancellationToken);

        var updatingServers = serverNames
            .Where(serverName => latest.TryGetValue(serverName, out var history) &&
                                 UpdatingStatuses.Contains(history.Status))
            .ToList();

        // Skips the heartbeat query when no server has an updating status.
        if (updatingServers.Count == 0)
        {
            return [];
        }

        var lastSeen = await autoUpdateServiceRepository.GetLastPolledUtc(updatingServers, cancellationToken);

        // A server with no heartbeat, or a heartbeat older than the timeout, counts as stale.
        return updatingServers
            .Where(serverName => IsHeartbeatFresh(lastSeen.GetValueOrDefault(serverName)))
            .ToList();
    }

    /// <summary>
    /// True only when the server's latest status is updating toward a version other than the given
    /// one (compared ignoring case) and its heartbeat is fresh. Missing history gives false.
    /// </summary>
    public async Task<bool> IsMovingToAnotherVersionAsync(
        string serverName,
        string version,
        CancellationToken cancellationToken)
    {
        var latest = await autoUpdateHistoryRepository.GetLatestForServerName(serverName, cancellationToken);

        if (latest is null ||
            !UpdatingStatuses.Contains(latest.Status) ||
            string.Equals(latest.Version, version, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return IsHeartbeatFresh(await autoUpdateServiceRepository.GetLastPolledUtc(serverName, cancellationToken));
    }

    private bool IsHeartbeatFresh(DateTime? lastSeen)
    {
        // The bound is strict: a poll exactly 15 minutes old is stale. With no poll recorded, the
        // result is false.
        return lastSeen.HasValue &&
               timeProvider.GetUtcNow().UtcDateTime - lastSeen.Value < HeartbeatTimeout;
    }

    internal static readonly TimeSpan HeartbeatTimeout = TimeSpan.FromMinutes(15);

    private static readonly HashSet<string> UpdatingStatuses = new()
    {
        "Updating",
        "Restarting"
    };
}
