// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Linux;

public partial interface ILinuxScanningManager
{
    void SaveLinuxInfo(object asset, System.Data.IDbConnection con);
}

public partial class SystemParser : Miletra.PassiveScanning.Domain.Parsers.ISystemParser
{
    // the first version number in an OS release text ("debian 12 12.8" gives "12", "Ubuntu 22.04.4 LTS" "22.04.4"); null when it holds none
    public static string ParseVersionFromOsRelease(string osRelease)
    {
        var match = System.Text.RegularExpressions.Regex.Match(osRelease ?? string.Empty, @"\d+(\.\d+)*", System.Text.RegularExpressions.RegexOptions.None, System.TimeSpan.FromSeconds(1));
        return match.Success ? match.Value : null;
    }
}
