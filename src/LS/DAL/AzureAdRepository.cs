using System.Data;

namespace LS.DAL
{
    /// <summary>Entra ID (Azure AD) users as scanned (tblAzureAdUser) and their groups (tblAzureAdGroup, tblAzureAdGroupMember).</summary>
    public class AzureAdRepository
    {
        public DataTable GetUserByUpn(string upn) =>
            DB.ExecuteDataset("SELECT Id, DisplayName, UserPrincipalName, GivenName, Surname, Mail, OtherMails, ProxyAddresses, ImAddresses, " +
                              "StreetAddress, City, PostalCode, State, Country, OfficeLocation, BusinessPhones, MobilePhone, FaxNumber, CreatedDateTime, LastChanged " +
                              "FROM tblAzureAdUser WHERE UserPrincipalName = @upn", DB.NewDBParameter("@upn", upn ?? ""));

        /// <summary>The users whose manager is user <paramref name="id"/>.</summary>
        public DataTable GetSubordinates(string id) =>
            DB.ExecuteDataset("SELECT Id, DisplayName, UserPrincipalName FROM tblAzureAdUser WHERE ManagerId = @id ORDER BY DisplayName", DB.NewDBParameter("@id", id));

        /// <summary>The groups user <paramref name="id"/> is a member of, by name.</summary>
        public DataTable GetGroups(string id) =>
            DB.ExecuteDataset("SELECT tblAzureAdGroup.Id, tblAzureAdGroup.DisplayName, tblAzureAdGroup.Description FROM tblAzureAdGroupMember " +
                              "JOIN tblAzureAdGroup ON tblAzureAdGroup.Id = tblAzureAdGroupMember.GroupId WHERE tblAzureAdGroupMember.UserId = @id ORDER BY tblAzureAdGroup.DisplayName",
                DB.NewDBParameter("@id", id));
    }
}
