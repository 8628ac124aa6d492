using System;

namespace LS.Models.Warranty
{
    /// <summary>A vendor's warranty API account (tsysWarrantyApiKey), as the server options page lists it.</summary>
    public class WarrantyApiKey
    {
        public int WarrantyApiKeyId { get; set; }
        public string Type { get; set; }
        public string Key { get; set; }
        public string Secret { get; set; }
        public int? ScanInterval { get; set; }
        /// <summary>The schedule the key is scanned on; no schedule is kept for warranty keys here, so it stays null.</summary>
        public ScanSchedule Schedule { get; set; }
        public DateTime? LastChanged { get; set; }
        public DateTime? LastScan { get; set; }
        public string Status { get; set; }
        public bool? Error { get; set; }
        public bool? Triggered { get; set; }
    }
}
