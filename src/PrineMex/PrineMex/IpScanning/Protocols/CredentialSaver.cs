// The IP scan's static way to the scanned credentials manager (the Windows scan calls the same member on it).
namespace PrineMex.IpScanning.Protocols;

public static partial class CredentialSaver
{
    public static void SaveScannedCredentials(object asset, System.Data.IDbConnection connection, PrineMex.Logging.LogSection gENERAL) =>
        PrineMex.DiContainer.GetInstance<PrineMex.IBL.Credentials.IScannedCredentialsManager>().SaveScannedCredentials(asset, connection, gENERAL);
}
