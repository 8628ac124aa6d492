using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>An SCCM site server the console knows as an asset (tblSccmServer): the SCCM configuration menu offers its sites.</summary>
    public class SccmServer
    {
        public int SccmServerId { get; set; }
        public int AssetId { get; set; }
        public List<SccmSite> SccmSites { get; set; } = new List<SccmSite>();
    }
}
