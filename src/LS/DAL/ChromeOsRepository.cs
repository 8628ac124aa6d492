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
            DB.ExecuteDataset("SELECT * FROM tblChromeOs WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));

        /// <summary>The device's most recent user, with the Active Directory user whose e-mail or UPN it is.</summary>
        public DataTable GetChromeOsLastUser(int chromeOsId) =>
            DB.ExecuteDataset("SELECT r.Email, u.Username, u.Userdomain, u.Displayname FROM tblChromeOsRecentUsers r " +
                              "LEFT JOIN tblADusers u ON LOWER(u.Email) = LOWER(r.Email) OR LOWER(u.UPN) = LOWER(r.Email) " +
                              "WHERE r.ChromeOsId = @id ORDER BY r.Id DESC LIMIT 1", DB.NewDBParameter("@id", chromeOsId));
    }
}
