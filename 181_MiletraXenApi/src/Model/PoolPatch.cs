#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Pool-wide patches
    /// </summary>
    public sealed class PoolPatch : XenObject
    {
        /// <summary>
        /// A patch record shared by the whole pool; per-host application is recorded in HostPatch.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// The display name; unlike the UUID, it is not guaranteed to be unique.
        /// </summary>
        public string NameLabel { get; set; }
        public string NameDescription { get; set; }
        /// <summary>
        /// Patch version number
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Size of the patch as sent by the API; the unit is not stated in this model.
        /// </summary>
        public long Size { get; set; }
        /// <summary>
        /// This patch should be or has been applied to all hosts in the pool
        /// </summary>
        public bool PoolApplied { get; set; }
        /// <summary>
        /// What the client should do after this patch has been applied.
        /// </summary>
        public List<AfterApplyGuidance> AfterApplyGuidance { get; set; }
    }
}
