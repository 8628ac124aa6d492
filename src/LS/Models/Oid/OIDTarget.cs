using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>A custom OID scanning target (tsysOidTargets): which assets (by its type: an asset, asset type, asset group,
    /// dynamic group, IP range or report) the scanning service asks for its mapped OIDs (OidKeys, tsysOidKeys) when it scans
    /// them over SNMP; Manufacturer and Model narrow it to those devices. In the targets list Target is the name shown (the
    /// asset, type, group, range or report title), in the edit form the stored value (the ID or report query).</summary>
    public class OIDTarget
    {
        public int TargetID { get; set; }
        public int TargetTypeID { get; set; }
        public string Target { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public bool Enabled { get; set; }
        public bool DeleteOnRescan { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        /// <summary>The name of its type (tsysOidTargetTypes).</summary>
        public string TargetTypeName { get; set; }
        public List<OIDKey> OidKeys { get; set; } = new List<OIDKey>();
    }
}
