/*
 * Registers the ARP scanning services in a dependency-injection container. It picks the lookup
 * implementation from ArpGlobalOptions and the command-line scanner from the operating system. The
 * options are built once, passed to the configure callback and stored as a singleton, and their
 * presence marks the container as already set up. Most registrations use TryAdd with the caller's
 * lifetime, so earlier registrations of the same service win. The ARP device probe is registered
 * last with the default ARP settings.
 */
using Miletra.CommandExecutor;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces;
using Miletra.Protocols.Abstractions;
using Miletra.Protocols.Abstractions.Internal.Setup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace Miletra.Protocols.Arp;

public static class Setup
{
    public static IServiceCollection AddArpScanning(this IServiceCollection services, Action<ArpGlobalOptions>? configure = null, ServiceLifetime serviceLifetime = ServiceLifetime.Transient)
    {     
        services.AddLogging();
        // A second call returns here once ArpGlobalOptions is registered, so its configure
        // callback is never invoked; logging is still added.
        if (services.Any(arpOptions => arpOptions.ServiceType == typeof(ArpGlobalOptions)))
        {
            return services;
        }
        
        var arpOptions = new ArpGlobalOptions();
        configure?.Invoke(arpOptions);
        
        services.AddSingleton(arpOptions);

        services.AddNetworkInterfaceService();
        services.AddNetworkInterfaceCache();
        // Exactly one IArpTargetLookup is chosen from the implementation setting; any value not
        // matched below throws NotSupportedException.
        if (arpOptions.NetworkImplementation == ArpNetworkImplementations.Pcap)
        {
            services.TryAdd(ServiceDescriptor.Describe(typeof(IArpTargetLookup), typeof(ArpLookupHandler), serviceLifetime));
        }
        else if (arpOptions.NetworkImplementation == ArpNetworkImplementations.RawSockets)
        {
            // Raw sockets work only on Linux; elsewhere registration throws after the options and
            // interface services have already been added to the collection.
            if (OperatingSystem.IsLinux())
            {
                services.TryAdd(ServiceDescriptor.Describe(typeof(ISocketFactory), typeof(SocketFactory), serviceLifetime));
                services.TryAdd(ServiceDescriptor.Describe(typeof(IArpTargetLookup), typeof(ArpLookupService), serviceLifetime));
            }
            else
            {
                throw new PlatformNotSupportedException($"{arpOptions.NetworkImplementation} is currently only supported on linux");
            }
        }
        else if (arpOptions.NetworkImplementation == ArpNetworkImplementations.CustomSocketImplementation)
        {
            services.TryAdd(ServiceDescriptor.Describe(typeof(IArpTargetLookup), typeof(ArpResolver), serviceLifetime));
        }
        else
        {
            throw new NotSupportedException($"The underlying provider of type: {arpOptions.NetworkImplementation} is not supported");
        }

        // When the command line is allowed, the scanner is chosen per operating system; on a
        // system other than Windows, Linux or macOS no IArpScanner is registered here.
        if (arpOptions.AllowCommandline)
        {
            services.AddCommandExecutor();
            services.TryAdd(ServiceDescriptor.Describe(typeof(IArpResponseHandler), typeof(ArpReplyParser), serviceLifetime));
            
            if (OperatingSystem.IsWindows())
            {
                services.TryAdd(ServiceDescriptor.Describe(typeof(IArpScanner), typeof(WindowsArpScanner), serviceLifetime));
            }
            else if (OperatingSystem.IsLinux())
            {
                services.TryAdd(ServiceDescriptor.Describe(typeof(IArpScanner), typeof(ArpScanner), serviceLifetime));
            }
            else if(OperatingSystem.IsMacOS())
            {
                services.TryAdd(ServiceDescriptor.Describe(typeof(IArpScanner), typeof(ArpLookupClient), serviceLifetime));
            }
        }
        
        // IArpClient is registered whatever implementation or command-line setting was chosen.
        services.TryAdd(ServiceDescriptor.Describe(typeof(IArpClient), typeof(ArpClient), serviceLifetime));
        
        services.ConfigureDeviceProbe<ArpDeviceProbe>(ArpSettings.Default, serviceLifetime);
        
        return services;
    }
}
