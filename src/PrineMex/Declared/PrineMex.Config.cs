// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Config;

public partial interface ICloudSyncStatusManager
{
    void AlignInstallationDetails(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, object arg1);
    void AlignInstallationDetails(object cloudConfiguration);
    void AlignJournalSyncSettings(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, object arg1);
    bool IsCloudLinkActive(object cloudConfiguration, System.Data.IDbConnection connection);
    void SyncFqdnToCloudIfChangedForSyncServer(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration);
}
