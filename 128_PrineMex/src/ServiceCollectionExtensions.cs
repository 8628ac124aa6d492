/*
 * Registers the DNS-SD scanning services: a DNS-SD client on the mDNS network implementation, and
 * ILogger adapters that route the DNS-SD and NetworkInterfaceService logs into log4net's
 * "LogIpMain" channel. It also adds DnsSdScanCache as the IDnsSdScanner and DnsSdSweepJob as an
 * ICancelableWorker, all as singletons. It returns the same collection so calls can be chained.
 */
using Miletra.NetworkInterfaces;
using Miletra.Logging;
using PrineMex;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miletra.Protocols.DnsSd;

internal static class ServiceCollectionExtensions
{
    public static IServiceCollection AddScanningServices(
        this IServiceCollection services, log4net.ILog mainLogger)
    {
        services.AddDnsSdClient(default(MdnsNetworkImplementation));
        // NetworkInterfaceService has its own Microsoft ILogger<T> dependency; bridge it to log4net under the IP tracing channel.
        services.AddSingleton<ILogger<LogSections.DnsSd>>(new ScanningLogAdapter<LogSections.DnsSd>(mainLogger, "LogIpMain"));
        services.AddSingleton<ILogger<NetworkInterfaceService>>(new ScanningLogAdapter<NetworkInterfaceService>(mainLogger, "LogIpMain"));
        services.AddSingleton<IDnsSdScanner, DnsSdScanCache>();
        services.AddSingleton<ICancelableWorker, DnsSdSweepJob>();

        return services;
    }
}
