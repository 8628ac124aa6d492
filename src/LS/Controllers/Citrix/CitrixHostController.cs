using System;
using System.Collections.Generic;
using System.Data;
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
