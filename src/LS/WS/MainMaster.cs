// What the main master (main.master) loads before it renders: the update check and usage data settings (their
// scripts ask the vendor's site only when these are on), versions, scan servers, helpdesk settings and shortcuts,
// server facts, the licence and which warnings to show.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

namespace LS.WS
{
    public static class MainMaster
    {
        /// <summary>Lowest SQL Server compatibility level the console supports (FeatureError.aspx says the same).</summary>
        public const int MinimumCompatibilityLevel = 130;

        public static void Init(object sender, EventArgs e, out bool Updatecheck, out string webversion, out List<Dictionary<string, string>> serviceversions,
            out DataTable ScanServers, out Dictionary<int, HDShortcut> hdshortcuts, out DataTable hdSettings, out JsHelpdeskCache hdcache,
            out bool showrolechanges, out bool sendData, out bool IISServer, out bool SQLServer, out string OS, out string DotNetVersion,
            out License license, out bool ShowLicenseWarning, out bool HasNotifications, out bool ShowDatabaseCompatibilityWarning)
        {
            var context = HttpContext.Current;
            var user = User.Current();

            var config = DB.ExecuteDataset("SELECT updatecheck, senddata, showrolechanges FROM tsysconfig").Rows[0];
            Updatecheck = Convert.ToBoolean(config["updatecheck"]);
            webversion = General.GetWebversion(true);
            ScanServers = DB.ExecuteDataset("SELECT Servername, Version FROM tsysASServers ORDER BY Servername");
            serviceversions = new List<Dictionary<string, string>>();
            foreach (DataRow row in ScanServers.Rows)
                serviceversions.Add(new Dictionary<string, string> { { "server", Convert.ToString(row["Servername"]) }, { "version", Convert.ToString(row["Version"]) } });

            hdSettings = DB.ExecuteDataset("SELECT shortcuts, kbenabled, kbagentonly FROM htblsettings");
            hdshortcuts = new Dictionary<int, HDShortcut>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT ShortcutID, Code FROM htblshortcuts").Rows)
            {
                var id = Convert.ToInt32(row["ShortcutID"]);
                hdshortcuts[id] = new HDShortcut { ShortcutID = id, Code = Convert.ToString(row["Code"]) };
            }
            hdcache = new JsHelpdeskCache();

            // the notice of migrated web roles (WebrolesChanges.aspx), until an administrator has seen it
            showrolechanges = Convert.ToBoolean(config["showrolechanges"]) && user.IsInRole(Permission.Configuration);
            sendData = Convert.ToBoolean(config["senddata"]);
            IISServer = (CacheController.GetFromCache(CacheItem.IISVersion) as string) == "IIS Server";
            SQLServer = context.Application["IsSqlServer"] as bool? ?? false;
            OS = Environment.OSVersion.ToString();
            DotNetVersion = Environment.Version.ToString();

            license = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            var assetCount = user.SessionObjects.TryGetValue("assetcount", out var count) ? Convert.ToInt32(count) : 0;
            // (hidden for the rest of the session by GlobalActions.aspx?action=hidelicensewarning)
            ShowLicenseWarning = license.Assets > 0 && assetCount >= license.Assets && !(HttpContext.Current.Session?["hidelicensewarning"] is bool hidden && hidden);
            HasNotifications = NotificationController.GetNotificationsByUser(user.UserId).Rows.Count > 0;
            var level = DB.GetCompatibilityLevel();
            ShowDatabaseCompatibilityWarning = level >= 0 && level < MinimumCompatibilityLevel;
        }
    }
}
