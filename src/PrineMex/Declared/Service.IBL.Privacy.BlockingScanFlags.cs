// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Service.IBL.Privacy.BlockingScanFlags;

public static partial class Enum
{
    public static dynamic ActiveScanning { get; set; }
}
