// The licence editions, in the order the log gatherer (022 GatherLogs Enums/LicenseType) numbers them, then the other names the
// console's pages compare with (the licence overview: Cloud; None/Unlicensed mean no edition is set).
namespace LS.Enums
{
    public enum LicenseType
    {
        NotSet, Trial, Standard, Professional, Premium, Enterprise, Consultant, NetworkSupport, Ultimate, Corporate, AssetsLimited,
        Cloud, None = NotSet, Unlicensed = NotSet,
    }
}
