/*
 * Declares an asynchronous, cancellable read that may yield no encoded license information.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities.License.LicenseFactories;

public interface IEncodedLicenseInformationSource
{
    Task<EncodedLicenseInformation?> GetInformationAsync(CancellationToken cancellationToken);
}
