// Active Directory users as scanned (tblADusers, their extra attribute values in tblADUserProperties, their groups in
// tblADObjects/tblADGroups/tblADMembership) and the computers they logged on to (tblCPlogoninfo).
using System.Data;

namespace LS.DAL
{
    public class ActiveDirectoryRepository
    {
        private const string UserMatch = "((tblADusers.Username = @username AND tblADusers.Userdomain = @userdomain) OR (@email <> '' AND tblADusers.Email = @email) OR (@upn <> '' AND tblADusers.UPN = @upn))";

        private static IDbDataParameter[] UserParameters(string userdomain, string username, string email, string upn) => new[]
        {
            DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@userdomain", userdomain ?? ""),
            DB.NewDBParameter("@email", email ?? ""), DB.NewDBParameter("@upn", upn ?? ""),
        };

        /// <summary>The user's row of tblADusers (all its columns), none when no user matches.</summary>
        public DataTable GetAdUser(string userdomain, string username, string email, string upn) =>
            DB.ExecuteDataset("SELECT tblADusers.* FROM tblADusers WHERE " + UserMatch + " LIMIT 1", UserParameters(userdomain, username, email, upn));

        /// <summary>The user's extra attribute values (TypeId, Value) of the given kinds.</summary>
        public DataTable GetProperties(string userdomain, string username, string email, string upn, int fromType, int toType)
        {
            var p = UserParameters(userdomain, username, email, upn);
            var all = new IDbDataParameter[p.Length + 2];
            p.CopyTo(all, 0);
            all[p.Length] = DB.NewDBParameter("@from", fromType);
            all[p.Length + 1] = DB.NewDBParameter("@to", toType);
            return DB.ExecuteDataset("SELECT tblADUserProperties.TypeId, tblADUserProperties.Value FROM tblADUserProperties INNER JOIN tblADusers ON " +
                                     "tblADusers.Username = tblADUserProperties.Username AND tblADusers.Userdomain = tblADUserProperties.Userdomain WHERE " + UserMatch +
                                     " AND tblADUserProperties.TypeId BETWEEN @from AND @to ORDER BY tblADUserProperties.TypeId, tblADUserProperties.Value", all);
        }

        /// <summary>The groups the directory object <paramref name="adObjectId"/> is a direct member of.</summary>
        public DataTable GetGroups(int adObjectId) =>
            DB.ExecuteDataset("SELECT tblADObjects.ADObjectID, tblADObjects.Name, tblADObjects.Description, tblADGroups.GroupType FROM tblADMembership " +
                              "INNER JOIN tblADObjects ON tblADObjects.ADObjectID = tblADMembership.ParentAdObjectID " +
                              "LEFT JOIN tblADGroups ON tblADGroups.ADObjectID = tblADObjects.ADObjectID WHERE tblADMembership.ChildAdObjectID = @id ORDER BY tblADObjects.Name",
                DB.NewDBParameter("@id", adObjectId));

        /// <summary>The user <paramref name="adObjectId"/>'s manager (Username, Userdomain, Displayname), none if it has no scanned manager.</summary>
        public DataTable GetManager(object managerAdObjectId) =>
            DB.ExecuteDataset("SELECT Username, Userdomain, Displayname FROM tblADusers WHERE ADObjectId = @id", DB.NewDBParameter("@id", managerAdObjectId));

        /// <summary>The users whose manager is the user with directory object id <paramref name="adObjectId"/>.</summary>
        public DataTable GetSubordinates(int adObjectId) =>
            DB.ExecuteDataset("SELECT Username, Userdomain, Displayname FROM tblADusers WHERE ManagerADObjectId = @id ORDER BY Displayname, Username", DB.NewDBParameter("@id", adObjectId));

        /// <summary>The computers the user logged on to, the last one first (one row per computer with its last logon).</summary>
        public DataTable GetLastComputerLogons(string userdomain, string username) =>
            DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetUnique, tblAssets.AssetName, tblAssets.Domain, tblAssets.Description, " +
                              "IFNULL(tsysOS.OSname, '') AS OS, tblAssets.SP, MAX(tblCPlogoninfo.logontime) AS lastlogon FROM tblCPlogoninfo " +
                              "INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode " +
                              "WHERE tblCPlogoninfo.Domain = @userdomain AND tblCPlogoninfo.Username = @username " +
                              "GROUP BY tblAssets.AssetID, tblAssets.AssetUnique, tblAssets.AssetName, tblAssets.Domain, tblAssets.Description, tsysOS.OSname, tblAssets.SP " +
                              "ORDER BY lastlogon DESC",
                DB.NewDBParameter("@userdomain", userdomain ?? ""), DB.NewDBParameter("@username", username ?? ""));

        /// <summary>The directory object of the asset's computer account (tblADComputers), null when it has none.</summary>
        public object GetAssetAdObjectId(int assetId) =>
            DB.ExecuteScalar("SELECT ADObjectID FROM tblADComputers WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));

        /// <summary>The BitLocker recovery keys stored under the asset's computer account, newest first.</summary>
        public DataTable GetBitLockerRecoveryKeys(int assetId) =>
            DB.ExecuteDataset("SELECT RecoveryKey FROM tblBitLockerRecoveryKeys WHERE AssetID = @assetId ORDER BY WhenCreated DESC", DB.NewDBParameter("@assetId", assetId));

        /// <summary>When the Active Directory scan last read the asset's computer account (tblADComputers.LastChanged).</summary>
        public object GetLastScan(int assetId) =>
            DB.ExecuteScalar("SELECT LastChanged FROM tblADComputers WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));

        /// <summary>The domains of the scanned Active Directory users, by name.</summary>
        public DataTable GetAllUserdomains() => DB.ExecuteDataset("SELECT DISTINCT Userdomain FROM tblADusers ORDER BY Userdomain");
    }
}
