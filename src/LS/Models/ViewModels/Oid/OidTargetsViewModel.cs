using System.Collections.Generic;
using LS.Models.Oid;

namespace LS.Models.ViewModels.Oid
{
    /// <summary>The custom OID scanning targets list (Scanning/CustomOidScanning/OidTargets.aspx): a page of targets, their count
    /// under the filter, the target types and the filter.</summary>
    public class OidTargetsViewModel
    {
        public List<OIDTarget> Targets { get; set; } = new List<OIDTarget>();
        public int TargetsCount { get; set; }
        public List<OIDTargetType> TargetTypes { get; set; } = new List<OIDTargetType>();
        public OidTargetsViewFilter TargetFilter { get; set; } = new OidTargetsViewFilter();
        public bool MigrateToNetworkDiscovery { get; set; }
    }
}
