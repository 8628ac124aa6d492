// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.UpgradeActions;

public partial interface ICheckNegotiatedTerms : IUpgradeAction
{
}

public partial interface ICloudUnlinkingManager
{
    bool Unlink(object thisServer);
}

public partial interface IPerformUnlinkCloudInstallationWithoutDataDeletion : IUpgradeAction
{
}

// Runs the upgrade actions once when a newer service version starts on the database. TsysConfig.UpgradeActionsVersion
// holds the version they last ran for; a database without one is a fresh install with nothing to upgrade from.
public partial class UpgradeActionManager
{
    private readonly PrineMex.BL.IScanConfig scanConfig;

    private readonly PrineMex.Utilities.Data.IDB db;

    private readonly IUpgradeAction[] actions;

    // in the order DiContainer registers them: recognition is prefilled before negotiated terms may switch it off again
    public UpgradeActionManager(PrineMex.BL.IScanConfig scanConfig, PrineMex.Utilities.Data.IDB db, IPerformUnlinkCloudInstallationWithoutDataDeletion unlinkCloudInstallation, PrineMex.IBL.Recognition.IPrefillRecognition prefillRecognition, ICheckNegotiatedTerms checkNegotiatedTerms, ICreateAssetChangeLog createAssetChangeLog)
    {
        this.scanConfig = scanConfig;
        this.db = db;
        actions = new IUpgradeAction[] { unlinkCloudInstallation, prefillRecognition, checkNegotiatedTerms, createAssetChangeLog };
    }

    public void HandleUpgrade()
    {
        using var connection = db.NewDbConnection(0, "HandleUpgrade");
        connection.Open();
        string version = PrineMex.Utilities.Utils.FixDbNull<string>(db.ExecuteScalar(connection, "SELECT UpgradeActionsVersion FROM TsysConfig"));
        if (!string.IsNullOrEmpty(version) && PrineMex.Utilities.Strings.MyStrings.CompareVersions(scanConfig.ServiceVersion, version) <= 0)
        {
            return;
        }
        if (!string.IsNullOrEmpty(version))
        {
            foreach (IUpgradeAction action in actions)
            {
                action.Execute(version);
            }
        }
        db.ExecuteNonQuery(connection, "UPDATE TsysConfig SET UpgradeActionsVersion = @Version", db.NewDBParameter("@Version", scanConfig.ServiceVersion));
    }
}

public partial class VerifyAndUpdateAgentVersions
{
    public void Execute(System.Data.IDbConnection conn) => throw new NotImplementedException();
}
