/*
 * Holds a physical interface's read and write rates, carrier and duplex flags, vendor and device
 * identifiers, speed, PCI bus path, last update time and free-form settings. It exposes them as
 * plain settable properties with no logic of its own.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The metrics associated with a physical network interface.
    /// </summary>
    public sealed class PifMetrics : XenObject
    {
        public string Uuid { get; set; }
        public double IoReadKbs { get; set; }
        public double IoWriteKbs { get; set; }
        public bool Carrier { get; set; }
        public string VendorId { get; set; }
        public string VendorName { get; set; }
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public long Speed { get; set; }
        public bool Duplex { get; set; }
        public string PciBusPath { get; set; }
        public DateTime LastUpdated { get; set; }
        public Dictionary<string, string> OtherConfig { get; set; }
    }
}
