// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Linux;

public partial class LinuxScanningManager : PrineMex.IBL.Linux.ILinuxScanningManager
{
    public void SaveLinuxInfo(object asset, System.Data.IDbConnection con) => throw new NotImplementedException();
}
