// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.vCenter;

public partial class AssetGroup
{
    public int AssetGroupId { get; set; }
    public dynamic Assets { get; set; }
    public bool? Dynamic { get; set; }
}

public enum DuplicateHeaderFlags { SmtpDuplicate, FtpDuplicate }

public partial class EmailAccount
{
    public dynamic ServerIncoming { get; set; }
    public dynamic ServerOutgoing { get; set; }
}

public partial class ExceptionExtension
{
}

public partial class GatedMigration
{
    public dynamic FeatureToggle { get; set; }
}

[System.Flags]
public enum InstallStatus { NoLicense = 1 }

public partial interface IStopWatchManager
{
    object ActiveHttpRequestsCount { get; set; }
    bool IsWindows(PrineMex.Domain.Scanning.IScanningAsset scanningAsset);
    System.Threading.Tasks.Task ProcessIntelligentHttpScan(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, PrineMex.BL.IScanConfig scanConfig);
}

public partial class LocalInstallationNotification
{
}

public partial class LoginPopup
{
}

public enum LoginPopupType { Error }

public partial class MailConfig
{
    public dynamic SmtpServer { get; set; }
}

public partial class NewFeature
{
    public int Id { get; set; }
    public string Icon { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Link { get; set; }
    public string MenuLink { get; set; }
    public int PermissionId { get; set; }
    public bool IsGated { get; set; }
    public string Version { get; set; }
}

public static partial class RootEntity
{
    public static dynamic Installation { get; set; }
}

public static partial class SystemPermission
{
    public static object EditConfiguration { get; set; }
}

public partial class WebsiteAdGroup
{
}

public partial class WebTabControl
{
    public object ColumnId { get; set; }
    public object ControlId { get; set; }
    public dynamic Id { get; set; }
    public object RowId { get; set; }
    public string State { get; set; }
    public System.Xml.Linq.XElement StateAsXElement { get; set; }
    public object TabId { get; set; }
}
