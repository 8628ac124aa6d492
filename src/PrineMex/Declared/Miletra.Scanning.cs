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
    // FolderConnecter: connects a share with an account (0 or the Win32 error), and cancels it
    int Connect(string remotePath, string userName, System.Security.SecureString password, string assetName);
    void Dispose(string path);
}

public partial interface IMemoryHelper
{
    void ForceGarbageCollector();
}
