// Stand-in for the Windows facilities MiletraInstallationInformationProvider reads: the Inno Setup uninstall key in the
// registry (stubs/WindowsHost file-backed registry) and the Windows file versions of the installed programs. Outside
// Windows a program file carries no version resource, so a file's version is read from the registry value the installer
// writes (DisplayVersion) when the file exists. Connection string and service list come from the product's own provider.
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Domain;
using Registry = Miletra.Stubs.WindowsHost.Registry;

namespace Miletra.Stubs.AutoUpdateWindows;

public class InstallationInformationProvider(MiletraInstallationInformationProvider product, ILogger<InstallationInformationProvider> logger)
    : IMiletraInstallationInformationProvider
{
    public const string UninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1";

    private static string Value(string name) => Registry.GetValue(UninstallKey, name, null) as string;

    public MiletraInstallation GetInstalledMiletraInfo()
    {
        var location = Value("InstallLocation");
        if (string.IsNullOrWhiteSpace(location) || !Directory.Exists(location))
        {
            logger.LogError("No installation in {Key} of {File}", UninstallKey, Registry.FilePath);
            return MiletraInstallation.NotInstalled();
        }

        string webSiteVersion = null;
        var webVer = Path.Combine(location, "Website", "web.ver");
        if (File.Exists(webVer))
            webSiteVersion = File.ReadLines(webVer).FirstOrDefault(l => l.StartsWith("WebSite Version"))?.Split("=").LastOrDefault();

        var mode = Value("Inno Setup CodeFile: WebInstMode");
        var websiteMode = mode == null ? WebsiteInstallationMode.Unknown
            : MiletraInstallationInformationProvider.ContainsIgnoreCase(["wimBuildIn", "wimBuildInExpress"], mode) ? WebsiteInstallationMode.IISExpress
            : MiletraInstallationInformationProvider.ContainsIgnoreCase(["wimIISWebRoot", "wimIISVDir"], mode) ? WebsiteInstallationMode.IIS
            : WebsiteInstallationMode.Unknown;

        return new MiletraInstallation(location, GetConnectionString(location),
            FileVersion(Path.Combine(location, "Service", MiletraInstallation.ServiceExecutableName)), webSiteVersion,
            FileVersion(Path.Combine(location, "AutoUpdate", MiletraInstallation.AutoUpdateExecutableName)),
            FileVersion(Path.Combine(location, "AutoUpdate", "SelfUpdate", MiletraInstallation.SelfUpdateExecutableName)),
            websiteMode, int.TryParse(Value("Inno Setup CodeFile: iisPort"), out var port) ? port : null,
            Value("Inno Setup CodeFile: IsLocalDB") == "yes");
    }

    private static string FileVersion(string path)
    {
        if (!File.Exists(path)) return null;
        return FileVersionInfo.GetVersionInfo(path).FileVersion is { Length: > 0 } v ? v : Value("DisplayVersion");
    }

    public string GetConnectionString(string installLocation = null) =>
        (installLocation ?? Value("InstallLocation")) is { } location ? product.GetConnectionString(location) : null;

    public IEnumerable<string> GetServicesForInstallation(MiletraInstallation installation) => product.GetServicesForInstallation(installation);

    // A registry key object exists only on Windows; nothing on the update path asks for it.
    public RegistryKey GetMiletraUninstallRegistryNode() => null;

    public string GetInstallLocation(RegistryKey programKey) => Value("InstallLocation");
}

/// <summary>134's RegistryMethods reading the file-backed registry (stubs/WindowsHost) in place of HKLM.</summary>
public class FileRegistryMethods : RegistryMethods
{
    protected override object GetValue(string keyName, string valueName) => Registry.GetValue(keyName, valueName, null);
}
