/*
 * Pairs a config key with an optional migration timestamp that stays null until set.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public class MigrateToNetworkDiscoveryConfig
{
    public required string Config { get; set; }
    public DateTime? MigrateToNetworkDiscovery { get; set; }
}
