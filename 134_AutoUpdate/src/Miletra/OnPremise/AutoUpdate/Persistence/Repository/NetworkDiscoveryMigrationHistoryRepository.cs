/*
 * Declares a public repository type for migration history that implements
 * INetworkDiscoveryMigrationHistoryRepository and has no members of its own.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository
{
    public class NetworkDiscoveryMigrationHistoryRepository : INetworkDiscoveryMigrationHistoryRepository
    {
    }
}
