// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo.Enums;

public static partial class EchoAssetGroupStatus
{
    public static object Disabled { get; set; }
}

public enum EchoAssetStatus { Activated, Disabled }

public enum ScanResultType { Linux, Mac }
