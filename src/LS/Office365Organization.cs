using System;
using System.Collections.Generic;
using LS.Models.Office365;

namespace LS
{
    /// <summary>A scanned Microsoft 365 organization (tblO365Organization) with its administrators, domains and users.</summary>
    public class Office365Organization
    {
        public Guid TenantId { get; set; }
        public string Displayname { get; set; }
        // WR-15: the organization page (Software/OrganizationOffice365.aspx)
        public string Street { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
        public string TelephoneNumber { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public DateTime? CompanyLastDirSyncTime { get; set; }
        public DateTime LastScan { get; set; }
        public List<Office365Administrator> Administrators { get; set; } = new List<Office365Administrator>();
        public List<Office365Domain> Domains { get; set; } = new List<Office365Domain>();
        public List<Office365User> Users { get; set; } = new List<Office365User>();
    }
}
