using System.Data;

namespace LS.DAL
{
    public class ChromeOsRepository
    {
        public DataTable GetChromeOsAssetsByEmail(string email) =>
            DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Description, tblChromeOs.OsVersion, tblChromeOs.Status FROM tblChromeOs " +
                              "INNER JOIN tblAssets ON tblAssets.AssetID = tblChromeOs.AssetID WHERE LOWER(tblChromeOs.AnnotatedUser) = LOWER(@email) ORDER BY tblAssets.Lastseen DESC",
                DB.NewDBParameter("@email", email));

        /// <summary>Each organizational unit path with the number of devices in it.</summary>
        public DataTable GetChromeOsOuCounts() =>
            DB.ExecuteDataset("SELECT IFNULL(OrgUnitPath, '') AS OrgUnitPath, COUNT(*) AS Total FROM tblChromeOs GROUP BY IFNULL(OrgUnitPath, '') ORDER BY OrgUnitPath");

        public DataTable GetChromeOsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT c.*, u.Username, u.Userdomain, u.Displayname FROM tblChromeOs c " +
                              "LEFT JOIN tblADusers u ON LOWER(u.Email) = LOWER(c.AnnotatedUser) OR LOWER(u.UPN) = LOWER(c.AnnotatedUser) " +
                              "WHERE c.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));

        /// <summary>The device's most recent user, with the Active Directory user whose e-mail or UPN it is.</summary>
        public DataTable GetChromeOsLastUser(int chromeOsId) =>
            DB.ExecuteDataset("SELECT r.Email, u.Username, u.Userdomain, u.Displayname FROM tblChromeOsRecentUsers r " +
                              "LEFT JOIN tblADusers u ON LOWER(u.Email) = LOWER(r.Email) OR LOWER(u.UPN) = LOWER(r.Email) " +
                              "WHERE r.ChromeOsId = @id ORDER BY r.Id DESC LIMIT 1", DB.NewDBParameter("@id", chromeOsId));

        // WR-3 (W4): the device's sections on its configuration page (Asset/ChromeOs/ConfigDataTableView.aspx)
        public DataTable GetChromeOsVolumes(int chromeOsId) =>
            DB.ExecuteDataset("SELECT VolumeId, StorageFree, StorageTotal FROM tblChromeOsVolumes WHERE ChromeOsId = @id ORDER BY VolumeId", DB.NewDBParameter("@id", chromeOsId));

        public DataTable GetChromeOsTpms(int chromeOsId) =>
            DB.ExecuteDataset("SELECT Family, FirmwareVersion, ManufacturerCode, SpecLevel, ModelNumber, VendorSpecific FROM tblChromeOsTpm WHERE ChromeOsId = @id",
                DB.NewDBParameter("@id", chromeOsId));

        /// <summary>The device's recent users, the most recent first.</summary>
        public DataTable GetChromeOsRecentUsers(int chromeOsId) =>
            DB.ExecuteDataset("SELECT Email FROM tblChromeOsRecentUsers WHERE ChromeOsId = @id ORDER BY Id DESC", DB.NewDBParameter("@id", chromeOsId));

        /// <summary>The device's active time per day, the latest day first.</summary>
        public DataTable GetChromeOsActiveTimeRanges(int chromeOsId) =>
            DB.ExecuteDataset("SELECT `Date`, ActiveTime FROM tblChromeOsActiveTimeRanges WHERE ChromeOsId = @id ORDER BY `Date` DESC", DB.NewDBParameter("@id", chromeOsId));
    }
}
