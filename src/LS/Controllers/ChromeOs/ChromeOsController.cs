using System;
using System.Data;
using LS.DAL;
using LS.Models.ChromeOs;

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
            };
        }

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
