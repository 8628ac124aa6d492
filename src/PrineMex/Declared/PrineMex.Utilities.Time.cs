// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Time;

public partial class OperatingSystemAndServicePackInfo
{
    public string OsLanguage { get; set; }
    public string OsName { get; set; }
    public string ServicePackVersion { get; set; }
    public string VersionString { get; set; }
}

public partial class WindowsOs
{
}

public static partial class WindowsVersion
{
    public static int WindowsVista { get; set; }
}
