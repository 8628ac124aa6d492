// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.FirewallScanning;

public partial class FirewallManager : Miletra.IScanning.Windows.FirewallScanning.IFirewallManager
{
    public void GetFirewallRules(object myScanningAsset, System.Data.DataTable rstNewScan) => throw new NotImplementedException();
}
