/*
 * Builds a MiletraLicense, passing an optional trial status through to its source.
 */
using Miletra.Discovery.Common.License.Enums;

namespace Miletra.Discovery.Common.License.Interfaces;

public interface IMiletraLicenseFactory
{
    MiletraLicense Build(LicenseStatus? trialStatus = LicenseStatus.ValidKey);
}
