// The licence editions, in the order the log gatherer (022 GatherLogs Enums/LicenseType) numbers them, then the other names the
// console's pages compare with (the licence overview: Cloud). Without a valid licence key the edition is NotSet:
// IncLicense.aspx then tells every feature that asks for an edition that it is not available.
namespace LS.Enums
{
    public enum LicenseType
    {
        NotSet, Trial, Standard, Professional, Premium, Enterprise, Consultant, NetworkSupport, Ultimate, Corporate, AssetsLimited,
        Cloud,
    }
}
