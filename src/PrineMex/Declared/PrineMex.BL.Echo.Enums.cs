// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Echo.Enums;

// tblEchoGroups.Status: 0 enabled, 1 disabled (as the web console's agent pages store it)
public enum EchoAssetGroupStatus { Enabled, Disabled }

public enum EchoAssetStatus { Activated, Disabled }

public enum ScanResultType { Linux, Mac }
