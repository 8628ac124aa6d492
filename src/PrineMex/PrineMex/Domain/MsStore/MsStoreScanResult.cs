namespace PrineMex.Domain.MsStore;

/// <summary>An MS Store app (package) installed for the logged-on user: its package full name
/// (Name_Version_Architecture_ResourceId_PublisherId, the name of its folder under WindowsApps) and the parts of it.</summary>
public partial class MsStoreScanResult
{
    public string PackageFullName { get; set; }
    /// <summary>The app's display name; its package name where the package gives its name only as a resource ("@{…}").</summary>
    public string DisplayName { get; set; }
    public string Version { get; set; }
    public string Architecture { get; set; }
    /// <summary>The publisher id of the package name (the hash of the publisher's certificate subject).</summary>
    public string PublisherId { get; set; }
    /// <summary>The package's folder (PackageRootFolder, C:\Program Files\WindowsApps\&lt;full name&gt;).</summary>
    public string InstallLocation { get; set; }
}
