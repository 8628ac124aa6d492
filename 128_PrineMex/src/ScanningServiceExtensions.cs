/*
 * Registers the scanning services in a dependency-injection container: a concurrent port scanner
 * with no settings, the NetBIOS and SMB client, an SMB logger that wraps the supplied log4net log,
 * and NetBiosSmbScanner as the singleton INetBiosScanner. Returns the same collection so calls can
 * be chained.
 */
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaces;
using Miletra.Protocols.Smb;
using Miletra.Protocols.PortScanner;
using PrineMex;
using log4net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

internal static class ScanningServiceExtensions
{
    public static IServiceCollection AddScanningServices(this IServiceCollection serviceCollection, ILog log)
    {
        serviceCollection.AddPortScanner(concurrent: true, settings: null);
        serviceCollection.AddNetBiosAndSmbClient();
        serviceCollection.AddSingleton<ILogger<SMB>>(new ScanningLogAdapter<SMB>(log, "LogIPWindowsChecks")); // pass the translated log4net log to a Microsoft.Extensions.Logging.ILogger instance
        serviceCollection.AddSingleton<INetBiosScanner, NetBiosSmbScanner>();
        return serviceCollection;
    }
}
