/*
 * Builds the network section of a Solaris scan by running remote commands through the command
 * factory against the scan's data source. GetData first collects adapters from the ifconfig-based
 * interface command, then fills in each adapter's MAC from ARP or netstat, then attaches default
 * gateways. The host's MAC list is taken from those adapters by the shared helper. If that list is
 * empty, GetMacAddress tries a fixed chain of commands for the scan's IP. The first MAC found is
 * also written to the scan's device summary.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Sensor.Scanner.SSH;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Network;
using Microsoft.Extensions.Logging;
using System.Net;
using Miletra.IT.Sensor.Common.Model.Extensions;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

/// <summary>
/// Solaris provider for the NetworkDetection section; the shared network helper does the MAC and
/// gateway mapping, while this class only decides which commands run and in what order.
/// </summary>
public class NetworkDetectionDataProvider : SolarisBaseDataProvider<Network>, IUnixDataProvider
{
    private readonly INetworkDetectionDataCommon _networkDetectionDataCommon;
    private readonly IUnixCommandFactory _unixCommandFactory;

    public NetworkDetectionDataProvider(IUnixCommandFactory unixCommandFactory, INetworkDetectionDataCommon networkDetectionDataCommon)
    {
        _unixCommandFactory             = unixCommandFactory;
        _networkDetectionDataCommon = networkDetectionDataCommon;
    }

    public override ScannableSection Section => ScannableSection.NetworkDetection;

    /// <summary>
    /// Returns a new Network object and also changes scan.DeviceSummary when a MAC is found, so
    /// callers see a side effect on the scan.
    /// </summary>
    public override async Task<Network> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var network = new Network();
        network.NetworkAdapters.AddRange(await GetNetworkAddresses(scan, cancellationToken).ConfigureAwait(false));
        // The helper is skipped when no adapters came back, leaving the MAC list empty so the
        // fallback below runs.
        if (!network.NetworkAdapters.IsNullOrEmpty())
        {
            network.MacAddresses.AddRange(_networkDetectionDataCommon.GetMacAddressesFromNetworkAdapters(network.NetworkAdapters, scan.IpAddress));
        }

        // The fallback chain runs only when the adapters gave no MAC, for example when every
        // adapter has an empty Mac.
        if (network.MacAddresses.IsNullOrEmpty())
        {
            var macAddressByIp = await GetMacAddress(scan, scan.IpAddress, cancellationToken);

            if (!string.IsNullOrWhiteSpace(macAddressByIp))
            {
                network.MacAddresses.Add(macAddressByIp);
            }
        }

        // Only the first MAC is copied to the summary; with MACs "a" and "b", "a" is set.
        if (network.MacAddresses.Any())
        {
            scan.DeviceSummary.SetMacIfNotEmpty(network.MacAddresses[0]);
        }

        return network;
    }

    private async Task<IList<NetworkAdapterEntry>> GetNetworkAddresses(UnixScan scan, CancellationToken cancellationToken)
    {
        // The second element of the command result is discarded; a null adapter list is replaced
        // by an empty one so the later steps can iterate it.
        var (networkAdapterList, _) = await _unixCommandFactory.GetCommand<NetworkInterfacesWithIfconfigACommand>()
                                                            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, []);
        IList<NetworkAdapterEntry> networkAdapters = networkAdapterList ?? [];

        // MACs are filled before gateways, and each step returns the list the next step consumes.
        networkAdapters = await GetMacAddressesFromArp(scan, networkAdapters, cancellationToken);
        networkAdapters = await GetDefaultGateway(scan, networkAdapters, cancellationToken);

        return networkAdapters;
    }

    private async Task<List<NetworkAdapterEntry>> GetMacAddressesFromArp(UnixScan scan, IList<NetworkAdapterEntry> networkAdapters, CancellationToken cancellationToken)
    {
        // Iterates a new list holding the same entries, and that list is what is returned.
        var networkAdaptersTemp = new List<NetworkAdapterEntry>(networkAdapters);
        foreach (var networkAdapter in networkAdaptersTemp)
        {
            // ARP is queried only for adapters with an IPv4 address and no MAC, and loopback
            // addresses starting with "127." are excluded.
            if (string.IsNullOrWhiteSpace(networkAdapter.Mac) && !string.IsNullOrWhiteSpace(networkAdapter.Ip4) && !networkAdapter.Ip4.StartsWith("127."))
            {
                var (arpMacAddress, _) = await _unixCommandFactory.GetCommand<MacAddressWithArpCommand>()
                                                                  .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, [networkAdapter.Ip4]);
                networkAdapter.Mac = arpMacAddress;
            }

            // Runs for any adapter still lacking a MAC, including loopback, adapters without IPv4
            // and those where ARP returned nothing; it is queried by adapter name instead of by
            // address.
            if (string.IsNullOrWhiteSpace(networkAdapter.Mac))
            {
                var (netstatMacAddress, _) = await _unixCommandFactory.GetCommand<MacInfoWithNetstatInaiCommand>()
                                                                  .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, [networkAdapter.Name]);
                networkAdapter.Mac = netstatMacAddress;
            }
        }

        return networkAdaptersTemp;
    }

    private async Task<IList<NetworkAdapterEntry>> GetDefaultGateway(UnixScan scan, IList<NetworkAdapterEntry> networkAdapters, CancellationToken cancellationToken)
    {
        // With no adapters there is nothing to map, so both gateway commands are skipped.
        if (networkAdapters.IsNullOrEmpty())
        {
            return [];
        }


        var (defaultGateWayList, _) =  await _unixCommandFactory.GetCommand<DefaultGatewayWithIpRouteCommand>()
                                                            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, Array.Empty<string>());
        // A null gateway list is treated as empty, which leaves the mapping to report whether
        // every adapter got a gateway.
        defaultGateWayList = defaultGateWayList ?? [];

        var (adaptersWithGateway, foundAll)  = _networkDetectionDataCommon.MapGatewaysToNetworkAdapters(defaultGateWayList, networkAdapters);
        // When the route output covered all adapters, the netstat fallback is not run.
        if (foundAll)
        {
            return adaptersWithGateway;
        }
        
        // This fallback yields a single gateway string, which is then mapped across the adapters
        // as a default.
        var (defaultGateway, _) = await _unixCommandFactory.GetCommand<DefaultGatewayWithNetstatRnCommand>()
                                                      .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        if (!string.IsNullOrWhiteSpace(defaultGateway))
        {
            return _networkDetectionDataCommon.MapDefaultGatewayToNetworkAdapters(defaultGateway, networkAdapters);
        }

        // Reached when netstat gave no gateway; the input adapter list is returned, not
        // adaptersWithGateway.
        return networkAdapters;
    }

    /// <summary>
    /// Tries five commands in order and stops at the first one that yields a non-blank MAC; may
    /// return null or blank if all of them fail.
    /// </summary>
    private async Task<string?> GetMacAddress(UnixScan scan, IPAddress ip, CancellationToken cancellationToken)
    {
        var (networkInterfaces, _) = await _unixCommandFactory.GetCommand<NetworkInterfacesWithSbinIpACommand>()
                                                           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, []);
        // The interface's IPv4 text must match ip.ToString() exactly, and SingleOrDefault throws
        // if more than one interface has that address.
        var macAddressByIp = networkInterfaces?.SingleOrDefault(x => x.Ip4 == ip.ToString())?.Mac;

        if (string.IsNullOrWhiteSpace(macAddressByIp))
        {
            (macAddressByIp, _) = await _unixCommandFactory.GetCommand<MacAddressWithSbinIfconfigAGrepOECommand>()
                                                           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, Array.Empty<string>());
        }

        if (string.IsNullOrWhiteSpace(macAddressByIp))
        {
            (macAddressByIp, _) = await _unixCommandFactory.GetCommand<MacAddressWithSbinIfconfigAGrepECommand>()
                                                           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, Array.Empty<string>());
        }

        if (string.IsNullOrWhiteSpace(macAddressByIp))
        {
            (macAddressByIp, _) = await _unixCommandFactory.GetCommand<MacAddressWithNetstatIaGrepECommand>()
                                                           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, Array.Empty<string>());
        }

        // The last attempt is the only one in the chain after the interface lookup that is given
        // the scan's IP as an argument.
        if (string.IsNullOrWhiteSpace(macAddressByIp))
        {
            (macAddressByIp, _) = await _unixCommandFactory.GetCommand<MacAddressWithArpCommand>()
                                                           .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, [ip.ToString()]);
        }

        return macAddressByIp;
    }
}
