/*
 * Reads and updates NetworkDiscoveryMigration rows through Entity Framework Core, creating a
 * short-lived AutoUpdateContext from the factory in each method, so an entity returned by the read
 * is detached when it is later passed to UpdateAsync.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository
{
    public class NetworkDiscoveryMigrationRepository : INetworkDiscoveryMigrationRepository
    {
        private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

        public NetworkDiscoveryMigrationRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        public async Task<NetworkDiscoveryMigration> GetNewMigrationGetAsync(CancellationToken cancellationToken)
        {
            await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);

            // A migration is chosen only if Ended is null and its lowercased Status does not
            // contain "error". For example, statuses null, "Running" and "ERROR: timeout" leave
            // the first two, and the earliest Started wins. Null is returned when none match.
            return await dbContext.NetworkDiscoveryMigration
                .Where(m => m.Ended == null && (m.Status == null || !m.Status.ToLower().Contains(@"error")))
                .OrderBy(m => m.Started)
                .FirstOrDefaultAsync(cancellationToken);
        }

        public async Task UpdateAsync(NetworkDiscoveryMigration migration, CancellationToken cancellationToken)
        {
            await using var dbContext = await _dbContextFactory.CreateDbContextAsync(cancellationToken);

            // Update attaches the detached entity as modified, so its values are written back even
            // though another context loaded it.
            dbContext.NetworkDiscoveryMigration.Update(migration);
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}
