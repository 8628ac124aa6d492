namespace Miletra.Packet;

/// <summary>
/// Identifies the transport-layer (or encapsulated payload) protocol carried in an IP
/// datagram, corresponding to the 8-bit Protocol field in an IPv4 header or the
/// Next Header field in an IPv6 header.
/// </summary>
public enum IpProtocol : byte
{
    /// <summary>No protocol / reserved value.</summary>
    None = 0,

    /// <summary>Internet Control Message Protocol (ICMP).</summary>
    Icmp = 1,

    /// <summary>Internet Group Management Protocol (IGMP).</summary>
    Igmp = 2,

    /// <summary>Transmission Control Protocol (TCP).</summary>
    Tcp = 6,

    /// <summary>User Datagram Protocol (UDP).</summary>
    Udp = 17,

    /// <summary>IPv6 encapsulation within an IPv4 packet (IP-in-IP tunnelling).</summary>
    Ipv6Encap = 41,

    /// <summary>Generic Routing Encapsulation (GRE).</summary>
    Gre = 47,

    /// <summary>Encapsulating Security Payload (ESP).</summary>
    Esp = 50,

    /// <summary>Authentication Header (AH).</summary>
    Ah = 51,

    /// <summary>ICMP for IPv6 (ICMPv6).</summary>
    Icmpv6 = 58,

    /// <summary>No Next Header (IPv6).</summary>
    NoNextHeader = 59,

    /// <summary>Open Shortest Path First (OSPF).</summary>
    Ospf = 89,

    /// <summary>Virtual Router Redundancy Protocol (VRRP).</summary>
    Vrrp = 112,

    /// <summary>Layer Two Tunnelling Protocol (L2TP).</summary>
    L2tp = 115,

    /// <summary>Stream Control Transmission Protocol (SCTP).</summary>
    Sctp = 132,
}
