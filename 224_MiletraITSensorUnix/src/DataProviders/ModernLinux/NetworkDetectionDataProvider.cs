/*
 * Builds the network-detection section of a Unix scan, made up of adapters and MAC addresses.
 * GetData calls GetNetworkAdapters, which reads interfaces from the ip a command. It then passes
 * them through GetMacAddressForAdapters to fill in missing MACs, and through
 * GetExtendedNetworkAdapters to attach default gateways. The MAC list is derived from those
 * adapters. If that yields nothing, the interface command is run again to match the scan's own IP.
 * The first MAC found is also written to the scan's device summary.
 */
using Google.Protobuf.Collections;
using System.Net;

using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;

using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Network;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

using Network = Miletra.Discovery.Model.Proto.Sensor.Unix.Network;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

/// <summary>
/// A <see cref="IUnixDataProvider"/> that is used to query the network detection for Unix/Linux/BSD systems.
/// </summary>
public class NetworkDetectionDataProvider(IUnixCommandFactory unixCommandFactory, INetworkDetectionDataCommon networkDetectionDataCommon)
    : ModernLinuxBaseDataProvider<Network>, IUnixDataProvider
{
    /// <inheritdoc />
    public override ScannableSection Section => ScannableSection.NetworkDetection;

    /// <inheritdoc />
    public override async Task<Network> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        Network network = new();

        RepeatedField<NetworkAdapterEntry> networkAdapters = network.NetworkAdapters;
        networkAdapters.AddRange(await GetNetworkAdapters(scan, cancellationToken).ConfigureAwait(false));

        // Adapter-derived MACs are only requested when at least one adapter was found; the scan IP
        // is passed so the helper can relate adapters to the scanned address.
        if (!network.NetworkAdapters.IsNullOrEmpty())
        {
            network.MacAddresses.AddRange(
                networkDetectionDataCommon.GetMacAddressesFromNetworkAdapters(network.NetworkAdapters, scan.IpAddress));
        }

        // Fallback for when no adapter produced a MAC. It queries the interface list again and
        // looks for the entry whose IPv4 equals the scanned address.
        if (network.MacAddresses.IsNullOrEmpty())
        {
            string? mac = await GetMacAddress(scan, scan.IpAddress, cancellationToken);

            if (!string.IsNullOrWhiteSpace(mac))
            {
                network.MacAddresses.Add(mac);
            }
        }

        // The first entry in the list becomes the device summary's MAC, so the order produced
        // above decides which MAC is reported.
        if (network.MacAddresses.Count != 0)
        {
            scan.DeviceSummary.SetMacIfNotEmpty(network.MacAddresses[0]);
        }

        return network;
    }

    private async Task<string?> GetMacAddress(UnixScan scan, IPAddress ip, CancellationToken cancellationToken)
    {
        // Returns null when the command yields no list or when no entry's Ip4 text equals the IP's
        // string form.
        string? mac = (await unixCommandFactory.GetCommand<NetworkInterfacesWithSbinIpACommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken))
            .Item1?.SingleOrDefault(x => x.Ip4 == ip.ToString())?.Mac;

        return mac;
    }

    /// <summary>
    /// Gets a detailed list of all logical, virtual and physical network adapters (additional info from multiple
    /// commands - all IP addresses, Isp, Dns server, autoconfig enabled/disabled...).
    /// </summary>
    /// <param name="cancellationToken">A token that may be used to cancel the request.</param>
    /// <returns>A list of <see cref="NetworkAdapterEntry"/>."/></returns>
    private async Task<IList<NetworkAdapterEntry>> GetExtendedNetworkAdapters(UnixScan scan, IList<NetworkAdapterEntry>? networkAdapters, CancellationToken cancellationToken)
    {
        // Null and empty input both return a new empty list, so callers never receive null.
        if (networkAdapters.IsNullOrEmpty())
        {
            return new List<NetworkAdapterEntry>();
        }

        (List<string> gateways, _) = await unixCommandFactory.GetCommand<DefaultGatewayWithIpRouteCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // A null gateway list from ip route is treated as empty, so the mapping helper always
        // receives a list.
        List<string> defaultGateways = gateways ?? [];
        (IList<NetworkAdapterEntry> adaptersIp, bool gatewayMappedToIps) = networkDetectionDataCommon.MapGatewaysToNetworkAdapters(defaultGateways, networkAdapters);

        // When ip route gateways could be matched to adapter IPs, that result is used and netstat
        // is not run.
        if (gatewayMappedToIps)
        {
            return adaptersIp;
        }

        // Second source of gateway data: a single default gateway taken from netstat -rn output.
        string? defaultGateway = (await unixCommandFactory.GetCommand<DefaultGatewayWithNetstatRnCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1;

        if (!string.IsNullOrWhiteSpace(defaultGateway))
        {
            return networkDetectionDataCommon.MapDefaultGatewayToNetworkAdapters(defaultGateway, networkAdapters);
        }

        // With no gateway from either command, the adapters are returned unchanged.
        return networkAdapters;
    }

    private async Task<List<NetworkAdapterEntry>> GetMacAddressForAdapters(UnixScan scan, IList<NetworkAdapterEntry>? networkAdapters, CancellationToken cancellationToken)
    {
        if (networkAdapters.IsNullOrEmpty())
        {
            return [];
        }

        // The loop assigns Mac on the entries held by this new list, and this list is what gets
        // returned.
        List<NetworkAdapterEntry> networkAdapterEntries = new(networkAdapters);

        foreach (NetworkAdapterEntry networkAdapter in networkAdapterEntries)
        {
            // arp is only tried for adapters without a MAC that have an IPv4 address outside the
            // loopback prefix.
            if (string.IsNullOrWhiteSpace(networkAdapter.Mac)
                && !string.IsNullOrWhiteSpace(networkAdapter.Ip4)
                && !networkAdapter.Ip4.StartsWith(DetectionMessages.IpAdapterLoopback))
            {
                networkAdapter.Mac = (await unixCommandFactory.GetCommand<MacAddressWithArpCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, networkAdapter.Ip4))
                    .Item1;
            }

            // This runs for any adapter still lacking a MAC, including loopback adapters and those
            // where arp returned nothing. The lookup uses the adapter name instead of its IP.
            if (string.IsNullOrWhiteSpace(networkAdapter.Mac))
            {
                networkAdapter.Mac = (await unixCommandFactory.GetCommand<MacInfoWithNetstatInaiCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, networkAdapter.Name))
                    .Item1;
            }
        }

        return networkAdapterEntries;
    }

    private async Task<IList<NetworkAdapterEntry>> GetNetworkAdapters(UnixScan scan, CancellationToken cancellationToken)
    {
        (List<NetworkAdapterEntry>? networkAdapters, _) = await unixCommandFactory.GetCommand<NetworkInterfacesWithSbinIpACommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        // A null result from ip a skips both enrichment steps.
        if (networkAdapters is not null)
        {
            List<NetworkAdapterEntry> networkAdapterEntries = await GetMacAddressForAdapters(scan, networkAdapters, cancellationToken);
            return await GetExtendedNetworkAdapters(scan, networkAdapterEntries, cancellationToken);
        }

        // Returning an empty list means GetData falls through to the single-MAC fallback lookup.
        return [];
    }
}
