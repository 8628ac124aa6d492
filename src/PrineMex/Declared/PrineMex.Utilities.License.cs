// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.License;

public partial class LecDigitalLicense
{
    public string DigitalLicense { get; set; }
}

public static partial class LicenseCacheBuilder
{
    public static PrineMex.Utilities.License.ILicenseCache BuildLicenseCache(PrineMex.Domain.Helper.PasswordEncoder staticKeyEncryption, string thisServer, PrineMex.ISqlRepository sqlRepository, PrineMex.Utilities.IDateTimeService dateTimeService, PrineMex.BL.Credentials.PrivacyManager privacyManager, PrineMex.IDL.ISystemUpdateRepository systemUpdateRepository) => new LicenseCache();
}

/// <summary>The server's licence. Reading and checking a stored key is the maker's own code, not in the repo: no key is
/// made or accepted, so the cache finds no valid licence (HasLicense false, status Missing): the unlicensed server, whose
/// licence allows no licensed feature.</summary>
public partial class LicenseCache : PrineMex.Utilities.License.ILicenseCache
{
    public bool HasLicense => false;
    public PrineMex.Utilities.License.ILicense License { get; } = new MissingLicense();
    public PrineMex.Utilities.License.LicenseStatus LicenseStatus => PrineMex.Utilities.License.LicenseStatus.Missing;
    public void RefreshLicense(System.DateTime? arg0, System.Data.IDbConnection conn, int installStatus, string arg3) { }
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

/// <summary>No licence: not validated, no order, no licensed feature (callers read License without a null check).</summary>
public partial class MissingLicense : PrineMex.Utilities.License.ILicense
{
    public PrineMex.Utilities.License.LicenseStatus Status => PrineMex.Utilities.License.LicenseStatus.Missing;
    public PrineMex.Utilities.License.LicenseType Type => PrineMex.Utilities.License.LicenseType.Digital;
    public bool Validated => false;
    public string OrderReference => null;
    public string OrderedByEmail => null;
    public bool HasAccessToFeatures() => false;
    public bool IsSqlServerScanningAllowed() => false;
    public bool IsWindowsClusterScanningAllowed() => false;
    public bool IsOverAssetLimit(System.Data.IDbConnection connection) => true;
}
