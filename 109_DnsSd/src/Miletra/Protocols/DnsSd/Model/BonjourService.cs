using System.Collections.Generic;
using System.Net;

namespace Miletra.Protocols.DnsSd.Model;

/// <summary>
/// Collects what discovery learns about one service instance from PTR, SRV, TXT, A and AAAA
/// records; every field may be unset until its record arrives.
/// </summary>
public class BonjourService
{
    /// <summary>
    /// Starts empty so Txt is never null unless a caller assigns null through the setter.
    /// </summary>
    private HashSet<string> _txt = new();

    /// <summary>
    ///     DNS TXT record
    /// </summary>
    ///     TXT records are used to get details about the service. [rfc6763#section6].
    public HashSet<string> Txt
    {
        // Returns the stored set itself, so changes made by a caller show up on this service.
        get => this._txt;
        set => this._txt = value;
    }

    /// <summary>
    ///     DNS SRV record - service
    /// </summary>
    ///     SRV records define the service port.
    ///     record format: <Instance>.<Service>.<Domain>
    ///     e.g. 'Lightbulb._hap._tcp.local'
    public string? Name { get; set; }

    /// <summary>
    ///     DNS PTR instance
    /// </summary>
    ///     A client wishing to discover the list of instance names of
    ///     available service instances of type "_<Service>._<Proto>.<Domain>."
    ///     issues a query for type PTR with name "_<Service>._<Proto>.<Domain>".
    ///     For example, a DNS-based query for PTR records with the name
    ///     "_ipp._tcp.example.com." would return the list of IPP printers in the
    ///     "example.com." domain for which there exists at least one service
    ///     instance, such as:
    ///     Acme Laser Printer._ipp._tcp.example.com.
    ///     Mike's Ink Jet Printer._ipp._tcp.example.com.
    ///     Zebra Peripatetic Label Printer._ipp._tcp.example.com.
    public string? PtrInstanceName { get; set; }

    /// <summary>
    ///     DNS SRV service target
    /// </summary>
    ///     SRV records map the service instance name to the <Hostname>.<Domain> (target).
    ///     They also define the service port.
    ///     record format: <Instance>.<Service>.<Domain>
    ///     e.g. 'Miletra.local'
    public string? SrvTarget { get; set; }

    /// <summary>
    ///     DNS SRV service port
    /// </summary>
    ///     A client receiving a PTR record containing a DNS-SD service instance name uses standard
    ///     DNS to look up SRV records associated with that service instance.
    public int? Port { get; set; }

    /// <summary>
    ///     Set of service IPv4 addresses
    /// </summary>
    ///     DNS A records (IPv4 addresses) are not related to DNS-SD but are returned as part of the additional records.
    ///     These IP addresses can be used for all service instances from the SRV target.
    ///     When a SRV target is associated with multiple IP address. It usually means that
    ///     the service is available on multiple network interface (e.g. Wifi and Cable)
    public HashSet<IPAddress> IPv4Addresses { get; set; } = new();

    /// <summary>
    ///     Set of service IPv6 addresses
    /// </summary>
    ///     DNS AAAA records (IPv6 addresses) are not related to DNS-SD but are returned as part of the additional records.
    ///     These IP addresses can be used for all service instances from the SRV target.
    ///     When a SRV target is associated with multiple IP address. It usually means that
    ///     the service is available on multiple network interface (e.g. Wifi and Cable)
    public HashSet<IPAddress> IPv6Addresses { get; set; } = new();

    /// <returns>
    ///     A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // A service whose SRV name has not been seen yet prints as "Unknown service".
        return Name ?? "Unknown service";
    }
}
