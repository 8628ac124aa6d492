/*
 * Returns every website install row through Entity Framework Core, using a short-lived context
 * from the injected factory per call. The list is fully loaded before the context is disposed, so
 * callers get detached entities.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class WebsiteInstallRepository : IWebsiteInstallRepository
{
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

    public WebsiteInstallRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
    {
        _dbContextFactory = dbContextFactory;
    }

    public async Task<List<WebsiteInstall>> GetWebsiteInstallsAsync(CancellationToken cancellationToken)
    {
        await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
        return await dbContext.WebsiteInstall.ToListAsync(cancellationToken);
    }
}
