// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Credentials;

public partial interface ILapsCredentialManager
{
    void CleanupExpired(int days, Miletra.EF.Toolkit.IDbContext context);
}

public partial class PrivacyManager : PrineMex.IBL.Privacy.IPrivacyManager
{
    // the privacy option "metrics may be gathered" (tsysconfig.senddata, as the web console's privacy options write it)
    public bool AllowsMetrics(System.Data.IDbConnection conn) =>
        System.Convert.ToBoolean(PrineMex.DL.Infrastructure.DB.Instance.ExecuteScalar(conn, "SELECT senddata FROM tsysconfig"));
    // an install the service has seen before keeps the web server type it has; what a new smart install gets is not in the repo
    public void FixWebServerTypeForSmartInstall(bool isNewInstall, System.Data.IDbConnection conn)
    {
        if (!isNewInstall) return;
        throw new NotImplementedException();
    }
    public PrivacyManager(System.IServiceProvider services, PrineMex.Config.ScanConfiguration scanConfiguration) { }
}

public partial class ScannedCredentialsManager : PrineMex.IBL.Credentials.IScannedCredentialsManager
{
}
