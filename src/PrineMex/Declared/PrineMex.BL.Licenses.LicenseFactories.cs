// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Licenses.LicenseFactories;

public partial class LicenseManager : PrineMex.LECServiceAgent.Interfaces.IBL.ILicenseManager
{
    public LicenseManager(string arg0, System.IServiceProvider arg1) { }
    public bool ShouldStopAssetCreation() => throw new NotImplementedException();
}
