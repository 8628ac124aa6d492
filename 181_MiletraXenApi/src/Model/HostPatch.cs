/*
 * Describes one patch applied to a host through plain settable properties: its labels, version,
 * apply time, size and a reference to the pool patch it belongs to.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    using System;

    /// <summary>
    /// A patch applied to a particular host.
    /// </summary>
    public sealed class HostPatch : XenObject
    {
        public string Uuid { get; set; }
        public string NameLabel { get; set; }
        public string NameDescription { get; set; }
        public string Version { get; set; }
        public DateTime TimestampApplied { get; set; }
        public long Size { get; set; }
        public XenRef<PoolPatch> PoolPatch { get; set; }
    }
}
