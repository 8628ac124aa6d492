// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.WindowsCluster;

public partial class WindowsCluster
{
    public int Id { get; set; }
    public string Name { get; set; }
}

public partial class WindowsClusterLogScanResult
{
    public global::System.Collections.Generic.List<PrineMex.Domain.SQL_Server.WindowsClusterLog> Logs { get; set; } = new();
}

public partial class WindowsClusterNode
{
    public System.Nullable<int> AssetId { get; set; }
    public int WindowsClusterId { get; set; }
}
