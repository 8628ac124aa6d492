// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DeviceDiscovery;

public enum DeviceDiscoverySource { WirelessController }

public enum ScanQueueType { ScanIp }

public partial class SystemScanQueue
{
}
