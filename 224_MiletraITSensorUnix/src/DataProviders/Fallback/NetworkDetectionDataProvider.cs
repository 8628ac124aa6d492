/*
 * Builds the network section of a Unix scan by running a series of remote commands through the
 * command factory, moving to the next command whenever the previous one yields nothing usable.
 * GetData gets adapters from GetNetworkAdapters, which picks the first adapter listing that
 * returns entries, then fills in missing MAC addresses and finally attaches default gateways. MAC
 * addresses for the section come from the adapters through the shared helper or, if that gives
 * none, from direct probes for the scan's IP address. The first MAC found is also written into the
 * scan's device summary, so GetData changes the scan as well as returning the Network.
 */
using System.Linq;
using System.Net;
using Google.Protobuf.Collections;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Model;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Network;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.DataProviders.Primary;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    /// <summary>
    /// Fallback provider for the Network section; every value it produces comes from command
    /// output, with the tuple's second item ignored throughout.
    /// </summary>
    public class NetworkDetectionDataProvider : FallbackBaseDataProvider<Network>, IUnixDataProvider
    {
        private readonly IUnixCommandFactory _unixCommandFactory;

        private readonly INetworkDetectionDataCommon _networkDetectionDataCommon;

        public override ScannableSection Section => ScannableSection.Network;

        public NetworkDetectionDataProvider(IUnixCommandFactory unixCommandFactory, INetworkDetectionDataCommon networkDetectionDataCommon)
        {
            _unixCommandFactory = unixCommandFactory;
            _networkDetectionDataCommon = networkDetectionDataCommon;
        }

        public override async System.Threading.Tasks.Task<Network> GetData(UnixScan scan, System.Threading.CancellationToken cancellationToken = default)
        {
            Network network = new Network();
            RepeatedField<NetworkAdapterEntry> networkAdapters = network.NetworkAdapters;
            networkAdapters.AddRange((await GetNetworkAdapters(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false)));
            // MAC derivation from adapters is skipped when no adapter was found, because the
            // helper then has nothing to choose from.
            if (!network.NetworkAdapters.IsNullOrEmpty())
            {
                network.MacAddresses.AddRange(_networkDetectionDataCommon.GetMacAddressesFromNetworkAdapters(network.NetworkAdapters, scan.IpAddress));
            }
            // The direct probe runs only when the adapters gave no MAC; a blank or whitespace
            // result is dropped rather than stored.
            if (network.MacAddresses.IsNullOrEmpty())
            {
                string item = await GetMacAddress(scan, scan.IpAddress, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                if (!string.IsNullOrWhiteSpace(item))
                {
                    network.MacAddresses.Add(item);
                }
            }
            // Only the first MAC goes into the device summary, so the order the helper or probe
            // produces decides which one is used.
            if (network.MacAddresses.Count != 0)
            {
                scan.DeviceSummary.SetMacIfNotEmpty(network.MacAddresses[0]);
            }
            return network;
        }

        private async System.Threading.Tasks.Task<System.Collections.Generic.IList<NetworkAdapterEntry>> GetNetworkAdapters(UnixScan scan, System.Threading.CancellationToken cancellationToken)
        {
            // Item1 of the command result is the parsed adapter list.
            System.Collections.Generic.IList<NetworkAdapterEntry> list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithSbinIpACommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1;
            // Each assignment inside this condition runs only if every earlier attempt gave a null
            // or empty list, so the chain stops at the first listing with entries. The order is
            // the SbinIpA command, the ifconfig command with "-a", then "-A", then with no
            // argument, then NetstatIe. For example, if "-a" returns two adapters, the remaining
            // attempts and the body are skipped and the list holds those two.
            if (list.IsNullOrEmpty() && (list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithIfconfigACommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, "-a")).Item1).IsNullOrEmpty() && (list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithIfconfigACommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, "-A")).Item1).IsNullOrEmpty() && (list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithIfconfigACommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1).IsNullOrEmpty() && (list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithNetstatIeCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1).IsNullOrEmpty())
            {
                // Last resort; a null result becomes an empty list so the following steps can
                // still iterate over it.
                list = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithNetstatNiCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1 ?? new System.Collections.Generic.List<NetworkAdapterEntry>();
                // Mask and broadcast are refreshed per adapter only on this branch, not for any
                // earlier listing.
                list = await UpdateMaskAndBroadcast(scan, list, cancellationToken);
            }
            // MACs are filled before gateways are mapped, and both steps work on the same entry
            // objects.
            return await MapDefaultGateways(scan, await FillMissingMacAddresses(scan, list, cancellationToken), cancellationToken);
        }

        private async System.Threading.Tasks.Task<System.Collections.Generic.IList<NetworkAdapterEntry>> MapDefaultGateways(UnixScan scan, System.Collections.Generic.IList<NetworkAdapterEntry> networkAdapters, System.Threading.CancellationToken cancellationToken)
        {
            System.Collections.Generic.IList<NetworkAdapterEntry> networkAdapters2 = networkAdapters;
            // With no adapters, no gateway command is run.
            if (networkAdapters.IsNullOrEmpty())
            {
                return new System.Collections.Generic.List<NetworkAdapterEntry>();
            }
            // A null route list is passed on as an empty list so the helper always receives a
            // list.
            var (list, _) = (await _unixCommandFactory.GetCommand<DefaultGatewayWithIpRouteCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            (networkAdapters2, bool networkAdaptersUpdated) = _networkDetectionDataCommon.MapGatewaysToNetworkAdapters(list ?? new System.Collections.Generic.List<string>(), networkAdapters);
            // The helper's flag decides whether the route output was enough; only when it reports
            // no update is the second gateway command tried.
            if (networkAdaptersUpdated)
            {
                return networkAdapters2;
            }
            string source;
            (source, _) = (await _unixCommandFactory.GetCommand<DefaultGatewayWithNetstatRnCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            if (!string.IsNullOrWhiteSpace(source))
            {
                return _networkDetectionDataCommon.MapDefaultGatewayToNetworkAdapters(source, networkAdapters);
            }
            // If neither command yields a gateway, the adapters come back as they were passed in.
            return networkAdapters;
        }

        private async System.Threading.Tasks.Task<System.Collections.Generic.List<NetworkAdapterEntry>> FillMissingMacAddresses(UnixScan scan, System.Collections.Generic.IList<NetworkAdapterEntry> networkAdapters, System.Threading.CancellationToken cancellationToken)
        {
            // The new list copies references only, so setting Mac below also changes the entries
            // the caller holds.
            System.Collections.Generic.List<NetworkAdapterEntry> list = new System.Collections.Generic.List<NetworkAdapterEntry>(networkAdapters);
            foreach (NetworkAdapterEntry networkAdapter in list)
            {
                // ARP is tried only for adapters with no MAC and an IPv4 address outside 127.x.x.x
                // loopback.
                if (string.IsNullOrWhiteSpace(networkAdapter.Mac) && !string.IsNullOrWhiteSpace(networkAdapter.Ip4) && !networkAdapter.Ip4.StartsWith("127."))
                {
                    (string, int?) arpResult = await _unixCommandFactory.GetCommand<MacAddressWithArpCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, networkAdapter.Ip4);
                    (networkAdapter.Mac, _) = arpResult;
                }
                // Second attempt, keyed by adapter name instead of address.
                if (string.IsNullOrWhiteSpace(networkAdapter.Mac))
                {
                    (string, int?) tuple = await _unixCommandFactory.GetCommand<MacInfoWithNetstatInaiCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, networkAdapter.Name);
                    (networkAdapter.Mac, _) = tuple;
                }
                if (string.IsNullOrWhiteSpace(networkAdapter.Mac))
                {
                    // This command is run again for each adapter that still lacks a MAC.
                    var (list2, _) = (await _unixCommandFactory.GetCommand<MacInfoWithLanscanAICommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
                    // SingleOrDefault throws if two lanscan entries share this adapter's name; no
                    // match leaves Mac unchanged.
                    NetworkAdapterEntry networkAdapterEntry3 = list2?.SingleOrDefault((NetworkAdapterEntry naEntry) => naEntry.Name == networkAdapter.Name);
                    if (networkAdapterEntry3 != null)
                    {
                        networkAdapter.Mac = networkAdapterEntry3.Mac;
                    }
                }
            }
            return list;
        }

        private async System.Threading.Tasks.Task<System.Collections.Generic.IList<NetworkAdapterEntry>> UpdateMaskAndBroadcast(UnixScan scan, System.Collections.Generic.IList<NetworkAdapterEntry> networkAdapters, System.Threading.CancellationToken cancellationToken)
        {
            // One command runs per adapter, keyed by name; only Mask and Broadcast are copied, and
            // the same list instance is returned.
            foreach (NetworkAdapterEntry networkAdapter in networkAdapters)
            {
                var (networkAdapterEntry, _) = (await _unixCommandFactory.GetCommand<NetworkInterfaceWithIfconfigAndInterfaceNameCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, networkAdapter.Name));
                if (networkAdapterEntry != null)
                {
                    networkAdapter.Mask = networkAdapterEntry.Mask;
                    networkAdapter.Broadcast = networkAdapterEntry.Broadcast;
                }
            }
            return networkAdapters;
        }

        private async System.Threading.Tasks.Task<string> GetMacAddress(UnixScan scan, IPAddress ipAddress, System.Threading.CancellationToken cancellationToken)
        {
            var (list, _) = (await _unixCommandFactory.GetCommand<NetworkInterfacesWithSbinIpACommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            string source = list?.SingleOrDefault((NetworkAdapterEntry x) => IPAddress.Parse(x.Ip4).Equals(ipAddress))?.Mac;
            // Each probe below runs only while the result is still blank, and ARP on the scan
            // address comes last.
            if (string.IsNullOrWhiteSpace(source))
            {
                (source, _) = (await _unixCommandFactory.GetCommand<MacAddressWithSbinIfconfigAGrepOECommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            }
            if (string.IsNullOrWhiteSpace(source))
            {
                (source, _) = (await _unixCommandFactory.GetCommand<MacAddressWithSbinIfconfigAGrepECommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            }
            if (string.IsNullOrWhiteSpace(source))
            {
                (source, _) = (await _unixCommandFactory.GetCommand<MacAddressWithNetstatIaGrepECommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken));
            }
            if (string.IsNullOrWhiteSpace(source))
            {
                (source, _) = (await _unixCommandFactory.GetCommand<MacAddressWithArpCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, ipAddress.ToString()));
            }
            // May still be null or whitespace; GetData checks for that before storing it.
            return source;
        }
    }
}
