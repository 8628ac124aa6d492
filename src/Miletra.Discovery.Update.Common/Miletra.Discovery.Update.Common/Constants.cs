// Missing product code (Miletra.Discovery.Update.Common): the names the update service gives its files, folders,
// registry values and log properties.
namespace Miletra.Discovery.Update.Common;

public static class ComponentConstants
{
    public const string DiscoveryName = "Discovery";
    public const string ItAgentName = "ITAgent";
    public const string CommandLineActionManager = "Miletra.CommandLineActionManager.";
    public const string ExecutableExtension = ".exe";
    public const string UpdateFlagFileExtension = ".update";
    /// <summary>The folder downloaded update packages are kept in.</summary>
    public const string LsUpdateDirectoryName = "LsUpdate";
    /// <summary>Appended to a package that could not be deleted.</summary>
    public const string OldItAgentMsiLocationString = ".old";
    public const string MacOSVersionKey = "CFBundleShortVersionString";
    public const string DiscoveryMiletraRegistryKey = @"SOFTWARE\Miletra\Discovery";
    public const string ItAgentMiletraRegistryKey = @"SOFTWARE\Miletra\ITAgent";
    public const string RegistryVersionValue = "Version";
    public const string RegistryDisplayVersionValue = "DisplayVersion";
}

public static class Constants
{
    /// <summary>Appended to a file that was locked when a rollback had to remove it.</summary>
    public const string UpgradeSuffix = ".upgrade";
    public const string UpdateFolder = ComponentConstants.LsUpdateDirectoryName;
    public const string BackupFilePattern = "*.bak";
}

public static class UpdateConstants
{
    public static class LoggingProperties
    {
        public const string ComponentName = "ComponentName";
    }
}
