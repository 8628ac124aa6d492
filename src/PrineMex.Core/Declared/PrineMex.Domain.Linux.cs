// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Linux;

public partial class LinuxBaseboard
{
}

public partial class SmbiosCommandsInfo
{
}


public partial class LinuxBios
{
}

public partial class LinuxEnclosure
{
}

public partial class LinuxFileInfo
{
}

public partial class LinuxGraphicsCard
{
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
}

public partial class LinuxMemoryDevice
{
}

public partial class LinuxMemoryModule
{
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
}

public partial class LinuxPciCard
{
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
}

public partial class LinuxUserLogon
{
}

public partial class LinuxVolumeGroup
{
}

