using System.Net;
using System.Net.Sockets;
using System.Text;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Resilience;
using Microsoft.Extensions.Logging;

namespace Miletra.Protocols.Telnet;

/// <summary>
/// Reads a telnet server's banner: connects (028 TcpClientBuilder, optionally from a local address or inside a
/// network namespace), refuses every option the server offers or asks for (WONT/DONT) and collects the text it
/// sends until it goes quiet. Returns null when no connection can be made.
/// </summary>
internal sealed class TelnetClient(ILogger<TelnetClient> logger) : ITelnetClient
{
    internal const byte Iac = 255, Dont = 254, Do = 253, Wont = 252, Will = 251, Sb = 250, Se = 240;
    private const int MaxBannerBytes = 4096;
    private static readonly TimeSpan QuietAfterText = TimeSpan.FromMilliseconds(500);

    public async Task<TelnetData?> Execute(IPAddress ipAddress, TelnetClientSettings? settings = null, CancellationToken cancellationToken = default)
    {
        settings ??= TelnetClientSettings.Default;
        TimeSpan timeout = TimeSpan.FromMilliseconds(settings.ConnectTimeoutMilliseconds);

        var builder = new TcpClientBuilder(ipAddress.AddressFamily);
        if (settings.LocalIpAddress != null)
            builder.WithLocalIP(settings.LocalIpAddress);
        if (!string.IsNullOrEmpty(settings.NetworkNamespace))
            builder.WithNetworkNamespace(settings.NetworkNamespace);
        builder.Resilience.AddTimeout(ResilienceTarget.Connect, timeout);

        try
        {
            using ITcpClient client = builder.Build();
            await client.ConnectAsync(ipAddress, settings.Port, cancellationToken);

            string banner = await ReadBannerAsync(client, timeout, cancellationToken);
            logger.LogDebug("Telnet {Ip}:{Port} banner: {Banner}", ipAddress, settings.Port, banner);
            return new TelnetData { Banner = banner.Length == 0 ? null : banner };
        }
        catch (Exception ex) when (ex is SocketException or TimeoutException)
        {
            logger.LogDebug("Telnet {Ip}:{Port} not reachable: {Error}", ipAddress, settings.Port, ex.Message);
            return null;
        }
    }

    private static async Task<string> ReadBannerAsync(ITcpClient client, TimeSpan window, CancellationToken cancellationToken)
    {
        var text = new List<byte>();
        var buffer = new byte[1024];
        DateTime deadline = DateTime.UtcNow + window;

        while (text.Count < MaxBannerBytes)
        {
            TimeSpan wait = deadline - DateTime.UtcNow;
            if (text.Count > 0 && wait > QuietAfterText)
                wait = QuietAfterText;
            if (wait <= TimeSpan.Zero)
                break;

            using var readTimeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            readTimeout.CancelAfter(wait);
            int read;
            try
            {
                read = await client.ReceiveAsync(buffer, readTimeout.Token);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                break;
            }

            if (read == 0)
                break;

            byte[] reply = Negotiate(buffer.AsSpan(0, read), text);
            if (reply.Length > 0)
                await client.SendAsync(reply, cancellationToken);
        }

        return Encoding.UTF8.GetString(text.ToArray()).Trim();
    }

    /// <summary>
    /// Splits received bytes into text (appended to <paramref name="text"/>) and telnet commands; returns the
    /// refusals to send back: WONT for every DO, DONT for every WILL. Subnegotiations are skipped.
    /// </summary>
    internal static byte[] Negotiate(ReadOnlySpan<byte> data, List<byte> text)
    {
        var reply = new List<byte>();
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != Iac)
            {
                if (data[i] is (byte)'\r' or (byte)'\n' or (byte)'\t' || data[i] >= 0x20)
                    text.Add(data[i]);
                continue;
            }

            if (++i >= data.Length)
                break;
            byte command = data[i];
            switch (command)
            {
                case Iac:
                    text.Add(Iac);
                    break;
                case Do or Dont or Will or Wont when i + 1 < data.Length:
                    byte option = data[++i];
                    if (command == Do)
                        reply.AddRange([Iac, Wont, option]);
                    else if (command == Will)
                        reply.AddRange([Iac, Dont, option]);
                    break;
                case Sb:
                    while (i + 1 < data.Length && !(data[i] == Iac && data[i + 1] == Se))
                        i++;
                    i++;
                    break;
            }
        }

        return reply.ToArray();
    }
}
