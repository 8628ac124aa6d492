// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.DriverScanning;

public partial interface IAssetErrorManager
{
    void Add(object error);
    void DeleteOldScanErrors(object assetIdNumeric, PrineMex.Utilities.Data.IDB database, System.Data.IDbConnection dbc);
    void RemoveErrorByAssetIdAndErrorType(object assetIdNumeric, object errorType, PrineMex.DL.DatabaseContext context);
}

public partial interface IAssetNetworkManager
{
    string GetMacAddress(object assetId, object ipAddress, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IDriverScanningManager
{
    void RemoveOldPnpSignedDriversByAssetId(object assetId);
    void RemoveOldPrinterDriverDeviceByAssetId(object assetId);
    void RemoveOldPrinterDriversByAssetId(object assetId);
    void RemoveOldPrinterDriverScanErrors(object assetId);
    void RemoveOldSystemDriverPnpEntitiesByAssetId(object assetId);
    void RemoveOldSystemDriversByAssetId(object assetId);
    void SavePnpSignedDrivers(object drivers, PrineMex.Domain.Scanning.IScanningAsset asset);
    void SavePrinterDrivers(object drivers, PrineMex.Domain.Scanning.IScanningAsset asset);
    void SaveSystemDrivers(object driversScanned, PrineMex.Domain.Scanning.IScanningAsset asset);
    void SaveSystemDriversPnpEntities(PrineMex.Domain.Scanning.IScanningAsset asset, object driversPnpScanned);
    void SaveWindowsDriverDataRetrievedFromXml(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, PrineMex.Domain.DriverScanning.WindowsDriverData driverData, object arg2);
    System.Collections.Generic.List<PrineMex.Domain.DriverScanning.PnpSignedDriver> ScanPnpSignedDrivers(PrineMex.Domain.DriverScanning.WmiScanningTarget target);
    System.Collections.Generic.List<PrineMex.Domain.DriverScanning.PrinterDriver> ScanPrinterDriverCompletelyAndSaveLinkedDevices(PrineMex.Domain.DriverScanning.WmiScanningTarget target, PrineMex.Domain.Scanning.IScanningAsset asset);
    System.Collections.Generic.List<PrineMex.Domain.DriverScanning.SystemDriverPnpEntity> ScanSystemDriverPnPEntities(object scanningTarget);
    System.Collections.Generic.List<PrineMex.Domain.DriverScanning.SystemDriver> ScanSystemDrivers(object scanningTarget);
}

public partial interface INtlogMessageManager
{
    object GetOrCreateNtLogMessage(object messageContent);
}

public partial interface IOperatingSystemManager
{
    System.Collections.Generic.List<PrineMex.Domain.AssetOperatingSystem> GetOperatingSystemsForAsset(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext context);
}
