namespace LS.Models.Office365
{
    /// <summary>A subscribed licence (SKU) of a Microsoft 365 organization (tblO365License) and its units.</summary>
    public class Office365License
    {
        public int LicenseId { get; set; }
        public string DisplayName { get; set; }
        public string SkuPartNumber { get; set; }
        public string CapabilityStatus { get; set; }
        public int? ConsumedUnits { get; set; }
        public int? PrepaidUnitsEnabled { get; set; }
        public int? PrepaidUnitsSuspended { get; set; }
        public int? PrepaidUnitsWarning { get; set; }
        public string AppliesTo { get; set; }
    }
}
