// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Scanning;

public static partial class GeneratedExtensions
{
    public static T FixDbNull<T>(this object value) => PrineMex.Utilities.Utils.FixDbNull<T>(value);
    public static string LCase(this string value) => PrineMex.Utilities.Strings.MyStrings.LCase(value);
    public static string Left(this string value, int maximumComputerNameLength) => PrineMex.Utilities.Strings.MyStrings.Left(value, maximumComputerNameLength);
    public static string Mid(this string value, int arg0, int arg1) => PrineMex.Utilities.Strings.MyStrings.Mid(value, arg0, arg1);
    public static string Mid(this string value, int arg0) => PrineMex.Utilities.Strings.MyStrings.Mid(value, arg0);
}

public partial interface IChromeOsScanningTargetRepository
{
    void UpdateAndSave(PrineMex.Domain.Helper.ChromeOsScanningTarget scanTarget, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IScanningAsset : global::PrineMex.Domain.Mac.IHasLoggingDescription
{
    string AllUsersProfile { get; set; }
    bool AlreadyCheckedDnsName { get; set; }
    global::System.Collections.Generic.List<global::PrineMex.Utilities.BaseClasses.AssetError> AssetErrors { get; set; }
    string AssetID { get; set; }
    int AssetIdNumeric { get; set; }
    string AssetName { get; set; }
    global::PrineMex.Utilities.BaseClasses.AssetTypes AssetType { get; set; }
    bool AssetTypeDetermined { get; set; }
    string AssetUnique { get; set; }
    string Bias { get; set; }
    global::PrineMex.Utilities.IpAddresses.AssetCreatedBy CreatedBy { get; set; }
    PrineMex.Utilities.Credentials.KeyRing Credentials { get; set; }
    dynamic CredentialsTried { get; set; }
    dynamic CredentialsUsed { get; set; }
    global::PrineMex.ExtraDebugInfo DebugInfo { get; set; }
    global::PrineMex.Domain.Mac.DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get; set; }
    string Description { get; set; }
    string DeviceVersion { get; set; }
    string DNSName { get; set; }
    object DnsSdServices { get; set; }
    string Domain { get; set; }
    dynamic Esxi { get; set; }
    global::System.Collections.Generic.IEnumerable<string> FallBackTargets { get; set; }
    bool FirstScan { get; set; }
    string FQDN { get; set; }
    bool FTP { get; set; }
    string FtpHeader { get; set; }
    string HardwareVersion { get; set; }
    string Hostname { get; set; }
    global::PrineMex.Utilities.Credentials.HostType HostType { get; set; }
    object HTTP { get; set; }
    System.Collections.Generic.List<PrineMex.IpScanning.Protocols.Portprobe.HttpInfo> HttpData { get; set; }
    object HTTPS { get; set; }
    string HttpServer { get; set; }
    string HttpsServer { get; set; }
    string HttpTitle { get; set; }
    string IpAddress { get; set; }
    string IpAddressV6 { get; set; }
    bool Is64Bit { get; set; }
    bool IsAix { get; set; }
    bool IsAssetNameDerivedFromDns { get; set; }
    bool IsAzureAdJoined { get; set; }
    bool IsCisco { get; set; }
    bool IsDnsTargetMismatch { get; set; }
    bool IsNetwork { get; set; }
    bool IsPrinter { get; set; }
    bool IsRPCUnavailable { get; set; }
    bool IsSolaris { get; set; }
    bool IsVistaOrLater { get; }
    bool IsWin2000 { get; }
    bool IsWindows10OrLater { get; set; }
    bool JetDirect { get; set; }
    global::PrineMex.Domain.Mac.LinuxScanResult LinuxScanResult { get; set; }
    string Location { get; set; }
    global::System.DateTime LoggedOn { get; set; }
    string LoggedOnUserSID { get; set; }
    string Login { get; set; }
    bool LoginSucceeded { get; set; }
    PrineMex.LsAgentScanSource LsAgentScanSource { get; set; }
    string LsAgentVersion { get; set; }
    object LsAgentVersionDirect { get; set; }
    string LsAgentVersionThroughRelay { get; set; }
    string LsPushVersion { get; set; }
    string Mac { get; set; }
    PrineMex.Utilities.Filters.MacAddressCollection MacAddresses { get; set; }
    global::PrineMex.Domain.Mac.MacScanResult MacScanResult { get; set; }
    string Manufacturer { get; set; }
    string Model { get; set; }
    global::PrineMex.Utilities.BaseClasses.Printer MyPrinterInfo { get; set; }
    string NetbiosDomain { get; set; }
    string NetbiosName { get; set; }
    bool NoSsh { get; set; }
    string ObjectID { get; set; }
    bool OkToScan(string section);
    string OldIpAddress { get; set; }
    string OSBuildNumber { get; set; }
    string OScode { get; set; }
    string OSVersion { get; set; }
    string OU { get; set; }
    bool PartOfDomain { get; set; }
    dynamic Password { get; set; }
    int PingTimeoutSeconds { get; set; }
    int PingTTL { get; set; }
    bool Port135Open { get; set; }
    bool Port139Open { get; set; }
    bool Port445Open { get; set; }
    global::PrineMex.Utilities.IpScanning.PortScanner PortScanner { get; set; }
    string ProgramData { get; set; }
    string Programfiles { get; set; }
    string ProgramfilesX86 { get; set; }
    System.Collections.Generic.IEnumerable<dynamic> Relations { get; set; }
    bool SameSubnet { get; set; }
    string ScanDestination { get; set; }
    global::PrineMex.Utilities.BaseClasses.ScanMethod ScanMethod { get; set; }
    string ScanMethodDescription { get; set; }
    global::PrineMex.Domain.Enums.ScannedBy ScannedBy { get; set; }
    bool ScanOnIP { get; set; }
    string ScanReference { get; set; }
    bool ScanSuccessful { get; set; }
    System.Collections.Generic.Dictionary<int, dynamic> SectionLastScannedTimes { get; set; }
    string SerialNumber { get; set; }
    bool SIP { get; set; }
    int SipPort { get; set; }
    bool SMTP { get; set; }
    string SMTPHeader { get; set; }
    bool SNMP { get; set; }
    global::System.Collections.Generic.List<global::PrineMex.Utilities.BaseClasses.InterfaceInfo> SnmpInterfaceInfo { get; set; }
    string SoftwareVersion { get; set; }
    bool SSH { get; set; }
    int SshPort { get; set; }
    string SSHServer { get; set; }
    bool StopScanning { get; set; }
    global::System.Collections.Generic.HashSet<string> SviMacAddresses { get; set; }
    string SystemDrive { get; set; }
    string SystemSKU { get; set; }
    System.Collections.Generic.Dictionary<string, PrineMex.Domain.ScannedItemInterval> TblWaitTime { get; set; }
    void UpdateLastScan(string section, System.DateTime currentDbDateTime, System.Data.IDbConnection oConn, PrineMex.Utilities.Data.IDB db);
    object UpnpInfo { get; set; }
    long Uptime { get; set; }
    string UserDomain { get; set; }
    string UserName { get; set; }
    string UserUpn { get; set; }
    dynamic VCenter { get; set; }
    string VersionMajor { get; set; }
    string VersionMinor { get; set; }
    dynamic Windir { get; set; }
    string WindowsServicePack { get; set; }
    int WindowsVersion { get; set; }
    PrineMex.Domain.Wmi.AssetWmiInfo WmiInfo { get; set; }
}

public partial class ScanningAsset : PrineMex.Domain.Scanning.IScanningAsset
{
    public ScanningAsset(string empty, PrineMex.BL.IScanConfig scanConfig) { DebugInfo = new(); }
    public string AllUsersProfile { get; set; }
    public bool AlreadyCheckedDnsName { get; set; }
    public bool AlreadyCheckedMacAddresses { get; set; }
    public System.Collections.Generic.List<global::PrineMex.Utilities.BaseClasses.AssetError> AssetErrors { get; set; } = new();
    public string AssetID { get; set; }
    // the stored asset's id as a number (the service sets AssetID from tblAssets.AssetID); 0 while there is none
    public int AssetIdNumeric { get => int.TryParse(AssetID, out var id) ? id : 0; set => AssetID = value.ToString(); }
    public string AssetName { get; set; } = string.Empty;
    public global::PrineMex.Utilities.BaseClasses.AssetTypes AssetType { get; set; }
    public bool AssetTypeDetermined { get; set; }
    public string AssetUnique { get; set; }
    public string Bias { get; set; }
    public System.Collections.Generic.List<PrineMex.Domain.Scanning.CiscoAccessPoint> CiscoAccessPoints { get; set; }
    // the model of a Cisco device (SnmpScanner.SetDefaultModel); empty, as Model, when its description names none
    public string CiscoName { get; set; } = string.Empty;
    public System.Collections.Generic.List<PrineMex.Domain.Scanning.CiscoWirelessClient> CiscoWirelessClients { get; set; }
    public string ComputerSystemProductVersion { get; set; }
    public string Contact { get; set; } = string.Empty;
    public PrineMex.Utilities.IpAddresses.AssetCreatedBy CreatedBy { get; set; }
    public PrineMex.Utilities.Credentials.KeyRing Credentials { get; set; } = new();
    public dynamic CredentialsTried { get; set; } = new System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential>();
    public dynamic CredentialsUsed { get; set; } = new System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential>();
    // debug lines about this asset, as Logger.DBG/Logger.LogSection write them with the asset
    public void DBG(string arg0) => PrineMex.Logging.Logger.DBG(this, arg0);
    public void DBG(string arg0, System.Exception ex) => PrineMex.Logging.Logger.DBG(this, arg0, ex);
    public PrineMex.ExtraDebugInfo DebugInfo { get; set; }
    public global::PrineMex.Domain.Mac.DeprecatedLinuxScanResult DeprecatedLinuxScanResult { get; set; }
    public string Description { get; set; } = string.Empty;
    public string DeviceReportedModel { get; set; }
    public string DeviceVersion { get; set; } = string.Empty;
    public bool DmidecodeNotInstalled { get; set; }
    public string DNSName { get; set; } = string.Empty;
    public dynamic DnsSdServices { get; set; }
    public string Domain { get; set; }
    public bool DontPing { get; set; }
    public dynamic Esxi { get; set; }
    public bool FallBack { get; set; }
    public System.Collections.Generic.IEnumerable<string> FallBackTargets { get; set; }
    public string FirmwareVersion { get; set; } = string.Empty;
    public bool FirstScan { get; set; }
    public bool ForceFullRescan { get; set; }
    public string FQDN { get; set; }
    public bool FTP { get; set; }
    public string FtpHeader { get; set; } = string.Empty;
    public object HardDisks { get; set; }
    public string HardwareVersion { get; set; } = string.Empty;
    public string Hostname { get; set; }
    public global::PrineMex.Utilities.Credentials.HostType HostType { get; set; }
    public object HTTP { get; set; }
    public System.Collections.Generic.List<PrineMex.IpScanning.Protocols.Portprobe.HttpInfo> HttpData { get; set; }
    public object HTTPS { get; set; }
    public string HttpServer { get; set; } = string.Empty;
    public string HttpsServer { get; set; } = string.Empty;
    public string HttpTitle { get; set; } = string.Empty;
    public string IpAddress { get; set; }
    public string IpAddressV6 { get; set; }
    public PrineMex.Domain.WmiScanning.IIpAddress IpAddressValue => System.Net.IPAddress.TryParse(IpAddress, out var ip) ? new PrineMex.Domain.WmiScanning.ComparableIpAddress(ip) : null;
    public bool IpForwarding { get; set; }
    public bool IPIgnoreKnownWindows { get; set; }
    public bool IPIgnoreWindows { get; set; }
    public bool Is64Bit { get; set; }
    public bool IsAix { get; set; }
    public bool IsAssetNameDerivedFromDns { get; set; }
    public bool IsAzureAdJoined { get; set; }
    public bool IsCisco { get; set; }
    public bool IsDnsTargetMismatch { get; set; }
    public bool IsNetwork { get; set; }
    public bool IsPreWindowsVista { get; set; }
    public bool IsPrinter { get; set; }
    public bool IsRPCUnavailable { get; set; }
    public bool IsSolaris { get; set; }
    public bool IsVistaOrLater => WindowsVersion >= 60;   // Vista is 6.0 (GetWindowsVersion: major * 10 + minor); nothing sets it
    public bool IsWin2000 => WindowsVersion == 50;   // Windows 2000 is 5.0; nothing sets it either
    public bool IsWindows10OrLater { get; set; }
    public bool IsWindowsSnmp { get; set; }
    public bool JetDirect { get; set; }
    public System.DateTime LastLsAgent { get; set; }
    public System.DateTime LastLsAgentDirect { get; set; }
    public System.DateTime LastLsAgentThroughRelay { get; set; }
    public global::PrineMex.Domain.Mac.LinuxScanResult LinuxScanResult { get; set; }
    public string Location { get; set; } = string.Empty;
    public System.DateTime LoggedOn { get; set; }
    public string LoggedOnUserSID { get; set; }
    public string Login { get; set; }
    public bool LoginSucceeded { get; set; }
    public void LogSection(PrineMex.Logging.LogSection sECTION_WMI, PrineMex.Logging.LogLevel lOGGING_DEBUG_LEVEL, string arg2) => PrineMex.Logging.Logger.LogSection(sECTION_WMI, lOGGING_DEBUG_LEVEL, this, arg2);
    public PrineMex.LsAgentScanSource LsAgentScanSource { get; set; }
    public string LsAgentVersion { get; set; }
    public object LsAgentVersionDirect { get; set; }
    public string LsAgentVersionThroughRelay { get; set; }
    public string LsPushVersion { get; set; }
    public string Mac { get; set; }
    public PrineMex.Utilities.Filters.MacAddressCollection MacAddresses { get; set; }
    public global::PrineMex.Domain.Mac.MacScanResult MacScanResult { get; set; }
    public string Manufacturer { get; set; } = string.Empty;
    public string Model { get; set; } = string.Empty;
    public PrineMex.Utilities.BaseClasses.Printer MyPrinterInfo { get; set; } = new();
    public string NetbiosDomain { get; set; }
    public string NetbiosName { get; set; }
    public bool NoSsh { get; set; }
    public string ObjectID { get; set; } = string.Empty;
    public string OldIpAddress { get; set; }
    public string OSBuildNumber { get; set; }
    public string OScode { get; set; }
    public string OSVersion { get; set; }
    public string OtherTypeDescription { get; set; }
    public string OU { get; set; }
    public bool PartOfDomain { get; set; }
    public dynamic Password { get; set; }
    public PrineMex.Utilities.BaseClasses.PerformanceMetrics PerformanceMetrics { get; set; }
    public int PingTimeoutSeconds { get; set; }
    public int PingTTL { get; set; }
    public bool Port135Open { get; set; }
    public bool Port139Open { get; set; }
    public bool Port445Open { get; set; }
    public PrineMex.Utilities.IpScanning.PortScanner PortScanner { get; set; }
    public string ProgramData { get; set; }
    public string Programfiles { get; set; }
    public string ProgramfilesX86 { get; set; }
    public int RebootShutdownAfterScan { get; set; }
    public System.Collections.Generic.IEnumerable<dynamic> Relations { get; set; }
    // a new scan starts from no type: every type check after it reads only this scan's findings
    public void ResetAssetType() => AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.Unknown;
    public bool SameSubnet { get; set; }
    public bool SavePingedIP { get; set; }
    public string ScanDestination { get; set; }
    public PrineMex.Utilities.BaseClasses.ScanMethod ScanMethod { get; set; }
    public string ScanMethodDescription { get; set; }
    public global::PrineMex.Domain.Enums.ScannedBy ScannedBy { get; set; }
    public bool ScanOnIP { get; set; }
    public string ScanReference { get; set; }
    public bool ScanSuccessful { get; set; }
    public System.Collections.Generic.Dictionary<int, dynamic> SectionLastScannedTimes { get; set; }
    public dynamic SectionsRefreshedThisScan { get; set; }
    public string SerialNumber { get; set; } = string.Empty;
    public int ShutdownTime { get; set; }
    public bool SIP { get; set; }
    public int SipPort { get; set; }
    public bool SMTP { get; set; }
    public string SMTPHeader { get; set; } = string.Empty;
    public bool SNMP { get; set; }
    public System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ArpTableEntry> SnmpArpTable { get; set; }
    public PrineMex.BaseClasses.Snmp SnmpInfo { get; set; }
    public System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.InterfaceInfo> SnmpInterfaceInfo { get; set; }
    public string SoftwareVersion { get; set; } = string.Empty;
    public bool SSH { get; set; }
    public int SshPort { get; set; }
    public string SSHServer { get; set; } = string.Empty;
    public bool StopScanning { get; set; }
    public string Sudo { get; set; }
    public System.Collections.Generic.HashSet<string> SviMacAddresses { get; set; }
    public string SystemDrive { get; set; }
    public dynamic SystemRoot { get; set; }
    public string SystemSKU { get; set; } = string.Empty;
    // the sections' wait times, filled by the Windows and push scans; empty for others (the warranty check adds its two, CompareDatasets reads it unchecked)
    public System.Collections.Generic.Dictionary<string, PrineMex.Domain.ScannedItemInterval> TblWaitTime { get; set; } = new();
    public object UpnpInfo { get; set; }
    public PrineMex.Utilities.BaseClasses.UpsSnmpInfo UpsSnmpInfo { get; set; }
    public long Uptime { get; set; }
    public string UserDomain { get; set; }
    public string UserName { get; set; } = string.Empty;
    public string UserUpn { get; set; }
    public dynamic VCenter { get; set; }
    public string VersionMajor { get; set; }
    public string VersionMinor { get; set; }
    public string VesaManufacturerCode { get; set; }
    public dynamic Windir { get; set; }
    public int WindowsProductType { get; set; }
    public string WindowsServicePack { get; set; }
    public int WindowsVersion { get; set; }
    public PrineMex.Domain.Wmi.AssetWmiInfo WmiInfo { get; set; } = new();
}


public partial class CiscoAccessPoint
{
    public object ApLocation { get; set; }
    public string ApMacAddress { get; set; }
    public object ApName { get; set; }
    public int ClientCount { get; set; }
    public string EthernetMac { get; set; }
}

public partial class CiscoWirelessClient
{
    public object ApLocation { get; set; }
    public string ApMacAddress { get; set; }
    public object ApName { get; set; }
    public string AuthMode { get; set; }
    public int Channel { get; set; }
    public string IpAddress { get; set; }
    public string Ipv6Address { get; set; }
    public string RadioType { get; set; }
    public string Ssid { get; set; }
    public string Uptime { get; set; }
    public string Username { get; set; }
}

public static partial class DeviceScanHelpers
{
    public static void DellDracSnmp(PrineMex.Logging.SnmpProvider snmp, PrineMex.Domain.Scanning.ScanningAsset asset, System.Data.IDbConnection connection) => throw new NotImplementedException();
}

