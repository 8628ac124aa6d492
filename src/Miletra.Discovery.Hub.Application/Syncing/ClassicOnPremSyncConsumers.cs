// Missing product code: consumers of the hub's messages that hand its OT assets to the classic on-premises scanning server it is
// linked to (219 Syncing): MapAssetsToJsonCommand maps the assets to the JSON list the server takes; SyncAssetDataToClassicOnPremCommand
// seals that JSON with the link key (as the server seals its link status) and posts it to /asset-data-sync {hubId, encryptedPacket}.
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Options;
using Miletra.Discovery.Hub.Application.Contracts.Syncing;
using Miletra.Discovery.Hub.Application.Linking;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Syncing;

public class MapAssetsToJsonConsumer : Consumer<MapAssetsToJsonCommand, string>
{
    protected override Task<Result<string>> Consume(MapAssetsToJsonCommand message, CancellationToken cancellationToken)
        => Task.FromResult(Result.Ok(JsonSerializer.Serialize(message.Assets ?? [])));
}

/// <summary>Sends the JSON to the linked scanning server; refused when the hub is not linked to one.</summary>
public class SyncAssetDataToClassicOnPremConsumer(HubContext dbContext, IOptions<ApplicationSettings> settings, ILogger<SyncAssetDataToClassicOnPremConsumer> logger)
    : Consumer<SyncAssetDataToClassicOnPremCommand>
{
    protected override async Task<Result> Consume(SyncAssetDataToClassicOnPremCommand message, CancellationToken cancellationToken)
    {
        var config = await ClassicOnPrem.GetAsync(dbContext, cancellationToken);
        if (config.LinkStatus != ClassicOnPremLinkStatus.Linked || string.IsNullOrEmpty(config.LinkKey))
            return Result.Fail("The hub is not linked to a scanning server");
        var answer = await ClassicOnPrem.PostAsync(dbContext, config, "/asset-data-sync",
            new { hubId = settings.Value.HubId, encryptedPacket = new { encryptedData = ClassicOnPrem.Seal(config.LinkKey, message.Json ?? "[]") } }, cancellationToken);
        if (answer.IsSuccess && answer.Value.Status == HttpStatusCode.OK)
            return Result.Ok();
        logger.LogWarning("OT assets refused by {Address}: {Answer}", config.Address, answer.IsFailed ? answer.Errors[0].Message : answer.Value);
        return answer.IsFailed ? answer.ToResult() : Result.Fail($"The scanning server refused the OT assets: HTTP {(int)answer.Value.Status} {answer.Value.Body}");
    }
}
