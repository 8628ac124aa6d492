/*
 * Aggregate capacity and status figures of a compute resource; XmlInclude lets a
 * ClusterComputeResourceSummary xsi:type deserialize into that subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[Serializable]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(ClusterComputeResourceSummary))]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ComputeResourceSummary
{
    /// <summary>
    /// Every field here is non-nullable, so a missing element leaves the type's default value (0,
    /// or the zero enum value) rather than null.
    /// </summary>
    [XmlElement("totalCpu")]
    public int TotalCpu { get; set; }

    [XmlElement("totalMemory")]
    public long TotalMemory { get; set; }

    /// <summary>
    /// Core and thread counts are short, so XmlSerializer accepts only -32768 to 32767 for them;
    /// memory totals use long.
    /// </summary>
    [XmlElement("numCpuCores")]
    public short NumCpuCores { get; set; }

    [XmlElement("numCpuThreads")]
    public short NumCpuThreads { get; set; }

    [XmlElement("effectiveCpu")]
    public int EffectiveCpu { get; set; }

    [XmlElement("effectiveMemory")]
    public long EffectiveMemory { get; set; }

    [XmlElement("numHosts")]
    public int NumHosts { get; set; }

    [XmlElement("numEffectiveHosts")]
    public int NumEffectiveHosts { get; set; }

    [XmlElement("overallStatus")]
    public ManagedEntityStatus OverallStatus { get; set; }
}
