// Data of the top bar's notification menus (MainMaster/MenuNotifications.aspx): the licence against the asset count,
// the scanning servers' installation notifications (tsysInstallationNotifications) but those of the categories the user turned off (configuration/Notifications) and the cloud link's state.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Cloud;
using LS.Models.Helpdesk;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class MenuNotifications
    {
        public static MenuNotificationsViewModel Load()
        {
            var license = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            var assetCount = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            var cache = new HelpdeskCache();
            foreach (DataRow r in DB.ExecuteDataset("SELECT NotificationType, Category, Criticality, Title, Description, Icon, MenuUrl, KbUrl FROM tsysInstallationNotifications " +
                         "WHERE Category NOT IN (SELECT NotificationCategoryId FROM tblUserNotificationCategories WHERE UserId = @user AND IsSelected = 0) ORDER BY Title",
                         DB.NewDBParameter("@user", User.Current().UserId)).Rows)
                cache.ScanServerNotifications.Add(new LS.Models.Notification
                {
                    Type = (ScanServerNotifications)Convert.ToInt32(r["NotificationType"]),
                    Category = (Enums.Notification.Category)Convert.ToInt32(r["Category"]),
                    Criticality = (Enums.Notification.Criticality)Convert.ToInt32(r["Criticality"]),
                    Title = r["Title"] as string ?? "",
                    FullDescription = r["Description"] as string ?? "",
                    Icon = r["Icon"] as string ?? "",
                    MenuUrl = r["MenuUrl"] as string ?? "",
                    KbUrl = r["KbUrl"] as string ?? "",
                });
            return new MenuNotificationsViewModel
            {
                HdCache = cache,
                License = license,
                AssetCount = assetCount,
                DsCloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfigurations(),
                CloudConfigurationErrorStatuses = new HashSet<CloudConfigurationStatus> { CloudConfigurationStatus.Error },
                FeatureWarningQuerystring = HttpUtility.UrlEncode(license.UpdateCheckOrderReference + "|" + assetCount),
            };
        }
    }
}
