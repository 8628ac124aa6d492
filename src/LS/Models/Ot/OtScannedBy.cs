using System;

namespace LS.Models.Ot
{
    /// <summary>How an OT asset was last scanned (tblOTScannedBy): the sensor, the scan target and the protocol and port used.</summary>
    public class OtScannedBy
    {
        public Guid SensorId { get; set; }
        public string SensorName { get; set; }
        public string ScanTargetName { get; set; }
        public string ProtocolName { get; set; }
        public int? Port { get; set; }
        public DateTime? LastScan { get; set; }
    }
}
