// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.License;

public partial class LecDigitalLicense
{
    public string DigitalLicense { get; set; }
}

public static partial class LicenseCacheBuilder
{
    public static PrineMex.Utilities.License.ILicenseCache BuildLicenseCache(PrineMex.Domain.Helper.PasswordEncoder staticKeyEncryption, string thisServer, PrineMex.ISqlRepository sqlRepository, PrineMex.Utilities.IDateTimeService dateTimeService, PrineMex.BL.Credentials.PrivacyManager privacyManager, PrineMex.IDL.ISystemUpdateRepository systemUpdateRepository) => throw new NotImplementedException();
}

public partial class LicenseInformation
{
    public System.DateTime Date { get; set; }
    public global::PrineMex.Utilities.License.LicenseType Type { get; set; }
    public bool Validated { get; set; }
}

public partial class RelayAuthRejectedException : System.Exception
{
}
