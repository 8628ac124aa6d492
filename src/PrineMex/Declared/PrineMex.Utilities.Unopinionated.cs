// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Unopinionated;

public static partial class WarrantyApiFailure
{
    // a failure marked as sent reached the vendor (WarrantyScraper.WithRetryFlag)
    public static bool ReachedTheManufacturer(Miletra.WarrantyScanning.ScrapingException ex) => ex.RequestSent;
}

public static partial class WarrantyCommon
{
    // a failed warranty scrape: its try time and error text on the asset's tblWarranty row (made when missing), as
    // WarrantyScanningService.SaveWarrantyTry records a try and BuildClearErrorQuery clears the error
    public static void SaveError(object scanningAsset, string message, PrineMex.Utilities.Data.IDB db, PrineMex.Utilities.IDateTimeService dateTimeService)
    {
        var assetId = ((PrineMex.Domain.Scanning.IScanningAsset)scanningAsset).AssetIdNumeric;
        var now = dateTimeService.GetDatabaseDateTime();
        System.Data.IDbDataParameter[] Parameters() => [db.NewDBParameter("@LastWarrantyTry", now), db.NewDBParameter("@Error", message), db.NewDBParameter("@AssetID", assetId)];
        if (db.ExecuteNonQuery("UPDATE tblWarranty SET LastWarrantyTry = @LastWarrantyTry, Error = @Error WHERE AssetID = @AssetID", Parameters()) == 0)
            db.ExecuteNonQuery("INSERT INTO tblWarranty (AssetID, LastWarrantyTry, Error) SELECT AssetID, @LastWarrantyTry, @Error FROM tblAssets WHERE AssetID = @AssetID", Parameters());
    }
}
