// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Echo;


public partial class EchoRelayConfig
{
    public System.Guid? AgentKey { get; set; }
    public bool Enabled { get; set; }
    public object LastDataSync { get; set; }
    public bool OverrideAvailable { get; set; }
    public System.Guid? RelayKey { get; set; }
    public bool RequestDisable { get; set; }
    public bool RequestOverride { get; set; }
    public bool RequestValidation { get; set; }
}

public static partial class LsAgentScanSourceMethods
{
    public static object GetDescription(object lsAgentScanSource) => lsAgentScanSource is System.Enum source ? global::PrineMex.Utilities.EnumExtensions.GetDescription(source) : lsAgentScanSource;
}

public partial class LsScanInfo
{
    public PrineMex.LsAgentScanSource AgentScanSource { get; set; }
    public System.Guid AssetId { get; set; }
    public object AssetType { get; set; }
    public object AssetUnique { get; set; }
    public string DecompressedData { get; set; }
    public bool FromLsAgent { get; set; }
    public string LsAgentVersion { get; set; }
    public object ScanDate { get; set; }
}

public static partial class RelayEnrolmentBackoff
{
    // no failures: the base interval (RelayJob). How far failures stretch it (growth, cap, jitter size) the repo does not tell.
    public static System.TimeSpan Interval(int consecutiveRejections, System.TimeSpan baseInterval, double arg2) => consecutiveRejections == 0 ? baseInterval : throw new NotImplementedException();
}

public partial class EchoAsset
{
    public int? AssetID { get; set; }
    public object AssetType { get; set; }
    public object Created { get; set; }
    public System.Guid EchoGroupID { get; set; }
    public System.Guid Id { get; set; }
    public PrineMex.BL.Echo.Enums.EchoAssetStatus Status { get; set; }
    public string Version { get; set; }
}
