// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL;

public partial interface IAssetCustomManager
{
    object GetAssetCustomByAssetId(object arg0, Miletra.EF.Toolkit.IDbContext dbContext);
    PrineMex.Domain.AssetCustom GetAssetCustomByAssetIdAsNoTracking(object assetIdNumeric, PrineMex.DL.DatabaseContext databaseContext);
    void SetAssetCustomState(object assetIds, object notActive, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IAssetMacAddressManager
{
    void CreateMacAddress(object assetMacAddress, object hyperV, Miletra.EF.Toolkit.IDbContext dbContext);
    dynamic GetAllAssetIdsByMacAddress(object hypervGuestNicAddress, Miletra.EF.Toolkit.IDbContext dbContext);
    void MarkLastSeenByScanType(object arg0, object scannedBy, bool arg2, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveMacAddressesForAssetId(object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IAssetManager
{
    PrineMex.Domain.Asset AddAndSaveHyperV(Miletra.EF.Toolkit.IDbContext transverseDisposable, PrineMex.Domain.Asset assetToAddHyperV, string arg2, string arg3);
    bool ApplyMacVendorToAsset(PrineMex.Domain.Asset asset, object macAddress);
    System.Collections.Generic.List<PrineMex.Domain.Asset> BuildAssetsForBulkInsert(System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ArpTableEntry> entries, Miletra.EF.Toolkit.IDbContext ctx, PrineMex.Domain.Enums.ScannedBy deviceDiscovery);
    void BulkInsertAssets(System.Collections.Generic.List<PrineMex.Domain.Asset> assetsToCreate, Miletra.EF.Toolkit.IDbContext ctx);
    PrineMex.Domain.Asset GetAsset(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext);
    PrineMex.Domain.Asset GetAssetAsNoTracking(object assetIdNumeric, PrineMex.DL.DatabaseContext databaseContext);
    PrineMex.Domain.Asset GetAssetByAssetUnique(string assetUnique, Miletra.EF.Toolkit.IDbContext dbContext);
    object GetAssetByMacAddress(object hypervGuestNicAddress, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.List<PrineMex.Domain.Asset> GetAssetRadarAssetsNotLastSeen(System.DateTime lastseenDateFilter, System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.AssetTypes> assetTypes, string thisServer, Miletra.EF.Toolkit.IDbContext context);
    System.Collections.Generic.Dictionary<string, PrineMex.Domain.Asset> GetAssetsByAssetUniques(System.Collections.Generic.List<string> requestedAssetUniques, Miletra.EF.Toolkit.IDbContext ctx);
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PrineMex.Domain.Asset>> GetAssetsByIpAddresses(System.Collections.Generic.List<string> ipAddresses, Miletra.EF.Toolkit.IDbContext ctx);
    System.Collections.Generic.Dictionary<string, PrineMex.Domain.Asset> GetAssetsByMacAddresses(System.Collections.Generic.List<string> macAddresses, Miletra.EF.Toolkit.IDbContext ctx);
    System.Collections.Generic.IList<PrineMex.Domain.Asset> GetAssetsNotYetAddedToRecognition(Miletra.EF.Toolkit.IDbContext context);
    dynamic GetHyperVGuestAssetByMac(object hypervGuestNicAddress, Miletra.EF.Toolkit.IDbContext dbContext);
    System.Collections.Generic.Dictionary<int, dynamic> GetLastScannedTimes(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext _context);
    void InsertAssetMacAddressesBulk(System.Collections.Generic.List<global::PrineMex.Domain.AssetMacAddress> enrichedMacs, Miletra.EF.Toolkit.IDbContext ctx);
    void InsertAssetMacAddressesBulk(object enrichedMacs, Miletra.EF.Toolkit.IDbContext ctx);
    bool IsScanNow(object assetIdNumeric, object waitDays, object mode, PrineMex.Logging.LogSection sECTION_WMIHYPERVLOGS, PrineMex.DL.DatabaseContext _context);
    void RemoveBy(int key, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAndSave(PrineMex.Domain.Asset asset, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateAndSaveBulk(System.Collections.Generic.List<PrineMex.Domain.Asset> assetsToUpdate, Miletra.EF.Toolkit.IDbContext ctx);
    void UpdateAssetCustomsBulk(System.Collections.Generic.List<PrineMex.Domain.AssetCustom> assetCustomsToUpdate, Miletra.EF.Toolkit.IDbContext ctx);
}

public partial interface ICleanup
{
    void CleanUp();
    int DeleteByAssetUnique(global::System.Data.IDbConnection @db, string @assetUnique);
}

public partial interface IIpScan
{
}

public partial interface ILocalInstallationNotificationManager
{
    void AddAndSave(PrineMex.Domain.vCenter.LocalInstallationNotification arg0, Miletra.EF.Toolkit.IDbContext arg1);
    void AddAndSaveNonExistingHighMemoryUsageNotification(string msg, string desc, Miletra.EF.Toolkit.IDbContext dbContext);
    void DeleteLocalInstallationNotification(PrineMex.Domain.vCenter.LocalInstallationNotification arg0, Miletra.EF.Toolkit.IDbContext arg1);
    void DeleteLocalInstallationNotifications(Miletra.EF.Toolkit.IDbContext context);
}

public partial interface ISsdpDiscovery
{
    void DiscoverOnce(int timeout);
    void CheckSsdp(PrineMex.Domain.Scanning.IScanningAsset scanningAsset);
    bool FirstSsdpRun { get; set; }
    void GetAssetInfo(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, PrineMex.Utilities.IpScanning.SsdpDevice device);
    void WaitForFirstDiscovery();
}

public partial interface IThreadListManager
{
    System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ScanThread> IpThreadList { get; set; }
    System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ScanThread> MyThreadList { get; set; }
}
