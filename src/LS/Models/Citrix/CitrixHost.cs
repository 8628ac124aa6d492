namespace LS.Models.Citrix
{
    /// <summary>A Citrix (XenServer) host the scanning service found (tblCitrixHost), by the asset it is.</summary>
    public class CitrixHost
    {
        public int HostId { get; set; }
        public int AssetId { get; set; }
    }
}
