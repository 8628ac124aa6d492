using System.Data;

namespace LS.DAL
{
    /// <summary>Users of Exchange servers (tblExchangeUser) and their licences, mailboxes and groups.</summary>
    public class ExchangeUserRepository
    {
        public DataTable GetUser(int userId) =>
            DB.ExecuteDataset("SELECT * FROM tblExchangeUser WHERE UserId = @userId", DB.NewDBParameter("@userId", userId));

        public DataTable GetLicenses(int userId) =>
            DB.ExecuteDataset("SELECT l.LicenseId, l.LicenseName FROM tblExchangeUserLicense ul JOIN tblExchangeLicense l ON l.LicenseId = ul.LicenseId " +
                              "WHERE ul.UserId = @userId ORDER BY l.LicenseName", DB.NewDBParameter("@userId", userId));

        public DataTable GetMailboxes(int userId) =>
            DB.ExecuteDataset("SELECT * FROM tblExchangeMailbox WHERE UserId = @userId ORDER BY DisplayName", DB.NewDBParameter("@userId", userId));

        public DataTable GetGroups(int userId) =>
            DB.ExecuteDataset("SELECT g.* FROM tblExchangeGroupMember m JOIN tblExchangeGroup g ON g.GroupId = m.GroupId WHERE m.UserId = @userId ORDER BY g.Name",
                              DB.NewDBParameter("@userId", userId));
    }
}
