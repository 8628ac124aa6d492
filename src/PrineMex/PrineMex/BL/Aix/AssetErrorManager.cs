namespace PrineMex.BL.Aix;

public partial class AssetErrorManager
{
    /// <summary>Removes the asset's stored scan errors (tblerrors), so that after a scan only its own errors remain.</summary>
    public void DeleteOldScanErrors(object assetIdNumeric, PrineMex.Utilities.Data.IDB database, System.Data.IDbConnection dbc) =>
        database.ExecuteNonQuery(dbc, "DELETE FROM tblerrors WHERE AssetID=@AssetID", database.NewDBParameter("@AssetID", assetIdNumeric));

    /// <summary>Stores one scan error of an asset (tblerrors).</summary>
    public void Add(object error)
    {
        var assetError = (PrineMex.Utilities.BaseClasses.AssetError)error;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var connection = db.NewDbConnection();
        db.OpenConn(connection);
        db.ExecuteNonQuery(connection, "INSERT INTO tblerrors (AssetID, ErrorType, Errortext) VALUES (@AssetID, @ErrorType, @Errortext)",
            db.NewDBParameter("@AssetID", assetError.AssetId), db.NewDBParameter("@ErrorType", (int)assetError.Errortype), db.NewDBParameter("@Errortext", assetError.ErrorText));
    }

    /// <summary>Removes the asset's stored errors of one type (a section that now scanned without it).</summary>
    public void RemoveErrorByAssetIdAndErrorType(object assetIdNumeric, object errorType, PrineMex.DL.DatabaseContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "DELETE FROM tblerrors WHERE AssetID = @AssetID AND ErrorType = @ErrorType",
            db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@ErrorType", (int)(PrineMex.Utilities.BaseClasses.AssetErrorType)errorType));
    }
}
