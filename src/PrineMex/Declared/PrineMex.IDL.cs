// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL;

public partial interface IAssetCustomRepository
{
    PrineMex.Domain.AssetCustom GetByAssetId(object id, Miletra.EF.Toolkit.IDbContext dbContext);
    PrineMex.Domain.AssetCustom UpdateAndSave(object assetCustom, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IAssetRepository
{
    bool DoAnyLsAgentWindowsAssetsExist(Miletra.EF.Toolkit.IDbContext arg0);
    PrineMex.Domain.Asset GetAssetByAssetUnique(object assetUnique);
    global::System.Collections.Generic.List<global::PrineMex.Domain.Asset> GetAssetByIdsAndScanServer(System.Collections.Generic.List<int> arg0, object thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    global::System.Collections.Generic.List<global::PrineMex.Domain.Asset> GetAssetsFromGroup(object assetGroupId, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.List<PrineMex.Domain.Asset> GetAssetsWithDeviceRecognition(Miletra.EF.Toolkit.IDbContext context);
    PrineMex.Domain.Asset GetAssetWithAssetCustom(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext context);
    System.Collections.Generic.IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(object ipAddress, object ipAddress1, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAndSave(PrineMex.Domain.Asset myDeviceAsset);
}

public partial interface ICitrixScanning
{
    void ScanXenserver(global::PrineMex.Domain.Scanning.IScanningAsset @myDevice, global::PrineMex.Utilities.Credentials.KeyRing @credentials);
}

public partial interface IDynamicGroupRepository
{
    System.Data.DataTable Querybuilder(object assetGroupId, object thisServer, System.Data.IDbConnection dbConnection, int arg3, bool arg4, bool arg5);
}

public partial interface IIndirectScanRepository
{
    void AddOrUpdateAndSave(int guestAssetId, object hyperV, PrineMex.DL.DatabaseContext databaseContext);
}

public partial interface ILastScanRepository
{
    void AddAndSave(PrineMex.Domain.LastScan newLastScan, Miletra.EF.Toolkit.IDbContext dbContext);
    dynamic GetLastScanByAssetIdAndCode(int assetId, object hypScantime, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndSave(object existingLastScan, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface ISystemConfigRepository
{
    PrineMex.LECServiceAgent.BL.Jobs.SystemConfig GetConfig(Miletra.EF.Toolkit.IDbContext dbContext);
    void SetBlockInOnPrem(int value, PrineMex.DL.DatabaseContext dbContext);
    void SetInstallStatus(object arg0, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAndSave(object config, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface ISystemUpdateRepository
{
    void UpdateCacheItems(Miletra.EF.Toolkit.IDbContext arg0, object cloudConfiguration);
    void UpdateCacheItemsWithOffset(Miletra.EF.Toolkit.IDbContext dbContext, int arg1, object licenseChange);
}
