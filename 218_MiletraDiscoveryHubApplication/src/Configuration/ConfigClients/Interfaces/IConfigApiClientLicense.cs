/*
 * Declares the license check: the request, a token string and a service typed on its request,
 * reply and result go in, and a Result of CheckLicenseResult comes back.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientLicense
{
    Task<Result<CheckLicenseResult>> CheckLicense(CheckLicenseRequest request, string token, IConfigApiClientService<CheckLicenseRequest, CheckLicenseReply, CheckLicenseResult> configApiClientService, CancellationToken cancellationToken);
}
