// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.HyperV;

public partial interface IHyperVGuestManager
{
    System.Nullable<int> GetGuestAssetIdByInstanceId(object systemName, Miletra.EF.Toolkit.IDbContext transverseDisposable);
    System.Collections.Generic.IEnumerable<PrineMex.Domain.AzureAd.HyperVGuest> GetHyperVGuestByGuestAssetId(System.Collections.Generic.List<int> assetIds, Miletra.EF.Toolkit.IDbContext dbContext);
    bool IsGuestAssetLinkedToDifferentInstance(object id, object instanceId, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveByHyperVGuestId(int value, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateGuestAssetId(object assetIdNumeric, int assetIdOfGuestWithSameMac, PrineMex.DL.DatabaseContext dbCxt);
}

public partial interface IHyperVLogManager
{
    bool AssetIsHyperVLogScannable(PrineMex.Domain.Asset asset, PrineMex.DL.DatabaseContext dbContext);
    void CleanupHyperVLogForHyperVGuestId(int value, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAllAndSave(object thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndCleanupHyperVLogForAssetIds(System.Collections.Generic.List<int> assetIds, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveOlderThanAndSave(int days, object thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    void SaveHyperVLogsOfAsset(PrineMex.Domain.HyperV.HyperVLogScanResult hyperVLogs, object assetIdNumeric, System.DateTime startDate, Miletra.EF.Toolkit.IDbContext dbContext);
    void ScanHyperVLogs(System.Collections.Generic.List<PrineMex.Domain.SystemCredential> credentials, PrineMex.Domain.Asset asset, System.DateTime databaseDateTime, PrineMex.DL.DatabaseContext dbContext);
}
