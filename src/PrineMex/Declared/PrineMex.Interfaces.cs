// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Interfaces;

public static partial class ScanUtils
{
    public static System.Management.InvokeMethodOptions DefaultInvokeOptions() => throw new NotImplementedException();
    public static System.TimeSpan GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() => throw new NotImplementedException();
    public static System.TimeSpan GetWmiPreFlightTimeoutFromSettingsOrDefaultTo10Seconds() => throw new NotImplementedException();
    public static System.TimeSpan GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes() => throw new NotImplementedException();
}
