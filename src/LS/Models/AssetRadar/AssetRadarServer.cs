using System;

namespace LS.Models.AssetRadar
{
    /// <summary>A scanning server's asset radar state and settings (tsysASServers).</summary>
    public class AssetRadarServer
    {
        public string ServerName { get; set; }
        /// <summary>0 disabled, 1 logging only (no asset creation), 2 enabled (with asset creation).</summary>
        public int IsAssetRadarEnabled { get; set; }
        public bool IsAssetRadarCompatible { get; set; }
        public DateTime? AssetRadarCompatibleLastScanned { get; set; }
        public bool CheckAssetRadarCompatibilityNow { get; set; }
        public bool InstallAssetRadarDriverNow { get; set; }
        public bool SupportDhcpRelay { get; set; }
        public bool SupportGre { get; set; }
        public bool SupportUdpTunnel { get; set; }
        public bool CreateAssetsFromForwardedPackets { get; set; }
        public bool TriggerIpScanForForwardedPackets { get; set; }
        /// <summary>The server's scanning service polled in the last five minutes (General.ServiceDown).</summary>
        public bool IsServiceRunning { get; set; }
    }
}
