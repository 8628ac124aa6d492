using System.Data;

namespace LS.DAL
{
    /// <summary>Entra ID (Azure AD) users as scanned (tblAzureAdUser).</summary>
    public class AzureAdRepository
    {
        public DataTable GetUserByUpn(string upn) =>
            DB.ExecuteDataset("SELECT Id, DisplayName, UserPrincipalName FROM tblAzureAdUser WHERE UserPrincipalName = @upn", DB.NewDBParameter("@upn", upn ?? ""));

        /// <summary>The users whose manager is user <paramref name="id"/>.</summary>
        public DataTable GetSubordinates(string id) =>
            DB.ExecuteDataset("SELECT Id, DisplayName, UserPrincipalName FROM tblAzureAdUser WHERE ManagerId = @id ORDER BY DisplayName", DB.NewDBParameter("@id", id));
    }
}
