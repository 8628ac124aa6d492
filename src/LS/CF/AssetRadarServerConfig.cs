// The asset radar pages (Scanning/AssetRadar): the servers' tabs, one server's settings, all servers, a server's interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Models;
using LS.Models.AssetRadar;

namespace LS.CF
{
    public static class AssetRadarServerConfig
    {
        private static License CurrentLicence() => (License)CacheController.GetFromCache(Enums.CacheItem.License);

        /// <summary>The server asked for (?server=); with a single registered server, that one.</summary>
        public static void LoadDefault(ref string serverName, ref List<ScanServer> servers, ref License licence, ref bool isMigratingToNetworkDiscovery)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
            servers = AssetRadarManager.GetAssetRadarServerData().Select(s => new ScanServer { ServerName = s.ServerName }).ToList();
            serverName = HttpContext.Current.Request["server"];
            if (string.IsNullOrEmpty(serverName) && servers.Count == 1) serverName = servers[0].ServerName;
            licence = CurrentLicence();
            isMigratingToNetworkDiscovery = new ConfigController().GetIsMigratingToNetworkDiscovery();
        }

        /// <summary>The server of ?servername=; an unknown name shows as a server whose service is not running.</summary>
        public static void LoadServer(ref AssetRadarServer server, ref License licence, ref bool isMigratingToNetworkDiscovery)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
            var name = HttpContext.Current.Request["servername"] ?? "";
            server = AssetRadarManager.GetAssetRadarServer(name) ?? new AssetRadarServer { ServerName = name };
            licence = CurrentLicence();
            isMigratingToNetworkDiscovery = new ConfigController().GetIsMigratingToNetworkDiscovery();
        }

        public static void LoadServers(ref List<AssetRadarServer> servers, ref License licence)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
            servers = AssetRadarManager.GetAssetRadarServerData();
            licence = CurrentLicence();
        }

        public static void LoadInterfaces(ref List<InitialNetworkInterface> interfaces, ref License licence)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
            interfaces = AssetRadarManager.GetInterfaces(HttpContext.Current.Request["servername"]);
            licence = CurrentLicence();
        }
    }
}
