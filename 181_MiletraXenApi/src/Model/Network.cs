#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// A virtual network.
    /// </summary>
    public sealed class Network : XenObject
    {
        /// <summary>
        /// Properties without an attribute rely on the serializer's naming policy to map to
        /// snake_case wire names.
        /// </summary>
        public string Uuid { get; set; }
        public string NameLabel { get; set; }
        public string NameDescription { get; set; }
        /// <summary>
        /// Advisory only; the server state can change before a client acts on this list.
        /// </summary>
        public List<NetworkOperations> AllowedOperations { get; set; }
        /// <summary>
        /// Keyed by task reference; the value describes the running operation.
        /// </summary>
        public Dictionary<string, NetworkOperations> CurrentOperations { get; set; }
        /// <summary>
        /// Acronym names need an explicit JsonPropertyName because the naming policy would change
        /// their case.
        /// </summary>
        [JsonPropertyName("VIFs")] public List<XenRef<Vif>> VIFs { get; set; }
        [JsonPropertyName("PIFs")] public List<XenRef<Pif>> PIFs { get; set; }
        /// <summary>
        /// MTU in octets.
        /// </summary>
        [JsonPropertyName("MTU")] public long MTU { get; set; }
        /// <summary>
        /// Free-form key and value strings that the API does not interpret.
        /// </summary>
        public Dictionary<string, string> OtherConfig { get; set; }
        /// <summary>
        /// Name of the bridge corresponding to this network on the local host. Only valid when server side of versioning is &gt;= 1.8.
        /// </summary>
        public string Bridge { get; set; }
        /// <summary>
        /// Binary blobs associated with this network.
        /// </summary>
        public Dictionary<string, XenRef<Blob>> Blobs { get; set; }
        /// <summary>
        /// Sent by the API as a JSON array of strings.
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// The network will use this value to determine the behaviour of all VIFs where locking_mode = default.
        /// </summary>
        public NetworkDefaultLockingMode DefaultLockingMode { get; set; }
        /// <summary>
        /// The IP addresses assigned to VIFs on networks that have active xapi-managed DHCP. Only valid when server side of versioning is &gt;= 1.14.
        /// </summary>
        [JsonPropertyName("assigned_ips")] public Dictionary<XenRef<Vif>, string> AssignedIPs { get; set; }
    }
}
