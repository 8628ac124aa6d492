/*
 * Stores one timestamped status entry, with a description and a host name, tied by Guid to a
 * migration run. The empty constructor is there for Entity Framework to create instances.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public class NetworkDiscoveryMigrationHistory
{
    /// <summary>
    /// Constructor used by entity framework
    /// </summary>
    public NetworkDiscoveryMigrationHistory()
    {
    }
    
    public required int NetworkDiscoveryMigrationHistoryId { get; set; }

    public Guid NetworkDicoveryMigrationId { get; set; }

    public required string Description { get; set; }

    public required string HostName { get; set; }

    public required DateTime Timestamp { get; set; }

    public required string Status { get; set; }
}
