// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Credentials;

public partial interface ILsFallBackListManager
{
    System.Collections.Generic.Dictionary<string, PrineMex.IBL.FallBackClass> LsFallBackProcessList { get; set; }
}

public partial interface IScannedCredentialsManager
{
    void SaveCustomScannedCredential(object myScanningAsset, object credentialsUsername, System.Data.IDbConnection sqlCon);
    void SaveScannedCredentials(object scanningAsset, System.Data.IDbConnection sqlConnection, PrineMex.Logging.LogSection aSSET_OS_WMI_RELEASEID);
}
