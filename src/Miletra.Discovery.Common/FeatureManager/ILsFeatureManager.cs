// Missing product code (Miletra.Discovery.Common.FeatureManager), written from HubContext and ConfigApiClientService.
namespace Miletra.Discovery.Common.FeatureManager;

public interface ILsFeatureManager
{
    /// <summary>Names of the OT protocols switched off by feature flags.</summary>
    List<string> GetDisabledOtProtocols();

    Task<bool> IsEnabledAsync(string feature);
}
