// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Registry;

public partial class RegistryManager : PrineMex.Utilities.IRegistryManager
{
    public string GetAssetStateFromRegistry() => throw new NotImplementedException();
    public bool IsSmartInstall() => throw new NotImplementedException();
    public void WriteAssetStateToRegistry(string arg0) => throw new NotImplementedException();
}
