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
}

public partial class LinuxPhysicalVolume
{
}

public partial class LinuxProcessor
{
}

public partial class LinuxSoftware
{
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

