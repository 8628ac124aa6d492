/*
 * Client contract for DNS-SD lookups. Reverse host lookup and per-host queries take an IP address
 * with optional settings. A domain lookup returns strings keyed by IP address. Multicast discovery
 * returns scan data keyed per device.
 */
using Miletra.Protocols.DnsSd.Model;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Protocols.DnsSd
{
    public interface IDnsSdClient
    {
        Task<IPHostEntry> GetHostEntry(IPAddress ipAddress, DnsSdClientSettings? settings = null, CancellationToken cancellationToken = default);
        Task<Dictionary<IPAddress, string>> GetDnsRecordsForDomain(string domain, DnsSdClientSettings? settings = null, CancellationToken cancellationToken = default);
        Task<DnsSdScanData> Query(IPAddress ipAddress, DnsSdClientSettings? settings = null, CancellationToken cancellationToken = default);
        Task<IDictionary<DeviceKey, DnsSdScanData>> GetDevicesViaMulticast(MulticastDnsTarget target, DnsSdClientMulticastSettings settings, CancellationToken cancellationToken);
        /// <summary>
        /// This overload picks interfaces through NIC filter rules rather than one explicit target.
        /// </summary>
        Task<IDictionary<DeviceKey, DnsSdScanData>> GetDevicesViaMulticast(NicFilters nicFilters, DnsSdClientMulticastSettings settings, CancellationToken cancellationToken);
    }
}
