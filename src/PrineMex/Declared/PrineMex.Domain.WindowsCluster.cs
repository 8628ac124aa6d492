// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.WindowsCluster;

public partial class WindowsCluster
{
}

public partial class WindowsClusterLogScanResult
{
    public dynamic Logs { get; set; }
}

public partial class WindowsClusterNode
{
}
