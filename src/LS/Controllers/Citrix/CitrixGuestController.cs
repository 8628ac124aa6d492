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
        public static CitrixGuest GetGuestByAssetId(int assetId)
        {
            var rows = DB.ExecuteDataset("SELECT * FROM tblCitrixGuest WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            int? Number(string c) => r[c] is DBNull ? (int?)null : Convert.ToInt32(r[c]);
            return new CitrixGuest
            {
                GuestId = Convert.ToInt32(r["GuestId"]), AssetId = assetId, HostId = Number("HostId"), ApplianceId = Number("ApplianceId"), Uuid = r["Uuid"] as string,
                NameLabel = r["NameLabel"] as string, NameDescription = r["NameDescription"] as string, PowerState = r["PowerState"] as string,
                OsName = r["OsName"] as string, VcpusMax = Number("VcpusMax"), MemoryStaticMax = r["MemoryStaticMax"] is DBNull ? (long?)null : Convert.ToInt64(r["MemoryStaticMax"]),
            };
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
