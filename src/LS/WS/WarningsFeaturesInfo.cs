// Data of the top bar's warnings menu (MainMaster/WarningsFeaturesInfo.aspx): the features the recent versions
// brought (tsysNewFeatures), the gated ones a licence without access to features keeps off, and the installation's
// own warnings (the licence's assets nearly used up).
using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class WarningsFeaturesInfo
    {
        public static WarningsFeaturesInfoViewModel Load(object sender, EventArgs e)
        {
            var license = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            var assetCount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            var model = new WarningsFeaturesInfoViewModel
            {
                License = license,
                FeatureWarningQuerystring = HttpUtility.UrlEncode(license.UpdateCheckOrderReference + "|" + assetCount),
            };
            foreach (DataRow r in DB.ExecuteDataset("SELECT FeatureId, Version, Name, Description, Icon, Link, MenuLink, IsGated FROM tsysNewFeatures ORDER BY VersionSortable DESC, FeatureId").Rows)
                model.NewFeatures.Add(new NewFeature
                {
                    FeatureId = Convert.ToInt32(r["FeatureId"]),
                    Version = r["Version"] as string ?? "",
                    Name = r["Name"] as string ?? "",
                    Description = r["Description"] as string ?? "",
                    Icon = r["Icon"] as string ?? "",
                    Link = r["Link"] as string ?? "",
                    MenuLink = r["MenuLink"] as string ?? "",
                    IsGated = Convert.ToBoolean(r["IsGated"]),
                });
            model.ShowNewFeatures = model.NewFeatures.Count > 0;
            if (!license.HasAccessToFeatures())
                model.GatedFeatures = model.NewFeatures.Where(f => f.IsGated)
                    .Select(f => new[] { f.Icon, f.Name, "upgradelicense/feature/" + f.FeatureId }).ToList();
            if (license.Assets > 0 && license.AssetPercentageInUse(assetCount) >= 95 && !license.AboveAssetLimit(assetCount))
                model.LocalInstallationNotifications.Add(new LocalInstallationNotification
                {
                    Category = Enums.Notification.Category.General,
                    Criticality = Enums.Notification.Criticality.Low,
                    Title = "Asset limit almost reached",
                    Icon = "Warning.png",
                    Description = "You use " + license.AssetPercentageInUse(assetCount) + "% of the assets your license covers.",
                    MenuUrl = "Configuration/",
                    CustomMenuUrlTitle = "View license",
                });
            return model;
        }
    }
}
