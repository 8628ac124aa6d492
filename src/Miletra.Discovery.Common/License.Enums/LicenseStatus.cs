// Missing product code (Miletra.Discovery.Common.License.Enums), written from 217's licence code.
namespace Miletra.Discovery.Common.License.Enums;

public enum LicenseStatus
{
    None,
    ValidKey,
    ExpiredKey,
    Unauthorized,
    Blacklisted
}
