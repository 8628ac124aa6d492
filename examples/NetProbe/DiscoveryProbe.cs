using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Networking.Pcap;
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Models;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Ndp;
using Miletra.Protocols.DnsSd;
using Miletra.NetworkInterfaces;
using Miletra.Protocols.PortScanner.Model;
using Miletra.Protocols.PortScanner.Services;
using Miletra.Protocols.Smb;

namespace Miletra.NetProbe;

/// <summary>
/// The discovery verbs (NET-2): each builds its own service collection through the part's registration code
/// (AddArpScanning, AddNdpClient, ...) with the implementation named by --impl, and runs one lookup.
/// </summary>
public static class DiscoveryProbe
{
    public static async Task<object> RunAsync(string verb, IPAddress target, Func<string, string?> option, Func<string, bool> flag)
    {
        string impl = option("--impl") ?? (verb is "dnssd" or "mdns" ? "udp" : "raw");
        string? ns = option("--ns");
        string? nic = option("--nic");
        int timeout = int.Parse(option("--timeout") ?? "2500");
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddPcapDeviceEthernetPacketSenderFactory();
        switch (verb)
        {
            case "arp":
            case "arp-probe":
            {
                services.AddArpScanning(o =>
                {
                    o.NetworkImplementation = impl switch { "pcap" => ArpNetworkImplementations.Pcap, "custom" => ArpNetworkImplementations.CustomSocketImplementation, _ => ArpNetworkImplementations.RawSockets };
                    o.AllowCommandline = flag("--cmd");
                });
                await using ServiceProvider provider = services.BuildServiceProvider();
                if (verb == "arp-probe")
                {
                    var probe = provider.GetRequiredKeyedService<IDeviceProbe>(ArpSettings.Default.Protocol);
                    var probed = await probe.ProbeAsync(target, new ScannerSettings { Timeout = TimeSpan.FromMilliseconds(timeout), Retry = 1 }, CancellationToken.None);
                    return new { verb, target = target.ToString(), success = probed.IsSuccess, mac = probed.IsSuccess ? probed.Value.MacAddress.ToString() : null, errors = probed.Errors.Select(e => e.Message) };
                }
                var found = await provider.GetRequiredService<IArpClient>().Lookup(new ArpLookupTarget(target, nicName: nic, networkNamespace: ns),
                    new ArpClientSettings(1, (ushort)timeout));
                return new { verb, impl, target = target.ToString(), found = found.Select(r => new { ip = r.IpAddress.ToString(), mac = r.MacAddress.ToString(), local = r.LocalIpAddress.ToString(), r.IsInSameSubnet }) };
            }
            case "ndp":
            {
                services.AddNdpClient(o =>
                {
                    o.NetworkImplementation = impl switch { "pcap" => NdpNetworkImplementations.Pcap, "custom" => NdpNetworkImplementations.CustomSocketImplementation, _ => NdpNetworkImplementations.RawSockets };
                    o.AllowCommandline = flag("--cmd");
                });
                await using ServiceProvider provider = services.BuildServiceProvider();
                var found = await provider.GetRequiredService<INdpClient>().Lookup(new NdpLookupTarget(target, nicName: nic, networkNamespace: ns),
                    new NdpClientSettings(1, (ushort)timeout));
                return new { verb, impl, target = target.ToString(), found = found.Select(r => new { ip = r.IpAddress.ToString(), mac = r.MacAddress.ToString(), local = r.LocalIpAddress.ToString(), r.IsInSameSubnet }) };
            }
            case "smb":
            {
                services.AddNetBiosAndSmbClient();
                await using ServiceProvider provider = services.BuildServiceProvider();
                var portScanner = provider.GetRequiredService<IPortScannerFactory>()
                    .Create(target, PortScannerProtocol.Tcp, new PortScannerSettings(connectTimeoutMs: timeout, networkNamespace: ns));
                var data = await provider.GetRequiredService<INetBiosAndSmbClient>()
                    .Execute(target, portScanner, new NetBiosAndSmbSettings(NetBiosNameServiceTimeoutInMs: timeout, SmbClientTimeoutInMs: timeout, NetworkNamespace: ns));
                return new { verb, target = target.ToString(), ports = portScanner.GetFoundPortStates().ToDictionary(p => p.Key, p => p.Value.ToString()), data };
            }
            case "dnssd":
            case "mdns":
            {
                services.AddDnsSdClient(impl switch { "pcap" => MdnsNetworkImplementation.Pcap, "raw" => MdnsNetworkImplementation.RawSockets, _ => MdnsNetworkImplementation.Udp });
                await using ServiceProvider provider = services.BuildServiceProvider();
                var client = provider.GetRequiredService<IDnsSdClient>();
                if (verb == "dnssd")
                    return new { verb, target = target.ToString(), data = await client.Query(target, new DnsSdClientSettings(LocalAddress: null, NetworkNamespace: ns, TimeoutMilliseconds: timeout)) };
                var nicInfo = provider.GetRequiredService<INetworkInterfaceService>().GetActiveNetworkInterfaces(target.AddressFamily, ns)
                    .First(n => n.Name == nic);
                var devices = await client.GetDevicesViaMulticast(new MulticastDnsTarget(nicInfo.Index, nicInfo.Name, nicInfo.IpAddress, target.AddressFamily, ns),
                    new DnsSdClientMulticastSettings(MaxReceiveTimeoutMilliseconds: timeout), CancellationToken.None);
                return new { verb, nic, devices = devices.Select(d => new { device = d.Key.ToString(), data = d.Value }) };
            }
            default:
                throw new ArgumentException($"unknown verb {verb}");
        }
    }
}
