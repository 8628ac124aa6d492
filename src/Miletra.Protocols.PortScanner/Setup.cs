using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miletra.Protocols.PortScanner.Model;
using Miletra.Protocols.PortScanner.Services;

namespace Miletra.Protocols.PortScanner;

public static class Setup
{
    /// <summary>
    /// Registers the port scanner factory; <paramref name="concurrent"/> lets one scanner check several ports at once,
    /// <paramref name="settings"/> is used where Create is given none.
    /// </summary>
    public static IServiceCollection AddPortScanner(this IServiceCollection services, bool concurrent, PortScannerSettings? settings)
    {
        services.TryAddSingleton<IPortScannerFactory>(new PortScannerFactory(concurrent, settings));
        return services;
    }
}
