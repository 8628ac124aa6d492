// [SVC-4] The IP scan's ESXi save (IpScanner.SaveEsxiInfo): the host 165's EsxiClient returned, stored under its asset in
// tblVmwareInfo with its product info (tblVmwareProductInfo), its network devices (tblVmwareNetwork) and its virtual machines
// (tblVmwareGuest, tblVmwareGuestNetwork, tblVmwareGuestSnapShots) and its datastores (tblVmwareDatastores); the vCenter save
// stores the hosts of its data centers and ESXi clusters the same way.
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
        return SaveHost(Connection(dbContext), host, host.AssetId, null, null);
    }

    internal static IDbConnection Connection(IDbContext dbContext) =>
        Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((PrineMex.DL.DatabaseContext)dbContext).Database);

    /// <summary>One host's row, keyed by its asset or, for a vCenter's host, by its data center and internal key (with its ESXi cluster, if any).</summary>
    internal static int SaveHost(IDbConnection conn, Esxi host, int? assetId, int? datacenterId, int? esxiClusterId)
    {
        var db = DB.Instance;
        var id = Convert.ToInt32(assetId != null
            ? db.ExecuteScalar(conn, "SELECT VmwareID FROM tblVmwareInfo WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId))
            : db.ExecuteScalar(conn, "SELECT VmwareID FROM tblVmwareInfo WHERE DatacenterID = @DatacenterID AND InternalKey = @InternalKey",
                db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@InternalKey", host.InternalKey)));
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@EsxiClusterID", esxiClusterId), db.NewDBParameter("@InternalKey", host.InternalKey),
            db.NewDBParameter("@Hostname", host.Hostname), db.NewDBParameter("@FullHostName", host.FullHostName), db.NewDBParameter("@Version", host.Version),
            db.NewDBParameter("@Vendor", host.Vendor), db.NewDBParameter("@Model", host.Model), db.NewDBParameter("@Serial", host.Serial),
            db.NewDBParameter("@Uuid", host.Uuid), db.NewDBParameter("@IpAddress", host.IpAddress), db.NewDBParameter("@CpuModel", host.CpuModel),
            db.NewDBParameter("@NumCpuCores", host.NumCpuCores), db.NewDBParameter("@MemorySize", host.MemorySize), db.NewDBParameter("@BiosVersion", host.BiosVersion),
            db.NewDBParameter("@ConnectionState", host.ConnectionState), db.NewDBParameter("@PowerState", host.PowerState), db.NewDBParameter("@UpTime", host.UpTime),
        ];
        if (id == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblVmwareInfo (AssetID, DatacenterID, EsxiClusterID, InternalKey, Hostname, FullHostName, Version, Vendor, Model, Serial, Uuid, IpAddress, CpuModel, NumCpuCores, MemorySize, BiosVersion, ConnectionState, PowerState, UpTime, Lastchanged) " +
                "VALUES (@AssetID, @DatacenterID, @EsxiClusterID, @InternalKey, @Hostname, @FullHostName, @Version, @Vendor, @Model, @Serial, @Uuid, @IpAddress, @CpuModel, @NumCpuCores, @MemorySize, @BiosVersion, @ConnectionState, @PowerState, @UpTime, GETDATE())", ref id, values);
        }
        else
        {
            db.ExecuteNonQuery(conn, "UPDATE tblVmwareInfo SET AssetID = @AssetID, DatacenterID = @DatacenterID, EsxiClusterID = @EsxiClusterID, InternalKey = @InternalKey, Hostname = @Hostname, FullHostName = @FullHostName, Version = @Version, Vendor = @Vendor, " +
                "Model = @Model, Serial = @Serial, Uuid = @Uuid, IpAddress = @IpAddress, CpuModel = @CpuModel, NumCpuCores = @NumCpuCores, MemorySize = @MemorySize, BiosVersion = @BiosVersion, " +
                "ConnectionState = @ConnectionState, PowerState = @PowerState, UpTime = @UpTime, Lastchanged = GETDATE() WHERE VmwareID = @VmwareID", [.. values, db.NewDBParameter("@VmwareID", id)]);
        }

        SaveProductInfo(conn, host.ProductInfo, "HostID", id);
        db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareNetwork WHERE HostID = @HostID", db.NewDBParameter("@HostID", id));
        foreach (var network in host.NetworkDevices)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblVmwareNetwork (HostID, Name, NetworkType, Mac, IpAddress, Subnet, Ipv6Addresses, Speed, Mtu) VALUES (@HostID, @Name, @NetworkType, @Mac, @IpAddress, @SubnetMask, @Ipv6Addresses, @Speed, @Mtu)",
                db.NewDBParameter("@HostID", id), db.NewDBParameter("@Name", network.Name), db.NewDBParameter("@NetworkType", (int)network.NetworkType), db.NewDBParameter("@Mac", network.Mac),
                db.NewDBParameter("@IpAddress", network.IpAddress), db.NewDBParameter("@SubnetMask", network.SubnetMask), db.NewDBParameter("@Ipv6Addresses", network.Ipv6Addresses),
                db.NewDBParameter("@Speed", network.Speed), db.NewDBParameter("@Mtu", network.Mtu));
        }

        SaveGuests(conn, host, id);
        SaveDatastores(conn, host.Datastores, id, datacenterId);
        return id;
    }

    /// <summary>The datastores a host (hostId) or a data center (hostId null) sees, one row each by its internal key within that owner
    /// (updated by later scans, removed when the owner no longer has them); the summary's single disk entry gives name, URL and sizes.</summary>
    internal static void SaveDatastores(IDbConnection conn, List<Miletra.VCenterScanning.Domain.Datastore> datastores, int? hostId, int? datacenterId)
    {
        var db = DB.Instance;
        var owner = hostId != null ? "HostID = @HostID" : "HostID IS NULL AND DatacenterID = @DatacenterID";
        var kept = new List<int>();
        foreach (var datastore in datastores)
        {
            var disk = datastore.Disks.FirstOrDefault() ?? new Miletra.VCenterScanning.Domain.VmwareDisk();
            IDbDataParameter[] values =
            [
                db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@DatastoreClusterID", datastore.DatastoreClusterId),
                db.NewDBParameter("@InternalKey", datastore.InternalKey), db.NewDBParameter("@Name", disk.Name), db.NewDBParameter("@Url", disk.Url),
                db.NewDBParameter("@Type", datastore.Type), db.NewDBParameter("@TotalSpace", disk.TotalSpace), db.NewDBParameter("@FreeSpace", disk.FreeSpace),
                db.NewDBParameter("@Uncommitted", datastore.Uncommitted), db.NewDBParameter("@Accessible", datastore.Accessible ?? false),
                db.NewDBParameter("@MultipleHostAccess", datastore.MultipleHostAccess), db.NewDBParameter("@MaintenanceMode", datastore.MaintenanceMode),
                db.NewDBParameter("@MaxFileSize", datastore.MaxFileSize), db.NewDBParameter("@MaxMemoryFileSize", datastore.MaxMemoryFileSize),
                db.NewDBParameter("@MaxPhysicalRdmFileSize", datastore.MaxPhysicalRdmFileSize), db.NewDBParameter("@MaxVirtualDiskCapacity", datastore.MaxVirtualDiskCapacity),
                db.NewDBParameter("@MaxVirtualRdmFileSize", datastore.MaxVirtualRdmFileSize), db.NewDBParameter("@Timestamp", datastore.Timestamp),
            ];
            var datastoreId = Convert.ToInt32(db.ExecuteScalar(conn, $"SELECT DatastoreID FROM tblVmwareDatastores WHERE {owner} AND InternalKey = @InternalKey",
                db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@DatacenterID", datacenterId), db.NewDBParameter("@InternalKey", datastore.InternalKey)));
            if (datastoreId == 0)
            {
                db.ExecuteInsert(conn, "INSERT INTO tblVmwareDatastores (HostID, DatacenterID, DatastoreClusterID, InternalKey, Name, Url, Type, TotalSpace, FreeSpace, Uncommitted, `Accessible`, MultipleHostAccess, " +
                    "MaintenanceMode, MaxFileSize, MaxMemoryFileSize, MaxPhysicalRdmFileSize, MaxVirtualDiskCapacity, MaxVirtualRdmFileSize, Timestamp) VALUES (@HostID, @DatacenterID, @DatastoreClusterID, @InternalKey, " +
                    "@Name, @Url, @Type, @TotalSpace, @FreeSpace, @Uncommitted, @Accessible, @MultipleHostAccess, @MaintenanceMode, @MaxFileSize, @MaxMemoryFileSize, @MaxPhysicalRdmFileSize, " +
                    "@MaxVirtualDiskCapacity, @MaxVirtualRdmFileSize, @Timestamp)", ref datastoreId, values);
            }
            else
            {
                db.ExecuteNonQuery(conn, "UPDATE tblVmwareDatastores SET DatacenterID = @DatacenterID, DatastoreClusterID = @DatastoreClusterID, Name = @Name, Url = @Url, Type = @Type, TotalSpace = @TotalSpace, " +
                    "FreeSpace = @FreeSpace, Uncommitted = @Uncommitted, `Accessible` = @Accessible, MultipleHostAccess = @MultipleHostAccess, MaintenanceMode = @MaintenanceMode, MaxFileSize = @MaxFileSize, " +
                    "MaxMemoryFileSize = @MaxMemoryFileSize, MaxPhysicalRdmFileSize = @MaxPhysicalRdmFileSize, MaxVirtualDiskCapacity = @MaxVirtualDiskCapacity, MaxVirtualRdmFileSize = @MaxVirtualRdmFileSize, " +
                    "Timestamp = @Timestamp WHERE DatastoreID = @DatastoreID", [.. values, db.NewDBParameter("@DatastoreID", datastoreId)]);
            }

            kept.Add(datastoreId);
        }

        foreach (DataRow row in db.ExecuteDataset(conn, $"SELECT DatastoreID FROM tblVmwareDatastores WHERE {owner}", db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@DatacenterID", datacenterId)).Rows)
        {
            if (!kept.Contains(Convert.ToInt32(row["DatastoreID"])))
                db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareDatastores WHERE DatastoreID = @DatastoreID", db.NewDBParameter("@DatastoreID", row["DatastoreID"]));
        }
    }

    /// <summary>The host's virtual machines, one row each by its internal key (updated by later scans, removed when the host no longer
    /// has them), with their network adapters and snapshots replacing those stored before; a guest is under the asset holding its MAC.</summary>
    private static void SaveGuests(IDbConnection conn, Esxi host, int hostId)
    {
        var db = DB.Instance;
        var kept = new List<int>();
        foreach (var vm in host.VirtualMachines)
        {
            var guestId = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT GuestID FROM tblVmwareGuest WHERE HostID = @HostID AND InternalKey = @InternalKey",
                db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@InternalKey", vm.InternalKey)));
            IDbDataParameter[] values =
            [
                db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@InternalKey", vm.InternalKey), db.NewDBParameter("@BootTime", vm.BootTime),
                db.NewDBParameter("@GuestFullName", vm.GuestFullName), db.NewDBParameter("@HostName", vm.HostName), db.NewDBParameter("@DomainName", vm.DomainName),
                db.NewDBParameter("@Fqdn", vm.Fqdn), db.NewDBParameter("@Version", vm.Version), db.NewDBParameter("@Ipv4Address", vm.Ipv4Address),
                db.NewDBParameter("@ConfigName", vm.ConfigName), db.NewDBParameter("@MemorySizeMb", vm.MemorySizeMb), db.NewDBParameter("@NumCpu", vm.NumCpu),
                db.NewDBParameter("@NumEthernetCards", vm.NumEthernetCards), db.NewDBParameter("@NumVirtualDisks", vm.NumVirtualDisks), db.NewDBParameter("@Uuid", vm.Uuid),
                db.NewDBParameter("@InstanceUuid", vm.InstanceUuid), db.NewDBParameter("@UnsharedStorage", vm.UnsharedStorage), db.NewDBParameter("@IsRunning", vm.IsRunning),
                db.NewDBParameter("@ToolsVersion", vm.ToolsVersion), db.NewDBParameter("@ToolsStatus", vm.ToolsStatus), db.NewDBParameter("@ToolsVersionStatus", vm.ToolsVersionStatus),
                db.NewDBParameter("@ToolsRunningStatus", vm.ToolsRunningStatus), db.NewDBParameter("@MacAddress", vm.MacAddress),
            ];
            const string asset = "(SELECT MIN(AssetID) FROM tblAssetMacAddress WHERE Mac = @MacAddress)";
            if (guestId == 0)
            {
                db.ExecuteInsert(conn, "INSERT INTO tblVmwareGuest (AssetID, HostID, InternalKey, BootTime, GuestFullName, HostName, DomainName, Fqdn, Version, Ipv4Address, ConfigName, MemorySizeMb, NumCpu, NumEthernetCards, NumVirtualDisks, " +
                    "Uuid, InstanceUuid, UnsharedStorage, IsRunning, ToolsVersion, ToolsStatus, ToolsVersionStatus, ToolsRunningStatus, MacAddress, Lastchanged) VALUES (" + asset + ", @HostID, @InternalKey, @BootTime, @GuestFullName, @HostName, " +
                    "@DomainName, @Fqdn, @Version, @Ipv4Address, @ConfigName, @MemorySizeMb, @NumCpu, @NumEthernetCards, @NumVirtualDisks, @Uuid, @InstanceUuid, @UnsharedStorage, @IsRunning, @ToolsVersion, @ToolsStatus, " +
                    "@ToolsVersionStatus, @ToolsRunningStatus, @MacAddress, GETDATE())", ref guestId, values);
            }
            else
            {
                db.ExecuteNonQuery(conn, "UPDATE tblVmwareGuest SET AssetID = " + asset + ", BootTime = @BootTime, GuestFullName = @GuestFullName, HostName = @HostName, DomainName = @DomainName, Fqdn = @Fqdn, " +
                    "Version = @Version, Ipv4Address = @Ipv4Address, ConfigName = @ConfigName, MemorySizeMb = @MemorySizeMb, NumCpu = @NumCpu, NumEthernetCards = @NumEthernetCards, NumVirtualDisks = @NumVirtualDisks, " +
                    "Uuid = @Uuid, InstanceUuid = @InstanceUuid, UnsharedStorage = @UnsharedStorage, IsRunning = @IsRunning, ToolsVersion = @ToolsVersion, ToolsStatus = @ToolsStatus, ToolsVersionStatus = @ToolsVersionStatus, " +
                    "ToolsRunningStatus = @ToolsRunningStatus, MacAddress = @MacAddress, Lastchanged = GETDATE() WHERE GuestID = @GuestID", [.. values, db.NewDBParameter("@GuestID", guestId)]);
            }

            kept.Add(guestId);
            // the guest's asset names its host's asset, as the console's asset page reads it (tblAssets.EsxiHostAssetId)
            db.ExecuteNonQuery(conn, "UPDATE tblAssets SET EsxiHostAssetId = (SELECT AssetID FROM tblVmwareInfo WHERE VmwareID = @HostID) WHERE AssetID = (SELECT AssetID FROM tblVmwareGuest WHERE GuestID = @GuestID)",
                db.NewDBParameter("@HostID", hostId), db.NewDBParameter("@GuestID", guestId));
            DeleteGuestRows(conn, guestId, false);
            foreach (var network in vm.NetworkDevices)
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblVmwareGuestNetwork (GuestId, Name, Mac, IpAddress, SubnetMask, Ipv6Addresses, DomainName, DnsAddresses, Ipv4DhcpEnabled, Ipv6DhcpEnabled, IsConnected) " +
                    "VALUES (@GuestId, @Name, @Mac, @IpAddress, @SubnetMask, @Ipv6Addresses, @DomainName, @DnsAddresses, @Ipv4DhcpEnabled, @Ipv6DhcpEnabled, @IsConnected)",
                    db.NewDBParameter("@GuestId", guestId), db.NewDBParameter("@Name", network.Name), db.NewDBParameter("@Mac", network.Mac), db.NewDBParameter("@IpAddress", network.IpAddress),
                    db.NewDBParameter("@SubnetMask", network.SubnetMask), db.NewDBParameter("@Ipv6Addresses", network.Ipv6Addresses), db.NewDBParameter("@DomainName", network.DomainName),
                    db.NewDBParameter("@DnsAddresses", network.DnsAddresses), db.NewDBParameter("@Ipv4DhcpEnabled", network.Ipv4DhcpEnabled), db.NewDBParameter("@Ipv6DhcpEnabled", network.Ipv6DhcpEnabled),
                    db.NewDBParameter("@IsConnected", network.IsConnected ?? false));
            }

            foreach (var snapshot in vm.Snapshots)
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblVmwareGuestSnapShots (GuestId, Name, CreateTime) VALUES (@GuestId, @Name, @CreateTime)",
                    db.NewDBParameter("@GuestId", guestId), db.NewDBParameter("@Name", snapshot.Name), db.NewDBParameter("@CreateTime", snapshot.CreateTime));
            }
        }

        foreach (DataRow row in db.ExecuteDataset(conn, "SELECT GuestID FROM tblVmwareGuest WHERE HostID = @HostID", db.NewDBParameter("@HostID", hostId)).Rows)
        {
            if (!kept.Contains(Convert.ToInt32(row["GuestID"])))
                DeleteGuestRows(conn, Convert.ToInt32(row["GuestID"]), true);
        }
    }

    /// <summary>A guest's adapters and snapshots, and the guest itself when it is gone.</summary>
    private static void DeleteGuestRows(IDbConnection conn, int guestId, bool guest)
    {
        var db = DB.Instance;
        db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareGuestNetwork WHERE GuestId = @GuestId", db.NewDBParameter("@GuestId", guestId));
        db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareGuestSnapShots WHERE GuestId = @GuestId", db.NewDBParameter("@GuestId", guestId));
        if (guest)
            db.ExecuteNonQuery(conn, "DELETE FROM tblVmwareGuest WHERE GuestID = @GuestId", db.NewDBParameter("@GuestId", guestId));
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
