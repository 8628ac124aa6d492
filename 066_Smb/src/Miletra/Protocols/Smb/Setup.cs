using Miletra.Protocols.PortScanner;
using Miletra.Protocols.Smb.Epm;
using Miletra.Smb;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Protocols.Smb;

/// <summary>
/// Extension methods for setting up NetBios and SMB client services
/// in an <see cref="IServiceCollection" />.
/// </summary>
public static class Setup
{
    /// <summary>
    /// Adds NetBios and SMB Client services to the specified <see cref="IServiceCollection"/>.
    /// </summary>
    /// <param name="services">
    /// The <see cref="IServiceCollection"/> to add services to.
    /// </param>
    /// <returns>The <see cref="IServiceCollection"/> so that additional calls can be chained.</returns>
    public static IServiceCollection AddNetBiosAndSmbClient(this IServiceCollection services)
    {
        services.AddLogging();

        services.AddSmb();
        // The port scanner is set up with false and null here, so callers needing other options
        // must register it before this call.
        services.AddPortScanner(false, null);

        services.TryAddTransient<IEpmClient, SmbEpmClient>();

        // Registered last because the scanner depends on the EPM client, SMB and logging services
        // added above; TryAdd keeps any implementation the caller registered first.
        services.TryAddTransient<INetBiosAndSmbClient, NetBiosAndSmbScanner>();

        return services;
    }
}
