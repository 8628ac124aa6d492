// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities;

public partial interface IDateTimeService
{
    System.Nullable<System.DateTime> DatabaseToUtcDateTime(object value);
    double GetCurrentServiceAndUtcTimeDifference();
    double GetDatabaseAndUtcTimeDifference();
    System.DateTime GetDatabaseDateTime();
    System.DateTime GetServiceDateTime();
    System.DateTime GetUtcDateTime();
    void Reset();
}

public partial interface IRegistryManager
{
    string GetAssetStateFromRegistry();
    bool IsSmartInstall();
    void WriteAssetStateToRegistry(string arg0);
}

public partial class ManagementScopeDisposer : System.IDisposable
{
    // a namespace of the asset's computer (its scope omsWMI; packet privacy, connect as WmiUtils.GetScope takes them) or a full path
    // (\\host\root\...), connected at once: a WMI failure to connect sets Error and ErrorCode
    public ManagementScopeDisposer(string arg0, object omsWMI, object options, bool arg3, bool arg4) : this(PrineMex.Utilities.Wmi.WmiUtils.GetScope(arg0, omsWMI, options, arg3, false), arg4) { }
    public ManagementScopeDisposer(object arg0, object options) : this(new System.Management.ManagementScope(arg0.ToString(), options as System.Management.ConnectionOptions), true) { }
    public ManagementScopeDisposer(object fullScopePath) : this(new System.Management.ManagementScope(fullScopePath.ToString()), true) { }
    public ManagementScopeDisposer(string arg0, object omsWMI, object options) : this(arg0, omsWMI, options, false, true) { }
    private ManagementScopeDisposer(System.Management.ManagementScope scope, bool connect)
    {
        Scope = scope;
        try { if (connect) scope.Connect(); }
        catch (System.Management.ManagementException e) { Error = true; ErrorCode = e.ErrorCode; }
    }
    public void Dispose() { }
    public bool Error { get; set; }
    public System.Management.ManagementStatus ErrorCode { get; set; }
    public System.Management.ManagementScope Scope { get; set; }
}

// the hDefKey values of the registry provider (StdRegProv)
public enum RegHive : uint { HKEY_CLASSES_ROOT = 0x80000000, HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002, HKEY_USERS = 0x80000003, HKEY_CURRENT_CONFIG = 0x80000005, HkeyLocalMachine = HKEY_LOCAL_MACHINE, HkeyUsers = HKEY_USERS, HKLM = HKEY_LOCAL_MACHINE, HkLocalMachine = HKEY_LOCAL_MACHINE }

public static partial class Utils
{
    // one T per row, each property read from the column of its name when the table has it
    public static global::System.Collections.Generic.List<T> DataTableToList<T>(System.Data.DataTable dataTable3) where T : new() =>
        dataTable3.Rows.Cast<System.Data.DataRow>().Select(row =>
        {
            var item = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => dataTable3.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value))
                property.SetValue(item, (Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType) is var type && type == typeof(object) ? row[property.Name]
                    : type.IsEnum ? (row[property.Name] is string name ? Enum.Parse(type, name, true) : Enum.ToObject(type, row[property.Name]))
                    : Convert.ChangeType(row[property.Name], type));
            return item;
        }).ToList();
    // the query's result when it ends within arg1 ms, else null (its failure is thrown to the caller)
    public static PrineMex.Win32.Winapi.WorkstationInfo DoWithTimeout(System.Func<PrineMex.Win32.Winapi.WorkstationInfo> arg0, int arg1) => System.Threading.Tasks.Task.Run(arg0) is var query && query.Wait(arg1) ? query.Result : null;
    public static T FixDbNull<T>(object arg0) => arg0 == null || arg0 == System.DBNull.Value ? default : arg0 is T t ? t : (T)System.Convert.ChangeType(arg0, System.Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    public static System.DateTime FixDbNullDateTime(object arg0) => FixDbNull<System.DateTime>(arg0);
    public static int FixDbNullInt(object arg0) => FixDbNullInt(arg0, 0);
    public static int FixDbNullInt(object value, int defaultValue) => value == null || value == System.DBNull.Value ? defaultValue : System.Convert.ToInt32(value);
    public static global::System.DateTime? FixDbNullNullableDateTime(object arg0) => FixDbNull<global::System.DateTime?>(arg0);
    // an OS code ("10.0.19045", "6.1.7601S") as major * 10 + minor (61 = Windows 7 / 2008 R2, 100 = Windows 10); 0 when it has none
    public static int GetWindowsVersion(object oScode) =>
        System.Text.RegularExpressions.Regex.Match(System.Convert.ToString(oScode) ?? "", @"^(\d+)\.(\d+)") is { Success: true } m ? int.Parse(m.Groups[1].Value) * 10 + int.Parse(m.Groups[2].Value) : 0;
    // a *Lock column: set and true (the web console locks a field against scans)
    public static bool Locked(object arg0) => arg0 != null && arg0 != System.DBNull.Value && System.Convert.ToBoolean(arg0);
    // a directory property's value: none, one T, or an array of them
    public static System.Collections.Generic.IEnumerable<T> ObjectToEnumerable<T>(object value) => value switch { null => [], T one => [one], System.Collections.IEnumerable many => many.Cast<T>(), _ => [(T)value] };
}

public enum ScanningErrorType { ThreadStatus, ActiveDirectoryError, General, IpScanning, lastLogonDomainCouldNotBeReached, LDAPFailureCredentials, LdapFetchFailed, NoAsset, None, PingOk, ScanningCompletionFailed, SecurityScanning, TimingException, WorkgroupScanError }

// Deployment configurations (TsysPackageSchedule: a package, its targets and its schedule in tsysDeploymentSchedules, or after a
// scan): ProcessDeploymentSchedules loads the enabled ones into the schedule and after-scan lists; CheckPackageSchedulesAsync puts
// a due schedule's package (or a just scanned asset's) on the run-now list, one copy per target asset this server scans;
// ProcessRunNowListAsync hands the run-now packages that are due with their asset to the deployer (PackageScheduleList).
public static partial class DeploymentScheduler
{
    public static void ProcessDeploymentSchedules(System.Data.IDbConnection connection, global::PrineMex.Utilities.Data.IDB instance, PrineMex.BL.IScanConfig scanConfig, PrineMex.Utilities.IDateTimeService dateTimeService, Miletra.Scanning.IAssetFactory assetFactory)
    {
        var queues = scanConfig.PackageDeploymentQueues;
        var now = dateTimeService.GetDatabaseDateTime();
        using var rows = instance.ExecuteDataset(connection, "SELECT ps.PackageScheduleID, ps.PackageID, p.PackageName, p.ShutdownOption, p.ShutdownTime, p.Timeout, ps.DeployAfterScan, ps.LinkType, ps.ReportQuery, ps.AssetGroupID, ps.RetryTime, ps.RunMode, ps.Visible, ps.Creator, s.ScheduleName, s.StartTime, s.ExecutionMode, s.[Interval], s.WeekDays, s.MonthDays FROM TsysPackageSchedule ps JOIN tsysPackages p ON p.PackageID = ps.PackageID LEFT JOIN tsysDeploymentSchedules s ON s.ScheduleID = ps.ScheduleID WHERE ps.Enabled = 1");
        foreach (System.Data.DataRow row in rows.Rows)
        {
            var package = new PrineMex.Domain.Deployment.DeploymentPackage
            {
                PackageScheduleID = row["PackageScheduleID"], PackageID = row["PackageID"], PackageName = Utils.FixDbNull<string>(row["PackageName"]), CommandDic = new(),
                ShutDown = Utils.FixDbNullInt(row["ShutdownOption"]), ShutDownTime = Utils.FixDbNullInt(row["ShutdownTime"]), Timeout = Utils.FixDbNullInt(row["Timeout"]),
                LinkType = Utils.FixDbNullInt(row["LinkType"]), ReportQuery = Utils.FixDbNull<string>(row["ReportQuery"]), AssetGroupID = Utils.FixDbNullInt(row["AssetGroupID"]),
                RetryTime = Utils.FixDbNullInt(row["RetryTime"]), ExecutionMode = (PrineMex.Deployment.ExecutionMode)Utils.FixDbNullInt(row["RunMode"]), IsVisible = row["Visible"], Executor = row["Creator"],
                ScheduleName = row["ScheduleName"], StartTime = Utils.FixDbNullDateTime(row["StartTime"]), ScheduleExecutionMode = Utils.FixDbNull<string>(row["ExecutionMode"]),
                Interval = Utils.FixDbNull<long>(row["Interval"]), WeekDays = Utils.FixDbNullInt(row["WeekDays"]), MonthDays = Utils.FixDbNullInt(row["MonthDays"])
            };
            if (System.Convert.ToBoolean(row["DeployAfterScan"]))
                lock (queues.DeploymentAfterScanListLock) queues.DeploymentAfterScanList.Add(package);
            else if ((package.NextExecution = NextExecution(package, now)) != System.DateTime.MaxValue)
                lock (queues.DeploymentScheduleListLock) queues.DeploymentScheduleList.Add(package);
        }
    }

    public static System.Threading.Tasks.Task CheckPackageSchedulesAsync(global::PrineMex.Utilities.Data.IDB db, global::PrineMex.BL.IScanConfig scanConfig, global::PrineMex.Utilities.IDateTimeService dateTimeService)
    {
        var queues = scanConfig.PackageDeploymentQueues;
        var now = dateTimeService.GetDatabaseDateTime();
        System.Collections.Generic.List<PrineMex.Domain.Deployment.DeploymentPackage> due, afterScan = new();
        lock (queues.DeploymentScheduleListLock) due = queues.DeploymentScheduleList.Where(e => e.NextExecution <= now).ToList();
        var scannedAssetIds = new System.Collections.Generic.List<int>();
        while (queues.AfterScanDeployQueue.TryDequeue(out var assetId)) scannedAssetIds.Add(int.Parse(assetId));
        if (scannedAssetIds.Count > 0) lock (queues.DeploymentAfterScanListLock) afterScan = queues.DeploymentAfterScanList.ToList();
        if (due.Count == 0 && afterScan.Count == 0) return System.Threading.Tasks.Task.CompletedTask;
        using var connection = db.NewDbConnection();
        db.OpenConn(connection);
        foreach (var schedule in due)
        {
            // a schedule with no later run leaves the list
            if ((schedule.NextExecution = NextExecution(schedule, now)) == System.DateTime.MaxValue)
                lock (queues.DeploymentScheduleListLock) queues.DeploymentScheduleList.Remove(schedule);
            QueueRunNow(queues, schedule, GetTargetAssetIds(db, connection, scanConfig, schedule), now);
        }
        foreach (var schedule in afterScan)
            QueueRunNow(queues, schedule, GetTargetAssetIds(db, connection, scanConfig, schedule).Intersect(scannedAssetIds), now);
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public static System.Threading.Tasks.Task ProcessRunNowListAsync(global::PrineMex.Utilities.Data.IDB db, global::PrineMex.BL.IScanConfig scanConfig, global::PrineMex.Utilities.IDateTimeService dateTimeService, global::Miletra.Scanning.IAssetFactory assetFactory)
    {
        var queues = scanConfig.PackageDeploymentQueues;
        var now = dateTimeService.GetDatabaseDateTime();
        System.Collections.Generic.List<PrineMex.Domain.Deployment.DeploymentPackage> due;
        lock (queues.DeploymentRunNowListLock)
        {
            due = queues.DeploymentRunNowList.Where(e => e.RetryDate <= now).ToList();
            queues.DeploymentRunNowList.RemoveAll(due.Contains);
        }
        if (due.Count == 0) return System.Threading.Tasks.Task.CompletedTask;
        using var connection = db.NewDbConnection();
        db.OpenConn(connection);
        foreach (var package in due)
        {
            var asset = assetFactory.Create();
            AssetRescanService.LoadAssetDetails(package.AssetID, asset, connection);
            asset.AssetIdNumeric = package.AssetID;
            package.ThisScanningAsset = asset;
            lock (queues.PackageScheduleListLock)
                if (!queues.PackageScheduleList.Contains(package)) queues.PackageScheduleList.Add(package);
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Deployment, PrineMex.Logging.LogLevel.Info, $"Deployment: package {package.PackageID} for asset {package.AssetID} ({asset.AssetName}) handed to the deployer");
        }
        return System.Threading.Tasks.Task.CompletedTask;
    }

    // one copy of the package per target asset, due now, unless that asset already waits for this configuration
    private static void QueueRunNow(PrineMex.Domain.Deployment.PackageDeploymentQueues queues, PrineMex.Domain.Deployment.DeploymentPackage schedule, System.Collections.Generic.IEnumerable<int> assetIds, System.DateTime now)
    {
        foreach (var assetId in assetIds)
        {
            lock (queues.DeploymentRunNowListLock)
            {
                if (queues.DeploymentRunNowList.Any(e => e.AssetID == assetId && Equals(e.PackageScheduleID, schedule.PackageScheduleID))) continue;
                queues.DeploymentRunNowList.Add(new PrineMex.Domain.Deployment.DeploymentPackage(schedule) { AssetID = assetId, RetryDate = now, Guid = System.Guid.NewGuid().ToString() });
            }
            PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Deployment, PrineMex.Logging.LogLevel.Info, $"Deployment schedule '{schedule.ScheduleName}': package {schedule.PackageID} queued for asset {assetId}");
        }
    }

    // the assets of the configuration's report (a view with AssetID), asset group or own asset list that this server scans
    private static System.Collections.Generic.List<int> GetTargetAssetIds(global::PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, global::PrineMex.BL.IScanConfig scanConfig, PrineMex.Domain.Deployment.DeploymentPackage schedule)
    {
        var targets = schedule.LinkType switch
        {
            0 => "SELECT AssetID FROM " + Sql.SqlUtils.QuoteName(schedule.ReportQuery),
            1 => "SELECT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @AssetGroupID",
            _ => "SELECT AssetID FROM tsysPackageScheduleAssets WHERE PackageScheduleID = @PackageScheduleID"
        };
        using var assets = db.ExecuteDataset(connection, "SELECT AssetID FROM tblAssets WHERE Scanserver = @Scanserver AND AssetID IN (" + targets + ")",
            db.NewDBParameter("@Scanserver", scanConfig.ThisServer), db.NewDBParameter("@AssetGroupID", schedule.AssetGroupID), db.NewDBParameter("@PackageScheduleID", schedule.PackageScheduleID));
        return assets.Rows.Cast<System.Data.DataRow>().Select(e => System.Convert.ToInt32(e["AssetID"])).ToList();
    }

    // the first run after 'after' (DateTime.MaxValue: none), as the web console's schedules describe it: Once at StartTime;
    // Interval from StartTime every Interval; Daily, Weekly (WeekDays bit n-1 = day n, Sunday 1) and Monthly (MonthDays bit
    // n-1 = day n of the month) at StartTime's time of day and, with an Interval, again every Interval until the day ends
    internal static System.DateTime NextExecution(PrineMex.Domain.Deployment.DeploymentPackage schedule, System.DateTime after)
    {
        if (schedule.ScheduleExecutionMode == "Interval" && schedule.Interval > 0 && after >= schedule.StartTime)
            return schedule.StartTime.AddTicks(((after - schedule.StartTime).Ticks / schedule.Interval + 1) * schedule.Interval);
        if (schedule.ScheduleExecutionMode is "Once" or "Interval")
            return schedule.StartTime > after ? schedule.StartTime : System.DateTime.MaxValue;
        var first = (after > schedule.StartTime ? after : schedule.StartTime).Date;
        for (var day = first; day <= first.AddDays(366); day = day.AddDays(1))
        {
            if (schedule.ScheduleExecutionMode == "Weekly" && (schedule.WeekDays >> (int)day.DayOfWeek & 1) == 0 || schedule.ScheduleExecutionMode == "Monthly" && (schedule.MonthDays >> (day.Day - 1) & 1) == 0)
                continue;
            for (var time = day + schedule.StartTime.TimeOfDay; time.Date == day; time = time.AddTicks(schedule.Interval))
            {
                if (time > after && time >= schedule.StartTime) return time;
                if (schedule.Interval <= 0) break;
            }
        }
        return System.DateTime.MaxValue;
    }
}
