// Missing product code (Miletra.Discovery.Common.License), written from LicenseDecoder, MiletraLicenseFactory and MiletraLicense.
using Miletra.Discovery.Common.License.Enums;

namespace Miletra.Discovery.Common.License;

/// <summary>What a decoded licence key says: end date, edition, order, e-mail, licensed asset count, whether it is authorized.</summary>
public record LicenseInformation(DateTime Date, LicenseType Type, string OrderReference, string OrderedByEmail, int AllowedAssets, bool Authorized);
