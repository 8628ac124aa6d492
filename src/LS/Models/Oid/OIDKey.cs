namespace LS.Models.Oid
{
    /// <summary>An SNMP OID read from an asset: its key (the OID), the label the OID target gives it and the value the asset returned.</summary>
    public class OIDKey
    {
        /// <summary>The mapping's row (tsysOidKeys.OIDKeyID), 0 for one not stored.</summary>
        public int OIDKeyID { get; set; }
        public string Key { get; set; }
        public string Label { get; set; }
        public string Data { get; set; }
    }
}
