#nullable enable
namespace Miletra.XenApi.Model
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// A virtual block device.
    /// </summary>
    public sealed class Vbd : XenObject
    {
        /// <summary>
        /// Joins one VM to one VDI; see the VM and VDI references below.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// Device seen by the guest e.g. hda1
        /// </summary>
        public string Device { get; set; }
        /// <summary>
        /// Position of the device as the API reports it, kept as a string.
        /// </summary>
        public string Userdevice { get; set; }
        /// <summary>
        /// Marks this disk as one the VM can boot from.
        /// </summary>
        public bool Bootable { get; set; }
        /// <summary>
        /// True when no media is present (for example an empty CD drive); the VDI reference then
        /// points to no disk.
        /// </summary>
        public bool Empty { get; set; }
        /// <summary>
        /// when true this VBD's VDI may be unplugged from the running domain.
        /// </summary>
        public bool Unpluggable { get; set; }
        /// <summary>
        /// True if a storage lock is held on the VBD.
        /// </summary>
        public bool StorageLock { get; set; }
        /// <summary>
        /// True if the VBD is currently attached on the host.
        /// </summary>
        public bool CurrentlyAttached { get; set; }
        /// <summary>
        /// Read together with StatusDetail, which explains a non-zero code.
        /// </summary>
        public long StatusCode { get; set; }
        /// <summary>
        /// Text explaining the status code above.
        /// </summary>
        public string StatusDetail { get; set; }
        /// <summary>
        /// the mode the VBD should be mounted with.
        /// </summary>
        public VbdMode Mode { get; set; }
        /// <summary>
        /// how the VBD will appear to the guest (e.g. disk or CD).
        /// </summary>
        public VbdType Type { get; set; }
        /// <summary>
        /// The virtual machine this VBD is connected to.
        /// </summary>
        [JsonPropertyName("VM")] public XenRef<VM> VM { get; set; }
        /// <summary>
        /// The virtual disk this VBD is connected to.
        /// </summary>
        [JsonPropertyName("VDI")] public XenRef<Vdi> VDI { get; set; }
        /// <summary>
        /// QoS settings as the server reports them; this model does not interpret them.
        /// </summary>
        public string QosAlgorithmType { get; set; }
        /// <summary>
        /// Free-form key and value strings that the API does not interpret.
        /// </summary>
        public Dictionary<string, string> QosAlgorithmParams { get; set; }
        /// <summary>
        /// Sent by the API as a JSON array of strings.
        /// </summary>
        public string[] QosSupportedAlgorithms { get; set; }
        /// <summary>
        /// Values reported at run time; the API sends them as plain key and value strings.
        /// </summary>
        public Dictionary<string, string> RuntimeProperties { get; set; }
    }
}
