/*
 * Declares two asynchronous calls, one that fetches scanning configuration and one that sets the
 * hub certificate. Both pass the request, a token string and a service typed on request, reply and
 * result, and both return a Result.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientConfigWithAuth
{
    Task<Result<GetScanningConfigResult>> GetScanningConfig(GetScanningConfigRequest request, string token, IConfigApiClientService<GetScanningConfigRequest, GetScanningConfigReply, GetScanningConfigResult> configApiClientService, CancellationToken cancellationToken);
    Task<Result<SetHubCertificateResult>> SetHubCertificate(SetHubCertificateRequest request, string token, IConfigApiClientService<SetHubCertificateRequest, SetHubCertificateReply, SetHubCertificateResult> configApiClientService, CancellationToken cancellationToken);
}
