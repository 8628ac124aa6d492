using System.Text;
using log4net;

namespace PrineMex.Logging;

/// <summary>The service's log sections; a line is written as "[section] message".</summary>
public enum LogSection
{
        _79f6fb4762f94f9685ab7a40c6515af4, ACT, ActiveDirectory, ActiveScanning, AD, AD_ERR, ADLookup,
        AdplusScanProcess, AGENT_SCANNERS, Antivirus, Application, ASSET_DRIVERS, ASSET_EVENTLOG,
        ASSET_EXCHANGESERVERST, ASSET_MERGING, ASSET_OS_WMI_RELEASEID, ASSET_PERFORMANCECOUNTERS, ASSET_SCANNING,
        ASSET_WMI_CLUSTER, AssetChangeLog, ASSETCREATION_LICENSING, AssetRename, AssetSaving, Certificates,
        CHROMEOSSCANNING, CitrixScanning, Cleanup, CLEANUP, ClientScan, Cloud, COMP, ComputerScanProcessList,
        Credentials, CSM, Database, Default, Deployment, DeviceDiscovery, Domain, Drivers, DUPLICATE_CLEANUP, Echo,
        Exclusions, Features, FirewallScanning, General, GENERAL, GenericScanning, HpWarrantyApi,
        HttpScanningCompleted, HWScanning, Init, IP_NETWORK, IP_SCANNER, IpMaster, IpScan, IpScanning, Job, LICENSE,
        LS313_PackageDeployerCheck, LS314_Deployment, LsAgentConnector, LsAgentImplementation, LsAgentScanning,
        LSIP_SCANNING, LsPushConnector, MacBlacklist, MAIN_PROGRAM_SERVICESTART, MERGE, MIGRATE_TO_CLOUD, Monitors,
        NetBIOSAndSmb, NetworkSync, None, OutOfLicenses, PerformanceCounterScanning, PerformanceCountersScanningJob,
        Processing, PROCESSING, ProcessMaster, PushScanning, PushScanningService, Recognition,
        RecognitionVCenterHostnameNotFound, ReliabilityRecords, Save_in_Database, Scan, Scandate,
        SCANNED_ASSET_RECOGNITION_MANAGER, SCANNERPRINTER, Scanning, ScanningAsset, ScanningParsingIni,
        ScanningStagesLogic, ScanOtherScans, ScanOtherScansSmall, ScanPortScan, ScanProcess, ScanProgressHelper,
        ScanTarget, ScanThread, SECTION_WMI, SECTION_WMIHYPERVLOGS, Server, Service, ServiceAdsiSchedule,
        ServiceStatus, Snmp, SNMP_RECOGNITION, SnmpDataWork, SSH, Sshscan, Start, SYN, TSYSASSETS_TRIGGER, Upgrade,
        UserScheduleScanProcessList, VMware, VMWARE_WORKSPACE_ONE_UEM, WARRANTY_DELL, WarrantyScanning,
        WarrantyScraper, WebScan, WIN_SCAN_COMPUTERTHREAD, WIN_SCAN_CREDENTIALS, WorkgroupDomainScan
}

/// <summary>Log levels under all the names the callers use; names of one level share its value.</summary>
public enum LogLevel
{
    Trace = 0, TRACE = Trace, Detail = Trace, Debug1 = Trace,
    Debug = 1, DEBUG = Debug, Debugging = Debug, LOGGING_DEBUG_LEVEL = Debug, InformationalDebugging = Debug, Performance4 = Debug, IpScanRange = Debug, Cleanup = Debug,
    Verbose = 2, VERBOSE = Verbose,
    Info = 3, INFO = Info, Information = Info, LOGGING_INFO_LEVEL = Info, Notice = Info, Audit = Info,
    Warning = 4, WARNING = Warning, Warn = Warning, WARN = Warning, Alert = Warning, HIGH = Warning,
    Error = 5, ERROR = Error, Exception = Error,
    Fatal = 6,
}

/// <summary>Extra routing of a log line (to the one-cycle log, the queue log, ...); it is written to the log with its name.</summary>
public enum LoggingType { Normal, Log, File, Console, Database, Debug, Info, Ad, Analysis, OneCycle, Queues, TraceItem, Wmi }

/// <summary>
/// The service's logger: writes through log4net (logger "PrineMex"), whose appenders the program configures.
/// A line is built from the parts handed over: an asset (its description), an exception (type and message) and texts.
/// Debug and trace levels are written only in debug mode.
/// </summary>
public static class Logger
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(Logger).Assembly, "PrineMex");

    public static bool IsInDebugMode { get; set; }

    /// <summary>Logging's start in a program that configures log4net itself (the agent, from its Log4Net.config): when nothing
    /// configured it (the file missing), the log goes to the console.</summary>
    public static void Initialize()
    {
        var repository = LogManager.GetRepository(typeof(Logger).Assembly);
        if (!repository.Configured)
            log4net.Config.BasicConfigurator.Configure(repository);
    }

    public static bool ShouldBeLogged(LogSection section, LogLevel level) => IsInDebugMode || level >= LogLevel.Verbose;

    public static void LogSection(LogSection logSection, LogLevel logLevel, string message) => LogSection(logSection, logLevel, new object[] { message });

    public static void LogSection(LogSection logSection, LogLevel logLevel, params object[] parts)
    {
        if (ShouldBeLogged(logSection, logLevel)) Write(logLevel, "[" + logSection + "] " + Compose(parts));
    }

    /// <summary>A message about one scanned asset, tagged with its logging type.</summary>
    public static void LogSection(LogSection logSection, LogLevel logLevel, object asset, string message, LoggingType type = LoggingType.Normal) =>
        LogSection(logSection, logLevel, new object[] { asset, message, type });

    /// <summary>Writes whatever the level.</summary>
    public static void AlwaysLogSection(LogSection section, LogLevel level, params object[] parts) =>
        Write(level < LogLevel.Info ? LogLevel.Info : level, "[" + section + "] " + Compose(parts));

    public static void Info(string message) => Write(LogLevel.Info, message);
    public static void Info(params object[] parts) => Write(LogLevel.Info, Compose(parts));
    public static void Warn(string message) => Write(LogLevel.Warning, message);
    public static void Warn(params object[] parts) => Write(LogLevel.Warning, Compose(parts));
    public static void Error(string message) => Write(LogLevel.Error, message);
    public static void Error(string message, Exception exception) => Write(LogLevel.Error, Compose(new object[] { message, exception }));
    public static void Error(params object[] parts) => Write(LogLevel.Error, Compose(parts));
    public static void Debug(string value) { if (IsInDebugMode) Write(LogLevel.Debug, value); }
    public static void DBG(Exception exception, string message) { if (IsInDebugMode) Write(LogLevel.Debug, Compose(new object[] { message, exception })); }
    public static void DBG(params object[] parts) { if (IsInDebugMode) Write(LogLevel.Debug, Compose(parts)); }

    /// <summary>The text without surrounding quotes.</summary>
    public static string UnQuote(string message) =>
        message != null && message.Length >= 2 && (message[0] == '"' && message[^1] == '"' || message[0] == '\'' && message[^1] == '\'')
            ? message.Substring(1, message.Length - 2) : message;

    private static string Compose(object[] parts)
    {
        if (parts == null) return string.Empty;
        var sb = new StringBuilder();
        Exception ex = null;
        foreach (var p in parts)
        {
            switch (p)
            {
                case null: continue;
                case Exception e: ex = e; continue;
                case string s: Append(sb, s); break;
                case LoggingType t: if (t != LoggingType.Normal) Append(sb, "(" + t + ")"); break;
                default: Append(sb, p.ToString()); break;
            }
        }
        if (ex != null) Append(sb, ex.GetType().Name + ": " + ex.Message);
        return sb.ToString();
    }

    private static void Append(StringBuilder sb, string s)
    {
        if (string.IsNullOrEmpty(s)) return;
        if (sb.Length > 0) sb.Append(' ');
        sb.Append(s);
    }

    private static void Write(LogLevel level, string message)
    {
        if (level >= LogLevel.Error) Log.Error(message);
        else if (level >= LogLevel.Warning) Log.Warn(message);
        else if (level >= LogLevel.Info) Log.Info(message);
        else Log.Debug(message);
    }
}
