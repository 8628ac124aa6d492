/*
 * Immutable settings for scanning S7-300/400 controllers, matching the 1200/1500 settings plus an
 * EnableRackConfigScan flag that is on by default. Default repeats the parameter defaults
 * explicitly.
 */
using System.Net;

namespace Miletra.Protocols.SiemensS7.Series300And400;

public record SiemensS7Series300And400ScannerSettings(
    ushort Port = 102,
    int TimeoutInSeconds = 10,
    int Retry = 1,
    int DelayInSeconds = 10,
    bool EnableRackConfigScan = true,
    IPAddress? LocalIpAddress = null)
{
    public const string ProtocolName = "Siemens S7-300/400";
    
    public static SiemensS7Series300And400ScannerSettings Default { get; } = new SiemensS7Series300And400ScannerSettings(
        Port: 102,
        TimeoutInSeconds: 10,
        Retry: 1,
        DelayInSeconds: 10,
        EnableRackConfigScan: true,
        LocalIpAddress: null);
}
