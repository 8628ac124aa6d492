/*
 * Declares a read of a new migration record and an update that writes a migration back, both
 * asynchronous and cancellable.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface INetworkDiscoveryMigrationRepository
{
    Task<NetworkDiscoveryMigration> GetNewMigrationGetAsync(CancellationToken cancellationToken);

    Task UpdateAsync(NetworkDiscoveryMigration migration, CancellationToken cancellationToken);
}
