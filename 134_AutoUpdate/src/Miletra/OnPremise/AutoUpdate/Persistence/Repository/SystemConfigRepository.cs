/*
 * Reads and saves the system configuration row through Entity Framework Core, creating a fresh
 * context from the factory for each call and disposing it afterwards, so no tracked state is kept
 * between calls.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class SystemConfigRepository : ISystemConfigRepository
{
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

    public SystemConfigRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }

    public async Task<SystemConfig?> GetSystemConfigAsync(CancellationToken cancellationToken)
    {
        await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        var systemConfigs = await dbContext.SystemConfig.ToListAsync(cancellationToken);
        // Returns null when the table has no rows; otherwise the first row of the loaded list.
        return systemConfigs.FirstOrDefault();
    }
    
    public async Task UpdateSystemConfigAsync(SystemConfig systemConfig, CancellationToken cancellationToken)
    {
        await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Update attaches the entity, which comes from an earlier, disposed context, as modified
        // so SaveChanges writes its columns.
        dbContext.SystemConfig.Update(systemConfig);
        await dbContext.SaveChangesAsync(cancellationToken);
    }
}
