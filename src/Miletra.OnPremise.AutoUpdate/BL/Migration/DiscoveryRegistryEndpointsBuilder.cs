// Missing product type (134): the discovery registry's endpoints under a base URL (used by the migration prerequisite check).
namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

public class DiscoveryRegistryEndpointsBuilder(string baseUrl)
{
    public string CloudConfigurationEndpoint => $"{baseUrl.TrimEnd('/')}/cloudconfiguration";
}
