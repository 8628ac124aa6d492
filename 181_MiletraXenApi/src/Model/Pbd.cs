#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;
    using Miletra.XenApi.Json;

    /// <summary>
    /// The physical block devices through which hosts access SRs
    /// </summary>
    public sealed class Pbd : XenObject
    {
        /// <summary>
        /// Links one host to one SR through the device configuration below.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// Reference to the host that uses this PBD; the host record itself is fetched separately.
        /// </summary>
        public XenRef<Host> Host { get; set; }
        /// <summary>
        /// The configuration for the given backend, sensitive fields are redacted.
        /// </summary>
        [JsonConverter(typeof(SecretStrippingMapConverter))]
        public Dictionary<string, string> DeviceConfig { get; set; }
        /// <summary>
        /// Shows whether this PBD is attached on its host right now.
        /// </summary>
        public bool CurrentlyAttached { get; set; }
    }
}
