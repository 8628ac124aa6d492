// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.ExtensionMethods;

public static partial class GeneratedExtensions
{
    public static void SyncInterfaces(this global::PrineMex.IBL.Recognition.IAssetRadarManager value, System.Data.IDbConnection conn, bool firstRunDone) => throw new NotImplementedException();
}
