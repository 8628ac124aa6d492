// The IP scan's unique key of a device it could not identify as a Windows computer: the scan sets "<IP>\<site>" just before; a
// device rescanned by its stored asset (the rescan hands its AssetID) keeps the unique stored for it, so a moved IP updates that asset.
using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.IpScanning.Protocols;

public static partial class AssetUniqueSetter
{
    public static void SetAssetUnique(object asset)
    {
        var scanned = (PrineMex.Domain.Scanning.IScanningAsset)asset;
        if (scanned.AssetIdNumeric <= 0)
            return;
        using IDbConnection conn = DB.Instance.NewDbConnection();
        DB.Instance.OpenConn(conn);
        if (DB.Instance.ExecuteScalar(conn, "SELECT AssetUnique FROM tblAssets WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", scanned.AssetIdNumeric)) is string stored
            && !string.IsNullOrWhiteSpace(stored))
            scanned.AssetUnique = stored;
    }
}
