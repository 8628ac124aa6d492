namespace LS.Models.Sccm
{
    /// <summary>An SCCM site of a site server (tblSccmSite); its assets are the SCCM assets with its SccmSiteId.</summary>
    public class SccmSite
    {
        public int SccmSiteId { get; set; }
        public int SccmServerId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string BuildNumber { get; set; }
        public string Status { get; set; }
        public string Version { get; set; }
    }
}
