// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.FirewallScanning;

public partial class FirewallManager : Miletra.IScanning.Windows.FirewallScanning.IFirewallManager
{
    // the rules' names as the shell's MUI cache resolves them ("@file,-id")
    private readonly Miletra.Scanning.Helper.IMuiCacheManager _muiCacheManager;

    public FirewallManager(Miletra.Scanning.Helper.IMuiCacheManager muiCacheManager) => _muiCacheManager = muiCacheManager;

    public void GetFirewallRules(object myScanningAsset, System.Data.DataTable rstNewScan) => throw new NotImplementedException();
}
