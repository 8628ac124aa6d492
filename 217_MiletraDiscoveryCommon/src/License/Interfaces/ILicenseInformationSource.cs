using Miletra.Discovery.Common.Exceptions;
using Miletra.Discovery.Common.License.Enums;

namespace Miletra.Discovery.Common.License.Interfaces;

#nullable enable

/// <summary>
/// A source where the Miletra license key (license information in encrypted form) can be provided.
/// </summary>
public interface ILicenseInformationSource
{
    LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus);
    LicenseInformation GetLicenseInformation();
}
