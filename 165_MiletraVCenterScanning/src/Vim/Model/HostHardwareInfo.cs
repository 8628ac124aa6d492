/*
 * Host hardware details grouping system, BIOS and CPU info with lists of CPU packages and CPUID
 * feature entries.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostHardwareInfo
{
    [XmlElement("systemInfo")]
    public HostSystemInfo SystemInfo { get; set; }

    [XmlElement("biosInfo")]
    public HostBiosInfo BiosInfo { get; set; }

    public HostCpuInfo CpuInfo { get; set; }

    /// <summary>
    /// Both lists start empty, so callers can enumerate them without null checks.
    /// </summary>
    [XmlElement("cpuPkg")]
    public List<HostCpuPackage> CpuPkg { get; set; } = new();

    public List<HostCpuIdInfo> CpuFeature { get; set; } = new();
}
