using PrineMex.Utilities;

namespace PrineMex.Interfaces;

/// <summary>The WMI time limits of a Windows scan, each an appSetting in seconds with its default.</summary>
public static partial class ScanUtils
{
    public static System.Management.InvokeMethodOptions DefaultInvokeOptions() =>
        new() { Timeout = GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes() };

    public static TimeSpan GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() =>
        TimeSpan.FromSeconds(ConfigurationReader.GetIntSetting("WmiConnectTimeout", 60, 1));

    public static TimeSpan GetWmiPreFlightTimeoutFromSettingsOrDefaultTo10Seconds() =>
        TimeSpan.FromSeconds(ConfigurationReader.GetIntSetting("WmiPreFlightTimeout", 10, 1));

    public static TimeSpan GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes() =>
        TimeSpan.FromSeconds(ConfigurationReader.GetIntSetting("WmiQueryTimeout", 180, 1));
}
