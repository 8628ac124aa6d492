/*
 * Reads and writes auto-update history rows through Entity Framework Core. Most lookups match a
 * server either by the row's ScanServer or by the MachineName of its linked website install. Each
 * public method opens its own short-lived context from the injected factory and disposes it before
 * returning, so no context or tracked entity is shared between calls. Two query builders are
 * static methods that take a context, so a caller already holding a context can compose the same
 * filters.
 */
using System.Linq.Expressions;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class AutoUpdateHistoryRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory) : IAutoUpdateHistoryRepository
{
  /// <summary>
  /// Statuses that GetHasFailedInstall counts as a failed install; Contains over this list becomes
  /// a set-membership filter on Status in the query.
  /// </summary>
  private static readonly List<string> FailedStatuses = ["Reverted", "Aborted", "ManualUpdateRequired"];

  public async Task AddHistoryAsync(AutoUpdateHistory history, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    await context.AutoUpdateHistory.AddAsync(history, cancellationToken);
    await context.SaveChangesAsync(cancellationToken);
  }

  /// <summary>
  /// Returns the first matching row with no ordering, so when several rows match, which one comes
  /// back is not fixed.
  /// </summary>
  public async Task<AutoUpdateHistory?> GetByServerNameAndVersionAndStatus(string serverName, string version, string status, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    return await context.AutoUpdateHistory.FirstOrDefaultAsync(x => (string.Equals(x.ScanServer, serverName) || (x.WebsiteInstall != null && string.Equals(x.WebsiteInstall.MachineName, serverName))) && string.Equals(x.Version, version) && x.Status == status, cancellationToken);
  }

  /// <summary>
  /// Unlike the server-name lookups, this matches ScanServer and WebsiteInstallId directly rather
  /// than the install's machine name. It picks the newest row by InstallationDate only, with no
  /// tie-break on id.
  /// </summary>
  public async Task<AutoUpdateHistory?> GetLatestForMachineAndVersionAndStatus(string scanServer, int? websiteInstallId, string version, string status, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    return await context.AutoUpdateHistory
      .OrderByDescending(x => x.InstallationDate)
      .FirstOrDefaultAsync(x => x.ScanServer == scanServer && x.WebsiteInstallId == websiteInstallId && string.Equals(x.Version, version) && x.Status == status, cancellationToken);
  }

  public async Task<List<AutoUpdateHistory>> GetByServerNamesAndVersion(IList<string> serverNames, string version, CancellationToken cancellationToken)
  {
    // An empty list returns early without opening a context.
    if (!serverNames.Any())
      return [];

    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    // Only the version filter runs in the database. The install is included so the server-name
    // match below can read MachineName in memory, after every row of that version has been loaded.
    return (await context.AutoUpdateHistory
      .Include(x => x.WebsiteInstall)
      .Where(x => string.Equals(x.Version, version))
      .ToListAsync(cancellationToken))
      .Where(a => serverNames.Any(e => string.Equals(e, a.ScanServer) || (a.WebsiteInstall != null && string.Equals(a.WebsiteInstall.MachineName, e))))
      .ToList();
  }

  /// <summary>
  /// True when any row for the server and version carries one of the failed statuses.
  /// </summary>
  public async Task<bool> GetHasFailedInstall(string serverName, string version, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    return await context.AutoUpdateHistory.FirstOrDefaultAsync(x => (string.Equals(x.ScanServer, serverName) || (x.WebsiteInstall != null && string.Equals(x.WebsiteInstall.MachineName, serverName))) && string.Equals(x.Version, version) && FailedStatuses.Contains(x.Status), cancellationToken) != null;
  }

  public async Task<AutoUpdateHistory?> GetLatestForServerName(string serverName, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);

    return await context.AutoUpdateHistory
      .Where(x => string.Equals(x.ScanServer, serverName) || (x.WebsiteInstall != null && string.Equals(x.WebsiteInstall.MachineName, serverName)))
      .OrderByDescending(x => x.InstallationDate)
      .ThenByDescending(x => x.AutoUpdateHistoryId)
      .FirstOrDefaultAsync(cancellationToken);
  }

  public async Task<Dictionary<string, LatestHistory>> GetLatestForServerNames(IReadOnlyCollection<string> serverNames, CancellationToken cancellationToken)
  {
    // Empty input returns an empty dictionary that still ignores case, the same as the filled
    // result.
    if (serverNames.Count == 0)
      return new Dictionary<string, LatestHistory>(StringComparer.OrdinalIgnoreCase);

    await using AutoUpdateContext context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    List<LatestHistory> groupedHistory = await LatestForServerNamesQuery(context, serverNames).ToListAsync(cancellationToken);
    // Keys come from the query's group keys and are looked up ignoring case.
    return groupedHistory.ToDictionary(x => x.ServerName, StringComparer.OrdinalIgnoreCase);
  }

  internal static IQueryable<LatestHistory> LatestForServerNamesQuery(AutoUpdateContext context, IReadOnlyCollection<string> serverNames)
    => context.AutoUpdateHistory
      .Where(x => serverNames.Contains(x.ScanServer) || (x.WebsiteInstall != null && serverNames.Contains(x.WebsiteInstall.MachineName)))
      .GroupBy(x => x.ScanServer ?? x.WebsiteInstall.MachineName)
      .Select(g => g
        .OrderByDescending(x => x.InstallationDate)
        .ThenByDescending(x => x.AutoUpdateHistoryId)
        .Select(x => new LatestHistory(g.Key, x.Status, x.Version))
        .First());

  public async Task<bool> AnyForServerNameAndVersionAndStatuses(string serverName, string version, IReadOnlyCollection<string> statuses, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    // Reuses the shared query, so this check applies the same filter as any other caller of
    // ForServerNameAndVersionAndStatusesQuery.
    return await ForServerNameAndVersionAndStatusesQuery(context, serverName, version, statuses).AnyAsync(cancellationToken);
  }

  /// <summary>
  /// Uses the same server-name match as the other lookups, narrowed to one version and to any
  /// status in the given collection. An empty collection matches nothing.
  /// </summary>
  internal static IQueryable<AutoUpdateHistory> ForServerNameAndVersionAndStatusesQuery(AutoUpdateContext context, string serverName, string version, IReadOnlyCollection<string> statuses)
    => context.AutoUpdateHistory.Where(x => (string.Equals(x.ScanServer, serverName) || (x.WebsiteInstall != null && string.Equals(x.WebsiteInstall.MachineName, serverName))) && string.Equals(x.Version, version) && statuses.Contains(x.Status));

  /// <summary>
  /// True when any row exists for the version, whatever its server or status.
  /// </summary>
  public async Task<bool> Any(string version, CancellationToken cancellationToken)
  {
    await using var context = await dbContextFactory.CreateDbContextAsync(cancellationToken);
    return await context.AutoUpdateHistory.AnyAsync(x => string.Equals(x.Version, version), cancellationToken);
  }
}
