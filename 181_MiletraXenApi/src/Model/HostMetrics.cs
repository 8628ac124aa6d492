/*
 * Holds a host's memory totals, a liveness flag, the last update time and free-form string
 * settings as plain settable properties, with no logic of its own.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The metrics associated with a host.
    /// </summary>
    public sealed class HostMetrics : XenObject
    {
        public string Uuid { get; set; }
        public long MemoryTotal { get; set; }
        public long MemoryFree { get; set; }
        public bool Live { get; set; }
        public DateTime LastUpdated { get; set; }
        public Dictionary<string, string> OtherConfig { get; set; }
    }
}
