// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.IScanning.MsStore;

public partial interface IMsStoreScanningManager
{
    System.Collections.Generic.Dictionary<string, PrineMex.Domain.MsStore.MsStorePackageState> GetPackageStates(System.Management.ManagementScope arg0, System.Management.ConnectionOptions arg1, System.Collections.Generic.List<string> arg2, System.Action<string> arg3);
    PrineMex.Domain.MsStore.MsStoreScanOutcome ScanMsStoreApps(System.Management.ManagementScope omsWMI, System.Management.ConnectionOptions options, string loggedOnUserSID, System.Action<string> arg3);
}

public partial interface IWmiSqlServerManager
{
    System.Collections.Generic.List<PrineMex.Domain.SQL_Server.SqlServer> GetSqlServerVersions(object omsWMI, object options);
}
