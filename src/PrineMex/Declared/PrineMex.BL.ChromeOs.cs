// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.ChromeOs;

public partial class ChromeOsManager : PrineMex.Utilities.ELinq.IChromeOsManager
{
    public void SaveChromeOsDevices(object results, System.Delegate logAsset) => throw new NotImplementedException();
    public dynamic ScanTarget(object username, object jsonKey) => throw new NotImplementedException();
}
