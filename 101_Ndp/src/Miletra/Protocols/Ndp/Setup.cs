/*
 * Registers the NDP lookup services in a dependency-injection collection. It creates the global
 * options once and lets the caller configure them, then adds logging and the network interface
 * services. Next it picks one network client type from the chosen NetworkImplementation. If
 * command-line use is allowed, it adds a command client for the current operating system. The
 * top-level INdpClient is registered last.
 */
using Miletra.CommandExecutor;
using Miletra.Logging;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces;
using Miletra.Protocols.Ndp.Commandline;
using Miletra.Protocols.Ndp.Networking;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Miletra.Protocols.Ndp;

public static class Setup
{
    /// <summary>
    /// Add all the required services for `NdpClient`: a network interface service, a logger, and a command executor.
    /// </summary>
    /// <param name="services">A services-collection where all the dependencies will be added.</param>
    /// <param name="configure">A configuration lambda's method to which you can add the specific settings.</param>
    /// <returns>The appended services.</returns>
    public static IServiceCollection AddNdpClient(this IServiceCollection services, Action<NdpGlobalOptions> configure = null)
    {
        // The options singleton marks that registration already ran, so a second call returns at
        // once and its configure lambda is never invoked.
        if (services.Any(x => x.ServiceType == typeof(NdpGlobalOptions)))
        {
            return services;
        }

        var globalOptions = new NdpGlobalOptions();
        // configure runs before the switch below, so the NetworkImplementation it sets decides
        // which client gets registered.
        configure?.Invoke(globalOptions);
        services.AddSingleton(globalOptions);

        services.AddLogging();

        //Add all required components
        services.AddNetworkInterfaceService();
        services.AddNetworkInterfaceCache();

        // TryAdd keeps any IPacketBuilder the caller registered earlier.
        services.TryAddTransient<IPacketBuilder, NeighborSolicitationBuilder>();

        switch (globalOptions.NetworkImplementation)
        {
            case NdpNetworkImplementations.Pcap:
                services.AddTransient<INetworkNdpClient, NdpClient2>();
                break;

            case NdpNetworkImplementations.RawSockets:
                // On any other OS this throws during registration, not at the first lookup.
                if (OperatingSystem.IsLinux())
                {
                    services.AddTransient<ISocketFactory, RawSocketFactory>();
                    services.AddTransient<INetworkNdpClient, NdpClient4>();
                }

                else
                {
                    throw new PlatformNotSupportedException($"Support for '{globalOptions.NetworkImplementation}' is only available on Linux.");
                }
                break;

            case NdpNetworkImplementations.CustomSocketImplementation:
                services.AddTransient<INetworkNdpClient, NdpClient3>();
                break;

            default:
                // Reached by any value outside the three named members, for example a byte 3 cast
                // to the enum.
                throw new NotSupportedException($"Support for '{globalOptions.NetworkImplementation}' was not implemented by '{nameof(AddNdpClient)}'.");
        }

        // Only Windows, Linux and macOS get an INdpCommandClient; on other systems none is
        // registered, though the command executor is still added.
        if (globalOptions.AllowCommandline)
        {
            services.AddCommandExecutor();

            if (OperatingSystem.IsWindows())
            {
                services.TryAddTransient<INdpCommandClient, WindowsNdpCommandClient>();
            }

            else if (OperatingSystem.IsLinux())
            {
                services.TryAddTransient<INdpCommandClient, NdpCommandClient2>();
            }

            else if (OperatingSystem.IsMacOS())
            {
                services.TryAddTransient<INdpCommandClient, NdpCommandClient>();
            }
        }

        services.TryAddTransient<INdpClient, NdpClient>();

        return services;
    }
}
