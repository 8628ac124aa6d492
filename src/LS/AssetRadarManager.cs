// Asset radar state of the scanning servers (tsysASServers) and their network interfaces (tsysAssetRadarInterfaces).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models;
using LS.Models.AssetRadar;

namespace LS
{
    public static class AssetRadarManager
    {
        private const string Select = "SELECT Servername, IsAssetRadarEnabled, IsAssetRadarCompatible, AssetRadarCompatibleLastScanned, " +
            "CheckAssetRadarCompatibilityNow, InstallAssetRadarDriverNow, SupportDhcpRelay, SupportGre, SupportUdpTunnel, " +
            "CreateAssetsFromForwardedPackets, TriggerIpScanForForwardedPackets FROM tsysASServers";

        public static List<AssetRadarServer> GetAssetRadarServerData() =>
            DB.ExecuteDataset(Select + " ORDER BY Servername").Rows.Cast<DataRow>().Select(Read).ToList();

        /// <summary>The server's asset radar state; null when no server of that name is registered.</summary>
        public static AssetRadarServer GetAssetRadarServer(string serverName) =>
            DB.ExecuteDataset(Select + " WHERE Servername = @server", DB.NewDBParameter("@server", serverName ?? "")).Rows.Cast<DataRow>().Select(Read).FirstOrDefault();

        public static List<InitialNetworkInterface> GetInterfaces(string serverName) =>
            DB.ExecuteDataset("SELECT InterfaceId, Name, Description, IpMachine, IpSubnet, IpStart, IpEnd, EnabledForAssetRadar FROM tsysAssetRadarInterfaces " +
                              "WHERE Servername = @server ORDER BY Name", DB.NewDBParameter("@server", serverName ?? "")).Rows.Cast<DataRow>()
                .Select(r => new InitialNetworkInterface
                {
                    InterfaceId = Convert.ToInt32(r["InterfaceId"]), Name = r["Name"] as string ?? "", Description = r["Description"] as string ?? "",
                    IpMachine = r["IpMachine"] as string ?? "", IpSubnet = r["IpSubnet"] as string ?? "", IpStart = r["IpStart"] as string ?? "",
                    IpEnd = r["IpEnd"] as string ?? "", EnabledForAssetRadar = Convert.ToBoolean(r["EnabledForAssetRadar"]),
                }).ToList();

        private static bool Bit(object value) => value != DBNull.Value && Convert.ToBoolean(value);

        private static AssetRadarServer Read(DataRow r) => new AssetRadarServer
        {
            ServerName = (string)r["Servername"],
            IsAssetRadarEnabled = Convert.ToInt32(r["IsAssetRadarEnabled"]),
            IsAssetRadarCompatible = Bit(r["IsAssetRadarCompatible"]),
            AssetRadarCompatibleLastScanned = r["AssetRadarCompatibleLastScanned"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["AssetRadarCompatibleLastScanned"]),
            CheckAssetRadarCompatibilityNow = Bit(r["CheckAssetRadarCompatibilityNow"]),
            InstallAssetRadarDriverNow = Bit(r["InstallAssetRadarDriverNow"]),
            SupportDhcpRelay = Bit(r["SupportDhcpRelay"]),
            SupportGre = Bit(r["SupportGre"]),
            SupportUdpTunnel = Bit(r["SupportUdpTunnel"]),
            CreateAssetsFromForwardedPackets = Bit(r["CreateAssetsFromForwardedPackets"]),
            TriggerIpScanForForwardedPackets = Bit(r["TriggerIpScanForForwardedPackets"]),
            IsServiceRunning = !General.ServiceDown((string)r["Servername"]),
        };
    }
}
