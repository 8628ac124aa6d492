namespace PrineMex.DL.Repositories;

public partial class FeatureRepository
{
    /// <summary>The asset's installed optional features (tblFeature) named so (tblFeatureUni caption or name).</summary>
    public List<string> GetByAssetIdAndFeatureName(object assetIdNumeric, string arg1, object context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset(PrineMex.BL.Aix.SoftwareManager.Connection((Miletra.EF.Toolkit.IDbContext)context),
            "SELECT u.featureCaption FROM tblFeature f JOIN tblFeatureUni u ON u.featuniid = f.featuniid WHERE f.AssetID = @AssetID AND (u.featureCaption = @Name OR u.featureName = @Name)",
            db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@Name", arg1));
        return rows.Rows.Cast<System.Data.DataRow>().Select(row => row[0].ToString()).ToList();
    }
}
