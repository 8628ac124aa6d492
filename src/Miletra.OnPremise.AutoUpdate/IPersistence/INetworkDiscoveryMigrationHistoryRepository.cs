// Missing product interface (134): registered in Configuration and implemented by the (empty) NetworkDiscoveryMigrationHistoryRepository.
namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface INetworkDiscoveryMigrationHistoryRepository
{
}
