using System.Collections.Generic;
using System.Linq;
using LS.Models.Citrix;

namespace LS.Controllers.Citrix
{
    /// <summary>Citrix (XenServer) pools as the scanning service saves them (tblCitrixPool) with their hosts, networks, storage
    /// repositories, interfaces and appliances.</summary>
    public static class CitrixPoolController
    {
        private const string HostColumns = "h.HostId, h.AssetId, h.PoolId, h.Name, h.Hostname, h.Address, h.IsMaster";

        /// <summary>The pool that asset <paramref name="assetId"/> is; null when it is none.</summary>
        public static CitrixPool GetPoolByAssetId(int assetId) =>
            Utils.DataTableToList<CitrixPool>(DB.ExecuteDataset("SELECT PoolId, AssetId, Uuid, Name, Description FROM tblCitrixPool WHERE AssetId = @assetId",
                DB.NewDBParameter("@assetId", assetId))).FirstOrDefault();

        /// <summary>Every pool, by name (the overview widget).</summary>
        public static List<CitrixPool> GetPools() =>
            Utils.DataTableToList<CitrixPool>(DB.ExecuteDataset("SELECT PoolId, AssetId, Uuid, Name, Description FROM tblCitrixPool ORDER BY Name"));

        /// <summary>The pool's hosts by name, with their guests (templates left out) when <paramref name="withGuests"/>.</summary>
        public static List<CitrixHost> GetHostsByPoolId(int poolId, bool withGuests)
        {
            var hosts = Utils.DataTableToList<CitrixHost>(DB.ExecuteDataset("SELECT " + HostColumns + " FROM tblCitrixHost h WHERE h.PoolId = @poolId ORDER BY h.Name",
                DB.NewDBParameter("@poolId", poolId)));
            if (withGuests)
                foreach (var host in hosts) host.Guests = CitrixHostController.GetGuestsByHostId(host.HostId);
            return hosts;
        }

        /// <summary>Hosts that belong to no pool, by name (the overview widget).</summary>
        public static List<CitrixHost> GetHostsWithNoPool() =>
            Utils.DataTableToList<CitrixHost>(DB.ExecuteDataset("SELECT " + HostColumns + " FROM tblCitrixHost h WHERE h.PoolId IS NULL ORDER BY h.Name"));

        /// <summary>The physical interfaces of the pool's hosts.</summary>
        public static List<CitrixPhysicalInterface> GetPhysicalInterfacesByPoolId(int poolId) =>
            Utils.DataTableToList<CitrixPhysicalInterface>(DB.ExecuteDataset("SELECT i.* FROM tblCitrixPhysicalInterface i JOIN tblCitrixHost h ON h.HostId = i.HostId " +
                "WHERE h.PoolId = @poolId ORDER BY h.Name, i.DeviceName", DB.NewDBParameter("@poolId", poolId)));

        /// <summary>The virtual interfaces of the pool's guests.</summary>
        public static List<CitrixVirtualInterface> GetVirtualInterfacesByPoolId(int poolId) =>
            Utils.DataTableToList<CitrixVirtualInterface>(DB.ExecuteDataset("SELECT i.* FROM tblCitrixVirtualInterface i JOIN tblCitrixGuest g ON g.GuestId = i.GuestId " +
                "WHERE g.PoolId = @poolId ORDER BY g.NameLabel, i.Device", DB.NewDBParameter("@poolId", poolId)));

        /// <summary>The pool's networks, by name when <paramref name="byName"/>, else in the order they were saved.</summary>
        public static List<CitrixNetwork> GetNetworksByPoolId(int poolId, bool byName) =>
            Utils.DataTableToList<CitrixNetwork>(DB.ExecuteDataset("SELECT * FROM tblCitrixNetwork WHERE PoolId = @poolId ORDER BY " + (byName ? "Name" : "NetworkId"),
                DB.NewDBParameter("@poolId", poolId)));

        /// <summary>The storage repository <paramref name="storageId"/>; null when there is none.</summary>
        public static CitrixStorage GetStorageByStorageId(int storageId) =>
            Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset("SELECT * FROM tblCitrixStorage WHERE StorageId = @storageId", DB.NewDBParameter("@storageId", storageId)))
                .FirstOrDefault();

        /// <summary>The pool's storage repositories (shared and local), by name.</summary>
        public static List<CitrixStorage> GetStoragesByPoolId(int poolId) =>
            Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset("SELECT * FROM tblCitrixStorage WHERE PoolId = @poolId ORDER BY Name", DB.NewDBParameter("@poolId", poolId)));

        /// <summary>The virtual disk images on the pool's storage repositories, by name.</summary>
        public static List<CitrixVirtualDiskImage> GetVirtualDiskImagesByPoolId(int poolId) =>
            Utils.DataTableToList<CitrixVirtualDiskImage>(DB.ExecuteDataset("SELECT d.* FROM tblCitrixVirtualDiskImage d JOIN tblCitrixStorage s ON s.StorageId = d.StorageId " +
                "WHERE s.PoolId = @poolId ORDER BY d.Name", DB.NewDBParameter("@poolId", poolId)));

        /// <summary>The pool's templates (guests that are templates), by name.</summary>
        public static List<CitrixGuest> GetTemplatesByPoolId(int poolId) =>
            CitrixHostController.GetGuests("g.PoolId = @id AND g.IsTemplate = 1", poolId);

        /// <summary>The appliances that hold guests of the pool, by name, with the number of those guests.</summary>
        public static List<CitrixAppliance> GetAppliancesByPoolId(int poolId) =>
            Utils.DataTableToList<CitrixAppliance>(DB.ExecuteDataset("SELECT a.ApplianceId, a.Name, a.Description, COUNT(g.GuestId) AS Guests FROM tblCitrixAppliance a " +
                "JOIN tblCitrixGuest g ON g.ApplianceId = a.ApplianceId WHERE g.PoolId = @poolId GROUP BY a.ApplianceId, a.Name, a.Description ORDER BY a.Name",
                DB.NewDBParameter("@poolId", poolId)));
    }
}
