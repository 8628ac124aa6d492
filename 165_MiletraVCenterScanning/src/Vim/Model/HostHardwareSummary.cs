/*
 * Condensed host hardware figures: vendor, model, UUID, memory size, CPU model and speed, and
 * counts of packages, cores, threads, NICs and HBAs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class HostHardwareSummary
{
    [XmlElement("vendor")]
    public string Vendor { get; set; }

    [XmlElement("model")]
    public string Model { get; set; }

    [XmlElement("uuid")]
    public string Uuid { get; set; }

    /// <summary>
    /// MemorySize is a long so large values fit; every numeric field here is non-nullable and reads
    /// as 0 when its element is missing.
    /// </summary>
    [XmlElement("memorySize")]
    public long MemorySize { get; set; }

    [XmlElement("cpuModel")]
    public string CpuModel { get; set; }

    [XmlElement("cpuMhz")]
    public int CpuMhz { get; set; }

    /// <summary>
    /// Package, core and thread counts are short, which caps them at 32767.
    /// </summary>
    [XmlElement("numCpuPkgs")]
    public short NumCpuPkgs { get; set; }

    [XmlElement("numCpuCores")]
    public short NumCpuCores { get; set; }

    [XmlElement("numCpuThreads")]
    public short NumCpuThreads { get; set; }

    [XmlElement("numNics")]
    public int NumNics { get; set; }

    [XmlElement("numHBAs")]
    public int NumHBAs { get; set; }
}
