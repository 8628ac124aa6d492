/*
 * Declares the phone-home call; unlike the other config client interfaces here, it takes no token
 * string, only the request, typed service and cancellation token.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientEvent
{
    Task<Result<PhoneHomeResult>> PhoneHome(PhoneHomeRequest request, IConfigApiClientService<PhoneHomeRequest, PhoneHomeReply, PhoneHomeResult> configApiClientService, CancellationToken cancellationToken);
}
