/*
 * Declares an asynchronous scan of one address, filtered by interface and namespace, that yields a
 * set of ARP responses, so equal responses collapse into one.
 */
using System.Net;

using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;

internal interface IArpScanner
{
    Task<HashSet<ArpLookupResponse>> ScanNetwork(
        IPAddress address,
        ArpNetworkInterfaceFilter nicFilter,
        string networkNamespace,
        ArpClientSettings settings,
        CancellationToken cancellationToken);
}
