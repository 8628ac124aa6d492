// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IpScanning.Protocols;

// the scans' static way to RecognitionManager.UpdateDeviceData
public static partial class DeviceDataUpdater
{
    public static void UpdateDeviceData(object asset, object snmpData, string arg2, object dbContext) =>
        PrineMex.DiContainer.GetInstance<PrineMex.IBL.Recognition.IRecognitionManager>().UpdateDeviceData((PrineMex.Domain.Scanning.IScanningAsset)asset, snmpData, arg2, (Miletra.EF.Toolkit.IDbContext)dbContext);
}

public static partial class GeneratedExtensions
{
    public static string GetInnermostException(this System.Exception value) => PrineMex.Logging.Extensions.GetInnermostExceptionMessage(value);
}

public partial class NetbiosData
{
}

// the IP scan's static way to the scanned asset recognition manager (Recognition/ScannedAssetRecognitionManager, same members)
public static partial class RecognitionSender
{
    public static void ReplaceFieldsFromRecognition(object asset, System.Collections.Generic.Dictionary<PrineMex.Domain.Enums.AssetField, PrineMex.Domain.Enums.AssetChangeSource> assetUpdateSources) =>
        PrineMex.DiContainer.GetInstance<PrineMex.IScannedAssetRecognitionManager>().ReplaceFieldsFromRecognition((PrineMex.Domain.Scanning.IScanningAsset)asset, assetUpdateSources);
    public static void SendToRecognition(object asset) => PrineMex.DiContainer.GetInstance<PrineMex.IScannedAssetRecognitionManager>().SendToRecognition((PrineMex.Domain.Scanning.IScanningAsset)asset);
}

public static partial class ScanDeleter
{
    // an IP scan that may not create its asset leaves the scan progress, as ComputerScanner does on the same check
    public static void DeleteScan(string scanReference, string ipAddress) => ServiceStart.ScanProgress.DeleteScan(scanReference, ipAddress);
}

