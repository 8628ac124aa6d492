/*
 * Handles the performance target requests: add, edit, delete, enable toggle, inline rename and a
 * scan time estimate, each returning a JsReturnObject. The add and edit paths share one sequence:
 * FillPerformanceTarget builds a target from the form fields, ValidatePerformanceTarget rejects
 * bad input by throwing CustomException, the controller persists the target, and InsertLogItem
 * writes an audit entry. Every state-changing handler first runs the CSRF check and the network
 * discovery migration check. The add handler returns the new table row as HTML cells, and the
 * rename handler echoes the accepted name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.Aws;
using LS.DAL.HyperV;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.DAL.Windows;
using LS.Extensions;
using LS.Models;
using LS.Models.PerformanceCounters;
using LS.WS.Exclude;
using Enums = LS.Enums;
using Exceptions = LS.Exceptions;

public partial class Scanning_PerformanceScanning_PerformanceActions : PageBase
{
    /// <summary>
    /// Minimum schedule interval in minutes, enforced by ValidatePerformanceTarget.
    /// </summary>
    public const int MinimumInterval = 15;

    public List<Report> Reports;
    public List<AssetGroup> AssetGroups;
    public PerformanceTarget PerformanceTarget;
    private readonly AssetGroupController _assetGroupController = new AssetGroupController();
    private readonly ReportController _reportController = new ReportController();
    private readonly PerformanceTargetController _performanceTargetController = new PerformanceTargetController(new PerformanceTargetRepository());
    /// <summary>
    /// Every member of the metric enum in declaration order; FillPerformanceTarget uses it both to
    /// read one checkbox per member and to build the metrics text.
    /// </summary>
    public readonly Enums.PerformanceMetricType[] PerformanceMetrics = (Enums.PerformanceMetricType[]) Enum.GetValues(typeof(Enums.PerformanceMetricType));

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Runs after the base page load and redirects users who lack the scanning role.
        User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);
    }

    /// <summary>
    /// Prepares an empty target plus the report and asset group lists for the add form.
    /// </summary>
    private void LoadAddPerformanceTarget()
    {
        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
        PerformanceTarget = new PerformanceTarget();
    }

    private void LoadEditPerformanceTarget()
    {
        // int.Parse throws on a missing or non-numeric TargetId.
        var id = int.Parse(Request["TargetId"]);
        PerformanceTarget = _performanceTargetController.GetPerformanceTarget(id);

        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
    }

    private JsReturnObject AddPerformanceTarget()
    {
        // These checks run before the form is read, so a rejected request changes nothing.
        General.ValidateCsrf();
        General.ThrowIfMigratingToNetworkDiscovery();

        var performanceTarget = FillPerformanceTarget();
        // Validation throws before anything is persisted, so an invalid target is never stored or
        // logged.
        ValidatePerformanceTarget(performanceTarget);

        _performanceTargetController.AddPerformanceTarget(performanceTarget);
        InsertLogItem(Enums.LogAction.Insert, "Added performance target:", performanceTarget);
        

        var result = new JsReturnObject();

        // Cells follow the column order of the targets table; the user-entered Name and
        // TargetGroupText are HTML-encoded, while MetricsText and IntervalText are inserted
        // unencoded.
        result.AddedRows.Add(new[]
        {
            performanceTarget.Id.ToString(),
            "<input type='checkbox' " + (performanceTarget.Enabled ? "checked" : "") + " />",
            HttpUtility.HtmlEncode(performanceTarget.Name),
            performanceTarget.TargetGroupType.GetDescription(),
            HttpUtility.HtmlEncode(performanceTarget.TargetGroupText),
            performanceTarget.MetricsText,
            performanceTarget.IntervalText,
            "<a href='#' data-id='" + performanceTarget.Id + "' class='lastscans btn' data-shown='0'><img src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:2px;' width='9' height='9'>&nbsp; Show last scans</a><div class='lastScansList' style='display: none;'></div>",
            "<a title='Edit Performance Target' class='editTarget' style='cursor: pointer'><img alt='edit' src='" + General.PathPrefix() + "images/edit.png' width='16' height='16'/></a>",
            "<a class='table-action-deletelink' rel='DeletePerformanceTarget' href='#'><img src='"+General.PathPrefix()+ "images/delete16.png' width='16' height='16'/></a>"
        });

        return result;
    }

    private JsReturnObject EditPerformanceTarget()
    {
        General.ValidateCsrf();
        General.ThrowIfMigratingToNetworkDiscovery();

        var performanceTarget = FillPerformanceTarget();
        ValidatePerformanceTarget(performanceTarget);

        _performanceTargetController.UpdatePerformanceTarget(performanceTarget);
        InsertLogItem(Enums.LogAction.Edit, "Edited performance target:", performanceTarget);

        // Returns the filled target so the client can refresh the edited row.
        return new JsReturnObject() { ReturnObject = performanceTarget };
    }

    private JsReturnObject DeletePerformanceTarget()
    {
        General.ValidateCsrf();
        General.ThrowIfMigratingToNetworkDiscovery();

        var id = int.Parse(Request["TargetId"]);
        // The target is fetched before removal so the log entry can still show its name, group
        // type and assets.
        var performanceTarget = _performanceTargetController.GetPerformanceTarget(id);

        _performanceTargetController.RemovePerformanceTarget(id);
        InsertLogItem(Enums.LogAction.Delete, "Deleted performance target:", performanceTarget);

        return new JsReturnObject();
    }

    private JsReturnObject ChkTblPerformanceTargets()
    {
        General.ValidateCsrf();
        General.ThrowIfMigratingToNetworkDiscovery();

        var id = int.Parse(Request["TargetId"]);
        // Only "1" enables; any other value, including a missing one, disables.
        var enabled = Request["Enabled"] == "1";

        _performanceTargetController.TogglePerformanceTarget(id, enabled);

        return new JsReturnObject();
    }

    private JsReturnObject TblPerformanceTargets()
    {
        General.ValidateCsrf();
        General.ThrowIfMigratingToNetworkDiscovery();

        var id = int.Parse(Request["TargetId"]);
        var value = Request["Value"];
        // The name is checked before saving, and the accepted value is sent back as a single-cell
        // row.
        General.CheckForSpecialSigns(value);

        _performanceTargetController.UpdatePerformanceTargetName(id, value);

        var result = new JsReturnObject();
        result.AddedRows.Add(new[] { value });

        return result;
    }

    private void ValidatePerformanceTarget(PerformanceTarget performanceTarget)
    {
        // For example, 0 hours and 10 minutes gives Interval 10, which is rejected.
        if (performanceTarget.Interval < MinimumInterval)
        {
            throw new Exceptions.CustomException("The interval must be at least " + MinimumInterval + " minutes.", "");
        }

        // Asset group and report targets need no explicit assets; only an asset selection needs at
        // least one.
        if (performanceTarget.TargetGroupType == Enums.TargetGroupType.AssetSelection && performanceTarget.Assets.Count == 0)
        {
            throw new Exceptions.CustomException("At least one asset should be selected when using an asset selection.","");
        }

        // Metrics is the sum of the checked flag values, so 0 means no metric checkbox was on.
        if (performanceTarget.Metrics == 0)
        {
            throw new Exceptions.CustomException("At least one metrics group must be selected.", "");
        }

        General.CheckForSpecialSigns(performanceTarget.Name);
    }

    /// <summary>
    /// Estimates how long a scan would take and returns the formatted duration only when it exceeds
    /// the allowed hours and minutes; otherwise it returns an empty string.
    /// </summary>
    private JsReturnObject CalculateScanTime()
    {
        var context = HttpContext.Current;
        var DurationOfOneAssetScan = (int)Enums.AverageTimeAssetScanInSeconds.PerformanceScanning;
        // Parsed on every call, so the request must carry a numeric assetcount even when a group
        // or report is chosen.
        int assetCount = int.Parse(context.Request["assetcount"]);
        var reportName = context.Request["reportName"];
        // The group query is built on every call, whichever option is selected.
        var resultGroup = DynamicGroup.Querybuilder(context.Request["assetGroup"], false);
        var selectResult = context.Request["isChecked"];
        var hours = int.Parse(context.Request["hours"]);
        var minutes = int.Parse(context.Request["minutes"]);
        var allowedDuration = TimeSpan.FromSeconds((hours * 3600) + (minutes * 60));

        // When isChecked is missing or matches no case, the parsed assetcount value stands.
        if (selectResult != null)
        {
            switch (selectResult)
            {
                case "assetGroupRbtn":
                    assetCount = resultGroup.Rows.Count;
                    break;

                case "reportRbtn":
                    // The count comes from the total column of the report row whose reportquery
                    // equals the reportName parameter.
                    assetCount = (int)DB.ExecuteScalar("SELECT total FROM tsysreports WHERE reportquery = @reportQuery", DB.NewDBParameter("@reportQuery", reportName));
                    break;

                case "assetsRbtn":
                    assetCount = int.Parse(context.Request["assetcount"]);
                    break;
            }
        }


        // The alphabetically first server name is used, and its ConcurrentThreads value drives the
        // estimate; if several rows match, the last one read wins.
        var servername = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername").Rows[0]["Servername"].ToString();
        int concurrentThreads = 0;
        foreach (DataRow rw in DB.ExecuteDataset("SELECT ConcurrentThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", servername)).Rows)
        {
            concurrentThreads = int.Parse(rw["ConcurrentThreads"].ToString());
        }

        // The arithmetic is integer and truncates. If the per-asset time were 30 seconds, 25
        // assets over 4 threads would give 750 / 4 = 187 seconds.
        TimeSpan maxScanDuration = TimeSpan.FromSeconds((long)(assetCount * DurationOfOneAssetScan / concurrentThreads));

        if (maxScanDuration > allowedDuration)
        {
            // For example, 187 seconds against an allowance of 0 hours 2 minutes gives "0 days 0
            // hours 3 minutes 7 second(s)".
            string tmp = string.Format("{0} days {1} hours {2} minutes {3} second(s)", maxScanDuration.Days,
                maxScanDuration.Hours, maxScanDuration.Minutes, maxScanDuration.Seconds);
            return new JsReturnObject() { ReturnObject = tmp };

        }

        return new JsReturnObject() { ReturnObject = "" };
    }

    /// <summary>
    /// Builds a target from the request form fields only; validation is left to the caller.
    /// </summary>
    private PerformanceTarget FillPerformanceTarget()
    {
        // A blank Id gives 0 and a blank targetGroupType gives the member with value 1. If either
        // interval field is blank, Interval becomes 5, which validation rejects as below the
        // minimum. Otherwise Interval is hours * 60 + minutes, so 1 hour 30 minutes gives 90.
        // Enabled is always set to true.
        var pt = new PerformanceTarget()
        {
            Id = string.IsNullOrWhiteSpace(Request["Id"]) ? 0 : int.Parse(Request["Id"]),
            Name = Request["Name"].Trim(),
            TargetGroupType = (Enums.TargetGroupType)(string.IsNullOrWhiteSpace(Request["targetGroupType"]) ? 1 : int.Parse(Request["targetGroupType"])),
            Interval = (string.IsNullOrWhiteSpace(Request["IntervalMin"]) || string.IsNullOrWhiteSpace(Request["IntervalHours"])) ? 5 : (int.Parse(Request["IntervalMin"]) + (int.Parse(Request["IntervalHours"]) * 60)),
            AssetGroupId = string.IsNullOrWhiteSpace(Request["assetGroup"]) ? (int?)null : int.Parse(Request["assetGroup"]),
            ReportQuery = Request["reportQuery"],
            Enabled = true
        };


        // assets is a comma-separated id list; any non-numeric entry makes int.Parse throw.
        if (!string.IsNullOrWhiteSpace(Request["assets"]))
        {
            var assetIds = Request["assets"].Split(',').Select(int.Parse).ToList();
            foreach (var id in assetIds)
            {
                pt.Assets.Add(new LS.Models.Assets.Asset() { AssetId = id });
            }
        }

        // Only the object for the chosen group type is loaded; a null AssetGroupId is passed on as
        // 0.
        switch (pt.TargetGroupType)
        {
            case Enums.TargetGroupType.AssetGroup:
                pt.AssetGroup = _assetGroupController.GetAssetGroup(pt.AssetGroupId.GetValueOrDefault());
                break;

            case Enums.TargetGroupType.Report:
                pt.Report = _reportController.GetReport(pt.ReportQuery);
                break;
        }

        var groupsInt = 0;
        foreach (var performanceMetric in PerformanceMetrics)
        {
            // Each metric has a checkbox named performanceGroup followed by its numeric value.
            // Checked values are summed as flags, so checked values 2 and 8 would give 10.
            if (Request["performanceGroup" + ((int)performanceMetric)] == "on")
            {
                groupsInt = groupsInt + ((int)performanceMetric);
            }
        }
        pt.Metrics = groupsInt;

        var groupsEnum = (Enums.PerformanceMetricType)pt.Metrics;
        // Takes the descriptions of every flag set in the sum, sorts them alphabetically and joins
        // them with ", ".
        pt.MetricsText =
            string.Join(", ",
                PerformanceMetrics.Where(x => groupsEnum.HasFlag(x)).Select(x => x.GetDescription()).OrderBy(x => x).ToList());


        

        return pt;
    }

    /// <summary>
    /// Writes an audit entry of the form "description name - group type - targets", where the group
    /// type is the enum member name rather than its description.
    /// </summary>
    private void InsertLogItem(Enums.LogAction logAction, string description, PerformanceTarget target)
    {
        var assetNames = target.TargetGroupText;

        // When explicit assets exist, the group text is replaced by the name of each asset, joined
        // with " , ".
        if (target.Assets.Count > 0)
        { 
            assetNames = String.Empty;
            // A new AssetController is built on each call, only to look up asset names.
            var assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(),
                new AssetMacAddressRepository(), new OidRepository(),
                new AzureController(new AzureRepository()),
                new IntuneController(new IntuneRepository()),
                new AwsController(new AwsRepository()),
                new AssetRelationController(new AssetRelationRepository()),
                new ChromeOsController(new ChromeOsRepository()),
                new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
                new WindowsClusterLogController(new WindowsClusterLogRepository()),
                new WindowsClusterController(new WindowsClusterRepository()),
                new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
                new HyperVLogController(new HyperVLogRepository()),
                new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()),
                new SccmController(new SccmRepository()),
                new AzureAdController(new AzureAdRepository()),
                new CertificateController(new CertificateRepository()),
                new OtController(new OtRepository()),
                new MacOsRepository(), new LinuxSystemRepository());
            foreach (var asset in target.Assets)
            {
                assetNames += (!String.IsNullOrEmpty(assetNames) ? " , " : "") + assetController.GetAssetName(asset.AssetId);
            }
        }

        LoggingController.InsertLogItem(logAction, description + " " + target.Name + " - " + target.TargetGroupType + " - " + assetNames, User.Current());
    }
}
