// [SVC-4] The IP scan's vCenter save (IpScanner.SaveVCenterInfo): the server 165's VCenterClient returned, stored under its
// asset in tblVmwareVcenters with its product info and its data centers (tblVmwareDatacenters) and their hosts (tblVmwareInfo).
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
            foreach (var host in datacenter.Hosts)
                EsxiManager.SaveHost(conn, host, null, datacenterId);
        }

        return id;
    }
}
