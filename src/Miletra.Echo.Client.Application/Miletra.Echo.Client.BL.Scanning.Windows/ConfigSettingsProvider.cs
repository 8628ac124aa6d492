using PrineMex.Domain.Mac;

namespace Miletra.Echo.Client.BL.Scanning.Windows;

/// <summary>This computer as the agent tells the server about it: its operating system (the Windows scan or a Linux/Mac JSON scan)
/// and the agent's version.</summary>
public class ConfigSettingsProvider
{
    public virtual OperatingSystemFamily OperatingSystemFamily =>
        System.OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows : System.OperatingSystem.IsMacOS() ? OperatingSystemFamily.Mac : OperatingSystemFamily.Linux;

    public System.Version ClientVersion => typeof(ConfigSettingsProvider).Assembly.GetName().Version;
}
