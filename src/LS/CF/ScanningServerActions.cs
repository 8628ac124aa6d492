// Actions of the scanning methods page (Scanning/ScanningMethods/ScanningServerActions.aspx): the dialogs (add/edit scanning
// target, exclusions) get their lists from Load; the posts add, edit, enable/disable and delete a scanning target and add or
// delete a scanning exclusion (ScanningExclusionActions); the scan-now menu flags a kind of target (ScanNow) and the scanning text
// joins the rescan queue (batchscanning summary, addtoscanqueue); all targets on/off, a server's delete and the server options'
// warranty rescans (enableallscanningtargets, delserver, rescanallwarranties, rescanfailedwarranties).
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
using LS.WS.Exclude;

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

            if (action == "scanmethodsstatus")
            {
                context.Response.Write(MethodsStatus(server).GetJson());
                context.Response.End();
            }

            if (post)
            {
                string error = null, summary = null;
                JsReturnObject controllers = null;
                switch (action)
                {
                    case "actaddscanningtarget": error = AddTarget(request, server); break;
                    case "acteditscantarget": error = EditTarget(request, server); break;
                    case "actdelscantarget": error = DeleteTarget(request, server); break;
                    case "chkactaddscanningtarget": error = EnableTarget(request, server); break;
                    case "acteditexclusion": error = ScanningExclusionActions.Add(request); break;
                    case "delexclude": error = ScanningExclusionActions.Delete(request, server); break;
                    case "changeexclusionservers": error = ScanningExclusionActions.ChangeServers(request); break;
                    case "batchscanning": if (BatchSummary(request.Form["scanningtext"], out summary)) error = summary; break;
                    case "addtoscanqueue": error = AddToScanQueue(request); break;
                    case "scantargetnow": error = ScanTargetNow(request["type"], request["UniqueInfo"], server); break;
                    case "addpreferreddomaincontroller":
                    case "editpreferreddomaincontroller": controllers = SaveDomainController(request, server, action.StartsWith("edit")); break;
                    case "delprefdomaincontroller": error = DeleteDomainController(request, server); break;
                    case "enableallscanningtargets": error = EnableAllTargets(server, request["disable"] == "disable"); break;
                    case "delserver": error = DeleteServer(server); break;
                    case "rescanallwarranties": error = RescanWarranties(false); break;
                    case "rescanfailedwarranties": error = RescanWarranties(true); break;
                    default:
                        if (!ScanNowTargets.ContainsKey(action)) goto load;
                        error = ScanNow(action, server);
                        break;
                }
                if (controllers != null) context.Response.Write(controllers.GetJson());
                else JsonReply.Write(context, error != null, error ?? summary ?? "");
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
            Controllers.UpdateController.Update(Enums.UpdateItem.IPScanRanges);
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
            Controllers.UpdateController.Update(Enums.UpdateItem.IPScanRanges);
            return null;
        }

        private static string DeleteTarget(HttpRequest request, string server)
        {
            DataRow row = IsIpRangeRow(request) ? FindIpRange(server, request.Form["UniqueInfo"]) : null;
            if (row == null) return "The scanning target was not found.";
            DB.ExecuteNonQuery("DELETE FROM tsysIPScanRanges WHERE IprangeID = @id", DB.NewDBParameter("@id", row["IprangeID"]));
            Controllers.UpdateController.Update(Enums.UpdateItem.IPScanRanges);
            return null;
        }

        private static string EnableTarget(HttpRequest request, string server)
        {
            DataRow row = IsIpRangeRow(request) ? FindIpRange(server, request.Form["UniqueInfo"]) : null;
            if (row == null) return "The scanning target was not found.";
            DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Enabled = @enabled WHERE IprangeID = @id",
                DB.NewDBParameter("@enabled", request.Form["Enabled"] == "1"), DB.NewDBParameter("@id", row["IprangeID"]));
            Controllers.UpdateController.Update(Enums.UpdateItem.IPScanRanges);
            return null;
        }

        /// <summary>The scan-now menu's actions: the enabled targets of one kind on this server get ScanNow, which the service's job for
        /// them takes (and clears) at its next pass once its cache reloads at the tsysupdate stamp: IP ranges and asset groups/types/reports
        /// (IpScanMaster), AD domains (ActiveScanner), workgroups (WorkgroupScanner), AD computers and computer paths (AdsiScheduleScanner,
        /// ScanType 1/0), AD user paths (UserScanner), event log computers and paths (EventLogScanning, ScanType 1/2).</summary>
        private static readonly Dictionary<string, string[]> ScanNowTargets = new Dictionary<string, string[]>
        {
            ["scaniprange"] = new[] { "tsysIPScanRanges", "Servername = @server AND Enabled = 1", "IPScanRanges" },
            ["scanassetgroup"] = new[] { "tsysAssetGroupScan", "ServerName = @server AND Enabled = 1 AND AssetGroupID IS NOT NULL", "AssetGroupScan" },
            ["scanassettype"] = new[] { "tsysAssetGroupScan", "ServerName = @server AND Enabled = 1 AND AssetType IS NOT NULL", "AssetGroupScan" },
            ["scanassetreport"] = new[] { "tsysAssetGroupScan", "ServerName = @server AND Enabled = 1 AND Report IS NOT NULL", "AssetGroupScan" },
            ["scanactivescanning"] = new[] { "tsysASDomains", "ServerName = @server AND Enabled = 1", "AsDomains" },
            ["scanworkgroup"] = new[] { "tsysASWorkgroups", "ServerName = @server", "AsWorkgroups" },
            ["scanwindowscomputer"] = new[] { "tsysAdsiSchedule", "ServerName = @server AND ScanType = 1", "ScheduledComputerScanning" },
            ["scancomputerpath"] = new[] { "tsysAdsiSchedule", "ServerName = @server AND ScanType = 0", "ScheduledComputerScanning" },
            ["scanuserpath"] = new[] { "tsysUserSchedule", "ServerName = @server AND Enabled = 1", "DomainUserScanning" },
            ["scaneventlogcomputer"] = new[] { "tsysLogSchedule", "ServerName = @server AND ScanType = 1", "LogSchedule" },
            ["scaneventlogpath"] = new[] { "tsysLogSchedule", "ServerName = @server AND ScanType = 2", "LogSchedule" },
        };

        private static string ScanNow(string action, string server)
        {
            if (DB.ExecuteScalar("SELECT ServerName FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", server)) == null)
                return Tr.Do("This scanning server does not exist.");
            string[] target = ScanNowTargets[action];
            DB.ExecuteNonQuery("UPDATE " + target[0] + " SET ScanNow = 1 WHERE " + target[1], DB.NewDBParameter("@server", server));
            DB.ExecuteNonQuery("UPDATE tsysupdate SET " + target[2] + " = GETDATE()");
            return null;
        }

        /// <summary>enableallscanningtargets (&amp;disable=disable): every scanning target of the server that can be switched on or off,
        /// switched on (off), with the tables' stamps.</summary>
        private static string EnableAllTargets(string server, bool disable)
        {
            if (DB.ExecuteScalar("SELECT ServerName FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", server)) == null)
                return Tr.Do("This scanning server does not exist.");
            foreach (string[] target in new[] { new[] { "tsysIPScanRanges", "IPScanRanges" }, new[] { "tsysAssetGroupScan", "AssetGroupScan" },
                         new[] { "tsysASDomains", "AsDomains" }, new[] { "tsysUserSchedule", "DomainUserScanning" } })
            {
                DB.ExecuteNonQuery("UPDATE " + target[0] + " SET Enabled = @enabled WHERE ServerName = @server",
                    DB.NewDBParameter("@enabled", !disable), DB.NewDBParameter("@server", server));
                DB.ExecuteNonQuery("UPDATE tsysupdate SET " + target[1] + " = GETDATE()");
            }
            return null;
        }

        /// <summary>delserver (&amp;server=): the scanning server's row with its scanning targets and preferred domain controllers.</summary>
        private static string DeleteServer(string server)
        {
            if (DB.ExecuteNonQuery("DELETE FROM tsysASServers WHERE ServerName = @server", DB.NewDBParameter("@server", server)) == 0)
                return Tr.Do("This scanning server does not exist.");
            foreach (string table in new[] { "tsysIPScanRanges", "tsysAssetGroupScan", "tsysASDomains", "tsysASWorkgroups", "tsysAdsiSchedule", "tsysUserSchedule",
                         "tsysLogSchedule", "tsysDomainControllers" })
                DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE ServerName = @server", DB.NewDBParameter("@server", server));
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Servers = GETDATE()");
            return null;
        }

        /// <summary>The server options' warranty buttons: every asset with a warranty (tblWarranty), or those whose last try failed
        /// (its Error), joins the warranty scan queue (TsysWarrantyQueue) the warranty job takes.</summary>
        private static string RescanWarranties(bool failedOnly)
        {
            DB.ExecuteNonQuery("INSERT IGNORE INTO TsysWarrantyQueue (AssetId) SELECT DISTINCT w.AssetId FROM tblWarranty w JOIN tblAssets a ON a.AssetID = w.AssetId" +
                               (failedOnly ? " WHERE IFNULL(w.Error, '') <> ''" : ""));
            return null;
        }

        /// <summary>A row's scan-now link (type = its ScanningTargetType, UniqueInfo = its id; a workgroup's name): the table, its key and its stamp.</summary>
        private static readonly Dictionary<int, string[]> TargetRows = new Dictionary<int, string[]>
        {
            [1] = new[] { "tsysASDomains", "AsDomainId", "AsDomains" },
            [2] = new[] { "tsysASWorkgroups", "Workgroup", "AsWorkgroups" },
            [3] = new[] { "tsysIPScanRanges", "IprangeID", "IPScanRanges" },
            [4] = new[] { "tsysAssetGroupScan", "AssetGroupScanID", "AssetGroupScan" },
            [7] = new[] { "tsysAdsiSchedule", "ScheduleID", "ScheduledComputerScanning" },
            [9] = new[] { "tsysUserSchedule", "ScheduleID", "DomainUserScanning" },
            [10] = new[] { "tsysLogSchedule", "ScheduleID", "LogSchedule" },
        };

        private static string ScanTargetNow(string type, string id, string server)
        {
            int kind = ToInt(type, 0);
            kind = kind == 5 || kind == 6 ? 4 : kind == 8 ? 7 : kind == 11 ? 10 : kind;   // asset types and reports, computer paths, event log paths share a table
            if (!TargetRows.TryGetValue(kind, out string[] target)) return Tr.Do("The scanning target was not found.");
            int flagged = DB.ExecuteNonQuery("UPDATE " + target[0] + " SET ScanNow = 1 WHERE " + target[1] + " = @id AND ServerName = @server",
                DB.NewDBParameter("@id", id ?? ""), DB.NewDBParameter("@server", server));
            if (flagged == 0) return Tr.Do("The scanning target was not found.");
            DB.ExecuteNonQuery("UPDATE tsysupdate SET " + target[2] + " = GETDATE()");
            return null;
        }

        /// <summary>scanmethodsstatus (the page asks every 30 s): per listed target [type, UniqueInfo, scan-now cell, last scan cell, error] as
        /// the targets list writes them; the list holds IP ranges.</summary>
        private static JsReturnObject MethodsStatus(string server)
        {
            var ret = new JsReturnObject();
            string prefix = General.PathPrefix();
            foreach (DataRow r in DB.ExecuteDataset("SELECT IprangeID, Ipstart, Ipend, Enabled, LastIPScan, ScanNow, ErrorText FROM tsysIPScanRanges WHERE Servername = @server",
                         DB.NewDBParameter("@server", server)).Rows)
            {
                string scanNow = Convert.ToBoolean(r["ScanNow"]) ? "<span class=\"lastScan\" >" + Tr.Do("In scanning queue") + "</span>"
                    : "<a class=\"btn scannow scanbtn\" href=\"" + prefix + "Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=" + (int)ScanningTargetType.IpRange +
                      "&amp;UniqueInfo=" + r["IprangeID"] + "&amp;Servername=" + HttpUtility.UrlEncode(server) + "\"" + (Convert.ToBoolean(r["Enabled"]) ? "" : " disabled='disabled'") +
                      "><img src=\"" + prefix + "images/scannow.png\" width=\"10\" height=\"10\" />" + Tr.Do("Scan now") + "</a>";
                string last = r["LastIPScan"] is DateTime d ? HttpUtility.HtmlEncode(d.ToString(User.Current().DateFormat) + " " + d.ToString("HH:mm")) : "";
                ret.AddedRows.Add(new object[] { ((int)ScanningTargetType.IpRange).ToString(), HttpUtility.HtmlEncode(r["Ipstart"] + "-" + r["Ipend"]), scanNow,
                    "<span class=\"lastScan\">" + last + "</span>", HttpUtility.HtmlEncode(r["ErrorText"].ToString()) });
            }
            return ret;
        }

        /// <summary>The scanning text's targets, one a line: an IP address, a range "start-end" or a name (the service looks names up).</summary>
        private static List<string> ScanningText(string text) =>
            (text ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();

        /// <summary>batchscanning: the summary the page asks to confirm (each target, a range with its number of addresses); an invalid range
        /// is an error naming its line.</summary>
        private static bool BatchSummary(string text, out string summary)
        {
            var lines = new List<string>();
            var errors = new List<string>();
            foreach (string target in ScanningText(text))
            {
                string[] ends = target.Split('-');
                if (ends.Length == 2 && TryIpv4(ends[0].Trim(), out uint from) | TryIpv4(ends[1].Trim(), out uint to))
                {
                    string error = CheckRange(ends[0].Trim(), ends[1].Trim());
                    if (error != null) errors.Add(HttpUtility.HtmlEncode(target) + ": " + Tr.Do(error));
                    else lines.Add(HttpUtility.HtmlEncode(target) + " (" + (to - from + 1) + " " + Tr.Do("IP addresses") + ")");
                }
                else lines.Add(HttpUtility.HtmlEncode(target));
            }
            summary = string.Join("<br />", errors.Count > 0 ? errors : lines);
            return errors.Count > 0;
        }

        /// <summary>addtoscanqueue: each target of the scanning text joins the rescan queue of the server (tsysscanqueue, which
        /// AssetRescanService takes: Type 3 an IP list pinged first, 4 without ping: ping=1 / 2).</summary>
        private static string AddToScanQueue(HttpRequest request)
        {
            string server = request["scanningserver"] ?? "";
            int type = request["ping"] == "2" ? 4 : 3;
            foreach (string target in ScanningText(request.Form["scanningtext"]))
                DB.ExecuteNonQuery("INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) VALUES (@server, @target, @type)",
                    DB.NewDBParameter("@server", server), DB.NewDBParameter("@target", target), DB.NewDBParameter("@type", type));
            return null;
        }

        /// <summary>The preferred domain controller dialog (servername, id: the edited row's DNS name or 0 for a new one, dns, netbios):
        /// the row of tsysDomainControllers the service's cache reads for this server (stamp DomainControllers), answered as the table's
        /// row (edit: id, dns, netbios; add: every cell).</summary>
        private static JsReturnObject SaveDomainController(HttpRequest request, string server, bool editing)
        {
            var ret = new JsReturnObject();
            string dns = (request.Form["dns"] ?? "").Trim(), netbios = (request.Form["netbios"] ?? "").Trim();
            if (dns.Length == 0 || netbios.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Enter the domain controller's DNS name and the domain's NetBIOS name."); return ret; }
            object id = editing ? DB.ExecuteScalar("SELECT DomainControllerID FROM tsysDomainControllers WHERE ServerName = @server AND DomainControllerDns = @old",
                DB.NewDBParameter("@server", server), DB.NewDBParameter("@old", request.Form["id"] ?? "")) : null;
            if (editing && id == null) { ret.Error = true; ret.Emsg = Tr.Do("The domain controller was not found."); return ret; }
            if (editing)
                DB.ExecuteNonQuery("UPDATE tsysDomainControllers SET DomainControllerDns = @dns, DomainNetbios = @netbios WHERE DomainControllerID = @id",
                    DB.NewDBParameter("@dns", dns), DB.NewDBParameter("@netbios", netbios), DB.NewDBParameter("@id", id));
            else
            {
                DB.ExecuteNonQuery("INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES (@server, @netbios, @dns)",
                    DB.NewDBParameter("@server", server), DB.NewDBParameter("@netbios", netbios), DB.NewDBParameter("@dns", dns));
                id = DB.ExecuteScalar("SELECT MAX(DomainControllerID) FROM tsysDomainControllers");
            }
            DB.ExecuteNonQuery("UPDATE tsysupdate SET DomainControllers = GETDATE()");
            string prefix = General.PathPrefix();
            if (editing) ret.AddedRows.Add(new object[] { id.ToString(), HttpUtility.HtmlEncode(dns), HttpUtility.HtmlEncode(netbios) });
            else ret.AddedRows.Add(new object[] { "<img src=\"" + prefix + "images/domain.gif\" />", id.ToString(), HttpUtility.HtmlEncode(dns), HttpUtility.HtmlEncode(netbios),
                "<a href=\"#\" class=\"editPrefDomainController\"><img src=\"" + prefix + "images/edit.png\" width=\"16\" height=\"16\" /></a>",
                "<a href=\"#\" rel=\"delPrefDomainController\" class=\"table-action-deletelink\"><img src=\"" + prefix + "images/delete16.png\" width=\"16\" height=\"16\" /></a>" });
            return ret;
        }

        /// <summary>The table's delete link posts its row's cells (id, dns, netbios).</summary>
        private static string DeleteDomainController(HttpRequest request, string server)
        {
            int deleted = DB.ExecuteNonQuery("DELETE FROM tsysDomainControllers WHERE DomainControllerID = @id AND ServerName = @server",
                DB.NewDBParameter("@id", ToInt(request.Form["id"], 0)), DB.NewDBParameter("@server", server));
            if (deleted == 0) return Tr.Do("The domain controller was not found.");
            DB.ExecuteNonQuery("UPDATE tsysupdate SET DomainControllers = GETDATE()");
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
