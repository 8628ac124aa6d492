namespace Miletra.GatherLogs.Enums
{
    internal enum LicenseType
    {
        NotSet,
        Trial,
        Standard,
        Professional,
        Premium,
        Enterprise,
        Consultant,
        NetworkSupport,
        Ultimate,
        Corporate,
        AssetsLimited
    }
}
