namespace Miletra.Protocols.Ndp;

/// <summary>
/// Process-wide switches read by NdpClient on every lookup.
/// </summary>
public class NdpGlobalOptions {
    public NdpGlobalOptions () {
    }

    /// <summary>
    /// Skip the check whether the IP-address is in the same subnet range as a local interface.
    /// </summary>
    public bool BypassSameSubnetCheck { get; set; }

    /// <summary>
    /// Enable or disable the command-line lookup.
    /// </summary>
    public bool AllowCommandline { get; set; } = true;

    /// <summary>
    /// Control whether a raw-socket or PCap lookup should be performed.
    /// </summary>
    public NdpNetworkImplementations NetworkImplementation { get; set; }
}
