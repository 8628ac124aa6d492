using System.Net;

namespace Miletra.Protocols.PortScanner.Model;

public enum PortScannerProtocol
{
    Tcp,
    Udp,
}

public enum PortStates
{
    Unknown,
    Open,
    Closed,
    Filtered,
}

public static class PortStatesExtensions
{
    public static bool IsOpen(this PortStates state) => state == PortStates.Open;
}

/// <summary>
/// How one target is scanned: connect timeout and attempts per port, how many ports at once (when the scanner is
/// registered as concurrent), the pause between attempts, and the local address / network namespace to scan from.
/// </summary>
public sealed record PortScannerSettings
{
    public PortScannerSettings(int connectTimeoutMs = 2000, int connectRetries = 1, int maxConcurrentJobs = 10,
        int portScanTimeoutMs = 10, IPAddress? localIpAddress = null, string? networkNamespace = null)
    {
        ConnectTimeoutMs = connectTimeoutMs;
        ConnectRetries = connectRetries;
        MaxConcurrentJobs = maxConcurrentJobs;
        PortScanTimeoutMs = portScanTimeoutMs;
        LocalIpAddress = localIpAddress;
        NetworkNamespace = networkNamespace;
    }

    public static PortScannerSettings Default { get; } = new();

    public int ConnectTimeoutMs { get; init; }
    public int ConnectRetries { get; init; }
    public int MaxConcurrentJobs { get; init; }
    public int PortScanTimeoutMs { get; init; }
    public IPAddress? LocalIpAddress { get; init; }
    public string? NetworkNamespace { get; init; }
}
