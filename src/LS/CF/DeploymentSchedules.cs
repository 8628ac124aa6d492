using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>Scheduled deployments (deployment/ScheduleActions.aspx, shown by deployment/DeploymentSchedules.aspx): the schedules
    /// (tsysDeploymentSchedules) and the deployment configurations (TsysPackageSchedule: a package, its targets and when it runs),
    /// as the scanning service reads them. A post answers with the JSON the page's dialogs read and ends the page.</summary>
    public static class DeploymentSchedules
    {
        private static readonly string[] Modes = { "Once", "Interval", "Daily", "Weekly", "Monthly" };

        public static void Load(ref DataTable Schedules, ref DataTable Configs, ref DataRow CurrentSchedule, ref DataRow CurrentConfig, ref DataTable Packages,
            ref DataTable AssetGroups, ref DataTable Reports, ref DataTable Assets, ref DataTable SelectedAsset, ref Dictionary<int, List<string>> SelectedAssets,
            ref DataRow Settings, ref Dictionary<string, DateTime> Executions, ref Dictionary<string, DateTime> Execution, ref DataTable ScanningServers, ref int licensedAssets)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod == "POST")
            {
                var answer = Post(request);
                if (answer != null)
                {
                    context.Response.Clear();
                    context.Response.Write(answer);
                    context.Response.End();
                    return;
                }
            }
            if (request["action"] == "getassetslist") { AssetsList(context, request); return; }
            licensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            ScanningServers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName");
            Settings = DB.ExecuteDataset("SELECT IFNULL((SELECT DeploymentRunMode FROM tsysPackageShare LIMIT 1), 1) AS DeploymentRunMode").Rows[0];
            Schedules = LoadSchedules("");
            Configs = LoadConfigs("");
            SelectedAssets = new Dictionary<int, List<string>>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT a.PackageScheduleID, t.AssetName FROM tsysPackageScheduleAssets a JOIN tblAssets t ON t.AssetID = a.AssetID ORDER BY t.AssetName").Rows)
            {
                var config = Convert.ToInt32(r["PackageScheduleID"]);
                if (!SelectedAssets.ContainsKey(config)) SelectedAssets[config] = new List<string>();
                SelectedAssets[config].Add((string)r["AssetName"]);
            }
            foreach (DataRow r in Configs.Rows)
                if (!SelectedAssets.ContainsKey(Convert.ToInt32(r["ConfigID"]))) SelectedAssets[Convert.ToInt32(r["ConfigID"])] = new List<string>();
            Execution = Configs.Rows.Cast<DataRow>().ToDictionary(r => r["ConfigID"].ToString(), r => LastExecution("PackageScheduleID = @config", r["ConfigID"]));
            Packages = AsBool(DB.ExecuteDataset("SELECT PackageID, PackageName, Enabled, RunMode FROM tsysPackages ORDER BY PackageName"), "Enabled");
            AssetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
            Reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle AS ReportName FROM tsysreports ORDER BY Reporttitle");
            Assets = DB.ExecuteDataset("SELECT AssetID, AssetName FROM tblAssets ORDER BY AssetName");

            if (int.TryParse(request["scheduleID"], out var scheduleId))
            {
                var rows = LoadSchedules("WHERE ScheduleID = @id", DB.NewDBParameter("@id", scheduleId));
                CurrentSchedule = rows.Rows.Count > 0 ? rows.Rows[0] : null;
                if (request["action"]?.ToLower() == "confirmschedulechange" && CurrentSchedule != null) Edited(request, CurrentSchedule);
                // the confirmation before a change: the enabled packages the schedule runs
                if (request["action"]?.ToLower() == "confirmschedulechange")
                    Packages = DB.ExecuteDataset("SELECT DISTINCT p.PackageName FROM TsysPackageSchedule c JOIN tsysPackages p ON p.PackageID = c.PackageID " +
                        "WHERE c.ScheduleID = @id AND c.Enabled <> 0 AND p.Enabled <> 0 ORDER BY p.PackageName", DB.NewDBParameter("@id", scheduleId));
            }
            if (int.TryParse(request["configID"], out var configId))
            {
                var rows = LoadConfigs("WHERE c.PackageScheduleID = @id", DB.NewDBParameter("@id", configId));
                CurrentConfig = rows.Rows.Count > 0 ? rows.Rows[0] : null;
                SelectedAsset = DB.ExecuteDataset("SELECT a.AssetID, t.AssetName FROM tsysPackageScheduleAssets a JOIN tblAssets t ON t.AssetID = a.AssetID WHERE a.PackageScheduleID = @id ORDER BY t.AssetName",
                    DB.NewDBParameter("@id", configId));
                Executions = new Dictionary<string, DateTime>();
                foreach (DataRow asset in SelectedAsset.Rows)
                    Executions[(string)asset["AssetName"]] = LastExecution("PackageScheduleID = @config AND AssetID = @asset", configId, asset["AssetID"]);
            }
        }

        /// <summary>The add-assets dialog's list (DataTables server side): the assets by name, filtered on its search box (sSearch_1),
        /// each row's id "asset_&lt;AssetID&gt;" as the dialog keeps its choice.</summary>
        private static void AssetsList(HttpContext context, HttpRequest request)
        {
            var all = DB.ExecuteDataset("SELECT AssetID, AssetName FROM tblAssets ORDER BY AssetName").Rows.Cast<DataRow>().ToList();
            var search = request["sSearch_1"] ?? "";
            var rows = all.Where(r => ((string)r["AssetName"]).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            var start = Number(request["iDisplayStart"]);
            var length = Number(request["iDisplayLength"], rows.Count);
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                sEcho = Number(request["sEcho"]),
                iTotalRecords = all.Count,
                iTotalDisplayRecords = rows.Count,
                aaData = rows.Skip(start).Take(length <= 0 ? rows.Count : length).Select(r => new Dictionary<string, object>
                {
                    ["0"] = "<input type=\"checkbox\" class=\"chksoft\">",
                    ["1"] = HttpUtility.HtmlEncode(r["AssetName"]),
                    ["DT_RowId"] = "asset_" + r["AssetID"],
                }).ToArray(),
            }));
            context.Response.End();
        }

        private static DateTime LastExecution(string where, object config, object asset = null)
        {
            var last = DB.ExecuteScalar("SELECT MAX(Added) FROM tsysPackageLogs WHERE " + where, DB.NewDBParameter("@config", config), DB.NewDBParameter("@asset", asset ?? 0));
            return last is DateTime d ? d : DateTime.MinValue;
        }

        /// <summary>The change's confirmation shows the schedule as edited: the edit dialog's script sends its fields in the query under
        /// short names (name, start, mode; intd/inth/intm the interval; d/w/m "false" and ds/ws/ms the hours between runs within a day;
        /// rwd the weekdays, rd the days of the month), read as the save reads the form.</summary>
        private static void Edited(HttpRequest request, DataRow schedule)
        {
            var user = User.Current();
            var mode = Modes.FirstOrDefault(m => string.Equals(m, request["mode"], StringComparison.OrdinalIgnoreCase)) ?? schedule["ExecutionMode"].ToString();
            if (DateTime.TryParseExact((request["start"] ?? "").Trim(), new[] { user.DateTimeFormat, user.ShortDateTimeFormat, user.DateFormat },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)) schedule["StartTime"] = start;
            var within = mode == "Daily" ? "d" : mode == "Weekly" ? "w" : "m";
            schedule["Interval"] = mode == "Interval" ? new TimeSpan(Number(request["intd"]), Number(request["inth"]), Number(request["intm"]), 0).Ticks
                : mode != "Once" && request[within] == "false" ? TimeSpan.FromHours(Number(request[within + "s"], 1)).Ticks : 0L;
            int Days(string list, int last) => (list ?? "").Split(',').Select(d => Number(d)).Where(d => d >= 1 && d <= last).Aggregate(0, (bits, d) => bits | 1 << (d - 1));
            schedule["WeekDays"] = Days(request["rwd"], 7);
            schedule["MonthDays"] = Days(request["rd"], 31);
            schedule["ExecutionMode"] = mode;
            schedule["ScheduleName"] = request["name"] ?? schedule["ScheduleName"];
            schedule["NextExecution"] = NextExecution(schedule, DateTime.Now);
        }

        private static DataTable LoadSchedules(string where, params IDbDataParameter[] parameters)
        {
            var rows = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`, WeekDays, MonthDays FROM tsysDeploymentSchedules " + where + " ORDER BY ScheduleName", parameters);
            rows.Columns.Add("NextExecution", typeof(DateTime));
            foreach (DataRow r in rows.Rows) r["NextExecution"] = NextExecution(r, DateTime.Now);
            return rows;
        }

        private static DataTable LoadConfigs(string where, params IDbDataParameter[] parameters)
        {
            // the dialog reads the retry window (hours; none: no retry) as RetryDate too
            var rows = DB.ExecuteDataset("SELECT c.PackageScheduleID AS ConfigID, c.PackageID, p.PackageName, c.LinkType, c.LinkType AS linkType, c.ReportQuery AS Reportquery, r.Reporttitle, " +
                "c.AssetGroupID, g.AssetGroup, c.ScheduleID, s.ScheduleName, c.DeployAfterScan, c.Enabled, c.RunMode, c.RetryTime, c.RetryTime AS RetryDate, c.WOL, c.WOLTime, c.Creator, c.CreationDate, " +
                "c.Modifier, c.ModificationDate FROM TsysPackageSchedule c JOIN tsysPackages p ON p.PackageID = c.PackageID LEFT JOIN tsysreports r ON r.Reportquery = c.ReportQuery " +
                "LEFT JOIN tblAssetGroups g ON g.AssetGroupID = c.AssetGroupID LEFT JOIN tsysDeploymentSchedules s ON s.ScheduleID = c.ScheduleID " +
                (where == "" ? "WHERE c.Visible <> 0 " : where + " ") + "ORDER BY p.PackageName, c.PackageScheduleID", parameters);
            AsBool(rows, "DeployAfterScan", "Enabled", "WOL");
            rows.Columns.Add("NextExecution", typeof(DateTime));
            var schedules = LoadSchedules("");
            foreach (DataRow r in rows.Rows)
            {
                var schedule = schedules.Rows.Cast<DataRow>().FirstOrDefault(s => s["ScheduleID"].ToString() == r["ScheduleID"].ToString());
                r["NextExecution"] = schedule?["NextExecution"] ?? DateTime.MinValue;
            }
            return rows;
        }

        /// <summary>Rewrites 0/1 (BIT) columns as booleans, as the page casts them.</summary>
        private static DataTable AsBool(DataTable rows, params string[] columns)
        {
            foreach (var name in columns)
            {
                var old = rows.Columns[name];
                var ordinal = old.Ordinal;
                var bools = rows.Columns.Add(name + "_bool", typeof(bool));
                foreach (DataRow r in rows.Rows) r[bools] = !(r[old] is DBNull) && Convert.ToUInt64(r[old]) != 0;
                rows.Columns.Remove(old);
                bools.ColumnName = name;
                bools.SetOrdinal(ordinal);
            }
            return rows;
        }

        /// <summary>The first run of a schedule at or after <paramref name="now"/> (never before its start): Once at its start,
        /// Interval every Interval ticks from its start, Daily/Weekly/Monthly on their days (WeekDays bit n-1 = day n, Sunday 1;
        /// MonthDays bit n-1 = day n) at the start's time of day, repeated every Interval ticks within the day when set.
        /// DateTime.MinValue when it runs no more.</summary>
        public static DateTime NextExecution(DataRow schedule, DateTime now)
        {
            var start = (DateTime)schedule["StartTime"];
            var mode = schedule["ExecutionMode"].ToString();
            var interval = Convert.ToInt64(schedule["Interval"]);
            if (mode == "Once") return start >= now ? start : DateTime.MinValue;
            var from = start > now ? start : now;
            if (mode == "Interval")
            {
                if (interval <= 0) return start;
                var steps = (long)Math.Ceiling((from - start).Ticks / (double)interval);
                return start.AddTicks(steps * interval);
            }
            int weekDays = Convert.ToInt32(schedule["WeekDays"]), monthDays = Convert.ToInt32(schedule["MonthDays"]);
            for (var day = from.Date; day < from.Date.AddDays(400); day = day.AddDays(1))
            {
                var runs = mode == "Daily" || (mode == "Weekly" && (weekDays & (1 << (int)day.DayOfWeek)) != 0) || (mode == "Monthly" && (monthDays & (1 << (day.Day - 1))) != 0);
                if (!runs) continue;
                for (var time = day + start.TimeOfDay; time < day.AddDays(1); time = time.AddTicks(interval))
                {
                    if (time >= from) return time;
                    if (interval <= 0) break;
                }
            }
            return DateTime.MinValue;
        }

        private static string Post(HttpRequest request)
        {
            var ret = new JsReturnObject();
            var user = User.Current();
            switch (request["action"])
            {
                case "addSchedule":
                case "editSchedule":
                    SaveSchedule(request, ret);
                    break;
                case "delSchedule":
                    var schedule = DB.NewDBParameter("@id", int.TryParse(request.Form["ScheduleID"] ?? request.Form["row_id"], out var s) ? s : 0);
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM TsysPackageSchedule WHERE ScheduleID = @id", schedule)) > 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("This schedule is used by a deployment configuration"); break; }
                    DB.ExecuteNonQuery("DELETE FROM tsysDeploymentSchedules WHERE ScheduleID = @id", DB.NewDBParameter("@id", s));
                    break;
                case "addConfig":
                case "editConfig":
                    SaveConfig(request, ret, user);
                    break;
                default:
                    return null;
            }
            if (!ret.Error) Controllers.UpdateController.Update(Enums.UpdateItem.DeploymentPackageSchedules);   // the running service reloads them
            return ret.GetJson();
        }

        private static int Number(string value, int otherwise = 0) => int.TryParse(value, out var n) ? n : otherwise;

        /// <summary>The schedule dialog's save: a name no other schedule has, a start time in the user's date and time format, a mode;
        /// an Interval schedule repeats after its days/hours/minutes (not 0), a Weekly one on at least one day, a Monthly one on at
        /// least one day of the month; Daily/Weekly/Monthly "multiple" repeat every chosen number of hours.</summary>
        private static void SaveSchedule(HttpRequest request, JsReturnObject ret)
        {
            var editing = int.TryParse(request.QueryString["scheduleID"], out var id);
            var name = (request.Form["name"] ?? "").Trim();
            var mode = Modes.FirstOrDefault(m => string.Equals(m, request.Form["executionMode"], StringComparison.OrdinalIgnoreCase));
            var user = User.Current();
            string Fail(string message) { ret.Error = true; ret.Emsg = Tr.Do(message); return null; }
            if (name.Length == 0) { Fail("Enter a name for the schedule"); return; }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysDeploymentSchedules WHERE ScheduleName = @name AND ScheduleID <> @id",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", editing ? id : 0))) > 0) { Fail("A schedule with this name already exists"); return; }
            if (!DateTime.TryParseExact((request.Form["startTime"] ?? "").Trim(), new[] { user.DateTimeFormat, user.ShortDateTimeFormat, user.DateFormat },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)) { Fail("The start time is not a valid date and time"); return; }
            if (mode == null) { Fail("Choose how often the schedule runs"); return; }
            long interval = 0;
            int weekDays = 0, monthDays = 0;
            var days = request.Form.GetValues("repeatDays") ?? new string[0];
            if (mode == "Interval")
            {
                interval = new TimeSpan(Number(days.FirstOrDefault()), Number(request.Form["repeatHours"]), Number(request.Form["repeatMins"]), 0).Ticks;
                if (interval <= 0) { Fail("The interval must be longer than 0 minutes"); return; }
            }
            else if (mode != "Once")
            {
                var prefix = mode == "Daily" ? "Day" : mode == "Weekly" ? "Week" : "Month";
                if (request.Form[prefix + "ExecuteTimes"] == "multiple") interval = TimeSpan.FromHours(Number(request.Form[prefix + "Interval"], 1)).Ticks;
                if (mode == "Weekly")
                {
                    foreach (var day in (request.Form["repeatWeekDays"] ?? "").Split(',')) if (Number(day) is var d && d >= 1 && d <= 7) weekDays |= 1 << (d - 1);
                    if (weekDays == 0) { Fail("Choose the days of the week the schedule runs on"); return; }
                }
                if (mode == "Monthly")
                {
                    foreach (var day in string.Join(",", days.Skip(days.Length > 1 ? 1 : 0)).Split(',')) if (Number(day) is var d && d >= 1 && d <= 31) monthDays |= 1 << (d - 1);
                    if (monthDays == 0) { Fail("Choose the days of the month the schedule runs on"); return; }
                }
            }
            var parameters = new[] { DB.NewDBParameter("@name", name), DB.NewDBParameter("@start", start), DB.NewDBParameter("@mode", mode), DB.NewDBParameter("@interval", interval),
                DB.NewDBParameter("@weekDays", weekDays), DB.NewDBParameter("@monthDays", monthDays), DB.NewDBParameter("@id", id) };
            if (editing)
                DB.ExecuteNonQuery("UPDATE tsysDeploymentSchedules SET ScheduleName = @name, StartTime = @start, ExecutionMode = @mode, `Interval` = @interval, WeekDays = @weekDays, MonthDays = @monthDays WHERE ScheduleID = @id", parameters);
            else
                DB.ExecuteNonQuery("INSERT INTO tsysDeploymentSchedules (ScheduleName, StartTime, ExecutionMode, `Interval`, WeekDays, MonthDays) VALUES (@name, @start, @mode, @interval, @weekDays, @monthDays)", parameters);
        }

        /// <summary>The deployment configuration dialog's save: a package; a schedule, or "after scanning" (executionPlan 1); its
        /// targets: a report (assetType 0), an asset group (1) or chosen assets (2, their ids comma-separated); wake-on-LAN and its
        /// boot time, a retry window and the run mode.</summary>
        private static void SaveConfig(HttpRequest request, JsReturnObject ret, User user)
        {
            var editing = int.TryParse(request.Form["config"] ?? request.QueryString["configID"], out var id) && request.QueryString["action"] == "editConfig";
            var package = Number((request.Form.GetValues("package") ?? new string[0]).FirstOrDefault(p => p != ""));
            var afterScan = request.Form["executionPlan"] == "1";
            var schedule = Number(request.Form["schedule"]);
            var linkType = Number(request.Form.GetValues("assetType")?.FirstOrDefault(), -1);
            var assets = (request.Form["assets"] ?? "").Split(',').Select(a => Number(a.Trim())).Where(a => a > 0).Distinct().ToList();
            string Fail(string message) { ret.Error = true; ret.Emsg = Tr.Do(message); return null; }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", package))) == 0) { Fail("Choose a deployment package"); return; }
            if (!afterScan && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysDeploymentSchedules WHERE ScheduleID = @id", DB.NewDBParameter("@id", schedule))) == 0) { Fail("Choose a schedule"); return; }
            if (linkType == 0 && string.IsNullOrEmpty(request.Form["report"])) { Fail("Choose a report"); return; }
            if (linkType == 1 && Number(request.Form["assetGroup"]) == 0) { Fail("Choose an asset group"); return; }
            if (linkType == 2 && assets.Count == 0) { Fail("Select the assets to deploy to"); return; }
            if (linkType < 0 || linkType > 2) { Fail("Choose the assets to deploy to"); return; }
            var wol = request.Form["WakeOnLan"] != null && request.Form["WakeOnLan"] != "false";
            var parameters = new[] { DB.NewDBParameter("@package", package), DB.NewDBParameter("@schedule", afterScan ? (object)DBNull.Value : schedule), DB.NewDBParameter("@afterScan", afterScan),
                DB.NewDBParameter("@linkType", linkType), DB.NewDBParameter("@report", linkType == 0 ? (object)request.Form["report"] : DBNull.Value),
                DB.NewDBParameter("@group", linkType == 1 ? (object)Number(request.Form["assetGroup"]) : DBNull.Value),
                DB.NewDBParameter("@retry", request.Form["retry"] == "1" ? (object)Number(request.Form["retryTime"]) : DBNull.Value),
                DB.NewDBParameter("@runMode", Number(request.Form["runMode"], 1)), DB.NewDBParameter("@wol", wol),
                DB.NewDBParameter("@wolTime", wol ? (object)Number(request.Form["WakeOnLanTime"]) : DBNull.Value), DB.NewDBParameter("@visible", request.Form["visible"] != "false"),
                DB.NewDBParameter("@user", user.UserName), DB.NewDBParameter("@id", id) };
            if (editing)
                DB.ExecuteNonQuery("UPDATE TsysPackageSchedule SET PackageID = @package, ScheduleID = @schedule, DeployAfterScan = @afterScan, LinkType = @linkType, ReportQuery = @report, " +
                    "AssetGroupID = @group, RetryTime = @retry, RunMode = @runMode, WOL = @wol, WOLTime = @wolTime, Modifier = @user, ModificationDate = NOW() WHERE PackageScheduleID = @id", parameters);
            else
            {
                DB.ExecuteNonQuery("INSERT INTO TsysPackageSchedule (PackageID, ScheduleID, DeployAfterScan, Enabled, Visible, LinkType, ReportQuery, AssetGroupID, RetryTime, RunMode, WOL, WOLTime, Creator, CreationDate) " +
                    "VALUES (@package, @schedule, @afterScan, 1, @visible, @linkType, @report, @group, @retry, @runMode, @wol, @wolTime, @user, NOW())", parameters);
                id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(PackageScheduleID) FROM TsysPackageSchedule WHERE PackageID = @package", DB.NewDBParameter("@package", package)));
            }
            DB.ExecuteNonQuery("DELETE FROM tsysPackageScheduleAssets WHERE PackageScheduleID = @id", DB.NewDBParameter("@id", id));
            if (linkType == 2)
                foreach (var asset in assets)
                    DB.ExecuteNonQuery("INSERT INTO tsysPackageScheduleAssets (PackageScheduleID, AssetID) VALUES (@id, @asset)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@asset", asset));
        }
    }
}
