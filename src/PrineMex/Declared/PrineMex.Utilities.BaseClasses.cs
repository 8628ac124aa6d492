// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.BaseClasses;

public partial class AssetError
{
}

public enum AssetErrorType { ServiceUnavailable, MissingCredential, BadCredential, GeneralScanError, NoObjectIDSnmp, PingOk, CanConnectWithWmi, Credentials, UnKnownError, WmiAccessDenied, WmiUnavailable, RpcUnavailable, NoData, Warning, GeneralFault, WMI_ERROR, AuthFail, SnmpV3AuthFail, PERFORMANCECOUNTERS, LinuxNoSsh, UnixNoSsh, MacNoSsh, NoInformationWasFound, ClassFailedToRead, VMware }

// the numbers are tblAssets.Assettype as the console reads it: a Windows computer is -1, as the service's own SQL sets it
// (UPDATE tblAssets SET assettype = -1); a printer 16 and a monitor 208 (the asset page's printer and display summaries), a Mac 13 (its Mac partitions summary),
// a XenServer host 52, Chrome OS 84 (the asset page's summaries); switch, router, server, Linux and Unix as the console numbers
// them (LS.Enums.AssetType; NixMachine, the type the agent's Linux scan gives its asset, is Linux); the others, which no file numbers, from 500 on, clear of those and of the user's own types (900 on)
// (VM, the type the Hyper-V scan gives the guest assets it makes, is the HYPERVGUEST the Windows scan's merge looks them up by)
// Computer is 128's Windows computer (tblAssets.Assettype -1): the rescan and the Windows scan's AWS merge compare it with stored types
public enum AssetTypes { Unknown = 0, Windows = -1, Switch = 2, Router = 3, Server = 4, Printer = 16, printer = Printer, MacOS = 13, MacOSX = MacOS, Mac = MacOS, AppleMac = MacOS, OsxMachine = MacOS, MAC = MacOS, XenServer = 52, ChromeBook = 84, CHROME_OS = ChromeBook, Linux = 11, Unix = 112, Monitor = 208, AZUREHYPERVGUEST = 500, ChromecastAsset, SmartSpeakerAsset, OutOfBand, HYPERVGUEST, Firewall, NetworkEndpoint, Nas, MediaDevice, UNDEFINED, Hypervisor, MobilePhone, Disk, Accessory, UnknownAsset, EmptyVirtualMachineShell, EmptyComputerShell, VmwareESX, XenHypervisor, Node, Telephone, Webserver, SMTP, FTP, Wifi, AzureVirtualMachine, Hyperv, AmazonWebServicesAwsInstance, AmazonWebServicesAwsContainer, AzureActiveDirectorygroup, AzureActiveDirectoryUser, VMwareServer, VMwareVCenter, Playstation, VoIP, Pbx, Computer = Windows, Network = Pbx + 2, VmWareServer, Chromecast, Vcsa, NetworkDevice, UnknownNetwork, Vmware, INITIAL, HpUx, MobileDevice, IPDevice, VmwareHost, VMwareEsxi, VCenter, WebServer, WindowsServer, MedicalDevice, GenericOtDevice, NetworkInterface, OtherNetworkEquipment, UPS, Phone, RemoteManagementUnit, VMware, HyperV, AgentlessDevice, ipcamera, NoDeviceType, Gateway, WirelessAccessPoint, Hvac, AvDevice, MediaServer, MediaRenderer, NixMachine = Linux, VM = HYPERVGUEST, LINUX = 573, VIRTUAL_MACHINE, VCenterHost }

public partial class DeploymentAccess
{
}

public partial class DeploymentLogging
{
    public dynamic AssetID { get; set; }
    public bool DeployerPresent { get; set; }
    public object Destination { get; set; }
    public int Errorcode { get; set; }
    public string Errormessage { get; set; }
    public object Executor { get; set; }
    public string Guid { get; set; }
    public dynamic Ipaddress { get; set; }
    public object IsVisible { get; set; }
    public object LastStepID { get; set; }
    public object PackageID { get; set; }
    public object PackageScheduleID { get; set; }
    public int RunMode { get; set; }
    public object ScheduleName { get; set; }
    public string Servername { get; set; }
    public bool Success { get; set; }
    public int TypeID { get; set; }
    public string Version { get; set; }
}

public partial class Domain
{
    public string ADSIName { get; set; }
    public dynamic credentials { get; set; }
    public string DnsName { get; set; }
    public string NetbiosName { get; set; }
    public System.Security.SecureString Password { get; set; }
    public string Username { get; set; }
}

public partial class InterfaceInfo
{
    public string AdminStatus { get; set; }
    public string Alias { get; set; }
    public System.Collections.Generic.List<string> connectedDevices { get; set; }
    public bool ConnectedDevicesFiltered { get; set; }
    public string DefaultGateway { get; set; }
    public string Descr { get; set; }
    public string HighSpeed { get; set; }
    public string Index { get; set; }
    public string IpAddress { get; set; }
    public string Mask { get; set; }
    public string MTU { get; set; }
    public string Name { get; set; }
    public string OperStatus { get; set; }
    public string PhysAddress { get; set; }
    public string Speed { get; set; }
    // the MACs learned on this port that sit behind another switch (SnmpInterfaceManager.SuppressIndirectlyConnectedDevices); none until it says so
    public System.Collections.Generic.HashSet<string> SuppressedConnectedDevices { get; set; } = new();
    public string Type { get; set; }
    public System.Collections.Generic.List<string> vlans { get; set; }
}

public partial class Monitor
{
    public string DeviceId { get; set; }
    public string KeyManufacturer { get; set; }
    public object ManufactureDate { get; set; }
    public string Model { get; set; }
    public string PNPDEviceID { get; set; }
    public string PreviousSerialNumber { get; set; }
    public bool SerialFromEdidText { get; set; }
    public bool SerialIsEdidSerialNumber { get; set; }
    public string SerialNumber { get; set; }
    public string VesaManufacturer { get; set; }
}

public enum ScanMethod { Adsi, ByIPRange, ByAssetID, SNMPActive, Workgroup, Direct, CustomizedRemoteScan, LSAGENT, PUSH, SERVICE, LsTrigger, Push, AssetRescan, IpRescan, Exchange, PerformanceCounters, IPScanOnly, EVENT_LOG_ONLY, IP, LSAGENT_PERFORMANCE, WMI, RemoteDeployment, AssetCollector, FeaturesLastUser, Windows, FeaturesLastProcess, Agent, LeadTimeAnalysis, AgentAssetService, AssetRadar, LightSweeperTrigger, ActiveScanning, ApiTrigger, ScanNow, PerformanceCounterScanning, Manual, PowerShell, CHROMEOS, Ping, AD_Probe, WakeOnLan, Linux, PassiveScanner }

public partial class ScanThread
{
    // the scan's thread, the scan it runs (the IP or the asset's scan reference) and when it started (UTC, as the stuck-thread checks compare)
    public ScanThread(System.Threading.Thread thread, object iPToPing) { TheThread = thread; UniqueScanId = iPToPing?.ToString(); StartTime = System.DateTime.UtcNow; }
    public System.Nullable<System.DateTime> StartTime { get; set; }
    public dynamic TheThread { get; set; }
    public string UniqueScanId { get; set; }
}

// the WMI status codes a scan tells apart, as ManagementException.ErrorCode gives them
public static partial class WmiError
{
    public const System.Management.ManagementStatus WMI_E_INVALID_CLASS = System.Management.ManagementStatus.InvalidClass;
    public const System.Management.ManagementStatus WMI_E_INVALID_NAMESPACE = System.Management.ManagementStatus.InvalidNamespace;
}

public partial class UpdateCatalogSoftwareDataJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public UpdateCatalogSoftwareDataJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class IpAddressToScan
{
    public string IPToPing { get; set; }
}

// the counters a performance scan reads, as flags: the numbers of the web console's LS.Enums.PerformanceMetricType, the stored
// tsysPerformanceCounterTargets.Metrics; All is the target's default (4095)
[System.Flags]
public enum PerformanceMetrics : long
{
    Cpu = 1, Memory = 2, NetworkRead = 16, NetworkWrite = 32, NetworkTotal = 64, DiskIo = 128, DiskQueue = 256, DiskReadTime = 512, DiskWriteTime = 1024,
    All = 4095
}

public partial class ArpTableEntry
{
    public int? ArpType { get; set; }
    public dynamic InterfaceIndex { get; set; }
    public string IpAddress { get; set; }
    public string MacAddress { get; set; }
}

public partial class Printer
{
    public string PrintedColorPages { get; set; }
    public string PrintedMonoPages { get; set; }
    public string PrintedPages { get; set; }
    public string PrinterName { get; set; }
    public string PrinterStatus { get; set; }
    public string Serialnumber { get; set; }
    public System.Collections.Generic.List<Toner> Toners { get; set; } = new();

    public partial class Toner
    {
        public string Color { get; set; }
        public int ColorNr { get; set; }
        public int MaximumTonerLevel { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public int RemainingTonerLevel { get; set; }
    }
}

public static partial class ExtraDebugInfoExtensions
{
    // DispatchJob calls the debug field setter on the field itself
    public static string SetDebugField(this string field, string value, PrineMex.BL.IScanConfig scanConfig) => PrineMex.BaseClasses.ExtraDebugInfoEx.SetDebugField(field, value, scanConfig);
}
