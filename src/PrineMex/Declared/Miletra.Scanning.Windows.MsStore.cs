// Declared for the callers in 128_PrineMex and 084; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.MsStore;

public partial class MsStoreScanningManager : Miletra.IScanning.MsStore.IMsStoreScanningManager
{
    public System.Collections.Generic.Dictionary<string, PrineMex.Domain.MsStore.MsStorePackageState> GetPackageStates(System.Management.ManagementScope arg0, System.Management.ConnectionOptions arg1, System.Collections.Generic.List<string> arg2, System.Action<string> arg3) => throw new NotImplementedException();
    public PrineMex.Domain.MsStore.MsStoreScanOutcome ScanMsStoreApps(System.Management.ManagementScope omsWMI, System.Management.ConnectionOptions options, string loggedOnUserSID, System.Action<string> arg3) => throw new NotImplementedException();
}
