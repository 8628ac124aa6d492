using System.Net;

namespace Miletra.Protocols.OT.Common.Model;

/// <summary>Where and how a protocol client connects: target, port, per-step timeout, retries and the delay between them.</summary>
public sealed record ConnectionInfo(
    IPAddress IpAddress,
    ushort Port,
    TimeSpan Timeout,
    int Retry,
    TimeSpan Delay,
    IPAddress? LocalIpAddress = null);
