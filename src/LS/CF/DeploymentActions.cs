using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The deployment packages (deployment/DeploymentActions.aspx and the deployment master): the packages and their steps
    /// (tsysPackages, tsysPackageSteps, tsysPackageStepConditions, which the scanning service deploys from), the look-up lists of the
    /// step form, and the package list's and package details' posts (add, enable, rename, describe, timeout, shutdown, run mode,
    /// duplicate, delete) and the steps' new order (changeStepNr: two steps swap numbers; changestepsorder: the order of the sorted table).</summary>
    public static class DeploymentActions
    {
        /// <summary>The deployment package share and its account are filled in (tsysPackageShare), which deploying needs.</summary>
        public static bool IsShareFilledIn()
        {
            var share = DB.ExecuteDataset("SELECT SharePath, ShareUsername FROM tsysPackageShare");
            return share.Rows.Count > 0 && !string.IsNullOrEmpty(share.Rows[0]["SharePath"] as string) && !string.IsNullOrEmpty(share.Rows[0]["ShareUsername"] as string);
        }

        public static int PackagesCount() => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(PackageID) FROM tsysPackages"));

        public static int? GetFirstPackageId()
        {
            var first = DB.ExecuteScalar("SELECT TOP 1 PackageID FROM tsysPackages ORDER BY PackageName");
            return first == null || first == DBNull.Value ? (int?)null : Convert.ToInt32(first);
        }

        /// <summary>Answers the package list's posts (the page ends there), else fills what the page and the master show: the scanning
        /// servers (the master's log links), the package of ?id, its steps (keyed by PackageStepID), the step of ?stepId with its
        /// conditions, and the step form's look-up lists.</summary>
        public static void Load(ref DataTable stepTypes, ref DataTable steps, ref DataTable StepConditions, ref DataRow CurrentStep, ref DataRow CurrentPackage,
            ref DataTable ConditionTypes, ref Dictionary<int, DataTable> ConditionNames, ref DataTable Software, ref DataTable ScanServers, ref int licensedAssets, ref List<string> oss)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod == "POST" && Post(request, out var answer))
            {
                context.Response.Clear();
                context.Response.Write(answer);
                context.Response.End();
                return;
            }
            ScanServers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName");
            licensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            stepTypes = DB.ExecuteDataset("SELECT StepType, StepTypeName FROM tsysPackageStepTypes ORDER BY StepType");
            ConditionTypes = DB.ExecuteDataset("SELECT ConditionTypeID, TypeName FROM tsysPackageConditionTypes ORDER BY ConditionTypeID");
            ConditionNames = new Dictionary<int, DataTable>();
            foreach (DataRow type in ConditionTypes.Rows)
            {
                var id = Convert.ToInt32(type["ConditionTypeID"]);
                ConditionNames[id] = DB.ExecuteDataset("SELECT ConditionNameID, ConditionName FROM tsysPackageConditionNames WHERE ConditionTypeID = @type ORDER BY ConditionNameID",
                    DB.NewDBParameter("@type", id));
            }
            oss = DB.ExecuteDataset("SELECT OSname FROM tsysOS ORDER BY OSname").Rows.Cast<DataRow>().Select(r => (string)r["OSname"]).Distinct().ToList();
            Software = DB.ExecuteDataset("SELECT DISTINCT u.softwareName, s.softwareVersion FROM tblSoftwareUni u JOIN tblSoftware s ON s.softID = u.SoftID ORDER BY u.softwareName, s.softwareVersion");

            // editmode: the step runs its own command line rather than one built from its path ("True"/"False", as the markup parses it)
            const string stepsSql = "SELECT s.*, t.StepTypeName, CASE WHEN (s.Path IS NULL OR s.Path = '') AND s.Commandline <> '' THEN 'True' ELSE 'False' END AS editmode " +
                "FROM tsysPackageSteps s LEFT JOIN tsysPackageStepTypes t ON t.StepType = s.StepType WHERE s.PackageID = @id ORDER BY s.StepNr";
            int.TryParse(request["id"] ?? request["packageID"], out var package);
            var packages = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", package));
            CurrentPackage = packages.Rows.Count > 0 ? packages.Rows[0] : null;
            steps = DB.ExecuteDataset(stepsSql, DB.NewDBParameter("@id", package));
            steps.PrimaryKey = new[] { steps.Columns["PackageStepID"] };

            if (int.TryParse(request["stepId"], out var stepId))
            {
                CurrentStep = steps.Rows.Find(stepId);
                StepConditions = DB.ExecuteDataset("SELECT c.ConditionID, c.ConditionTypeID, t.TypeName AS ConditionType, c.SpecificationOne, c.SpecificationTwo, c.Value, " +
                    "c.ConditionNameID, n.ConditionName FROM tsysPackageStepConditions c JOIN tsysPackageConditionTypes t ON t.ConditionTypeID = c.ConditionTypeID " +
                    "LEFT JOIN tsysPackageConditionNames n ON n.ConditionNameID = c.ConditionNameID WHERE c.PackageStepID = @step ORDER BY c.ConditionID", DB.NewDBParameter("@step", stepId));
            }
        }

        private static bool Post(HttpRequest request, out string answer)
        {
            answer = "";
            var user = User.Current();
            int.TryParse(request.QueryString["packageID"] ?? request.QueryString["PackageID"] ?? request.QueryString["id"] ?? request.QueryString["packageid"] ?? request.Form["packageID"], out var id);
            var idParameter = DB.NewDBParameter("@id", id);
            switch (request.QueryString["action"])
            {
                case "addPackage":
                    answer = AddPackage(request, user);
                    return true;
                case "editEnabled":
                    DB.ExecuteNonQuery("UPDATE tsysPackages SET Enabled = @value, ChangedBy = @by, Lastchanged = NOW() WHERE PackageID = @id",
                        DB.NewDBParameter("@value", request.Form["enabled"] == "1" || request.Form["enabled"] == "true"), DB.NewDBParameter("@by", user.UserName), idParameter);
                    return true;
                case "editRescan":
                    DB.ExecuteNonQuery("UPDATE tsysPackages SET Rescan = @value, ChangedBy = @by, Lastchanged = NOW() WHERE PackageID = @id",
                        DB.NewDBParameter("@value", request.Form["value"] == "true"), DB.NewDBParameter("@by", user.UserName), idParameter);
                    return true;
                case "editTimeout":
                case "editShutdownTime":
                case "editShutdownOption":
                case "editRunMode":
                    int Field(string name) => int.TryParse(request.Form[name], out var n) && n >= 0 ? n : 0;
                    var action = request.QueryString["action"];
                    var (setting, number) = action == "editTimeout" ? ("Timeout", Field("hours") * 3600 + Field("mins") * 60)
                        : action == "editShutdownTime" ? ("ShutdownTime", Field("hours") * 3600 + Field("mins") * 60 + Field("secs"))
                        : action == "editShutdownOption" ? ("ShutdownOption", Math.Min(Field("value"), 2))
                        : ("RunMode", int.TryParse(request.Form["value"], out var mode) && mode >= -1 && mode <= 3 && mode != 0 ? mode : -1);
                    DB.ExecuteNonQuery("UPDATE tsysPackages SET " + setting + " = @value, ChangedBy = @by, Lastchanged = NOW() WHERE PackageID = @id",
                        DB.NewDBParameter("@value", number), DB.NewDBParameter("@by", user.UserName), idParameter);
                    return true;
                case "editPackageName":
                case "editPackageDescription":
                    var value = (request.Form["value"] ?? "").Trim();
                    var column = request.QueryString["action"] == "editPackageName" ? "PackageName" : "Description";
                    if (column == "PackageName" && (value.Length == 0 || value.IndexOfAny(new[] { '<', '>' }) >= 0)) { answer = Json(true, "'<' and '>' are not allowed and the name cannot be empty."); return true; }
                    DB.ExecuteNonQuery("UPDATE tsysPackages SET " + column + " = @value, ChangedBy = @by, Lastchanged = NOW() WHERE PackageID = @id",
                        DB.NewDBParameter("@value", value), DB.NewDBParameter("@by", user.UserName), idParameter);
                    answer = Json(false, "");
                    return true;
                case "GetPackageRunMode":
                    // the configuration dialog asks for the run mode only when the package leaves it open (-1)
                    answer = Convert.ToString(DB.ExecuteScalar("SELECT RunMode FROM tsysPackages WHERE PackageID = @id", idParameter) ?? -1);
                    return true;
                case "duplicatepackage":
                    answer = Duplicate(id, user);
                    return true;
                case "actDelPackage":
                case "actDelPackageForce":
                    int.TryParse(request.Form["packageID"], out id);
                    var schedules = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM TsysPackageSchedule WHERE PackageID = @id", DB.NewDBParameter("@id", id)));
                    if (schedules > 0 && request.QueryString["action"] == "actDelPackage")
                    {
                        answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "This package is used by " + schedules + " scheduled deployment(s). Delete the package and its schedules?", Action = "actDelPackageForce" });
                        return true;
                    }
                    var p = DB.NewDBParameter("@id", id);
                    DB.ExecuteNonQuery("DELETE FROM tsysPackageScheduleAssets WHERE PackageScheduleID IN (SELECT PackageScheduleID FROM TsysPackageSchedule WHERE PackageID = @id)", p);
                    DB.ExecuteNonQuery("DELETE FROM TsysPackageSchedule WHERE PackageID = @id", DB.NewDBParameter("@id", id));
                    if (schedules > 0) Controllers.UpdateController.Update(Enums.UpdateItem.DeploymentPackageSchedules);
                    DB.ExecuteNonQuery("DELETE FROM tsysPackageStepConditions WHERE PackageStepID IN (SELECT PackageStepID FROM tsysPackageSteps WHERE PackageID = @id)", DB.NewDBParameter("@id", id));
                    DB.ExecuteNonQuery("DELETE FROM tsysPackageSteps WHERE PackageID = @id", DB.NewDBParameter("@id", id));
                    DB.ExecuteNonQuery("DELETE FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", id));
                    answer = Json(false, "");
                    return true;
                case "changeStepNr":
                    // the step and the one it swaps with (the up/down arrows) trade numbers
                    int.TryParse(request.Form["stepNr"], out var stepNr);
                    int.TryParse(request.Form["swapNr"], out var swapNr);
                    Renumber(id, new Dictionary<int, int> { [stepNr] = swapNr, [swapNr] = stepNr });
                    answer = Json(false, "");
                    return true;
                case "changestepsorder":
                    // the package's step numbers in the order the sorted table shows them: they become 1, 2, ...
                    var order = (request.Form["stepNrs"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => int.TryParse(n, out var nr) ? nr : -1).ToList();
                    var stored = DB.ExecuteDataset("SELECT StepNr FROM tsysPackageSteps WHERE PackageID = @id", idParameter).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["StepNr"])).ToList();
                    if (order.Count != stored.Count || order.Distinct().Count() != order.Count || order.Except(stored).Any()) { answer = Json(true, "The steps have changed, reload the package."); return true; }
                    Renumber(id, order.Select((nr, i) => (nr, i)).ToDictionary(o => o.nr, o => o.i + 1));
                    answer = Json(false, "");
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Gives the package's steps new numbers (old → new), and the steps' "on success"/"on failure" that go to a step number
        /// (-1 next, -2/-3 stop are no step) the step's new number, so each still goes to the same step; the package is marked changed.</summary>
        private static void Renumber(int package, Dictionary<int, int> numbers)
        {
            if (numbers.Count == 0) return;
            var parameters = new List<IDbDataParameter> { DB.NewDBParameter("@id", package), DB.NewDBParameter("@by", User.Current().UserName) };
            string Case(string column) => "CASE " + column + " " + string.Join(" ", numbers.Keys.Select((k, i) => $"WHEN @old{i} THEN @new{i}")) + " ELSE " + column + " END";
            var onSuccess = "CASE WHEN OnSuccess IN ('-1', '-2', '-3') THEN OnSuccess ELSE " + Case("OnSuccess") + " END";
            var onFailure = "CASE WHEN OnFailure IN ('-1', '-2', '-3') THEN OnFailure ELSE " + Case("OnFailure") + " END";
            foreach (var (pair, i) in numbers.Select((p, i) => (p, i)))
            {
                parameters.Add(DB.NewDBParameter("@old" + i, pair.Key));
                parameters.Add(DB.NewDBParameter("@new" + i, pair.Value));
            }
            DB.ExecuteNonQuery("UPDATE tsysPackageSteps SET StepNr = " + Case("StepNr") + ", OnSuccess = " + onSuccess + ", OnFailure = " + onFailure + " WHERE PackageID = @id", parameters.ToArray());
            DB.ExecuteNonQuery("UPDATE tsysPackages SET ChangedBy = @by, Lastchanged = NOW() WHERE PackageID = @id", DB.NewDBParameter("@by", User.Current().UserName), DB.NewDBParameter("@id", package));
        }

        private static string Json(bool error, string message) => JsonConvert.SerializeObject(new { Error = error, Emsg = message });

        /// <summary>The "New package" form: a name (no '&lt;' or '&gt;', not taken), its description, timeout, shutdown option and time,
        /// rescan and run mode. The answer names the fields in error, or the new row (its id fourth, as the list reloads on it).</summary>
        private static string AddPackage(HttpRequest request, User user)
        {
            var name = (request.Form["packageName"] ?? "").Trim();
            var errors = new Dictionary<string, string>();
            string message = "";
            if (name.Length == 0) { errors["packageName"] = "required"; message = "Enter a package name."; }
            else if (name.IndexOfAny(new[] { '<', '>' }) >= 0) { errors["packageName"] = "invalid"; message = "'<' and '>' are not allowed."; }
            else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysPackages WHERE PackageName = @name", DB.NewDBParameter("@name", name))) > 0)
            { errors["packageName"] = "exists"; message = "A package with this name already exists."; }
            if (errors.Count > 0) return JsonConvert.SerializeObject(new { Error = true, Emsg = message, ReturnValues = errors });

            int Number(string field) => int.TryParse(request.Form[field], out var n) ? n : 0;
            var timeout = Number("timeOutHours") * 3600 + Number("timeOutMins") * 60;
            var shutdownOption = Number("shutdownOption");
            var shutdownTime = Number("shutdownHour") * 3600 + Number("shutdownMin") * 60 + Number("shutdownSec");
            var runMode = int.TryParse(request.Form["RunMode"], out var mode) ? mode : -1;
            DB.ExecuteNonQuery("INSERT INTO tsysPackages (PackageName, Description, Timeout, ShutdownOption, ShutdownTime, Rescan, RunMode, Enabled, Createdby, Created) " +
                "VALUES (@name, @description, @timeout, @shutdownOption, @shutdownTime, @rescan, @runMode, 1, @by, NOW())",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@description", request.Form["description"] ?? ""), DB.NewDBParameter("@timeout", timeout),
                DB.NewDBParameter("@shutdownOption", shutdownOption), DB.NewDBParameter("@shutdownTime", shutdownTime), DB.NewDBParameter("@rescan", request.Form["rescan"] == "true"),
                DB.NewDBParameter("@runMode", runMode), DB.NewDBParameter("@by", user.UserName));
            var id = Convert.ToInt32(DB.ExecuteScalar("SELECT PackageID FROM tsysPackages WHERE PackageName = @name", DB.NewDBParameter("@name", name)));
            return JsonConvert.SerializeObject(new { Error = false, Emsg = "", AddedRows = new[] { new object[] { "", "True", HttpUtility.HtmlEncode(name), id } } });
        }

        /// <summary>A copy of the package under "Copy of …" (a free name), with its steps and their conditions.</summary>
        private static string Duplicate(int id, User user)
        {
            var source = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", id));
            if (source.Rows.Count == 0) return Json(true, "The package does not exist.");
            var row = source.Rows[0];
            var name = "Copy of " + row["PackageName"];
            for (var n = 2; Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysPackages WHERE PackageName = @name", DB.NewDBParameter("@name", name))) > 0; n++)
                name = "Copy (" + n + ") of " + row["PackageName"];
            DB.ExecuteNonQuery("INSERT INTO tsysPackages (PackageName, Description, Timeout, ShutdownOption, ShutdownTime, Rescan, RunMode, Enabled, Createdby, Created) " +
                "SELECT @name, Description, Timeout, ShutdownOption, ShutdownTime, Rescan, RunMode, Enabled, @by, NOW() FROM tsysPackages WHERE PackageID = @id",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@by", user.UserName), DB.NewDBParameter("@id", id));
            var copy = Convert.ToInt32(DB.ExecuteScalar("SELECT PackageID FROM tsysPackages WHERE PackageName = @name", DB.NewDBParameter("@name", name)));
            foreach (DataRow step in DB.ExecuteDataset("SELECT PackageStepID FROM tsysPackageSteps WHERE PackageID = @id ORDER BY StepNr", DB.NewDBParameter("@id", id)).Rows)
            {
                DB.ExecuteNonQuery("INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline, Parameters, MSIParameters, MSIName, MSIVersion) " +
                    "SELECT @copy, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline, Parameters, MSIParameters, MSIName, MSIVersion FROM tsysPackageSteps WHERE PackageStepID = @step",
                    DB.NewDBParameter("@copy", copy), DB.NewDBParameter("@step", step["PackageStepID"]));
                DB.ExecuteNonQuery("INSERT INTO tsysPackageStepConditions (PackageStepID, ConditionTypeID, ConditionNameID, SpecificationOne, SpecificationTwo, Value) " +
                    "SELECT (SELECT MAX(PackageStepID) FROM tsysPackageSteps WHERE PackageID = @copy), ConditionTypeID, ConditionNameID, SpecificationOne, SpecificationTwo, Value " +
                    "FROM tsysPackageStepConditions WHERE PackageStepID = @step", DB.NewDBParameter("@copy", copy), DB.NewDBParameter("@step", step["PackageStepID"]));
            }
            return JsonConvert.SerializeObject(new { Error = false, Emsg = "", AddedRows = new[] { new object[] { "", row["Enabled"].ToString(), HttpUtility.HtmlEncode(name), copy } } });
        }
    }
}
