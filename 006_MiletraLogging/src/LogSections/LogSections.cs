namespace Miletra.Logging.LogSections
{
    /// <summary>
    /// Log section marker for CDR-related log messages.
    /// </summary>
    public sealed record Cdr();

    /// <summary>
    /// Log section marker for caching-related log messages.
    /// </summary>
    public sealed record Caching();

    /// <summary>
    /// Log section marker for log messages about new devices.
    /// </summary>
    public sealed record NewDevice();

    /// <summary>
    /// Log section marker for start and stop log messages.
    /// </summary>
    public sealed record StartStop();

    /// <summary>
    /// Log section marker for Npcap-related log messages.
    /// </summary>
    public sealed record Npcap();

    /// <summary>
    /// Log section marker for device recognition log messages.
    /// </summary>
    public sealed record Recognition();

    /// <summary>
    /// Log section marker for Address Resolution Protocol (ARP) log messages.
    /// </summary>
    public sealed record Arp();

    /// <summary>
    /// Log section marker for banner grabbing log messages.
    /// </summary>
    public sealed record BannerGrabbing();

    /// <summary>
    /// Log section marker for Border Gateway Protocol (BGP) log messages.
    /// </summary>
    public sealed record Bgp();

    /// <summary>
    /// Log section marker for Cisco Discovery Protocol (CDP) log messages.
    /// </summary>
    public sealed record Cdp();

    /// <summary>
    /// Log section marker for Dynamic Host Configuration Protocol (DHCP) log messages.
    /// </summary>
    public sealed record Dhcp();

    /// <summary>
    /// Log section marker for Domain Name System (DNS) log messages.
    /// </summary>
    public sealed record Dns();

    /// <summary>
    /// Log section marker for DNS Service Discovery (DNS-SD) log messages.
    /// </summary>
    public sealed record DnsSd();

    /// <summary>
    /// Log section marker for File Transfer Protocol (FTP) log messages.
    /// </summary>
    public sealed record Ftp();

    /// <summary>
    /// Log section marker for general IP-related log messages.
    /// </summary>
    public sealed record GeneralIp();

    /// <summary>
    /// Log section marker for HTTP log messages.
    /// </summary>
    public sealed record Http();

    /// <summary>
    /// Log section marker for Internet Message Access Protocol (IMAP) log messages.
    /// </summary>
    public sealed record IMAP();

    /// <summary>
    /// Log section marker for JARM fingerprinting log messages.
    /// </summary>
    public sealed record Jarm();

    /// <summary>
    /// Log section marker for Link Layer Discovery Protocol (LLDP) log messages.
    /// </summary>
    public sealed record Lldp();

    /// <summary>
    /// Log section marker for MAC-related log messages.
    /// </summary>
    public sealed record Mac();

    /// <summary>
    /// Log section marker for Neighbor Discovery Protocol (NDP) log messages.
    /// </summary>
    public sealed record Ndp();
}
