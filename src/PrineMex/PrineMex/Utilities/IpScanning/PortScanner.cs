// [SVC-2] The UDP check of the IP scan's port scanner (AppleDeviceDetector asks for mDNS, 5353): a DNS query for the device's
// DNS-SD services goes to the port; the port counts as open when a datagram comes back within the scanner's timeout (a closed
// port answers with an ICMP port unreachable, which the socket reports as a reset). arg1 more tries after the first.
namespace PrineMex.Utilities.IpScanning;

public partial class PortScanner
{
    private readonly System.Collections.Concurrent.ConcurrentDictionary<int, bool> checkedUdp = new();

    public bool CheckOpenPortUdp(int arg0, int arg1) => checkedUdp.GetOrAdd(arg0, port => Enumerable.Range(0, Math.Max(0, arg1) + 1).Any(_ => QueryUdp(port)));

    // "_services._dns-sd._udp.local" PTR, id 0, no flags: the query every DNS-SD responder answers
    private static readonly byte[] ServicesQuery = BuildQuery("_services._dns-sd._udp.local", 12);

    private static byte[] BuildQuery(string name, ushort type)
    {
        var query = new List<byte> { 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
        foreach (var label in name.Split('.'))
        {
            query.Add((byte)label.Length);
            query.AddRange(System.Text.Encoding.ASCII.GetBytes(label));
        }
        query.AddRange(new byte[] { 0, (byte)(type >> 8), (byte)type, 0, 1 });
        return query.ToArray();
    }

    private bool QueryUdp(int port)
    {
        try
        {
            using var client = new System.Net.Sockets.UdpClient();
            client.Client.ReceiveTimeout = timeoutMs;
            client.Connect(target, port);
            client.Send(ServicesQuery, ServicesQuery.Length);
            var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
            return client.Receive(ref from).Length > 0;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return false;
        }
    }
}
