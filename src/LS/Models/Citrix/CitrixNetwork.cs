namespace LS.Models.Citrix
{
    /// <summary>A network of a Citrix pool (tblCitrixNetwork).</summary>
    public class CitrixNetwork
    {
        public int NetworkId { get; set; }
        public int PoolId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Bridge { get; set; }
        public long Mtu { get; set; }
        public string Tags { get; set; }
    }
}
