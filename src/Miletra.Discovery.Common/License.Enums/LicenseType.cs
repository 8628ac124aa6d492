// Missing product code (Miletra.Discovery.Common.License.Enums), written from 217's licence code.
namespace Miletra.Discovery.Common.License.Enums;

/// <summary>Licence edition; the number is the type code a licence key carries.</summary>
public enum LicenseType
{
    None = 0,
    Trial = 1,
    Standard = 2,
    Professional = 3,
    Premium = 4,
    Enterprise = 5,
    Consultant = 6,
    NetworkSupport = 7,
    Ultimate = 8,
    Corporate = 9,
    AssetsLimited = 10,
    Unlicensed = 11
}
