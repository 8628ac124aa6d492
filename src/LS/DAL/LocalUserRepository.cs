using System.Data;

namespace LS.DAL
{
    /// <summary>Local accounts of scanned computers (tblUsers).</summary>
    public class LocalUserRepository
    {
        /// <summary>The account <paramref name="name"/> of the computer named <paramref name="computer"/>.</summary>
        public DataTable GetLocalUser(string computer, string name) =>
            DB.ExecuteDataset("SELECT tblUsers.AssetID, tblUsers.Name, tblUsers.Fullname, tblUsers.SID, tblUsers.Status, tblUsers.BuildInAdmin, tblUsers.Disabled, " +
                              "tblUsers.Lockout, tblUsers.PasswordChangeable, tblUsers.PasswordExpires, tblUsers.PasswordRequired FROM tblUsers " +
                              "INNER JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID WHERE tblAssets.AssetName = @computer AND tblUsers.Name = @name",
                DB.NewDBParameter("@computer", computer ?? ""), DB.NewDBParameter("@name", name ?? ""));
    }
}
