// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.IScanning.MsStore;

public partial interface IMsStoreScanningManager
{
    dynamic GetPackageStates(object arg0, object arg1, System.Collections.Generic.List<string> arg2, System.Action<dynamic> arg3);
    PrineMex.Domain.MsStore.MsStoreScanOutcome ScanMsStoreApps(object omsWMI, object options, object loggedOnUserSID, System.Action<dynamic> arg3);
}

public partial interface IWmiSqlServerManager
{
    System.Collections.Generic.List<PrineMex.Domain.SQL_Server.SqlServer> GetSqlServerVersions(object omsWMI, object options);
}
