/*
 * Record per server with a required server name, an optional version and nullable started and
 * last-polled times.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public class AutoUpdateServiceSys
{
    public int AutoUpdateServiceId { get; set; }

    public required string ServerName { get; set; }

    public string? Version { get; set; }

    public DateTime? ServicestartedUtc { get; set; }

    public DateTime? ServiceLastPolledUtc { get; set; }
}
