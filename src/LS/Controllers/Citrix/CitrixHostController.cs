using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Citrix;

namespace LS.Controllers.Citrix
{
    /// <summary>Citrix hosts (tblCitrixHost) and the kinds of extra information they report (tsysCitrixHostExtraInfoTypes).</summary>
    public static class CitrixHostController
    {
        /// <summary>The host that asset <paramref name="assetId"/> is; null when it is none.</summary>
        public static CitrixHost GetHostByAssetId(int assetId)
        {
            var rows = DB.ExecuteDataset("SELECT HostId, AssetId FROM tblCitrixHost WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (rows.Rows.Count == 0) return null;
            return new CitrixHost { HostId = Convert.ToInt32(rows.Rows[0]["HostId"]), AssetId = Convert.ToInt32(rows.Rows[0]["AssetId"]) };
        }

        /// <summary>The guests (templates left out) of the host that asset <paramref name="assetId"/> is, by name; with <paramref name="withAssets"/>
        /// each also gets its asset's type icon and the time the scan last saw it.</summary>
        public static List<CitrixGuest> GetGuestsByAssetId(int assetId, bool withAssets) =>
            GetGuests("g.HostId IN (SELECT HostId FROM tblCitrixHost WHERE AssetId = @id) AND g.IsTemplate = 0", assetId, withAssets);

        /// <summary>The guests (templates left out) of host <paramref name="hostId"/>, by name, with their assets' icons.</summary>
        public static List<CitrixGuest> GetGuestsByHostId(int hostId) => GetGuests("g.HostId = @id AND g.IsTemplate = 0", hostId);

        /// <summary>The guests that meet <paramref name="where"/> (on <c>g</c>, its parameter <c>@id</c>), by name.</summary>
        internal static List<CitrixGuest> GetGuests(string where, int id, bool withAssets = true) =>
            Utils.DataTableToList<CitrixGuest>(DB.ExecuteDataset("SELECT g.GuestId, g.AssetId, g.HostId, g.ApplianceId, g.Uuid, g.NameLabel AS Name, g.NameDescription AS Description, " +
                "g.PowerState AS State, g.OsName, g.VcpusMax AS CpuCount, g.MemoryStaticMax AS Memory" +
                (withAssets ? ", t.AssetTypeIcon16 AS Icon, a.Lastseen AS LastUpdated FROM tblCitrixGuest g LEFT JOIN tblAssets a ON a.AssetID = g.AssetId " +
                              "LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype" : " FROM tblCitrixGuest g") +
                " WHERE " + where + " ORDER BY g.NameLabel", DB.NewDBParameter("@id", id)));

        /// <summary>The host's physical interfaces, by device name.</summary>
        public static List<CitrixPhysicalInterface> GetPhysicalInterfacesByHostId(int hostId) =>
            Utils.DataTableToList<CitrixPhysicalInterface>(DB.ExecuteDataset("SELECT * FROM tblCitrixPhysicalInterface WHERE HostId = @hostId ORDER BY DeviceName",
                DB.NewDBParameter("@hostId", hostId)));

        /// <summary>The storage repositories the host reaches: its local ones and the pool's shared ones, by name.</summary>
        public static List<CitrixStorage> GetStoragesByHostId(int hostId) =>
            Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset("SELECT s.* FROM tblCitrixStorage s WHERE s.HostId = @hostId " +
                "OR (s.Shared = 1 AND s.PoolId = (SELECT PoolId FROM tblCitrixHost WHERE HostId = @hostId)) ORDER BY s.Name", DB.NewDBParameter("@hostId", hostId)));

        /// <summary>The physical block devices of storage repository <paramref name="storageId"/>.</summary>
        public static List<CitrixPhysicalBlockDevice> GetPhysicalBlockDevicesByStorageId(int storageId) =>
            Utils.DataTableToList<CitrixPhysicalBlockDevice>(DB.ExecuteDataset("SELECT * FROM tblCitrixPhysicalBlockDevice WHERE StorageId = @storageId ORDER BY PhysicalBlockDeviceId",
                DB.NewDBParameter("@storageId", storageId)));

        /// <summary>The virtual disk images on storage repository <paramref name="storageId"/>, by name.</summary>
        public static List<CitrixVirtualDiskImage> GetVirtualDiskImagesByStorageId(int storageId) =>
            Utils.DataTableToList<CitrixVirtualDiskImage>(DB.ExecuteDataset("SELECT * FROM tblCitrixVirtualDiskImage WHERE StorageId = @storageId ORDER BY Name",
                DB.NewDBParameter("@storageId", storageId)));

        /// <summary>The kinds of extra information, in the order of their ids.</summary>
        public static List<CitrixHostExtraInfoType> GetExtraInfoTypes()
        {
            var types = new List<CitrixHostExtraInfoType>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT InfoTypeId, Name, Icon16 FROM tsysCitrixHostExtraInfoTypes ORDER BY InfoTypeId").Rows)
                types.Add(new CitrixHostExtraInfoType { InfoTypeId = Convert.ToInt32(r["InfoTypeId"]), Name = r["Name"] as string, ExtraInfoTypeIcon16 = r["Icon16"] as string });
            return types;
        }

        /// <summary>The 16-pixel icon of the kind of extra information <paramref name="infoTypeId"/>; null when there is no such kind.</summary>
        public static string GetExtraInfoTypeIcon(int infoTypeId) =>
            DB.ExecuteScalar("SELECT Icon16 FROM tsysCitrixHostExtraInfoTypes WHERE InfoTypeId = @infoTypeId", DB.NewDBParameter("@infoTypeId", infoTypeId)) as string;
    }
}
