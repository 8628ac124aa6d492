/*
 * Discovers a Windows installation of Miletra from its Inno Setup uninstall entry in the 32-bit
 * view of HKLM and from files in the install folder. GetInstalledMiletraInfo reads the install
 * location. It then gathers the service, website, AutoUpdate and SelfUpdate versions, the website
 * hosting mode and port, the LocalDB flag and the connection string into one MiletraInstallation.
 * It returns NotInstalled when the key or the folder is missing. GetConnectionString can also be
 * called on its own and then finds the folder through the same registry key.
 * GetServicesForInstallation maps a gathered installation to the Windows service names that belong
 * to it.
 */
using System.Configuration;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Runtime.Versioning;

using Miletra.OnPremise.AutoUpdate.Domain;

using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Miletra.OnPremise.AutoUpdate.BL;


[SupportedOSPlatform("windows")]
public class MiletraInstallationInformationProvider : IMiletraInstallationInformationProvider
{
    /// <summary>
    /// Registry WebInstMode values that mean built-in IIS Express hosting; the next array lists the
    /// values that mean a full IIS site.
    /// </summary>
    private static readonly string[] wimBuildIn = { "wimBuildIn", "wimBuildInExpress" };
    private static readonly string[] wimBuildInWithIis = { "wimIISWebRoot", "wimIISVDir" };
    /// <summary>
    /// Used only for the config file existence checks in GetConnectionString; the other file and
    /// folder checks use the static File and Directory APIs.
    /// </summary>
    private IFileSystem fileSystem;
    private ILogger<MiletraInstallationInformationProvider> logger;

    public MiletraInstallationInformationProvider(IFileSystem fileSystem, ILogger<MiletraInstallationInformationProvider> logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    public MiletraInstallation GetInstalledMiletraInfo()
    {
        using RegistryKey? lsKey = GetMiletraUninstallRegistryNode();

        if (lsKey == null)
        {
            logger.LogError("Cannot open registry key {miletraUninstallRegKey}", @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1");
            return MiletraInstallation.NotInstalled();
        }

        string? lsInstallLoc = GetInstallLocation(lsKey);
        // A location that is recorded in the registry but no longer exists on disk also counts as
        // not installed.
        if (string.IsNullOrWhiteSpace(lsInstallLoc) || !Directory.Exists(lsInstallLoc))
        {
            logger.LogError("Cannot open registry");
            return MiletraInstallation.NotInstalled();
        }

        string? serviceVersion = null;
        string lsServiceFilePath = Path.Combine(lsInstallLoc, @"Service/PrineMex.exe");

        // Passing the folder avoids a second registry read; the result is null when no config file
        // or connection string is found.
        string? onPremiseConnectionString = GetConnectionString(lsInstallLoc);

        if (File.Exists(lsServiceFilePath))
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(lsServiceFilePath);
            serviceVersion = fileVersionInfo.FileVersion;

            if (serviceVersion != null && serviceVersion.Count(a => a == '.') == 2)
            {
                serviceVersion += $".{fileVersionInfo.FilePrivatePart}";
            }
        }

        WebsiteInstallationMode websiteInstallationMode = GetWebsiteInstallationMode(GetIIsMode(lsKey));
        // A missing or non-numeric port value gives null rather than a default.
        int? webSitePort = int.TryParse(GetIIsPort(lsKey), out int port) ? port : (int?)null;

        string? webSiteVersion = null;
        string? webSiteVersionFilePath = Path.Combine(lsInstallLoc, @"Website/web.ver");

        if (File.Exists(webSiteVersionFilePath))
        {
            foreach (string line in File.ReadLines(webSiteVersionFilePath))
            {
                if (line.StartsWith("WebSite Version"))
                {
                    webSiteVersion = line.Split("=").LastOrDefault();
                    break;
                }
            }
        }

        string? autoUpdateVersion = null;
        string? autoUpdatePath = Path.Combine(lsInstallLoc, @"AutoUpdate/Miletra.OnPremise.AutoUpdate.exe");

        if (File.Exists(autoUpdatePath))
        {
            autoUpdateVersion = FileVersionInfo.GetVersionInfo(autoUpdatePath).FileVersion;
        }

        string? autoUpdateSelfUpdateVersion = null;
        string? autoUpdateSelfUpdatePath = Path.Combine(lsInstallLoc, @"AutoUpdate", @"SelfUpdate/Miletra.OnPremise.AutoUpdate.SelfUpdate.exe");

        if (File.Exists(autoUpdateSelfUpdatePath))
        {
            autoUpdateSelfUpdateVersion = FileVersionInfo.GetVersionInfo(autoUpdateSelfUpdatePath).FileVersion;
        }

        // Only the exact lowercase value "yes" counts; a missing or non-string value means false.
        bool isLocalDb = lsKey.GetValue("Inno Setup CodeFile: IsLocalDB") as string == "yes";

        return new MiletraInstallation(lsInstallLoc, onPremiseConnectionString, serviceVersion, webSiteVersion, autoUpdateVersion, autoUpdateSelfUpdateVersion, websiteInstallationMode, webSitePort, isLocalDb);
    }

    /// <summary>
    /// Lazy iterator: the checks run during enumeration and each yields at most one name, so the
    /// result holds zero to three service names.
    /// </summary>
    public IEnumerable<string> GetServicesForInstallation(MiletraInstallation installation)
    {
        if (installation.IsServiceInstalled)
        {
            yield return @"prinemex";
        }

        if (installation.WebsiteInstallationMode == WebsiteInstallationMode.IISExpress)
        {
            yield return @"IISExpressSVC";
        }

        if (installation.IsLocalDb)
        {
            yield return @"miletraLocalDbService";
        }
    }

    private static WebsiteInstallationMode GetWebsiteInstallationMode(string? installMode)
    {
        if (installMode == null)
        {
            return WebsiteInstallationMode.Unknown;
        }

        if (ContainsIgnoreCase(wimBuildIn, installMode))
        {
            return WebsiteInstallationMode.IISExpress;
        }

        // Matching ignores case, so "WIMIISVDIR" gives IIS; any value outside both arrays maps to
        // Unknown.
        return ContainsIgnoreCase(wimBuildInWithIis, installMode) ? WebsiteInstallationMode.IIS : WebsiteInstallationMode.Unknown;
    }

    public RegistryKey? GetMiletraUninstallRegistryNode()
    {
        return Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1");
    }

    public string? GetInstallLocation(RegistryKey programKey)
    {
        return programKey.GetValue(@"InstallLocation") as string;
    }

    private static string? GetIIsMode(RegistryKey lsKey)
    {
        return lsKey.GetValue(@"Inno Setup CodeFile: WebInstMode") as string;
    }

    private static string? GetIIsPort(RegistryKey lsKey)
    {
        return lsKey.GetValue(@"Inno Setup CodeFile: iisPort") as string;
    }

    /// <summary>
    /// When no location is given, the registry supplies it; a missing key or InstallLocation value
    /// returns null.
    /// </summary>
    public string? GetConnectionString(string? installLocation = null)
    {
        if (installLocation == null)
        {
            using RegistryKey? lsKey = GetMiletraUninstallRegistryNode();
            if (lsKey == null)
            {
                return null;
            }

            installLocation = GetInstallLocation(lsKey);
        }

        if (installLocation == null)
        {
            return null;
        }

        // The service config is preferred; web.config is read only when the service config is
        // absent, and null is returned when neither exists.
        string configLocation = Path.Combine(installLocation, "Service/Prinemex.dll.config");
        if (!fileSystem.File.Exists(configLocation))
        {
            configLocation = Path.Combine(installLocation, "Website/web.config");

            if (!fileSystem.File.Exists(configLocation))
            {
                return null;
            }
        }

        ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configLocation };
        System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

        // Only the entry named "miletra" is used; a missing or empty entry is logged as a warning
        // and returns null.
        string? connectionString = configuration.ConnectionStrings.ConnectionStrings["miletra"]?.ConnectionString;

        if (string.IsNullOrEmpty(connectionString))
        {
            logger.LogWarning("{ConfigLocation} has no miletra connection string.", configLocation);
            return null;
        }

        // Appends the setting only when the key name appears nowhere in the string, so an explicit
        // TrustServerCertificate=False is left untouched; for example, "Server=.;Database=x"
        // becomes "Server=.;Database=x;TrustServerCertificate=True".
        if (!connectionString.Contains("TrustServerCertificate", StringComparison.InvariantCultureIgnoreCase))
        {
            connectionString += ";TrustServerCertificate=True";
        }

        return connectionString;
    }

    internal static bool ContainsIgnoreCase(IEnumerable<string> stringsToMatch, string b)
    {
        // Compares each candidate with invariant-culture, case-insensitive equality; an empty list
        // gives false.
        return stringsToMatch.Any(a => string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase));
    }
}
