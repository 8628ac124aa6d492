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
        /// <summary>The schedule the key is scanned on (tsysScanSchedule); null until one is saved.</summary>
        public int? ScheduleId { get; set; }
        public ScanSchedule Schedule { get; set; }
        public DateTime? LastChanged { get; set; }
        public DateTime? LastScan { get; set; }
        public string Status { get; set; }
        public bool? Error { get; set; }
        public bool? Triggered { get; set; }
    }
}
