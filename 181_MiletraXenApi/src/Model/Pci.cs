#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// A PCI device physically attached to a host.
    /// </summary>
    public sealed class Pci : XenObject
    {
        /// <summary>
        /// Only descriptive names are modelled for the PCI device, no bus address.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// Human-readable text from the API, not codes.
        /// </summary>
        public string ClassName { get; set; }
        public string VendorName { get; set; }
        public string DeviceName { get; set; }
        public string SubsystemVendorName { get; set; }
        public string SubsystemDeviceName { get; set; }
    }
}
