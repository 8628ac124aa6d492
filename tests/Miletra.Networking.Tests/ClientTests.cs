using System.Net;
using System.Net.Sockets;
using System.Text;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Exceptions;
using Miletra.Networking.Resilience;

namespace Miletra.Networking.Tests;

public class ClientTests
{
    private static readonly IPAddress PeerB = IPAddress.Parse("10.77.0.2");

    [Fact]
    public async Task Udp_request_from_one_namespace_is_answered_in_the_other()
    {
        using IUdpClient server = new UdpClientBuilder().WithLocalIP(PeerB, 47101).WithNetworkNamespace("net-b").Build();
        var echo = Task.Run(async () =>
        {
            UdpReceiveResult request = await server.ReceiveAsync(CancellationToken.None);
            await server.SendAsync(Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(request.Buffer).ToUpperInvariant()), request.RemoteEndPoint);
        });

        var builder = new UdpClientBuilder(AddressFamily.InterNetwork).WithNetworkNamespace("net-a");
        builder.Resilience.AddTimeout(ResilienceTarget.Request, TimeSpan.FromSeconds(3));
        using IUdpClient client = builder.Build();
        UdpReceiveResult reply = await client.RequestAsync(Encoding.ASCII.GetBytes("ping"), new IPEndPoint(PeerB, 47101));

        Assert.Equal("PING", Encoding.ASCII.GetString(reply.Buffer));
        Assert.Equal(new IPEndPoint(PeerB, 47101), reply.RemoteEndPoint);
        await echo;
    }

    [Fact]
    public async Task Request_without_answer_ends_in_a_resilience_timeout()
    {
        var builder = new UdpClientBuilder().WithNetworkNamespace("net-a");
        builder.Resilience.AddTimeout(ResilienceTarget.Request, TimeSpan.FromMilliseconds(300));
        using IUdpClient client = builder.Build();

        var error = await Assert.ThrowsAsync<ResilienceTimeoutException>(
            () => client.RequestAsync(new byte[] { 1 }, new IPEndPoint(PeerB, 47102)).AsTask());
        Assert.Equal(TimeSpan.FromMilliseconds(300), error.Timeout);
    }

    [Fact]
    public async Task Connect_is_retried_until_the_peer_listens()
    {
        int port = FreePort();
        var builder = new TcpClientBuilder(AddressFamily.InterNetwork);
        builder.Resilience.AddRetry(ResilienceTarget.Connect, 10).AddDelay(ResilienceTarget.Connect, TimeSpan.FromMilliseconds(100), DelayPlacement.Before);
        using ITcpClient client = builder.Build();

        // nothing listens for the first attempts: they are refused and retried
        var late = Task.Delay(350).ContinueWith(_ =>
        {
            ITcpListener l = new TcpListenerBuilder(IPAddress.Loopback, (ushort)port).Build();
            l.Start();
            return l;
        });
        await client.ConnectAsync(IPAddress.Loopback, (ushort)port, CancellationToken.None);
        using ITcpListener listener = await late;

        Assert.True(client.Connected);
    }

    [Fact]
    public async Task Validated_receive_reads_until_the_response_is_whole_and_fails_when_the_peer_closes_first()
    {
        using ITcpListener listener = new TcpListenerBuilder(IPAddress.Loopback, 0).Build();
        listener.Start();
        var port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
        static bool EndsWithNewline(Memory<byte> buffer, int read) => buffer.Span[read - 1] == (byte)'\n';

        var serve = Task.Run(async () =>
        {
            using ITcpClient peer = await listener.AcceptTcpClientAsync(CancellationToken.None);
            var request = new byte[16];
            int n = await peer.ReceiveAsync(request, CancellationToken.None);
            await peer.SendAsync(Encoding.ASCII.GetBytes("HEL"), CancellationToken.None);
            await Task.Delay(100);
            await peer.SendAsync(Encoding.ASCII.GetBytes("LO\n"), CancellationToken.None);
            using ITcpClient second = await listener.AcceptTcpClientAsync(CancellationToken.None);
            await second.SendAsync(Encoding.ASCII.GetBytes("PART"), CancellationToken.None);
        });

        var response = new byte[64];
        using (ITcpClient client = new TcpClientBuilder().Build())
        {
            await client.ConnectAsync(IPAddress.Loopback, port, CancellationToken.None);
            int read = await client.SendReceiveAsync(Encoding.ASCII.GetBytes("hi"), response, EndsWithNewline, CancellationToken.None);
            Assert.Equal("HELLO\n", Encoding.ASCII.GetString(response, 0, read));
        }

        using (ITcpClient client = new TcpClientBuilder().Build())
        {
            await client.ConnectAsync(IPAddress.Loopback, port, CancellationToken.None);
            await serve;
            await Assert.ThrowsAsync<InvalidDataException>(() => client.ReceiveAsync(response, EndsWithNewline, CancellationToken.None).AsTask());
        }
    }

    private static int FreePort()
    {
        using var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        return ((IPEndPoint)probe.LocalEndpoint).Port;
    }
}
