// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.WindowsCluster;

public partial class WindowsClusterLogManager : PrineMex.IBL.WindowsCluster.IWindowsClusterLogManager
{
    public void ScanWindowsClusterLogs(System.Collections.Generic.List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, object databaseTime, PrineMex.DL.DatabaseContext ctx) => throw new NotImplementedException();
}

public partial class WindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWindowsClusterNodeManager
{
    public PrineMex.Domain.WindowsCluster.WindowsClusterNode GetWindowsClusterNodeByAssetId(object assetIdNumeric, PrineMex.DL.DatabaseContext ctx) => throw new NotImplementedException();
}

public partial class WmiWindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWmiWindowsClusterNodeManager
{
}
