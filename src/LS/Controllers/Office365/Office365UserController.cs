using System;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Office365;

namespace LS.Controllers.Office365
{
    /// <summary>A Microsoft 365 user's data for the user page's Microsoft 365 tab.</summary>
    public static class Office365UserController
    {
        /// <summary>The user with <paramref name="upn"/>: its organization and the domain of its name, its manager, mailboxes, groups,
        /// licences and assigned plans; null when no organization has such a user.</summary>
        public static Office365User GetAllUserData(string upn)
        {
            var rows = DB.ExecuteDataset("SELECT u.*, m.DisplayName AS ManagerDisplayName, m.Userdomain AS ManagerUserdomain, m.Username AS ManagerUsername " +
                                         "FROM tblO365User u LEFT JOIN tblO365User m ON m.TenantId = u.TenantId AND m.UserPrincipalName = u.ManagerUpn " +
                                         "WHERE u.UserPrincipalName = @upn", DB.NewDBParameter("@upn", upn ?? ""));
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            string Text(DataRow row, string column) => row[column] as string;
            int? Number(DataRow row, string column) => row[column] is DBNull ? (int?)null : Convert.ToInt32(row[column]);
            var tenant = Convert.ToString(r["TenantId"]);
            var org = new Office365OrganizationController(new Office365Repository()).GetAllOrganizationData(tenant);
            var organization = org == null ? null : new Organization
            {
                TenantId = org.TenantId, Displayname = org.Displayname, Street = org.Street, City = org.City,
                PostalCode = int.TryParse(org.PostalCode, out var postalCode) ? postalCode : (int?)null, State = org.State, Country = org.Country,
                CountryName = org.CountryName, TelephoneNumber = org.TelephoneNumber, DirSyncEnabled = org.DirSyncEnabled,
                CompanyLastDirSyncTime = org.CompanyLastDirSyncTime, LastScan = org.LastScan,
            };
            var domain = upn.Substring(upn.IndexOf('@') + 1);
            System.Data.IDbDataParameter[] Param() => new[] { DB.NewDBParameter("@tenant", tenant), DB.NewDBParameter("@upn", upn) };
            return new Office365User
            {
                UserPrincipalName = upn, DisplayName = Text(r, "DisplayName"), Mail = Text(r, "Mail"), PasswordPolicies = Text(r, "PasswordPolicies"),
                IsLicensed = r["IsLicensed"] is DBNull ? (bool?)null : Convert.ToBoolean(r["IsLicensed"]), IsGlobalAdministrator = Convert.ToBoolean(r["IsGlobalAdmin"]),
                Userdomain = Text(r, "Userdomain"), Username = Text(r, "Username"), PasswordProfile = Text(r, "PasswordProfile"), ManagerUpn = Text(r, "ManagerUpn"),
                ManagerDisplayName = Text(r, "ManagerDisplayName"), ManagerUserdomain = Text(r, "ManagerUserdomain"), ManagerUsername = Text(r, "ManagerUsername"),
                Organization = organization,
                Domain = org?.Domains.FirstOrDefault(d => string.Equals(d.DomainName, domain, StringComparison.OrdinalIgnoreCase)),
                Mailboxes = DB.ExecuteDataset("SELECT * FROM tblO365Mailbox WHERE TenantId = @tenant AND UserPrincipalName = @upn ORDER BY DisplayName", Param())
                    .Rows.Cast<DataRow>().Select(m => new Office365Mailbox
                    {
                        MailboxId = Convert.ToInt32(m["MailboxId"]), UserPrincipalName = upn, DisplayName = Text(m, "DisplayName"), Alias = Text(m, "Alias"),
                        PrimaryEmail = Text(m, "PrimaryEmail"), EmailAddresses = Text(m, "EmailAddresses"), RecipientType = Text(m, "RecipientType"),
                        RecipientTypeDetails = Text(m, "RecipientTypeDetails"),
                    }).ToList(),
                Groups = DB.ExecuteDataset("SELECT g.* FROM tblO365GroupMember gm JOIN tblO365Group g ON g.GroupId = gm.GroupId " +
                                           "WHERE g.TenantId = @tenant AND gm.UserPrincipalName = @upn ORDER BY g.DisplayName", Param())
                    .Rows.Cast<DataRow>().Select(g => new Office365Group
                    {
                        GroupId = Convert.ToInt32(g["GroupId"]), DisplayName = Text(g, "DisplayName"), Description = Text(g, "Description"), GroupType = Text(g, "GroupType"),
                        Mail = Text(g, "Mail"), MailNickname = Text(g, "MailNickname"), ProxyAddresses = Text(g, "ProxyAddresses"),
                    }).ToList(),
                Licenses = DB.ExecuteDataset("SELECT l.* FROM tblO365UserLicense ul JOIN tblO365License l ON l.LicenseId = ul.LicenseId " +
                                             "WHERE l.TenantId = @tenant AND ul.UserPrincipalName = @upn ORDER BY l.DisplayName", Param())
                    .Rows.Cast<DataRow>().Select(l => new Office365License
                    {
                        LicenseId = Convert.ToInt32(l["LicenseId"]), DisplayName = Text(l, "DisplayName"), SkuPartNumber = Text(l, "SkuPartNumber"),
                        CapabilityStatus = Text(l, "CapabilityStatus"), ConsumedUnits = Number(l, "ConsumedUnits"), PrepaidUnitsEnabled = Number(l, "PrepaidUnitsEnabled"),
                        PrepaidUnitsSuspended = Number(l, "PrepaidUnitsSuspended"), PrepaidUnitsWarning = Number(l, "PrepaidUnitsWarning"), AppliesTo = Text(l, "AppliesTo"),
                    }).ToList(),
                AssignedPlans = DB.ExecuteDataset("SELECT * FROM tblO365AssignedPlan WHERE TenantId = @tenant AND UserPrincipalName = @upn ORDER BY Service", Param())
                    .Rows.Cast<DataRow>().Select(p => new Office365AssignedPlan
                    {
                        Service = Text(p, "Service"), CapabilityStatus = Text(p, "CapabilityStatus"), AssignedTimeStamp = Convert.ToDateTime(p["AssignedTimeStamp"]),
                    }).ToList(),
            };
        }
    }
}
