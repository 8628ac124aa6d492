using System;
using LS.Controllers;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class TopBar
    {
        /// <summary>The licence notice (none for a valid licence) and the migration notice (tsysconfig.MigrateToNetworkDiscovery set).
        /// The cloud link state comes from the cloud link configuration, which this console does not hold yet: not linked.</summary>
        public static TopBarViewModel Load()
        {
            var model = new TopBarViewModel();
            var license = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            if (license.Status != LicenseStatus.Ok)
            {
                model.LicenseText = Tr.Do(license.Status == LicenseStatus.NoKey ? "No license" : "Invalid license");
                model.LicenseMessage = Tr.Do("Without a valid license key the features of your edition are not available.");
                model.LicenseActionText = Tr.Do("Add");
                model.LicenseActionLink = General.PathPrefix() + "configuration/License/";
                model.Icon = "Warning32.png";
            }
            model.MigrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull);
            return model;
        }
    }
}
