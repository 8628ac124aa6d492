using System;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Office365;

namespace LS.Controllers.Office365
{
    /// <summary>The Microsoft 365 organization page's data (Software/OrganizationOffice365.aspx).</summary>
    public class Office365OrganizationController
    {
        private readonly Office365Repository _dal;

        public Office365OrganizationController(Office365Repository dal) => _dal = dal;

        /// <summary>The organization of <paramref name="tenantId"/> with its global administrators, domains and users; null when no
        /// organization has that tenant id (or it is no id).</summary>
        public Office365Organization GetAllOrganizationData(string tenantId)
        {
            if (!Guid.TryParse(tenantId, out var tenant)) return null;
            var rows = _dal.GetOrganization(tenant.ToString());
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            string Text(DataRow row, string column) => row[column] as string;
            bool? Flag(DataRow row, string column) => row[column] is DBNull ? (bool?)null : Convert.ToBoolean(row[column]);
            var organization = new Office365Organization
            {
                TenantId = tenant, Displayname = Text(r, "DisplayName"), Street = Text(r, "Street"), City = Text(r, "City"), PostalCode = Text(r, "PostalCode"),
                State = Text(r, "State"), Country = Text(r, "Country"), CountryName = Text(r, "CountryName"), TelephoneNumber = Text(r, "TelephoneNumber"),
                DirSyncEnabled = Flag(r, "DirSyncEnabled"), CompanyLastDirSyncTime = r["CompanyLastDirSyncTime"] as DateTime?, LastScan = r["LastScan"] as DateTime? ?? DateTime.MinValue,
            };
            organization.Domains = _dal.GetDomains(tenant.ToString()).Rows.Cast<DataRow>().Select(d => new Office365Domain
            {
                DomainName = Text(d, "DomainName"), AuthenticationType = Text(d, "AuthenticationType"), IsAdminManaged = Flag(d, "IsAdminManaged"), IsDefault = Flag(d, "IsDefault"),
                IsInitial = Flag(d, "IsInitial"), IsRoot = Flag(d, "IsRoot"), IsVerified = Flag(d, "IsVerified"), SupportedServices = Text(d, "SupportedServices"),
            }).ToList();
            var users = _dal.GetUsers(tenant.ToString()).Rows.Cast<DataRow>().ToList();
            organization.Users = users.Select(u => new Office365User
            {
                UserPrincipalName = Text(u, "UserPrincipalName"), DisplayName = Text(u, "DisplayName"), PasswordPolicies = Text(u, "PasswordPolicies"),
                Userdomain = Text(u, "Userdomain"), Username = Text(u, "Username"),
            }).ToList();
            organization.Administrators = users.Where(u => Convert.ToBoolean(u["IsGlobalAdmin"])).Select(u => new Office365Administrator
            {
                DisplayName = Text(u, "DisplayName"), Mail = Text(u, "Mail"), IsLicensed = Flag(u, "IsLicensed"), Userdomain = Text(u, "Userdomain"), Username = Text(u, "Username"),
            }).ToList();
            return organization;
        }
    }
}
