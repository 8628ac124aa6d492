using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a host crashdump, one row in the host_crashdump table.
/// </summary>
public sealed class HostCrashDump : XenObject
{
    /// <summary>
    /// Gets or sets the unique identifier (Universally Unique Identifier) that identifies this object.
    /// </summary>
    public string? Uuid { get; set; }

    /// <summary>
    /// Gets or sets the time the host crashed. Example: 20100501T14:57:48Z.
    /// </summary>
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Gets or sets the size of the host crashdump, in bytes.
    /// </summary>
    public long Size { get; set; }
}
