// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo.Enums;

public enum EchoAssetGroupStatus { Disabled }

public enum EchoAssetStatus { Activated, Disabled }

public enum ScanResultType { Linux, Mac }
