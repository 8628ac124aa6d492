/*
 * Immutable settings for scanning S7-1200/1500 controllers: by default port 102, a 10-second
 * timeout, one retry, a 10-second delay and no local IP address.
 */
using System.Net;

namespace Miletra.Protocols.SiemensS7.Series1200And1500;

public record SiemensS7Series1200And1500ScannerSettings(
    ushort Port = 102,
    int TimeoutInSeconds = 10,
    int Retry = 1,
    int DelayInSeconds = 10,
    IPAddress? LocalIpAddress = null)
{
    public const string ProtocolName = "Siemens S7-1200/1500";
    
    public static SiemensS7Series1200And1500ScannerSettings Default { get; } = new SiemensS7Series1200And1500ScannerSettings(
        Port: 102,
        TimeoutInSeconds: 10,
        Retry: 1,
        DelayInSeconds: 10,
        LocalIpAddress: null);
}
