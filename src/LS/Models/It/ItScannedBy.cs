using System;

namespace LS.Models.It
{
    /// <summary>The IT sensor that last scanned an asset (tblITScannedBy).</summary>
    public class ItScannedBy
    {
        public Guid SensorId { get; set; }
        public string SensorName { get; set; }
        public DateTime? LastScan { get; set; }
    }
}
