// NetProbe: runs one job of the networking libraries per verb and prints the result as JSON.
// The classes come from the parts' own registration code (AddTelnetClient, AddRawSocketEthernetPacketSenderFactory,
// AddPcapDeviceEthernetPacketSenderFactory, AddNetworkInterfaceCache).
//
//   telnet IP [--port N] [--ns NS] [--timeout MS]         banner of a telnet server (028 TCP client, 110)
//   arp-raw IP --nic NAME [--ns NS] [--timeout MS]        ARP request crafted (035), sent and its reply received
//                                                         through an AF_PACKET raw socket with a BPF filter (147),
//                                                         reply parsed (086, 035)
//   arp-pcap IP --nic NAME [--timeout MS]                 the same through libpcap (059); run it inside the
//                                                         namespace of NAME (ip netns exec NS ...)
//   arp IP|ndp IPv6 [--impl raw|pcap|custom] [--cmd] [--nic NAME] [--ns NS] [--timeout MS]
//                                                         lookup through IArpClient (111) / INdpClient (101)
//   arp-probe IP [--impl ...] [--timeout MS]              111's ArpDeviceProbe, the keyed IDeviceProbe "arp" (124)
//   smb IP [--ns NS] [--timeout MS]                       NetBIOS names, SMB1/SMB2 anonymous login data (066)
//   dnssd IP [--ns NS] | mdns 224.0.0.251|ff02::fb --nic NAME [--ns NS] [--impl udp|pcap|raw]
//                                                         DNS-SD query of a host / mDNS browse on a NIC (109)
//   s7 IP [--series 300|1200] [--port N] [--timeout MS]   Siemens S7 scan (082): device info, racks and modules
//   s7-parse FILE.pcap [--port N]                         082's passive parser over the S7 replies of a capture
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Miletra.NetProbe;
using Miletra.Networking;
using Miletra.Networking.Pcap;
using Miletra.Networking.RawSocket;
using Miletra.NetworkInterfaceCache;
using Miletra.Protocols.Telnet;
using Miletra.Protocols.SiemensS7;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: NetProbe telnet|arp-raw|arp-pcap IP [--port N] [--nic NAME] [--ns NS] [--timeout MS]");
    return 2;
}

string verb = args[0];
IPAddress target = verb == "s7-parse" ? IPAddress.None : IPAddress.Parse(args[1]);
string? Option(string name) => Array.IndexOf(args, name) is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : null;
string? ns = Option("--ns");
string? nic = Option("--nic");
int timeout = int.Parse(Option("--timeout") ?? "3000");

var services = new ServiceCollection();
services.AddLogging();
services.AddTelnetClient();
services.AddRawSocketEthernetPacketSenderFactory(new Dictionary<object, Func<IServiceProvider, object?, Miletra.Networking.Abstractions.IEthernetPacketSenderFactory>>
{
    [ArpProbe.RawKey] = (sp, _) => new RawSocketEthernetPacketSenderFactory(sp.GetRequiredService<INetworkInterfaceCache>(), EthernetProtocolType.Arp),
});
services.AddPcapDeviceEthernetPacketSenderFactory();
services.AddSiemensS7Scanning().AddSiemensS7PacketParser();
using ServiceProvider provider = services.BuildServiceProvider();

object result;
switch (verb)
{
    case "telnet":
        var settings = new TelnetClientSettings(ushort.Parse(Option("--port") ?? "23"), timeout, null, ns);
        TelnetData? data = await provider.GetRequiredService<ITelnetClient>().Execute(target, settings);
        result = new { verb, target = target.ToString(), port = settings.Port, reachable = data != null, banner = data?.Banner };
        break;
    case "arp-raw":
    case "arp-pcap":
        if (nic == null)
        {
            Console.Error.WriteLine("--nic is required");
            return 2;
        }
        result = await ArpProbe.RunAsync(provider, verb == "arp-raw", target, nic, ns, TimeSpan.FromMilliseconds(timeout));
        break;
    case "s7":
        result = await S7Probe.ScanAsync(provider, target, Option("--series") ?? "1200", ushort.Parse(Option("--port") ?? "102"), Math.Max(1, timeout / 1000));
        break;
    case "s7-parse":
        result = S7Probe.Parse(provider, args[1], ushort.Parse(Option("--port") ?? "102"));
        break;
    case "arp":
    case "arp-probe":
    case "ndp":
    case "smb":
    case "dnssd":
    case "mdns":
        result = await DiscoveryProbe.RunAsync(verb, target, Option, name => args.Contains(name));
        break;
    default:
        Console.Error.WriteLine($"unknown verb {verb}");
        return 2;
}

Console.WriteLine(JsonSerializer.Serialize(result, new JsonSerializerOptions { WriteIndented = true }));
return 0;
