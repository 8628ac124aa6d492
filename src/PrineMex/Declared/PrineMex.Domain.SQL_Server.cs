// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.SQL_Server;



public partial class HyperVLog
{
    public string MessageContent { get; set; }
    public object NtlogMessage { get; set; }
}

public partial class SqlServer
{
    public PrineMex.Utilities.Sql.SqlServerCluster Cluster { get; set; }
    public dynamic Databases { get; set; }
    public dynamic Services { get; set; }
    public int SpLevel { get; set; }
    public string Version { get; set; }
}

public partial class WindowsClusterLog
{
    public string MessageContent { get; set; }
    public object NtlogMessage { get; set; }
}
