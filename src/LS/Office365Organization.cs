using System;

namespace LS
{
    /// <summary>A scanned Microsoft 365 organization (tblO365Organization).</summary>
    public class Office365Organization
    {
        public Guid TenantId { get; set; }
        public string Displayname { get; set; }
    }
}
