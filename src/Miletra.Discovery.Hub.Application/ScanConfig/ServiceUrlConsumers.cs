// Missing product code: the consumers of the service-address queries the hub's code sends (GetConfigApiUrlQuery from the
// config clients, GetSyncerApiUrlQuery from the cloud sync). The addresses are settings ("Config:Api", "Syncer:Api").
using Microsoft.Extensions.Configuration;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using Miletra.Discovery.Hub.Application.Contracts.Syncing;

namespace Miletra.Discovery.Hub.Application.ScanConfig;

public class GetConfigApiUrlQueryConsumer(IConfiguration configuration) : Consumer<GetConfigApiUrlQuery, string>
{
    protected override Task<Result<string>> Consume(GetConfigApiUrlQuery message, CancellationToken cancellationToken)
        => Task.FromResult(ServiceUrl.Read(configuration, "Config:Api"));
}

public class GetSyncerApiUrlQueryConsumer(IConfiguration configuration) : Consumer<GetSyncerApiUrlQuery, string>
{
    protected override Task<Result<string>> Consume(GetSyncerApiUrlQuery message, CancellationToken cancellationToken)
        => Task.FromResult(ServiceUrl.Read(configuration, "Syncer:Api"));
}

internal static class ServiceUrl
{
    public static Result<string> Read(IConfiguration configuration, string key)
        => configuration[key] is { Length: > 0 } url ? Result.Ok(url.TrimEnd('/')) : Result.Fail($"No address configured for {key}");
}
