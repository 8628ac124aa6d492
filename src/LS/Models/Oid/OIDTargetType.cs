namespace LS.Models.Oid
{
    /// <summary>A kind of custom OID scanning target (tsysOidTargetTypes): 1 asset, 2 asset type, 3 asset group, 4 dynamic
    /// asset group, 5 IP range, 6 report.</summary>
    public class OIDTargetType
    {
        public int TargetTypeID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
