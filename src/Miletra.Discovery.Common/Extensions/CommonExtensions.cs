// Missing product code (Miletra.Discovery.Common.Extensions), written from its callers in 217, 218 and 220.
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Common.Extensions;

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
            action(item);
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source is null || !source.Any();
}

public static class LoggerExtensions
{
    /// <summary>The most detailed level (Trace).</summary>
    public static void LogVerbose(this ILogger logger, string message, params object[] args) => logger.LogTrace(message, args);
}

public static class PhysicalAddressExtensions
{
    /// <summary>The address as upper-case hex pairs joined by colons ("00:1A:2B:3C:4D:5E"); null for no address.</summary>
    public static string ToFormattedString(this PhysicalAddress address) =>
        address is null ? null : string.Join(":", address.GetAddressBytes().Select(b => b.ToString("X2")));
}

/// <summary>IPv4 address maths.</summary>
public static class IpAddressExtensions
{
    public static uint ToNumber(this IPAddress address)
    {
        var bytes = address.MapToIPv4().GetAddressBytes();
        return (uint)bytes[0] << 24 | (uint)bytes[1] << 16 | (uint)bytes[2] << 8 | bytes[3];
    }

    public static IPAddress ToIpAddress(this uint number) =>
        new([(byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number]);

    public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress mask) => (address.ToNumber() & mask.ToNumber()).ToIpAddress();

    public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress mask) => (address.ToNumber() | ~mask.ToNumber()).ToIpAddress();
}
