// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.IScanning.Windows.FirewallScanning;

public partial interface IFirewallManager
{
    void GetFirewallRules(object myScanningAsset, System.Data.DataTable rstNewScan);
}
