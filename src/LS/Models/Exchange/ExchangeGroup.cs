using System;

namespace LS.Models.Exchange
{
    /// <summary>A group of an Exchange server (tblExchangeGroup).</summary>
    public class ExchangeGroup
    {
        public int GroupId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DistinguishedName { get; set; }
        public string GroupType { get; set; }
        public string OrganizationalUnit { get; set; }
        public string RecipientTypeDetails { get; set; }
        public bool? IsDirSynced { get; set; }
        public DateTime? WhenCreatedUTC { get; set; }
        public DateTime? WhenChangedUTC { get; set; }
    }
}
