// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Linux;

public partial interface ILinuxScanningManager
{
    void SaveLinuxInfo(object asset, System.Data.IDbConnection con);
}

public partial class SystemParser : Miletra.PassiveScanning.Domain.Parsers.ISystemParser
{
    public static string ParseVersionFromOsRelease(string osRelease) => throw new NotImplementedException();
}
