// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.NetworkDiscovery;

public static partial class Configuration
{
    public static void ConfigureNetworkDiscovery(Microsoft.Extensions.DependencyInjection.IServiceCollection e) => throw new NotImplementedException();
}
