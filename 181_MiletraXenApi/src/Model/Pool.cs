#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Pool-wide information
    /// </summary>
    public sealed class Pool : XenObject
    {
        /// <summary>
        /// A pool has a single Pool record that holds the pool-wide settings.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// The display name; unlike the UUID, it is not guaranteed to be unique.
        /// </summary>
        public string NameLabel { get; set; }
        public string NameDescription { get; set; }
        /// <summary>
        /// The host that is pool master
        /// </summary>
        public XenRef<Host> Master { get; set; }
        /// <summary>
        /// Default SR for VDIs
        /// </summary>
        [JsonPropertyName("default_SR")] public XenRef<SR> DefaultSr { get; set; }
        /// <summary>
        /// The SR in which VDIs for crash dumps are created
        /// </summary>
        [JsonPropertyName("crash_dump_SR")] public XenRef<SR> CrashDumpSr { get; set; }
        /// <summary>
        /// The SR in which VDIs for suspend images are created
        /// </summary>
        [JsonPropertyName("suspend_image_SR")] public XenRef<SR> SuspendImageSr { get; set; }
        /// <summary>
        /// True if HA is enabled on the pool, false otherwise
        /// </summary>
        public bool HaEnabled { get; set; }
        /// <summary>
        /// True if HA is allowed to overcommit the resources available in the pool
        /// </summary>
        public bool HaAllowOvercommit { get; set; }
        /// <summary>
        /// True if the Pool is considered to be overcommitted i.e. if there exist insufficient physical resources to tolerate the configured number of host failures
        /// </summary>
        public bool HaOvercommitted { get; set; }
        /// <summary>
        /// Number of host failures to tolerate before the Pool is declared to be overcommitted
        /// </summary>
        public long HaHostFailuresToTolerate { get; set; }
        /// <summary>
        /// Read together with HaHostFailuresToTolerate; a plan that covers fewer failures than
        /// configured means the pool counts as overcommitted.
        /// </summary>
        public long HaPlanExistsFor { get; set; }
        /// <summary>
        /// Shows whether the redo log is turned on for the pool.
        /// </summary>
        public bool RedoLogEnabled { get; set; }
        /// <summary>
        /// The WLB enable config for this pool;
        /// indicates whether the pool is connected to a WLB server.
        /// </summary>
        public bool WlbEnabled { get; set; }
        /// <summary>
        /// The URL of the WLB server that this pool is connected to
        /// </summary>
        public string WlbUrl { get; set; }
        /// <summary>
        /// The username used to authenticate with the WLB server that this pool is connected to
        /// </summary>
        public string WlbUsername { get; set; }
        /// <summary>
        /// Shows whether the WLB server certificate is checked when connecting.
        /// </summary>
        public bool WlbVerifyCert { get; set; }
        /// <summary>
        /// The ip address of the vswitch controller.
        /// </summary>
        public string VswitchController { get; set; }
        /// <summary>
        /// Sent by the API as a JSON array of strings.
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// Free-form key and value strings that the API does not interpret.
        /// </summary>
        public Dictionary<string, string> OtherConfig { get; set; }
        /// <summary>
        /// Pool-wide restrictions currently in effect
        /// </summary>
        public Dictionary<string, string> Restrictions { get; set; }
        /// <summary>
        /// Details about the physical CPUs on the pool
        /// </summary>
        public Dictionary<string, string> CpuInfo { get; set; }
    }
}
