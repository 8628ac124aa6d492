// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.WindowsCluster;

public partial class WindowsClusterLogManager : PrineMex.IBL.WindowsCluster.IWindowsClusterLogManager
{
    public void CleanupWindowsClusterLogForHyperVGuestId(int value, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveAllAndSave(object thisServer, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(object windowsClusterNodeIds, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveByWindowsClusterId(object id, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveOlderThanAndSave(int days, object thisServer, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void SaveWindowsClusterLogsOfAsset(PrineMex.Domain.WindowsCluster.WindowsClusterLogScanResult windowsClusterLogs, object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext, System.DateTime startDate) => throw new NotImplementedException();
    public void ScanWindowsClusterLogs(System.Collections.Generic.List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, object databaseTime, PrineMex.DL.DatabaseContext ctx) => throw new NotImplementedException();
}

public partial class WindowsClusterManager : PrineMex.IBL.WindowsCluster.IWindowsClusterManager
{
    public System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsCluster> GetAll(Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void RemoveAndSave(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class WindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWindowsClusterNodeManager
{
    public System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsClusterNode> GetAll(Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public PrineMex.Domain.WindowsCluster.WindowsClusterNode GetWindowsClusterNodeByAssetId(object assetIdNumeric, PrineMex.DL.DatabaseContext ctx) => throw new NotImplementedException();
    public dynamic GetWindowsClusterNodeIdsByAssetIds(System.Collections.Generic.List<int> assetIds) => throw new NotImplementedException();
    public void RemoveByWindowsClusterIdAndSave(object id, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
    public void UnlinkWindowsClusterNodesByAssetIds(System.Collections.Generic.List<int> assetIds, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class WmiWindowsClusterNodeManager : PrineMex.IBL.WindowsCluster.IWmiWindowsClusterNodeManager
{
}
