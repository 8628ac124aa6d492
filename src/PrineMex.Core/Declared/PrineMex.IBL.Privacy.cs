// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Privacy;

public interface IPrivacyManager
{
    bool AllowsMetrics(System.Data.IDbConnection conn);
    void FixWebServerTypeForSmartInstall(bool isNewInstall, System.Data.IDbConnection conn);
}

