#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// A physical network interface (note separate VLANs are represented as several PIFs)
    /// </summary>
    public sealed class Pif : XenObject
    {
        /// <summary>
        /// VLANs on the same NIC appear as separate PIFs, so one device can show up more than once.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// machine-readable name of the interface (e.g. eth0)
        /// </summary>
        public string Device { get; set; }
        /// <summary>
        /// virtual network to which this pif is connected
        /// </summary>
        public XenRef<Network> Network { get; set; }
        /// <summary>
        /// Each PIF belongs to exactly one host; join on this reference to group interfaces per
        /// host.
        /// </summary>
        public XenRef<Host> Host { get; set; }
        /// <summary>
        /// ethernet MAC address of physical interface
        /// </summary>
        [JsonPropertyName("MAC")] public string MAC { get; set; }
        /// <summary>
        /// MTU in octets
        /// </summary>
        [JsonPropertyName("MTU")] public long MTU { get; set; }
        /// <summary>
        /// VLAN tag for all traffic passing through this interface
        /// </summary>
        [JsonPropertyName("VLAN")] public long VLAN { get; set; }
        /// <summary>
        /// Reference to a separate metrics record holding link speed, carrier and throughput.
        /// </summary>
        public XenRef<PifMetrics> Metrics { get; set; }
        /// <summary>
        /// False for PIFs that represent a VLAN or bond and not a real NIC.
        /// </summary>
        public bool Physical { get; set; }
        /// <summary>
        /// Shows whether the interface is plugged in right now.
        /// </summary>
        public bool CurrentlyAttached { get; set; }
        /// <summary>
        /// Decides whether IP, Netmask and Gateway are set statically or from DHCP; when the mode
        /// is None they may be empty.
        /// </summary>
        public IpConfigurationMode IpConfigurationMode { get; set; }
        /// <summary>
        /// IP address
        /// </summary>
        [JsonPropertyName("IP")] public string IP { get; set; }
        /// <summary>
        /// IP netmask
        /// </summary>
        public string Netmask { get; set; }
        /// <summary>
        /// IP gateway
        /// </summary>
        public string Gateway { get; set; }
        /// <summary>
        /// Comma-separated list of the IP addresses of the DNS servers to use
        /// </summary>
        [JsonPropertyName("DNS")] public string DNS { get; set; }
        /// <summary>
        /// Indicates which bond this interface is part of
        /// </summary>
        public XenRef<Bond> BondSlaveOf { get; set; }
        /// <summary>
        /// Indicates this PIF represents the results of a bond (bond will be null)
        /// </summary>
        public List<XenRef<Bond>> BondMasterOf { get; set; }
        /// <summary>
        /// Indicates which VLAN this interface receives untagged traffic from
        /// </summary>
        [JsonPropertyName("VLAN_master_of")] public XenRef<VLAN> VLANMasterOf { get; set; }
        /// <summary>
        /// Indicates which VLANs this interface transmits tagged traffic to
        /// </summary>
        [JsonPropertyName("VLAN_slave_of")] public List<XenRef<VLAN>> VLANSlaveOf { get; set; }
        /// <summary>
        /// Indicates whether the control software is listening for connections on this interface
        /// </summary>
        public bool Management { get; set; }
        /// <summary>
        /// Free-form key and value strings that the API does not interpret.
        /// </summary>
        public Dictionary<string, string> OtherConfig { get; set; }
        /// <summary>
        /// Indicates whether VMs with VIFs on this PIF should be prevented from unplugging their VIFs from the network
        /// </summary>
        public bool DisallowUnplug { get; set; }
        /// <summary>
        /// Indicates which tunnels the interface is an access PIF for
        /// </summary>
        [JsonPropertyName("tunnel_access_PIF_of")] public List<XenRef<Tunnel>> TunnelAccessPifOf { get; set; }
        /// <summary>
        /// Indicates which tunnels the interface is a transport PIF for
        /// </summary>
        [JsonPropertyName("tunnel_transport_PIF_of")] public List<XenRef<Tunnel>> TunnelTransportPifOf { get; set; }
        /// <summary>
        /// Separate from the IPv4 mode; it adds Autoconf, and an interface can use both modes at
        /// once.
        /// </summary>
        public Ipv6ConfigurationMode Ipv6ConfigurationMode { get; set; }
        /// <summary>
        /// Unlike the single IPv4 address, this can hold several IPv6 addresses.
        /// </summary>
        [JsonPropertyName("IPv6")] public string[] IPv6 { get; set; }
        /// <summary>
        /// IPv6 gateway
        /// </summary>
        public string Ipv6Gateway { get; set; }
        /// <summary>
        /// Indicates whether the value in IP or IPv6 is the primary address of the interface
        /// </summary>
        public PrimaryAddressType PrimaryAddressType { get; set; }
        /// <summary>
        /// Indicates that the interface is managed and to collect all metrics for it
        /// </summary>
        public bool Managed { get; set; }
        /// <summary>
        /// Additional configuration properties specific to the physical network interface. Configuration options include: gro (Generic Receive Offload).
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }
    }
}
