/*
 * Declares two asynchronous calls, one for endpoint configuration and one for feature flags. Each
 * takes its request, a token string, a client service typed on its request, reply and result, and
 * a cancellation token, and returns a Result.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientConfigNoAuth
{
    Task<Result<GetEndpointConfigResult>> GetEndpointConfig(GetEndpointConfigRequest request, string token, IConfigApiClientService<GetEndpointConfigRequest, GetEndpointConfigReply, GetEndpointConfigResult> configApiClientService, CancellationToken cancellationToken);
    Task<Result<GetFeatureFlagsResult>> GetFeatureFlags(GetFeatureFlagsRequest request, string token, IConfigApiClientService<GetFeatureFlagsRequest, GetFeatureFlagsReply, GetFeatureFlagsResult> configApiClientService, CancellationToken cancellationToken);
}
