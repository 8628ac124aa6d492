/*
 * Tracks a single migration run: its Guid id, an optional cloud linking token, the on-premise and
 * discovery versions, a free-text status, and optional start and end times.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public class NetworkDiscoveryMigration
{
    public Guid NetworkDiscoveryMigrationId { get; set; }

    public string? CloudLinkingToken { get; set; }

    public string OnPremVersion { get; set; }

    public string? NetworkDiscoveryVersion { get; set; }

    public string Status { get; set; }

    public DateTime? Started { get; set; }
    public DateTime? Ended { get; set; }
    
    /// <summary>
    /// Builds a one-line log summary that reports only whether CloudLinkingToken is set, never its
    /// value, so a null or empty token prints "not filled in". Timestamps use the round-trip "o"
    /// format, and missing ones print the word null.
    /// </summary>
    public override string ToString() =>
        $"{nameof(NetworkDiscoveryMigrationId)}: {NetworkDiscoveryMigrationId}, " +
        $"{nameof(CloudLinkingToken)}: " +
        $"{(string.IsNullOrEmpty(CloudLinkingToken) ? "not " : "")}filled in, " +
        $"{nameof(OnPremVersion)}: {OnPremVersion}, " +
        $"{nameof(NetworkDiscoveryVersion)}: {NetworkDiscoveryVersion}, " +
        $"{nameof(Status)}: {Status}, " +
        $"{nameof(Started)}: {Started?.ToString("o") ?? "null"}, " +
        $"{nameof(Ended)}: {Ended?.ToString("o") ?? "null"}";
}
