#nullable enable
namespace Miletra.XenApi.Model
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// A storage repository
    /// </summary>
    public sealed class SR : XenObject
    {
        /// <summary>
        /// Unique identifier/object reference
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// name of the storage repository
        /// </summary>
        public string NameLabel { get; set; }
        /// <summary>
        /// description of the storage repository
        /// </summary>
        public string NameDescription { get; set; }
        /// <summary>
        /// list of the operations allowed in this state. This list is advisory only and the server state may have changed by the time this field is read by a client
        /// </summary>
        public List<StorageOperations> AllowedOperations { get; set; }
        /// <summary>
        /// links each of the running tasks using this SR to a current_operation enum which describes the nature of the task.
        /// </summary>
        public Dictionary<string, StorageOperations> CurrentOperations { get; set; }
        /// <summary>
        /// Acronym names need an explicit JsonPropertyName because the naming policy would change
        /// their case.
        /// </summary>
        [JsonPropertyName("VDIs")] public List<XenRef<Vdi>> VDIs { get; set; }
        /// <summary>
        /// One PBD for each host that can reach this SR; a shared SR has several of them.
        /// </summary>
        [JsonPropertyName("PBDs")] public List<XenRef<Pbd>> PBDs { get; set; }
        /// <summary>
        /// sum of virtual_sizes of all VDIs in this storage repository (in bytes)
        /// </summary>
        public long VirtualAllocation { get; set; }
        /// <summary>
        /// physical space currently utilised on this storage repository (in bytes). Note that for sparse disk formats, physical_utilisation may be less than virtual_allocation
        /// </summary>
        public long PhysicalUtilisation { get; set; }
        /// <summary>
        /// total physical size of the repository (in bytes)
        /// </summary>
        public long PhysicalSize { get; set; }
        /// <summary>
        /// type of the storage repository
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// the type of the SR's content, if required (e.g. ISOs)
        /// </summary>
        public string ContentType { get; set; }
        /// <summary>
        /// True if the SR is shared
        /// </summary>
        public bool Shared { get; set; }
        /// <summary>
        /// Free-form key and value strings that the API does not interpret.
        /// </summary>
        public Dictionary<string, string> OtherConfig { get; set; }
        /// <summary>
        /// Sent by the API as a JSON array of strings.
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// SM dependent data
        /// </summary>
        public Dictionary<string, string> SmConfig { get; set; }
        /// <summary>
        /// Binary blobs associated with this SR
        /// </summary>
        public Dictionary<string, XenRef<Blob>> Blobs { get; set; }
        /// <summary>
        /// True if the SR is using local caching
        /// </summary>
        public bool LocalCacheEnabled { get; set; }
        /// <summary>
        /// The disaster recovery task which introduced this SR
        /// </summary>
        public XenRef<DrTask> IntroducedBy { get; set; }
    }
}
