/*
 * Describes a host cluster with its name, key and parent folder, its total and effective CPU and
 * memory, its host counts, its status and its member hosts.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class EsxiCluster
{
    public string? Name { get; set; }

    public string? InternalKey { get; set; }

    public string? ParentFolder { get; set; }

    /// <summary>
    /// The totals are non-nullable and default to 0 until they are set.
    /// </summary>
    public int TotalCpu { get; set; }

    public long TotalMemory { get; set; }

    public int NumCpuCores { get; set; }

    public int NumCpuThreads { get; set; }

    public int EffectiveCpu { get; set; }

    public long EffectiveMemory { get; set; }

    public int NumHosts { get; set; }

    public int NumEffectiveHosts { get; set; }

    public string? OverallStatus { get; set; }

    public List<Esxi> Hosts { get; set; } = new(0);
}
