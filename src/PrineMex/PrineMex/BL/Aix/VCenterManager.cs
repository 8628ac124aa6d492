// [SVC-4] The IP scan's vCenter save (IpScanner.SaveVCenterInfo): the server 165's VCenterClient returned, stored under its
// asset in tblVmwareVcenters with its product info and its data centers (tblVmwareDatacenters), their datastore clusters
// (tblVmwareDatastoreClusters), datastores (tblVmwareDatastores), ESXi clusters (tblVmwareEsxiClusters) and hosts (tblVmwareInfo).
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

public partial class VCenterManager
{
    /// <summary>Stores the scanned vCenter under its asset (one row per asset, updated by later scans); returns its VcenterID.</summary>
    public int SaveOrUpdateData(object vCenter, IDbContext dbContext)
    {
        var server = (Miletra.VCenterScanning.Domain.VCenter)vCenter;
        var db = DB.Instance;
        var conn = EsxiManager.Connection(dbContext);
        var id = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT VcenterID FROM tblVmwareVcenters WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", server.AssetId)));
        if (id == 0)
            db.ExecuteInsert(conn, "INSERT INTO tblVmwareVcenters (AssetID, FullHostName, Lastchanged) VALUES (@AssetID, @FullHostName, GETDATE())", ref id,
                db.NewDBParameter("@AssetID", server.AssetId), db.NewDBParameter("@FullHostName", server.FullHostName));
        else
            db.ExecuteNonQuery(conn, "UPDATE tblVmwareVcenters SET FullHostName = @FullHostName, Lastchanged = GETDATE() WHERE VcenterID = @VcenterID",
                db.NewDBParameter("@FullHostName", server.FullHostName), db.NewDBParameter("@VcenterID", id));

        EsxiManager.SaveProductInfo(conn, server.ProductInfo, "VcenterID", id);
        foreach (var datacenter in server.Datacenters)
        {
            var datacenterId = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT DatacenterID FROM tblVmwareDatacenters WHERE VcenterID = @VcenterID AND InternalKey = @InternalKey",
                db.NewDBParameter("@VcenterID", id), db.NewDBParameter("@InternalKey", datacenter.InternalKey)));
            if (datacenterId == 0)
                db.ExecuteInsert(conn, "INSERT INTO tblVmwareDatacenters (VcenterID, InternalKey, Name) VALUES (@VcenterID, @InternalKey, @Name)", ref datacenterId,
                    db.NewDBParameter("@VcenterID", id), db.NewDBParameter("@InternalKey", datacenter.InternalKey), db.NewDBParameter("@Name", datacenter.Name));
            else
                db.ExecuteNonQuery(conn, "UPDATE tblVmwareDatacenters SET Name = @Name WHERE DatacenterID = @DatacenterID",
                    db.NewDBParameter("@Name", datacenter.Name), db.NewDBParameter("@DatacenterID", datacenterId));
            var kept = new List<int>();
            foreach (var cluster in datacenter.DatastoreClusters)
            {
                var clusterId = SaveCluster(conn, "tblVmwareDatastoreClusters", "DatastoreClusterID", datacenterId, cluster.Name,
                    db.NewDBParameter("@Capacity", cluster.Capacity), db.NewDBParameter("@FreeSpace", cluster.FreeSpace));
                cluster.Datastores.ForEach(d => d.DatastoreClusterId = clusterId);
                kept.Add(clusterId);
            }

            RemoveClusters(conn, "tblVmwareDatastoreClusters", "DatastoreClusterID", datacenterId, kept);
            kept.Clear();
            EsxiManager.SaveDatastores(conn, [.. datacenter.Datastores, .. datacenter.DatastoreClusters.SelectMany(c => c.Datastores)], null, datacenterId);
            foreach (var cluster in datacenter.HostClusters)
            {
                var clusterId = SaveCluster(conn, "tblVmwareEsxiClusters", "Id", datacenterId, cluster.Name,
                    db.NewDBParameter("@ParentFolder", cluster.ParentFolder), db.NewDBParameter("@TotalCpu", cluster.TotalCpu), db.NewDBParameter("@TotalMemory", cluster.TotalMemory),
                    db.NewDBParameter("@NumCpuCores", cluster.NumCpuCores), db.NewDBParameter("@NumCpuThreads", cluster.NumCpuThreads), db.NewDBParameter("@EffectiveCpu", cluster.EffectiveCpu),
                    db.NewDBParameter("@EffectiveMemory", cluster.EffectiveMemory), db.NewDBParameter("@NumHosts", cluster.NumHosts),
                    db.NewDBParameter("@NumEffectiveHosts", cluster.NumEffectiveHosts), db.NewDBParameter("@OverallStatus", cluster.OverallStatus));
                foreach (var host in cluster.Hosts)
                    EsxiManager.SaveHost(conn, host, null, datacenterId, clusterId);
                kept.Add(clusterId);
            }

            RemoveClusters(conn, "tblVmwareEsxiClusters", "Id", datacenterId, kept);
            foreach (var host in datacenter.Hosts)
                EsxiManager.SaveHost(conn, host, null, datacenterId, null);
        }

        return id;
    }

    /// <summary>A datastore or ESXi cluster of a data center, one row by its name there (updated by later scans); returns its id.</summary>
    private static int SaveCluster(IDbConnection conn, string table, string idColumn, int datacenterId, string name, params IDbDataParameter[] values)
    {
        var db = DB.Instance;
        var id = Convert.ToInt32(db.ExecuteScalar(conn, $"SELECT {idColumn} FROM {table} WHERE DatacenterID = @DatacenterID AND Name = @Name",
            db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@Name", name)));
        var columns = values.Select(v => v.ParameterName.TrimStart('@')).ToList();
        if (id == 0)
            db.ExecuteInsert(conn, $"INSERT INTO {table} (DatacenterID, Name, {string.Join(", ", columns)}) VALUES (@DatacenterID, @Name, {string.Join(", ", values.Select(v => v.ParameterName))})", ref id,
                [db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@Name", name), .. values]);
        else
            db.ExecuteNonQuery(conn, $"UPDATE {table} SET {string.Join(", ", columns.Select(c => $"{c} = @{c}"))} WHERE {idColumn} = @Id", [.. values, db.NewDBParameter("@Id", id)]);
        return id;
    }

    /// <summary>The data center's clusters of that table the scan no longer returned.</summary>
    private static void RemoveClusters(IDbConnection conn, string table, string idColumn, int datacenterId, List<int> kept)
    {
        var db = DB.Instance;
        foreach (DataRow row in db.ExecuteDataset(conn, $"SELECT {idColumn} FROM {table} WHERE DatacenterID = @DatacenterID", db.NewDBParameter("@DatacenterID", datacenterId)).Rows)
        {
            if (!kept.Contains(Convert.ToInt32(row[idColumn])))
                db.ExecuteNonQuery(conn, $"DELETE FROM {table} WHERE {idColumn} = @Id", db.NewDBParameter("@Id", row[idColumn]));
        }
    }
}
