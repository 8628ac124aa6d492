// The asset radar pages' posts (Scanning/AssetRadar/AssetRadarActions.aspx?action=): the servers' state for the pages' refresh,
// the radar mode per server, the interfaces it listens on, the packet forwarding options, and the compatibility check and driver
// install the scanning service is asked to run (tsysASServers flags it takes up), and the asset radar log report's deletion of logs without assets, of all logs, or of a server's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS
{
    public static class AssetRadarActions
    {
        private static readonly string[] PacketForwardingFields =
            { "SupportDhcpRelay", "SupportGre", "SupportUdpTunnel", "CreateAssetsFromForwardedPackets", "TriggerIpScanForForwardedPackets" };

        public static void Load()
        {
            var request = HttpContext.Current.Request;
            var ret = new JsReturnObject();
            try
            {
                switch ((request["action"] ?? "").ToLowerInvariant())
                {
                    case "getdataforservers": ServersData(request["servername"], ret); break;
                    case "enableassetradar":
                        SetMode(request["servername"], request["mode"], request["enableinterfaces"] == "1"); break;
                    case "enableassetradars":
                        foreach (var server in ServerNames(request)) SetMode(server.Key, request["mode"], server.Value == "1");
                        break;
                    case "disableassetradars":
                        foreach (var server in ServerNames(request)) SetMode(server.Key, "0", false);
                        break;
                    case "getmissingenabledinterfaces":
                        ret.Columns = ServerNames(request).Keys.Where(s => Convert.ToInt32(DB.ExecuteScalar(
                            "SELECT COUNT(*) FROM tsysAssetRadarInterfaces WHERE Servername = @server AND EnabledForAssetRadar = 1", DB.NewDBParameter("@server", s))) == 0).ToList();
                        break;
                    case "enableassetradarinterfaces":
                        foreach (var server in request["servernames"] != null ? ServerNames(request).Keys.ToList() : new List<string> { request["servername"] })
                            DB.ExecuteNonQuery("UPDATE tsysAssetRadarInterfaces SET EnabledForAssetRadar = @enabled WHERE Servername = @server",
                                DB.NewDBParameter("@enabled", request["enabled"] == "1"), DB.NewDBParameter("@server", server ?? ""));
                        break;
                    case "enableassetradarinterface":
                        DB.ExecuteNonQuery("UPDATE tsysAssetRadarInterfaces SET EnabledForAssetRadar = @enabled WHERE InterfaceId = @id",
                            DB.NewDBParameter("@enabled", request["enabled"] == "1"), DB.NewDBParameter("@id", int.Parse(request["interfaceid"])));
                        break;
                    case "updatepacketforwarding":
                        var field = PacketForwardingFields.FirstOrDefault(f => string.Equals(f, request["field"], StringComparison.OrdinalIgnoreCase))
                                    ?? throw new ArgumentException("Unknown packet forwarding option: " + request["field"]);
                        DB.ExecuteNonQuery("UPDATE tsysASServers SET " + field + " = @enabled WHERE Servername = @server",
                            DB.NewDBParameter("@enabled", request["enabled"] == "1"), DB.NewDBParameter("@server", request["servername"] ?? ""));
                        break;
                    case "deletelogswithoutassets":
                        // the report's ticked logs (device id → asset id, none has an asset): the devices the radar saw, tblAssetRadarDevice,
                        // whose old rows the scanning service's cleanup deletes as the asset radar logs
                        foreach (var device in JsonConvert.DeserializeObject<Dictionary<string, string>>(request["Ok"] ?? "{}") ?? new Dictionary<string, string>())
                            DB.ExecuteNonQuery("DELETE FROM tblAssetRadarDevice WHERE Id = @id", DB.NewDBParameter("@id", int.Parse(device.Key)));
                        break;
                    case "deletealllogs": // the log report's "Delete all" over all servers, or (deletelogsforserver) over the logs the shown server saw
                        DB.ExecuteNonQuery("DELETE FROM tblAssetRadarDevice");
                        break;
                    case "deletelogsforserver":
                        DB.ExecuteNonQuery("DELETE FROM tblAssetRadarDevice WHERE Scanserver = @server", DB.NewDBParameter("@server", request["server"] ?? ""));
                        break;
                    case "checkcompatibility": Ask("CheckAssetRadarCompatibilityNow", request); break;
                    case "installdriver": Ask("InstallAssetRadarDriverNow", request); break;
                    default: return;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is JsonException)
            {
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(ret.GetJson());
            response.End();
        }

        /// <summary>The posted servers: a JSON object of server name to "1" (also switch on its interfaces) or "".</summary>
        private static Dictionary<string, string> ServerNames(HttpRequest request) =>
            JsonConvert.DeserializeObject<Dictionary<string, string>>(request["servernames"] ?? "{}") ?? new Dictionary<string, string>();

        private static void SetMode(string server, string mode, bool enableInterfaces)
        {
            if (mode != "0" && mode != "1" && mode != "2") throw new ArgumentException("Unknown asset radar mode: " + mode);
            if (AssetRadarManager.GetAssetRadarServer(server) == null) throw new ArgumentException("Unknown scanning server: " + server);
            DB.ExecuteNonQuery("UPDATE tsysASServers SET IsAssetRadarEnabled = @mode WHERE Servername = @server",
                DB.NewDBParameter("@mode", int.Parse(mode)), DB.NewDBParameter("@server", server));
            if (enableInterfaces)   // all but the loopback interfaces
                DB.ExecuteNonQuery("UPDATE tsysAssetRadarInterfaces SET EnabledForAssetRadar = 1 WHERE Servername = @server AND IFNULL(IpMachine, '') NOT LIKE '127.%' AND Name <> 'lo'",
                    DB.NewDBParameter("@server", server));
        }

        /// <summary>Asks the scanning service of the posted server(s) to run a check (the flag column), by a link (servername) or the servers list (servernames).</summary>
        private static void Ask(string flag, HttpRequest request)
        {
            var servers = request["servernames"] != null ? ServerNames(request).Keys.ToList() : new List<string> { request["servername"] ?? "" };
            foreach (var server in servers)
                DB.ExecuteNonQuery("UPDATE tsysASServers SET " + flag + " = 1 WHERE Servername = @server", DB.NewDBParameter("@server", server));
        }

        private static void ServersData(string serverName, JsReturnObject ret)
        {
            var servers = AssetRadarManager.GetAssetRadarServerData().Where(s => string.IsNullOrEmpty(serverName) || s.ServerName == serverName).ToList();
            var format = User.Current().DateTimeFormat;
            ret.Columns = servers.Select(s => s.ServerName).ToList();
            ret.ReturnValues = servers.ToDictionary(s => s.ServerName, s => new Dictionary<string, object>
            {
                ["IsServiceRunning"] = s.IsServiceRunning ? "1" : "0",
                ["IsAssetRadarCompatible"] = s.AssetRadarCompatibleLastScanned == null ? "" : s.IsAssetRadarCompatible ? "1" : "0",
                ["IsAssetRadarEnabled"] = s.IsAssetRadarEnabled,
                ["AssetRadarCompatibleLastScanned"] = s.AssetRadarCompatibleLastScanned?.ToString(format) ?? "",
                ["CheckAssetRadarCompatibilityNow"] = s.CheckAssetRadarCompatibilityNow ? "1" : "0",
                ["InstallAssetRadarDriverNow"] = s.InstallAssetRadarDriverNow ? "1" : "0",
            });
        }
    }
}
