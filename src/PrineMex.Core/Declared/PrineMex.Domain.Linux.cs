// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Linux;

public partial class LinuxBaseboard
{
    public string Manufacturer { get; set; }
    public string ProductName { get; set; }
    public string Version { get; set; }
    public string SerialNumber { get; set; }
    public string LocationInChassis { get; set; }
    public string Type { get; set; }
}

// where the host's SMBIOS tools are (dmidecode, Solaris' smbios) and whether they may run with sudo
public partial class SmbiosCommandsInfo
{
    public string DmidecodePath { get; set; }
    public string SmbiosPath { get; set; }
    public bool UseSudo { get; set; }
}


public partial class LinuxBios
{
    public string Vendor { get; set; }
    public string Version { get; set; }
    public string ReleaseDate { get; set; }
    public string Address { get; set; }
    public string RuntimeSize { get; set; }
    public string RomSize { get; set; }
}

public partial class LinuxEnclosure
{
    public string Manufacturer { get; set; }
    public string Type { get; set; }
    public string Version { get; set; }
    public string SerialNumber { get; set; }
    public string AssetTag { get; set; }
    public string Lock { get; set; }
    public string SecurityStatus { get; set; }
}

public partial class LinuxFileInfo
{
}

public partial class LinuxGraphicsCard
{
    public string Name { get; set; }
    public string Manufacturer { get; set; }
    public string SubsystemName { get; set; }
    public string SubsystemManufacturer { get; set; }
    public string Type { get; set; }
    public string DeviceId { get; set; }
}

public partial class LinuxGroup
{
}

public partial class LinuxHardDisk
{
    public string Filesystem { get; set; }
    public string Type { get; set; }
    public string Size { get; set; }
    public string Used { get; set; }
    public string Available { get; set; }
    public string Percentage { get; set; }
    public string MountedOn { get; set; }
}

public partial class LinuxLogicalVolume
{
}

public partial class LinuxMemoryController
{
    public string SupportedInterleave { get; set; }
    public string CurrentInterleave { get; set; }
    public string MaxMemoryModuleSize { get; set; }
    public string MaxTotalMemorySize { get; set; }
    public string MemoryModuleVoltage { get; set; }
    public string NumberOfSlots { get; set; }
    public string SupportedSpeeds { get; set; }
    public string SupportedMemTypes { get; set; }
}

public partial class LinuxMemoryDevice
{
    public string Locator { get; set; }
    public string BankLocator { get; set; }
    public string Size { get; set; }
    public string Type { get; set; }
    public string TypeDetail { get; set; }
    public string Speed { get; set; }
    public string FormFactor { get; set; }
    public string TotalWidth { get; set; }
    public string DataWidth { get; set; }
    public string Set { get; set; }
    public string Manufacturer { get; set; }
    public string SerialNumber { get; set; }
}

public partial class LinuxMemoryModule
{
    public string Socket { get; set; }
    public string BankConnections { get; set; }
    public string CurrentSpeed { get; set; }
    public string Type { get; set; }
    public string InstalledSize { get; set; }
    public string EnabledSize { get; set; }
    public string ErrorStatus { get; set; }
}

public partial class LinuxNetworkDetection
{
    public string Name { get; set; }
    public string Mac { get; set; }
    public string Mask { get; set; }
    public string Broadcast { get; set; }
    public string Gateway { get; set; }
    public string Ip4 { get; set; }
    public string Ip6 { get; set; }
    public string LinkEncap { get; set; }
    public string Scope { get; set; }
}

public partial class LinuxOpticalDrive
{
    public string Vendor { get; set; }
    public string Path { get; set; }
    public string Product { get; set; }
    public string Bus { get; set; }
    public string Mount { get; set; }
}

public partial class LinuxPciCard
{
    public string Name { get; set; }
    public string Manufacturer { get; set; }
    public string SubsystemName { get; set; }
    public string SubsystemManufacturer { get; set; }
    public string Type { get; set; }
    public string DeviceId { get; set; }
}

public partial class LinuxPhysicalHardDisk
{
}

public partial class LinuxPhysicalProcessor
{
    public string ModelName { get; set; }
    public int Sockets { get; set; }
}

public partial class LinuxPhysicalVolume
{
}

public partial class LinuxProcessor
{
    public string Socket { get; set; }
    public string Type { get; set; }
    public string Family { get; set; }
    public string Manufacturer { get; set; }
    public string ID { get; set; }
    public string Version { get; set; }
    public string Voltage { get; set; }
    public string ExternalClock { get; set; }
    public string MaxSpeed { get; set; }
    public string CurrentSpeed { get; set; }
    public string Status { get; set; }
    public string SerialNumber { get; set; }
}

public partial class LinuxSoftware
{
    public string Name { get; set; }
    public string Version { get; set; }
    public string Release { get; set; }
    public string Architecture { get; set; }
    public string InstallDate { get; set; }
    public string Description { get; set; }
}

public partial class LinuxSoundCard
{
    public string Name { get; set; }
    public string Manufacturer { get; set; }
    public string Parent { get; set; }
}

public partial class LinuxUserLogon
{
}

public partial class LinuxVolumeGroup
{
}

