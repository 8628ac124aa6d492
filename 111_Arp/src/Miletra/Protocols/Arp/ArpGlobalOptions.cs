/*
 * Process-wide ARP switches that AddArpScanning reads once at registration; command-line use
 * defaults to on.
 */
namespace Miletra.Protocols.Arp;

public class ArpGlobalOptions
{
    public ArpGlobalOptions()
    {
    }

    public bool BypassSameSubnetCheck { get; set; }
    public bool AllowCommandline { get; set; } = true;
    public ArpNetworkImplementations NetworkImplementation { get; set; }
}
