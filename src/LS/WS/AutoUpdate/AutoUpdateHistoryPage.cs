using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.WS.AutoUpdate
{
    /// <summary>The auto-update history (configuration/AutoUpdate/AutoUpdateHistory.aspx): tsysAutoUpdateHistory by version, newest version
    /// and step first, without the hidden statuses.</summary>
    public static class AutoUpdateHistoryPage
    {
        public static Models.ViewModels.AutoUpdate.AutoUpdateHistoryViewModel Load(List<string> hiddenStatuses)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AutoUpdateActions);
            var model = new Models.ViewModels.AutoUpdate.AutoUpdateHistoryViewModel();
            var rows = DB.ExecuteDataset("SELECT Version, Description, ScanServer, InstallationDate, Status FROM tsysAutoUpdateHistory ORDER BY InstallationDate DESC, AutoUpdateHistoryId DESC")
                .Rows.Cast<DataRow>().Where(r => !hiddenStatuses.Contains((string)r["Status"])).ToList();
            foreach (var version in rows.GroupBy(r => (string)r["Version"]).OrderByDescending(g => g.Key, Comparer<string>.Create(CompareVersions)))
                model.Versions.Add(new Models.AutoUpdate.AutoUpdateHistoryVersion
                {
                    Version = version.Key,
                    GeneralStatus = (string)version.First()["Status"],
                    History = version.Select(r => new Models.AutoUpdate.AutoUpdateHistory
                    {
                        Status = (string)r["Status"], ScanServer = r["ScanServer"] as string ?? "", Description = (string)r["Description"], InstallationDate = (DateTime)r["InstallationDate"],
                    }).ToList(),
                });
            model.Servers = rows.Select(r => r["ScanServer"] as string).Where(s => !string.IsNullOrEmpty(s)).Distinct().OrderBy(s => s).ToList();
            return model;
        }

        private static int CompareVersions(string a, string b) =>
            Version.TryParse(a, out var x) && Version.TryParse(b, out var y) ? x.CompareTo(y) : string.CompareOrdinal(a, b);
    }
}
