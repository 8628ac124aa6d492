using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.Credentials;

/// <summary>The credentials of an asset's latest scans as the asset's scan time page shows them (tblAssets: LasttriedCredentials for
/// the last scan attempt, LastseenCredentials for the last successful scan, LasttriggeredCredentials for the last manual scan): the
/// names of the credentials a scan tried and those that connected.</summary>
public partial class ScannedCredentialsManager
{
    private static readonly HashSet<ScanMethod> Triggered = [ScanMethod.ScanNow, ScanMethod.ApiTrigger, ScanMethod.LsTrigger];

    /// <summary>A Windows, IP or SNMP scan's credentials (the asset's CredentialsTried and CredentialsUsed); a scan that tried none
    /// leaves the names of earlier scans.</summary>
    public void SaveScannedCredentials(object scanningAsset, System.Data.IDbConnection sqlConnection, PrineMex.Logging.LogSection logSection)
    {
        var asset = (IScanningAsset)scanningAsset;
        static string Names(object credentials) => string.Join(", ", ((IEnumerable<ICredential>)credentials).Select(c => c.DisplayName).Distinct());
        Save(asset, sqlConnection, Names(asset.CredentialsTried), Names(asset.CredentialsUsed));
    }

    /// <summary>An agent or push scan, under the name of the way it came (LsAgent, LsPush): tried and connected.</summary>
    public void SaveCustomScannedCredential(object myScanningAsset, object credentialsUsername, System.Data.IDbConnection sqlCon) =>
        Save((IScanningAsset)myScanningAsset, sqlCon, credentialsUsername?.ToString() ?? string.Empty, credentialsUsername?.ToString() ?? string.Empty);

    private static void Save(IScanningAsset asset, System.Data.IDbConnection connection, string tried, string used)
    {
        if (asset.AssetIdNumeric <= 0 || tried.Length == 0 && used.Length == 0)
        {
            return;
        }
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.OpenConn(connection);
        db.ExecuteNonQuery(connection, "UPDATE tblAssets SET LasttriedCredentials = IF(@Tried = '', LasttriedCredentials, @Tried), " +
                                       "LastseenCredentials = IF(@Used = '', LastseenCredentials, @Used), " +
                                       "LasttriggeredCredentials = IF(@Triggered AND @Tried <> '', @Tried, LasttriggeredCredentials) WHERE AssetID = @AssetID",
            db.NewDBParameter("@Tried", tried), db.NewDBParameter("@Used", used), db.NewDBParameter("@Triggered", Triggered.Contains(asset.ScanMethod)),
            db.NewDBParameter("@AssetID", asset.AssetIdNumeric));
    }
}
