using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.ViewModels;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The prerequisites dialog (Prerequisites/PrerequisitesCheck.aspx?type=&amp;servername=) of the server options page: a
    /// scanning server takes over credential-free device recognition (type 0, tsysASServers.EnableAssetRecognition; first the
    /// opt-in disclaimer while no server performs it) or warranty tracking (type 2, EnableWarrantyScanning); one server at a time.
    /// Shown on action=checkprerequisites; the dialog's OK posts the same address (the server takes it over), action=disable stops
    /// it on the server. Answers {Error, Emsg}. The checks themselves (action=start, checkresults) answer an error: the scanning
    /// service's jobs that run them (CloudPrerequisitesJob, WarrantyPrerequisitesJob) are not in the parts.</summary>
    public static class PrerequisitesActions
    {
        public static void Load(ref PrerequisitesCheckViewModel ViewModel)
        {
            User.Current().CheckRoleRedirect(Permission.Security);
            var context = HttpContext.Current;
            var request = context.Request;
            var type = int.TryParse(request["type"], out var number) && Enum.IsDefined(typeof(PrerequisitesType), number) ? (PrerequisitesType)number : PrerequisitesType.ScanningPrereqs;
            var column = type == PrerequisitesType.DeviceWarranty ? "EnableWarrantyScanning" : "EnableAssetRecognition";
            var servers = DB.ExecuteDataset("SELECT ServerName, " + column + " AS Performs FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>()
                .Select(r => (name: (string)r["ServerName"], performs: !(r["Performs"] is DBNull) && Convert.ToBoolean(r["Performs"]))).ToList();
            var asked = HttpUtility.UrlDecode(request["servername"] ?? "");
            var server = servers.FirstOrDefault(s => string.Equals(s.name, asked, StringComparison.OrdinalIgnoreCase)).name;
            ViewModel = new PrerequisitesCheckViewModel
            {
                Type = type, ServerName = server ?? asked,
                CurrentServer = servers.FirstOrDefault(s => s.performs && s.name != server).name ?? "",
                HasPreCheck = type == PrerequisitesType.ScanningPrereqs && !servers.Any(s => s.performs),
                PrerequisitesList = type == PrerequisitesType.DeviceWarranty
                    ? new List<PrerequisiteObject> { new PrerequisiteObject(1, "Checking Internet connection", "The scanning server cannot reach the manufacturer warranty sources. Check its internet access or proxy settings.") { AlternateErrorMessage = ServiceDown } }
                    : new List<PrerequisiteObject> { new PrerequisiteObject(1, "Checking connection to the Miletra API", "The scanning server cannot reach the Miletra API. Check its internet access or proxy settings.") { AlternateErrorMessage = ServiceDown } },
            };
            if (request.HttpMethod != "POST") return;

            string answer;
            switch (request["action"])
            {
                case "start":
                case "checkresults":
                    answer = Refuse("The prerequisite checks of the scanning service are not available in this installation.");
                    break;
                case "checkprerequisites":
                case "disable":
                    if (server == null) { answer = Refuse("This scanning server is not registered."); break; }
                    DB.ExecuteNonQuery(request["action"] == "disable"
                        ? "UPDATE tsysASServers SET " + column + " = 0 WHERE ServerName = @server"
                        : "UPDATE tsysASServers SET " + column + " = CASE WHEN ServerName = @server THEN 1 ELSE 0 END", DB.NewDBParameter("@server", server));
                    DB.ExecuteNonQuery("UPDATE tsysupdate SET Servers = GETDATE()");
                    answer = JsonConvert.SerializeObject(new { Error = false });
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            if (request["action"] == "start") context.Response.ContentType = "application/json"; // its script reads data.Error unparsed
            context.Response.Write(answer);
            context.Response.End();
        }

        private const string ServiceDown = "The scanning service on this server is not running.";

        private static string Refuse(string message) => JsonConvert.SerializeObject(new { Error = true, Emsg = message });
    }
}
