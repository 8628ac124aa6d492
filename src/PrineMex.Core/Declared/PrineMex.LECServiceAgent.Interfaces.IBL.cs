// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

public interface ICloudConfigurationManager
{
}

public interface ILicenseManager
{
    bool ShouldStopAssetCreation();
}

