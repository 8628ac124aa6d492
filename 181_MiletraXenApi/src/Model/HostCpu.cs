using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a physical CPU of a host.
/// </summary>
public sealed class HostCpu : XenObject
{
    /// <summary>
    /// Gets or sets the unique identifier (Universally Unique Identifier) that identifies this object.
    /// </summary>
    public string? Uuid { get; set; }

    /// <summary>
    /// Gets or sets the number of the CPU on the host.
    /// </summary>
    public long Number { get; set; }

    /// <summary>
    /// Gets or sets the vendor of the CPU.
    /// </summary>
    public string? Vendor { get; set; }

    /// <summary>
    /// Gets or sets the speed of the CPU.
    /// </summary>
    public long Speed { get; set; }

    /// <summary>
    /// Gets or sets the model name of the CPU.
    /// </summary>
    public string? Modelname { get; set; }

    /// <summary>
    /// Gets or sets the family (number) of the physical CPU.
    /// </summary>
    public long Family { get; set; }

    /// <summary>
    /// Gets or sets the model number of the physical CPU.
    /// </summary>
    public long Model { get; set; }

    /// <summary>
    /// Gets or sets the stepping of the CPU, for CPU identification.
    /// </summary>
    public string? Stepping { get; set; }

    /// <summary>
    /// Gets or sets the flags of the physical CPU (a decoded version of the features field).
    /// </summary>
    public string? Flags { get; set; }

    /// <summary>
    /// Gets or sets the physical CPU feature string.
    /// </summary>
    public string? Features { get; set; }
}
