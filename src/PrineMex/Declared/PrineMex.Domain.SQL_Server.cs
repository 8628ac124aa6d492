// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.SQL_Server;



public partial class HyperVLog
{
    public string MessageContent { get; set; }
    public object NtlogMessage { get; set; }
}

// A SQL Server instance of a scan's SQLSERVER section (a SERVER element, its child elements named as the members; the console's
// LS.Models.SQL_Server.SqlServer shows the same members). The scan's reading adds Cluster, Databases and Services from the CLUSTER,
// DATABASE and SQLSERVERSERVICE elements; an instance is the same as another by its instance id and name.
public partial class SqlServer
{
    public string DisplayVersion { get; set; }
    public string SkuName { get; set; }
    public string ServiceName { get; set; }
    public string InstanceName { get; set; }
    public string InstanceId { get; set; }
    public string Version { get; set; }
    public string FileVersion { get; set; }
    public int SpLevel { get; set; }
    public int IsWow64 { get; set; }
    public string LanguageName { get; set; }
    public string InstallPath { get; set; }
    public string DataPath { get; set; }
    public int Authentication { get; set; }
    public bool IsClustered { get; set; }
    public PrineMex.Utilities.Sql.SqlServerCluster Cluster { get; set; }
    public System.Collections.Generic.List<PrineMex.Utilities.Data.SqlServerDatabase> Databases { get; set; } = new();
    public System.Collections.Generic.List<PrineMex.Utilities.Sql.SqlServerService> Services { get; set; } = new();
    public override bool Equals(object obj) => obj is SqlServer other && InstanceId == other.InstanceId && InstanceName == other.InstanceName;
    public override int GetHashCode() => System.HashCode.Combine(InstanceId, InstanceName);
}

public partial class WindowsClusterLog
{
    public string MessageContent { get; set; }
    public object NtlogMessage { get; set; }
}
