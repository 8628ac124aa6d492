using System;
using System.Collections.Generic;
using System.Data;

namespace LS.WS.AutoUpdate
{
    /// <summary>The updates found (configuration/AutoUpdate/AutoUpdatesFound.aspx): the versions the AutoUpdate program found (tsysAutoUpdateVersion), newest
    /// first, with when their package was downloaded (tsysAutoUpdateFile) and their state.</summary>
    public static class AutoUpdatesFoundPage
    {
        public static void Load(ref List<Models.AutoUpdate.AutoUpdateVersion> updates, ref Models.AutoUpdate.AutoUpdateConfig config)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AutoUpdateActions);
            config = Controllers.AutoUpdate.AutoUpdateConfigController.Get();
            updates = new List<Models.AutoUpdate.AutoUpdateVersion>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT v.Version, v.IsManualInstallationRequired, (SELECT MAX(f.DownloadTimestamp) FROM tsysAutoUpdateFile f WHERE f.AutoUpdateVersionId = v.AutoUpdateVersionId) AS Downloaded " +
                                                      "FROM tsysAutoUpdateVersion v ORDER BY v.VersionSortable DESC").Rows)
            {
                var downloaded = row["Downloaded"] as DateTime?;
                updates.Add(new Models.AutoUpdate.AutoUpdateVersion
                {
                    Version = (string)row["Version"], DownloadTimestamp = downloaded,
                    Status = Convert.ToBoolean(row["IsManualInstallationRequired"]) ? Tr.Do("Manual Update Required") : downloaded.HasValue ? Tr.Do("Downloaded") : Tr.Do("Found"),
                });
            }
        }
    }
}
