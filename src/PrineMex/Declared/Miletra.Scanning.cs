// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning;

public static partial class GeneratedExtensions
{
    public static void Rescan(this object value, object assetIdNumeric) => throw new NotImplementedException();
    public static void RescanAsset(this object value, object assetIdNumeric) => throw new NotImplementedException();
}

public partial interface IAssetFactory
{
    global::PrineMex.Domain.Scanning.ScanningAsset Create();
}

public partial interface ICredentialManager
{
    PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForDomain(string dnsDomain);
    void SetCorrectCredentialForIpMacAddress(object arg0, object sNMP, dynamic id);
}

public partial interface IFolderConnecter
{
}

public partial interface IMemoryHelper
{
    void ForceGarbageCollector();
}
