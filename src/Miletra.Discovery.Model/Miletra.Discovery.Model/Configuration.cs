// Missing product code (Miletra.Discovery.Model): the hub's configuration entities and DTOs, written from their
// callers in 218-220 (only the members these use; an Id for every entity the hub's database holds).
using Miletra.Discovery.Model.Common;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Model;

/// <summary>The hub's own settings; ComputerId is this machine's device id.</summary>
public class HubConfig : IEntity
{
    public Guid Id { get; set; }
    public Guid ComputerId { get; set; }
}

/// <summary>A stored key: its type and its properties (JSON).</summary>
public class AuthKey : IEntity
{
    public Guid Id { get; set; }
    public string AuthKeyType { get; set; }
    public string Properties { get; set; }
}

[Microsoft.EntityFrameworkCore.Owned]
public class CronInfo
{
    public string Expression { get; set; }
}

public class Schedule : IEntity
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public CronInfo CronInfo { get; set; } = new();
    public List<ScanTargetConfiguration> ScanTargetConfigurations { get; set; } = [];
}

/// <summary>The hub's link to the cloud: the site and the token it was linked with.</summary>
public class CloudConfiguration : IEntity
{
    public Guid Id { get; set; }
    public string SiteUrl { get; set; }
    public string AccessToken { get; set; }
    public CloudConfigurationStatus Status { get; set; }
}

public enum CloudConfigurationStatus
{
    NotLinked,
    Linked
}

/// <summary>The hub's link to a classic on-premises scanning server: its address, the key the hub made for the link, the link's
/// state and the server name the server's status gives.</summary>
public class ClassicOnPremConfiguration : IEntity
{
    public Guid Id { get; set; }
    public string Address { get; set; }
    public string LinkKey { get; set; }
    public ClassicOnPremLinkStatus LinkStatus { get; set; } = ClassicOnPremLinkStatus.Unlinked;
    public string ServerName { get; set; }
}

/// <summary>The scanning server's link states (its numbers).</summary>
public enum ClassicOnPremLinkStatus
{
    Linked,
    Unlinked,
    ApprovalReq,
    Disabled
}

public class RemoteConfiguration : IEntity
{
    public Guid Id { get; set; }
}

public class FileImportConfiguration : IEntity
{
    public Guid Id { get; set; }
    public bool IsEnabled { get; set; }
}

public class MaintenanceConfig : IEntity
{
    public Guid Id { get; set; }
    public CronInfo CronInfo { get; set; } = new();
}

public class LsMudTableState : IEntity
{
    public Guid Id { get; set; }
}

public class NewFeature : IEntity
{
    public Guid Id { get; set; }
}

public class CloudEncryption : IEntity
{
    public Guid Id { get; set; }
}

public class ChangeTracking : IEntity
{
    public Guid Id { get; set; }
    public bool Enabled { get; set; }
    public string PropertyName { get; set; }
    public string PropertyType { get; set; }
    public string PropertyNamespace { get; set; }
}

public class User : IEntity
{
    public Guid Id { get; set; }
    public string UserName { get; set; }
}

public enum InstallationType
{
    Cloud,
    ClassicOnPrem
}

public class ExportData;

public class MultiRegionUrls;

/// <summary>Page (from 1) and page size of a list; no size means all.</summary>
public class PagingInfo
{
    public int Page { get; set; } = 1;
    public int PageSize { get; set; }
}

public class SensorConfiguration;

public class SensorRequest;

public class ServiceVersionInfo;

public class UpdateSensorConfigurationModel;
