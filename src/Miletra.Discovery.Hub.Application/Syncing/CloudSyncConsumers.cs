// Missing product code: consumers of the two cloud-sync messages CreateOrUpdateSensorConsumer sends. Both act only when the
// hub is linked to the cloud (a linked CloudConfiguration row):
//  - SyncInstallationToCloudCommand sends the installation info (hub id, version, sensor count) to the configuration
//    service through the hub's own config client (ConfigApiClientApi);
//  - SyncEventToCloudCommand sends the event to the syncer API's data-sync call as a Syncer SendDataRequest (protobuf).
using System.Net.Http.Headers;
using Google.Protobuf;
using MassTransit.Mediator;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Api.Contracts.Syncer;
using Miletra.Discovery.Api.Contracts.Syncer.Types;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.Options;
using Miletra.Discovery.Hub.Application.Contracts.Syncing;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Syncing;

internal static class CloudLink
{
    public static Task<CloudConfiguration> GetLinkedAsync(HubContext dbContext, CancellationToken cancellationToken)
        => dbContext.CloudConfigurations.AsNoTracking().FirstOrDefaultAsync(c => c.Status == CloudConfigurationStatus.Linked, cancellationToken);
}

public class SyncInstallationToCloudConsumer(
    HubContext dbContext,
    IConfigApiClientFactory clientFactory,
    IServiceProvider serviceProvider,
    IBuildInformationProvider buildInformation,
    IOptions<ApplicationSettings> settings,
    ILogger<SyncInstallationToCloudConsumer> logger) : Consumer<SyncInstallationToCloudCommand>
{
    protected override async Task<Result> Consume(SyncInstallationToCloudCommand message, CancellationToken cancellationToken)
    {
        var cloud = await CloudLink.GetLinkedAsync(dbContext, cancellationToken);
        if (cloud is null)
        {
            logger.LogDebug("Hub is not linked to the cloud, installation info not sent");
            return Result.Ok();
        }

        var request = new SendInstallationInfoRequest
        {
            InstallationId = settings.Value.HubId,
            InstallationType = InstallationType.Cloud.ToString(),
            MessageType = message.InstallationMessageType.ToString(),
            Version = buildInformation.GetProductVersionString(),
            SensorCount = await dbContext.Sensors.CountAsync(cancellationToken)
        };
        var service = serviceProvider.GetRequiredService<IConfigApiClientService<SendInstallationInfoRequest, SendInstallationInfoReply, InstallationInfoResult>>();
        var result = await clientFactory.CreateApiClient().SendInstallationInfo(request, cloud.AccessToken, service, cancellationToken);
        if (result.IsFailed)
            logger.LogWarning("Installation info not sent: {Errors}", string.Join("; ", result.Errors.Select(e => e.Message)));
        else if (!result.Value.IsSuccess)
            return Result.Fail("The configuration service refused the installation info");
        return result.ToResult();
    }
}

public class SyncEventToCloudConsumer(
    HubContext dbContext,
    IMediator mediator,
    IHttpClientFactory httpClientFactory,
    IBuildInformationProvider buildInformation,
    IOptions<ApplicationSettings> settings,
    ILogger<SyncEventToCloudConsumer> logger) : Consumer<SyncEventToCloudCommand>
{
    public const string HttpClientName = "Syncer";

    protected override async Task<Result> Consume(SyncEventToCloudCommand message, CancellationToken cancellationToken)
    {
        if (await CloudLink.GetLinkedAsync(dbContext, cancellationToken) is null)
        {
            logger.LogDebug("Hub is not linked to the cloud, {Name} event not sent", message.Name);
            return Result.Ok();
        }

        var url = await mediator.Request<GetSyncerApiUrlQuery, string>(new GetSyncerApiUrlQuery(), null, cancellationToken);
        if (url.IsFailed)
            return url.ToResult();

        var data = message.Event.ToByteArray();
        var request = new SendDataRequest
        {
            Header = new Header
            {
                InstallationType = InstallationType.Cloud.ToString(),
                EntityType = message.Name,
                EntityId = message.EntityId.ToString(),
                SourceVersion = buildInformation.GetProductVersionString()
            },
            Payload = new Payload
            {
                Format = "protobuf",
                Schema = message.Event.Descriptor.FullName,
                Version = message.Action.ToString(),
                OriginalSize = data.Length,
                Data = data
            }
        };

        using var body = new MemoryStream();
        ProtoBuf.Serializer.Serialize(body, request);
        using var content = new ByteArrayContent(body.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue("application/x-protobuf");
        using var httpRequest = new HttpRequestMessage(HttpMethod.Post, url.Value + "/data-sync") { Content = content };
        httpRequest.Headers.Add("HubId", settings.Value.HubId.ToString());
        try
        {
            using var response = await httpClientFactory.CreateClient(HttpClientName).SendAsync(httpRequest, cancellationToken);
            var reply = ProtoBuf.Serializer.Deserialize<SendDataReply>(await response.Content.ReadAsStreamAsync(cancellationToken));
            if (response.IsSuccessStatusCode && reply.ResultInfo.IsSuccess)
                return Result.Ok();
            logger.LogWarning("{Name} event {EntityId} refused: HTTP {Status} {Errors}", message.Name, message.EntityId,
                (int)response.StatusCode, string.Join("; ", reply.ResultInfo.ErrorMessages));
            return Result.Fail(reply.ResultInfo.ErrorMessages.DefaultIfEmpty($"HTTP {(int)response.StatusCode}"));
        }
        catch (HttpRequestException e)
        {
            logger.LogWarning("{Name} event {EntityId} not sent: {Error}", message.Name, message.EntityId, e.Message);
            return Result.Fail(new ExceptionalError(e));
        }
    }
}
