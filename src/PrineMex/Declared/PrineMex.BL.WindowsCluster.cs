// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.WindowsCluster;

public partial class WindowsClusterLogManager : PrineMex.IBL.WindowsCluster.IWindowsClusterLogManager
{
}

public partial class WindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWindowsClusterNodeManager
{
}

public partial class WmiWindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWmiWindowsClusterNodeManager
{
}
