using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex
{
    public class IpRescanner: IIpRescanner
    {
        public IpRescanner()
        {
        }

        public void RescanIP(string ipAddress)
        {
            // Queues a single-address rescan; the positional flags and numbers are passed straight
            // through to the rescan service.
            AssetRescanService.QueueIpScanWithOptions(ipAddress, ScanMethod.AssetRadar, "Asset Radar", true, false, true, false, 22, true, true, 5, false);
        }
    }
}
