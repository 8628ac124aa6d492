/*
 * Declares one cancellable asynchronous call that stores a migration prerequisites result and
 * returns no value.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface INetworkDiscoveryMigrationPrerequisitesRepository
{
  Task AddAsync(NetworkDiscoveryMigrationPrerequisitesResult result, CancellationToken cancellationToken);
}
