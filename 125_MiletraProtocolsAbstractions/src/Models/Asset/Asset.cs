using System.Net;

namespace Miletra.Protocols.Abstractions.Models.Asset;

/// <summary>
/// Represents an asset that has been found with
/// the specified credentials.
/// </summary>
public class Asset : Module
{
    /// <summary>
    /// List of ports this asset has open.
    /// </summary>
    public List<PortInfo> PortsUsed { get; set; } = [];

    /// <summary>
    /// IP address of the asset.
    /// </summary>
    public required IPAddress IpAddress { get; set; }

    /// <summary>
    /// True, if the asset is used for bridging network connections, like Ethernet switches.
    /// </summary>
    public bool IsNetworkNode { get; set; }
}

/// <summary>
/// Represents an asset that has been found with
/// the specified credentials.
/// </summary>
public class Asset<TCredential> : Asset
{
    /// <summary>
    /// Credential that was used to find this asset.
    /// </summary>
    public TCredential UsedCredential { get; set; }
}
