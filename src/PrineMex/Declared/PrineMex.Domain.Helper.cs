// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Helper;

// tblState: the asset states and whether a rescan keeps an asset's state
public partial class AssetStateCache : TsysRowsCache<global::PrineMex.Domain.AssetState>
{
    public AssetStateCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.IAssetStateRepository arg1) : base("SELECT State, PreserveOnRescan FROM tblState", r => new global::PrineMex.Domain.AssetState { Id = System.Convert.ToInt32(r["State"]), PreserveOnRescan = System.Convert.ToBoolean(r["PreserveOnRescan"]) }) { }
    public global::System.Collections.Generic.List<global::PrineMex.Domain.AssetState> GetCachedItems() => GetData();
}

public partial class AzureAdScanningTarget
{
    public string Name { get; set; }
    public bool ScanIsRunning { get; set; }
}

public partial class AzureScanningTarget
{
}

public partial class CaseInsensitiveRelationsCache<T> : global::PrineMex.Domain.Helper.RelationsCache<string, T>
{
    protected CaseInsensitiveRelationsCache(string table, string keyColumn) : base(table, keyColumn, System.StringComparer.OrdinalIgnoreCase) { }
}

public partial class ChromeOsScanningTarget
{
    public string ErrorText { get; set; }
    public int Id { get; set; }
    public System.DateTime? LastScanned { get; set; }
    public bool ScanNow { get; set; }
    // flagged for an immediate scan from the web console; the job clears the flag after scanning
    public bool IsScanNow() => ScanNow;
}

public partial class ChromeOsScanningTargetCache : ScanningTargetCache<PrineMex.Domain.Helper.ChromeOsScanningTarget>
{
    public ChromeOsScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysChromeOsScanningTargets", r => new PrineMex.Domain.Helper.ChromeOsScanningTarget
    {
        Id = System.Convert.ToInt32(r["ScanningTargetId"]),
        ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
        LastScanned = PrineMex.Utilities.Utils.FixDbNull<System.DateTime?>(r["LastScanned"]),
        ErrorText = PrineMex.Utilities.Utils.FixDbNull<string>(r["ErrorText"]),
    }, arg2) { }
}

public partial class CleanupConfiguration
{
}

public partial class CleanupConfigurationCache : PrineMex.Domain.Helper.IConfigurationCache<PrineMex.Domain.Helper.CleanupConfiguration>
{
    // this server's cleanup step statuses: the run sets them, CleanupConfigurationManager saves them; a newer
    // tsysUpdate date (or ForceCacheRefresh) starts a fresh set
    private System.DateTime? loaded;
    public CleanupConfigurationCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Configuration.ICleanupConfigurationRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
    public PrineMex.Domain.Helper.CleanupConfiguration ThisServerCachedConfiguration { get; private set; } = new();
    public void RefreshCache(System.Nullable<System.DateTime> dtUpdate, System.Data.IDbConnection sqlConn)
    {
        if (loaded != null && dtUpdate <= loaded) return;
        ThisServerCachedConfiguration = new();
        loaded = dtUpdate;
    }
    public void ForceCacheRefresh() => loaded = null;
}

public partial class CloudConfigurationCache
{
    private System.DateTime? loadedUpdate;
    private bool loaded;
    public PrineMex.Utilities.Strings.CloudConfiguration Config { get; set; }

    // the installation's link with a cloud site (tsysCloudConfiguration), null when it is not linked; reloaded when its change time differs
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var dbContext = PrineMex.DiContainer.GetInstance<Miletra.EF.Toolkit.IDbContextFactory>().Create(conn);
        Config = PrineMex.DiContainer.GetInstance<PrineMex.IDL.Lec.ICloudConfigurationRepository>().GetCloudConfiguration(dbContext, string.Empty);
        loadedUpdate = lastChanged;
        loaded = true;
    }
}

public enum ConfigUpdateItem { AdSchedule, AsDomains, AssetStates, AsSites, CleanupConfiguration, CloudConfiguration, CloudEncryption, Credentials, DeploymentPackageSchedules, DeploymentWizardRunCaches, DomainControllers, DomainExcludes, DoNotScans, EventAlertsFilter, EventIgnore, HtblAgentOptions, HtblEmailAccounts, HtblEmailFilters, HtblEmailTemplates, IomtDeduplicationRules, IPExcludes, IPScanRanges, LdapConfigurations, License, MacBlacklist, ManufacturerTranslation, MetricsCloudSettings, ModelTranslation, ReportFooters, ScanningData, SerialTranslation, Servers, ServiceSettings, SystemSkuTranslation, TblAssetGroups, TsysAsOu, TsysAssetGroupScan, TsysAssetTypeExclude, TsysAsWorkgroups, TsysFiles, TsysIPLocations, TsysLogSchedule, TsysMailConfig, TsysOidLookup, TsysRegistry, TsysUpdateAwsTargets, TsysUpdateAzureAdTargets, TsysUpdateAzureTargets, TsysUpdateChromeOsTargets, TsysUpdateIntuneTargets, TsysUpdateIntuneTargetsV2, TsysUpdateOffice365Targets, TsysUpdateOffice365TargetsV2, TsysUpdatePerformanceCounterTargets, TsysUpdateSccmTargets, TsysWaitTime, UserSchedule, WarrantyApiKeyLastModificationDate }

public static partial class ErrorCode
{
    public static object OK { get; set; }
}

public partial class EventAlertDefinition
{
}

public partial class EventAlertFilter
{
}

public partial class FibonacciHeap<T1, T2> : PrineMex.Domain.Helper.IHeap<T1, T2>
{
    // entries in key order, the smallest key first (arg0: a comparer of the keys, or null for the default one)
    private readonly System.Collections.Generic.PriorityQueue<System.Collections.Generic.KeyValuePair<T1, T2>, T1> heap;
    public FibonacciHeap(object arg0, bool arg1) { heap = new(arg0 as System.Collections.Generic.IComparer<T1>); }
    public void Add(T1 key, T2 value) => heap.Enqueue(new(key, value), key);
    public System.Collections.Generic.KeyValuePair<T1, T2>? Peek() => heap.TryPeek(out var entry, out _) ? entry : null;
    public System.Collections.Generic.KeyValuePair<T1, T2>? Pop() => heap.TryDequeue(out var entry, out _) ? entry : null;
}

public partial class FileLogger
{
    public FileLogger(PrineMex.Logging.LogSection macBlacklist) { }
}

public partial interface IConfigurationCache<T>
{
    T ThisServerCachedConfiguration { get; }
    void RefreshCache(System.Nullable<System.DateTime> dtUpdate, System.Data.IDbConnection sqlConn);
}

public partial interface IHeap<T1, T2>
{
    void Add(T1 key, T2 value);
    System.Collections.Generic.KeyValuePair<T1, T2>? Peek();
    System.Collections.Generic.KeyValuePair<T1, T2>? Pop();
}

public partial class IntuneScanningTarget
{
}

public partial class IntuneScanningTargetCache : ScanningTargetCache<PrineMex.Domain.Helper.IntuneScanningTarget>
{
    public IntuneScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.IIntuneScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysIntuneScanningTargets", r => new PrineMex.Domain.Helper.IntuneScanningTarget(), arg2) { }
}

public partial class IntuneV2ScanningTarget
{
}

public partial class IntuneV2ScanningTargetCache : ScanningTargetCache<PrineMex.Domain.Helper.IntuneV2ScanningTarget>
{
    public IntuneV2ScanningTargetCache(PrineMex.IDL.Scanning.IIntuneV2ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) : base("tsysIntuneV2ScanningTargets", r => new PrineMex.Domain.Helper.IntuneV2ScanningTarget(), arg2) { }
}

public partial interface IScanningTargetCache<T>
{
    void Update(System.DateTime? dtUpdate, System.Data.IDbConnection conn);
}

public partial interface ITsysASServersCache
{
    PrineMex.IBL.DatabaseCache.ITsysASServersCachedRow ThisServer { get; set; }
    void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged);
}

public partial interface ITsysAssetTypeExcludeCachedRow
{
    object Id { get; set; }
}

public partial interface ITsysDomainExcludeCache
{
    bool Update(System.Data.IDbConnection conn, System.DateTime? lastChanged);
}

public partial interface ITsysDoNotScanCache
{
    bool Update(System.Data.IDbConnection conn, System.DateTime? lastChanged);
}

public partial interface ITsysIPExcludeCache
{
    bool Update(System.Data.IDbConnection conn, System.DateTime? lastChanged);
}

// tsysLdapConfigurations: the LDAP(S) configurations that target this scanning server
public partial class LdapConfigurationCache : TsysServerRowsCache<System.Data.DataRow>
{
    public LdapConfigurationCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Configuration.ILdapConfigurationRepository arg1, PrineMex.Config.ScanConfiguration arg2)
        : base(arg2, "SELECT c.* FROM tsysLdapConfigurations c JOIN tsysLdapConfigurationServers s ON s.LdapId = c.LdapId WHERE s.ServerName = @server", r => r) { }
}

public static partial class LecSettings
{
    public static double LecMultiregionConfigCooldownInMinutes { get; set; }
}

public partial class Office365ScanningTargetCache : ScanningTargetCache<System.Data.DataRow>
{
    public Office365ScanningTargetCache(PrineMex.IDL.Scanning.IOffice365ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) : base("tsysO365ScanningTargets", r => r, arg2) { }
}

public partial class Office365V2ScanningTargetCache : ScanningTargetCache<System.Data.DataRow>
{
    public Office365V2ScanningTargetCache(PrineMex.IDL.Scanning.IOffice365V2ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) : base("tsysO365V2ScanningTargets", r => r, arg2) { }
}

public partial class PackageStepCondition
{
    public int ConditionID { get; set; }
    public string Value { get; set; }
}


public partial class PerformanceCounterTarget
{
    public PrineMex.Domain.vCenter.AssetGroup AssetGroup { get; set; }
    public int Id { get; set; }
    public long? Metrics { get; set; }
    public string Name { get; set; }
    public System.Collections.Generic.ICollection<PrineMex.Domain.Helper.PerformanceCounterTargetAsset> PerformanceCounterTargetAssets { get; set; }
    public System.Collections.Generic.ICollection<PrineMex.IDL.PerformanceCounters.PerformanceCounterTargetScan> PerformanceCounterTargetScans { get; set; }
    public string ReportQuery { get; set; }
    public PrineMex.IDL.PerformanceCounters.TargetGroupType TargetGroupType { get; set; }
}

public partial class PerformanceCounterTargetAsset
{
    public PrineMex.Domain.Asset Asset { get; set; }
}

// The performance counter targets of all servers, each with its asset group, its assets and the scan row of every server
public partial class PerformanceCounterTargetsCache : ScanningTargetCache<PrineMex.Domain.Helper.PerformanceCounterTarget>
{
    public PerformanceCounterTargetsCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.IPerformanceCounterTargetRepository arg1) : base(
        "tsysPerformanceCounterTargets", r => new PrineMex.Domain.Helper.PerformanceCounterTarget
    {
        Id = System.Convert.ToInt32(r["PerformanceCounterTargetId"]),
        Name = (string)r["Name"],
        TargetGroupType = (PrineMex.IDL.PerformanceCounters.TargetGroupType)System.Convert.ToInt32(r["TargetGroupType"]),
        ReportQuery = PrineMex.Utilities.Utils.FixDbNull<string>(r["ReportQuery"]),
        Metrics = PrineMex.Utilities.Utils.FixDbNull<long?>(r["Metrics"]),
        Enabled = System.Convert.ToBoolean(r["Enabled"]),
        Interval = System.Convert.ToInt32(r["Interval"]),
        PerformanceCounterTargetScans = new System.Collections.Generic.List<PrineMex.IDL.PerformanceCounters.PerformanceCounterTargetScan>(),
        PerformanceCounterTargetAssets = new System.Collections.Generic.List<PrineMex.Domain.Helper.PerformanceCounterTargetAsset>(),
    }, null) { }

    public override void ForceUpdate(System.Data.IDbConnection conn)
    {
        if (conn == null) { ForceUpdate(); return; }
        base.ForceUpdate(conn);
        var targets = System.Linq.Enumerable.ToDictionary(CachedItems, t => t.Id);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using (var groups = db.ExecuteDataset(conn, "SELECT tsysPerformanceCounterTargets.PerformanceCounterTargetId, tblAssetGroups.AssetGroupID, tblAssetGroups.Dynamic FROM tsysPerformanceCounterTargets INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tsysPerformanceCounterTargets.AssetGroupId"))
            foreach (System.Data.DataRow r in groups.Rows)
                targets[System.Convert.ToInt32(r["PerformanceCounterTargetId"])].AssetGroup = new PrineMex.Domain.vCenter.AssetGroup { AssetGroupId = System.Convert.ToInt32(r["AssetGroupID"]), Dynamic = PrineMex.Utilities.Utils.FixDbNull<bool?>(r["Dynamic"]) };
        using (var scans = db.ExecuteDataset(conn, "SELECT PerformanceCounterTargetId, ScanServer, Lastscanned, ErrorText FROM tsysPerformanceCounterTargetScans"))
            foreach (System.Data.DataRow r in scans.Rows)
                if (targets.TryGetValue(System.Convert.ToInt32(r["PerformanceCounterTargetId"]), out var target))
                    target.PerformanceCounterTargetScans.Add(new PrineMex.IDL.PerformanceCounters.PerformanceCounterTargetScan { PerformanceCounterTargetId = target.Id, ScanServer = (string)r["ScanServer"], Lastscanned = PrineMex.Utilities.Utils.FixDbNull<System.DateTime?>(r["Lastscanned"]), ErrorText = PrineMex.Utilities.Utils.FixDbNull<string>(r["ErrorText"]) });
        using (var assets = db.ExecuteDataset(conn, "SELECT tsysPerformanceCounterTargetAssets.PerformanceCounterTargetId, tblAssets.AssetID, tblAssets.Scanserver, tblAssets.Assettype FROM tsysPerformanceCounterTargetAssets INNER JOIN tblAssets ON tblAssets.AssetID = tsysPerformanceCounterTargetAssets.AssetID"))
            foreach (System.Data.DataRow r in assets.Rows)
                if (targets.TryGetValue(System.Convert.ToInt32(r["PerformanceCounterTargetId"]), out var target))
                    target.PerformanceCounterTargetAssets.Add(new PrineMex.Domain.Helper.PerformanceCounterTargetAsset { Asset = new PrineMex.Domain.Asset { Id = System.Convert.ToInt32(r["AssetID"]), Scanserver = PrineMex.Utilities.Utils.FixDbNull<string>(r["Scanserver"]), Assettype = (PrineMex.Utilities.BaseClasses.AssetTypes)System.Convert.ToInt32(r["Assettype"]) } });
    }
}

public partial class RelationsCache<T1, T2>
{
    private readonly string table, keyColumn;
    private readonly System.Collections.Generic.IEqualityComparer<T1> comparer;
    private System.Collections.Generic.Dictionary<T1, System.Collections.Generic.List<T2>> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;
    protected RelationsCache(string table, string keyColumn, System.Collections.Generic.IEqualityComparer<T1> comparer = null) { this.table = table; this.keyColumn = keyColumn; this.comparer = comparer; data = new(comparer); }

    // a credential mapping table (key column, CredID, Priority), reloaded when its change time differs
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var rows = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, $"SELECT {keyColumn}, CredID FROM {table} ORDER BY Priority, CredID");
        data = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.GroupBy(System.Linq.Enumerable.Cast<System.Data.DataRow>(rows.Rows),
            r => (T1)System.Convert.ChangeType(r[keyColumn], typeof(T1)), r => (T2)System.Convert.ChangeType(r["CredID"], typeof(T2)), comparer),
            g => g.Key, g => System.Linq.Enumerable.ToList(g), comparer);
        loadedUpdate = lastChanged;
        loaded = true;
    }

    // the CredIDs mapped to a key, in priority order
    public System.Collections.Generic.List<T2> GetData(T1 key) => key != null && data.TryGetValue(key, out var ids) ? ids : new();
}

public partial class SccmScanningTarget
{
}

public partial class SccmScanningTargetCache : ScanningTargetCache<PrineMex.Domain.Helper.SccmScanningTarget>
{
    public SccmScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.ISccmScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysSccmScanningTargets", r => new PrineMex.Domain.Helper.SccmScanningTarget(), arg2) { }
}

// tsysAdsiSchedule: the computers and AD paths this scanning server scans on a schedule
public partial class TsysAdsiScheduleCache : TsysServerRowsCache<global::PrineMex.BL.Utilities.TsysAdsiScheduleCachedRow>
{
    public TsysAdsiScheduleCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysAdsiSchedule WHERE ServerName = @server", global::PrineMex.BL.Utilities.TsysAdsiScheduleCachedRow.From) { }
}

public partial class TsysAirWatchScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysAirWatchScanningTargetCredentialCache() : base("tsysAirWatchScanningTargetCredentials", "ScanningTargetId") { }
}

// tsysASDomains: the AD domains this scanning server scans actively (ActiveScanner)
public partial class TsysAsDomainsCache : TsysServerRowsCache<TsysAsDomainsCachedRow>
{
    public TsysAsDomainsCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysASDomains WHERE ServerName = @server", r => new TsysAsDomainsCachedRow
    {
        AsDomainId = System.Convert.ToInt32(r["AsDomainId"]),
        Id = (string)r["DomainName"],
        NetBiosName = (string)r["NetbiosName"],
        Enabled = System.Convert.ToBoolean(r["Enabled"]),
        LastScanned = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastScanned"]),
        ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
        IntervalInSeconds = System.Convert.ToInt32(r["IntervalInSeconds"]),
        MinRescanTimeInSeconds = System.Convert.ToInt32(r["MinRescanTimeInSeconds"]),
        MaxRescanTimeInSeconds = System.Convert.ToInt32(r["MaxRescanTimeInSeconds"]),
    }) { }
}

public partial class TsysAsDomainsCachedRow
{
    public int AsDomainId { get; set; }
    public string Id { get; set; }
    public string NetBiosName { get; set; }
    public bool Enabled { get; set; }
    public System.DateTime? LastScanned { get; set; }
    public bool ScanNow { get; set; }
    public int IntervalInSeconds { get; set; }
    public int MinRescanTimeInSeconds { get; set; }
    public int MaxRescanTimeInSeconds { get; set; }
}

// tsysASOU: the OU filters of an actively scanned domain (tsysASDomains) of this scanning server, one OU per row
public partial class TsysAsOUCache : TsysServerRowsCache<TsysAsOUCachedRow>
{
    public TsysAsOUCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT o.AsDomainId, o.OU FROM tsysASOU o JOIN tsysASDomains d ON d.AsDomainId = o.AsDomainId WHERE d.ServerName = @server",
        r => new TsysAsOUCachedRow { Id = System.Convert.ToInt32(r["AsDomainId"]), Relations = [(string)r["OU"]] }) { }
}

public partial class TsysAsOUCachedRow
{
    public int Id { get; set; }
    public System.Collections.Generic.List<string> Relations { get; set; }
}

public partial class TsysASServersCache : PrineMex.Domain.Helper.ITsysASServersCache
{
    private readonly PrineMex.Config.ScanConfiguration scanConfig;
    public TsysASServersCache(PrineMex.Config.ScanConfiguration arg0) { scanConfig = arg0; }
    public PrineMex.IBL.DatabaseCache.ITsysASServersCachedRow ThisServer { get; set; }
    public void Update(System.Data.IDbConnection conn) => Update(conn, null);

    // this server's row of tsysASServers (none when the server is not registered yet)
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        using var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysASServers WHERE ServerName = @name", PrineMex.DL.Infrastructure.DB.Instance.NewDBParameter("@name", scanConfig.ThisServer));
        ThisServer = table.Rows.Count == 0 ? null : TsysASServersCachedRow.From(table.Rows[0]);
    }
}

/// <summary>A row of tsysASServers: each property is read from the column of its name, when the table has it.</summary>
public partial class TsysASServersCachedRow : PrineMex.IBL.DatabaseCache.ITsysASServersCachedRow
{
    internal static TsysASServersCachedRow From(System.Data.DataRow row)
    {
        var server = new TsysASServersCachedRow();
        foreach (var property in typeof(TsysASServersCachedRow).GetProperties())
        {
            if (!row.Table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value) continue;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(server, type.IsEnum ? Enum.ToObject(type, row[property.Name]) : Convert.ChangeType(row[property.Name], type));
        }
        // the table stores the proxy password's key hash as ProxyPasswordKeyHash (ScanConfiguration writes it so)
        if (row.Table.Columns.Contains("ProxyPasswordKeyHash") && row["ProxyPasswordKeyHash"] != DBNull.Value)
            server.ProxyPasswordEncryptionKeyHash = Convert.ToInt32(row["ProxyPasswordKeyHash"]);
        // ERSPAN comes in GRE: the console's asset radar page stores its "Support GRE" switch as SupportGre
        if (row.Table.Columns.Contains("SupportGre") && row["SupportGre"] != DBNull.Value)
            server.SupportErspan = Convert.ToBoolean(row["SupportGre"]);
        return server;
    }

    public bool DelAssetRadarComp { get; set; }
    public bool DelAssetRadarCompUnknownOnly { get; set; }
    public int DelAssetRadarCompUnknownOnlyDays { get; set; }
    public int DelAssetRadarDays { get; set; }
    public bool DELCOMP { get; set; }
    public int DELCOMPDAYS { get; set; }
    public bool DELHIST { get; set; }
    public int DELHISTDAYS { get; set; }
    public bool NonActiveAssetRadarComp { get; set; }
    public int NonActiveAssetRadarCompDays { get; set; }
    public bool NonActiveAssetRadarCompUnknownOnly { get; set; }
    public int NonActiveAssetRadarCompUnknownOnlyDays { get; set; }
    public bool REFRADUSERS { get; set; }
    public bool RefreshAzureAdUserDetails { get; set; }
    public bool RemoveDisabledAzureAdDevices { get; set; }
    public bool RemoveDisabledAzureAdUsers { get; set; }
    public bool RemoveNotFoundAdGroups { get; set; }
    public bool RemoveNotFoundAzureAdDevices { get; set; }
    public bool RemoveNotFoundAzureAdGroups { get; set; }
    public bool RemoveNotFoundAzureAdUsers { get; set; }
    public bool RMADUSER { get; set; }
    public bool RMDIUSER { get; set; }
    public bool SADDCOMP { get; set; }
    public bool SADDUSER { get; set; }
    public int ScanHistoryDays { get; set; }
    public bool ScanLastLogon { get; set; }
    public bool ScanSecurityGroups { get; set; }
    public bool SetDisabledAzureAdDevicesToNonActive { get; set; }
    public bool SetNotFoundAzureAdDevicesToNonActive { get; set; }
    public bool SkipCrossDomainADRelations { get; set; }
    public bool SkipUnknownDomainADRelations { get; set; }
    public bool AllowLsPushConfigDownload { get; set; }
    public bool ClearQueue { get; set; }
    public int DelAssetRadarLogDays { get; set; }
    public int DelConfigurationLogDays { get; set; }
    public int DELDEPLOYMENTLOGDAYS { get; set; }
    public int DELEVENTDAYS { get; set; }
    public int DelHyperVLogsDays { get; set; }
    public int DelLapsDays { get; set; }
    public int DelLoginLogDays { get; set; }
    public int DELLOGONINFO { get; set; }
    public int DelPerformanceCounterDays { get; set; }
    public bool DELSCCMCOMP { get; set; }
    public int DelSccmDataDays { get; set; }
    public int DELSYSLOGDAYS { get; set; }
    public int DELUptimeDays { get; set; }
    public int DelWindowsClusterLogsDays { get; set; }
    public bool DoFallbackScanning { get; set; }
    public bool EnableAssetRecognition { get; set; }
    public bool EnableProxy { get; set; }
    public bool EnableProxyAuth { get; set; }
    public bool enableWarrantyScanning { get; set; }
    public bool EVfailure { get; set; }
    public bool EVinfo { get; set; }
    public bool EVsuccess { get; set; }
    public bool EVwarning { get; set; }
    public bool IgnoreNonWindowsForComputerPaths { get; set; }
    public bool IomtCleanup { get; set; }
    public int IomtCleanupDays { get; set; }
    public bool MAKEACTIVE { get; set; }
    public bool MAKEACTIVEINDIRECT { get; set; }
    public bool NAADCOMP { get; set; }
    public bool NACOMP { get; set; }
    public int NACOMPDAYS { get; set; }
    public bool NADICOMP { get; set; }
    public string ProxyDomain { get; set; }
    public string ProxyLogin { get; set; }
    public string ProxyName { get; set; }
    public string ProxyPassword { get; set; }
    public int? ProxyPasswordEncryptionKeyHash { get; set; }
    public int ProxyPort { get; set; }
    public int ProxyTimeout { get; set; }
    public bool REFRADCOMP { get; set; }
    public bool renamedComputerDetection { get; set; }
    public bool RenamedComputerDetectionWithoutMac { get; set; }
    public bool RMADCOMP { get; set; }
    public bool RMDICOMP { get; set; }
    public int UniTableCleanupDays { get; set; }
    public bool SupportDhcpRelay { get; set; }
    public bool SupportErspan { get; set; }
    public bool SupportUdpTunnel { get; set; }
    public global::PrineMex.Domain.Enums.ScannedBy? SetLastSeenForIndirectScans { get; set; }
}

// tsysAssetGroupScan: the enabled asset group, asset type and report targets of this scanning server
public partial class TsysAssetGroupScanCache : TsysServerRowsCache<PrineMex.IBL.Helper.TsysAssetGroupScanCachedRow>
{
    public TsysAssetGroupScanCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysAssetGroupScan WHERE ServerName = @server AND Enabled = 1", PrineMex.IBL.Helper.TsysAssetGroupScanCachedRow.From) { }
}

public partial class TsysAssetTypeExcludeCache : PrineMex.IBL.DatabaseCache.ITsysAssetTypeExcludeCache
{
    private System.Collections.Generic.Dictionary<int, ITsysAssetTypeExcludeCachedRow> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;
    public TsysAssetTypeExcludeCache(PrineMex.Config.ScanConfiguration arg0) { }

    // tsysAssetTypeExclude: the asset types not to save, reloaded when its change time differs
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT DISTINCT AssetType FROM tsysAssetTypeExclude");
        data = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Cast<System.Data.DataRow>(table.Rows), r => System.Convert.ToInt32(r["AssetType"]), r => (ITsysAssetTypeExcludeCachedRow)new TsysAssetTypeExcludeCachedRow { Id = System.Convert.ToInt32(r["AssetType"]) });
        loadedUpdate = lastChanged;
        loaded = true;
    }

    // the exclusion of an asset type, null when the type is not excluded
    public ITsysAssetTypeExcludeCachedRow GetData(int assetType) => data.GetValueOrDefault(assetType);
}

public partial class TsysAssetTypeExcludeCachedRow : ITsysAssetTypeExcludeCachedRow
{
    public object Id { get; set; }
}

// tsysASSites: the AD sites an actively scanned domain (tsysASDomains) of this scanning server is limited to, by its NetBIOS name
public partial class TsysAsSitesCache : TsysServerRowsCache<(string Domain, string Site)>
{
    public TsysAsSitesCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT d.NetbiosName, s.Sitename FROM tsysASSites s JOIN tsysASDomains d ON d.AsDomainId = s.AsDomainId WHERE d.ServerName = @server", r => ((string)r["NetbiosName"], (string)r["Sitename"])) { }
}

public partial class TsysAsSitesCachedRow
{
    public global::System.Collections.Generic.List<string> Relations { get; set; }
}

// tsysASWorkgroups: the workgroups this scanning server scans
public partial class TsysAsWorkgroupsCache : TsysServerRowsCache<TsysAsWorkgroupsCachedRow>
{
    public TsysAsWorkgroupsCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT Workgroup, LastScanned, ScanNow FROM tsysASWorkgroups WHERE ServerName = @server", r => new TsysAsWorkgroupsCachedRow
    {
        Id = (string)r["Workgroup"],
        LastScanned = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastScanned"]),
        ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
    }) { }
}

public partial class TsysAsWorkgroupsCachedRow
{
    public string Id { get; set; }
    public System.DateTime? LastScanned { get; set; }
    public bool ScanNow { get; set; }
}

public partial class TsysAwsScanningRegionCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysAwsScanningRegionCredentialCache() : base("tsysAwsScanningRegionCredentials", "ScanningRegionId") { }
}

public partial class TsysAzureAdScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysAzureAdScanningTargetCredentialCache() : base("tsysAzureAdScanningTargetCredentials", "ScanningTargetId") { }
}

public partial class TsysAzureScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysAzureScanningTargetCredentialCache() : base("tsysAzureScanningTargetCredentials", "ScanningTargetId") { }
}

public partial class TsysChromeOsScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysChromeOsScanningTargetCredentialCache() : base("tsysChromeOsScanningTargetCredentials", "ScanningTargetId") { }
}

public partial class TsysCredentialsCache
{
    private System.Collections.Generic.Dictionary<int, System.Data.DataRow> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;
    public TsysCredentialsCache(PrineMex.Config.ScanConfiguration arg0) { }

    // tsysCredentials: the scanning credentials the web console stores, reloaded when its change time differs
    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysCredentials");
        data = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Cast<System.Data.DataRow>(table.Rows), r => System.Convert.ToInt32(r["CredID"]));
        loadedUpdate = lastChanged;
        loaded = true;
    }

    public global::PrineMex.Utilities.Credentials.ICredential GetData(int credId) => data.TryGetValue(credId, out var r) ? new global::PrineMex.Utilities.Credentials.Credential(r) : null;
}

// tsysDomainControllers: the preferred domain controller of a domain (by NetBIOS name) for this scanning server
public partial class TsysDomainControllersCache : TsysServerRowsCache<global::PrineMex.Utilities.DateSources.TsysDomainControllersCachedRow>
{
    public TsysDomainControllersCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT DomainNetbios, DomainControllerDns FROM tsysDomainControllers WHERE ServerName = @server", r => new global::PrineMex.Utilities.DateSources.TsysDomainControllersCachedRow { DomainNetbios = (string)r["DomainNetbios"], DomainControllerDns = (string)r["DomainControllerDns"] }) { }
}

public partial class TsysDomainCredentialsCache : global::PrineMex.Domain.Helper.CaseInsensitiveRelationsCache<int>
{
    public TsysDomainCredentialsCache() : base("tsysDomainCredentials", "Domain") { }
}

// tsysDomainExclude: the domains this scanning server does not scan
public partial class TsysDomainExcludeCache : TsysServerRowsCache<Miletra.PassiveScanning.Domain.ITsysDomainExcludeCachedRow>, PrineMex.Domain.Helper.ITsysDomainExcludeCache
{
    public TsysDomainExcludeCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT DomainName FROM tsysDomainExclude WHERE ServerName = @server", r => new TsysDomainExcludeCachedRow { Id = (string)r["DomainName"] }) { }
    public Miletra.PassiveScanning.Domain.ITsysDomainExcludeCachedRow GetData(string domain) => System.Linq.Enumerable.FirstOrDefault(GetData(), x => string.Equals(x.Id, domain, System.StringComparison.OrdinalIgnoreCase));
}

public partial class TsysDomainExcludeCachedRow : Miletra.PassiveScanning.Domain.ITsysDomainExcludeCachedRow
{
    public string Id { get; set; }
}

// TsysDonotscan: the asset names this scanning server does not scan; a '*' at the start and/or end of a name is a wildcard
public partial class TsysDoNotScanCache : TsysServerRowsCache<PrineMex.Domain.WmiScanning.ITsysDoNotScanCachedRow>, PrineMex.Domain.Helper.ITsysDoNotScanCache
{
    public TsysDoNotScanCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT AssetName FROM TsysDonotscan WHERE ServerName = @server", r => new TsysDoNotScanCachedRow((string)r["AssetName"])) { }
}

public partial class TsysDoNotScanCachedRow : PrineMex.Domain.WmiScanning.ITsysDoNotScanCachedRow
{
    public TsysDoNotScanCachedRow(string assetName)
    {
        Id = WildCard = assetName;
        WildCardTypeAsEnum = assetName.Length > 1 && assetName.StartsWith('*') && assetName.EndsWith('*') ? PrineMex.Domain.WmiScanning.WildCardTypes.WildCardEndAndStart
            : assetName.EndsWith('*') ? PrineMex.Domain.WmiScanning.WildCardTypes.WildCardStart
            : assetName.StartsWith('*') ? PrineMex.Domain.WmiScanning.WildCardTypes.WildCardEnd : PrineMex.Domain.WmiScanning.WildCardTypes.None;
    }
    public string Id { get; set; }
    public string WildCard { get; set; }
    public PrineMex.Domain.WmiScanning.WildCardTypes WildCardTypeAsEnum { get; set; }

    public bool IsMatch(string assetName) => WildCardTypeAsEnum switch
    {
        PrineMex.Domain.WmiScanning.WildCardTypes.WildCardStart => assetName.StartsWith(WildCard.TrimEnd('*'), System.StringComparison.InvariantCultureIgnoreCase),
        PrineMex.Domain.WmiScanning.WildCardTypes.WildCardEnd => assetName.EndsWith(WildCard.TrimStart('*'), System.StringComparison.InvariantCultureIgnoreCase),
        PrineMex.Domain.WmiScanning.WildCardTypes.WildCardEndAndStart => assetName.Contains(WildCard.Trim('*'), System.StringComparison.InvariantCultureIgnoreCase),
        _ => string.Equals(assetName, WildCard, System.StringComparison.InvariantCultureIgnoreCase),
    };
}

// The rows of one config table that belong to this scanning server (@server in sql), reloaded when the table's change time in tsysupdate differs
public abstract class TsysServerRowsCache<T>(PrineMex.Config.ScanConfiguration scanConfig, string sql, System.Func<System.Data.DataRow, T> map)
    : TsysRowsCache<T>(sql, map, () => [PrineMex.DL.Infrastructure.DB.Instance.NewDBParameter("@server", scanConfig.ThisServer)]);

// tsysEventAlerts: the event log alerts and who gets their mails
public partial class TsysEventAlertsCache() : TsysRowsCache<TsysEventAlertsCachedRow>("SELECT AlertID, Alertname, Recipients FROM tsysEventAlerts", r => new TsysEventAlertsCachedRow
{
    Id = System.Convert.ToInt32(r["AlertID"]),
    AlertName = (string)r["Alertname"],
    Recipients = PrineMex.Utilities.Utils.FixDbNull<string>(r["Recipients"]),
})
{
}

public partial class TsysEventAlertsCachedRow
{
    public int Id { get; set; }
    public string AlertName { get; set; }
    public string Recipients { get; set; }
}

// tsysEventfilter: the conditions of an alert (Compare: the event field, Operator: how Comparevalue is compared)
public partial class TsysEventfilterCache() : TsysRowsCache<TsysEventfilterCachedRow>("SELECT AlertID, Compare, Operator, Comparevalue FROM tsysEventfilter", r => new TsysEventfilterCachedRow
{
    AlertID = System.Convert.ToInt32(r["AlertID"]),
    Compare = System.Convert.ToInt32(r["Compare"]),
    Operator = System.Convert.ToInt32(r["Operator"]),
    CompareValue = PrineMex.Utilities.Utils.FixDbNull<string>(r["Comparevalue"]),
})
{
}

public partial class TsysEventfilterCachedRow
{
    public int AlertID { get; set; }
    public object Compare { get; set; }
    public string CompareValue { get; set; }
    public int Operator { get; set; }
}

// tsysEventIgnore: event log sources (and event codes, 0 for all) not scanned
public partial class TsysEventIgnoreCache() : TsysRowsCache<TsysEventIgnoreCachedRow>("SELECT SourceName, EventCode FROM tsysEventIgnore", r => new TsysEventIgnoreCachedRow
{
    SourceName = (string)r["SourceName"],
    EventCode = System.Convert.ToInt32(r["EventCode"]),
})
{
}

public partial class TsysEventIgnoreCachedRow
{
    public string SourceName { get; set; }
    public int EventCode { get; set; }
}

// tsysFiles: the enabled files whose version is scanned
public partial class TsysFilesCache() : TsysRowsCache<PrineMex.Utilities.Wmi.TsysFilesCachedRow>("SELECT Filename FROM tsysFiles WHERE Enabled = 1", r => new PrineMex.Utilities.Wmi.TsysFilesCachedRow { Path = (string)r["Filename"] })
{
}

public partial class TsysIntuneScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysIntuneScanningTargetCredentialCache() : base("tsysIntuneScanningTargetCredentials", "ScanningTargetId") { }
}

public partial class TsysIntuneV2ScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysIntuneV2ScanningTargetCredentialCache() : base("tsysIntuneV2ScanningTargetCredentials", "ScanningTargetId") { }
}

// tsysIPExclude: the IP addresses and ranges ("192.168.1.1-192.168.1.25", web console scanning exclusions) this scanning server does not scan
public partial class TsysIPExcludeCache : TsysServerRowsCache<PrineMex.Domain.WmiScanning.ITsysIPExcludeCachedRow>, PrineMex.Domain.Helper.ITsysIPExcludeCache
{
    public TsysIPExcludeCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT IPAddress FROM tsysIPExclude WHERE ServerName = @server", r => new TsysIPExcludeCachedRow((string)r["IPAddress"])) { }
}

public partial class TsysIPExcludeCachedRow : PrineMex.Domain.WmiScanning.ITsysIPExcludeCachedRow
{
    public TsysIPExcludeCachedRow(string ipAddress)
    {
        Id = IPAddress = ipAddress;
        var range = ipAddress.Split('-', 2, System.StringSplitOptions.TrimEntries);
        IPFROM = new PrineMex.Domain.WmiScanning.ComparableIpAddress(System.Net.IPAddress.Parse(range[0]));
        IPUNTIL = new PrineMex.Domain.WmiScanning.ComparableIpAddress(System.Net.IPAddress.Parse(range[^1]));
    }
    public string Id { get; set; }
    public string IPAddress { get; set; }
    public PrineMex.Domain.WmiScanning.IIpAddress IPFROM { get; set; }
    public PrineMex.Domain.WmiScanning.IIpAddress IPUNTIL { get; set; }

    // both ends inclusive
    public bool InRange(string ipAddress) => System.Net.IPAddress.TryParse(ipAddress, out var ip)
        && IPFROM.CompareTo(new PrineMex.Domain.WmiScanning.ComparableIpAddress(ip)) <= 0 && IPUNTIL.CompareTo(new PrineMex.Domain.WmiScanning.ComparableIpAddress(ip)) >= 0;
}

public partial class TsysIPRangeCredentialsCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysIPRangeCredentialsCache() : base("tsysIPRangeCredentials", "IprangeID") { }
}

// tsysLogSchedule: this server's event log scans of a computer (ScanType 1) or an AD path (2), every IntervalMinutes
public partial class TsysLogScheduleCache : TsysServerRowsCache<global::PrineMex.BL.ActiveDirectory.TsysLogScheduleCachedRow>
{
    public TsysLogScheduleCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysLogSchedule WHERE ServerName = @server", r => new global::PrineMex.BL.ActiveDirectory.TsysLogScheduleCachedRow
    {
        Id = System.Convert.ToInt32(r["ScheduleID"]), NetbiosDomain = (string)r["NetbiosDomain"], ScanTarget = (string)r["ScanTarget"],
        ScanType = System.Convert.ToInt32(r["ScanType"]), Interval = System.TimeSpan.FromMinutes(System.Convert.ToInt32(r["IntervalMinutes"])),
        LastScanned = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastScanned"]), ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
    }) { }
}

// tsysMailConfig: the mail settings
public partial class TsysMailConfigCache : TsysRowsCache<TsysMailConfigCachedRow>
{
    public TsysMailConfigCache(PrineMex.Config.ScanConfiguration arg0) : base("SELECT ConfigID, SendEventAlerts FROM tsysMailConfig", r => new TsysMailConfigCachedRow
    {
        Id = System.Convert.ToInt32(r["ConfigID"]),
        SendEventAlerts = PrineMex.Utilities.Utils.FixDbNull<bool?>(r["SendEventAlerts"]),
    }) { }
}

public partial class TsysMailConfigCachedRow
{
    public int Id { get; set; }
    public bool? SendEventAlerts { get; set; }
}

public partial class TsysManufacturerTranslationCache : TsysTranslationCache
{
    public TsysManufacturerTranslationCache() : base("tsysManufacturerTranslation") { }
}

public partial class TsysModelTranslationCache : TsysTranslationCache
{
    public TsysModelTranslationCache() : base("tsysModelTranslation") { }
}

// A translation table (tsysManufacturerTranslation, tsysModelTranslation, tsysSerialTranslation, tsysSystemSkuTranslation):
// the value matching Regex becomes Name; rows in ID order (the first match wins)
public abstract class TsysTranslationCache(string table) : TsysRowsCache<TsysTranslationCachedRow>("SELECT Regex, Name FROM " + table + " ORDER BY ID", r => new TsysTranslationCachedRow
{
    Regex = (string)r["Regex"],
    Name = (string)r["Name"],
    CompiledRegex = new System.Text.RegularExpressions.Regex((string)r["Regex"], System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled, System.TimeSpan.FromMilliseconds(200)),
});

// The rows of one config table (sql) as mapped objects, reloaded when the table's change time in tsysupdate differs
public abstract class TsysRowsCache<T>(string sql, System.Func<System.Data.DataRow, T> map, System.Func<System.Data.IDbDataParameter[]> parameters = null)
{
    private System.Collections.Generic.List<T> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;

    public System.Collections.Generic.List<T> GetData() => data;

    // true when the rows were reloaded
    public bool Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return false;
        using var rows = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, sql, parameters?.Invoke() ?? []);
        data = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(rows.Rows), map));
        loadedUpdate = lastChanged;
        loaded = true;
        return true;
    }
}

public partial class TsysTranslationCachedRow
{
    public string Regex { get; set; }
    public string Name { get; set; }
    public System.Text.RegularExpressions.Regex CompiledRegex { get; set; }
}

public partial class TsysO365ScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysO365ScanningTargetCredentialCache() : base("tsysO365ScanningTargetCredentials", "ScanningTargetId") { }
}

public partial class TsysO365V2ScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysO365V2ScanningTargetCredentialCache() : base("tsysO365V2ScanningTargetCredentials", "ScanningTargetId") { }
}

// tsysOidLookup: the asset type of a device by its SNMP sysObjectID
public partial class TsysOidLookupCache
{
    private System.Collections.Generic.Dictionary<string, PrineMex.BL.MacAddress.TsysOidLookupCachedRow> data = new();
    private System.DateTime? loadedUpdate;
    private bool loaded;

    public void Update(System.Data.IDbConnection conn, System.DateTime? lastChanged)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT OID, ItemType FROM tsysOidLookup");
        data = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Cast<System.Data.DataRow>(table.Rows), r => (string)r["OID"], r => new PrineMex.BL.MacAddress.TsysOidLookupCachedRow { ItemType = (PrineMex.Utilities.BaseClasses.AssetTypes)System.Convert.ToInt32(r["ItemType"]) });
        loadedUpdate = lastChanged;
        loaded = true;
    }
}

// tsysRegistry: the enabled registry values scanned on Windows assets
public partial class TsysRegistryCache() : TsysRowsCache<PrineMex.BL.Helper.TsysRegistryCachedRow>("SELECT Rootkey, Regpath, Regvalue FROM tsysRegistry WHERE Enabled = 1", r => new PrineMex.BL.Helper.TsysRegistryCachedRow
{
    RootKey = (string)r["Rootkey"],
    Path = (string)r["Regpath"],
    Value = (string)r["Regvalue"],
})
{
}

public partial class TsysSccmScanningTargetCredentialCache : global::PrineMex.Domain.Helper.RelationsCache<int, int>
{
    public TsysSccmScanningTargetCredentialCache() : base("tsysSccmScanningTargetCredentials", "ScanningTargetId") { }
}

// tsysserials: the enabled registry locations of software serials
public partial class TsysSerialsCache() : TsysRowsCache<PrineMex.Domain.MsStore.TsysSerialsCachedRow>("SELECT Product, Regkey, Value, SerialID, Variations FROM tsysserials WHERE Enabled = 1", r => new PrineMex.Domain.MsStore.TsysSerialsCachedRow
{
    Id = (string)r["Product"],
    RegKey = (string)r["Regkey"],
    Value = (string)r["Value"],
    SerialID = System.Convert.ToInt32(r["SerialID"]),
    Variations = System.Convert.ToBoolean(r["Variations"]),
})
{
}

public partial class TsysSerialTranslationCache : TsysTranslationCache
{
    public TsysSerialTranslationCache() : base("tsysSerialTranslation") { }
}

public partial class TsysSystemSkuTranslationCache : TsysTranslationCache
{
    public TsysSystemSkuTranslationCache() : base("tsysSystemSkuTranslation") { }
}

public partial class TsysUniqueIPCredentialsCache : global::PrineMex.Domain.Helper.CaseInsensitiveRelationsCache<int>
{
    public TsysUniqueIPCredentialsCache() : base("tsysUniqueIpCredentials", "IpAddress") { }
}

public partial class TsysUniqueWindowsCredentialsCache : global::PrineMex.Domain.Helper.CaseInsensitiveRelationsCache<int>
{
    public TsysUniqueWindowsCredentialsCache() : base("tsysUniqueWindowsCredentials", "AssetUnique") { }
}

// tsysUserSchedule: the enabled AD user/group paths this scanning server scans on weekdays
public partial class TsysUserScheduleCache : TsysServerRowsCache<TsysUserScheduleCachedRow>
{
    public TsysUserScheduleCache(PrineMex.Config.ScanConfiguration arg0) : base(arg0, "SELECT * FROM tsysUserSchedule WHERE ServerName = @server AND Enabled = 1", TsysUserScheduleCachedRow.From) { }
}

public partial class TsysUserScheduleCachedRow
{
    internal static TsysUserScheduleCachedRow From(System.Data.DataRow r)
    {
        var row = new TsysUserScheduleCachedRow
        {
            Id = System.Convert.ToInt32(r["ScheduleID"]), NetbiosDomain = (string)r["NetbiosDomain"], ScanTarget = (string)r["ScanTarget"],
            ScanNow = System.Convert.ToBoolean(r["ScanNow"]), LastScan = PrineMex.Utilities.Utils.FixDbNullNullableDateTime(r["LastScanned"]),
        };
        // Day1 (Monday) .. Day7 (Sunday), as in tsysAdsiSchedule; the time of day of each DayNtime
        for (int day = 1; day <= 7; day++)
            row.schedule[day % 7] = System.Convert.ToBoolean(r["Day" + day]) && r["Day" + day + "time"] is System.DateTime time ? time.TimeOfDay : null;
        return row;
    }

    private readonly System.TimeSpan?[] schedule = new System.TimeSpan?[7];
    public int Id { get; set; }
    public System.DateTime? LastScan { get; set; }
    public string NetbiosDomain { get; set; }
    public bool ScanNow { get; set; }
    public string ScanTarget { get; set; }
    public System.TimeSpan? GetSchedule(System.DayOfWeek day) => schedule[(int)day];
}

// tsysWaittime: the scan interval and mode of each scanned item
public partial class TsysWaitTimeCache() : TsysRowsCache<PrineMex.Domain.ScannedItemInterval>("SELECT CFGCode, CFGname, Waitdays, Mode, Trackchanges FROM tsysWaittime", r => new PrineMex.Domain.ScannedItemInterval
{
    Id = System.Convert.ToInt32(r["CFGCode"]),
    Name = (string)r["CFGname"],
    WaitDays = PrineMex.Utilities.Utils.FixDbNull<int?>(r["Waitdays"]),
    Mode = (PrineMex.Domain.Enums.ScanItemMode)System.Convert.ToInt32(r["Mode"]),
    Trackchanges = PrineMex.Utilities.Utils.FixDbNull<bool?>(r["Trackchanges"]),
})
{
}

// tsysWarrantyApiKey: the warranty API key, schedule state and request count of each vendor
public partial class TsysWarrantyApiKeyCache() : TsysRowsCache<PrineMex.IDL.Warranty.TsysWarrantyApiKeyCachedRow>("SELECT Type, `Key`, KeyHash, Secret, SecretHash, ScanInterval, LastScan, Requests, Triggered, Fallback, ScheduleId FROM tsysWarrantyApiKey", r => new PrineMex.IDL.Warranty.TsysWarrantyApiKeyCachedRow
{
    Type = (string)r["Type"],
    Key = PrineMex.Utilities.Utils.FixDbNull<string>(r["Key"]),
    KeyHash = PrineMex.Utilities.Utils.FixDbNull<int?>(r["KeyHash"]),
    Secret = PrineMex.Utilities.Utils.FixDbNull<string>(r["Secret"]),
    SecretHash = PrineMex.Utilities.Utils.FixDbNull<int?>(r["SecretHash"]),
    ScanInterval = PrineMex.Utilities.Utils.FixDbNull<int?>(r["ScanInterval"]),
    LastScan = PrineMex.Utilities.Utils.FixDbNull<System.DateTime?>(r["LastScan"]),
    Requests = PrineMex.Utilities.Utils.FixDbNull<int?>(r["Requests"]),
    Triggered = System.Convert.ToBoolean(r["Triggered"]),
    Fallback = System.Convert.ToBoolean(r["Fallback"]),
    Schedule = PrineMex.IDL.Warranty.WarrantyApiKeySchedule.From(r),
})
{
}

public partial class VMwareWorkspaceOneUemScanningTargetCache : ScanningTargetCache<PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget>
{
    public VMwareWorkspaceOneUemScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysAirWatchScanningTargets", r => new PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget
    {
        Id = System.Convert.ToInt32(r["ScanningTargetId"]),
        ScanNow = System.Convert.ToBoolean(r["ScanNow"]),
        LastScanned = PrineMex.Utilities.Utils.FixDbNull<System.DateTime?>(r["LastScanned"]),
        ErrorText = PrineMex.Utilities.Utils.FixDbNull<string>(r["ErrorText"]),
    }, arg2) { }
}

// The scanning targets of one kind (table) that this scanning server (Servername) scans; all of them when no
// configuration is given. Reloaded when their tsysupdate time differs, or on ForceUpdate after a job saved them.
public abstract class ScanningTargetCache<T>(string table, System.Func<System.Data.DataRow, T> map, PrineMex.Config.ScanConfiguration config) : IScanningTargetCache<T>
{
    private System.DateTime? loadedUpdate;
    private bool loaded;

    public System.Collections.Generic.List<T> CachedItems { get; set; } = new();

    public void Update(System.DateTime? dtUpdate, System.Data.IDbConnection conn)
    {
        if (loaded && dtUpdate == loadedUpdate) return;
        ForceUpdate(conn);
        loadedUpdate = dtUpdate;
    }

    public void ForceUpdate()
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(conn);
        ForceUpdate(conn);
    }

    public virtual void ForceUpdate(System.Data.IDbConnection conn)
    {
        if (conn == null) { ForceUpdate(); return; }
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = config == null ? db.ExecuteDataset(conn, "SELECT * FROM " + table)
            : db.ExecuteDataset(conn, "SELECT * FROM " + table + " WHERE Servername = @Servername", db.NewDBParameter("@Servername", config.ThisServer));
        CachedItems = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(rows.Rows), map));
        loaded = true;
    }
}
