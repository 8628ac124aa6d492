// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.MsStore;

public enum ExistenceState { Unknown, Found, NotFound }

public static partial class InstallEvidence
{
}

public enum MsStorePackageState { Uninstalled }

public partial class MsStoreScanOutcome
{
    public System.Collections.Generic.List<PrineMex.Domain.MsStore.MsStoreScanResult> Results { get; set; }
    public global::PrineMex.Domain.MsStore.MsStoreScanStatus Status { get; set; }
}

public enum MsStoreScanStatus { NoMsStoreApps, Observed }

public partial class Software
{
    public int AssetId { get; set; }
    public long? CatalogSoftwareId { get; set; }
    public bool? CurrentUser { get; set; }
    public System.Nullable<System.DateTime> InstallDate { get; set; }
    public string InstallLocation { get; set; }
    public System.Nullable<bool> Is32Bit { get; set; }
    public System.DateTime LastChanged { get; set; }
    public bool MSI { get; set; }
    public bool MsStore { get; set; }
    public PrineMex.Domain.Softwares.SoftwareUni SoftwareUni { get; set; }
    public int SoftwareUniId { get; set; }
    public string SoftwareVersion { get; set; }
}

public partial class SoftwareComparer : System.Collections.Generic.IEqualityComparer<PrineMex.Domain.MsStore.Software>
{
}

public static partial class SoftwareOrphanDetector
{
}

public partial class TsysSerialsCachedRow
{
    public string Id { get; set; }
    public string RegKey { get; set; }
    public int SerialID { get; set; }
    public string Value { get; set; }
    public bool Variations { get; set; }
}
