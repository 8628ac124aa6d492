using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Controllers.Warranty;
using LS.Models;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The server options page's actions (configuration/ServerOptions/ServerOptionsActions.aspx?action=). Shown (GET):
    /// checkwarrantyprerequisites (servername: the dialog that moves warranty tracking to that server) and editwarrantykeys (id: a
    /// key's form). Posted, each answering {Error, Emsg}: checkwarrantyprerequisites (the dialog's OK: this server tracks warranty,
    /// tsysASServers.EnableWarrantyScanning, no other does), disablewarrantyscanning, editwarrantykeys (scan interval in days and the
    /// schedule, tsysScanSchedule; a new key or secret is refused: the service keeps them encrypted with its credential key, the
    /// product's hidden code), clearwarrantykeys, scanwarrantynow (Triggered), removeinvalidserial (the serial is checked again),
    /// changeiomtcleanup (servername, enable 1: this server cleans IoMT data, no other does), getwarrantyapikeysstatus (per key: id,
    /// status, last scan, can be scanned now, error) and testproxypasshash (Emsg "1" when the server's proxy password is empty or
    /// encrypted with its key: ProxyPasswordKeyHash = EncryptionKeyHash). startwarrantyprerequisitechecks and
    /// checkwarrantyprerequisiteresults answer an error: the service's check (WarrantyPrerequisitesJob) is not in the parts.
    /// A change of servers stamps tsysupdate.Servers, of keys WarrantyApiKeyLastModificationDate, so the service reloads them.</summary>
    public static class ServerOptionsActions
    {
        public static void Load(ref string Action, ref int ScanServerCount, ref string ServerName, ref bool ServiceDown,
            ref List<ScanServer> ScanServers, ref ScanServer WarrantyTracker)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            Action = request["action"] ?? "";
            var rows = DB.ExecuteDataset("SELECT ServerName, EnableWarrantyScanning, IomtCleanup, ServiceLastPolled FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>().ToList();
            ScanServers = rows.Select(r => new ScanServer
            {
                ServerName = (string)r["ServerName"], EnableWarrantyScanning = Convert.ToBoolean(r["EnableWarrantyScanning"]),
                IomtCleanup = Convert.ToBoolean(r["IomtCleanup"]), ServiceLastPolled = r["ServiceLastPolled"] as DateTime? ?? DateTime.MinValue,
            }).ToList();
            ScanServerCount = ScanServers.Count;
            var name = HttpUtility.UrlDecode(request["servername"] ?? "");
            var server = ScanServers.FirstOrDefault(s => string.Equals(s.ServerName, name, StringComparison.OrdinalIgnoreCase));
            ServerName = server?.ServerName ?? name;
            // down: not registered, or its service has not polled the database for five minutes
            ServiceDown = server == null || server.ServiceLastPolled < DB.GetDBDate().AddMinutes(-5);
            WarrantyTracker = ScanServers.FirstOrDefault(s => s.EnableWarrantyScanning && s != server);
            if (request.HttpMethod != "POST") return;

            string answer;
            try { answer = Answer(Action, request, server); }
            catch (ActionRefused refused) { answer = JsonConvert.SerializeObject(new { Error = true, Emsg = refused.Message }); }
            if (answer == null) return;
            context.Response.Clear();
            if (Action == "startwarrantyprerequisitechecks") context.Response.ContentType = "application/json"; // its script reads data.Error unparsed
            context.Response.Write(answer);
            context.Response.End();
        }

        private sealed class ActionRefused(string message) : Exception(message);

        private static string Answer(string action, HttpRequest request, ScanServer server)
        {
            switch (action)
            {
                case "checkwarrantyprerequisites":
                    Registered(server);
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET EnableWarrantyScanning = CASE WHEN ServerName = @server THEN 1 ELSE 0 END", DB.NewDBParameter("@server", server.ServerName));
                    return Changed("Servers");
                case "disablewarrantyscanning":
                    Registered(server);
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET EnableWarrantyScanning = 0 WHERE ServerName = @server", DB.NewDBParameter("@server", server.ServerName));
                    return Changed("Servers");
                case "changeiomtcleanup":
                    Registered(server);
                    if (request.Form["enable"] == "1")
                        DB.ExecuteNonQuery("UPDATE tsysASServers SET IomtCleanup = CASE WHEN ServerName = @server THEN 1 ELSE 0 END", DB.NewDBParameter("@server", server.ServerName));
                    else
                        DB.ExecuteNonQuery("UPDATE tsysASServers SET IomtCleanup = 0 WHERE ServerName = @server", DB.NewDBParameter("@server", server.ServerName));
                    return Changed("Servers");
                case "testproxypasshash":
                    Registered(server);
                    var matches = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASServers WHERE ServerName = @server AND (IFNULL(ProxyPassword, '') = '' OR " +
                        "ProxyPasswordKeyHash = EncryptionKeyHash)", DB.NewDBParameter("@server", server.ServerName))) > 0;
                    return JsonConvert.SerializeObject(new { Error = false, Emsg = matches ? "1" : "0" });
                case "startwarrantyprerequisitechecks":
                case "checkwarrantyprerequisiteresults":
                    throw new ActionRefused("The warranty prerequisites check of the scanning service is not available in this installation.");
                case "getwarrantyapikeysstatus":
                    var format = User.Current().DateTimeFormat;
                    return JsonConvert.SerializeObject(new
                    {
                        Error = false,
                        AddedRows = WarrantyApiKeyController.GetAll().Select(k => new[]
                        {
                            k.WarrantyApiKeyId.ToString(), k.Status ?? "", k.LastScan == null ? "Never" : k.LastScan.Value.ToString(format),
                            !k.Triggered.GetValueOrDefault() && !string.IsNullOrEmpty(k.Key) && !string.IsNullOrEmpty(k.Secret) ? "1" : "0",
                            k.Error.GetValueOrDefault() ? "1" : "0",
                        }),
                    });
                case "editwarrantykeys":
                    return SaveKey(request, Key(request));
                case "clearwarrantykeys":
                    DB.ExecuteNonQuery("UPDATE tsysWarrantyApiKey SET `Key` = NULL, KeyHash = NULL, Secret = NULL, SecretHash = NULL, LastChanged = GETDATE() " +
                                       "WHERE WarrantyApiKeyId = @id", DB.NewDBParameter("@id", Key(request).WarrantyApiKeyId));
                    return Changed("WarrantyApiKeyLastModificationDate");
                case "scanwarrantynow":
                    var key = Key(request);
                    if (string.IsNullOrEmpty(key.Key) || string.IsNullOrEmpty(key.Secret)) throw new ActionRefused("This warranty API key has no key and secret to scan with.");
                    DB.ExecuteNonQuery("UPDATE tsysWarrantyApiKey SET Triggered = 1 WHERE WarrantyApiKeyId = @id", DB.NewDBParameter("@id", key.WarrantyApiKeyId));
                    return Changed("WarrantyApiKeyLastModificationDate");
                case "removeinvalidserial":
                    if (!int.TryParse(request.Form["id"], out var serialId) ||
                        DB.ExecuteNonQuery("DELETE FROM tsysInvalidWarrantySerial WHERE InvalidWarrantySerialId = @id", DB.NewDBParameter("@id", serialId)) == 0)
                        throw new ActionRefused("This serial number is not in the list.");
                    return JsonConvert.SerializeObject(new { Error = false });
                default:
                    return null;
            }
        }

        private static void Registered(ScanServer server)
        {
            if (server == null) throw new ActionRefused("This scanning server is not registered.");
        }

        private static Models.Warranty.WarrantyApiKey Key(HttpRequest request) =>
            (int.TryParse(request["id"], out var id) ? WarrantyApiKeyController.GetAll(id).FirstOrDefault() : null)
            ?? throw new ActionRefused("This warranty API key does not exist.");

        private static string SaveKey(HttpRequest request, Models.Warranty.WarrantyApiKey key)
        {
            var form = request.Form;
            // the form shows the stored (encrypted) values: only those, or nothing, can be kept
            if ((form["Key"] ?? "") != (key.Key ?? "") && form["Key"] != "" || (form["Secret"] ?? "") != (key.Secret ?? "") && form["Secret"] != "")
                throw new ActionRefused("A new key or secret can't be stored: its encryption is not available in this installation.");
            if (!int.TryParse(form["ScanInterval"], out var interval) || interval < 1) throw new ActionRefused("The scan interval must be a number of days of at least 1.");
            var schedule = new ScanSchedule { ScheduleId = key.ScheduleId, Recurring = form["chRecurring"] != null };
            var hoursGiven = int.TryParse(form["txtRecurr"], out var hours) && hours >= 1;
            if (schedule.Recurring && !hoursGiven) throw new ActionRefused("Recurring every must be a number of hours of at least 1.");
            schedule.Waittime = hoursGiven ? hours : 24;
            var days = new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            var on = new bool[7];
            var times = new DateTime[7];
            for (int i = 0; i < 7; i++)
            {
                on[i] = !schedule.Recurring && form["ch" + days[i]] != null;
                if (!DateTime.TryParseExact(form["txt" + days[i]] ?? "", "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out times[i]))
                {
                    if (on[i]) throw new ActionRefused("Not a time (HH:mm): " + days[i]);
                    times[i] = DateTime.Today;
                }
            }
            if (!schedule.Recurring && !on.Any(d => d)) throw new ActionRefused("Choose the days to scan on, or a recurring interval.");
            (schedule.Day1, schedule.Day2, schedule.Day3, schedule.Day4, schedule.Day5, schedule.Day6, schedule.Day7) = (on[0], on[1], on[2], on[3], on[4], on[5], on[6]);
            (schedule.Day1Time, schedule.Day2Time, schedule.Day3Time, schedule.Day4Time, schedule.Day5Time, schedule.Day6Time, schedule.Day7Time) =
                (times[0], times[1], times[2], times[3], times[4], times[5], times[6]);
            var scheduleId = ScanScheduleController.SaveScanSchedule(schedule);
            var keep = string.IsNullOrEmpty(form["Key"]) ? ", `Key` = NULL, KeyHash = NULL" : "";
            keep += string.IsNullOrEmpty(form["Secret"]) ? ", Secret = NULL, SecretHash = NULL" : "";
            DB.ExecuteNonQuery("UPDATE tsysWarrantyApiKey SET ScanInterval = @interval, ScheduleId = @schedule, LastChanged = GETDATE()" + keep + " WHERE WarrantyApiKeyId = @id",
                DB.NewDBParameter("@interval", interval), DB.NewDBParameter("@schedule", scheduleId), DB.NewDBParameter("@id", key.WarrantyApiKeyId));
            UpdateStamp("WarrantyApiKeyLastModificationDate");
            var saved = WarrantyApiKeyController.GetAll(key.WarrantyApiKeyId).First();
            return JsonConvert.SerializeObject(new
            {
                Error = false,
                ReturnValues = new { ScanInterval = saved.ScanInterval + " days", LastChanged = saved.LastChanged?.ToString(User.Current().DateTimeFormat) ?? "", Schedule = saved.Schedule?.GetHtml() ?? "" },
            });
        }

        private static string Changed(string item)
        {
            UpdateStamp(item);
            return JsonConvert.SerializeObject(new { Error = false });
        }

        // the tsysupdate column the scanning service compares (a fixed name, no input)
        private static void UpdateStamp(string column) => DB.ExecuteNonQuery("UPDATE tsysupdate SET " + column + " = GETDATE()");
    }
}
