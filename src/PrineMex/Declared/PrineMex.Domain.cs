// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain;

public partial class Asset
{
    public System.Collections.Generic.List<PrineMex.Domain.AssetCustom> AssetCustom { get; set; }
    public global::System.Collections.Generic.List<dynamic> AssetMacAddresses { get; set; } = new(); // its rows, as the callers add to a new asset's
    public string AssetName { get; set; }
    public bool? AssetNameLock { get; set; }
    // the Windows versions a scan compares WindowsVersion with (major * 10 + minor, as Utils.GetWindowsVersion gives it): 2012 R2 is 6.3
    public static dynamic AssetOperatingSystem { get; set; } = new { Win2012R2 = 63 };
    public global::PrineMex.Utilities.BaseClasses.AssetTypes Assettype { get; set; }
    public bool AssetTypeLock { get; set; }
    public string AssetUnique { get; set; }
    public string BuildNumber { get; set; }
    public string Domain { get; set; }
    // a monitor's identity: its VESA manufacturer code and its serial, joined as the other AssetUniques join their parts
    public static string FormatMonitorAssetUnique(object keyManufacturer, object serialNumber) => $@"{keyManufacturer}\{serialNumber}";
    public dynamic FQDN { get; set; }
    public int Id { get; set; }
    public string IPAddress { get; set; }
    public global::System.DateTime? LastChanged { get; set; }
    public global::System.DateTime? Lastseen { get; set; }
    public System.DateTime? Lasttried { get; set; }
    public int LocationID { get; set; }
    public string Mac { get; set; }
    public System.Nullable<decimal> Memory { get; set; }
    public string OScode { get; set; }
    public global::PrineMex.Domain.Enums.ScannedBy ScannedBy { get; set; }
    public string Scanserver { get; set; }
    public string Version { get; set; }
}

public partial class AssetCustom
{
    public object Lastchanged { get; set; }
    public string Manufacturer { get; set; }
    public bool? ManufacturerLock { get; set; }
    public string Model { get; set; }
    public bool? ModelLock { get; set; }
    public string Serialnumber { get; set; }
    public bool SerialnumberLock { get; set; }
    public int State { get; set; }
}

public partial class AssetState
{
    public int Id { get; set; }
    public bool PreserveOnRescan { get; set; }
}

public partial class AssetOperatingSystem
{
    public bool IsWindowsServerOs { get; set; }
}

public partial class AssetMacAddress
{
    public dynamic AssetID { get; set; }
    public dynamic Mac { get; set; }
}

public static partial class Constants
{
    // the scan sections (tsysWaittime CFGname) the agent and push scans look up: the names the WMI scan checks the same sections by
    public static string CertificatesSection { get; set; } = "CERTIFICATES";
    public static object CloudAbbreviation { get; set; }
    // the names an agent or push scan's credential is kept under (ScannedCredentialsManager.SaveCustomScannedCredential)
    public static object LsAgentUser { get; set; } = "LsAgent";
    public static object LsPushUser { get; set; } = "LsPush";
    public static string MsStoreAppSection { get; set; } = "SOFTWAREMSSTOREAPPS";
    public static string PnpSignedDriversSection { get; set; } = "PNPSIGNEDDRIVERS";
    public static string PrinterDriversSection { get; set; } = "PRINTERDRIVERS";
    public static object ServiceName { get; set; }
    public static string SnmpCiscoErrorMessage { get; set; }
    public static string SystemDriversSection { get; set; } = "SYSTEMDRIVERS";
}

public static partial class GeneratedExtensions
{
}

public partial interface IScanProgress
{
    void DeleteScan(string @scanReference, string @target);
    System.Collections.Generic.List<string> IpProcessList { get; }
    bool IsScanTypeBusy(global::PrineMex.Domain.Enums.ScannedBy @scanningType, global::PrineMex.Logging.LogSection @logSection);
    string NewScan(string @target, bool @priority, global::PrineMex.Domain.ScanProgressType @scanType, string @ipAddress);
    void ProcessScanQueue(out bool @interrupted);
    void ProcessScanQueueDbOnly(global::PrineMex.Domain.ScanProgressType @scanType, global::PrineMex.Domain.Enums.ScannedBy @scanningType, string @ipAddress, string @scanReference, global::PrineMex.DbAction @dbAction);
    void UpdateScan(string @target, string @scanReference, global::PrineMex.Domain.ScanProgressType @scanType);
}

public partial class LastScan
{
}

public partial class ScannedItemInterval
{
    public PrineMex.Domain.Enums.ScanItemMode Mode { get; set; }
    public int? WaitDays { get; set; }
}

public partial class SystemCredential
{
    public SystemCredential() { }
    public SystemCredential(string displayName, string username, string password) { DisplayName = displayName; Username = username; Password = password; }
    public string DisplayName { get; set; }
    public object ApiKey { get; set; }
    public object ApiURL { get; set; }
    public object JsonKey { get; set; }
    public string Password { get; set; }
    public string Username { get; set; }
}

// tsysCurrentScans.scantype as the service status API numbers the queue's states (027 ScanningQueueRecord.Types.ScanType: 1 in queue,
// 2 in process, 3 in IP queue, 4 in IP process, 8 alternative scan, 9 LsAgent and LsPush) and the console's scanning queue reads
// them (159: 2 and 4 in progress): a computer joins the wait queue as Computer and the dispatch job starts its scan as Queued
// (ClearQueue restores those as ComputerScanning); a rescan's IP waits as Asset and its scan starts as Added (restored as IpScan);
// an agent or push scan being saved is WindowsScan; Citrix and Chrome OS scans are the alternative ones.
public enum ScanProgressType { Asset = 3, WindowsScan = 9, Citrix = 8, CHROMEOS = 8, Computer = 1, Added = 4, ComputerScanning = 2, IpScan = 4, Queued = 2 }

