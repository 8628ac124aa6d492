// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DeviceDiscovery;

public static partial class ConnectedDeviceHelper
{
    public static dynamic NormalizeMacAddress(object macAddress) => throw new NotImplementedException();
}

public enum DeviceDiscoverySource { WirelessController }

public static partial class MyConvert
{
    public static dynamic ToInt(object arg0) => throw new NotImplementedException();
}

public enum ScanQueueType { ScanIp }

public partial class SystemScanQueue
{
}
