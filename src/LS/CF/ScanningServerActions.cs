// Actions of the scanning methods page (Scanning/ScanningMethods/ScanningServerActions.aspx): the dialogs (add/edit scanning
// target, exclusions) get their lists from Load; the posts add, edit, enable/disable and delete a scanning target and add or
// delete a scanning exclusion (ScanningExclusionActions).
// Targets held here: IP ranges (tsysIPScanRanges), checked as the add/edit forms check them (required, IPv4, end not before start).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.WS;

namespace LS.CF
{
    public static class ScanningServerActions
    {
        public static void Load(out DataTable assetTypes, out DataTable assetGroups, out DataTable reports, out DataRow currentInformation,
            out DataTable ouFilters, out DataTable siteFilters, out DataRow currentDomainController, out List<AwsRegion> awsRegions,
            out AzureFilter resourceGroupFilter, out ScanServer currentScanServer, out DataTable assetExclusionReason,
            out List<Credential> awsCredentials, out List<Credential> microsoftCloudServiceCredentials, out DateTime defaultScanDateTime)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            string action = (request["action"] ?? "").ToLowerInvariant();
            bool post = string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);
            string server = request["Servername"] ?? request["ScanServer"] ?? request["server"] ?? "";

            if (post)
            {
                string error = null;
                switch (action)
                {
                    case "actaddscanningtarget": error = AddTarget(request, server); break;
                    case "acteditscantarget": error = EditTarget(request, server); break;
                    case "actdelscantarget": error = DeleteTarget(request, server); break;
                    case "chkactaddscanningtarget": error = EnableTarget(request, server); break;
                    case "acteditexclusion": error = ScanningExclusionActions.Add(request); break;
                    case "delexclude": error = ScanningExclusionActions.Delete(request, server); break;
                    case "changeexclusionservers": error = ScanningExclusionActions.ChangeServers(request); break;
                    default: goto load;
                }
                JsonReply.Write(context, error != null, error ?? "");
                context.Response.End();
            }

        load:
            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16, AssetTypeIcon16 AS Icon FROM tsysAssetTypes ORDER BY AssetTypename");
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
            reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle AS ReportName FROM tsysreports ORDER BY Reporttitle");
            ouFilters = new DataTable();
            ouFilters.Columns.Add("OU");
            siteFilters = new DataTable();
            siteFilters.Columns.Add("Sitename");
            currentDomainController = int.TryParse(request["id"], out int controller)   // the edit dialog's preferred domain controller (its row's id)
                ? DB.ExecuteDataset("SELECT DomainControllerID, DomainNetbios, DomainControllerDns FROM tsysDomainControllers WHERE DomainControllerID = @id",
                    DB.NewDBParameter("@id", controller)).Rows.Cast<DataRow>().FirstOrDefault() : null;
            awsRegions = new List<AwsRegion>();
            resourceGroupFilter = new AzureFilter();
            currentScanServer = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", server))
                .Rows.Cast<DataRow>().Select(r => new ScanServer { ServerName = r["ServerName"].ToString(), Is64bit = true }).FirstOrDefault();
            assetExclusionReason = DB.ExecuteDataset("SELECT AssetExclusionReasonId, AssetExclusionReasonText FROM tblAssetExclusionReason ORDER BY AssetExclusionReasonText");
            awsCredentials = new List<Credential>();
            microsoftCloudServiceCredentials = new List<Credential>();
            defaultScanDateTime = DB.GetDBDate();
            currentInformation = action == "acteditscantarget" && request["type"] == ((int)ScanningTargetType.IpRange).ToString()
                ? FindIpRange(server, request["UniqueInfo"]) : null;
        }

        /// <summary>The schedule of a target for ShowSchedule.aspx (?type=IPrange&amp;IprangeID=): its Day1..Day7 flags and times and Recurring.</summary>
        public static void LoadSchedule(object sender, EventArgs e, ref DataRow schedInformation)
        {
            var request = HttpContext.Current.Request;
            if (request["type"] == "IPrange")
                schedInformation = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", ToInt(request["IprangeID"], 0)))
                    .Rows.Cast<DataRow>().FirstOrDefault();
        }

        /// <summary>The options of a target for ShowOptions.aspx (?type=IPrange&amp;IprangeID=): ping, Windows, SSH and SIP settings.</summary>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable optionInformations, ref DataTable siteInformation, ref DataTable extraInformation)
        {
            var request = HttpContext.Current.Request;
            if (request["type"] == "IPrange")
                optionInformations = DB.ExecuteDataset("SELECT PingTimeout, DontPing, SavePingedIP, IPIgnoreWindows, IPIgnoreKnownWindows, NoSSH, SSHport, SIPport " +
                                                       "FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", ToInt(request["IprangeID"], 0)));
        }

        /// <summary>The data-cy attribute of an authentication-type option.</summary>
        public static string GetDataCyValue(AuthenticationType type) => "authentication-type-" + type.ToString().ToLowerInvariant();

        private static string AddTarget(HttpRequest request, string server)
        {
            if (!IsType(request["ScanningTarget"], ScanningTargetType.IpRange)) return "This scanning target type can't be added here.";
            string start = (request.Form["txtIpStart"] ?? "").Trim(), end = (request.Form["txtIpend"] ?? "").Trim();
            string error = CheckRange(start, end);
            if (error != null) return error;
            DB.ExecuteNonQuery("INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, Enabled, Description, PingTimeout, DontPing, SavePingedIP, IPIgnoreWindows, " +
                               "IPIgnoreKnownWindows, NoSSH, SSHport, SIPport) VALUES (@server, @start, @end, @enabled, @description, @timeout, @dontping, @savepinged, " +
                               "@ignorewindows, @ignoreknownwindows, @nossh, @sshport, @sipport)",
                DB.NewDBParameter("@server", server), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end),
                DB.NewDBParameter("@enabled", Checked(request.Form["enabledcheck"])), DB.NewDBParameter("@description", request.Form["Description"] ?? ""),
                DB.NewDBParameter("@timeout", ToInt(request.Form["txtPingTimeout"], 1)), DB.NewDBParameter("@dontping", Checked(request.Form["chPing"])),
                DB.NewDBParameter("@savepinged", Checked(request.Form["savePingedId"])), DB.NewDBParameter("@ignorewindows", Checked(request.Form["chWindows"])),
                DB.NewDBParameter("@ignoreknownwindows", Checked(request.Form["chNewWindowsOnly"])), DB.NewDBParameter("@nossh", Checked(request.Form["chNoSSH"])),
                DB.NewDBParameter("@sshport", ToInt(request.Form["SSHPort"], 22)), DB.NewDBParameter("@sipport", ToInt(request.Form["SIPPort"], 5060)));
            SaveSchedule(request, server, start, end);
            return null;
        }

        private static string EditTarget(HttpRequest request, string server)
        {
            if (!IsType(request["type"], ScanningTargetType.IpRange)) return "This scanning target type can't be edited here.";
            DataRow old = FindIpRange(server, request.Form["UniqueInformation"]);
            if (old == null) return "The scanning target no longer exists.";
            string start = (request.Form["IpStart"] ?? "").Trim(), end = (request.Form["Ipend"] ?? "").Trim();
            string error = CheckRange(start, end);
            if (error != null) return error;
            DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Ipstart = @start, Ipend = @end, Description = @description, PingTimeout = @timeout, DontPing = @dontping, " +
                               "SavePingedIP = @savepinged, IPIgnoreWindows = @ignorewindows, IPIgnoreKnownWindows = @ignoreknownwindows, NoSSH = @nossh, " +
                               "SSHport = @sshport, SIPport = @sipport WHERE IprangeID = @id",
                DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end), DB.NewDBParameter("@description", request.Form["Description"] ?? ""),
                DB.NewDBParameter("@timeout", ToInt(request.Form["PingTimeout"], Convert.ToInt32(old["PingTimeout"]))), DB.NewDBParameter("@dontping", Checked(request.Form["chPing"])),
                DB.NewDBParameter("@savepinged", Checked(request.Form["savePingedId"])), DB.NewDBParameter("@ignorewindows", Checked(request.Form["chWindows"])),
                DB.NewDBParameter("@ignoreknownwindows", Checked(request.Form["chNewWindowsOnly"])), DB.NewDBParameter("@nossh", Checked(request.Form["chNoSSH"])),
                DB.NewDBParameter("@sshport", ToInt(request.Form["SSHport"], Convert.ToInt32(old["SSHport"]))),
                DB.NewDBParameter("@sipport", ToInt(request.Form["SIPport"], Convert.ToInt32(old["SIPport"]))), DB.NewDBParameter("@id", old["IprangeID"]));
            SaveSchedule(request, server, start, end);
            return null;
        }

        private static string DeleteTarget(HttpRequest request, string server)
        {
            DataRow row = IsIpRangeRow(request) ? FindIpRange(server, request.Form["UniqueInfo"]) : null;
            if (row == null) return "The scanning target was not found.";
            DB.ExecuteNonQuery("DELETE FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", row["IprangeID"]));
            return null;
        }

        private static string EnableTarget(HttpRequest request, string server)
        {
            DataRow row = IsIpRangeRow(request) ? FindIpRange(server, request.Form["UniqueInfo"]) : null;
            if (row == null) return "The scanning target was not found.";
            DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Enabled = @enabled WHERE IprangeID = @id",
                DB.NewDBParameter("@enabled", request.Form["Enabled"] == "1"), DB.NewDBParameter("@id", row["IprangeID"]));
            return null;
        }

        private static readonly string[] Days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

        /// <summary>The weekly schedule of the forms: day N (1 = Monday) is on when chMon.. is checked, at the time in txtMon.. (HH:mm).</summary>
        private static void SaveSchedule(HttpRequest request, string server, string start, string end)
        {
            for (int i = 0; i < Days.Length; i++)
            {
                TimeSpan time = TimeSpan.TryParse(request.Form["txt" + Days[i]], out TimeSpan t) ? t : TimeSpan.Zero;
                DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Day" + (i + 1) + " = @on, Day" + (i + 1) + "Time = @time WHERE Servername = @server AND Ipstart = @start AND Ipend = @end",
                    DB.NewDBParameter("@on", Checked(request.Form["ch" + Days[i]])), DB.NewDBParameter("@time", time),
                    DB.NewDBParameter("@server", server), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end));
            }
        }

        /// <summary>The form's rules for an IP range: both ends given ("required"), both IPv4 addresses ("ipv4"), the end not before the start.</summary>
        public static string CheckRange(string start, string end)
        {
            if (start.Length == 0 || end.Length == 0) return "IP start and IP end are required.";
            if (!TryIpv4(start, out uint from)) return "IP start is not a valid IPv4 address.";
            if (!TryIpv4(end, out uint to)) return "IP end is not a valid IPv4 address.";
            if (to < from) return "IP end must not be lower than IP start.";
            return null;
        }

        private static bool TryIpv4(string text, out uint value)
        {
            value = 0;
            string[] parts = text.Split('.');
            if (parts.Length != 4 || !IPAddress.TryParse(text, out IPAddress ip) || ip.AddressFamily != AddressFamily.InterNetwork) return false;
            byte[] b = ip.GetAddressBytes();
            value = (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            return true;
        }

        /// <summary>The row of an IP range named as the list's UniqueInfo cell names it: "start-end".</summary>
        private static DataRow FindIpRange(string server, string uniqueInfo)
        {
            string[] ends = (uniqueInfo ?? "").Split('-');
            if (ends.Length != 2) return null;
            return DB.ExecuteDataset("SELECT IprangeID, Ipstart AS IpStart, Ipend AS IpEnd, Enabled, Description, PingTimeout, DontPing, SavePingedIP, IPIgnoreWindows, IPIgnoreKnownWindows, " +
                                     "NoSSH, SSHport, SIPport, Day1, Day1Time, Day2, Day2Time, Day3, Day3Time, Day4, Day4Time, Day5, Day5Time, Day6, Day6Time, Day7, Day7Time FROM tsysIPScanRanges " +
                                     "WHERE Servername = @server AND Ipstart = @start AND Ipend = @end",
                DB.NewDBParameter("@server", server), DB.NewDBParameter("@start", ends[0].Trim()), DB.NewDBParameter("@end", ends[1].Trim()))
                .Rows.Cast<DataRow>().FirstOrDefault();
        }

        private static bool IsIpRangeRow(HttpRequest request) =>
            request.Form["TargetName"] == EnumExtensionName(ScanningTargetType.IpRange);

        private static string EnumExtensionName(ScanningTargetType type) => Extensions.EnumExtension.GetDescription(type);

        private static bool IsType(string value, ScanningTargetType type) => int.TryParse(value, out int i) && i == (int)type;

        private static bool Checked(string value) => value == "on" || value == "true" || value == "1";

        private static int ToInt(string s, int fallback) => int.TryParse(s, out int i) ? i : fallback;
    }
}
