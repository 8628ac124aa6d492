// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Linux;

public partial class LinuxScanningManager : PrineMex.IBL.Linux.ILinuxScanningManager
{
    // a scan without a newer agent's Linux result has nothing to save here (as LinuxScanningRepository for the older layout);
    // saving that result is unwritten
    public void SaveLinuxInfo(object asset, System.Data.IDbConnection con)
    {
        if (((PrineMex.Domain.Scanning.ScanningAsset)asset).LinuxScanResult == null) return;
        throw new NotImplementedException();
    }
}
