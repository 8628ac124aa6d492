// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.IpScanning;

public enum HttpProtocol { Http, Https }

public static partial class HttpUtils
{
}

// TCP connect checks of one target: each port is tried once and its result kept for the rest of the scan
public partial class PortScanner
{
    private readonly string target;
    private readonly int timeoutMs;
    private readonly System.Collections.Concurrent.ConcurrentDictionary<int, bool> checkedTcp = new();

    // arg1: the connect timeout in seconds (at least 1)
    public PortScanner(string name, int arg1) { target = name; timeoutMs = System.Math.Max(1, arg1) * 1000; }
    // the open TCP ports found so far, ascending
    public System.Collections.Generic.List<int> GetCheckedOpenPorts() => checkedTcp.Where(p => p.Value).Select(p => p.Key).OrderBy(p => p).ToList();
    public void RecordCheckedPortTcp(ushort port, bool open) => checkedTcp[port] = open;

    private bool ConnectTcp(int port)
    {
        using var client = new System.Net.Sockets.TcpClient();
        try { return client.ConnectAsync(target, port).Wait(timeoutMs); }
        catch (System.AggregateException) { return false; } // refused or unreachable
    }

    // the text a service sends first on connect (FTP, SMTP, SSH greeting); the header known so far when none comes
    private string ReadHeader(string ip, int port, string header)
    {
        using var client = new System.Net.Sockets.TcpClient { ReceiveTimeout = timeoutMs };
        try
        {
            if (!client.ConnectAsync(ip, port).Wait(timeoutMs)) return header;
            var buffer = new byte[4096];
            int read = client.GetStream().Read(buffer, 0, buffer.Length);
            return read > 0 ? System.Text.Encoding.ASCII.GetString(buffer, 0, read) : header;
        }
        catch (System.Exception e) when (e is System.AggregateException or System.IO.IOException) { return header; }
    }
}
