using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Citrix;

namespace LS.Controllers.Citrix
{
    /// <summary>Citrix guests (tblCitrixGuest), their appliances (tblCitrixAppliance) and the kinds of extra information they report
    /// (tsysCitrixGuestExtraInfoTypes).</summary>
    public static class CitrixGuestController
    {
        /// <summary>The guest that asset <paramref name="assetId"/> is; null when it is none.</summary>
        public static CitrixGuest GetGuestByAssetId(int assetId) => CitrixHostController.GetGuests("g.AssetId = @id", assetId).FirstOrDefault();

        /// <summary>The guest's virtual interfaces, by device.</summary>
        public static List<CitrixVirtualInterface> GetVirtualInterfaces(int guestId) =>
            Utils.DataTableToList<CitrixVirtualInterface>(DB.ExecuteDataset("SELECT * FROM tblCitrixVirtualInterface WHERE GuestId = @guestId ORDER BY Device",
                DB.NewDBParameter("@guestId", guestId)));

        /// <summary>The guest's disk drives, by device, each with the virtual disk image it holds.</summary>
        public static List<CitrixVirtualBlockDevice> GetVirtualBlockDevices(int guestId)
        {
            var devices = Utils.DataTableToList<CitrixVirtualBlockDevice>(DB.ExecuteDataset("SELECT * FROM tblCitrixVirtualBlockDevice WHERE GuestId = @guestId ORDER BY UserDevice, Device",
                DB.NewDBParameter("@guestId", guestId)));
            foreach (var device in devices.Where(d => d.VirtualDiskImageId != null))
                device.CitrixVirtualDiskImages = Utils.DataTableToList<CitrixVirtualDiskImage>(DB.ExecuteDataset("SELECT * FROM tblCitrixVirtualDiskImage WHERE VirtualDiskImageId = @id",
                    DB.NewDBParameter("@id", device.VirtualDiskImageId)));
            return devices;
        }

        /// <summary>The kinds of extra information, in the order of their ids.</summary>
        public static List<CitrixGuestExtraInfoType> GetExtraInfoTypes() =>
            DB.ExecuteDataset("SELECT InfoTypeId, Name, Icon16, IsDictionary FROM tsysCitrixGuestExtraInfoTypes ORDER BY InfoTypeId").Rows.Cast<DataRow>()
                .Select(r => new CitrixGuestExtraInfoType
                {
                    InfoTypeId = Convert.ToInt32(r["InfoTypeId"]), Name = r["Name"] as string, ExtraInfoTypeIcon16 = r["Icon16"] as string,
                    IsDictionary = Convert.ToBoolean(r["IsDictionary"]),
                }).ToList();

        /// <summary>The kind of extra information whose id is <paramref name="infoTypeId"/> (as the page's subdet gives it); null when none has it.</summary>
        public static CitrixGuestExtraInfoType GetExtraInfoType(string infoTypeId) =>
            int.TryParse(infoTypeId, out var id) ? GetExtraInfoTypes().FirstOrDefault(t => t.InfoTypeId == id) : null;

        /// <summary>The appliance <paramref name="applianceId"/>; null when there is none.</summary>
        public static CitrixAppliance GetApplicanceByApplianceId(int applianceId)
        {
            var rows = DB.ExecuteDataset("SELECT Name, Description FROM tblCitrixAppliance WHERE ApplianceId = @id", DB.NewDBParameter("@id", applianceId));
            return rows.Rows.Count == 0 ? null : new CitrixAppliance { Name = rows.Rows[0]["Name"] as string, Description = rows.Rows[0]["Description"] as string };
        }
    }
}
