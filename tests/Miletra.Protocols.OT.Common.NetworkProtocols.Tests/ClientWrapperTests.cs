using System.Net;
using System.Net.Sockets;
using System.Text;
using Miletra.Protocols.OT.Common.NetworkProtocols.Tcp;
using Miletra.Protocols.OT.Common.NetworkProtocols.Udp;

namespace Miletra.Protocols.OT.Common.NetworkProtocols.Tests;

public class ClientWrapperTests
{
    [Theory]
    [InlineData(null, "127.0.0.1")]
    [InlineData("127.0.0.2", "127.0.0.2")]
    public async Task Tcp_connects_from_the_given_local_address_and_talks_over_one_stream(string local, string seenFrom)
    {
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var accept = listener.AcceptTcpClientAsync(cts.Token);
            using var tcp = new TcpClient();
            ITcpClient client = new TcpClientWrapper(tcp);
            await client.ConnectAsync(IPAddress.Loopback, port, local is null ? null : IPAddress.Parse(local), cts.Token);
            using var server = await accept;
            Assert.Equal(IPAddress.Parse(seenFrom), ((IPEndPoint)server.Client.RemoteEndPoint!).Address);

            await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("ping"), cts.Token);
            var buffer = new byte[4];
            await server.GetStream().ReadExactlyAsync(buffer, cts.Token);
            await server.GetStream().WriteAsync(buffer, cts.Token);
            Assert.Same(client.GetStream(), client.GetStream());
            var reply = new byte[4];
            await client.GetStream().ReadExactlyAsync(reply, cts.Token);
            Assert.Equal("ping", Encoding.ASCII.GetString(reply));
        }
        finally
        {
            listener.Stop();
        }
    }

    [Theory]
    [InlineData(null, "127.0.0.1")]
    [InlineData("127.0.0.2", "127.0.0.2")]
    public async Task Udp_sends_from_the_given_local_address_and_receives_the_reply(string local, string seenFrom)
    {
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        using var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        var port = ((IPEndPoint)server.Client.LocalEndPoint!).Port;
        using var udp = new UdpClient();
        IUdpClient client = new UdpClientWrapper(udp);
        client.Connect(IPAddress.Loopback, port, local is null ? null : IPAddress.Parse(local));

        Assert.Equal(4, await client.SendAsync(Encoding.ASCII.GetBytes("ping"), cts.Token));
        var request = await server.ReceiveAsync(cts.Token);
        Assert.Equal(IPAddress.Parse(seenFrom), request.RemoteEndPoint.Address);
        await server.SendAsync(Encoding.ASCII.GetBytes("pong"), request.RemoteEndPoint, cts.Token);

        var reply = await client.ReceiveAsync(cts.Token);
        Assert.Equal("pong", Encoding.ASCII.GetString(reply.Buffer));
    }
}
