using System.Management;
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
}
