using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The privacy options (configuration/PrivacyOptions): whether metrics may be gathered (tsysconfig.senddata), the scanning
    /// server that gathers them (tsysconfig.MetricsScanServer, when there is more than one) and when they were last sent
    /// (tsysconfig.MetricsLastSent). A change stamps tsysupdate.MetricsCloudSettings so the scanning service reads the settings again.
    /// Actions (PrivacyConfigurationActions.aspx, posted): changeallowAMFlag (allowsAdvancedMetrics), changescanserver (serverName:
    /// a registered server, or 0 for none), getlastsentmetrics (the metrics last sent, as a JSON list of {Title, Description, Data};
    /// none until a send is recorded).</summary>
    public static class PrivacyOptions
    {
        public static void Load(object sender, EventArgs e, ref List<ScanServer> scanServers, ref string activeScanServer, ref bool allowsAdvancedMetrics,
            ref int advancedMetricsCount, ref DateTime? lastSentDate)
        {
            scanServers = Servers();
            var config = DB.ExecuteDataset("SELECT senddata, MetricsScanServer, MetricsLastSent FROM tsysconfig").Rows[0];
            allowsAdvancedMetrics = Convert.ToBoolean(config["senddata"]);
            activeScanServer = config["MetricsScanServer"] as string ?? "";
            lastSentDate = config["MetricsLastSent"] as DateTime?;
        }

        public static void LoadActions(ref List<ScanServer> scanServers)
        {
            var request = HttpContext.Current.Request;
            if (request.HttpMethod != "POST" && request["action"] != "getlastsentmetrics") return;
            scanServers = Servers();
            string answer;
            switch (request["action"])
            {
                case "changeallowAMFlag":
                    if (!bool.TryParse(request.Form["allowsAdvancedMetrics"], out var allow))
                    {
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "No choice was sent." });
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE tsysconfig SET senddata = @allow", DB.NewDBParameter("@allow", allow));
                    answer = Changed();
                    break;
                case "changescanserver":
                    var name = request.Form["serverName"] ?? "";
                    if (name != "0" && !scanServers.Any(s => string.Equals(s.ServerName, name, StringComparison.OrdinalIgnoreCase)))
                    {
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "This scanning server is not registered." });
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE tsysconfig SET MetricsScanServer = @name", DB.NewDBParameter("@name", name == "0" ? null : name));
                    answer = Changed();
                    break;
                case "getlastsentmetrics":
                    var sent = DB.ExecuteScalar("SELECT MetricsLastSent FROM tsysconfig") is DateTime;
                    answer = JsonConvert.SerializeObject(new { Error = false, AddedRows = new[] { sent ? (DB.ExecuteScalar("SELECT MetricsLastSentData FROM tsysconfig") as string ?? "[]") : "[]" } });
                    break;
                default:
                    return;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(answer);
            response.End();
        }

        private static List<ScanServer> Servers() =>
            DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>()
                .Select(r => new ScanServer { ServerName = r["ServerName"].ToString() }).ToList();

        private static string Changed()
        {
            DB.ExecuteNonQuery("UPDATE tsysupdate SET MetricsCloudSettings = GETDATE()");
            return JsonConvert.SerializeObject(new { Error = false });
        }
    }
}
