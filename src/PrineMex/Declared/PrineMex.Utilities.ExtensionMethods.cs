// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.ExtensionMethods;

public static partial class GeneratedExtensions
{
    public static void Add(this System.Collections.Generic.IEnumerable<dynamic> value, string arg0, PrineMex.Utilities.IpScanning.SsdpSubDevice arg1) => throw new NotImplementedException();
    public static bool ContainsKey(this System.Collections.Generic.IEnumerable<dynamic> value, string arg0) => throw new NotImplementedException();
    public static void SyncInterfaces(this global::PrineMex.IBL.Recognition.IAssetRadarManager value, System.Data.IDbConnection conn, bool firstRunDone) => throw new NotImplementedException();
}
