// Declared for the callers in 128_PrineMex and 056; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.License;

public interface ILicenseCache
{
    bool HasLicense { get; }
    ILicense License { get; }
    LicenseStatus LicenseStatus { get; }
    void RefreshLicense(System.DateTime? arg0, System.Data.IDbConnection conn, int installStatus, string arg3);
}

public enum LicenseStatus { Missing, Success }

public enum LicenseType { Digital, Regular }

/// <summary>The license the cache holds, with the checks its callers make; not yet written (no license is made here).</summary>
public interface ILicense
{
    LicenseStatus Status { get; }
    LicenseType Type { get; }
    bool Validated { get; }
    string OrderReference { get; }
    string OrderedByEmail { get; }
    bool HasAccessToFeatures();
    bool IsSqlServerScanningAllowed();
    bool IsWindowsClusterScanningAllowed();
    bool IsOverAssetLimit(System.Data.IDbConnection connection);
}
