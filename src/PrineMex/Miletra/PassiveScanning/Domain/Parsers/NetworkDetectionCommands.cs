extern alias sensor;
using System.Collections.Generic;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the NetworkDetectionCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class NetworkDetectionCommands
{
    public List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIpA(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Network.NetworkInterfacesWithSbinIpACommand, NetworkAdapterEntry, LinuxNetworkDetection>(dataSource, Map);
    public List<LinuxNetworkDetection> GetNetworkInterfacesWithIfconfigA(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Network.NetworkInterfacesWithIfconfigACommand, NetworkAdapterEntry, LinuxNetworkDetection>(dataSource, Map);
    public List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatIe(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Network.NetworkInterfacesWithNetstatIeCommand, NetworkAdapterEntry, LinuxNetworkDetection>(dataSource, Map);
    public List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatNi(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Network.NetworkInterfacesWithNetstatNiCommand, NetworkAdapterEntry, LinuxNetworkDetection>(dataSource, Map);
    public List<LinuxNetworkDetection> GetMacInfoWithLanscanAI(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Network.MacInfoWithLanscanAICommand, NetworkAdapterEntry, LinuxNetworkDetection>(dataSource, Map);
    public string GetMacAddressWithSbinIfconfigAGrepOE(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.MacAddressWithSbinIfconfigAGrepOECommand, string>(dataSource);
    public string GetMacAddressWithSbinIfconfigAGrepE(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.MacAddressWithSbinIfconfigAGrepECommand, string>(dataSource);
    public string GetMacAddressWithNetstatIaGrepE(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.MacAddressWithNetstatIaGrepECommand, string>(dataSource);
    public string GetMacInfoWithNetstatINAI(IDataSource dataSource, string interfaceName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.MacInfoWithNetstatInaiCommand, string>(dataSource, false, interfaceName);
    public LinuxNetworkDetection GetNetworkInterfaceWithIfconfigAndInterfaceName(IDataSource dataSource, string interfaceName)
        => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.NetworkInterfaceWithIfconfigAndInterfaceNameCommand, NetworkAdapterEntry>(dataSource, false, interfaceName) is { } e ? Map(e) : null;
    // the sensor's step: its default route lines ("default via GW dev IF") mapped by its own mapping onto the interfaces named IF
    public bool GetAndMapDefaultGatewayWithIpRoute(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections)
    {
        var entries = networkDetections.Select(n => new NetworkAdapterEntry { Name = n.Name ?? "" }).ToList();
        var routes = UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Network.DefaultGatewayWithIpRouteCommand, List<string>>(dataSource) ?? [];
        var (_, mapped) = new sensor::Miletra.IT.Sensor.Unix.DataProviders.Common.NetworkDetectionDataCommon().MapGatewaysToNetworkAdapters(routes, entries);
        for (var i = 0; i < entries.Count; i++)
            if (entries[i].Gateway != "") networkDetections[i].Gateway = entries[i].Gateway;
        return mapped;
    }
    private static LinuxNetworkDetection Map(NetworkAdapterEntry e) => new()
    {
        Name = e.Name, Mac = e.Mac, Mask = e.Mask, Broadcast = e.Broadcast, Gateway = e.Gateway, Ip4 = e.Ip4, Ip6 = e.Ip6, LinkEncap = e.LinkEncap, Scope = e.Scope,
    };
}
