using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.Wmi;

namespace PrineMex.BL.WindowsCluster;

public partial class WindowsClusterNodeManager
{
    private const string ClusterNamespace = @"root\MSCluster";

    /// <summary>The failover cluster a computer WMI reached is a node of (its root\MSCluster namespace's MSCluster_Cluster), or null
    /// when it has no such namespace or is in no cluster.</summary>
    public dynamic ScanWindowsCluster(object omsWMI, object options)
    {
        if ((omsWMI as ManagementScope)?.IsConnected != true)
        {
            return null;
        }
        try
        {
            var scope = WmiUtils.GetScope(ClusterNamespace, omsWMI, options, true, true);
            var cluster = WmiUtils.GetForwardOnlyObjectCollection("SELECT Name FROM MSCluster_Cluster", scope).FirstOrDefault();
            return cluster == null ? null : new PrineMex.Domain.WindowsCluster.WindowsCluster { Name = cluster["Name"]?.ToString() };
        }
        catch (ManagementException)
        {
            return null;
        }
    }

    /// <summary>
    /// Links the asset to the cluster it is a node of (given by the agent, else read over WMI): the cluster's tblWindowsCluster row
    /// by name and domain (added when new) and the asset's tblWindowsClusterNode row; an asset in no cluster loses its node rows.
    /// Nothing is written where the licence does not allow cluster scanning.
    /// </summary>
    public void ScanAndSaveWindowsClusterNodeOfAsset(object assetIdNumeric, bool arg1, object domain, object arg3, object arg4, PrineMex.Domain.WindowsCluster.WindowsCluster arg5, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        if (!arg1)
        {
            return;
        }
        var cluster = arg5 ?? (PrineMex.Domain.WindowsCluster.WindowsCluster)ScanWindowsCluster(arg3, arg4);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var connection = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)dbContext).Database);
        if (string.IsNullOrEmpty(cluster?.Name))
        {
            db.ExecuteNonQuery(connection, "DELETE FROM tblWindowsClusterNode WHERE AssetId = @AssetId", db.NewDBParameter("@AssetId", assetIdNumeric));
            return;
        }
        var domainName = domain?.ToString() ?? string.Empty;
        var id = db.ExecuteScalar(connection, "SELECT Id FROM tblWindowsCluster WHERE Name = @Name AND Domain = @Domain",
            db.NewDBParameter("@Name", cluster.Name), db.NewDBParameter("@Domain", domainName));
        if (id == null || id == DBNull.Value)
        {
            db.ExecuteNonQuery(connection, "INSERT INTO tblWindowsCluster (Name, Domain) VALUES (@Name, @Domain)",
                db.NewDBParameter("@Name", cluster.Name), db.NewDBParameter("@Domain", domainName));
            id = db.ExecuteScalar(connection, "SELECT Id FROM tblWindowsCluster WHERE Name = @Name AND Domain = @Domain",
                db.NewDBParameter("@Name", cluster.Name), db.NewDBParameter("@Domain", domainName));
        }
        cluster.Id = Convert.ToInt32(id);
        db.ExecuteNonQuery(connection, "DELETE FROM tblWindowsClusterNode WHERE AssetId = @AssetId AND WindowsClusterId <> @ClusterId",
            db.NewDBParameter("@AssetId", assetIdNumeric), db.NewDBParameter("@ClusterId", cluster.Id));
        if (Convert.ToInt32(db.ExecuteScalar(connection, "SELECT COUNT(1) FROM tblWindowsClusterNode WHERE AssetId = @AssetId",
                db.NewDBParameter("@AssetId", assetIdNumeric))) == 0)
        {
            db.ExecuteNonQuery(connection, "INSERT INTO tblWindowsClusterNode (WindowsClusterId, AssetId) VALUES (@ClusterId, @AssetId)",
                db.NewDBParameter("@ClusterId", cluster.Id), db.NewDBParameter("@AssetId", assetIdNumeric));
        }
    }

    /// <summary>The cluster nodes (tblWindowsClusterNode: a cluster and the asset that is one of its nodes).</summary>
    public List<WindowsClusterNode> GetAll(IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT WindowsClusterId, AssetId FROM tblWindowsClusterNode");
        return rows.Rows.Cast<DataRow>().Select(r => new WindowsClusterNode { WindowsClusterId = Convert.ToInt32(r["WindowsClusterId"]), AssetId = Convert.ToInt32(r["AssetId"]) }).ToList();
    }

    /// <summary>The asset's node row (the cluster it is a node of, as the scan's cluster section stored it), or null.</summary>
    public WindowsClusterNode GetWindowsClusterNodeByAssetId(object assetIdNumeric, PrineMex.DL.DatabaseContext ctx)
    {
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        using var rows = db.ExecuteDataset(conn, "SELECT WindowsClusterId, AssetId FROM tblWindowsClusterNode WHERE AssetId = @AssetId", db.NewDBParameter("@AssetId", assetIdNumeric));
        return rows.Rows.Cast<DataRow>().Select(r => new WindowsClusterNode { WindowsClusterId = Convert.ToInt32(r["WindowsClusterId"]), AssetId = Convert.ToInt32(r["AssetId"]) }).FirstOrDefault();
    }

    /// <summary>The WindowsClusterNodeIds of the assets' node rows (the cluster logs point at them).</summary>
    public dynamic GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds)
    {
        if (assetIds.Count == 0) return new List<int>();
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        using var rows = db.ExecuteDataset(conn, "SELECT WindowsClusterNodeId FROM tblWindowsClusterNode WHERE AssetId IN (" + string.Join(",", assetIds.Select((_, i) => "@Id" + i)) + ")",
            assetIds.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
        return rows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["WindowsClusterNodeId"])).ToList();
    }

    /// <summary>The assets stop being nodes: a node row is the pair of a cluster and its asset, so the pairs go.</summary>
    public void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext dbContext)
    {
        if (assetIds.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblWindowsClusterNode WHERE AssetId IN (" + string.Join(",", assetIds.Select((_, i) => "@Id" + i)) + ")",
            assetIds.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }

    public void RemoveByWindowsClusterIdAndSave(object id, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblWindowsClusterNode WHERE WindowsClusterId = @Id", db.NewDBParameter("@Id", id));
    }
}
