namespace PrineMex.BL.Aix;

public partial class AssetErrorManager
{
    /// <summary>Removes the asset's stored scan errors (tblerrors), so that after a scan only its own errors remain.</summary>
    public void DeleteOldScanErrors(object assetIdNumeric, PrineMex.Utilities.Data.IDB database, System.Data.IDbConnection dbc) =>
        database.ExecuteNonQuery(dbc, "DELETE FROM tblerrors WHERE AssetID=@AssetID", database.NewDBParameter("@AssetID", assetIdNumeric));
}
