/*
 * Declares an async, cancellable migration run for one installation.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IBL.Migration;

public interface IMigrateToNetworkDiscovery
{
    Task RunMigrationProcess(MiletraInstallation installation, CancellationToken stoppingToken);
}
