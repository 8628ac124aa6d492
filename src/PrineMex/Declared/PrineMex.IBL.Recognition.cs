// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Recognition;

public partial interface IAsServerRepository
{
    System.Collections.Generic.List<global::PrineMex.DL.Infrastructure.AsServer> FindBy(System.Linq.Expressions.Expression<System.Func<global::PrineMex.DL.Infrastructure.AsServer, bool>> arg0, Miletra.EF.Toolkit.IDbContext dbContext);
    global::PrineMex.DL.Infrastructure.AsServer GetAsServerByServerName(object thisServer, Miletra.EF.Toolkit.IDbContext context);
    bool HasAnyServerAssetRecognitionEnabled(Miletra.EF.Toolkit.IDbContext context);
    void UpdateAndSave(global::PrineMex.DL.Infrastructure.AsServer server, Miletra.EF.Toolkit.IDbContext dbContext);
    void UpdateMultipleConfigProperties(object asServerByServerName, System.Collections.Generic.Dictionary<string, object> arg1, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IAssetRadarManager
{
    void CleanOlderDevices(int days, string thisServer, Miletra.EF.Toolkit.IDbContext context);
    void SyncInterfaces(System.Data.IDbConnection conn, bool firstRunDone);
}

public partial interface INegotiatedTermsManager
{
    void DisableDeviceRecognitionForAllScanServers(Miletra.EF.Toolkit.IDbContext dbContext);
    bool HasNegotiatedTerms(Miletra.EF.Toolkit.IDbContext context);
    void UpdateNegotiatedTermsIfNotSet(Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IPrefillRecognition : PrineMex.UpgradeActions.IUpgradeAction
{
}

public partial interface IRecognitionManager
{
    void AddAssetAsFingerPrintIfNotExists(PrineMex.Domain.Asset fp);
    void AddAssetRadarDevicesAsFingerPrintWithoutSave(System.Collections.Generic.IList<PrineMex.IDL.Recognition.AssetRadarDevice> entities, Miletra.EF.Toolkit.IDbContext context);
    void AddAssetsAsFingerPrintWithoutSave(System.Collections.Generic.IList<PrineMex.Domain.Asset> entities, Miletra.EF.Toolkit.IDbContext context);
    PrineMex.Domain.Mac.IRecognitionData GetRecognizedAsset(int assetId);
    PrineMex.Domain.Mac.IRecognitionData GetRecognizedDevice(string primaryMac);
    PrineMex.Domain.Recognition.SystemRecognitionData GetSystemRecognitionData(object assetIdNumeric, Miletra.PassiveScanning.Domain.CaptureProtocol captureProt, System.Data.IDbConnection conn);
    dynamic UpdateDeviceData(PrineMex.Domain.Scanning.IScanningAsset waf, object smb, string arg2, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IRecognitionQueueManager
{
    void TryEnqueueAssets(System.Collections.Generic.IEnumerable<int> arg0, PrineMex.IBL.Recognition.RecognitionQueuePriority high, Miletra.EF.Toolkit.IDbContext ctx);
}

public enum RecognitionQueuePriority { High }
