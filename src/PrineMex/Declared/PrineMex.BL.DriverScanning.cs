// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.DriverScanning;

public partial class DriverScanningManager : PrineMex.IBL.DriverScanning.IDriverScanningManager
{
    public void SaveWindowsDriverDataRetrievedFromXml(object myScanningAsset, object driverData, object arg2) => throw new NotImplementedException();
}
