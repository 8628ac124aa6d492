/*
 * Registers every service, repository, options binding and HTTP client the auto-update host needs
 * in one dependency injection container. The ConfigureApplication extension adds a
 * ConfigureServices callback that runs when the host is built. That callback calls two helpers:
 * AddOnPremInstallationReadOnlyMode for the read-only-mode and migration services, and
 * ConfigureHttpClient for proxy-aware HTTP clients. Most types are singletons. The transient ones
 * give each consumer a new instance, but a singleton that injects one keeps it for its whole
 * lifetime. Options classes are bound to configuration sections when they are first resolved.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Channels;
using Grpc.Core;
using Grpc.Net.Client;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.BL.Backup;
using Miletra.OnPremise.AutoUpdate.BL.Factories;
using Miletra.OnPremise.AutoUpdate.BL.Helper;
using Miletra.OnPremise.AutoUpdate.BL.Migration;
using Miletra.OnPremise.AutoUpdate.BL.Rollback;
using Miletra.OnPremise.AutoUpdate.BL.Update;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Encryption;
using Miletra.OnPremise.AutoUpdate.FileHandling;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Backup;
using Miletra.OnPremise.AutoUpdate.IBL.Factories;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.IPersistence.Queries;
using Miletra.OnPremise.AutoUpdate.Persistence;
using Miletra.OnPremise.AutoUpdate.Persistence.Queries;
using Miletra.OnPremise.AutoUpdate.Persistence.Repository;
using Miletra.OnPremise.AutoUpdate.SA;
using Miletra.OnPremise.AutoUpdate.SA.VersionApi;
using Miletra.OnPremise.AutoUpdate.Service;
using Miletra.OnPremise.AutoUpdate.Shared.Backup;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.Windows;
using Miletra.OnPremise.AutoUpdate.Utilities.License.LicenseFactories;
using Miletra.Web.Proxy.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.IIS;
using System.IO.Abstractions;

namespace Miletra.OnPremise.AutoUpdate.Configuration;

/// <summary>
/// The platform annotation lets the analyzer accept the Windows-only registrations below without
/// warnings. It does not stop the method from being called elsewhere at runtime.
/// </summary>
[SupportedOSPlatform("windows")]
public static class Configuration
{
    /// <summary>
    /// Returns the same builder so calls can be chained. The host context parameter is ignored, so
    /// registrations do not change with the environment name.
    /// </summary>
    public static IHostBuilder ConfigureApplication(this IHostBuilder builder)
    {
        return builder.ConfigureServices((_, services) =>
        {
            // A context factory is registered instead of a scoped context, so singleton
            // repositories can create and dispose a short-lived AutoUpdateContext per operation
            // instead of capturing one scoped instance.
            services.AddDbContextFactory<AutoUpdateContext>();
            services.AddMemoryCache();

            services.AddSingleton<ICredentialEncryptionManager, CredentialEncryptionManager>();
            services.AddSingleton<ICredentialEncryptionVersionQuery, CredentialEncryptionVersionQuery>();

            services.AddSingleton<IAsServerRepository, AsServerRepository>();
            services.AddSingleton<ISystemConfigRepository, SystemConfigRepository>();
            services.AddSingleton<IMigrateToNetworkDiscoveryConfigRepository, MigrateToNetworkDiscoveryConfigRepository>();
            services.AddSingleton<IAutoUpdateVersionRepository, AutoUpdateVersionRepository>();
            services.AddSingleton<IAutoUpdateConfigRepository, AutoUpdateConfigRepository>();
            services.AddSingleton<IAutoUpdateHistoryRepository, AutoUpdateHistoryRepository>();
            services.AddSingleton<ILicenseTokenRepository, LicenseTokenRepository>();
            services.AddSingleton<IEncodedLicenseInformationSource, EncodedLicenseInformationSource>();
            services.AddSingleton<IFileVerifier, FileVerifier>();

            services.AddSingleton<IFileCleaner, FileCleaner>();
            services.AddSingleton<IDatabaseMethods, DatabaseMethods>();
            services.AddSingleton<IRegistryMethods, RegistryMethods>();
            services.AddSingleton<IWebsiteInstallRepository, WebsiteInstallRepository>();
            services.AddSingleton<IAutoUpdateFileRepository, AutoUpdateFileRepository>();
            services.AddSingleton<IDateTimeService, DateTimeService>();

            services.AddSingleton<IMiletraInstallationInformationProvider, MiletraInstallationInformationProvider>();
            services.AddSingleton<IMiletraUpdater, MiletraUpdater>();
            services.AddSingleton<IInstallerProcess, InstallerProcess>();
            services.AddSingleton<INetworkDiscoveryInstaller, NetworkDiscoveryInstaller>();

            // Transient registration gives each resolution a new manager and checker. Any per-run
            // state inside them is not shared between resolutions.
            services.AddTransient<IAutoUpdateManager, AutoUpdateManager>();
            services.AddTransient<IShouldStartUpdateChecker, ShouldStartUpdateChecker>();

            services.AddSingleton<IAutoUpdateServiceRepository, AutoUpdateServiceRepsitory>();
            services.AddSingleton<ICloudConfigurationRepository, CloudConfigurationRepository>();
            services.AddSingleton<INetworkDiscoveryMigrationPrerequisitesRepository, NetworkDiscoveryMigrationPrerequisitesRepository>();
            services.AddSingleton<ICloudMessageRepository, CloudMessageRepository>();

            // Repeats the platform attribute as a runtime guard.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                services.AddTransient<IServiceControllerProvider, WindowsServiceControllerProvider>();
                services.AddTransient<IIisServiceControllerProvider, IisServiceControllerProvider>();
            }
            else
            {
                // Stand-ins for the Windows facilities (stubs/AutoUpdateWindows).
                Miletra.Stubs.AutoUpdateWindows.Registration.AddWindowsStandIns(services);
            }

            services.AddSingleton<ISelfUpdateUpdater, SelfUpdateUpdater>();
            services.AddSingleton<IAutoUpdateHistoryManager, AutoUpdateHistoryManager>();
            services.AddSingleton<IAutoUpdateFileManager, AutoUpdateFileManager>();
            services.AddSingleton<IMiletraInstallsManager, MiletraInstallsManager>();
            services.AddTransient<IBackupService, BackupService>();
            services.AddTransient<IFileUtils, FileUtils>();
            services.AddTransient<IZipFile, ZipFileWrapper>();
            services.AddTransient<IExecuteSelfUpdate, ExecuteSelfUpdate>();
            services.AddTransient<IDbBackupService, SqlServerBackupService>();
            services.AddTransient<IFileSystem, FileSystem>();
            services.AddTransient<IDatabaseBackupCommandWrapper, DatabaseBackupCommandWrapper>();
            services.AddTransient<IRollbackManager, RollbackManager>();
            services.AddSingleton<IContinueUpdateFlag, ContinueUpdateFlag>();
            services.AddSingleton<ICheckManualUpdateFlags, CheckManualUpdateFlags>();
            services.AddSingleton<IUrlChecker, UrlChecker>();
            services.AddSingleton<IGrpcChannelFactory, GrpcChannelFactory>();

            // TryAddSingleton adds this only if no IVolumeIdentityResolver is registered yet. An
            // earlier registration of the same interface, such as one made in the platform branch
            // above, is kept.
            services.TryAddSingleton<IVolumeIdentityResolver, VolumeIdentityResolver>();

            services.AddSingleton<ICheckDiskSpaceForUpdate, CheckDiskSpaceForUpdate>();
            // Same rule as above: an existing IFileLockHandler registration wins over this one.
            services.TryAddSingleton<IFileLockHandler, FileLockHandler>();

            // PostConfigure runs after the section has been bound, so SetDefaultIfEmpty sees the
            // values from configuration. It receives an IFileSystem from the container, which is a
            // new instance here because IFileSystem is transient.
            services.AddOptions<BackupOptions>()
                .BindConfiguration("BackupOptions")
                .PostConfigure<IFileSystem>((e, i) => e.SetDefaultIfEmpty(i));

            services.AddOptions<DownloadOptions>()
                .BindConfiguration("DownloadOptions")
                .PostConfigure<IFileSystem>((e, i) => e.SetDefaultIfEmpty(i));

            // The section names differ from the class names, for example EnvironmentOptions reads
            // "Environment". A missing section leaves the class at its default property values
            // without raising an error.
            services.AddOptions<EnvironmentOptions>()
                .BindConfiguration("Environment");

            services.AddOptions<VersionApiOptions>()
                .BindConfiguration("VersionApi");
            
            services.AddOptions<DevelopmentOptions>()
                .BindConfiguration("Development");

            // The section key "appSettings" is lowercase-initial. Configuration keys are matched
            // case-insensitively.
            services.AddOptions<AppSettings>()
                .BindConfiguration("appSettings");

            // This must come before any HTTP client is resolved, because it installs the proxy
            // handler that every factory-built client uses.
            services.ConfigureHttpClient();
            services.AddOnPremInstallationReadOnlyMode();

            services.AddSingleton<IVersionApiConfigurationProvider, VersionApiConfigurationProvider>();
            services.AddSingleton<IVersionApiServiceAgent, VersionApiServiceAgent>();
            services.AddSingleton<IUpdateVerifier, UpdateVerifier>();

            services.AddSingleton<ICheckForNewVersion, CheckForNewVersion>();
            services.AddSingleton<IDownloadNewVersionService, DownloadNewVersionService>();
            services.AddSingleton<IPrimaryVersionRegistration, PrimaryVersionRegistration>();
            // The host starts AutoUpdateService when it starts and stops it on shutdown. It is
            // created through the container, so it can take any of the singletons registered here.
            services.AddHostedService<AutoUpdateService>();
            services.AddSingleton<IPhoneHome, PhoneHome>();

            // Registered by its concrete class with no interface, so consumers must ask for
            // ServiceStatusJob itself.
            services.AddSingleton<ServiceStatusJob>();

            services.AddSingleton<IMigrateToNetworkDiscoveryPrerequisitehecks, MigrateToNetworkDiscoveryPrerequisitehecks>();
            services.AddSingleton<IMigrateToNetworkDiscoveryVerifier, MigrateToNetworkDiscoveryVerifier>();
            services.AddSingleton<IVersionCleanup, VersionCleanup>();

            // The existing TimeProvider.System instance is registered, so every consumer that
            // injects TimeProvider shares it.
            services.AddSingleton(TimeProvider.System);
            services.AddSingleton<IUpdateActivity, UpdateActivity>();
            services.AddSingleton<IFleetUpdateGate, FleetUpdateGate>();
        });
    }

    /// <summary>
    /// Groups the read-only-mode services with the network-discovery migration types and
    /// repositories they are registered alongside. All of them are singletons. Returns the same
    /// collection for chaining.
    /// </summary>
    private static IServiceCollection AddOnPremInstallationReadOnlyMode(this IServiceCollection services)
    {
        services.AddSingleton<IMigrateToNetworkDiscovery, MigrateToNetworkDiscovery>();

        services.AddSingleton<IMigrationDatabaseSchemaAvailable, MigrationDatabaseSchemaAvailable>();

        services.AddSingleton<INetworkDiscoveryMigrationRepository, NetworkDiscoveryMigrationRepository>();
        services.AddSingleton<INetworkDiscoveryMigrationHistoryRepository, NetworkDiscoveryMigrationHistoryRepository>();

        services.AddSingleton<IOnPremInstallationReadOnlyMode, OnPremInstallationReadOnlyMode>();

        return services;
    }

    /// <summary>
    /// Sets up proxy-aware HTTP clients. The UpdateWebProxy singleton becomes the proxy of the
    /// primary handler that IHttpClientFactory builds for every client, because
    /// ConfigureHttpClientDefaults applies to all clients it creates, including the typed clients
    /// registered below.
    /// </summary>
    internal static IServiceCollection ConfigureHttpClient(this IServiceCollection services)
    {
        services.AddSingleton<IProxySettingsProvider, UpdateProxySettingsProvider>();
        // Registered as a concrete class because the handler factory below resolves it by type.
        services.AddSingleton<UpdateWebProxy>();

        services.ConfigureHttpClientDefaults(c =>
        {
            c.ConfigurePrimaryHttpMessageHandler(b =>
            {
                // The factory rebuilds handlers over time, but each new handler gets the same
                // UpdateWebProxy singleton. HttpClientHandler.UseProxy is true by default, so the
                // assigned Proxy is used.
                return new HttpClientHandler { Proxy = b.GetRequiredService<UpdateWebProxy>() };
            });
        });

        // A typed client for the concrete class gets a transient registration whose HttpClient
        // carries the proxy handler set above.
        services.AddHttpClient<VersionApiServiceAgent>();

        services.AddHttpClient<IPhoneHome>(e =>
        {
            // Requests that have not finished within 15 seconds are cancelled with a
            // TaskCanceledException.
            e.Timeout = TimeSpan.FromSeconds(15);
            // HTTP/1.0 becomes the default version for requests sent with this client, unless a
            // request sets its own version.
            e.DefaultRequestVersion = HttpVersion.Version10;
            // 10 * 1024 * 1024 = 10,485,760 bytes is the most response content the client will
            // buffer. Buffering a larger body fails with an HttpRequestException.
            e.MaxResponseContentBufferSize = 10 * 1024 * 1024;
        });

        services.AddHttpClient<IFileDownloadManager, FileDownloadManager>(e =>
        {
            // The 20-minute timeout covers the whole request, including reading a buffered body. A
            // slow large download that runs past it is cancelled.
            e.Timeout = TimeSpan.FromMinutes(20);
            // 500 * 1024 * 1024 = 524,288,000 bytes. The limit applies only when content is
            // buffered; responses read as a stream with ResponseHeadersRead are not bounded by it.
            e.MaxResponseContentBufferSize = 500 * 1024 * 1024;
        });

        return services;
    }
}
