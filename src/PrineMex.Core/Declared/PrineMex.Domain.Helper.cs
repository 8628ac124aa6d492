// Declared for the callers in 128_PrineMex and 056; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Helper;

public partial class TsysConfigCache
{
    public TsysConfigRow Config { get; set; }
}

/// <summary>The tsysconfig row the cache holds, with the columns its callers read.</summary>
public partial class TsysConfigRow
{
    public System.DateTime? MigrateToNetworkDiscovery { get; set; }
    public int AssetState { get; set; }
    public dynamic BlockInOnPrem { get; set; }
    public bool DoNotShrinkLogFiles { get; set; }
    public int InstallStatus { get; set; }
    public dynamic InstallationMode { get; set; }
    public string LatestLsPushVersion { get; set; }
    public int WolPort { get; set; }
}
