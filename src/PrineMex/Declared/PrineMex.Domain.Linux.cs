// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Linux;

public static partial class LinuxSoftwareType
{
    public static object Application { get; set; }
}
