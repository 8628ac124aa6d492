/*
 * Holds the values of one update-availability request as mutable properties, each a plain get and
 * set over a private backing field with no checks. The numeric codes start at 0 and the two
 * strings start empty, so an object made with the parameterless constructor and left unfilled
 * carries zeros and empty strings.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>
/// Represents the values that are send to the webservice, to determine if for example as Update is available
/// </summary>
class IsUpdateAvailableRequest
{
    private int _component;
    private string _componentVersion = string.Empty;
    private int _schemaVersion;
    private int _installationMode;
    private int _configurationEnvironment;
    private int _autoUpdateType;
    private string _autoUpdateLicenseToken = string.Empty;

    public IsUpdateAvailableRequest() { }

    public int Component { get => _component; set => _component = value; }

    public string ComponentVersion { get => _componentVersion; set => _componentVersion = value; }

    public int SchemaVersion { get => _schemaVersion; set => _schemaVersion = value; }

    public int InstallationMode { get => _installationMode; set => _installationMode = value; }

    public int ConfigurationEnvironment { get => _configurationEnvironment; set => _configurationEnvironment = value; }

    public int AutoUpdateType { get => _autoUpdateType; set => _autoUpdateType = value; }

    public string AutoUpdateLicenseToken { get => _autoUpdateLicenseToken; set => _autoUpdateLicenseToken = value; }
}
