// The assets list (Assets.aspx): the values of its column filters. The rows themselves come from
// AssetActions.aspx?action=getallassets.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Assets;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class Assets
    {
        public static AssetsViewModel Load()
        {
            var user = User.Current();
            user.CheckRoleRedirect(Enums.Permission.ViewAssets);
            var model = new AssetsViewModel
            {
                License = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License) ?? License.Load(),
                LicensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets")),
                Assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY SortOrder, AssetTypename"),
                Domains = DB.ExecuteDataset("SELECT DISTINCT Domain FROM tblAssets WHERE Domain IS NOT NULL AND Domain <> '' ORDER BY Domain"),
                IpLocations = DB.ExecuteDataset("SELECT LocationID, IPLocation FROM tsysIPLocations ORDER BY IPLocation"),
                Scanservers = DB.ExecuteDataset("SELECT ServerName AS Servername FROM tsysASServers ORDER BY ServerName"),
            };
            model.Sensors = DB.ExecuteDataset("SELECT ServerName AS Name FROM tsysASServers ORDER BY ServerName");
            model.ShowScanserverColumn = model.Scanservers.Rows.Count > 1; // which server scans an asset only tells something with several
            model.ShowMassEditInfo = user.IsInRole(Enums.Permission.EditAssets) && System.Web.HttpContext.Current.Session?[AssetActions.MassEditInfoSeenKey] == null;
            foreach (DataRow os in DB.ExecuteDataset("SELECT DISTINCT tsysOS.OSname, tsysOS.OSRelease FROM tblAssets JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode ORDER BY tsysOS.OSname").Rows)
                model.Oses.Add(Tuple.Create(os["OSname"].ToString(), os["OSname"].ToString().Split(' ')[0]));
            foreach (DataRow s in DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY State").Rows)
                model.States.Add(new AssetState { State = Convert.ToInt32(s["State"]), StateName = s["Statename"].ToString() });
            model.Locations = Distinct("Location");
            model.Buildings = Distinct("Building");
            foreach (DataRow f in DB.ExecuteDataset("SELECT Name, Displayname, Type, CValues FROM tsysAssetCustomNames ORDER BY ID").Rows)
                model.CustomFields.Add(new CustomField { CustomName = f["Name"].ToString(), DisplayName = f["Displayname"].ToString(), Type = Convert.ToInt32(f["Type"]), Values = f["CValues"].ToString() });
            return model;
        }

        private static List<string> Distinct(string column) =>
            DB.ExecuteDataset("SELECT DISTINCT " + column + " FROM tblAssetCustom WHERE " + column + " IS NOT NULL AND " + column + " <> '' ORDER BY " + column)
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
    }
}
