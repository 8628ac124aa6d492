// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL;


public static partial class HostTypes
{
    public static int WINDOWS { get; set; }
}

