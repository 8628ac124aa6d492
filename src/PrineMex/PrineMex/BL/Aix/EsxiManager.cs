// [SVC-4] The IP scan's ESXi save (IpScanner.SaveEsxiInfo): the host 165's EsxiClient returned, stored under its asset in
// tblVmwareInfo with its product info (tblVmwareProductInfo) and its network devices (tblVmwareNetwork); the vCenter save
// stores the hosts of its data centers the same way.
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

public partial class EsxiManager
{
    /// <summary>Stores the scanned host under its asset (one row per asset, updated by later scans); returns its VmwareID.</summary>
    public int SaveOrUpdateData(object esxi, IDbContext dbContext)
    {
        var host = (Esxi)esxi;
        return SaveHost(Connection(dbContext), host, host.AssetId, null);
    }

    internal static IDbConnection Connection(IDbContext dbContext) =>
        Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((PrineMex.DL.DatabaseContext)dbContext).Database);

    /// <summary>One host's row, keyed by its asset or, for a vCenter's host, by its data center and internal key.</summary>
    internal static int SaveHost(IDbConnection conn, Esxi host, int? assetId, int? datacenterId)
    {
        var db = DB.Instance;
        var id = Convert.ToInt32(assetId != null
            ? db.ExecuteScalar(conn, "SELECT VmwareID FROM tblVmwareInfo WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId))
            : db.ExecuteScalar(conn, "SELECT VmwareID FROM tblVmwareInfo WHERE DatacenterID = @DatacenterID AND InternalKey = @InternalKey",
                db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@InternalKey", host.InternalKey)));
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@InternalKey", host.InternalKey),
            db.NewDBParameter("@Hostname", host.Hostname), db.NewDBParameter("@FullHostName", host.FullHostName), db.NewDBParameter("@Version", host.Version),
            db.NewDBParameter("@Vendor", host.Vendor), db.NewDBParameter("@Model", host.Model), db.NewDBParameter("@Serial", host.Serial),
            db.NewDBParameter("@Uuid", host.Uuid), db.NewDBParameter("@IpAddress", host.IpAddress), db.NewDBParameter("@CpuModel", host.CpuModel),
            db.NewDBParameter("@NumCpuCores", host.NumCpuCores), db.NewDBParameter("@MemorySize", host.MemorySize), db.NewDBParameter("@BiosVersion", host.BiosVersion),
            db.NewDBParameter("@ConnectionState", host.ConnectionState), db.NewDBParameter("@PowerState", host.PowerState), db.NewDBParameter("@UpTime", host.UpTime),
        ];
        if (id == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblVmwareInfo (AssetID, DatacenterID, InternalKey, Hostname, FullHostName, Version, Vendor, Model, Serial, Uuid, IpAddress, CpuModel, NumCpuCores, MemorySize, BiosVersion, ConnectionState, PowerState, UpTime, Lastchanged) " +
                "VALUES (@AssetID, @DatacenterID, @InternalKey, @Hostname, @FullHostName, @Version, @Vendor, @Model, @Serial, @Uuid, @IpAddress, @CpuModel, @NumCpuCores, @MemorySize, @BiosVersion, @ConnectionState, @PowerState, @UpTime, GETDATE())", ref id, values);
        }
        else
        {
            db.ExecuteNonQuery(conn, "UPDATE tblVmwareInfo SET AssetID = @AssetID, DatacenterID = @DatacenterID, InternalKey = @InternalKey, Hostname = @Hostname, FullHostName = @FullHostName, Version = @Version, Vendor = @Vendor, " +
                "Model = @Model, Serial = @Serial, Uuid = @Uuid, IpAddress = @IpAddress, CpuModel = @CpuModel, NumCpuCores = @NumCpuCores, MemorySize = @MemorySize, BiosVersion = @BiosVersion, " +
                "ConnectionState = @ConnectionState, PowerState = @PowerState, UpTime = @UpTime, Lastchanged = GETDATE() WHERE VmwareID = @VmwareID", [.. values, db.NewDBParameter("@VmwareID", id)]);
        }

        SaveProductInfo(conn, host.ProductInfo, "HostID", id);
        db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareNetwork WHERE HostID = @HostID", db.NewDBParameter("@HostID", id));
        foreach (var network in host.NetworkDevices)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblVmwareNetwork (HostID, Name, NetworkType, Mac, IpAddress, SubnetMask, Ipv6Addresses, Speed, Mtu) VALUES (@HostID, @Name, @NetworkType, @Mac, @IpAddress, @SubnetMask, @Ipv6Addresses, @Speed, @Mtu)",
                db.NewDBParameter("@HostID", id), db.NewDBParameter("@Name", network.Name), db.NewDBParameter("@NetworkType", (int)network.NetworkType), db.NewDBParameter("@Mac", network.Mac),
                db.NewDBParameter("@IpAddress", network.IpAddress), db.NewDBParameter("@SubnetMask", network.SubnetMask), db.NewDBParameter("@Ipv6Addresses", network.Ipv6Addresses),
                db.NewDBParameter("@Speed", network.Speed), db.NewDBParameter("@Mtu", network.Mtu));
        }

        return id;
    }

    /// <summary>The product info of a host (HostID) or of a vCenter (VcenterID), replacing the one stored before.</summary>
    internal static void SaveProductInfo(IDbConnection conn, VmwareProductInfo info, string ownerColumn, int ownerId)
    {
        var db = DB.Instance;
        db.ExecuteNonQuery(conn, $"DELETE FROM tblVmwareProductInfo WHERE {ownerColumn} = @Owner", db.NewDBParameter("@Owner", ownerId));
        if (info == null) return;
        db.ExecuteNonQuery(conn, $"INSERT INTO tblVmwareProductInfo ({ownerColumn}, Name, FullName, Vendor, Version, Build, ApiType, ApiVersion, OsType) VALUES (@Owner, @Name, @FullName, @Vendor, @Version, @Build, @ApiType, @ApiVersion, @OsType)",
            db.NewDBParameter("@Owner", ownerId), db.NewDBParameter("@Name", info.Name), db.NewDBParameter("@FullName", info.FullName), db.NewDBParameter("@Vendor", info.Vendor),
            db.NewDBParameter("@Version", info.Version), db.NewDBParameter("@Build", info.Build), db.NewDBParameter("@ApiType", info.ApiType),
            db.NewDBParameter("@ApiVersion", info.ApiVersion), db.NewDBParameter("@OsType", info.OsType));
    }
}
