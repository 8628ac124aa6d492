// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DeviceDiscovery;

public enum DeviceDiscoverySource { WirelessController }

// tsysscanqueue.Type as AssetRescanService reads it: 3 = an IP list (its addresses queued for an IP scan)
public enum ScanQueueType { ScanIp = 3 }

public partial class SystemScanQueue
{
}
