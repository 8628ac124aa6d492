// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.ChromeOs;

public partial class ChromeOsManager : PrineMex.Utilities.ELinq.IChromeOsManager
{
    public void SaveChromeOsDevices(System.Collections.Generic.List<PrineMex.Domain.ChromeOs.ChromeOs> results, System.Action<PrineMex.Domain.Asset, Miletra.EF.Toolkit.IDbContext> logAsset) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.ChromeOs.ChromeOs> ScanTarget(object username, object jsonKey) => throw new NotImplementedException();
}
