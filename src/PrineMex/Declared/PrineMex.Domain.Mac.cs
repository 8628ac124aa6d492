// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Mac;

public partial class ApplicationRule
{
    public object Name { get; set; }
    public object State { get; set; }
}

public partial class ComputerScanResult
{
    public string LsAgentVersion { get; set; }
    public System.Collections.Generic.LinkedList<string> MacAddresses { get; set; }
    public PrineMex.BL.Echo.Enums.ScanResultType ScanResultType { get; set; }
}

public partial class DeprecatedLinuxScanResult
{
    public global::System.Collections.Generic.List<LinuxPciCardInfo> GraphicsCards { get; set; }
    public global::System.Collections.Generic.List<LinuxHardDiskInfo> HardDisks { get; set; }
    public global::System.Collections.Generic.List<LinuxNetworkDetectionInfo> NetworkDetection { get; set; }
    public global::System.Collections.Generic.List<LinuxOpticalDriveInfo> OpticalDrives { get; set; }
    public global::System.Collections.Generic.List<LinuxPciCardInfo> PciCards { get; set; }
    public LinuxSMBiosInfo SmBiosInfo { get; set; }
    public global::System.Collections.Generic.List<LinuxSoftwareInfo> Software { get; set; }
    public global::System.Collections.Generic.List<LinuxSoundCardInfo> SoundCards { get; set; }
    public LinuxSystemInfo System { get; set; }
    public global::System.Collections.Generic.List<LinuxVolumeInfo> Volumes { get; set; }
}

public partial class LinuxHardDiskInfo
{
    public string Available { get; set; }
    public string Filesystem { get; set; }
    public string MountedOn { get; set; }
    public string Percentage { get; set; }
    public string Size { get; set; }
    public string Used { get; set; }
}

public partial class LinuxNetworkDetectionInfo
{
    public string Broadcast { get; set; }
    public string Gateway { get; set; }
    public string Ip4 { get; set; }
    public string Ip6 { get; set; }
    public string LinkEncap { get; set; }
    public string Mac { get; set; }
    public string Mask { get; set; }
    public string Name { get; set; }
    public string Scope { get; set; }
}

public partial class LinuxOpticalDriveInfo
{
    public string Bus { get; set; }
    public string BusType { get; set; }
    public string Mount { get; set; }
    public string Path { get; set; }
    public string Product { get; set; }
    public string Vendor { get; set; }
}

public partial class LinuxPciCardInfo
{
    public string DeviceId { get; set; }
    public string Manufacturer { get; set; }
    public string Name { get; set; }
    public string SubsystemManufacturer { get; set; }
    public string SubsystemName { get; set; }
    public string Type { get; set; }
}

public partial class LinuxSMBiosInfo
{
    public PrineMex.Linux.SMBiosItem BaseBoardInfo { get; set; }
    public PrineMex.Linux.SMBiosItem BiosBiosInfo { get; set; }
    public PrineMex.Linux.SMBiosItem BootStatus { get; set; }
    public PrineMex.Linux.SMBiosItem Enclosure { get; set; }
    public PrineMex.Linux.SMBiosItem MemoryControllerInfo { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Linux.SMBiosItem> MemoryDeviceInfo { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Linux.SMBiosItem> MemoryModuleInfo { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Linux.SMBiosItem> ProcessorInfo { get; set; }
    public PrineMex.Linux.SMBiosItem SystemInfo { get; set; }
}

public partial class LinuxSoftwareInfo
{
    public string Architecture { get; set; }
    public string InstallDate { get; set; }
    public string Name { get; set; }
    public string Release { get; set; }
    public string Version { get; set; }
}

public partial class LinuxSoundCardInfo
{
    public string Manufacturer { get; set; }
    public string Name { get; set; }
    public string Parent { get; set; }
}

public partial class LinuxSystemInfo
{
    public int CpuCount { get; set; }
    public string CpuName { get; set; }
    public string HardwarePlatform { get; set; }
    public string KernelName { get; set; }
    public string KernelRelease { get; set; }
    public string KernelVersion { get; set; }
    public string MachineHardwareName { get; set; }
    public string Manufacturer { get; set; }
    public string NetworkNodeHostname { get; set; }
    public string OperatingSystem { get; set; }
    public string OsRelease { get; set; }
    public string ProcessorType { get; set; }
    public string Serial { get; set; }
    public string TotalMemory { get; set; }
}

public partial class LinuxVolumeInfo
{
    public string Label { get; set; }
    public string Mounted { get; set; }
    public string MountPoint { get; set; }
    public string Path { get; set; }
    public string Size { get; set; }
    public string Type { get; set; }
}

public partial interface IHasLoggingDescription
{
}

public partial interface IMacApplicationRepository
{
    void BulkDeleteAndSave(System.Collections.Generic.IEnumerable<PrineMex.Domain.Mac.MacApplication> macApplicationsToDelete, Miletra.EF.Toolkit.IDbContext context);
    void BulkInsertAndSave(System.Collections.Generic.List<PrineMex.Domain.Mac.MacApplication> macApplicationsToInsert, Miletra.EF.Toolkit.IDbContext context);
    void BulkUpdateAndSave(System.Collections.Generic.List<PrineMex.Domain.Mac.MacApplication> macApplicationsToUpdate, Miletra.EF.Toolkit.IDbContext context);
    System.Collections.Generic.List<PrineMex.Domain.Mac.MacApplication> GetByAssetIdWithSoftwareUnis(int assetId, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IRecognitionData
{
    string Brand { get; set; }
    string MacAddress { get; set; }
    string Model { get; set; }
    string OsBuild { get; set; }
    int? OsId { get; set; }
    string OsName { get; set; }
    string OsVersion { get; set; }
    string Serial { get; set; }
    PrineMex.Utilities.BaseClasses.AssetTypes Type { get; set; }
}

public static partial class LinuxScanMapper
{
    // a newer agent's layout: kept on the asset for LinuxScanningManager.SaveLinuxInfo; name, maker, serial, IP and MAC as the older one's
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapLinuxScanResultToAsset(PrineMex.Domain.Mac.LinuxScanResult scanner, global::PrineMex.Domain.Scanning.ScanningAsset asset)
    {
        asset.LinuxScanResult = scanner;
        asset.Hostname = scanner.System?.NetworkNodeHostname;
        asset.Manufacturer = scanner.System?.Manufacturer;
        asset.SerialNumber = scanner.System?.Serial;
        var nic = scanner.NetworkDetection?.FirstOrDefault(n => !string.IsNullOrWhiteSpace(n.Ip4) && !n.Ip4.StartsWith("127."));
        asset.IpAddress = nic?.Ip4;
        asset.Mac = nic?.Mac;
        return asset;
    }
    // the older agents' layout: kept on the asset for LinuxScanningRepository.SaveLinuxInfo; name, maker and serial from
    // the system section, IP and MAC from the first detected interface with an IPv4 address other than loopback
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapLinuxScanResultToAsset(PrineMex.Domain.Mac.DeprecatedLinuxScanResult scanner, PrineMex.Domain.Scanning.IScanningAsset asset)
    {
        var scanningAsset = (global::PrineMex.Domain.Scanning.ScanningAsset)asset;
        scanningAsset.DeprecatedLinuxScanResult = scanner;
        scanningAsset.Hostname = scanner.System?.NetworkNodeHostname;
        scanningAsset.Manufacturer = scanner.System?.Manufacturer;
        scanningAsset.SerialNumber = scanner.System?.Serial;
        var nic = scanner.NetworkDetection?.FirstOrDefault(n => !string.IsNullOrWhiteSpace(n.Ip4) && !n.Ip4.StartsWith("127."));
        scanningAsset.IpAddress = nic?.Ip4;
        scanningAsset.Mac = nic?.Mac;
        return scanningAsset;
    }
}

// the newer layout of a Linux scan (an SSH scan's, a newer agent's): the sections as the Linux commands (140) give them
public partial class LinuxScanResult
{
    public LinuxSystemInfo System { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxPhysicalProcessor> PhysicalProcessors { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxHardDisk> HardDisks { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxNetworkDetection> NetworkDetection { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxSoftware> Software { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxPciCard> PciCards { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxGraphicsCard> GraphicsCards { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxSoundCard> SoundCards { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxOpticalDrive> OpticalDrives { get; set; }
    // HAL's volumes, as the older layout keeps them (140 reads each of their properties on its own)
    public global::System.Collections.Generic.List<LinuxVolumeInfo> Volumes { get; set; }
    // the SMBIOS sections: null where the host's tool could not be run
    public PrineMex.Domain.Linux.LinuxBaseboard Baseboard { get; set; }
    public PrineMex.Domain.Linux.LinuxBios Bios { get; set; }
    public PrineMex.Domain.Linux.LinuxEnclosure Enclosure { get; set; }
    public PrineMex.Domain.Linux.LinuxMemoryController MemoryController { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxMemoryDevice> MemoryDevices { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxMemoryModule> MemoryModules { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxProcessor> Processors { get; set; }
}

public partial class LinuxSystem
{
}

public partial class MacApplication
{
    public int AssetId { get; set; }
    public object CatalogSoftwareId { get; set; }
    public string Description { get; set; }
    public object Has64BitIntelCode { get; set; }
    public object InstallDate { get; set; }
    public object LastChanged { get; set; }
    public string Path { get; set; }
    public string RuntimeEnvironment { get; set; }
    public PrineMex.Domain.Softwares.SoftwareUni SoftwareUni { get; set; }
    public object SoftwareUniId { get; set; }
    public string Version { get; set; }
}

public partial class MacDiscBurning
{
    public object BurnSupport { get; set; }
    public dynamic BurnUnderrunProt { get; set; }
    public object Cache { get; set; }
    public object CDWrite { get; set; }
    public object DVDWrite { get; set; }
    public object Firmware { get; set; }
    public object Interconnect { get; set; }
    public dynamic Media { get; set; }
    public object Name { get; set; }
    public dynamic ReadDVD { get; set; }
    public object WriteStrategies { get; set; }
}

public partial class MacDisplay
{
    public string BuiltIn { get; set; }
    public object CoreImage { get; set; }
    public object Depth { get; set; }
    public object DeviceType { get; set; }
    public object DisplayType { get; set; }
    public string Main { get; set; }
    public object Mirror { get; set; }
    public string Online { get; set; }
    public object QuartzExtreme { get; set; }
    public object Resolution { get; set; }
}

public partial class MacFirewall
{
    public System.Collections.Generic.List<PrineMex.Domain.Mac.ApplicationRule> ApplicationRules { get; set; }
    public string GlobalState { get; set; }
    public string LoggingEnabled { get; set; }
    public System.Collections.Generic.List<PrineMex.Domain.Mac.ServiceRule> ServiceRules { get; set; }
    public string StealthEnabled { get; set; }
}

public partial class MacHardDisk
{
    public object Available { get; set; }
    public object Filesystem { get; set; }
    public object MountedOn { get; set; }
    public object Percentage { get; set; }
    public object Size { get; set; }
    public object Used { get; set; }
}

public partial class MacLastUser
{
    public object IpAddress { get; set; }
    public System.DateTime Login { get; set; }
    public string Name { get; set; }
}

public partial class MacMemory
{
    public object Name { get; set; }
    public string Size { get; set; }
    public object Speed { get; set; }
    public object Status { get; set; }
    public object Type { get; set; }
}

public partial class MacNetwork
{
    public object BSDDeviceName { get; set; }
    public dynamic Ethernet { get; set; }
    public object Hardware { get; set; }
    public dynamic IPv4 { get; set; }
    public dynamic IPv6 { get; set; }
    public object Name { get; set; }
    public bool ServiceOrder { get; set; }
    public object Type { get; set; }
}

public partial class MacNetworkVolume
{
    public dynamic AutoMounted { get; set; }
    public object Fsmtnonname { get; set; }
    public object Fstypename { get; set; }
    public object mntfromname { get; set; }
    public object Name { get; set; }
}

public partial class MacOsInfo
{
}

public partial class MacScanResult
{
    public string LsAgentVersion { get; set; }
    public global::System.Collections.Generic.List<MacApplication> MacApplicationList { get; set; }
    public global::System.Collections.Generic.List<MacDiscBurning> MacDiscBurning { get; set; }
    public global::System.Collections.Generic.List<PrineMex.Utilities.Data.MacDisplayDataType> MacDisplays { get; set; }
    public global::System.Collections.Generic.List<MacFireWire> MacFireWires { get; set; }
    public MacFirewall MacFirewall { get; set; }
    public global::System.Collections.Generic.List<MacHardDisk> MacHardDisks { get; set; }
    public MacHwOverview MacHwOverview { get; set; }
    public global::System.Collections.Generic.List<MacLastUser> MacLastUsers { get; set; }
    // a scan without module details keeps an empty list: the memory save takes the overview's total then (MacRepository.InsertMacMemory)
    public global::System.Collections.Generic.List<MacMemory> MacMemories { get; set; } = new();
    public global::System.Collections.Generic.List<MacModem> MacModems { get; set; }
    public global::System.Collections.Generic.List<MacNetworkVolume> MacNetworkVolumes { get; set; }
    public global::System.Collections.Generic.List<MacNetwork> MacNetworks { get; set; }
    public MacOsDetails MacOSInfo { get; set; }
}

public partial class MacFireWire
{
    public string MaxSpeed { get; set; }
    public string Name { get; set; }
}

public partial class MacHwOverview
{
    public string BootROMVersion { get; set; }
    public string BusSpeed { get; set; }
    public string CPUSpeed { get; set; }
    public string CPUType { get; set; }
    public string L2CachePerCPU { get; set; }
    public string MachineModel { get; set; }
    public string MachineName { get; set; }
    public string Memory { get; set; }
    public string NrOfCPUs { get; set; }
    public string Packages { get; set; }
    public string PlatformUUID { get; set; }
    public string SerialNumber { get; set; }
    public string SMCVersionSystem { get; set; }
}

public partial class MacModem
{
    public string CountryInfo { get; set; }
    public string DriverInfo { get; set; }
    public string HwVersion { get; set; }
    public string InterfaceType { get; set; }
    public string Model { get; set; }
    public string Modulation { get; set; }
}

public partial class MacOsDetails
{
    public string BootMode { get; set; }
    public string BootVolume { get; set; }
    public string ComputerName { get; set; }
    public string KernelVersion { get; set; }
    public string SecureVirtualMemory { get; set; }
    public string SixtyFourBitKernelAndExts { get; set; }
    public string SystemVersion { get; set; }
    public string UserName { get; set; }
}

public enum OperatingSystemFamily { Windows, Mac, Linux }

// tblSoftwareUni.OSType: 0 (the column's default) none given, 1 Windows (SoftwareScanner), 2 Mac
public enum OsType { None = 0, Mac = 2 }

// what an agent asks of /lsagent (LsAgentManager): its configuration, to hand in a scan (answered with the configuration), the installer
public enum RequestAction { Invalid, None, Config, Scan, Update, Hello }   // Hello: AutoUpdate's check that the service answers

public enum RequestFile { ScanFile }

public enum RequestParam { Action, Company, Asset, ClientVersion, OperatingSystem }

public partial class RequestVariable
{
    public PrineMex.Domain.Mac.RequestAction Action { get; set; }
    public System.Guid AssetKey { get; set; }
    public string ClientVersion { get; set; }
    public System.Guid CompanyKey { get; set; }
    public object OperatingSystem { get; set; }
    public object ScanFile { get; set; }
}

public partial class ServiceRule
{
    public object Name { get; set; }
    public object State { get; set; }
}
