using System.Data;

namespace LS.DAL
{
    /// <summary>The scanned Microsoft 365 organizations: tblO365Organization and its domains (tblO365Domain) and users (tblO365User).</summary>
    public class Office365Repository
    {
        public DataTable GetOrganization(string tenantId) =>
            DB.ExecuteDataset("SELECT * FROM tblO365Organization WHERE TenantId = @tenant", DB.NewDBParameter("@tenant", tenantId));

        public DataTable GetDomains(string tenantId) =>
            DB.ExecuteDataset("SELECT * FROM tblO365Domain WHERE TenantId = @tenant ORDER BY DomainName", DB.NewDBParameter("@tenant", tenantId));

        public DataTable GetUsers(string tenantId) =>
            DB.ExecuteDataset("SELECT * FROM tblO365User WHERE TenantId = @tenant ORDER BY DisplayName", DB.NewDBParameter("@tenant", tenantId));
    }
}
