// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.AssetChangeLog;

public partial interface IAssetChangeTracker
{
    void AddChangeLogForChangedAsset(System.Data.DataRow dr, object assetIdNumeric, object softwareDetectionScan, System.Action saveAction, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> changeSourceTypes);
    void AddChangeLogForChangedAsset(object id, object recognition, System.Action arg2, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> fieldChanges);
    void AddChangeLogForChangedAsset(PrineMex.Domain.Asset asset, PrineMex.Domain.AssetCustom assetCustom);
    void AddChangeLogForChangedAssetCustom(System.Data.DataRow row, object assetIdNumeric, object softwareDetectionScan, System.Action updateChangesAction, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> changeSourceTypes);
    void AddChangeLogForChangedAssetCustom(object id, object recognition, System.Func<PrineMex.Domain.AssetCustom> dbAction, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> fieldChanges);
    void AddChangeLogForNewAsset(System.Data.DataRow dr, object assetIdNumeric, object softwareDetectionScan, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> changeSourceTypes);
    void AddChangeLogForNewAssetCustom(System.Data.DataRow row, object assetIdNumeric, object softwareDetectionScan, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> changeSourceTypes);
    void CreateChangeLogsForExistingAsset(PrineMex.Domain.Asset item2, object arg1, Miletra.EF.Toolkit.IDbContext context);
    bool IsAssetFieldUpdatedBySource(int assetId, PrineMex.Domain.Enums.AssetField field, PrineMex.Domain.Enums.AssetChangeSource x);
}
