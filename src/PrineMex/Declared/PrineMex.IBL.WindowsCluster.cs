// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.WindowsCluster;

public partial interface ISqlServerManager
{
    void SaveSqlServers(System.Collections.Generic.List<PrineMex.Domain.SQL_Server.SqlServer> sqlServers, object assetIdNumeric, bool arg2, Miletra.EF.Toolkit.IDbContext dbContext);
    void ScanSqlServersOfAsset(object assetIdNumeric, object arg1, object omsWMI, object options, PrineMex.DL.DatabaseContext databaseContext);
}

public partial interface IWindowsClusterLogManager
{
    void CleanupWindowsClusterLogForHyperVGuestId(int value, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAllAndSave(object thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(object windowsClusterNodeIds, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveByWindowsClusterId(object id, Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveOlderThanAndSave(int days, object thisServer, Miletra.EF.Toolkit.IDbContext dbContext);
    void SaveWindowsClusterLogsOfAsset(PrineMex.Domain.WindowsCluster.WindowsClusterLogScanResult windowsClusterLogs, object assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext, System.DateTime startDate);
    void ScanWindowsClusterLogs(System.Collections.Generic.List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, object databaseTime, PrineMex.DL.DatabaseContext ctx);
    void ScanWindowsClusterLogs(System.Collections.Generic.List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, System.DateTime databaseTime, PrineMex.DL.DatabaseContext ctx);
}

public partial interface IWindowsClusterManager
{
    System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsCluster> GetAll(Miletra.EF.Toolkit.IDbContext dbContext);
    void RemoveAndSave(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IWindowsClusterNodeManager
{
    System.Collections.Generic.List<PrineMex.Domain.WindowsCluster.WindowsClusterNode> GetAll(Miletra.EF.Toolkit.IDbContext dbContext);
    PrineMex.Domain.WindowsCluster.WindowsClusterNode GetWindowsClusterNodeByAssetId(object assetIdNumeric, PrineMex.DL.DatabaseContext ctx);
    dynamic GetWindowsClusterNodeIdsByAssetIds(System.Collections.Generic.List<int> assetIds);
    void RemoveByWindowsClusterIdAndSave(object id, Miletra.EF.Toolkit.IDbContext dbContext);
    void ScanAndSaveWindowsClusterNodeOfAsset(object assetIdNumeric, bool arg1, object domain, object arg3, object arg4, PrineMex.Domain.WindowsCluster.WindowsCluster arg5, Miletra.EF.Toolkit.IDbContext dbContext);
    dynamic ScanWindowsCluster(object omsWMI, object options);
    void UnlinkWindowsClusterNodesByAssetIds(System.Collections.Generic.List<int> assetIds, Miletra.EF.Toolkit.IDbContext dbContext);
}

public partial interface IWmiWindowsClusterNodeManager
{
}
