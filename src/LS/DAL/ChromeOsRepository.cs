using System.Data;

namespace LS.DAL
{
    /// <summary>Chrome OS devices as scanned (tblChromeOs, one per asset).</summary>
    public class ChromeOsRepository
    {
        /// <summary>The Chrome OS devices annotated with user <paramref name="email"/>, the last seen first.</summary>
        public DataTable GetChromeOsAssetsByEmail(string email) =>
            DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Description, tblChromeOs.OsVersion, tblChromeOs.Status FROM tblChromeOs " +
                              "INNER JOIN tblAssets ON tblAssets.AssetID = tblChromeOs.AssetID WHERE LOWER(tblChromeOs.AnnotatedUser) = LOWER(@email) ORDER BY tblAssets.Lastseen DESC",
                DB.NewDBParameter("@email", email));
    }
}
