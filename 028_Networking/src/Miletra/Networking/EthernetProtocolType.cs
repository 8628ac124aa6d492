namespace Miletra.Networking;

/// <summary>
/// Represents the EtherType field in an Ethernet II frame, which indicates the protocol encapsulated in the payload.
/// </summary>
public enum EthernetProtocolType : ushort
{
    /// <summary>
    /// Zero, meaning no EtherType is set; it is not a real protocol value.
    /// </summary>
    NONE,
    ETH_P_IP = 0x0800, // IPv4
    ETH_P_ARP = 0x0806, // ARP
    ETH_P_IPV6 = 0x86DD, // IPv6
    /// <summary>
    /// Values 0x8100, 0x88A8 and 0x9100 to 0x9300 mark VLAN tags, so the real EtherType comes after
    /// the tag.
    /// </summary>
    ETH_P_8021Q = 0x8100, // VLAN-tagged frame (IEEE 802.1Q)
    ETH_P_8021AD = 0x88A8, // QinQ (Double VLAN tagging)
    ETH_P_RARP = 0x8035, // Reverse ARP
    ETH_P_PPP_SES = 0x8864, // PPPoE Session
    ETH_P_MPLS_UC = 0x8847, // MPLS Unicast
    ETH_P_MPLS_MC = 0x8848, // MPLS Multicast
    ETH_P_PPP_DISC = 0x8863, // PPPoE Discovery
    ETH_P_QINQ1 = 0x9100, // QinQ - First VLAN tag
    ETH_P_QINQ2 = 0x9200, // QinQ - Second VLAN tag
    ETH_P_QINQ3 = 0x9300, // QinQ - Third VLAN tag
    // names the callers (101 109 111 147) use
    Ip = ETH_P_IP,
    IPv4 = ETH_P_IP,
    Arp = ETH_P_ARP,
    IPv6 = ETH_P_IPV6
}
