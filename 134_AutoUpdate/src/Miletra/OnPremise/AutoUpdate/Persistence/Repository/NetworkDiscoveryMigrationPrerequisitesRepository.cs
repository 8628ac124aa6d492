/*
 * Stores network discovery migration prerequisite results through Entity Framework Core, opening a
 * new AutoUpdateContext from the injected factory for each write, so calls share no context.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository
{
    internal class NetworkDiscoveryMigrationPrerequisitesRepository : INetworkDiscoveryMigrationPrerequisitesRepository
    {
        private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

        public NetworkDiscoveryMigrationPrerequisitesRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }
        public async Task AddAsync(NetworkDiscoveryMigrationPrerequisitesResult result, CancellationToken cancellationToken)
        {
            // The context lives only for this call and is disposed on return; the result is
            // tracked as added and then written by one SaveChangesAsync.
            await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);

            await dbContext.NetworkDiscoveryMigrationPrerequisites.AddAsync(result, cancellationToken);
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}
