/*
 * Declares asynchronous reads and updates of migration configuration at two levels: a general
 * configuration and a per-server one looked up by a machine string. It also declares a yes-or-no
 * query across the server entries, and every call is cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IMigrateToNetworkDiscoveryConfigRepository
{
    Task<MigrateToNetworkDiscoveryConfig> GetConfigAsync(CancellationToken cancellationToken);
    Task UpdateConfigAsync(MigrateToNetworkDiscoveryConfig migrateToNetworkDiscoveryConfig, CancellationToken cancellationToken);
    Task<MigrateToNetworkDiscoveryConfig> GetServerConfigAsync(string machine, CancellationToken cancellationToken);
    Task UpdateServerConfigAsync(MigrateToNetworkDiscoveryConfig migrateToNetworkDiscoveryConfig, CancellationToken cancellationToken);
    Task<bool> AnyServerStillMigrated(CancellationToken cancellationToken);
}
