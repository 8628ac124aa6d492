// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Linux.Dto;

public partial class LinuxUser
{
}

// the system record of the host's SMBIOS tool
public partial class SmbiosCommandsSystemDto
{
    public string Manufacturer { get; set; }
    public string Model { get; set; }
    public string Version { get; set; }
    public string Serial { get; set; }
    public string Uuid { get; set; }
}

public partial class UserUidMinMaxDto
{
}

