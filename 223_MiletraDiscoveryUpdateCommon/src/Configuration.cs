/*
 * Registers the shared update services in a dependency injection container and returns the same
 * collection so calls can be chained. Nearly everything is transient, so each resolution gets a
 * new instance. The update trigger state manager is a singleton, so any state it holds is shared
 * by all consumers. The registry and signature services are chosen once, at registration time,
 * from the operating system the process runs on.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Miletra.Discovery.Update.Common.Backup;
using Miletra.Discovery.Update.Common.Cleanup;
using Miletra.Discovery.Update.Common.FileHandling;
using Miletra.Discovery.Update.Common.FileVerification;
using Miletra.Discovery.Update.Common.PhoneHome;
using Miletra.Discovery.Update.Common.Prerequisites;
using Miletra.Discovery.Update.Common.Service;
using Miletra.Discovery.Update.Common.Update;
using Microsoft.Extensions.DependencyInjection;

namespace Miletra.Discovery.Update.Common;

[ExcludeFromCodeCoverage]
public static class Configuration
{
    public static IServiceCollection ConfigureCommonUpdateServices(this IServiceCollection services)
    {
        services.AddTransient<IServiceSettingProvider, ServiceSettingProvider>();
        // Both prerequisite checks are registered under the same interface. Resolving an
        // enumerable of it yields both in this order, while resolving a single instance yields
        // only the last one registered.
        services.AddTransient<IUpdatePrerequisiteCheck, DiskSpacePrerequisiteCheck>();
        services.AddTransient<IUpdatePrerequisiteCheck, FileValidityCheck>();
        services.AddTransient<IAvailableDiskSpaceGatherer, AvailableDiskSpaceGatherer>();
        services.AddTransient<IRequiredDiskSpaceGatherer, ServiceBackupDiskSpaceGatherer>();

        services.AddTransient<IUpdateService, UpdateService>();
        services.AddTransient<IZipFile, ZipFileWrapper>();
        services.AddTransient<IFileVerifier, FileVerifier>();
        services.AddTransient<IDiscoveryServiceDetector, DiscoveryServiceDetector>();

        services.AddSingleton<IUpdateTriggerStateManager, UpdateTriggerStateManager>();
        services.AddTransient<IServiceUpdateManager, ServiceUpdateManager>();

        services.AddTransient<IRollbackService, RollbackService>();
        services.AddTransient<ICleanupService, CleanupService>();

        services.AddTransient<IPhoneHomeService, PhoneHomeService>();
        services.AddTransient<IBackupService, BackupService>();

        // Only Windows gets a real registry service, and macOS and every other platform get the
        // dummy one. Platforms other than Windows and macOS use the unsigned file information
        // provider.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            services.AddTransient<IUpdateRegistryService, UpdateRegistryService>();
            services.AddTransient<ISignedFileInformationProvider, WindowsSignedFileInformationProvider>();
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            services.AddTransient<IUpdateRegistryService, DummyRegistryService>();
            services.AddTransient<ISignedFileInformationProvider, MacSignedFileInformationProvider>();
        }
        else
        {
            services.AddTransient<IUpdateRegistryService, DummyRegistryService>();
            services.AddTransient<ISignedFileInformationProvider, UnsignedFileInformationProvider>();
        }

        return services;
    }
}
