using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.WindowsCluster;

/// <summary>tblWindowsCluster: the failover clusters the scans found (by name and domain).</summary>
public partial class WindowsClusterManager : PrineMex.IBL.WindowsCluster.IWindowsClusterManager
{
    public List<PrineMex.Domain.WindowsCluster.WindowsCluster> GetAll(IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT Id, Name FROM tblWindowsCluster");
        return rows.Rows.Cast<DataRow>().Select(r => new PrineMex.Domain.WindowsCluster.WindowsCluster { Id = Convert.ToInt32(r["Id"]), Name = r["Name"] as string }).ToList();
    }

    public void RemoveAndSave(PrineMex.Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblWindowsCluster WHERE Id = @Id", db.NewDBParameter("@Id", windowsCluster.Id));
    }
}
