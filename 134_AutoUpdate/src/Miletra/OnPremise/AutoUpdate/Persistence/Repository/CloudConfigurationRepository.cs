/*
 * Reads the cloud configuration row from the database. It opens a short-lived context from the
 * factory for the call and disposes it when the call returns.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

public class CloudConfigurationRepository : ICloudConfigurationRepository
{
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

    public CloudConfigurationRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }

    public async Task<CloudConfiguration?> GetConfigAsync(CancellationToken cancellationToken)
    {
        await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        // Without an ordering, this returns whichever row the provider yields first, or null when
        // the table is empty.
        return await context.CloudConfiguration.FirstOrDefaultAsync(cancellationToken);
    }
}
