using Miletra.Discovery.Common.Exceptions;
using Miletra.Discovery.Common.License.Enums;

namespace Miletra.Discovery.Common.License.Interfaces;

#nullable enable

/// <summary>
/// Decoders Miletra license information in the form of public keys.
/// </summary>
public interface ILicenseDecoder
{
    /// <summary>
    /// Decodes the contents of the provided license key.
    /// </summary>
    /// <param name="encryptedKey">Miletra web account key</param>
    /// <param name="trialStatus">A status of the trial license (if applicable)</param>
    /// <returns>The determined license information.</returns>
    /// <exception cref="LicenseException">When the license key is malformed.</exception>
    LicenseInformation GetLicenseInformation(string encryptedKey, LicenseStatus? trialStatus = default);
}
