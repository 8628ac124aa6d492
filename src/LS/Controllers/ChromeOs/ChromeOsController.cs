using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.ChromeOs;
using LS.Models.WidgetBuilder;

namespace LS.Controllers.ChromeOs
{
    public class ChromeOsController
    {
        private readonly ChromeOsRepository _repository;

        public ChromeOsController(ChromeOsRepository repository) => _repository = repository;

        public DataTable GetChromeOsAssetsByEmail(string email) => _repository.GetChromeOsAssetsByEmail(email);

        /// <summary>The Chrome OS device that is the asset; null when the asset is none.</summary>
        public ChromeOsEntity GetChromeOsByAssetId(int assetId)
        {
            var rows = _repository.GetChromeOsByAssetId(assetId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            string S(string c) => Utils.FixDbNull<string>(r[c]);
            return new ChromeOsEntity
            {
                ChromeOsId = Convert.ToInt32(r["ChromeOsId"]), AssetId = assetId, DeviceId = S("DeviceId"), AnnotatedUser = S("AnnotatedUser"), BootMode = S("BootMode"),
                FirmwareVersion = S("FirmwareVersion"), Meid = S("Meid"), Notes = S("Notes"), OrderNumber = S("OrderNumber"), OrgUnitPath = S("OrgUnitPath"),
                OsVersion = S("OsVersion"), PlatformVersion = S("PlatformVersion"), Status = S("Status"), WillAutoRenew = Utils.FixDbNull<bool?>(r["WillAutoRenew"]),
                LastEnrollmentTime = Utils.FixDbNull<DateTime?>(r["LastEnrollmentTime"]), LastSync = Utils.FixDbNull<DateTime?>(r["LastSync"]),
                SupportEndDate = Utils.FixDbNull<DateTime?>(r["SupportEndDate"]),
                Username = S("Username"), Userdomain = S("Userdomain"), Displayname = S("Displayname"),
            };
        }

        /// <summary>The organizational units of the scanned devices as the overview widget's tree: one node per unit of a path
        /// ("/Sales/EU": Sales, beneath it EU), its text the unit's name with the number of devices in it and the units below it.</summary>
        public List<DisplayPrintItem> GetChromeOsOuListForWidget()
        {
            var root = new DisplayPrintItem();
            var totals = new Dictionary<DisplayPrintItem, int>();
            foreach (DataRow r in _repository.GetChromeOsOuCounts().Rows)
            {
                var node = root;
                var total = Convert.ToInt32(r["Total"]);
                foreach (var unit in new[] { "/" }.Concat(((string)r["OrgUnitPath"]).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    var child = node.Children.FirstOrDefault(c => c.Name == unit);
                    if (child == null)
                    {
                        child = new DisplayPrintItem { Name = unit, IconPath = "ou.png", Show = true, IsToggleOpen = node == root };
                        totals[child] = 0;
                        node.Children.Add(child);
                    }
                    totals[child] += total;
                    node = child;
                }
            }
            foreach (var node in totals.Keys) node.Text = string.Format("{0} ({1})", node.Name, totals[node]);
            return root.Children;
        }

        // WR-3 (W4): the device's sections on its configuration page (Asset/ChromeOs/ConfigDataTableView.aspx)
        public List<ChromeOsVolume> GetChromeOsVolumes(int chromeOsId) => Utils.DataTableToList<ChromeOsVolume>(_repository.GetChromeOsVolumes(chromeOsId));

        public List<ChromeOsTpm> GetChromeOsTpms(int chromeOsId) => Utils.DataTableToList<ChromeOsTpm>(_repository.GetChromeOsTpms(chromeOsId));

        // the sections the asset page's Chrome OS summary (Asset/ChromeOs/ChromeOsSummary.aspx) shows
        public int GetChromeOsVolumesCount(int chromeOsId) => _repository.GetChromeOsVolumes(chromeOsId).Rows.Count;

        public int GetChromeOsTpmsCount(int chromeOsId) => _repository.GetChromeOsTpms(chromeOsId).Rows.Count;

        public List<ChromeOsRecentUser> GetChromeOsRecentUsers(int chromeOsId) => Utils.DataTableToList<ChromeOsRecentUser>(_repository.GetChromeOsRecentUsers(chromeOsId));

        public List<ChromeOsActiveTimeRange> GetChromeOsActiveTimeRanges(int chromeOsId) =>
            Utils.DataTableToList<ChromeOsActiveTimeRange>(_repository.GetChromeOsActiveTimeRanges(chromeOsId));

        /// <summary>The device's last user; null when none is recorded.</summary>
        public ChromeOsRecentUser GetChromeOsLastUser(int chromeOsId)
        {
            var rows = _repository.GetChromeOsLastUser(chromeOsId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            return new ChromeOsRecentUser
            {
                Email = Utils.FixDbNull<string>(r["Email"]), Username = Utils.FixDbNull<string>(r["Username"]),
                Userdomain = Utils.FixDbNull<string>(r["Userdomain"]), Displayname = Utils.FixDbNull<string>(r["Displayname"]),
            };
        }
    }
}
