using System.Net;
using System.Net.Sockets;
using Miletra.NetworkNamespace;
using PrineMex.Domain.Scanning;
using Xunit;

namespace PrineMex.Tests;

/// <summary>The IP scan's port 135 check (IpScanner.ScanWindowsPorts): an open port counts only when a bind to the RPC endpoint mapper is
/// acknowledged. Samba's endpoint mapper answers at 10.77.0.2 in the test namespaces (.ci/services/61-netns-discovery.sh).</summary>
public class RpcProbeTests
{
    [Fact]
    public void An_endpoint_mapper_acknowledges_the_bind_a_plain_listener_or_a_closed_port_does_not()
    {
        Assert.True(NetworkNamespaceHelper.ExecuteInNamespace(() => DeviceScanHelpers.RpcProbe("10.77.0.2"), "net-a"));

        // a listener on 135 that takes the connection and answers something else
        var listener = new TcpListener(IPAddress.Parse("127.0.0.61"), 135);
        listener.Start();
        var serving = Task.Run(() =>
        {
            using var peer = listener.AcceptTcpClient();
            var stream = peer.GetStream();
            stream.ReadExactly(new byte[72]);
            stream.Write("HTTP/1.0 400 Bad Request\r\n\r\n"u8);
        });
        Assert.False(DeviceScanHelpers.RpcProbe("127.0.0.61"));
        serving.Wait();
        listener.Stop();

        Assert.False(DeviceScanHelpers.RpcProbe("127.0.0.62"));
    }
}
