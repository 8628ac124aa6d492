/*
 * Declares the migration prerequisite checks for an installation, which return a result object. It
 * also declares an async test of whether the database supports migration.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.IBL.Migration;

public interface IMigrateToNetworkDiscoveryPrerequisitehecks
{
    Task<NetworkDiscoveryMigrationPrerequisitesResult> CheckPrerequisites(MiletraInstallation installation, CancellationToken stoppingToken);
    Task<bool> DoesDbSupportMigration(CancellationToken cancellationToken);
}
