// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Lec.Enums;

public static partial class CloudConfigurationStatus
{
    public static object Active { get; set; }
    public static object Error { get; set; }
}
