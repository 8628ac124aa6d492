/*
 * Describes an installation and builds paths inside it. The public constructor always marks the
 * instance as installed, while NotInstalled uses the private constructor to give an instance with
 * an empty location and null versions. GetPath maps a component to its subdirectory, either on its
 * own or under InstallLocation, and GetExecutablePath appends that component's executable name to
 * the same path. Whether the service or website part is present is read from its version string,
 * where null means absent.
 */
using System;
using System.Diagnostics;
using System.IO.Abstractions;
using Miletra.OnPremise.AutoUpdate.BL;

namespace Miletra.OnPremise.AutoUpdate.Domain;

[DebuggerDisplay("InstallLocation='{InstallLocation}';ServiceVersion='{ServiceVersion}';WebsiteVersion='{WebsiteVersion}'")]
public class MiletraInstallation
{
    /// <summary>
    /// These folder names are relative to InstallLocation; the SelfUpdate folder sits inside the
    /// AutoUpdate folder, as GetPath combines them.
    /// </summary>
    public const string RelativeSelfUpdateLocation = "SelfUpdate";
    public const string RelativeAutoUpdateLocation = "AutoUpdate";
    public const string RelativeServiceLocation = "Service";
    public const string RelativeWebsiteLocation = "Website";
    public const string AutoUpdateExecutableName = "Miletra.OnPremise.AutoUpdate.exe";
    public const string SelfUpdateExecutableName = "Miletra.OnPremise.AutoUpdate.SelfUpdate.exe";
    public const string ServiceExecutableName = "PrineMex.exe";

    private bool _isInstalled;
    private string _installLocation;
    private string? _serviceVersion;
    private string? _websiteVersion;
    private string? _autoUpdateVersion;
    private string? _selfUpdateVersion;
    private WebsiteInstallationMode _websiteInstallationMode;
    private int? _iisPort;
    private bool _isLocalDb;
    private string? _connectionString;

    /// <summary>
    /// Only NotInstalled uses this constructor; every version, the connection string and the port
    /// stay null, the mode keeps its default value, and IsInstalled stays false.
    /// </summary>
    private MiletraInstallation()
    {
        _installLocation = string.Empty;
    }

    /// <summary>
    /// IsInstalled is set to true whatever the arguments are, so an instance with neither a service
    /// nor a website version still counts as installed.
    /// </summary>
    public MiletraInstallation(string installLocation, string? connectionString, string? serviceVersion, string? websiteVersion, string? autoUpdateVersion, string? selfUpdateVersion, WebsiteInstallationMode websiteInstallationMode, int? iisPort, bool isLocalDb)
    {
        this.InstallLocation = installLocation;
        ServiceVersion = serviceVersion;
        WebsiteVersion = websiteVersion;
        AutoUpdateVersion = autoUpdateVersion;
        SelfUpdateVersion = selfUpdateVersion;
        ConnectionString = connectionString;
        WebsiteInstallationMode = websiteInstallationMode;
        IisPort = iisPort;
        IsInstalled = true;
        IsLocalDb = isLocalDb;
    }

    public bool IsInstalled
    {
        get => _isInstalled;
        private set => _isInstalled = value;
    }

    public string InstallLocation
    {
        get => _installLocation;
        private set => _installLocation = value;
    }

    public string? ServiceVersion
    {
        get => _serviceVersion;
        private set => _serviceVersion = value;
    }

    public string? WebsiteVersion
    {
        get => _websiteVersion;
        private set => _websiteVersion = value;
    }

    public string? AutoUpdateVersion
    {
        get => _autoUpdateVersion;
        private set => _autoUpdateVersion = value;
    }

    public string? SelfUpdateVersion
    {
        get => _selfUpdateVersion;
        private set => _selfUpdateVersion = value;
    }

    public WebsiteInstallationMode WebsiteInstallationMode
    {
        get => _websiteInstallationMode;
        private set => _websiteInstallationMode = value;
    }

    public int? IisPort
    {
        get => _iisPort;
        private set => _iisPort = value;
    }

    public bool IsLocalDb
    {
        get => _isLocalDb;
        private set => _isLocalDb = value;
    }

    public string? ConnectionString
    {
        get => _connectionString;
        private set => _connectionString = value;
    }

    /// <summary>
    /// Only null means absent, so an empty version string still counts as an installed part.
    /// </summary>
    public bool IsServiceInstalled => ServiceVersion != null;

    public bool IsWebsiteInstalled => WebsiteVersion != null;

    public static MiletraInstallation NotInstalled()
    {
        MiletraInstallation installation = new MiletraInstallation();
        installation.IsInstalled = false;

        return installation;
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for a component or path type outside the listed cases.
    /// E.g. SelfUpdate with an install location of "C:\B" gives "AutoUpdate\SelfUpdate" when
    /// relative and "C:\B\AutoUpdate\SelfUpdate" when absolute.
    /// </summary>
    public string GetPath(IFileSystem fileSystem, MiletraComponent component, PathType type = PathType.Absolute)
    {
        string componentDirectory = component switch
        {
            MiletraComponent.Website => RelativeWebsiteLocation,
            MiletraComponent.Service => RelativeServiceLocation,
            MiletraComponent.AutoUpdate => RelativeAutoUpdateLocation,
            MiletraComponent.SelfUpdate => fileSystem.Path.Combine(RelativeAutoUpdateLocation, RelativeSelfUpdateLocation),
            _ => throw new ArgumentOutOfRangeException(nameof(component), component, null)
        };

        return type switch
        {
            PathType.Relative => componentDirectory,
            PathType.Absolute => fileSystem.Path.Combine(InstallLocation, componentDirectory),
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };

    }

    /// <summary>
    /// Website and any unlisted component have no executable name here, so they return null before
    /// GetPath runs; an out-of-range component therefore gives null rather than GetPath's
    /// exception.
    /// </summary>
    public string? GetExecutablePath(IFileSystem fileSystem, MiletraComponent component, PathType type = PathType.Absolute)
    {
        string? executableName = component switch
        {
            MiletraComponent.AutoUpdate => AutoUpdateExecutableName,
            MiletraComponent.SelfUpdate => SelfUpdateExecutableName,
            MiletraComponent.Service => ServiceExecutableName,
            _ => null,
        };

        if (executableName is null)
            return null;

        // E.g. Service with an install location of "C:\B" gives
        // "C:\B\Service\PrineMex.exe".
        return fileSystem.Path.Combine(GetPath(fileSystem, component, type), executableName);
    }

    /// <summary>
    /// The service version wins when both are set; the website version is the fallback, and an
    /// empty string is returned when both are null, so the result is never null.
    /// </summary>
    public string GetVersion()
    {
        if (ServiceVersion is not null)
            return ServiceVersion;

        return WebsiteVersion ?? string.Empty;
    }
}
