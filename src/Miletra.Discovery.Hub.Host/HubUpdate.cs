// The hub's update (missing from the first commit: 222/223 had no host). AddDiscoveryUpdate registers 223's update
// services (ConfigureCommonUpdateServices), 222's self-update consumer and executor, the progress report and the update
// check: every Update:CheckForUpdateInterval it looks at the update flag file ("trigger-update-hub" makes it), and every
// Update:CheckForNewVersionInterval (UpdateIntervalOptions) it asks anyway. Asking means: the configuration service
// (Config:Api) is asked for a hub version newer than the installed one (Services:HubPath); its package is downloaded into
// Update:DownloadFolder (…/LsUpdate) and ExecuteSelfUpdate runs through the mediator; the outcome is reported back.
using System.IO.Abstractions;
using MassTransit.Mediator;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miletra.Config.Api.Client;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Components;
using Miletra.Discovery.Common.Files;
using Miletra.Discovery.Common.IniFile;
using Miletra.Discovery.Common.Plist;
using Miletra.Discovery.Common.Services.Common;
using Miletra.Discovery.Common.SystemInfo;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Communication.Update;
using Miletra.Discovery.Update.Application.Consumers;
using Miletra.Discovery.Update.Application.SelfUpdate;
using Miletra.Discovery.Update.Common;
using Miletra.Discovery.Update.Common.Backup;
using Miletra.Discovery.Update.Common.Options;
using Miletra.Discovery.Update.Common.Service;
using Miletra.Stubs.DiscoveryServices;
using NuGet.Versioning;

namespace Miletra.Discovery.Hub.Host;

public static class HubUpdate
{
    public static IServiceCollection AddDiscoveryUpdate(this IServiceCollection services, IConfiguration configuration)
    {
        services.TryAddSingleton<IFileSystem, FileSystem>();
        services.ConfigureCommonUpdateServices();
        services.AddTransient<IOperatingSystemHelper, OperatingSystemHelper>();
        services.AddTransient<IPlistHelper, PlistHelper>();
        services.AddTransient<IFileVersionInfoProvider, FileVersionInfoProvider>();
        services.AddTransient<IIniFileManager, IniFileManager>();
        services.AddTransient<IBashHandler, BashHandler>();
        services.AddTransient<IServiceControllerProvider, ProcessServiceControllerProvider>();
        services.AddTransient<ISelfUpdateExecutor, SelfUpdateExecutor>();
        services.AddTransient<IUpdateStatusService, UpdateStatusService>();
        services.Configure<ServicesOptions>(configuration.GetSection("Services"));
        services.Configure<BackupOptions>(configuration.GetSection("Backup"));
        services.Configure<MiletraApiUpdateOptions>(configuration.GetSection("MiletraApi"));
        services.Configure<UpdateIntervalOptions>(configuration.GetSection("Update"));
        services.AddSingleton<HubUpdateCheck>();
        services.AddHostedService(sp => sp.GetRequiredService<HubUpdateCheck>());
        return services;
    }
}

public record LatestVersionRequest(string Product, string CurrentVersion);

public record LatestVersionReply(string Version, string FileName, string Url, string Sha256, long FileSize, string InstallerSha256, long InstallerFileSize);

public record UpdateProgressReport(Guid ComponentId, UpdateStatus Status);

/// <summary>Reports an update's progress to the configuration service (POST api/update/progress).</summary>
public class UpdateStatusService(IConfigApiClient client, IConfiguration configuration, ILogger<UpdateStatusService> logger) : IUpdateStatusService
{
    public async Task ReportUpdate(UpdateProgress updateProgress)
    {
        var reply = await client.Post<UpdateProgressReport, object>("api/update/progress", new UpdateProgressReport(updateProgress.ComponentId, updateProgress.Status), null, configuration["Config:Api"]);
        if (reply.IsFailed)
            logger.LogWarning("Update progress not reported: {Errors}", reply.Errors);
    }
}

public class HubUpdateCheck(
    IServiceProvider services,
    Microsoft.Extensions.Options.IOptions<UpdateIntervalOptions> intervals,
    ILogger<HubUpdateCheck> logger) : BackgroundService
{
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        var lastCheck = DateTime.UtcNow;
        while (!stoppingToken.IsCancellationRequested)
        {
            await Task.Delay(intervals.Value.CheckForUpdateInterval, stoppingToken);
            var due = DateTime.UtcNow - lastCheck >= intervals.Value.CheckForNewVersionInterval;
            // The flag file is read when an UpdateTriggerStateManager is made (as when the updater starts), so each look
            // at it makes a new one; that also removes the file.
            if (!ActivatorUtilities.CreateInstance<UpdateTriggerStateManager>(services).GetUpdateRequired() && !due)
                continue;
            lastCheck = DateTime.UtcNow;
            try
            {
                await CheckAndUpdate(stoppingToken);
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                logger.LogError(e, "Update check failed");
            }
        }
    }

    /// <summary>One round: ask for a newer version, download it, run the self-update, report. Fails when no round ran to its end.</summary>
    public async Task<Result<SemanticVersion>> CheckAndUpdate(CancellationToken cancellationToken)
    {
        using var scope = services.CreateScope();
        var sp = scope.ServiceProvider;
        var configuration = sp.GetRequiredService<IConfiguration>();
        var settings = sp.GetRequiredService<IServiceSettingProvider>();
        var path = settings.GetFilePath(ServiceType.Hub);
        var component = new InstalledComponent(Miletra.Discovery.Common.Constants.ProductConstants.NetworkDiscovery.Hub.ExecutableName, Miletra.Discovery.Common.Constants.ProductConstants.NetworkDiscovery.Hub.ServiceName)
        {
            ComponentType = ComponentType.Discovery,
            Path = path,
            ComponentVersion = settings.GetSemanticVersion(ServiceType.Hub, InstalledProductType.DiscoveryService, path),
            ComponentId = settings.GetServiceId(ServiceType.Hub).ValueOrDefault
        };

        var latest = await sp.GetRequiredService<IConfigApiClient>().Post<LatestVersionRequest, LatestVersionReply>("api/update/latest",
            new LatestVersionRequest("hub", component.ComponentVersion.ToString()), null, configuration["Config:Api"], cancellationToken);
        if (latest.IsFailed)
            return latest.ToResult();
        if (latest.Value?.Version is null || SemanticVersion.Parse(latest.Value.Version) <= component.ComponentVersion)
        {
            logger.LogInformation("Hub {Version} is the newest", component.ComponentVersion);
            return Result.Ok(component.ComponentVersion);
        }

        var fileSystem = sp.GetRequiredService<IFileSystem>();
        var folder = configuration["Update:DownloadFolder"] ?? fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), ComponentConstants.LsUpdateDirectoryName);
        fileSystem.Directory.CreateDirectory(folder);
        var source = fileSystem.Path.Combine(folder, fileSystem.Path.GetFileName(latest.Value.FileName));
        using (var http = sp.GetRequiredService<IHttpClientFactory>().CreateClient())
        {
            await using var download = await http.GetStreamAsync(new Uri(new Uri(configuration["Config:Api"]!), latest.Value.Url), cancellationToken);
            await using var file = fileSystem.File.Create(source);
            await download.CopyToAsync(file, cancellationToken);
        }
        logger.LogInformation("Downloaded hub {Version} to {File}", latest.Value.Version, source);

        UpdateInfo Info() => new()
        {
            Component = component,
            Source = source,
            Verification = new FileVerification { Hash = latest.Value.Sha256, FileSize = latest.Value.FileSize },
            InstallerHash = new InstallerHash { Value = latest.Value.InstallerSha256, FileSize = latest.Value.InstallerFileSize }
        };
        var updateInfo = Info();
        updateInfo.SubComponents = [Info()];

        Result result;
        try
        {
            var response = await sp.GetRequiredService<IMediator>().CreateRequestClient<ExecuteSelfUpdate.Command>()
                .GetResponse<Result>(new ExecuteSelfUpdate.Command(updateInfo), cancellationToken);
            result = response.Message;
        }
        catch (MassTransit.RequestException e)
        {
            result = Result.Fail(new ExceptionalError(e.InnerException ?? e));
        }
        await sp.GetRequiredService<IUpdateStatusService>().ReportUpdate(new UpdateProgress(component.ComponentId, result.IsSuccess ? UpdateStatus.Done : UpdateStatus.Failed));
        sp.GetRequiredService<IUpdateService>().Cleanup(source);
        logger.LogInformation("Hub update to {Version}: {Result}", latest.Value.Version, result);
        return result.IsSuccess ? Result.Ok(SemanticVersion.Parse(latest.Value.Version)) : result;
    }
}
