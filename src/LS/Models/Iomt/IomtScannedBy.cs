using System;

namespace LS.Models.Iomt
{
    /// <summary>The sensor whose passive scan last found a medical device (tblIomtScannedBy).</summary>
    public class IomtScannedBy
    {
        public Guid SensorId { get; set; }
        public string SensorName { get; set; }
        public DateTime? LastScan { get; set; }
    }
}
