using System;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.Controllers.AutoUpdate;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The auto-update page's actions (configuration/AutoUpdate/AutoUpdateActions.aspx), answered as {"Error","Emsg","ReturnValue",
    /// "ReturnValues"}: edittype (type: 0 off, else on), editserver (server: a server running the AutoUpdate service, or none),
    /// getconfig (the state the page polls), changemaintenanceperiod (the dialog; posted: day0…day6 = on, autoUpdateTime HH:mm),
    /// getnextoccurrence (days: 7 × 0/1 Sunday first, time), checkforupdate and triggerupdate (flags the AutoUpdate program acts on).</summary>
    public static class AutoUpdateActions
    {
        public static void Load(ref Models.AutoUpdate.AutoUpdateConfig autoUpdateConfig)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AutoUpdateActions);
            var context = HttpContext.Current;
            var request = context.Request;
            autoUpdateConfig = AutoUpdateConfigController.Get();
            var action = (request["action"] ?? "").ToLowerInvariant();
            if (action == "changemaintenanceperiod" && request.HttpMethod != "POST") return;   // the page draws the dialog
            string error = null, value = null;
            object values = null;
            switch (action)
            {
                case "edittype":
                    AutoUpdateConfigController.Set("AutoUpdateType", request.Form["type"] == "0" ? (int)Enums.AutoUpdateType.Off : int.Parse(request.Form["type"]));
                    break;
                case "editserver":
                    var server = request.Form["server"] ?? "";
                    if (server != "" && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAutoUpdateService WHERE ServerName = @server", DB.NewDBParameter("@server", server))) == 0)
                        error = Tr.Do("This server does not run the auto-update service.");
                    else AutoUpdateConfigController.Set("PrimaryServer", server == "" ? null : server);
                    break;
                case "getconfig":
                    var c = autoUpdateConfig;
                    var found = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAutoUpdateVersion")) > 0;
                    values = new
                    {
                        IsFetcherCheckingForUpdates = c.IsFetcherCheckingForUpdates ? 1 : 0, DisableTriggerCheckUpdatesButton = c.DisableTriggerCheckUpdatesButton ? 1 : 0,
                        LastUpdateCheck = c.LastTimeCheckedForUpdates?.ToString(User.Current().DateTimeFormat) ?? "",
                        IsAutoUpdateTriggeredByUser = c.IsAutoUpdateTriggeredByUser ? 1 : 0, DisableTriggerAutoUpdateButton = !found || c.DisableTriggerCheckUpdatesButton ? 1 : 0,
                    };
                    break;
                case "changemaintenanceperiod":
                    var days = new string(Enumerable.Range(0, 7).Select(i => request.Form["day" + i] == "on" ? '1' : '0').ToArray());
                    if (!TryTime(request.Form["autoUpdateTime"], out var time)) { error = Tr.Do("Please enter a time as HH:mm."); break; }
                    AutoUpdateConfigController.Set("Days", days);
                    AutoUpdateConfigController.Set("AvailableUpdateInstallationTimeFrameStart", new DateTime(2000, 1, 1) + time);
                    value = AutoUpdateConfigController.Describe(days, new DateTime(2000, 1, 1) + time);
                    break;
                case "getnextoccurrence":
                    if (!TryTime(request.Form["time"], out var at)) { error = Tr.Do("Please enter a time as HH:mm."); break; }
                    var next = AutoUpdateConfigController.NextOccurrence(request.Form["days"] ?? "", at, DB.GetDBDate());
                    value = next.HasValue ? Tr.Do("Next maintenance:") + " " + next.Value.ToString(User.Current().DateTimeFormat) : "";
                    break;
                case "checkforupdate":
                    if (autoUpdateConfig.DisableTriggerCheckUpdatesButton) error = Tr.Do("An update check or installation is already running.");
                    else AutoUpdateConfigController.Set("IsFetcherCheckingForUpdates", true);
                    break;
                case "triggerupdate":
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAutoUpdateVersion")) == 0) error = Tr.Do("No update was found.");
                    else if (autoUpdateConfig.DisableTriggerCheckUpdatesButton) error = Tr.Do("An update check or installation is already running.");
                    else AutoUpdateConfigController.Set("IsAutoUpdateTriggeredByUser", true);
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(JsonConvert.SerializeObject(new { Error = error != null, Emsg = error ?? "", ReturnValue = value ?? "", ReturnValues = values }));
            context.Response.End();
        }

        private static bool TryTime(string text, out TimeSpan time) =>
            TimeSpan.TryParseExact(text ?? "", new[] { @"hh\:mm", @"h\:mm" }, CultureInfo.InvariantCulture, out time) && time < TimeSpan.FromDays(1);
    }
}
