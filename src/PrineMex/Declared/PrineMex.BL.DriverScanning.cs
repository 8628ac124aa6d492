// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.DriverScanning;

public partial class DriverScanningManager : PrineMex.IBL.DriverScanning.IDriverScanningManager
{
    public void RemoveOldPrinterDriverDeviceByAssetId(object assetId) => throw new NotImplementedException();
    public void RemoveOldPrinterDriversByAssetId(object assetId) => throw new NotImplementedException();
    public void RemoveOldPrinterDriverScanErrors(object assetId) => throw new NotImplementedException();
    public void SavePrinterDrivers(object drivers, PrineMex.Domain.Scanning.IScanningAsset asset) => throw new NotImplementedException();
    public void SaveWindowsDriverDataRetrievedFromXml(object myScanningAsset, object driverData, object arg2) => throw new NotImplementedException();
}
