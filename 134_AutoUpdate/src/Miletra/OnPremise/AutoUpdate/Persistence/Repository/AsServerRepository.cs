/*
 * Reads AsServer rows, creating and disposing a fresh AutoUpdateContext from the factory on each
 * call, so no context is shared between lookups.
 */
using Microsoft.EntityFrameworkCore;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class AsServerRepository : IAsServerRepository
{

    private IDbContextFactory<AutoUpdateContext> _dbContextFactory;
    public AsServerRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }
    public async Task<AsServer> GetAsServerAsync(string serverName, CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Yields null when no ServerName matches, and with duplicate names only the first row
        // returned is used.
        return await context.AsServer.FirstOrDefaultAsync(x => string.Equals(x.ServerName, serverName), cancellationToken);
    }

    public async Task<List<AsServer>> GetAsServersAsync(CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Loads every row unfiltered and unordered, so the list order is whatever the database
        // returns.
        return await context.AsServer.ToListAsync(cancellationToken);
    }
}
