using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Controllers.AutoUpdate
{
    /// <summary>The servers running the AutoUpdate service (tsysAutoUpdateService), the primary one marked.</summary>
    public static class AutoUpdateServiceController
    {
        public static List<Models.AutoUpdate.AutoUpdateService> GetServices()
        {
            var primary = AutoUpdateConfigController.Get().PrimaryServer;
            var list = new List<Models.AutoUpdate.AutoUpdateService>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT ServerName, Version, ServiceLastPolledUtc FROM tsysAutoUpdateService ORDER BY ServerName").Rows)
                list.Add(new Models.AutoUpdate.AutoUpdateService
                {
                    ServerName = (string)row["ServerName"], Version = row["Version"] as string ?? "", ServiceLastPolledUtc = row["ServiceLastPolledUtc"] as DateTime?,
                    IsPrimary = string.Equals((string)row["ServerName"], primary, StringComparison.InvariantCultureIgnoreCase),
                });
            return list;
        }
    }
}
