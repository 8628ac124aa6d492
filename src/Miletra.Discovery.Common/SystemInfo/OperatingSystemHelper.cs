// Missing product code (Miletra.Discovery.Common.SystemInfo): which operating system the program runs on.
namespace Miletra.Discovery.Common.SystemInfo;

public interface IOperatingSystemHelper
{
    bool IsWindows();
    bool IsMacOS();
    Version GetOsVersion();
}

public class OperatingSystemHelper : IOperatingSystemHelper
{
    public bool IsWindows() => OperatingSystem.IsWindows();
    public bool IsMacOS() => OperatingSystem.IsMacOS();
    public Version GetOsVersion() => Environment.OSVersion.Version;
}
