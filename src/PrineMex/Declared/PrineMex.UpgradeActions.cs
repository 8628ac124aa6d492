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

// Keeps the agent versions on tblAssets as an agent scan leaves them (IpScanner.SetLsAgentScanDates): besides
// LsAgentVersion, the version of the path the scan came through (direct or relay). Assets whose direct and relay versions
// are both unset, scanned before the two were kept apart, get LsAgentVersion under the path they were last scanned through.
public partial class VerifyAndUpdateAgentVersions
{
    private readonly PrineMex.Utilities.Data.IDB db;

    public VerifyAndUpdateAgentVersions(PrineMex.Utilities.Data.IDB db) => this.db = db;

    public void Execute(System.Data.IDbConnection conn)
    {
        const string unsplit = "LsAgentVersion IS NOT NULL AND LsAgentVersionDirect IS NULL AND LsAgentVersionThroughRelay IS NULL";
        int updated = db.ExecuteNonQuery(conn, "UPDATE tblAssets SET LsAgentVersionThroughRelay = LsAgentVersion WHERE " + unsplit
            + " AND LastLsAgentThroughRelay IS NOT NULL AND (LastLsAgentDirect IS NULL OR LastLsAgentThroughRelay > LastLsAgentDirect)");
        updated += db.ExecuteNonQuery(conn, "UPDATE tblAssets SET LsAgentVersionDirect = LsAgentVersion WHERE " + unsplit);
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.MAIN_PROGRAM_SERVICESTART, PrineMex.Logging.LogLevel.Info, $"Agent versions updated on {updated} assets");
    }
}
