/*
 * Declares an async migration verification that returns a Result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Migration;

public interface IMigrateToNetworkDiscoveryVerifier
{
    Task<Result> VerifyMigration(CancellationToken stoppingToken);
}
