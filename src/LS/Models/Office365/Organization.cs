using System;

namespace LS.Models.Office365
{
    /// <summary>The organization of a Microsoft 365 user as the user page's Microsoft 365 tab shows it (tblO365Organization).</summary>
    public class Organization
    {
        public Guid TenantId { get; set; }
        public string Displayname { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public int? PostalCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
        public string TelephoneNumber { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public DateTime? CompanyLastDirSyncTime { get; set; }
        public DateTime LastScan { get; set; }
    }
}
