// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Linux.Dto;

public partial class LinuxUser
{
}

public partial class SmbiosCommandsSystemDto
{
}

public partial class UserUidMinMaxDto
{
}

