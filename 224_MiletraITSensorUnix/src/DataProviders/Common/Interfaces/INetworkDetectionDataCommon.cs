/*
 * Contract for network adapter post-processing: it attaches a list of gateways or one default
 * gateway to adapters, and collects the MAC addresses for one IP.
 */
using System.Net;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface INetworkDetectionDataCommon
{
    (IList<NetworkAdapterEntry> NetworkAdapters, bool GatewayAssigned) MapGatewaysToNetworkAdapters(IList<string> gateways, IList<NetworkAdapterEntry> networkAdapters);

    IList<NetworkAdapterEntry> MapDefaultGatewayToNetworkAdapters(string defaultGateway, IList<NetworkAdapterEntry> networkAdapters);

    LinkedList<string> GetMacAddressesFromNetworkAdapters(IList<NetworkAdapterEntry> networkAdapters, IPAddress ipAddress);
}
