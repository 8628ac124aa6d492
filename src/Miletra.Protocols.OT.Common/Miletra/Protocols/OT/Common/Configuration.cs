using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miletra.Protocols.OT.Common.NetworkProtocols;

namespace Miletra.Protocols.OT.Common;

public static class Configuration
{
    /// <summary>Registers the protocol client factory, one per scope (a scan runs in its own scope).</summary>
    public static IServiceCollection ConfigureNetworkProtocolClient(IServiceCollection services)
    {
        services.TryAddScoped<IOtNetworkProtocolClientFactory, OtNetworkProtocolClientFactory>();
        return services;
    }
}
