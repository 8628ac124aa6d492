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
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Miletra.NetProbe;
using Miletra.Networking;
using Miletra.Networking.Pcap;
using Miletra.Networking.RawSocket;
using Miletra.NetworkInterfaceCache;
using Miletra.Protocols.Telnet;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: NetProbe telnet|arp-raw|arp-pcap IP [--port N] [--nic NAME] [--ns NS] [--timeout MS]");
    return 2;
}

string verb = args[0];
IPAddress target = IPAddress.Parse(args[1]);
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
    default:
        Console.Error.WriteLine($"unknown verb {verb}");
        return 2;
}

Console.WriteLine(JsonSerializer.Serialize(result, new JsonSerializerOptions { WriteIndented = true }));
return 0;
