/*
 * Declares one asynchronous, cancellable call that posts a license token request and returns its
 * response.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;

namespace Miletra.OnPremise.AutoUpdate.ISA;

public interface ICreateLicenseTokenServiceAgent
{
    Task<CreateLicenseTokenResponse> PostRequest(CreateLicenseTokenRequest request, CancellationToken cancellationToken);
}
