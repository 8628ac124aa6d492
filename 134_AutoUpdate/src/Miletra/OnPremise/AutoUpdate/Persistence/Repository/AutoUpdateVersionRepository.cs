/*
 * Stores and queries update-version records through Entity Framework Core. Every public method
 * opens its own short-lived context from the injected factory and disposes it before returning, so
 * returned entities are no longer tracked and nothing is shared between calls. Version strings
 * from callers are turned into sortable form before they are compared with the stored
 * VersionSortable column, and removal and "newest"/"above" queries rely on that column.
 */
using System.Linq;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class AutoUpdateVersionRepository : IAutoUpdateVersionRepository
{
    /// <summary>
    /// Only the factory is kept; contexts are created per call, so concurrent calls on one
    /// repository each get their own context.
    /// </summary>
    private IDbContextFactory<AutoUpdateContext> _dbContextFactory;

    public AutoUpdateVersionRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }

    public async Task AddUpdateVersionAsync(AutoUpdateVersion updateVersion, CancellationToken cancellationToken)
    {
        // AddAsync only stages the entity; the row is written when SaveChangesAsync runs on this
        // same context.
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        await context.AutoUpdateVersions.AddAsync(updateVersion, cancellationToken);
        await context.SaveChangesAsync(cancellationToken);
    }

    public async Task<List<AutoUpdateVersion>> GetUpdateVersionsAsync(CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        return await context.AutoUpdateVersions.ToListAsync(cancellationToken);
    }

    public async Task<bool> HasInstallableVersionAboveAsync(string version, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var versionSortable = VersionUtils.GetVersionSortable(version);
        // The query is built as IQueryable, so AnyAsync runs as a single existence check in the
        // database instead of loading rows.
        return await InstallableVersionsAboveQuery(context, versionSortable).AnyAsync(cancellationToken);
    }

    public async Task RemoveUpdateAsync(string version, CancellationToken cancellationToken)
    {
        // long.Parse throws if the sortable form is not a plain integer that fits in a long,
        // before any database work starts.
        var versionLong = long.Parse(VersionUtils.GetVersionSortable(version));
        await RemoveUpdateAsync(versionLong, cancellationToken);
    }

    public Task RemoveUpdateAsync(long versionLong, CancellationToken cancellationToken)
    {
        // Passing null keeps nothing, since string.Equals with null matches only a row whose
        // Version is also null.
        return RemoveUpdateAsync(versionLong, keepVersion: null, cancellationToken);
    }

    public Task RemoveUpdateAsync(long versionLong, string? keepVersion, CancellationToken cancellationToken)
    {
        return RemoveUpdateAsyncCore(versionLong, keepVersion, cancellationToken);
    }

    private async Task RemoveUpdateAsyncCore(long versionLong, string? keepVersion, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Every row is loaded first and filtered in memory, so long.Parse runs on each stored
        // VersionSortable and throws on any row that is not numeric.
        var allVersions = await context.AutoUpdateVersions.ToListAsync(cancellationToken);
        // Removes every row at or below the limit except the one matching keepVersion, ignoring
        // case; for limit 5 and rows "3", "5", "7", rows 3 and 5 are removed unless one is the
        // kept version.
        var versionsToRemove = allVersions
            .Where(x => long.Parse(x.VersionSortable) <= versionLong && !string.Equals(x.Version, keepVersion, StringComparison.OrdinalIgnoreCase))
            .ToList();
        // Skipping SaveChangesAsync when nothing matched avoids an empty save.
        if (versionsToRemove.Count > 0)
        {
            context.AutoUpdateVersions.RemoveRange(versionsToRemove);
            await context.SaveChangesAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Internal and static so other code can compose the filter with its own context. The string
    /// comparison is strict, so the given version itself never counts, and rows flagged for manual
    /// installation are excluded.
    /// </summary>
    internal static IQueryable<AutoUpdateVersion> InstallableVersionsAboveQuery(AutoUpdateContext context, string versionSortable)
    {
        return context.AutoUpdateVersions
            .Where(x => !x.IsManualInstallationRequired && string.Compare(x.VersionSortable, versionSortable) > 0);
    }

    public async Task<AutoUpdateVersion?> GetUpdateVersionAsync(string version, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var autoUpdateVersion = await context.AutoUpdateVersions.FirstOrDefaultAsync(x => x.Version.Equals(version), cancellationToken);
        return autoUpdateVersion;
    }

    public async Task<AutoUpdateVersion?> GetUpdateVersionWithSubComponentsAsync(string version, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var autoUpdateVersion = await context.AutoUpdateVersions.Include(x => x.Subcomponents)
                                                     .FirstOrDefaultAsync(x => x.Version.Equals(version), cancellationToken);
        return autoUpdateVersion;
    }

    public async Task<AutoUpdateVersion?> GetNewestUpdateVersionAsync(CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Newest is chosen by descending order of the VersionSortable string; an empty table
        // yields null.
        var autoUpdateVersion = await context.AutoUpdateVersions.OrderByDescending(x => x.VersionSortable)
                                                     .FirstOrDefaultAsync(cancellationToken);
        return autoUpdateVersion;
    }

    public async Task<AutoUpdateVersion?> GetNewestUpdateVersionWithSubComponentsAsync(CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Include loads the related Subcomponents in the same query, so they are usable after the
        // context is disposed.
        var autoUpdateVersion = await context.AutoUpdateVersions.Include(v => v.Subcomponents)
                                                     .OrderByDescending(x => x.VersionSortable).FirstOrDefaultAsync(cancellationToken);

        return autoUpdateVersion;
    }

    public async Task SetToManualRequired(string version, CancellationToken cancellationToken)
    {
        // Null or empty input returns without opening a context.
        if (string.IsNullOrEmpty(version))
        {
            return;
        }

        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var autoUpdateVersion = await context.AutoUpdateVersions.FirstOrDefaultAsync(x => x.Version.Equals(version), cancellationToken);
        // A version with no row is ignored silently, with no exception.
        if (autoUpdateVersion != null)
        {
            autoUpdateVersion.IsManualInstallationRequired = true;
            await context.SaveChangesAsync(cancellationToken);
        }
    }

    public async Task ClearManualInstallationRequiredAsync(string version, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var autoUpdateVersion = await context.AutoUpdateVersions.FirstOrDefaultAsync(x => x.Version.Equals(version), cancellationToken);
        // The property pattern both null-checks and tests the flag, so a save happens only when
        // the flag actually changes from true to false.
        if (autoUpdateVersion is { IsManualInstallationRequired: true })
        {
            autoUpdateVersion.IsManualInstallationRequired = false;
            await context.SaveChangesAsync(cancellationToken);
        }
    }
}
